/*
 * Syncs a displayed unit's power from a snapshot, plays either a reduction or a gain, then redraws
 * its mana bar. When isNeedReducePower is true it plays the reduce motion; when false it first
 * shows the add-power effect at the unit's skill end point. A missing unit only logs a warning.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4PowerRefresh : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public int powerAdd;

        public bool isNeedReducePower;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleHuman != null)
            {
                HotLog.Info("调用刷新蓝条");
                battleHuman.SyncWithLogic(target);
                if (isNeedReducePower)
                {
                    HotLog.Info("调用减蓝");
                    battleHuman.reducePowerMovie(0);
                }
                else
                {
                    HotLog.Info("调用加蓝");
                    MatchEffectManager.ShowAddPowerEffect(battleHuman.getSkillEndPoint());
                    battleHuman.addPowerMovie(-44444);
                }
                battleHuman.GetUI().RefreshMana();
            }
            else
            {
                HotLog.Warn("#Erro# <color=#68ff35>调用蓝量刷新时,目标找不到是不对的</color>");
            }

            yield break;
        }
    }
}
