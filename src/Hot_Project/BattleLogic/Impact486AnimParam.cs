/*
 * Animation for effect 486: starts its grouped follow-up animations as one coroutine on the battle
 * scene and finishes at once.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 友军满足条件触发技能的动画
    /// </summary>
    public class Impact486AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
