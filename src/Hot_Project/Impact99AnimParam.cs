/*
 * Shows a resist message over the target unit. When t is set and its unit is on screen, it syncs
 * the unit to the snapshot and shows the localized "skill_name_resist" text in the miss style.
 * Otherwise it ends without showing anything.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;

    public class Impact99AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (t != null)
            {
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
                if (battleHuman == null)
                {
                    yield break;
                }
                battleHuman.SyncWithLogic(this.t);

                battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_resist", new object[0]), DamageUI.missSkin, false, null);
            }
            yield break;
        }


    }
}
