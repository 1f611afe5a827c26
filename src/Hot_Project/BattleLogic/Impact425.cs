/*
 * Changes a target's power by a configured amount and records what the animation needs to show it.
 * LogicFun stops when an element count, a reflect buff or protection is in play. Otherwise it
 * computes the amount from the impact's num and rate tables at the given level, scales it by a
 * caster bonus, and adds power to or removes power from the target. In PvP, removals by a minion
 * against a boss monster are also recorded under the minion's owner. It then collects any
 * follow-up from Impact17 and fills Impact425AnimParam, whose coroutine syncs the target, plays
 * the power change and effect after the configured delay, and starts the follow-up animations.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact425 : ImpactFuncInterface
	{
		private static Impact425 instance;

		public object LogicFun(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, BattleLogicModel model = null, AbstractBattleUnit mine = null)
		{
			// A value above -1 marks an element count or a reflect buff; either of these, or
			// protection, leaves power untouched and returns null.
			if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
			{
				return null;
			}

			Impact425AnimParam animParam = new Impact425AnimParam();

			// Level is 1-based, so both tables need at least level entries.
			if (confImpact.rate == null || level < 1 || confImpact.rate.Length < level)
			{
				return null;
			}

			int rate = confImpact.rate[level - 1];
			if (confImpact.num == null || level < 1 || confImpact.num.Length < level)
			{
				return null;
			}

			// cofi is a percent multiplier that starts at 100; an Impact419 resist buff on the
			// caster adds its data2 only when its data1 is 3.
			int cofi = 100;
			if (mine != null)
			{
				BattleBuff impactCofiBuff = mine.GetResistBuffWithType((int)ImpactType.Impact419);
				if (impactCofiBuff != null && impactCofiBuff.getConf() != null)
				{
					ConfImpact confbuff = impactCofiBuff.getConf();
					if (confbuff != null)
					{
						cofi += confbuff.data1 == 3 ? confbuff.data2 : 0;
					}
				}
			}

			if (t == null)
			{
				return null;
			}

			float v;
			// Example: num 10, max power 200 and rate 25 give 10 + 50 = 60; with cofi at 120 this
			// becomes 72 after truncation toward zero.
			v = confImpact.num[level - 1] + t.getMaxPower() * rate / 100f;
			v = (int)(v * cofi / 100f);

			// A positive amount is adjusted by getAddPower before it is added; a zero or negative
			// amount takes the else branch and its absolute value is removed.
			if (v > 0)
			{
				v = BattleLogicUtils.getAddPower(t, v, model);
				t.AddPower((int)v);
				if (t.MBattleUnitAddPowerAnimParam != null)
				{
					animParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
				}
			}
			else
			{
				// Total power is read before and after the removal, so the recorded amount is what
				// was actually taken, which can be less than requested.
				int powerBefore = t.GetTotalPower();
				t.reducePower(-(int)v);
				int powerAfter = t.GetTotalPower();
				int reducePower = powerBefore - powerAfter;
				HeroBreakThroughManager.CheckHeroBreakTaskCondition(model, t, mine, confImpact);
				if (reducePower > 0 && model != null && model.getBattleType() == BattleType.PVP && mine != null && mine.isMinion())
				{
					var mt = mine as BattleMinion;
					if (mt != null && mt.father != null && t.isMonster())
					{
						BattleMonster targetMonster = t as BattleMonster;
						if (targetMonster != null && targetMonster.getConfMonster() != null && targetMonster.getConfMonster().boss != 0)
						{
							// This is the integer percent of max power removed; for example, 30
							// removed from 200 gives 15.
							int rateReducePower = reducePower * 100 / t.getMaxPower();
							BattleLogicUtils.RecordBattleValueWithLimit(model, mt.father.getConfId(), mt.getConfId(), rateReducePower);
						}
					}
				}
			}

			object animParam17 = Impact17.getInstance().ExecuteExpend1(t, model);
			// sameTimeShow is created even when Impact17 returns nothing, so the animation can
			// start it without a null result.
			if (animParam.sameTimeShow == null)
			{
				animParam.sameTimeShow = new AnimParam4SameTimeShow();
			}

			if (animParam17 != null)
			{
				animParam.sameTimeShow.Add(animParam17);
			}

			animParam.ElementReflectBuff = elementReflectBuff;
			animParam.ElementPCount = elementPCount;
			animParam.IsProtect = false;
			animParam.ConfImpact = confImpact;
			// V keeps the sign: positive for a gain, zero or negative for a removal.
			animParam.V = (int)v;
			animParam.t = BattleUnitSnapshot.Allocate(t);

			return animParam;
		}

		public static Impact425 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact425();
			}
			return instance;
		}
	}

	public class Impact425AnimParam : BaseBattleImpactAnimParam
	{
		public int ElementReflectBuff;
		public int ElementPCount;
		public bool IsProtect;
		public ConfImpact ConfImpact;
		public int V;
		public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
		public AnimParam4SameTimeShow sameTimeShow;

		/// <summary>
		/// Looks up the on-screen unit from the snapshot and stops if it is gone. One branch shows
		/// a protect text with the hit effect; the other plays the power change.
		/// </summary>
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
				if (ConfImpact.delayEffect2 > 0)
				{
					// delayEffect2 is in milliseconds; for example, 500 waits half a second before
					// the text and the effect appear.
					yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
					target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
					ShowWhiteColor(ConfImpact, target);
				}
				else
				{
					target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
					ShowWhiteColor(ConfImpact, target);
				}
			}
			else
			{
				if (MBattleUnitAddPowerAnimParam != null)
				{
					// This runs as its own coroutine, alongside the rest of this animation, and is
					// not awaited.
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MBattleUnitAddPowerAnimParam.ExecuteAnim());
				}
				if (V > 0)
				{
					// A gain calls addPowerMovie with 0, while a loss passes the absolute removed
					// amount.
					target.addPowerMovie(0);
				}
				else
				{
					target.reducePowerMovie(Mathf.Abs(V));
				}
				if (ConfImpact.delayEffect2 > 0)
				{
					yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
					ShowWhiteColor(ConfImpact, target);
				}
				else
				{
					MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
					ShowWhiteColor(ConfImpact, target);
				}
			}

			if (sameTimeShow != null)
			{
				// Follow-up animations start last and are not awaited.
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
			}
		}
	}
}
