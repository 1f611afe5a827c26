/*
 * Replays Impact470 on the figure for snapshot t. It plays the last-minion removal directly and
 * starts the cleared-buff refresh without waiting. Then, after delayEffect2 milliseconds when
 * positive, it shows the first hit effect and calls ShowWhiteColor. Either removal param may be
 * null, because Impact470 fills only the one for its chosen mode.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact470AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public ClearLastMinionAnimParam MClearLastMinionAnimParam;
        public AnimParam4Buffs clearBuffAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            if (MClearLastMinionAnimParam != null)
            {
                target.ClearLastMinionAnim(MClearLastMinionAnimParam);
            }
            if (clearBuffAnimParam != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(clearBuffAnimParam.ExecuteAnim());
            }
            // The branches differ only in the wait, and hitEffect needs at least one entry.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds((float)ConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
            }
        }
    }
}
