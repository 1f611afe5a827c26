/*
 * Breakthrough condition that compares the model's recorded last-round maximum of monster debuffs
 * against a configured number, using the comparison rule named in the configuration.
 */
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class MonsterDebuffLastRoundMax : HeroBreakConditionBase
    {
        public MonsterDebuffLastRoundMax(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            // data1 holds the rule as an integer and data2 is the value compared against.
            HeroBreakConditionBase.MatchRuleType matchType = (HeroBreakConditionBase.MatchRuleType)confCondition.data1;
            return Match(matchType, model.monsterDebuffLastRoundMax, confCondition.data2);
        }
    }
}
