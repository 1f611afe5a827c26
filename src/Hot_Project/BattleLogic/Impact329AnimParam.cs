/*
 * Plays the hit effect of the demon-minion enhancement on the target. It finds the target's view
 * object, syncs it with the logic snapshot, and shows the first hitEffect entry with a white
 * flash. When delayEffect2 is positive, it first waits that many milliseconds, converted to
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact329AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            // Example: delayEffect2 500 waits 0.5 s before the effect, while 0 or less shows it at
            // once. hitEffect needs at least one entry.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new UnityEngine.WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null);
                ShowWhiteColor(this.ConfImpact, target);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null);
                ShowWhiteColor(this.ConfImpact, target);
            }
        }
    }
}
