/*
 * Client side of Impact87. It syncs the target's displayed unit and shows the localized
 * skill_name_resist text over it with the miss skin.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 抵抗（强制Buff免疫）
    /// </summary>
    public class Impact87AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);
            string resistText = LanguageManager.Instance.GetLanguageText("skill_name_resist");
            target.GetUI().showHurtText(resistText, DamageUI.missSkin, false);
        }
    }
}
