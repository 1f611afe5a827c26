/*
 * Compares the model-wide model.maxDotTriggerCount with data2 using the data1 rule. Nothing is
 * seeded in the model, and the hero argument is ignored.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 触发伤害与回复效果累计X次
    /// </summary>
    public class TriggerDotDamage : HeroBreakConditionBase
    {
        public TriggerDotDamage(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            var matchRuleType = (MatchRuleType)confCondition.data1;
            return Match(matchRuleType, model.maxDotTriggerCount, confCondition.data2);
        }


    }
}
