/*
 * Shows a caller-chosen number on the displayed unit at target, passing showDamage as both damage
 * values together with the icon, buff flag and font, then plays the hurt motion; no hp is synced
 * here.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4ShowCustomDamageUI : AnimParamBase
    {
        public BattleUnitPos target;

        public int showDamage;

        public string icon;

        public bool isBuff;

        public string textFont;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(target);
            if (battleHuman != null)
            {
                battleHuman.GetUI().showDamageUI(showDamage, showDamage, null, icon, isBuff, textFont);
                battleHuman.HurtMovie(null, null, null, null);
            }
            yield break;
        }
    }
}
