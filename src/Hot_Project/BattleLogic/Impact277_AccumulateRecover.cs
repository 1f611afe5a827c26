/*
 * Recovery effect that reads the caster's accumulated value and passes it, multiplied by data2, to
 * Impact135 along with a second impact looked up by its SN in data1.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 积攻击力X%的回复。目标为myFriend时生效。
    /// mine是施法者，t是回复的目标
    /// 配置：[友方]277[回复]效果组
    /// data2: 积攻击力的回复乘以该除以100的值
    /// </summary>
    public class Impact277_AccumulateRecover : ImpactFuncInterface
    {
        private static Impact277_AccumulateRecover instance;

        public object Execute(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, int level)
        {
            ConfImpact confuraikeImpact = ConfImpact.Get(confImpact.data1);

            int accumulate = Impact275_Accumulate.GetAccumulate(mine);

            // The amount is the product as it stands; for example, an accumulate of 50 and data2
            // of 20 pass 1000. Impact135 receives the looked-up impact, not confImpact.
            return Impact135.getInstance().Execute(model, mine, t, confuraikeImpact, level, accumulate * confImpact.data2);
        }

        public static Impact277_AccumulateRecover getInstance()
        {
            if (instance == null)
            {
                instance = new Impact277_AccumulateRecover();
            }

            return instance;
        }
    }
}
