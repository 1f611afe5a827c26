/*
 * Shows the localized skill_name_protect text over the displayed unit at target in the
 * xueliangrSkin damage skin; the step ends with no effect when no unit matches.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Protect : AnimParamBase
    {
        public BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var protectTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (protectTarget != null)
            {
                protectTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_protect"), DamageUI.xueliangrSkin);
            }
            yield break;
        }
    }
}
