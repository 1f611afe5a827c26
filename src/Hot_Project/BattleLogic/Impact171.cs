/*
 * Tracks how many units each attacker has killed over a battle and turns the total into the stack
 * number of two configured buffs on the surviving units. Execute is called once per target of an
 * attack with the same allTarget list. Each call counts the living units and their minions and
 * compares them with oldNum. Only the call for the last entry of allTarget adds the difference to
 * model.totalKillNum and updates the buffs. GetTargetNum counts units the same way but without the
 * HP filter.
 */
using System.Collections.Generic;


namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 累计击杀次数
    /// </summary>
    public class Impact171 : ImpactFuncInterface
    {
        private static Impact171 instance;


        /// <summary>
        /// killNum = oldNum - (living units + their minions), floored at 0. E.g. oldNum 5 and two
        /// living units with one minion each give 5 - 4 = 1.
        /// </summary>
        public object Execute(BattleLogicModel model, List<AbstractBattleUnit> allTarget, AbstractBattleUnit mine, AbstractBattleUnit target, int oldNum, int elementReflectBuff, int elementPCount, bool isProtect, ConfImpact confImpact, int level, AbstractBattleUnit selectedTarget4Hurt, List<AbstractBattleUnit> oldSelectTargetList)
        {
            Impact171AnimParam aniParam = new Impact171AnimParam();
            int newNum = 0;
            List<AbstractBattleUnit> aliveBattleHeroList = new List<AbstractBattleUnit>();
            for (int i = 0; i < allTarget.Count; i++)
            {
                AbstractBattleUnit unit = (AbstractBattleUnit)allTarget[i];
                if (unit.Hp > 0)
                {
                    aliveBattleHeroList.Add(unit);
                    newNum++;
                    newNum += unit.getFriendMinionList().Count;
                }
            }

            int killNum = oldNum - newNum;

            //Hp>0的英雄处理
            if (killNum < 0)
            {
                killNum = 0;
            }
            // When no unit survived there is no one to buff, but the kills are still recorded
            // once, on the last target's call.
            if (aliveBattleHeroList.Count == 0)
            {
                if (target == allTarget[allTarget.Count - 1])
                {
                    //增加总击杀次数
                    AddTotalKillNum(model, mine, killNum);
                }
                return null;
            }

            if (target != allTarget[allTarget.Count - 1])
            {
                return null;
            }

            //增加总击杀次数
            AddTotalKillNum(model, mine, killNum);

            // AddTotalKillNum has just written this key, so the lookup cannot miss; a total of 0
            // shows nothing.
            int totalKillNum = (int)model.totalKillNum[mine];
            if (totalKillNum == 0)
            {
                return null;
            }
            aniParam.AliveBattleHeroList = new List<BattleUnitSnapshot>();
            aniParam.BattleBuffAnimParamList = new List<BaseBattleImpactAnimParam>();
            // data1 and data2 of this impact name the two buff configs; each buff is added only if
            // the unit lacks it, and its stack count is then set from the kill total.
            ConfImpact oneConfImpatc = ConfImpact.Get(confImpact.data1);
            ConfImpact twoConfImpatc = ConfImpact.Get(confImpact.data2);
            for (int i = 0; i < aliveBattleHeroList.Count; i++)
            {
                AbstractBattleUnit aliveBattleHero = aliveBattleHeroList[i];
                AddBuffImpactAnimParam oneImpactAnimParam = null;


                #region//大buff
                if (!aliveBattleHero.buffsDic.ContainsKey(oneConfImpatc.sn))
                {
                    oneImpactAnimParam = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, aliveBattleHero, oneConfImpatc, level, mine, model, 0,0,selectedTarget4Hurt, oldSelectTargetList) as AddBuffImpactAnimParam;
                    aniParam.BattleBuffAnimParamList.Add(oneImpactAnimParam);
                }
                BattleBuff oneBuff;
                if (aliveBattleHero.buffsDic.TryGetValue(oneConfImpatc.sn, out oneBuff))
                {
                    // AddNumber = total kills + 1, capped at the buff config's data2 + 1. E.g. 4
                    // kills and data2 3 give 5, capped to 4.
                    oneBuff.AddNumber = totalKillNum + 1;
                    int maxNum = oneConfImpatc.data2 + 1;
                    if (oneBuff.AddNumber > maxNum)
                    {
                        oneBuff.AddNumber = maxNum;
                    }

                    // The add animation's snapshot is patched only when the buff was newly added
                    // here; a buff that already existed changes only in logic.
                    if (oneImpactAnimParam != null)
                    {
                        oneImpactAnimParam.AddBuffAnimParam.BattleBuffSnapshot.addNumber=oneBuff.AddNumber;
                    }
                }
                #endregion

             

                #region //小buff
                oneImpactAnimParam = null;
                if (!aliveBattleHero.buffsDic.ContainsKey(twoConfImpatc.sn))
                {
                    oneImpactAnimParam = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, aliveBattleHero, twoConfImpatc, level, mine, model, 0,0, selectedTarget4Hurt, oldSelectTargetList) as AddBuffImpactAnimParam;
                    aniParam.BattleBuffAnimParamList.Add(oneImpactAnimParam);
                }
                BattleBuff twoBuff;
                if (aliveBattleHero.buffsDic.TryGetValue(twoConfImpatc.sn, out twoBuff))
                {
                    twoBuff.AddNumber = totalKillNum + 1;
                    int maxNum = twoConfImpatc.data2 + 1;
                    if (twoBuff.AddNumber > maxNum)
                    {
                        twoBuff.AddNumber = maxNum;
                    }

                    if (oneImpactAnimParam != null)
                    {
                        oneImpactAnimParam.AddBuffAnimParam.BattleBuffSnapshot.addNumber = twoBuff.AddNumber;
                    }

                }
                #endregion

                aniParam.AliveBattleHeroList.Add(BattleUnitSnapshot.Allocate(aliveBattleHero));
            }


            return aniParam;
        }

        /// <summary>
        /// Units plus their minions; e.g. two units with 3 and 0 minions give 5.
        /// </summary>
        public int GetTargetNum(List<AbstractBattleUnit> targetList)
        {
            int allTargetNum = 0;
            for (int i = 0; i < targetList.Count; i++)
            {
                allTargetNum = allTargetNum + targetList[i].getFriendMinionList().Count; //小怪数量
            }
            return allTargetNum + targetList.Count; //小怪数量+角色数量
        }

        /// <summary>
        /// Adds to the attacker's running total, creating the entry on the first report, even a
        /// report of 0.
        /// </summary>
        private void AddTotalKillNum(BattleLogicModel model, AbstractBattleUnit mine, int killNum)
        {
            if (model.totalKillNum.ContainsKey(mine))
            {
                int killsSoFar = model.totalKillNum[mine];
                model.totalKillNum[mine] = killsSoFar + killNum;
            }
            else
            {
                model.totalKillNum[mine] = killNum;
            }
        }

        public static Impact171 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact171();
            }
            return instance;
        }
    }
}
