/*
 * Heals every living friend of the given unit by the impact's cure amount. One friend with the
 * lowest HP percent gets a cure that also includes the talent rate. Ties for lowest are broken
 * through the battle's random source. Each heal adds a recover animation entry to one group, which
 * is returned to be played together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 回复,所有友方回复然后最低血量的额外回复一定百分比,
    /// </summary>
    public class Impact255_RecoverAllMinAdd : ImpactFuncInterface
    {
        private static Impact255_RecoverAllMinAdd instance;
        public object Execute(AbstractBattleUnit t,ConfImpact confImpact, int level, BattleLogicModel model)
        {
            // Stops any impact type other than 255 from using this method.
            if (confImpact.type != (int)ImpactType.Impact255_RecoverAllMinAdd)
            {
                HotLog.Error("impact:{0}不应该调用Impact255_RecoverAllMinAdd特用的方法", confImpact.type);
                return null;
            }

            List<AbstractBattleUnit> alives = model.GetAliveFriend(t);
            if (alives == null || alives.Count == 0)
            {
                return null;
            }
            // Several units can come back here when they share the lowest HP percent.
            List<AbstractBattleUnit> alivesLowestHp = BattleLogicUtils.GetMinByType(alives, BattleUnitPropertyType.HpPercent);

            // The drawn index picks one of the tied units. For example, with three friends all at
            // 40%, exactly one of them gets the bonus.
            int randomLower = model.rand.nextInt(model, alivesLowestHp.Count, BattleRandomType.SELECT_TARGET, SelectTargetType.SELECT_HpPercent_lowest, alivesLowestHp.Count, true);
            AbstractBattleUnit lowestTarget = alivesLowestHp[randomLower];
            AnimParam4SameTimeShow allInfo = new AnimParam4SameTimeShow();
            for (int i = 0; i < alives.Count; i++)
            {
                AbstractBattleUnit each = alives[i];
                AnimParam4Recover animInfo;
                if (each == lowestTarget)
                {
                    int talentRate;
                    Utils.TryGetValue(confImpact.talentRate, level - 1, out talentRate);
                    // talentRate enters only the lowest friend's cure. Other friends pass 0 in
                    // that position, so their cure is the plain amount.
                    int addHpMore = BattleLogicUtils.GetCureMax(each, confImpact, level, talentRate, 0);

                    each.Recover(addHpMore, RecoverType.RecoverSkill);
                }
                else
                {
                    int addHp = BattleLogicUtils.GetCureMax(each, confImpact, level, 0, 0);
                    each.Recover(addHp, RecoverType.RecoverSkill);
                }
                // The animation reads the unit's recover anim param right after Recover, so it
                // reflects this heal.
                animInfo = new AnimParam4Recover
                {
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(each),
                    param = each.MBattleUnitRecoverAnimParam,
                };
                allInfo.Add(animInfo);
            }
            return allInfo;
        }

        public static Impact255_RecoverAllMinAdd getInstance()
        {
            if (instance == null)
            {
                instance = new Impact255_RecoverAllMinAdd();
            }
            return instance;
        }

    }

}
