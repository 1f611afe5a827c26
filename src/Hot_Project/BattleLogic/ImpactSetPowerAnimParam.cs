/*
 * Replays an ImpactSetPower change. It syncs the unit to its snapshot and starts the add-power
 * animation if there is one. It then plays the add or reduce power movie by the sign of
 * setPowerValue, and shows the impact's hit effect when a config was given.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;
	using UnityEngine;

	public class ImpactSetPowerAnimParam : AnimParamBase
	{
		public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
		public BattleUnitSnapshot powerTarget;
		public int setPowerValue;
		public ConfImpact confImpact;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman powerT = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(powerTarget);
			if (powerT == null)
			{
				// Without a view unit, nothing else plays.
				yield break;
			}
			powerT.SyncWithLogic(powerTarget);
			if (MBattleUnitAddPowerAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MBattleUnitAddPowerAnimParam.ExecuteAnim());
			}
			// Zero counts as a reduction and plays the reduce movie with 0.
			if (setPowerValue > 0)
			{
				powerT.addPowerMovie(0);
			}
			else
			{
				powerT.reducePowerMovie(Mathf.Abs(setPowerValue));
			}
			if (confImpact != null)
			{
				if (confImpact.delayEffect2 > 0)
				{
					// delayEffect2 is in milliseconds, so 250 waits 0.25 s; the effect itself is
					// the same in both branches.
					yield return new WaitForSeconds((float)confImpact.delayEffect2 / 1000f);
					MatchEffectManager.showSKillEffectNew(powerT, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
					ShowWhiteColor(confImpact, powerT);
				}
				else
				{
					MatchEffectManager.showSKillEffectNew(powerT, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
					ShowWhiteColor(confImpact, powerT);
				}
			}
		}
	}
}
