/*
 * Grants mine energy after a hit. Execute counts hit units at zero HP or below, and how many
 * friendly minions the hit units lost compared with a count the caller passes in, of the same form
 * GetTargetMinionNum computes. It turns both counts into percentages of max power and adds the
 * amount that getAddPower returns. It returns the add-power animation and the amount added.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 每杀死一个目标，自己获得data1%最大能量；目标每少阻挡一个小怪，自己获得data2%最大能量
    /// </summary>
    public class Impact92 : ImpactFuncInterface
    {
        private static Impact92 instance;
        
        
        
        public object Execute(List<AbstractBattleUnit> hitHeroList,int oldMinionNum, ConfImpact confImpact,AbstractBattleUnit mine, BattleLogicModel model)
        {
            // 怪物死亡数
            int deadCnt = 0;
            // 阻挡小怪数量
            int newMintionNum = 0;
            for (int i = 0; i < hitHeroList.Count; i++)
            {
                AbstractBattleUnit bh = hitHeroList[i];
                if (bh.Hp <= 0)
                {
                    deadCnt++;
                }

                newMintionNum += bh.getFriendMinionList().Count;
            }

            // The minion loss is clamped at zero. For example, 5 before and 3 now gives 2, while 3
            // before and 5 now gives 0.
            newMintionNum = Math.Max(oldMinionNum - newMintionNum, 0); 

            // For example, 2 deaths with data1 10 and max power 1000 gives (int)(2 * 10 * 1000 *
            // 0.01) = 200.
            int deadPower = (int)(deadCnt * confImpact.data1 * mine.getMaxPower() * 0.01f);

            int minionPower = (int)(newMintionNum * confImpact.data2 * mine.getMaxPower() * 0.01f);
            
            // The value from getAddPower, not the raw sum, is what gets applied and reported.
            int add = BattleLogicUtils.getAddPower(mine, deadPower + minionPower, model);
            mine.AddPower(add);
            
            return new Impact92AnimParam()
            {
                MBattleUnitAddPowerAnimParam = mine.MBattleUnitAddPowerAnimParam,
                AddPower = add,
            };
        }

        /// <summary>
        /// Sums the friendly minion counts over the list. An empty list gives 0.
        /// </summary>
        public int GetTargetMinionNum(List<AbstractBattleUnit> targetList)
        {
            int retCount = 0;
            for (int i = 0; i < targetList.Count; i++)
            {
                AbstractBattleUnit bh = targetList[i];
                retCount += bh.getFriendMinionList().Count;
            }

            return retCount;
        }

        public static Impact92 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact92();
            }

            return instance;
        }
    }
}
