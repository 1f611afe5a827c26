/*
 * Counts how many distinct dot buff groups are on the caster's living opponents, as the basis for
 * a power-regain bonus. Execute counts only when the caster holds the 252 effect, either as a
 * resist buff or as an ordinary buff of that type. It hands that buff back through resist so the
 * caller can scale the gain. getInstance creates one shared instance on first use and returns it
 * after that.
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
    /// 回蓝时,检测对方在场dot总数,加成回蓝
    /// </summary>
    public class Impact252_ChkDotTotal : ImpactFuncInterface
    {
        private static Impact252_ChkDotTotal instance;

        public int Execute(BattleLogicModel model, AbstractBattleUnit mine, out BattleBuff resist)
        {
            // resist is cleared first, so the null-caster early return leaves it null.
            resist = null;
            if (mine == null)
            {
                HotLog.Error("impact252 回蓝者为空了");
                return 0;
            }
            // Minions get no bonus: they return 0 with resist still null.
            if (mine.isMinion())
            {
                return 0;
            }
            // The resist-style buff takes priority, and the typed lookup is tried only when none
            // is found.
            resist = mine.GetResistBuff(252);
            if (resist == null)
            {
                resist = mine.getBuffWithType((int)ImpactType.Impact252_ChkDotTotal, 0, false);
            }
            if (resist != null)
            {
                if (model != null)
                {
                    List<AbstractBattleUnit> opps = model.getAliveOpponent(mine);
                    // Groups are counted, not buffs. For example, two opponents both carrying dots
                    // from group 7 add one, and a further dot of group 9 makes the result 2.
                    HashSet<int> dotBuffGroup = new HashSet<int>();
                    for (int i = 0; i < opps.Count; i++)
                    {
                        List<BattleBuff> buffList = opps[i].getBuffs();
                        if (buffList == null)
                        {
                            continue;
                        }
                        for (int j = 0; j < buffList.Count; j++)
                        {
                            BattleBuff buff = buffList[j];
                            if (GameConstants.DotBuffType.Contains(buff.getConf().type))
                            {
                                if (!dotBuffGroup.Contains(buff.getConf().buffGroup))
                                {
                                    dotBuffGroup.Add(buff.getConf().buffGroup);
                                }
                            }
                        }
                    }                    

                    // The result is 0 when no opponent carries a dot, yet resist stays set.
                    return dotBuffGroup.Count;
                }
                else
                {
                    HotLog.Error("Impact252_ChkDotTotal 参数 model 不可以为空");
                }
            }
            return 0;
        }

        public static Impact252_ChkDotTotal getInstance()
        {
            if (instance == null)
            {
                instance = new Impact252_ChkDotTotal();
            }
            return instance;
        }
    }
}
