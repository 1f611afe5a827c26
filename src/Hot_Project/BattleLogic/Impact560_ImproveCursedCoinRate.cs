/*
 * Returns the shift that Impact558.Init applies to the coin weights. A unit holding an Impact560
 * resist buff gets (dragon count on its side minus one, floored at 0) times data1. For example, 3
 * dragons with data1 = 5 give 10. A single dragon, a dead unit or no buff gives 0.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


namespace Hot_Project.BattleLogic{
    public class Impact560_ImproveCursedCoinRate:ImpactFuncInterface{
        private static Impact560_ImproveCursedCoinRate instance;

        public int Calculate(AbstractBattleUnit mine,BattleLogicModel model){
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return 0;
            }
            if (model == null)
            {
                return 0;
            }
            BattleBuff checkBuff=mine.GetResistBuffWithType((int)ImpactType.Impact560_ImproveCursedCoinRate);
            if (checkBuff == null)
            {
                return 0;
            }
            ConfImpact checkConf=checkBuff.getConf();
            if (checkConf == null)
            {
                return 0;
            }
            // Uses the dragon count for the unit's side, chosen by isMonster.
            int dragonCount=Math.Max(0,model.GetDragonCount(mine.isMonster())-1);
            if (dragonCount <= 0)
            {
                return 0;
            }
            return dragonCount*checkConf.data1;
        }
        public static Impact560_ImproveCursedCoinRate getInstance()
        {
            if (instance == null)
            {
                instance = new Impact560_ImproveCursedCoinRate();
            }
            return instance;
        }
    }
    /// <summary>
    /// Starts SameTimeShow as a separate coroutine on the battle scene and returns immediately.
    /// </summary>
    public class Impact560AnimParam:BaseBattleImpactAnimParam{
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim ()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
            
        }
    }
}
