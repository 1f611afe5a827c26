/*
 * Static helpers around the 288 buff on a caster, where the buff's attackedNum serves as a cast
 * counter. GetSkillTarget maps that counter to a target value from the buff's num array, and
 * ClearAccumulate resets the counter.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    ///根据施法者身上288类BUFF的计数(attackedNum)，从该BUFF配置的num中取出改变技能目标的数值
    /// </summary>
    public class Impact288_ChangeSkillTarget : ImpactFuncInterface
    {
        /// <summary>
        /// Returns num[count - 1] for a positive counter; for example, a count of 2 with num [1, 3,
        /// 5] gives 3. It returns 0 when the caster, skill or buff is missing, when the counter is
        /// 0 or less, or when the lookup yields 0.
        /// </summary>
        public static int GetSkillTarget(AbstractBattleUnit mine, ConfSkill confSkill)
        {

            if (mine == null || confSkill == null)
            {
                return 0;
            }
            BattleBuff buff = mine.GetResistBuff(288);
            if (buff == null)
            {
                return 0;
            }
            //使用了计数器的attackedNum来存储施法次数
            int count = buff.attackedNum;
            if (count > 0)
            {
                int result;
                Utils.TryGetValue(buff.conf.num, count - 1, out result);
                if (result == 0)
                {
                    return 0;
                }
                return result;
            }
            return 0;
        }

        public static bool ClearAccumulate(AbstractBattleUnit mine)
        {
            if (mine == null)
            {
                return false;
            }

            BattleBuff buff = mine.GetResistBuff(288);

            if (buff == null || buff.attackedNum <= 0)
            {
                return false;
            }

            // The counter is set to -1 rather than 0, and GetSkillTarget returns 0 until it is
            // positive again. The method returns true only when a positive count was cleared.
            buff.attackedNum = -1;
            return true;
        }
    }
}
