/*
 * Plays a triggered skill's effect animation by starting it as a separate coroutine and returning
 * at once.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class ImpactSkillTriggerAnimParam : BaseBattleImpactAnimParam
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
