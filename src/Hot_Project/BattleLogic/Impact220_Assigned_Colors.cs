/*
 * Sets the grid model's forceColor from the impact's data1 and data2, passed to ForceColorData in
 * that order. The returned Impact220AnimParam carries only the config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{

    public class Impact220_Assigned_Colors : ImpactFuncInterface
    {
        private static Impact220_Assigned_Colors instance;
        public object Execute(AbstractBattleUnit caster, AbstractBattleUnit t, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            // A dead caster or a missing config leaves forceColor unchanged and returns null.
            if (caster.isLogicDead())
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            ForceColorData forceColor = new ForceColorData(confImpact.data1, confImpact.data2);

            // The assignment replaces any forceColor already set on the grid model.
            model.getGridsModel().forceColor = forceColor;
            Impact220AnimParam value = new Impact220AnimParam();
            value.ConfImpact = confImpact;
            return value;
        }
        
        
        
        public static Impact220_Assigned_Colors getInstance()
        {
            if (instance == null)
            {
                instance = new Impact220_Assigned_Colors();
            }

            return instance;
        }
    }

    public class Impact220AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            ConfImpact confImpact = ConfImpact;
            Hot_Project.ForceColorData forceColor = new Hot_Project.ForceColorData();
            forceColor.Count = confImpact.data1;
            forceColor.Type = confImpact.data2;
            yield return null;
        }
    }
}
