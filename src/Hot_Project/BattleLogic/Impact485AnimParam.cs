/*
 * Animation for the kill-triggered power change. It starts the hurt effect and buff bar coroutines
 * without waiting, syncs the target's view with the logic snapshot and refreshes its power UI,
 * then starts any grouped follow-up animations.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 击杀敌人后，基于怒气力量等级累计加速的效果！
    /// </summary>
    public class Impact485AnimParam : AnimParamBase
    {
        public AnimParam4HurtEffect AnimParam4HurtEffect;

        public AnimParam4Buffs AnimParam4Buffs;

        /// <summary>
        /// Taken after the max power refresh, and left unset when no new max power was found.
        /// </summary>
        public BattleUnitSnapshot target;

        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (this.AnimParam4HurtEffect != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.AnimParam4HurtEffect.ExecuteAnim());
            }

            if (AnimParam4Buffs != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AnimParam4Buffs.ExecuteAnim());
            }

            BattleHuman battleTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleTarget != null)
            {
                battleTarget.SyncWithLogic(target);
                // The power UI is refreshed only for units that use power.
                if (battleTarget.getMaxPower() > 0)
                {
                    battleTarget.GetUI().RefreshMaxPowerState();
                    battleTarget.GetUI().RefreshMana();
                }
            }

            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
