/*
 * Replays Impact462 on the battle view. After syncing the figure to snapshot t, it waits
 * delayEffect2 milliseconds when that is positive, then starts the minion list refresh, plays the
 * observer death animation and shows the first hit effect. Last it starts SameTimeShow, which
 * holds any max HP reduction or resist animation.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact462AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public AnimParam4SameTimeShow RefreshMinionListAnimParam;

        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            ConfImpact confImpact = ConfImpact;
            // Both branches run the same three steps, and the positive branch only waits first: a
            // delayEffect2 of 500 gives half a second. hitEffect needs at least one entry.
            if (confImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds((float)confImpact.delayEffect2 / 1000f);
                if (RefreshMinionListAnimParam != null)
                {
                    ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                battleHuman.PlayDeadObserver();
                MatchEffectManager.showSKillEffectNew(battleHuman, confImpact.hitEffect[0], confImpact.delayEffect2);
            }
            else
            {
                if (RefreshMinionListAnimParam != null)
                {
                    ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                battleHuman.PlayDeadObserver();
                MatchEffectManager.showSKillEffectNew(battleHuman, confImpact.hitEffect[0], confImpact.delayEffect2);
            }
            // SameTimeShow starts only after the wait and the hit effect have run.
            if (SameTimeShow != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }
}
