/*
 * Moves power between a source unit and a target and returns parameters for a short power
 * animation on both. Execute changes both units' power from the source's maximum, the target's
 * power still missing, and data1. The animation coroutine then finds both units, waits
 * delayEffect2 milliseconds, plays each unit's power movie and shows effect data2 on the target.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact195AnimParam : BaseBattleImpactAnimParam
	{
		public ConfImpact ConfImpact;

		public BattleUnitSnapshot castSnapShot;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
			{
				yield break;
			}
			target.SyncWithLogic(this.t);
			ConfImpact confImpact = this.ConfImpact;
			// If either unit cannot be found, the coroutine ends before any delay or effect.
			BattleHuman cast = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.castSnapShot);
			if (cast == null)
			{
				yield break;
			}
			cast.SyncWithLogic(this.castSnapShot);
			if (confImpact.delayEffect2 > 0)
			{
				yield return new WaitForSeconds((float)confImpact.delayEffect2 / 1000f);
			}
			cast.addPowerMovie(0);
			target.addPowerMovie(0);
			MatchEffectManager.showSKillEffectNew(target, confImpact.data2, confImpact.delayEffect2, null, null);
			yield break;
		}
	}

	public class Impact195 : ImpactFuncInterface
	{
		private static Impact195 instance;

		public object Execute(AbstractBattleUnit src, AbstractBattleUnit target, ConfImpact buff)
		{
			int maxPower = src.getMaxPower();
			// This value is taken as the target's max power minus getPowerCurStackLevel2.
			int powerCurStackLevel = target.getMaxPower() - target.getPowerCurStackLevel2();
			// Worked example: source max power 100, data1 30, target missing 50: amount is
			// max(min(30, 100), 50) = 50, and the source gains min(max(0, 100 − 50), 100) = 50.
			int amount = Math.Max(Math.Min(buff.data1, maxPower), powerCurStackLevel);
			int amount2 = Math.Min(Math.Max(0, maxPower - amount), maxPower);
			src.AddPower(amount2);
			if (src == target)
			{
				// When source and target are the same unit, the target's gain is reduced by data1
				// on top of the gain already given above.
				target.AddPower(powerCurStackLevel - buff.data1);
			}
			else
			{
				target.AddPower(powerCurStackLevel);
			}
			return new Impact195AnimParam
			{
				t = BattleUnitSnapshot.Allocate(target),
				castSnapShot = BattleUnitSnapshot.Allocate(src),
				ConfImpact = buff
			};
		}

		public static Impact195 getInstance()
		{
			if (Impact195.instance == null)
			{
				Impact195.instance = new Impact195();
			}
			return Impact195.instance;
		}
	}
}
