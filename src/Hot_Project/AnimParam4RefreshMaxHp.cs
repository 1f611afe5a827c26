/*
 * Syncs a displayed unit from its snapshot, then redraws its maximum hp and its current hp, in
 * that order; when no unit matches, only a warning is logged.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4RefreshMaxHp : AnimParamBase
    {
        public BattleUnitSnapshot target;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleHuman != null)
            {
                HotLog.Info("调用刷新最大血量");
                battleHuman.SyncWithLogic(target);
                battleHuman.GetUI().RefreshMaxHp();
                battleHuman.GetUI().RefreshHp();
            }
            else
            {
                HotLog.Warn("#Erro# <color=#68ff35>调用最大血量刷新时,目标找不到是不对的</color>");
            }
            yield break;
        }
    }
}
