/*
 * Lengthens the debuffs on a unit and animates the updated buff display, and separately grants a
 * follow-up buff when a holy-resist buff is present. The eight-argument excute applies logicFun to
 * a living target unless the impact is resisted, and builds the animation in both cases. The other
 * excute looks through the actor's resist buffs and adds a buff built from the impact that the
 * first matching one names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact199AnimParam : AnimParamBase
	{
		public ConfImpact ConfImpact;

		public AnimParam4Buffs refreshBuffs;

		/// <summary>
		/// Plays the buff refresh first, waits delayEffect2 milliseconds, then shows the hit effect
		/// and flash. The equipment talent effect is shown only when data6 is 0.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (this.refreshBuffs == null)
			{
				yield break;
			}
			BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.refreshBuffs.target);
			if (target == null)
			{
				yield break;
			}
			yield return this.refreshBuffs.ExecuteAnim();
			if (this.ConfImpact.delayEffect2 > 0)
			{
				yield return new WaitForSeconds((float)this.ConfImpact.delayEffect2 / 1000f);
			}
			MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null);
			this.ShowWhiteColor(this.ConfImpact, target);
			if (this.ConfImpact.data6 == 0)
			{
				MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect(), null);
			}
			yield break;
		}
	}

	public class Impact199 : ImpactFuncInterface
	{
		private static Impact199 instance;

		/// <summary>
		/// Adds data1 rounds to every debuff on t; a negative data1 would shorten them. Other buffs
		/// are not touched.
		/// </summary>
		public object logicFun(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, params object[] args)
		{
			List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.isDebuff())
				{
					int round = battleBuff.getRound();
					battleBuff.setRound(round + confImpact.data1);
				}
			}
			return null;
		}

		public object excute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit caster, AbstractBattleUnit target, ConfImpact confImpact, int level, BattleLogicModel model)
		{
			if (target != null && !target.isDead())
			{
				// A resisted impact changes no rounds, but the buff animation is still returned
				// for a living target.
				if (!ImpactFuncInterface.IsResisted(elementPCount, isProtect, elementReflectBuff))
				{
					this.logicFun(elementPCount, isProtect, target, confImpact, level, caster, model, Array.Empty<object>());
				}
				Impact199AnimParam animParam = new Impact199AnimParam
				{
					ConfImpact = confImpact,
					refreshBuffs = new AnimParam4Buffs()
				};
				// The buff animation is built after logicFun, so it shows the updated rounds.
				animParam.refreshBuffs.Allocate(target, false, false);
				return animParam;
			}
			// A null or dead target gets neither the effect nor an animation.
			return null;
		}

		public object excute(AbstractBattleUnit actor, BattleBuff srcBuff, BattleLogicModel model)
		{
			BattleBuff battleBuff = null;
			List<BattleBuff> resistBuffs = actor.getResistBuffs();
			// Only the first resist buff of type ADD_HOLY_RESIST_ON_DEBUFF is used, even if
			// several are present.
			for (int i = 0; i < resistBuffs.Count; i++)
			{
				BattleBuff battleBuff2 = resistBuffs[i];
				if (battleBuff2.getType() == (int)ImpactType.ADD_HOLY_RESIST_ON_DEBUFF)
				{
					battleBuff = battleBuff2;
					break;
				}
			}
			if (battleBuff != null)
			{
				// The matching buff's data1 is an impact id. If ConfImpact.Get finds nothing, no
				// buff is added.
				ConfImpact confImpact = ConfImpact.Get(battleBuff.getConf().data1);
				if (confImpact != null)
				{
					BattleBuff buff = new BattleBuff(confImpact, 1);
					actor.addBuff(buff);
				}
			}
			return null;
		}

		public static Impact199 getInstance()
		{
			if (Impact199.instance == null)
			{
				Impact199.instance = new Impact199();
			}
			return Impact199.instance;
		}
	}
}
