/*
 * Plays a buff spread: it finds the view unit for snapshot t, syncs it to the logic state, then
 * starts the grouped add-buff animations as a separate coroutine without waiting for them.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;

	public class ImpactExtraLastPlusAnimParam : BaseBattleImpactAnimParam
	{
		public AnimParam4SameTimeShow AddBuffListAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
			if (human == null)
			{
				// With no view unit for the snapshot, the add-buff animations are skipped as well.
				yield break;
			}
			human.SyncWithLogic(t);
			if (AddBuffListAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AddBuffListAnimParam.ExecuteAnim());
			}
		}
	}
}
