/*
 * Replays one true-damage hit on the view. It syncs the hurt unit to its snapshot, starts its hurt
 * animation, shows the damage numbers with the chosen icon, refreshes the HP bar and plays the
 * hurt movie.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;
	using UnityEngine;

	public class ImpactRealHurtAnimParam : AnimParamBase
	{
		public HurtDataAnimParam HurtDataAnimParam;
		public string specialDamageIcon = string.Empty;

		public override IEnumerator ExecuteAnim()
		{
			if (HurtDataAnimParam == null)
			{
				yield break;
			}
			HurtDataAnimParam hsp = HurtDataAnimParam;
			ConfImpact confImpact = hsp.confImpact;
			BattleHuman hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hsp.hurtTarget);
			if (hurtTarget != null)
			{
				hurtTarget.SyncWithLogic(hsp.hurtTarget);
				if (hsp.BattleUnitHurtAnimParam != null)
				{
					// The hurt animation runs as its own coroutine, so the numbers below show at
					// the same time.
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hsp.BattleUnitHurtAnimParam, confImpact));
				}
				// A non-empty specialDamageIcon overrides the impact's buffIcon.
				string iconName = (specialDamageIcon == string.Empty) ? confImpact.buffIcon : specialDamageIcon;
				hurtTarget.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hsp.damage, hsp.playDamage, null, null, iconName, "");
				hurtTarget.GetUI().RefreshHp(0, false);
				hurtTarget.HurtMovie(null, null, null, null);
			}
			// The param is cleared even when no view unit was found, so running it again does
			// nothing.
			HurtDataAnimParam = null;
		}
	}
}
