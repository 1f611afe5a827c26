/*
 * Shows the localized critical-hit text over the displayed unit at target in the common skin; if
 * no unit matches, the coroutine ends with no effect.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Crit : AnimParamBase
    {
        public BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (hurtTarget != null)
            {
                hurtTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_critical"), DamageUI.commonSkin);
            }
            yield break;
        }
    }
}
