/*
 * Shows the transfer popup on the battle figure that snapshot t points to, after syncing that
 * figure to the snapshot, then starts the bundled sameTimeShow animations without waiting for
 * them. A missing figure ends the coroutine with nothing shown.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact459AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(t);
            battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_transfer"), DamageUI.ReadSkin, false);
            if (sameTimeShow != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(sameTimeShow.ExecuteAnim());
            }
        }
    }
}
