/*
 * Records whether a talent fired for unit Mine. ExcuteAnim plays PlayGhost on that unit only when
 * TalentSuccess is true, and Reset clears the flag and sameTimeShow so the object can be reused.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class TalentSnapshot
    {
        public void Reset()
        {
            TalentSuccess = false;

            sameTimeShow.Clear();
        }
        
        public BattleUnitPos Mine;
        
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public bool TalentSuccess = false;

        public void ExcuteAnim()
        {
            if (TalentSuccess)
            {
                 BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
                 human?.PlayGhost(this);
            }
        }
    }
}
