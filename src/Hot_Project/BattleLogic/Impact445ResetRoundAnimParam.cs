/*
 * Syncs the on-screen unit for the snapshot with logic; only when that unit is an enemy is
 * refreshRound also called, and heroes get just the sync.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact445ResetRoundAnimParam : AnimParamBase
    {
        public BattleUnitSnapshot Target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
            battleHuman?.SyncWithLogic(Target);
            BattleEnemy battleEnemy = battleHuman as BattleEnemy;
            if (battleEnemy != null)
            {
                battleEnemy.refreshRound();
            }
            yield return null;
        }
    }
}
