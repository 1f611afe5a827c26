/*
 * Plays impact 187 on the godFather's character. After syncing with the snapshot, it shows the
 * first hit effect and refreshes the buff UI. This happens after waiting delayEffect2 milliseconds
 * when that is positive, or at once otherwise. It then starts the stored clear-effect and buff
 * animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class Impact187AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public ConfImpact ConfImpact;
        public BattleUnitSnapshot GodFather;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman godFather = BattleManager.Instance.battleInfo.GetBattleHuman(GodFather);
            if (godFather == null)
            {
                yield break;
            }
            godFather.SyncWithLogic(GodFather);

            // With no hit effect configured, both the effect and the refreshBuffUI call are
            // skipped.
            if (ConfImpact.hitEffect.Length >= 1)
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds((float)ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(godFather, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    godFather.refreshBuffUI();
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(godFather, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    godFather.refreshBuffUI();
                }
            }

            // Runs whenever the character exists, even without a hit effect. It is started, not
            // awaited, so this coroutine ends at once.
            BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
