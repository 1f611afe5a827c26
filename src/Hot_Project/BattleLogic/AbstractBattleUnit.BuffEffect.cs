/*
 * Applies one tick of a buff to the unit that carries it and records what happened for playback.
 * buffEffect branches on the impact type in the buff's config, and only the first matching branch
 * runs. Most branches build a damage number from level-indexed num and rate tables, the caster's
 * starting attack and stack counts, run it through BattleLogicUtils.getDamageModifyValue, apply it
 * with Hurt, and copy the result into a new BattleBuffEffectAnimParam held in buffEffectParam.
 * Other branches change power, heal, lower attack or defence, or hand off to impact singletons,
 * whose returned objects are gathered in sametimeShow. Two smaller helpers keep the screen-catch
 * buff list to one entry per config sn and store the animation result of adding a buff.
 */
namespace Hot_Project.BattleLogic
{
	using System;
	using System.Collections.Generic;

	public abstract partial class AbstractBattleUnit
	{
		/// <summary>
		/// Every table lookup uses b.getLevel() - 1, so the buff level must be at least 1 and no
		/// larger than the num and rate arrays. isTriggerDot only reaches getDamageModifyValue. If
		/// no branch matches the impact type, the new param has only conf set and no snapshot.
		/// </summary>
		public void buffEffect(BattleBuff b, bool isTriggerDot)
		{
			ConfImpact conf = b.getConf();
			// A new param replaces buffEffectParam on every call, so whoever reads it must do so
			// before the next tick.
			this.buffEffectParam = new BattleBuffEffectAnimParam();
			BattleBuffEffectAnimParam param = this.buffEffectParam;
			param.conf = conf;
			if (conf.type == (int)ImpactType.LAST_HURT)
			{
				// The configured num is negated, and rate is a percent of the caster's starting
				// attack. Example: num -50, rate 20, start attack 1000 gives 50 + 200 = 250.
				int damage = -conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 100f);
				}
				// The modifier runs before the stack multiplier below, so stacks scale the
				// modified value. For example, 250 modified to 240 with AddNumber 3 gives 720.
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				if (conf.buffAdd == 8)
				{
					damage *= b.AddNumber;
				}
				else if (conf.buffAdd == 5 && conf.data3 == 1)
				{
					// buffAdd 5 with data3 1 adds a flat data1 for each counted hit. Example:
					// data1 30 and attackedNum 4 add 120.
					damage += conf.data1 * b.attackedNum;
				}
				// Hurt fills realDamage and playAnimDamage. Every damage branch reads both back.
				// The played value goes to param.v and the real value goes to param.playDamage.
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				// The snapshot is taken after Hurt, so the recorded state already shows the
				// damage.
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.LAST_HURT_PLUS || conf.type == (int)ImpactType.Impact439_GrowthDot || conf.type == (int)ImpactType.Impact458_FreezeDot)
			{
				// These three types use num without negation, and their rate is per mille of the
				// starting attack. Example: num 100, rate 500, start attack 2000 gives 100 + 1000
				// = 1100.
				int damage2 = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage2 += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damage2 = BattleLogicUtils.getDamageModifyValue(this, damage2, b.getStartHuman(), true, false, isTriggerDot);
				if (conf.type == (int)ImpactType.Impact439_GrowthDot)
				{
					// Growth is added after the modifier, so the per-round bonus is not scaled.
					// Example: runRound 3 and data1 50 add 150.
					damage2 += b.runRound * conf.data1;
				}
				if (conf.buffAdd == 8)
				{
					damage2 *= b.AddNumber;
				}
				else if (conf.buffAdd == 9 && conf.data6 == 1)
				{
					// Rounds are capped at data2. Example: runRound 5, data2 3 and data1 40 add
					// 120.
					int rounds = (b.runRound > conf.data2) ? conf.data2 : b.runRound;
					damage2 += conf.data1 * rounds;
				}
				else if (conf.buffAdd == 0 && (conf.data3 == 1 || conf.data3 == 2) && b.getAttackedNum() > 0)
				{
					// Extra damage is the modified tick times attackedNum capped at data5, then
					// cut to data4 percent when data4 is positive. Example: damage 200,
					// attackedNum 4, data5 3 gives 600; data4 50 gives 300, so the total is 500.
					int extraDamage = 0;
					if (b.getAttackedNum() > conf.data5)
					{
						extraDamage = damage2 * conf.data5;
					}
					else
					{
						extraDamage = damage2 * b.getAttackedNum();
					}
					if (conf.data4 > 0)
					{
						extraDamage = (int)((float)extraDamage * ((float)conf.data4 / 100f));
					}
					damage2 += extraDamage;
				}
				if (conf.type == (int)ImpactType.LAST_HURT_PLUS && conf.data6 == 2)
				{
					// This check sits outside the buffAdd chain, so it can stack with those
					// bonuses. The bonus percent is the remaining count times data1, capped at
					// data2. Example: 2 remaining, data1 15, data2 25 gives min(25, 30) = 25, so
					// 1100 becomes 1375.
					int bonusRate = Math.Min(conf.data2, b.getLeftCountNum() * conf.data1);
					damage2 = (int)((float)damage2 * ((float)(100 + bonusRate) / 100f));
				}
				// Hp is read before Hurt so that a kill is counted only on the tick that takes Hp
				// from positive to zero or below. A unit that was already dead is not counted
				// again.
				bool wasDead = this.Hp <= 0;
				HurtParam hurt2 = new HurtParam
				{
					damage = damage2,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt2);
				int realDamage = hurt2.realDamage;
				damage2 = hurt2.playAnimDamage;
				bool killedNow = !wasDead && this.Hp <= 0;
				if (damage2 > 0)
				{
					// Only positive played damage is added to the caster's per-impact total, keyed
					// by the caster's config id.
					BattleLogicUtils.RecordImpactTotalAmount4Hero(model, b.startHuman.getConfId(), conf.type, damage2);
				}
				if (killedNow)
				{
					BattleLogicUtils.RecordBattleValueWithLimit(model, b.startHuman.getConfId(), conf.type, 1, -1, null, null);
				}
				param.v = damage2;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.LAST_POWER)
			{
				// Flat num plus rate percent of this unit's max power. With buffAdd 5, powerRate
				// also gains attackNum plus attackedNum times data1, so only attackedNum is
				// scaled. Example: num 10, rate 20, max power 1000 gives 210.
				float power = (float)conf.num[b.getLevel() - 1];
				int powerRate = conf.rate[b.getLevel() - 1];
				if (conf.buffAdd == 5 && conf.data1 != 0)
				{
					powerRate += b.getAttackNum() + b.getAttackedNum() * conf.data1;
				}
				power += (float)powerRate * (float)getMaxPower() / 100f;
				// A positive value goes through getAddPower before it is added, and param.v shows
				// that adjusted value. A zero or negative value drains its absolute size, and
				// param.v stays negative.
				if (power > 0f)
				{
					power = BattleLogicUtils.getAddPower(this, power, model);
					this.AddPower((int)power);
					param.MBattleUnitAddPowerAnimParam = this.MBattleUnitAddPowerAnimParam;
				}
				else
				{
					this.reducePower(-(int)power);
				}
				param.v = (int)power;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.LAST_RECOVER)
			{
				// Dead units get no healing and no snapshot from this branch.
				if (this.Hp > 0)
				{
					int recoverValue = 0;
					// A converted recover value, when present, takes priority over the cure
					// computed from the buff.
					if (b.convertedData != null)
					{
						recoverValue = b.convertedData.recoverValue;
					}
					else
					{
						recoverValue = BattleLogicUtils.getCureMax(this, b);
					}
					Recover(recoverValue, RecoverType.RecoverSkill);
					if (recoverValue > 0 && b.startHuman != null)
					{
						BattleLogicUtils.RecordImpactTotalAmount4Hero(model, b.startHuman.getConfId(), conf.type, recoverValue);
					}
					param.v = recoverValue;
					param.BattleUnitRecoverAnimParam = this.MBattleUnitRecoverAnimParam;
					param.t = BattleUnitSnapshot.Allocate(this);
				}
			}
			else if (conf.type == (int)ImpactType.LAST_HURT_ADD)
			{
				// Each stack beyond the first subtracts data1. That total is raised to at least
				// data2, which is a floor, not a cap. Example: num -100 gives 100; AddNumber 3 and
				// data1 20 give 40, raised to data2 50, so damage is 50.
				int damage = -conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 100f);
				}
				if (b.AddNumber > 1)
				{
					int stackDamage = conf.data1 * (b.AddNumber - 1);
					if (stackDamage < conf.data2)
					{
						stackDamage = conf.data2;
					}
					damage -= stackDamage;
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				if (conf.buffAdd == 8)
				{
					damage *= b.AddNumber;
				}
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.TALENTS_Wound_70)
			{
				// The damage comes from the buff's stored addValue, not from the config tables.
				int damage = b.addValue;
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.LAST_HURT_LAYER)
			{
				// Extra stacks are capped at data2 and multiply the per mille rate. Example:
				// AddNumber 5, data2 3, rate 100, start attack 2000 gives 3 × 100 = 300‰, which is
				// 600 added to num.
				int damage = conf.num[b.getLevel() - 1];
				int stacks = b.AddNumber - 1;
				if (stacks > conf.data2)
				{
					stacks = conf.data2;
				}
				int atkRate = stacks * conf.rate[b.getLevel() - 1];
				int atkDamage = (int)((float)b.getStartAtk() * (float)atkRate * 0.001f);
				damage += atkDamage;
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.LAST_HURT_ADD_RATE)
			{
				int damage = conf.num[b.getLevel() - 1];
				// The per mille rate grows by data1 per extra stack and is capped at data2.
				// Example: rate 200, data1 50, AddNumber 4 gives 350, capped to 300.
				int atkRate = conf.data1 * (b.AddNumber - 1) + conf.rate[b.getLevel() - 1];
				if (atkRate > conf.data2)
				{
					atkRate = conf.data2;
				}
				int atkDamage = (int)((float)b.getStartAtk() * (float)atkRate * 0.001f);
				damage += atkDamage;
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				// The task is credited only in battle type 1, against a monster, with the rate at
				// its cap, and with Hp at zero or below after Hurt.
				if (model.getBattleType() == 1 && this.isMonster() && atkRate >= conf.data2 && this.Hp <= 0)
				{
					HeroBreakThroughManager.Hero5217Task(model, this, b.getStartHuman(), conf.type, 1);
				}
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(conf.type))
			{
				// The element bonus percent depends on this unit's relation and is applied before
				// the modifier. The integer math multiplies before it divides. Example: 250 × 120
				// / 100 = 300.
				int extraRate = BattleLogicUtils.getElementExtraLastHurt(conf, this.getRelation());
				int damage = -conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 100f);
				}
				if (extraRate > 0)
				{
					damage = damage * (100 + extraRate) / 100;
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				if (conf.buffAdd == 8)
				{
					damage *= b.AddNumber;
				}
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(conf.type))
			{
				// This is the per mille version of the branch above. Example: damage 1000 with
				// extraRate 200 gives 1000 × 1200 / 1000 = 1200.
				int extraRate = BattleLogicUtils.getElementExtraLastHurtPlus(conf, this.getRelation());
				int damage = -conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				if (extraRate > 0)
				{
					damage = damage * (1000 + extraRate) / 1000;
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				if (conf.buffAdd == 8)
				{
					damage *= b.AddNumber;
				}
				// Being alive is checked before Hurt, so the kill record below fires only on a
				// tick that actually kills.
				bool wasAlive = this.Hp > 0;
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				// With data6 1, an extra effect runs after the damage. Its animation is added to
				// sametimeShow, which is created only when first needed.
				if (conf.data6 == 1)
				{
					object animParam = ImpactExtraLastPlus.getInstance().Execute(model, this, b);
					if (animParam != null)
					{
						if (param.sametimeShow == null)
						{
							param.sametimeShow = new AnimParam4SameTimeShow();
						}
						param.sametimeShow.Add(animParam);
					}
				}
				if (damage > 0)
				{
					BattleLogicUtils.RecordImpactTotalAmount4Hero(model, b.startHuman.getConfId(), conf.type, damage);
				}
				if (wasAlive && this.Hp <= 0)
				{
					BattleLogicUtils.RecordBattleValueWithLimit(model, b.startHuman.getConfId(), conf.type, 1, -1, null, null);
				}
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (59 == conf.type)
			{
				// Type 59 scales with this unit's own max HP, not the caster's attack. Example:
				// num -20, rate 10, max HP 5000 gives 20 + 500 = 520.
				int damage = -conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)getMaxHp() / 100f);
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (164 == conf.type)
			{
				// The buff's round skill runs here. The returned animation is checked against
				// three types in order and stored in the first field that matches; any other type
				// is dropped.
				BaseBattleImpactAnimParam impactAnim = b.runSkillRoundSkill(out BattleSkillDoEffectAnimParam skillEffectAnim);
				Impact49AnimParam aPram = impactAnim as Impact49AnimParam;
				if (aPram != null)
				{
					param.Impact49AnimParam = aPram;
				}
				else
				{
					Impact148AnimParam impact148AnimParam = impactAnim as Impact148AnimParam;
					if (impact148AnimParam != null)
					{
						param.Impact148AnimParam = impact148AnimParam;
					}
					else
					{
						Impact214AnimParam impact214AnimParam = impactAnim as Impact214AnimParam;
						if (impact214AnimParam != null)
						{
							param.Impact214AnimParam = impact214AnimParam;
						}
					}
				}
				param.t = BattleUnitSnapshot.Allocate(this, true);
				param.doSkillEffect = skillEffectAnim;
			}
			else if (conf.type == (int)ImpactType.Impact311_DeepSleeping)
			{
				// Nothing happens unless data3 is 1. The drain is data4 percent of max power: max
				// power 1000 with data4 30 drains 300. This branch takes no snapshot.
				if (conf.data3 == 1)
				{
					int reducedValue = (int)((float)this.getMaxPower() * (float)conf.data4 / 100f);
					object animParam2 = ImpactReducePower.getInstance().Execute(b.getStartHuman(), this, model, conf, reducedValue);
					if (animParam2 != null)
					{
						if (param.sametimeShow == null)
						{
							param.sametimeShow = new AnimParam4SameTimeShow();
						}
						param.sametimeShow.Add(animParam2);
					}
				}
			}
			else if (conf.type == (int)ImpactType.Impact317_DotWithAdditionalEffect)
			{
				// The damage is the flat num only. Attack drops by data1 while data1 × attackedNum
				// stays within data2. Example: data1 10 and data2 50 allow the drop up to
				// attackedNum 5.
				int damage = conf.num[b.getLevel() - 1];
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				if (conf.data1 > 0 && conf.data1 * b.attackedNum <= conf.data2)
				{
					this.Atk = this.Atk - conf.data1;
					object animParam3 = Impact380_ShelterSelfResist.getInstance().Execute(this, model, ShelterResistType.AtkEffect);
					if (animParam3 != null)
					{
						if (param.sametimeShow == null)
						{
							param.sametimeShow = new AnimParam4SameTimeShow();
						}
						param.sametimeShow.Add(animParam3);
					}
				}
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				// param.targetAtk is set even when attack did not drop, so it always shows the
				// current value.
				param.targetAtk = this.Atk;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact330_DotWithPowerPercent)
			{
				// The damage is the flat num at this level, with no attack scaling.
				int damage = conf.num[b.getLevel() - 1];
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact334_DotDiffusion)
			{
				int damage = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
				// Diffusion runs after this unit's own damage and snapshot, and it uses this
				// unit's skillLevel.
				object animParam4 = Impact334_DotDiffusion.getInstance().Execute(this, conf, model, this.skillLevel);
				if (animParam4 != null)
				{
					param.BaseBattleImpactAnimParam = (animParam4 as BaseBattleImpactAnimParam);
				}
			}
			else if (conf.type == (int)ImpactType.Impact343_SpecialDot)
			{
				int damag = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damag += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damag = BattleLogicUtils.getDamageModifyValue(this, damag, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damag,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damag = hurt.playAnimDamage;
				param.v = damag;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
				// The follow-up effect runs only if the caster is one of this unit's enemies,
				// found by reference. It receives the damage actually played.
				List<AbstractBattleUnit> enemies = this.getEnemies();
				bool fromEnemy = false;
				for (int i = 0; i < enemies.Count; i++)
				{
					if (b.startHuman == enemies[i])
					{
						fromEnemy = true;
						break;
					}
				}
				if (fromEnemy)
				{
					object animParam5 = Impact343_SpecialDot.getInstance().Execute(this, conf, model, damag);
					if (animParam5 != null)
					{
						param.Impact343AnimParam = (animParam5 as Impact343AnimParam);
					}
				}
			}
			else if (conf.type == (int)ImpactType.Impact355_FireDragonDot)
			{
				int damage = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact360_DirectInjuryDot)
			{
				int damage = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				if (damage > 0)
				{
					BattleLogicUtils.RecordImpactTotalAmount4Hero(model, b.startHuman.getConfId(), conf.type, damage);
				}
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact362_StrongAbsorb)
			{
				// Defence is lowered only when a caster exists and sits on the other side, judged
				// by isMonster. It is allowed while the recorded reduction is at most data2.
				if (b.startHuman != null && b.startHuman.isMonster() != this.isMonster())
				{
					int reducedDef = getReducedDef(conf.type);
					if (conf.data1 > 0 && reducedDef <= conf.data2)
					{
						this.def -= conf.data1;
						setReducedDef(conf.type, conf.data1);
						object animParam6 = Impact380_ShelterSelfResist.getInstance().Execute(this, model, ShelterResistType.DefEffect);
						if (animParam6 != null)
						{
							if (param.sametimeShow == null)
							{
								param.sametimeShow = new AnimParam4SameTimeShow();
							}
							param.sametimeShow.Add(animParam6);
						}
						param.targetDef = this.def;
						// The snapshot is taken only when defence was lowered, so otherwise
						// param.t stays unset.
						param.t = BattleUnitSnapshot.Allocate(this);
					}
				}
			}
			else if (conf.type == (int)ImpactType.Impact365_DotWithReduceDef)
			{
				int damage = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				// This is the same defence reduction as the branch above, but with no side check,
				// and it runs after the damage.
				int reducedDef2 = getReducedDef(conf.type);
				if (conf.data1 > 0 && reducedDef2 <= conf.data2)
				{
					this.def -= conf.data1;
					setReducedDef(conf.type, conf.data1);
					object animParam7 = Impact380_ShelterSelfResist.getInstance().Execute(this, model, ShelterResistType.DefEffect);
					if (animParam7 != null)
					{
						if (param.sametimeShow == null)
						{
							param.sametimeShow = new AnimParam4SameTimeShow();
						}
						param.sametimeShow.Add(animParam7);
					}
					param.targetDef = this.def;
				}
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact387_DevourBuff)
			{
				// The raw data1 goes to Hurt without level tables or the modifier.
				int damage = conf.data1;
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact436_RedDot)
			{
				int damage = conf.num[b.getLevel() - 1];
				if (conf.rate[b.getLevel() - 1] > 0)
				{
					damage += (int)((float)conf.rate[b.getLevel() - 1] * (float)b.getStartAtk() / 1000f);
				}
				// The extra dot damage is added before the modifier, so the modifier scales it.
				damage += Impact436_RedDot.getInstance().GetExtraDotDamage(model, this, conf);
				damage = BattleLogicUtils.getDamageModifyValue(this, damage, b.getStartHuman(), true, false, isTriggerDot);
				bool wasDead = this.Hp <= 0;
				HurtParam hurt = new HurtParam
				{
					damage = damage,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				damage = hurt.playAnimDamage;
				bool killedNow = !wasDead && this.Hp <= 0;
				if (damage > 0)
				{
					BattleLogicUtils.RecordImpactTotalAmount4Hero(model, b.startHuman.getConfId(), conf.type, damage);
				}
				if (killedNow)
				{
					BattleLogicUtils.RecordBattleValueWithLimit(model, b.startHuman.getConfId(), conf.type, 1, -1, null, null);
				}
				param.v = damage;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact499_ChangeMaxHPBuff)
			{
				// This hands the max HP change to Impact160 with this buff's conf and level, and
				// collects its animation.
				object animParam8 = Impact160.getInstance().Execute(-1, -1, false, this, conf, b.getLevel(), model);
				if (animParam8 != null)
				{
					if (param.sametimeShow == null)
					{
						param.sametimeShow = new AnimParam4SameTimeShow();
					}
					param.sametimeShow.Add(animParam8);
				}
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact507_MartyrBuff)
			{
				object animParam9 = Impact507_MartyrBuff.getInstance().ExecuteMartyrState(this, model, b);
				if (animParam9 != null)
				{
					if (param.sametimeShow == null)
					{
						param.sametimeShow = new AnimParam4SameTimeShow();
					}
					param.sametimeShow.Add(animParam9);
				}
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact509_YangSymbolBuff)
			{
				object animParam10 = Impact509_YangSymbolBuff.getInstance().Execute(model, b, this, b.getStartHuman(), false);
				if (animParam10 != null)
				{
					if (param.sametimeShow == null)
					{
						param.sametimeShow = new AnimParam4SameTimeShow();
					}
					param.sametimeShow.Add(animParam10);
				}
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact510_YinSymbolBuff)
			{
				// The damage is rate percent of this unit's own attack from getAtk, and it skips
				// getDamageModifyValue. Example: attack 800 and rate 25 give 200.
				int atk = (int)((float)BattleLogicUtils.getAtk(this, false, true, null) * (float)conf.rate[b.getLevel() - 1] / 100f);
				HurtParam hurt = new HurtParam
				{
					damage = atk,
					realDamage = 0,
					playAnimDamage = 0,
					isSpecialSkill = true
				};
				Hurt(hurt);
				int realDamage = hurt.realDamage;
				atk = hurt.playAnimDamage;
				param.v = atk;
				param.playDamage = realDamage;
				param.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			else if (conf.type == (int)ImpactType.Impact544_SuckBloodDebuff)
			{
				// Everything is handled by the impact singleton. This branch takes no snapshot.
				object animParam11 = Impact544_SuckBloodDebuff.getInstance().Execute(this, model, b, conf);
				if (animParam11 != null)
				{
					if (param.sametimeShow == null)
					{
						param.sametimeShow = new AnimParam4SameTimeShow();
					}
					param.sametimeShow.Add(animParam11);
				}
			}
			else if (conf.type == (int)ImpactType.Impact296_SpellBuff && b.attackNum == 11)
			{
				// This branch runs only for a spell buff whose attackNum is exactly 11. Any other
				// spell buff matches no branch.
				object animParam12 = Impact296_AdditionalEffects11.getInstance().Execute(b, this, model);
				if (animParam12 != null)
				{
					if (param.sametimeShow == null)
					{
						param.sametimeShow = new AnimParam4SameTimeShow();
					}
					param.sametimeShow.Add(animParam12);
				}
				param.t = BattleUnitSnapshot.Allocate(this);
			}
			this.getBuffWithType((int)ImpactType.Impact296_SpellBuff);
		}

		/// <summary>
		/// Every existing entry with the same config sn is removed, and then the new buff is
		/// appended. After the call, that sn appears only once, as the last entry.
		/// </summary>
		private void addHideCatchBuff(BattleBuff b)
		{
			for (int i = 0; i < this.buffsScreenCatch.Count; i++)
			{
				if (this.buffsScreenCatch[i].getConf().sn == b.getConf().sn)
				{
					this.buffsScreenCatch.RemoveAt(i);
					// RemoveAt shifts later items down, so the index steps back to examine the
					// item that moved into this slot.
					i--;
				}
			}
			this.buffsScreenCatch.Add(b);
		}

		public void addBuff(BattleBuff b)
		{
			// The result of AddBuffLogic replaces the previous add-buff animation param.
			this.MBattleUnitAddBuffAnimParam = this.AddBuffLogic(b);
		}
	}
}
