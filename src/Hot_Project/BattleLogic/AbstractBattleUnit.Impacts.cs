/*
 * Applies a new buff to a battle unit and keeps the unit's buff indexes and power slots consistent
 * with it. AddBuffLogic first removes every buff of the same group, carrying stack counters over
 * where the config asks for it. It then runs type-specific setup, registers the buff in the list,
 * the by-type and by-sn dictionaries and the layer-change lists, and fires the follow-up impacts.
 * Every visual side effect is collected into one returned BattleUnitAddBuffAnimParam. The
 * power-cap helpers convert a speed level from GameConstants.powerAddSpeed into a max power, and
 * RefreshPowerByMax splits stored power across up to three slots under that cap. Resist-buff
 * bookkeeping and the isCan* guards, which check for a blocking buff type, finish the file.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public abstract partial class AbstractBattleUnit
	{
		/// <summary>
		/// 添加buff的逻辑
		/// </summary>
		public BattleUnitAddBuffAnimParam AddBuffLogic(BattleBuff b)
		{
			// Nested impacts append their animation objects to sametimeShow or AddBuffAnimParam on
			// this one object, so the caller can play everything caused by this buff together.
			BattleUnitAddBuffAnimParam addBuffAnimParam = new BattleUnitAddBuffAnimParam();
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("添加buff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}",
						b.getConf().sn, b.getLevel(), b.getStartAtk(), b.getAttackNum(), b.getAttackedNum(), this);
			}
			if (model.pushLog)
			{
				// Detail log code 6 records an add, and code 7 further down records a removal; the
				// first field is 1 for a monster and 2 for a hero.
				model.detailLogs.Add(
					new BattleServerDetailLog(6, new int[]{this.isMonster() ? 1 : 2, this.getConfId(), (int) this.getPosition(),
						b.getConf().sn, b.getLevel(), b.getStartAtk(), b.getAttackedNum()})
				);
			}
			bool isExplosion = false;
			int data5 = 0;
			// This must run before the group loop. It empties the layer-change lists and reseeds
			// them from resist buffs, and the loop below then re-registers only the buffs that
			// survive.
			this.ClearBuffLayerChgDic();
			ConfImpact conf = b.getConf();
			// This runs before the group replacement, so any record-debuff buff it finds is still
			// the old one.
			if (this.IsRecordDebuff)
			{
				this.CheckRecordDebuff(b, conf);
			}
			if (b.isDebuff())
			{
				// Any debuff can deal real damage through Impact536 before stacking is even
				// considered; a null result means nothing happened and nothing is shown.
				object realHurtParam = Impact536_RealHurtWhenGetDebuff.getInstance().Execute(this, this.model);
				if (realHurtParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(realHurtParam);
				}
			}
			// Group 0 means no group, so no existing buff is replaced.
			if (conf.buffGroup != 0)
			{
				for (int i = 0; i < this.buffs.Count; i++)
				{
					BattleBuff battleBuff = this.buffs[i];
					if (battleBuff.getConf().buffGroup == conf.buffGroup)
					{
						// Counters are inherited only from a buff with the same sn. A different sn
						// in the same group is still removed below, but passes nothing on.
						if (battleBuff.getConf().sn == conf.sn)
						{
							// The buffAdd codes are checked first. The impact-type branches that
							// follow are reached only when buffAdd matches none of 3, 4, 6, 8 or
							// 9.
							if (conf.buffAdd == 3)
							{
								b.AddNumber += battleBuff.AddNumber;
							}
							else if (conf.buffAdd == 4)
							{
								b.addValue += battleBuff.addValue;
							}
							else if (conf.buffAdd == 6)
							{
								// Code 6 adds the old count only while the old buff's AddNumber is
								// below data1. Once it has reached data1 the new count is set to
								// data1; for example, with data1 = 5, an old count of 5 gives 5
								// whatever the new buff carried.
								if (battleBuff.AddNumber < conf.data1)
								{
									b.AddNumber += battleBuff.AddNumber;
								}
								else
								{
									b.AddNumber = conf.data1;
								}
							}
							else if (conf.buffAdd == 8)
							{
								b.AddNumber += battleBuff.AddNumber;
							}
							else if (conf.buffAdd == 9)
							{
								// Code 9 keeps the old buff's elapsed rounds, and also its
								// attackedNum when data6 is 1. CheckBuff4BuffLayerChgDic uses the
								// same pair to file such buffs under Round.
								b.runRound = battleBuff.runRound;
								if (conf.data6 == 1)
								{
									b.attackedNum = battleBuff.attackedNum;
								}
							}
							else if (conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
							{
								b.attackedNum = battleBuff.attackedNum;
								if (conf.data2 == 1)
								{
									b.attackNum = battleBuff.attackNum;
								}
							}
							else if (conf.type == (int)ImpactType.Impact313_EmptyBuff && battleBuff.conf.data1 == 3)
							{
								b.attackedNum = battleBuff.attackedNum;
							}
							else if (conf.type == (int)ImpactType.Impact363_RecordHurt)
							{
								b.attackedNum = battleBuff.attackedNum;
							}
							else if (conf.type == (int)ImpactType.Impact370_Incubus)
							{
								// For Incubus, the old caster's team forgets this unit as a hit
								// target here. The Impact370 case in the switch below re-adds it
								// for the new caster's team.
								if (battleBuff.startHuman != null)
								{
									List<AbstractBattleUnit> friends = battleBuff.startHuman.getFriends();
									for (int j = 0; j < friends.Count; j++)
									{
										friends[j].removeHitIncubusTarget(this);
									}
								}
							}
							else if (conf.type == (int)ImpactType.Impact485_ImprovePowerSpeedLevelAfterKill)
							{
								b.attackedNum = battleBuff.attackedNum;
							}
							else if (conf.type == (int)ImpactType.Impact533_PoisonBoom)
							{
								b.leftCountNum = battleBuff.leftCountNum;
							}
							else if (conf.type == (int)ImpactType.Impact543_TriggerSkillWhenGenerateSpecialGem)
							{
								b.leftCountNum = battleBuff.leftCountNum;
							}
						}
						// For DEF_BUFF and POWER_PERCENT, any group member counts, whatever its
						// sn. If several match, the last one in list order decides whether the
						// explosion fires and how much damage it deals (its data5).
						if (conf.type == (int)ImpactType.DEF_BUFF || conf.type == (int)ImpactType.POWER_PERCENT)
						{
							isExplosion = (battleBuff.conf.data6 == 1);
							data5 = battleBuff.conf.data5;
						}
						// The incoming buff replaces every buff of its group, so the stacking
						// branches above must copy counters from the old buff before it is dropped
						// here; i is stepped back after each removal so the element shifted into
						// slot i is still examined in this pass.
						this.buffs.RemoveAt(i);
						i--;
						this.BattleBuffsDicRemove(battleBuff);
						// The by-sn entry is removed only when it exists. The new buff is written
						// back under its own sn near the end of the method.
						if (this.buffsDic.ContainsKey(battleBuff.getConf().sn))
						{
							this.buffsDic.Remove(battleBuff.getConf().sn);
						}
						if (battleBuff.getConf().buffType == 1 && this.buffsType1List.Contains(battleBuff))
						{
							this.buffsType1List.Remove(battleBuff);
						}
						// Replacing a BUFF_TRANSFER buff whose data2 is 1 makes the old buff's
						// linked skill fire from this unit at the old caster. This only happens if
						// both the skill config and the caster exist.
						if (battleBuff.getType() == conf.type && conf.type == (int)ImpactType.BUFF_TRANSFER && battleBuff.getConf().data2 == 1)
						{
							ConfSkill confSkill = ConfSkill.Get(battleBuff.getConf().buffPerSkillID);
							if (confSkill != null)
							{
								AbstractBattleUnit startHuman = battleBuff.startHuman;
								if (startHuman != null)
								{
									// The skill gets attack-add mode 0 when the old buff had
									// recorded hits, and the old buff's impact type otherwise.
									int attackAddEnum = (battleBuff.attackedNum > 0) ? 0 : battleBuff.getType();
									BattleSkill battleSkill = new BattleSkill(this.model, confSkill, this, battleBuff.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(battleBuff), attackAddEnum);
									// SetTarget takes the caster plus its own side's list and then
									// the opposing list, so the argument order flips with the
									// unit's side.
									if (this.isMonster())
									{
										battleSkill.SetTarget(startHuman, this.model.getEnemies(), this.model.getAllHeros(), this.isMonster());
									}
									else
									{
										battleSkill.SetTarget(startHuman, this.model.getAllHeros(), this.model.getEnemies(), this.isMonster());
									}
									battleSkill.DoEffect(this);
									if (battleSkill.doEffectParam != null)
									{
										addBuffAnimParam.sametimeShow.Add(battleSkill.doEffectParam);
									}
									// Each transfer trigger also gives Impact447 a chance to add
									// power; it reads only the model.
									object prophecyPowerParam = Impact447_ProphecyTriggerAddPower.getInstance().Execute(this.model);
									if (prophecyPowerParam != null)
									{
										addBuffAnimParam.sametimeShow.Add(prophecyPowerParam);
									}
								}
							}
						}
						if (Loggers.battleLogger.isDebugEnabled())
						{
							Loggers.battleLogger.debug("重复添加，移除buff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}",
								battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
						}
						if (this.model.pushLog)
						{
							this.model.detailLogs.Add(
								new BattleServerDetailLog(7, new int[]{this.isMonster() ? 1 : 2, this.getConfId(), (int) this.getPosition(),
									battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackedNum()})
							);
						}
					}
				}
			}
			// The layer change lists were rebuilt from resist buffs only at the start; the
			// remaining buffs are registered here, and the new buff is registered just before
			// it is added.
			for (int k = 0; k < this.buffs.Count; k++)
			{
				BattleBuff buff = this.buffs[k];
				if (conf.buffGroup == 0 || buff.getConf().buffGroup != conf.buffGroup)
				{
					this.CheckBuff4BuffLayerChgDic(buff);
				}
			}
			if (b.isDot())
			{
				// The DoT resist fires at most once per round. Writing passedRound marks this
				// round as used.
				if (this.AddDotResist != null && this.AddDotResist.canTakeEffectThisRound(this.model))
				{
					this.AddDotResist.passedRound = this.model.roundTimes;
					// The power gain is data1 percent of max power, truncated toward zero. With
					// data1 = 20 and max power 150, it gives 30.
					int addvalue = (int)((float)this.AddDotResist.getConf().data1 * (float)this.getMaxPower() / 100f);
					object dotResistPowerParam = ImpactSetPower.getInstance().Execute(this, addvalue, this.model, this.AddDotResist.getConf());
					if (dotResistPowerParam != null)
					{
						addBuffAnimParam.sametimeShow.Add(dotResistPowerParam);
					}
				}
				object dotAddPowerParam = Impact440_DotAddPower.getInstance().Execute(this, this.model);
				if (dotAddPowerParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(dotAddPowerParam);
				}
			}
			switch (b.getType())
			{
				case (int)ImpactType.LAST_RECOVER:
				{
					// With data1 = 1, the heal count scales with matching board items, capped at
					// data4. For example, 7 matches with data4 = 5 and data3 = 2 give attackedNum
					// 10.
					if (b.conf.data1 == 1)
					{
						int matchItemCountByType = BattleLogicUtils.getMatchItemCountByType(this.model, b.conf.data2);
						if (matchItemCountByType > b.conf.data4)
						{
							matchItemCountByType = b.conf.data4;
						}
						b.attackedNum = matchItemCountByType * b.conf.data3;
					}
					break;
				}
				case (int)ImpactType.ATK_BUFF:
				{
					// The rate is indexed by level minus 1, so the level must lie between 1 and
					// rate.Length. A negative rate is a reduction, and it lets the shelter resist
					// react.
					if (b.conf.rate[b.getLevel() - 1] < 0)
					{
						object atkShelterParam = Impact380_ShelterSelfResist.getInstance().Execute(this, this.model, ShelterResistType.AtkEffect);
						if (atkShelterParam != null)
						{
							addBuffAnimParam.sametimeShow.Add(atkShelterParam);
						}
					}
					break;
				}
				case (int)ImpactType.DEF_BUFF:
				{
					if (b.conf.rate[b.getLevel() - 1] < 0)
					{
						object defShelterParam = Impact380_ShelterSelfResist.getInstance().Execute(this, this.model, ShelterResistType.DefEffect);
						if (defShelterParam != null)
						{
							addBuffAnimParam.sametimeShow.Add(defShelterParam);
						}
					}
					// isExplosion and data5 come from the group buff that was just replaced, so
					// the explosion is dealt before the new buff is stored.
					if (isExplosion)
					{
						object explosionHurtParam = ImpactRealHurt.getInstance().Execute(this, b.getConf(), data5, true, HurtSource.HurtSkill, "");
						if (explosionHurtParam != null)
						{
							addBuffAnimParam.sametimeShow.Add(explosionHurtParam);
						}
					}
					// With data6 = 2, the buff starts with data5 as its remaining count.
					if (conf.data6 == 2)
					{
						b.leftCountNum = conf.data5;
					}
					break;
				}
				case (int)ImpactType.POWER_PERCENT:
				{
					if (isExplosion)
					{
						object explosionHurtParam = ImpactRealHurt.getInstance().Execute(this, b.getConf(), data5, true, HurtSource.HurtSkill, "");
						if (explosionHurtParam != null)
						{
							addBuffAnimParam.sametimeShow.Add(explosionHurtParam);
						}
					}
					HeroBreakThroughManager.ScheherazadeBreakTask(this.model, this, b);
					break;
				}
				case (int)ImpactType.SILENCE_BUFF:
				{
					this.Silence = true;
					break;
				}
				case (int)ImpactType.TALENTS_Wound_70:
				{
					if (this.isMonster())
					{
						this.talent_70_comboNum = this.model.getGridsModel().comboNum;
					}
					break;
				}
				case (int)ImpactType.EXTRA_LASTHURT_2_PLUS:
				{
					// With data6 = 1, the buff is protected from clearing only when this unit's
					// relation equals data2.
					if (b.conf.data6 == 1)
					{
						if (this.getRelation() == b.conf.data2)
						{
							b.IsProtectFromClear = true;
						}
					}
					else if (b.conf.data6 == 2)
					{
						b.leftCountNum = b.conf.data5;
					}
					break;
				}
				case (int)ImpactType.MANA_FAST:
				{
					// If max power is 0 or less, the case returns at once with only snapshots. The
					// buff is then not stored in any collection and IncBuffCount is skipped,
					// although the group buffs it replaced are already gone.
					if (this.getMaxPower() > 0)
					{
						// Impact486 reacts only when the new cap is below the current max power,
						// which means a faster power speed level.
						if (b.getConf().data1 < this.getMaxPower())
						{
							object powerSpeedTriggerParam = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(this, this.model);
							if (powerSpeedTriggerParam != null)
							{
								addBuffAnimParam.sametimeShow.Add(powerSpeedTriggerParam);
							}
						}
						// As in case 316, the new cap re-splits stored power through RefreshPowerByMax.
						this.RefreshPowerByMax(b.getConf().data1);
						break;
					}
					// This early return skips all the bookkeeping after the switch.
					addBuffAnimParam.Target = BattleUnitSnapshot.Allocate(this);
					addBuffAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(b);
					return addBuffAnimParam;
				}
				case (int)ImpactType.Impact269_TriggerRandomSkill:
				{
					List<object> randomSkillParams = Impact269_TriggerRandomSkill.getInstance().TriggerSpecialSkill(this, b.getConf(), this.model);
					if (randomSkillParams != null)
					{
						foreach (object randomSkillParam in randomSkillParams)
						{
							if (randomSkillParam != null)
							{
								addBuffAnimParam.sametimeShow.Add(randomSkillParam);
							}
						}
					}
					// The random skill is picked and stored on the buff after the immediate
					// trigger has run. It is a separate call, so it can differ from what was
					// triggered.
					b.randomSkill = Impact269_TriggerRandomSkill.getInstance().GetRandomSkill(this.model, b.getConf());
					break;
				}
				case (int)ImpactType.Impact310_Sleeping:
				case (int)ImpactType.Impact311_DeepSleeping:
				{
					this.Sleep = true;
					break;
				}
				case (int)ImpactType.Impact316_InfluencePowerSpeed:
				{
					// This has the same structure as MANA_FAST: a cap from data1, a check for a
					// speed-up, and an early return without storing the buff when the unit has no
					// power bar.
					if (this.getMaxPower() > 0)
					{
						if (b.getConf().data1 < this.getMaxPower())
						{
							object powerSpeedTriggerParam = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(this, this.model);
							if (powerSpeedTriggerParam != null)
							{
								addBuffAnimParam.sametimeShow.Add(powerSpeedTriggerParam);
							}
						}
						this.RefreshPowerByMax(b.getConf().data1);
						break;
					}
					addBuffAnimParam.Target = BattleUnitSnapshot.Allocate(this);
					addBuffAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(b);
					return addBuffAnimParam;
				}
				case (int)ImpactType.Impact319_CloneCommonAttack:
				{
					this.IsCloneCommonAtk = true;
					// On a monster, every friendly unit gets the clone flag too; on a hero, only
					// the unit itself does.
					if (this.isMonster())
					{
						List<AbstractBattleUnit> friends2 = this.getFriends();
						for (int l = 0; l < friends2.Count; l++)
						{
							friends2[l].IsCloneCommonAtk = true;
						}
					}
					break;
				}
				case (int)ImpactType.Impact351_DizzinessBuff:
				{
					this.Dizziness = true;
					// Dizziness also empties stored power immediately.
					this.clearPower();
					break;
				}
				case (int)ImpactType.Impact354_RecordDebuff:
				{
					this.IsRecordDebuff = true;
					if (this.Impact354AnimParam != null)
					{
						// This shows the result that CheckRecordDebuff stored at the start of this
						// call when a record-debuff buff was replaced.
						addBuffAnimParam.sametimeShow.Add(this.Impact354AnimParam);
					}
					break;
				}
				case (int)ImpactType.Impact363_RecordHurt:
				{
					// The record-hurt buff may already hold attackedNum inherited from the
					// replaced buff in the group loop.
					object recordHurtParam = Impact363_RecordHurt.getInstance().Execute(this, this.model, b);
					if (recordHurtParam != null)
					{
						addBuffAnimParam.sametimeShow.Add(recordHurtParam);
					}
					break;
				}
				case (int)ImpactType.Impact369_Nightmare:
				{
					if (b.startHuman != null)
					{
						b.startHuman.addHitNightmareTarget(this);
					}
					break;
				}
				case (int)ImpactType.Impact370_Incubus:
				{
					if (b.startHuman != null)
					{
						// Every friend of the caster learns this unit as an Incubus target. It is
						// the reverse of the removal done in the group loop.
						List<AbstractBattleUnit> friends3 = b.startHuman.getFriends();
						for (int m = 0; m < friends3.Count; m++)
						{
							friends3[m].addHitIncubusTarget(this);
						}
					}
					break;
				}
				case (int)ImpactType.Impact445_DaftnessBuff:
				{
					this.Draftness = true;
					object daftnessParam = Impact445_DaftnessBuff.getInstance().ExecuteResetRound(this);
					if (daftnessParam != null)
					{
						addBuffAnimParam.sametimeShow.Add(daftnessParam);
					}
					break;
				}
				case (int)ImpactType.Impact458_FreezeDot:
				{
					b.leftCountNum = b.conf.data2;
					break;
				}
				case (int)ImpactType.Impact459_MinionPortalDebuff:
				{
					b.leftCountNum = b.conf.data1;
					break;
				}
				case (int)ImpactType.Impact471_CurseOfDragon:
				{
					if (b.startHuman != null)
					{
						// Dragons beyond the first add hits. For example, 4 dragons with data2 =
						// 1, data3 = 2 and rate[level] = 3 give 3 + 1 × min(3, 2) = 5.
						int extraDragonCount = Math.Max(0, this.model.GetDragonCount(b.startHuman.isMonster()) - 1);
						// The level is clamped to the rate table, so a level above rate.Length
						// uses the last entry.
						int levelIndex = Math.Max(Math.Min(conf.rate.Length, b.getLevel()) - 1, 0);
						int hitCount = conf.rate[levelIndex] + conf.data2 * Math.Min(extraDragonCount, conf.data3);
						b.attackedNum = hitCount;
						b.leftCountNum = conf.data1;
					}
					break;
				}
				case (int)ImpactType.Impact475_InfluencePowerSpeedLevel:
				{
					int maxPower;
					// Max power must be positive, and the 475 lookup must yield a cap below the
					// current one; otherwise the case returns early without storing the buff.
					if (this.getMaxPower() > 0 && this.TryGetImpact475TargetMaxPower(b.getConf(), out maxPower))
					{
						if (maxPower < this.getMaxPower())
						{
							object powerSpeedTriggerParam = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(this, this.model);
							if (powerSpeedTriggerParam != null)
							{
								addBuffAnimParam.sametimeShow.Add(powerSpeedTriggerParam);
							}
						}
						this.RefreshPowerByMax(maxPower);
						break;
					}
					addBuffAnimParam.Target = BattleUnitSnapshot.Allocate(this);
					addBuffAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(b);
					return addBuffAnimParam;
				}
				case (int)ImpactType.Impact484_ChangePowerSpeedLevel:
				{
					int maxPower2;
					// The 484 lookup can move the cap either way. Impact486 fires only when the
					// resulting cap is lower than the current one.
					if (this.getMaxPower() > 0 && this.TryGetImpact484TargetMaxPower(b.getConf(), out maxPower2))
					{
						if (maxPower2 < this.getMaxPower())
						{
							object powerSpeedTriggerParam = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(this, this.model);
							if (powerSpeedTriggerParam != null)
							{
								addBuffAnimParam.sametimeShow.Add(powerSpeedTriggerParam);
							}
						}
						this.RefreshPowerByMax(maxPower2);
						break;
					}
					addBuffAnimParam.Target = BattleUnitSnapshot.Allocate(this);
					addBuffAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(b);
					return addBuffAnimParam;
				}
				case (int)ImpactType.Impact490_CriticalDamageTimes:
				{
					b.leftCountNum = conf.data1;
					break;
				}
				case (int)ImpactType.Impact494_LureDebuff:
				{
					this.Lure = true;
					break;
				}
			}
			// The new buff is registered in the layer lists only now, after every replaced buff
			// has left them.
			this.CheckBuff4BuffLayerChgDic(b);
			this.buffs.Add(b);
			this.BattleBuffsDicAdd(b);
			// The by-sn map holds one buff per sn, and this assignment overwrites any earlier one.
			this.buffsDic[b.getConf().sn] = b;
			if (b.getConf().buffType == 1 && !this.buffsType1List.Contains(b))
			{
				this.buffsType1List.Add(b);
			}
			// Buff type 1 is the positive kind: a buff landing on this unit lets the three
			// infinite-special impacts react in sub-mode EFFECT_FOUR.
			if (conf.buffType == 1)
			{
				object infiniteAttackParam = Impact430_InfiniteSpecialAttack.getInstance().Execute(this, this.model, InfiniteSubType.EFFECT_FOUR);
				if (infiniteAttackParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(infiniteAttackParam);
				}
				object infiniteEnergyParam = Impact431_InfiniteSpecialEnergy.getInstance().Execute(this, this.model, InfiniteSubType.EFFECT_FOUR);
				if (infiniteEnergyParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(infiniteEnergyParam);
				}
				object infiniteHpParam = Impact432_InfiniteSpecialHp.getInstance().Execute(this, this.model, InfiniteSubType.EFFECT_FOUR);
				if (infiniteHpParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(infiniteHpParam);
				}
			}
			if (conf.buffType == 2 || conf.buffType2 == 2)
			{
				ConfImpact impact230Conf;
				AnimParam4ShowSkillEffect impact230Effect;
				// Impact230 can lengthen or shorten the debuff by data2 rounds, but never to below
				// 1 round. For example, 2 rounds with data2 = -3 gives 1.
				if (Impact230.getInstance().Execute(this, this.model, b, out impact230Conf, out impact230Effect))
				{
					b.remainRound += impact230Conf.data2;
					if (b.remainRound <= 0)
					{
						b.remainRound = 1;
					}
					addBuffAnimParam.sametimeShow.Add(impact230Effect);
				}
				ConfImpact impact231Conf;
				AnimParam4ShowSkillEffect impact231Effect;
				if (Impact231.getInstance().Execute(this, this.model, out impact231Conf, out impact231Effect))
				{
					// Impact231 then caps the duration at data1. It runs after 230, so the cap
					// wins over an extension.
					if (b.remainRound > impact231Conf.data1)
					{
						b.remainRound = impact231Conf.data1;
					}
					addBuffAnimParam.sametimeShow.Add(impact231Effect);
				}
			}
			else if (conf.buffType == 1 || conf.buffType2 == 1)
			{
				this.RewardFamilyMacroMechanismCheck(RewardFamilyTriggerType.AddBuffCount, -1);
				if (this.Impact320AnimParam != null)
				{
					addBuffAnimParam.sametimeShow.Add(this.Impact320AnimParam);
				}
			}
			if (b.getType() == (int)ImpactType.GHOST_BUFF)
			{
				this.setGhostSkill();
			}
			else if (b.getType() == (int)ImpactType.POWER_PERCENT || b.getType() == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202 || b.getType() == (int)ImpactType.Impact330_DotWithPowerPercent)
			{
				// impactType 2 on these power-percent kinds lets Impact191 answer either with a
				// further buff (nested) or with a recover animation.
				if (b.getConf().impactType == 2)
				{
					object impact191Result = Impact191.getInstance().Execute(this);
					BattleUnitAddBuffAnimParam battleUnitAddBuffAnimParam = impact191Result as BattleUnitAddBuffAnimParam;
					if (battleUnitAddBuffAnimParam != null)
					{
						addBuffAnimParam.AddBuffAnimParam.Add(battleUnitAddBuffAnimParam);
					}
					else
					{
						ImpactRecoverAnimParam recoverParam = impact191Result as ImpactRecoverAnimParam;
						if (recoverParam != null)
						{
							addBuffAnimParam.sametimeShow.Add(recoverParam);
						}
					}
				}
			}
			if (BattleLogicUtils.isHurtBuff(b))
			{
				object dotDebuffResult = Impact249_AddDebuff4Dot.getInstance().Execute(this, this.model, b);
				BattleUnitAddBuffAnimParam battleUnitAddBuffAnimParam2 = dotDebuffResult as BattleUnitAddBuffAnimParam;
				if (battleUnitAddBuffAnimParam2 != null)
				{
					addBuffAnimParam.AddBuffAnimParam.Add(battleUnitAddBuffAnimParam2);
				}
			}
			// The transfer check runs after the buff is stored, so Impact481 can see it on the
			// unit.
			object transBuffParam = Impact481_TransBuffAndRecover.getInstance().Execute_TransOneBuff(this, this.model, b);
			if (transBuffParam != null)
			{
				addBuffAnimParam.sametimeShow.Add(transBuffParam);
			}
			if (b.getType() == (int)ImpactType.Impact533_PoisonBoom)
			{
				// The count carried over from the replaced poison-boom buff grows by one on each
				// application. When it reaches data1, the buff detonates.
				b.leftCountNum++;
				if (b.leftCountNum >= b.conf.data1)
				{
					// The damage is data2 percent of max HP, capped at data3. For example, max HP
					// 10000 with data2 = 10 gives 1000, and data3 = 800 lowers it to 800.
					int hurt = (int)((float)this.getMaxHp() * (float)b.conf.data2 / 100f);
					int hurtCap = b.conf.data3;
					if (hurt > hurtCap)
					{
						hurt = hurtCap;
					}
					object hurtParam = ImpactRealHurt.getInstance().Execute(this, b.conf, hurt, true, HurtSource.HurtSkill, "");
					// Every buff with this sn is cleared, including the one just stored. The
					// AnimParam4Buffs snapshot that follows shows the unit's buff bar after the
					// removal.
					this.clearBuffWithImpactSnSafety(b.conf.sn);
					if (hurtParam != null)
					{
						addBuffAnimParam.sametimeShow.Add(hurtParam);
					}
					AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
					animParam4Buffs.Allocate(this, true, false);
					addBuffAnimParam.sametimeShow.Add(animParam4Buffs);
				}
			}
			// This runs after the buff is stored; round changes made by the resist buffs therefore
			// apply to the live buff object.
			this.IncBuffCount(b);
			addBuffAnimParam.Target = BattleUnitSnapshot.Allocate(this);
			addBuffAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(b);
			return addBuffAnimParam;
		}
		public void ClearBuffLayerChgDic()
		{
			// Keys and list objects are kept and only emptied, so references taken from
			// buffLayerChgDic stay valid.
			foreach (KeyValuePair<BuffAtkAddEnum, List<BattleBuff>> keyValuePair in this.buffLayerChgDic)
			{
				keyValuePair.Value.Clear();
			}
			for (int i = 0; i < this.buffsResist.Count; i++)
			{
				this.CheckBuff4BuffLayerChgDic(this.buffsResist[i]);
			}
		}
		/// <summary>
		/// The first case handles a new record-debuff buff replacing an old one; the second records
		/// incoming debuffs onto the existing record buff.
		/// </summary>
		public void CheckRecordDebuff(BattleBuff b, ConfImpact conf)
		{
			// The field is reset on every call, so the Impact354 case in AddBuffLogic shows only a
			// result produced during this add.
			this.Impact354AnimParam = null;
			if (this.IsRecordDebuff)
			{
				BattleBuff buffWithType = this.getBuffWithType((int)ImpactType.Impact354_RecordDebuff, 0, false);
				if (buffWithType != null)
				{
					if (conf.type == (int)ImpactType.Impact354_RecordDebuff)
					{
						object obj = Impact354_RecordDebuff.getInstance().Execute(buffWithType.startHuman, this, this.model, buffWithType);
						if (obj != null)
						{
							Impact354AnimParam impact354AnimParam = obj as Impact354AnimParam;
							if (impact354AnimParam != null)
							{
								this.Impact354AnimParam = impact354AnimParam;
								return;
							}
						}
					}
					else if (conf.buffType == 2 || conf.buffType2 == 2)
					{
						// At most data1 debuff types are recorded. Each impact type is kept once,
						// and the first debuff of that type wins.
						if (buffWithType.debuffRecordDic.Count < buffWithType.conf.data1 && !buffWithType.debuffRecordDic.ContainsKey(conf.type))
						{
							buffWithType.debuffRecordDic.Add(conf.type, b);
						}
					}
				}
			}
		}
		public void BuffLayerChgDicRemove(BattleBuff buff)
		{
			// A buff is removed from every key's list, whichever key it was filed under.
			foreach (KeyValuePair<BuffAtkAddEnum, List<BattleBuff>> keyValuePair in this.buffLayerChgDic)
			{
				keyValuePair.Value.Remove(buff);
			}
		}
		public void BuffLayerChgDicAdd(BuffAtkAddEnum key, BattleBuff buff)
		{
			List<BattleBuff> list;
			if (this.buffLayerChgDic.TryGetValue(key, out list))
			{
				list.Add(buff);
				return;
			}
			this.buffLayerChgDic.Add(key, new List<BattleBuff>
			{
				buff
			});
		}
		/// <summary>
		/// The buffAdd code decides which layer-change key counts this buff. The first matching
		/// code wins, and codes with no branch leave the buff unregistered. Codes 5, 14, and 9 with
		/// data6 = 1, share the Round key.
		/// </summary>
		private void CheckBuff4BuffLayerChgDic(BattleBuff buff)
		{
			if (buff.getConf().buffAdd == 1)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.AttackNum, buff);
				return;
			}
			if (buff.getConf().buffAdd == 2)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.AttachedNum, buff);
				return;
			}
			if (buff.getConf().buffAdd == 5)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.Round, buff);
				return;
			}
			if (buff.getConf().buffAdd == 9 && buff.getConf().data6 == 1)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.Round, buff);
				return;
			}
			if (buff.getConf().buffAdd == 10)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.CellAtkSpecial, buff);
				return;
			}
			if (buff.getConf().buffAdd == 11)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.CellAtkNormal, buff);
				return;
			}
			if (buff.getConf().buffAdd == 12)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.CellAtkAll, buff);
				return;
			}
			if (buff.getConf().buffAdd == 13)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.CellVanishOrCommonAtk, buff);
				return;
			}
			if (buff.getConf().buffAdd == 14)
			{
				this.BuffLayerChgDicAdd(BuffAtkAddEnum.Round, buff);
			}
		}
		/// <summary>
		/// Each slot is emptied before redistribution. GetTotalPower is read only after the three
		/// fields are zeroed.
		/// </summary>
		public void SetMaxPower(int value)
		{
			this.maxPower = value;
			this.Power = 0;
			this.power2 = 0;
			this.power3 = 0;
			int leftPower = this.GetTotalPower();
			// manaStack 1 means a single slot, holding at most maxPower.
			if (this.manaStack == 1)
			{
				this.Power = Math.Min(leftPower, this.maxPower);
				return;
			}
			// The slots fill in order, and the test is strictly greater: an amount equal to
			// maxPower stays in the current slot. For example, with max 100 and 250 to place, the
			// slots get 100, 100 and 50.
			if (leftPower > this.maxPower)
			{
				this.Power = this.maxPower;
				leftPower -= this.maxPower;
			}
			else
			{
				this.Power = leftPower;
				return;
			}
			if (leftPower > this.maxPower)
			{
				this.power2 = this.maxPower;
				leftPower -= this.maxPower;
			}
			else
			{
				this.power2 = leftPower;
				return;
			}
			if (leftPower > this.maxPower)
			{
				this.power3 = this.maxPower;
				leftPower -= this.maxPower;
				return;
			}
			this.power3 = leftPower;
		}
		/// <summary>
		/// The unit's cap becomes the lowest cap among its active cap buffs, skipping the type
		/// passed in. If none gives a positive cap, the configured default is restored.
		/// </summary>
		public object RefreshPowerByImpactType(ImpactType impactType)
		{
			List<int> power_MAX_BUFF_LIST = GameConstants.POWER_MAX_BUFF_LIST;
			int lowestMaxPower = -1;
			for (int i = 0; i < power_MAX_BUFF_LIST.Count; i++)
			{
				int capBuffType = power_MAX_BUFF_LIST[i];
				// impactType is cast to ushort before being compared with the int list entries.
				if ((ushort)impactType != capBuffType)
				{
					List<BattleBuff> buffWithType = this.getBuffWithType(capBuffType);
					if (buffWithType != null && buffWithType.Count != 0)
					{
						// Only the first buff of each type is checked for its cap.
						ConfImpact confImpact = buffWithType[0].getConf();
						int buffMaxPower = -1;
						int type = confImpact.type;
						switch (type)
						{
							case (int)ImpactType.Impact296_SpellBuff:
								{
									buffMaxPower = confImpact.data3;
									break;
								}
							case (int)ImpactType.Impact316_InfluencePowerSpeed:
							case (int)ImpactType.MANA_FAST:
								{
									buffMaxPower = confImpact.data1;
									break;
								}
							case (int)ImpactType.Impact475_InfluencePowerSpeedLevel:
								{
									int impact475MaxPower;
									if (this.TryGetImpact475TargetMaxPower(confImpact, out impact475MaxPower))
									{
										buffMaxPower = impact475MaxPower;
									}
									break;
								}
							case (int)ImpactType.Impact484_ChangePowerSpeedLevel:
								{
									int impact484MaxPower;
									if (this.TryGetImpact484TargetMaxPower(confImpact, out impact484MaxPower))
									{
										buffMaxPower = impact484MaxPower;
									}
									break;
								}
							case (int)ImpactType.Impact485_ImprovePowerSpeedLevelAfterKill:
								{
									break;
								}
						}
						// A lookup that fails leaves buffMaxPower at -1, which is then taken as the new
						// lowest and later treated as no cap.
						if (lowestMaxPower < 0 || buffMaxPower < lowestMaxPower)
						{
							lowestMaxPower = buffMaxPower;
						}
					}
				}
			}
			if (lowestMaxPower > 0)
			{
				this.RefreshPowerByMax(lowestMaxPower);
			}
			else
			{
				// This restores the configured max power and reapplies it. A unit without a power
				// bar, whose max stays at 0 or below, is left alone.
				this.resetMaxPowerConf();
				lowestMaxPower = this.getMaxPower();
				if (lowestMaxPower > 0)
				{
					this.RefreshPowerByMax(lowestMaxPower);
				}
			}
			// Kills recorded for Impact485 can only lower the cap further, never raise it.
			if (this.Impact485AttackedNum > 0)
			{
				int impact485MaxPower;
				if (this.TryGetImpact485TargetMaxPower(this.Impact485AttackedNum, out impact485MaxPower))
				{
					if (lowestMaxPower < 0 || impact485MaxPower < lowestMaxPower)
					{
						lowestMaxPower = impact485MaxPower;
					}
					this.RefreshPowerByMax(lowestMaxPower);
				}
			}
			if (lowestMaxPower > 0)
			{
				// The returned animation reports the final cap. null means the unit ends with no
				// positive cap.
				return new AnimParam4RefreshMaxPower
				{
					target = BattleUnitSnapshot.Allocate(this),
					targetPower = lowestMaxPower
				};
			}
			return null;
		}
		/// <summary>
		/// The speed level is the index of the first table entry equal to the current max power. If
		/// nothing matches, it is the last index; with no table, it is -1.
		/// </summary>
		public int GetCurrentPowerSpeedLevel()
		{
			if (GameConstants.powerAddSpeed == null || GameConstants.powerAddSpeed.Count == 0)
			{
				return -1;
			}
			int result = GameConstants.powerAddSpeed.Count - 1;
			for (int i = 0; i < GameConstants.powerAddSpeed.Count; i++)
			{
				if (GameConstants.powerAddSpeed[i] == this.getMaxPower())
				{
					result = i;
					break;
				}
			}
			return result;
		}
		public bool TryGetImpact475TargetMaxPower(ConfImpact impact475Conf, out int targetMaxPower)
		{
			targetMaxPower = -1;
			int speedLevel = this.GetCurrentPowerSpeedLevel();
			if (speedLevel < 0)
			{
				return false;
			}
			// The level is lowered by data1 but not below 0, and the resulting cap is raised to at
			// least data2. For example, level 3 with data1 = 2 reads entry 1.
			int targetLevel = speedLevel - impact475Conf.data1;
			if (targetLevel < 0)
			{
				targetLevel = 0;
			}
			int levelMaxPower;
			if (GameConstants.powerAddSpeed == null || !Utils.TryGetValue<int>(GameConstants.powerAddSpeed, targetLevel, out levelMaxPower))
			{
				return false;
			}
			if (levelMaxPower < impact475Conf.data2)
			{
				levelMaxPower = impact475Conf.data2;
			}
			// The method succeeds only when the cap actually drops below the unit's current
			// maxPower; a cap that is equal or higher reports failure.
			if (levelMaxPower >= this.maxPower)
			{
				return false;
			}
			targetMaxPower = levelMaxPower;
			return true;
		}
		public bool TryGetImpact484TargetMaxPower(ConfImpact impact484Conf, out int targetMaxPower)
		{
			targetMaxPower = -1;
			if (GameConstants.powerAddSpeed == null)
			{
				return false;
			}
			int speedLevel = this.GetCurrentPowerSpeedLevel();
			if (speedLevel < 0)
			{
				return false;
			}
			int targetLevel;
			// A positive data3 picks an absolute level counted from 1, so data3 = 2 means index 1.
			// Otherwise the level moves by data1 × data2 from the current one.
			if (impact484Conf.data3 > 0)
			{
				targetLevel = impact484Conf.data3 - 1;
			}
			else
			{
				targetLevel = speedLevel + impact484Conf.data1 * impact484Conf.data2;
			}
			// The target level is clamped into the table, so a shift past either end uses the
			// first or last entry.
			if (targetLevel < 0)
			{
				targetLevel = 0;
			}
			else if (targetLevel >= GameConstants.powerAddSpeed.Count)
			{
				targetLevel = GameConstants.powerAddSpeed.Count - 1;
			}
			int levelMaxPower;
			if (!Utils.TryGetValue<int>(GameConstants.powerAddSpeed, targetLevel, out levelMaxPower))
			{
				return false;
			}
			targetMaxPower = levelMaxPower;
			return true;
		}
		public bool TryGetImpact485TargetMaxPower(int attackedNum, out int targetMaxPower)
		{
			targetMaxPower = -1;
			if (GameConstants.powerAddSpeed == null)
			{
				return false;
			}
			int speedLevel = this.GetCurrentPowerSpeedLevel();
			if (speedLevel < 0)
			{
				return false;
			}
			// Each recorded kill lowers the level by one. Unlike 475 and 484, the floor is index
			// 1, so index 0 is never chosen here.
			int targetLevel = speedLevel - attackedNum;
			if (targetLevel < 1)
			{
				targetLevel = 1;
			}
			else if (targetLevel >= GameConstants.powerAddSpeed.Count)
			{
				targetLevel = GameConstants.powerAddSpeed.Count - 1;
			}
			int levelMaxPower;
			if (!Utils.TryGetValue<int>(GameConstants.powerAddSpeed, targetLevel, out levelMaxPower))
			{
				return false;
			}
			targetMaxPower = levelMaxPower;
			return true;
		}
		/// <summary>
		/// The cap is set first, and the power already held is redistributed under it. Unlike
		/// SetMaxPower, the slots are not zeroed beforehand.
		/// </summary>
		public void RefreshPowerByMax(int maxpower)
		{
			this.maxPower = maxpower;
			int leftPower = this.GetTotalPower();
			// With one slot, power is only clamped down when it exceeds the new cap; below the
			// cap, it is left untouched.
			if (this.manaStack == 1)
			{
				if (leftPower > this.maxPower)
				{
					this.Power = this.maxPower;
					return;
				}
			}
			else
			{
				if (leftPower > this.maxPower)
				{
					this.Power = this.maxPower;
					leftPower -= this.maxPower;
				}
				else
				{
					// Once the stored power runs out, the higher slots are set to 0 so that no
					// power from the old cap remains in them.
					this.Power = leftPower;
					this.power2 = 0;
					this.power3 = 0;
					return;
				}
				if (leftPower > this.maxPower)
				{
					this.power2 = this.maxPower;
					leftPower -= this.maxPower;
				}
				else
				{
					this.power2 = leftPower;
					this.power3 = 0;
					return;
				}
				if (leftPower > this.maxPower)
				{
					this.power3 = this.maxPower;
					leftPower -= this.maxPower;
					return;
				}
				this.power3 = leftPower;
			}
		}
		private void BattleBuffsDicAdd(BattleBuff b)
		{
			List<BattleBuff> list;
			// Buffs are indexed by impact type, and each type's list is created on the first buff
			// of that type.
			if (!this.battleBuffsDic.TryGetValue(b.getType(), out list))
			{
				list = new List<BattleBuff>();
				this.battleBuffsDic.Add(b.getType(), list);
			}
			list.Add(b);
		}
		protected void BattleBuffsDicRemove(BattleBuff b)
		{
			List<BattleBuff> list;
			if (this.battleBuffsDic.TryGetValue(b.getType(), out list))
			{
				list.Remove(b);
				// An empty list is dropped, so a missing key means the unit has no buff of that
				// type.
				if (list.Count <= 0)
				{
					this.battleBuffsDic.Remove(b.getType());
				}
			}
		}
		/// <summary>
		/// A unit keeps at most one resist buff per impact type: an incoming one replaces any
		/// existing one. A null buff only clears the pending animation parameter.
		/// </summary>
		public void AddResistBuff(BattleBuff buff)
		{
			this.MBattleUnitAddResistBuffAnimParam = null;
			if (buff != null)
			{
				this.MBattleUnitAddResistBuffAnimParam = new BattleUnitAddResistBuffAnimParam();
				for (int i = 0; i < this.buffsResist.Count; i++)
				{
					BattleBuff battleBuff = this.buffsResist[i];
					if (battleBuff != null && battleBuff.getConf().type == buff.getConf().type)
					{
						// The index steps back after each removal, so the element shifted into
						// slot i is checked as well.
						this.buffsResist.RemoveAt(i);
						i--;
					}
				}
				if (buff.conf.type == (int)ImpactType.Impact372_GenerateResonanceGem)
				{
					this.SuperElementResist = buff;
				}
				this.buffsResist.Add(buff);
				this.MBattleUnitAddResistBuffAnimParam.target = BattleUnitSnapshot.Allocate(this);
				this.MBattleUnitAddResistBuffAnimParam.target.SetResistBuff(this);
			}
		}
		/// <summary>
		/// Counts the buffs and debuffs received. The result is stored on IncBuffCountEffect rather
		/// than in the value AddBuffLogic returns, and it is reset at the start of each call.
		/// </summary>
		private void IncBuffCount(BattleBuff battleBuff)
		{
			this.IncBuffCountEffect = null;
			if (battleBuff.getConf().buffType == 1)
			{
				this.CurrentBuffIncCount++;
				BattleBuff resistBuff = this.GetResistBuff((int)ImpactType.Add_One_Round_On_Top_Three_Buff_204);
				// Resist 204 extends only the first data1 buffs counted, by data2 rounds each. For
				// example, with data1 = 3, the fourth buff is not extended.
				if (resistBuff != null && this.CurrentBuffIncCount <= resistBuff.getConf().data1)
				{
					battleBuff.AddRound(resistBuff.getConf().data2);
					ConfImpact conf = resistBuff.getConf();
					if (conf.hitEffect.Length != 0)
					{
						this.IncBuffCountEffect = new AnimParam4ShowSkillEffect
						{
							start = BattleUnitSnapshot.Allocate(this),
							target = BattleUnitSnapshot.Allocate(this),
							effectId = conf.hitEffect[0],
							delayTime = conf.delayEffect2
						};
						return;
					}
				}
			}
			else if (battleBuff.getConf().buffType == 2)
			{
				this.CurrentDebuffIncCount++;
				BattleBuff resistBuff2 = this.GetResistBuff((int)ImpactType.Shorten_Top_Three_Debuff_206);
				// Resist 206 shortens the first data1 debuffs by data2 rounds in the same way.
				if (resistBuff2 != null && this.CurrentDebuffIncCount <= resistBuff2.getConf().data1)
				{
					battleBuff.reduceRound(this.model, resistBuff2.getConf().data2);
					ConfImpact conf2 = resistBuff2.getConf();
					if (conf2.hitEffect.Length != 0)
					{
						this.IncBuffCountEffect = new AnimParam4ShowSkillEffect
						{
							start = BattleUnitSnapshot.Allocate(this),
							target = BattleUnitSnapshot.Allocate(this),
							effectId = conf2.hitEffect[0],
							delayTime = conf2.delayEffect2
						};
					}
				}
				// Each debuff received then gives every current buff a chance to reset its round
				// count under the BeDebuff condition.
				this.TryToResetBuffRound(ResetBuffRoundConditionType.BeDebuff);
			}
		}
		private int TryToResetBuffRound(ResetBuffRoundConditionType type)
		{
			int resetCount = 0;
			for (int i = 0; i < this.buffs.Count; i++)
			{
				if (this.buffs[i].TryToResetRound(type))
				{
					resetCount++;
				}
			}
			return resetCount;
		}
		public void SetGuardianEnergyResistToFriend(BattleBuff resist)
		{
			List<AbstractBattleUnit> friends = this.getFriends();
			for (int i = 0; i < friends.Count; i++)
			{
				AbstractBattleUnit abstractBattleUnit = friends[i];
				// Friends that already have a guardian energy resist keep it. The others each get
				// their own new BattleBuff built from the same config, level and units.
				if (abstractBattleUnit != null && abstractBattleUnit.GuardianEnergyResist == null)
				{
					abstractBattleUnit.GuardianEnergyResist = new BattleBuff(resist.getConf(), resist.level, resist.startHuman, resist.targetHuman);
				}
			}
		}
		private void SetSpellResist()
		{
			if (this.model == null)
			{
				return;
			}
			// The unit is added once to the model's spell-resist list for its own side; the list
			// is created on first use.
			if (this.isMonster())
			{
				if (this.model.spellResistEnemyList == null)
				{
					this.model.spellResistEnemyList = new List<AbstractBattleUnit>();
				}
				if (!this.model.spellResistEnemyList.Contains(this))
				{
					this.model.spellResistEnemyList.Add(this);
					return;
				}
			}
			else
			{
				if (this.model.spellResistHeroList == null)
				{
					this.model.spellResistHeroList = new List<AbstractBattleUnit>();
				}
				if (!this.model.spellResistHeroList.Contains(this))
				{
					this.model.spellResistHeroList.Add(this);
				}
			}
		}
		private void SetReviveResist()
		{
			if (this.model == null)
			{
				return;
			}
			// Unlike the spell list, there is one revive-resist list shared by both sides.
			if (this.model.reviveResistHumanList == null)
			{
				this.model.reviveResistHumanList = new List<AbstractBattleUnit>();
			}
			if (!this.model.reviveResistHumanList.Contains(this))
			{
				this.model.reviveResistHumanList.Add(this);
			}
		}
		public bool isCanRecoverHp()
		{
			// HP recovery is blocked by either of two buff types.
			return this.getBuffWithType((int)ImpactType.RECOVER_NO_EFFECT, 0, false) == null && this.getBuffWithType((int)ImpactType.Impact531_BanRecoverAndHurtByRelation, 0, false) == null;
		}
		public bool isCanSkillBuffDebuff()
		{
			return this.getBuffWithType((int)ImpactType.BAN_BUFF_DEBUFF, 0, false) == null;
		}
		public bool isCanClearBuff()
		{
			return this.getBuffWithType((int)ImpactType.UNCLEAR_BUFF_EFFECT, 0, false) == null;
		}
		public bool isCanClearDeBuff()
		{
			return this.getBuffWithType((int)ImpactType.Impact389_ImmunityClearDeBuff, 0, false) == null;
		}
		public bool isCanSkillBuff()
		{
			return this.getBuffWithType((int)ImpactType.BAN_ADD_BUFF, 0, false) == null;
		}
		public bool isCanSummonMinion()
		{
			return this.getBuffWithType((int)ImpactType.BAN_SUMMON_MINION, 0, false) == null;
		}
	}
}
