/*
 * Syncs the unit in snapshot t with the logic state and shows the localized resist text on it. It
 * then starts the grouped power-change animations without waiting. Nothing plays if that unit has
 * no battle view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact488AnimParam : BaseBattleImpactAnimParam//效果488的动画
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (battleTarget == null) yield break;
            battleTarget.SyncWithLogic(t);

            //显示抵抗
            battleTarget.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_resist"), DamageUI.missSkin, false);

            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }
}
