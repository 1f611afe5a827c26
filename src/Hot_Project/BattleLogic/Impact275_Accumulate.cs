/*
 * Reads and resets a counter kept on a unit's 275 resist buff. GetAccumulate returns attackedNum
 * for a living unit holding the buff, otherwise 0. ClearAccumulate sets the counter to 0 and
 * reports whether there was anything to clear.
 */
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 除了暗黑雇佣兵以外,所有交叠状态的未知状态
    /// </summary>
    public class Impact275_Accumulate : ImpactFuncInterface
    {

        public static int GetAccumulate(AbstractBattleUnit mine)
        {
            if (mine == null || mine.isDead())
            {
                return 0;
            }
            BattleBuff buff = mine.GetResistBuff((int)ImpactType.Impact275);
            if (buff == null)
            {
                return 0;
            }
            return buff.attackedNum;
        }

        /// <summary>
        /// Unlike GetAccumulate, a dead unit can still be cleared.
        /// </summary>
        public static bool ClearAccumulate(AbstractBattleUnit mine)
        {
            if (mine == null)
            {
                return false;
            }
            BattleBuff buff = mine.GetResistBuff((int)ImpactType.Impact275);
            // Returns false when the counter is already 0, so callers can tell whether a reset
            // happened.
            if (buff == null || buff.attackedNum == 0)
            {
                return false;
            }
            buff.attackedNum = 0;
            return true;
        }
    }
}
