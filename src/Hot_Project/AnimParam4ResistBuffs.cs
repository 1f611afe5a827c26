/*
 * Allocate copies a logic unit's resist buffs into a snapshot at call time. On execution the step
 * pushes them to the matching displayed unit and redraws its buff icons; if no unit matches, the
 * coroutine yields one frame and ends.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4ResistBuffs : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.target);
            if (battleHuman != null)
            {
                battleHuman.SyncResistBuff(target);
                battleHuman.refreshBuffUI();
            }
            else
            {
                yield return null;
            }
        }

        public void Allocate(AbstractBattleUnit t)
        {
            this.target = BattleUnitSnapshot.Allocate(t);
            this.target?.SetResistBuff(t);
        }
    }
}
