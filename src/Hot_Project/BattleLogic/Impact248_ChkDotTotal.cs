/*
 * Counts the damage-over-time buffs on t, but only when mine holds an enabling buff; otherwise it
 * returns 0. It first looks for a resist buff keyed 248, on the godfather when mine is a minion.
 * It then falls back to mine's own buffs of type 248, and returns the buff found through resist. A
 * buff counts as damage over time when its config type is in GameConstants.DotBuffType.
 */
using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 检查指定buff的数量
    /// </summary>
    public class Impact248_ChkDotTotal : ImpactFuncInterface
    {
        private static Impact248_ChkDotTotal instance;

        public Int32 Execute(AbstractBattleUnit mine, AbstractBattleUnit t, out BattleBuff resist)
        {
            resist = null;
            if (mine == null)
            {
                HotLog.Error("impact248 受击者为空了");
                return 0;
            }
            if (mine.isMinion())
            {
                AbstractBattleUnit godFather = mine.getGodFather();
                // A minion with no godfather returns 0 before the fallback lookup, so resist stays
                // null.
                if (godFather == null)
                {
                    return 0;
                }
                resist = godFather.GetResistBuff(248);
            }
            else
            {
                resist = mine.GetResistBuff(248);
            }

            //如果没有,取附属buff
            if (resist == null)
            {
                resist = mine.getBuffWithType((int)ImpactType.Impact248_ChkDotTotal, 0);
            }

            if (resist != null)
            {
                var buffs = t.getBuffs();
                if (buffs != null)
                {
                    Int32 total = 0;
                    for (var i = 0; i < buffs.Count; ++i)
                    {
                        var b = buffs[i];
                        // Each entry in the list counts once, so repeated entries of one type each
                        // add 1.
                        if (GameConstants.DotBuffType.Contains(b.getConf().type) == true)
                        {
                            total++;
                        }
                    }
                    return total;
                }
            }

            return 0;
        }

        public static Impact248_ChkDotTotal getInstance()
        {
            if (instance == null)
            {
                instance = new Impact248_ChkDotTotal();
            }

            return instance;
        }


    }
}
