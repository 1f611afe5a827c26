/*
 * Turns the accumulated value that Impact275 stores on the hit unit into a damage amount scaled by
 * data2 percent. A missing or dead unit yields 1.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 积攻击力X%的伤害。目标为敌人时生效。
    /// data2:积攻击力的伤害乘以该除以100的值
    /// * Mine是受击者(Target)
    /// </summary>
    public class Impact276_AccumulateHurt
    {
        public static float Execute(AbstractBattleUnit mine, ConfImpact confImpact)
        {
            if (mine == null || mine.isDead())
            {
                return 1f;
            }
            int accumulate = Impact275_Accumulate.GetAccumulate(mine);
            float hurt = accumulate * confImpact.data2 / 100f;
            return hurt;
        }
    }
}
