/*
 * Replays the removal of one item from a unit. It finds the scene unit for snapshot t and plays
 * the last-minion removal if one was recorded. It then starts the buff-clear animation without
 * waiting. Finally it shows the first hit effect and a white flash, after a delay of delayEffect2
 * milliseconds when that value is positive.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact346AnimParam : BaseBattleImpactAnimParam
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
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(clearBuffAnimParam
                    .ExecuteAnim());
            }
            // Both branches show the same effect and flash; only the wait differs, so a value of
            // 300 first waits 0.3 seconds.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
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
