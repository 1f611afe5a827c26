/*
 * Plays the fire shield in order: the buff blink runs to completion, then an optional configured
 * delay, then the burn hits start together without being waited on.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// 灼烧护盾效果
    /// </summary>
    public class Impact487AnimParam : AnimParamBase
    {
        /// <summary>
        /// When this is set, ConfImpact must also be set, because data3 is read for the delay.
        /// </summary>
        public bool IsContinuousTrigger;

        public ConfImpact ConfImpact;

        public AnimParam4Buffs AnimParam4Buffs;

        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            // 先显示护盾闪烁
            if (this.AnimParam4Buffs != null)
            {
                yield return this.AnimParam4Buffs.ExecuteAnim();
            }

            // 连续触发：按配置延迟后再放灼烧
            if (IsContinuousTrigger)
            {
                // data3 is in milliseconds: 500 waits half a second.
                yield return new WaitForSeconds(this.ConfImpact.data3 / 1000.0f);
            }

            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }
}
