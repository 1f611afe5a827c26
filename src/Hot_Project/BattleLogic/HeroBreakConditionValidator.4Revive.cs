/*
 * Breakthrough condition that passes only while the battle model shows no purchased revive.
 */
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Revived : HeroBreakConditionBase
    {
        public Revived(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            // The hero and the configured condition data play no part in the result.
            return !model.isBuyRevive;
        }
    }
}
