/*
 * Animation wrapper for the buff transfer: starts its grouped animations as a separate coroutine
 * on the battle scene and ends without waiting for them.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;

    public class Impact481AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow == null) yield break;
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
