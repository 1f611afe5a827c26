/*
 * Plays a dodge on the displayed unit at target: first the unit's own dodge reaction, then the
 * localized dodge text in the miss skin; if no unit matches, nothing happens.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Dodge : AnimParamBase
    {
        public BattleUnitPos target;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var dodgeTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (dodgeTarget != null)
            {
                dodgeTarget.DodgeDamage();
                dodgeTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_dodge"), DamageUI.missSkin);
            }
            yield break;
        }
    }
}
