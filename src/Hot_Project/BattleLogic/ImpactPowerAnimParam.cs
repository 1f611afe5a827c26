/*
 * Replays a power change on the battle view. It syncs the target's view unit to snapshot t, then
 * takes one of two paths. For a resisted change it shows the protect text and the hit effect.
 * Otherwise it plays the add or reduce power movie, the hit effect and any grouped follow-up
 * animations.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;
	using UnityEngine;

	public class ImpactPowerAnimParam : BaseBattleImpactAnimParam
	{
		/// <summary>
		/// These three fields use the same convention as IsResisted, where -1 means none; any set
		/// value selects the protect branch below.
		/// </summary>
		public int ElementReflectBuff;
		public int ElementPCount;
		public bool IsProtect;
		public ConfImpact ConfImpact;
		/// <summary>
		/// The signed power change: a positive value plays the add movie, and zero or a negative
		/// value plays the reduce movie with its magnitude.
		/// </summary>
		public int V;
		public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
		/// <summary>
		/// Holds the chained reductions from ImpactPower; it stays null when none were produced.
		/// </summary>
		public AnimParam4SameTimeShow SameTimeShow;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
			if (target == null)
			{
				yield break;
			}
			target.SyncWithLogic(t);
			if (ElementPCount > -1 || IsProtect || ElementReflectBuff > -1)
			{
				// delayEffect2 is in milliseconds, so 500 waits 0.5 s before the text and effect;
				// both branches then show the same things.
				if (ConfImpact.delayEffect2 > 0)
				{
					yield return new WaitForSeconds((float)ConfImpact.delayEffect2 / 1000f);
					target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect", new object[0]), DamageUI.missSkin, false, null);
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
					ShowWhiteColor(ConfImpact, target);
				}
				else
				{
					target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect", new object[0]), DamageUI.missSkin, false, null);
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
					ShowWhiteColor(ConfImpact, target);
				}
			}
			else
			{
				if (MBattleUnitAddPowerAnimParam != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MBattleUnitAddPowerAnimParam.ExecuteAnim());
				}
				if (V > 0)
				{
					// The add movie is passed 0, while the reduce movie gets the size of V.
					target.addPowerMovie(0);
				}
				else
				{
					target.reducePowerMovie(Mathf.Abs(V));
				}
				if (ConfImpact.delayEffect2 > 0)
				{
					yield return new WaitForSeconds((float)ConfImpact.delayEffect2 / 1000f);
					// hitEffect[0] is the only hit effect this param plays.
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
					ShowWhiteColor(ConfImpact, target);
				}
				else
				{
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
					ShowWhiteColor(ConfImpact, target);
				}
				// These start after the delay and the hit effect, so chained reductions appear
				// after this unit's effect, and this coroutine does not wait for them.
				if (SameTimeShow != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
				}
			}
		}
	}
}
