/*
 * Syncs the minion found for the snapshot with its logic data and redraws its hp bar; if no minion
 * matches, neither step runs.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4MinionRefreshHp : AnimParamBase
    {
        public BattleMinionSnapshot target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var minion = HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(target);
            minion?.SyncWithLogicMinionData(target);
            if (minion == null)
            {
                yield break;
            }
            minion.GetUI().RefreshHp();
        }
    }
}
