/*
 * Plays the grouped power changes of a drain by starting them as a separate coroutine and
 * returning at once.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class ImpactReducePowerAnimParam : BaseBattleImpactAnimParam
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
