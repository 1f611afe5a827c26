/*
 * Shows a max-HP cut on the target's view after syncing the view with the logic snapshot,
 * optionally after waiting delayEffect2 milliseconds.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
  public  class Impact160AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public int Level;
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(this.t);
            // Shows the configured per-level amount, not the value after Impact160's percentage
            // floor, so it can differ from the real reduction.
            int cutCurHp = this.ConfImpact.num[this.Level - 1];
            if (this.ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                target.GetUI().RefreshHp(cutCurHp, false);
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
            }
            else
            {
                // Only the undelayed path shows the floating max-HP-down text.
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_impact_maxHpDown", cutCurHp), DamageUI.weakSkin, true);
                target.GetUI().RefreshHp(cutCurHp, false);
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
            }
        }
    }
}
