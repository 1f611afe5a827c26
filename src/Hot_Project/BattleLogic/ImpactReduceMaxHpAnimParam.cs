/*
 * Shows a max HP reduction on the figure for snapshot t, as built by Impact462 with CutCurHp set
 * to the max HP lost. It shows the localized text with CutCurHp, refreshes the HP bar and shows
 * the first hit effect, after waiting delayEffect2 milliseconds when that is positive.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class ImpactReduceMaxHpAnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public int Level;
        public int CutCurHp;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            // Both branches run the same three calls, and only the wait differs: a delayEffect2 of
            // 300 gives 0.3 seconds. Impact462AnimParam also waits this delay before starting this
            // coroutine, so the text appears after two delays.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new UnityEngine.WaitForSeconds((float)ConfImpact.delayEffect2 / 1000f);
                battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_impact_maxHpDown", CutCurHp), DamageUI.weakSkin, true);
                battleHuman.GetUI().RefreshHp(CutCurHp, false);
                MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            else
            {
                battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_impact_maxHpDown", CutCurHp), DamageUI.weakSkin, true);
                battleHuman.GetUI().RefreshHp(CutCurHp, false);
                MatchEffectManager.showSKillEffectNew(battleHuman, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
        }
    }
}
