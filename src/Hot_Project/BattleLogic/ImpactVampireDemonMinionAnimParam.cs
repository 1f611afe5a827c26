/*
 * Plays a vampire drain by starting its grouped hurt and HP refresh animations as a separate
 * coroutine and returning at once.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class ImpactVampireDemonMinionAnimParam : BaseBattleImpactAnimParam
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
