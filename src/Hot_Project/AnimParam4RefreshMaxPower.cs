/*
 * Passes targetPower to the displayed unit's mana-max redraw; the unit is not synced from the
 * snapshot, and a missing unit is skipped.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4RefreshMaxPower : AnimParamBase
    {
        public BattleUnitSnapshot target;
        
        public int targetPower;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            battleHuman?.GetUI().RefreshManaMax(targetPower);
            yield break;
        }
    }
}
