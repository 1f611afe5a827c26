/*
 * Plays the grouped extra hits by starting them as a separate coroutine on the battle scene and
 * returning at once, without waiting for them.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class Impact296_AdditionalEffects10_AnimParam : BaseBattleImpactAnimParam
	{
		public AnimParam4SameTimeShow SameTimeShow = new AnimParam4SameTimeShow();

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
