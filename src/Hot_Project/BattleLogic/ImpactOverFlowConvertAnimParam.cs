/*
 * Holds the grouped hurt animation of an overflow conversion and plays it.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class ImpactOverFlowConvertAnimParam : AnimParamBase
	{
		public override IEnumerator ExecuteAnim()
		{
			// Yielding the nested enumerator makes this coroutine wait for the grouped animations,
			// unlike the handlers that start theirs with StartCoroutine and return at once.
			yield return sameTimeShow.ExecuteAnim();
		}
		
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
	}
}
