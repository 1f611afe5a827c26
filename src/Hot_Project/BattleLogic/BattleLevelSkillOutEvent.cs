/*
 * A level-skill output event; param stays null after construction until the sender fills it.
 */
namespace Hot_Project.BattleLogic {
    public class BattleLevelSkillOutEvent : BattleOutputEvent {
        public BMLevelSkillAttackAnimParam param;

        public override BattleOutputEventType eventType {
            get { return BattleOutputEventType.LevelSkill; }
        }
    }
}
