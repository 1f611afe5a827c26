/*
 * Shows the localized resist text over the displayed unit at target in the miss skin; if no unit
 * matches, the step does nothing.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Resist : AnimParamBase
    {
        public BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var resistTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (resistTarget != null)
            {
                resistTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_resist"), DamageUI.missSkin);
            }
            yield break;
        }
    }
}
