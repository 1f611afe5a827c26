/*
 * Shows the localized invalid-impact text over the displayed unit at target in the miss skin; the
 * step does nothing when no unit matches.
 */
namespace Hot_Project
{
    public class AnimParam4SkillInvalid : AnimParamBase
    {
        public Hot_Project.BattleLogic.BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var invalidTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (invalidTarget != null)
            {
                invalidTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("impact_des_invalid"), DamageUI.missSkin);
            }
            yield break;
        }
    }
}
