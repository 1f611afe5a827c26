/*
 * Shows the localized taunt text over the displayed unit at target in the ReadSkin damage skin, or
 * nothing if no unit matches.
 */
namespace Hot_Project
{
    public class AnimParam4Taunt : AnimParamBase
    {
        public Hot_Project.BattleLogic.BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var hotHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (hotHuman != null)
            {
                hotHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_taunt"), DamageUI.ReadSkin);
            }
            yield break;
        }
    }
}
