/*
 * Battle output event of type HeroBreakTask whose constructor always supplies a fresh animation
 * parameter object.
 */
namespace Hot_Project.BattleLogic
{
    public class BattleHeroBreakTaskOutputEvent : BattleOutputEvent
    {
        public override BattleOutputEventType eventType => BattleOutputEventType.HeroBreakTask;

        public HeroBreakTaskAnimParam param;

        public BattleHeroBreakTaskOutputEvent()
        {
            param = new HeroBreakTaskAnimParam();
        }
    }
}
