/*
 * Animation for effect 483: starts its grouped animations as a coroutine on the battle scene and
 * finishes without waiting.
 */
using System.Collections;
namespace Hot_Project.BattleLogic
{
	public class Impact483AnimParam : AnimParamBase//效果483的动画
	{
		public AnimParam4SameTimeShow SameTimeShow;
		public override IEnumerator ExecuteAnim()
		{
			if (SameTimeShow == null) yield break;
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
		}
	}
}
