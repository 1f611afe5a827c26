/*
 * Plays the resist feedback for an Impact95 success: finds the scene unit for snapshot t, syncs it
 * with that logic state and shows the localized resist text in the miss style.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact95AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            if (t != null)
            {
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }
                target.SyncWithLogic(t);

                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_resist"),
                    DamageUI.missSkin);
            }
            yield break;
        }
    }
}
