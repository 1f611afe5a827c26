/*
 * Adds the buff impact named by data1 to target t and hands the caster's accumulated value from
 * Impact275 to ImpactAddBuff as its final argument. A shared instance is created on the first
 * getInstance call.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 按积攒的数值叠加buff。
    /// mine是施法者
    /// 配置：[兑现]278[叠加攻击力%]效果组
    /// data1: 叠加的buff冲击SN
    /// </summary>
    public class Impact278_AccumulateAddBuff : ImpactFuncInterface
    {
        private static Impact278_AccumulateAddBuff instance;
        /// <summary>
        /// The parameter order differs from Impact277: the target t comes before level, and the
        /// caster mine comes last.
        /// </summary>
        public object Execute(BattleLogicModel model, int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine)
        {
            ConfImpact confuraikeImpact = ConfImpact.Get(confImpact.data1);

            // The value is read from the caster, not from the target t that receives the buff.
            int accumulate = Impact275_Accumulate.GetAccumulate(mine);

            // 执行BUFF
            return ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, t, confuraikeImpact, level, mine, model, 0, 0, null, null, accumulate);
        }

        public static Impact278_AccumulateAddBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact278_AccumulateAddBuff();
            }

            return instance;
        }
    }
}
