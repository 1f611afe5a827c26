/*
 * Updates one resist buff on a displayed unit. The snapshot's configured type selects the resist
 * buff, which is synced from the snapshot before the buff icons are redrawn. A null snapshot, a
 * missing unit or no resist buff of that type ends the step with no change.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4RefreshResist : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public BattleBuffSnapshot resistBuffSnapshot;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (resistBuffSnapshot == null)
            {
                yield break;
            }
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleHuman == null)
            {
                yield break;
            }

            var resistBuff = battleHuman.GetResistBuff(resistBuffSnapshot.conf.type);
            if (resistBuff == null)
            {
                yield break;
            }
            resistBuff.SyncWithLogic(resistBuffSnapshot);
            battleHuman.refreshBuffUI();
            yield break;
        }
    }
}
