/*
 * Heals a unit by a share of its own max HP when the impact's target has died, and returns
 * parameters for the recovery animation. The animation syncs both units, starts the stored
 * recovery animation as a separate coroutine, and plays the heal movie, flash and hit effect only
 * when the target's HP is zero or below.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact196AnimParam : BaseBattleImpactAnimParam
	{
		public BattleUnitSnapshot castBattleUnitSnapshot;

		public ConfImpact ConfImpact;

		/// <summary>
		/// Taken from the healed unit's MBattleUnitRecoverAnimParam right after Recover, so it
		/// describes that heal.
		/// </summary>
		public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
			{
				yield break;
			}
			target.SyncWithLogic(this.t);
			BattleHuman cast = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.castBattleUnitSnapshot);
			if (cast == null)
			{
				yield break;
			}
			cast.SyncWithLogic(this.castBattleUnitSnapshot);
			int realRecover = this.MBattleUnitRecoverAnimParam.RealRecover;
			// Started on the battle scene instead of being yielded, so it runs alongside the rest
			// of this coroutine.
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.MBattleUnitRecoverAnimParam.ExecuteAnim());
			if (target.getHp() <= 0L)
			{
				cast.PlayRecoverMovie(this.ConfImpact, realRecover, delegate()
				{
					this.ShowWhiteColor(this.ConfImpact, cast);
				});
				// delayEffect is read as milliseconds; the hit effect appears after this wait.
				yield return new WaitForSeconds((float)this.ConfImpact.delayEffect / 1000f);
				MatchEffectManager.showSKillEffectNew(cast, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, cast, null);
			}
			yield return null;
		}
	}

	public class Impact196 : ImpactFuncInterface
	{
		private static Impact196 instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact)
		{
			// A unit that cannot recover HP gets no heal and no animation.
			if (!mine.isCanRecoverHp())
			{
				return null;
			}
			if (target.Hp <= 0)
			{
				// The multiplication is done in long so a large max HP times a percent cannot
				// overflow int. For example, max HP 20000 with data1 15 heals 3000.
				int amount = (int)((long)mine.getMaxHp() * (long)confImpact.data1 / 100L);
				mine.Recover(amount, RecoverType.RecoverSkill);
				return new Impact196AnimParam
				{
					t = BattleUnitSnapshot.Allocate(target),
					castBattleUnitSnapshot = BattleUnitSnapshot.Allocate(mine),
					ConfImpact = confImpact,
					MBattleUnitRecoverAnimParam = mine.MBattleUnitRecoverAnimParam
				};
			}
			return null;
		}

		public static Impact196 getInstance()
		{
			if (Impact196.instance == null)
			{
				Impact196.instance = new Impact196();
			}
			return Impact196.instance;
		}
	}
}
