/*
 * Plays the animation for a stored impact on target t. It finds the scene character for snapshot t
 * and syncs it with the logic state. It then starts the minion-list refresh, plays the observer
 * death and shows the first hit effect. The steps are the same with or without a delay. A positive
 * delayEffect2 only adds a wait before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class Impact178AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;
        public override IEnumerator ExecuteAnim()
        {
            // Returns early if the snapshot has no character in the scene, so nothing else plays.
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            var confImpact = ConfImpact;
            if (confImpact.delayEffect2 > 0)
            {
                // delayEffect2 is in milliseconds: 500 waits 0.5 seconds before anything is shown.
                yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                if(RefreshMinionListAnimParam != null)
                {
                    // Started as its own coroutine, so the refresh runs alongside the rest and is
                    // not awaited.
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                target.PlayDeadObserver();

                // Reads the first configured hit effect, so hitEffect needs at least one entry.
                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2);
            }
            else
            {
                if (RefreshMinionListAnimParam != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                target.PlayDeadObserver();

                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2);
            }
        }
    }
}
