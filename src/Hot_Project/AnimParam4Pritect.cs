/*
 * Shows the localized battle_text_protect text over the displayed unit at target in the miss skin;
 * nothing happens if no unit matches.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Pritect : AnimParamBase
    {
        public BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var protectTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (protectTarget != null)
            {
                protectTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            }
            yield break;
        }
    }
}
