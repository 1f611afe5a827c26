/*
 * Removes buffs from a battle unit and applies whatever each buff does when it ends. The public
 * clear methods scan the buffs list and remove matches, along with their dictionary entries
 * through BattleBuffsDicRemove. They then call clearBuffEffect, which switches on the impact type
 * to reset state flags or run end-of-buff impacts. Any animation data from those impacts is
 * appended to the shared clearBuffEffectAnimParam field, which is created lazily. The debuff
 * clears and clearBuffWithImpactSnSafety also run clearBuffCacheEffect on each removed buff once
 * their scan is over. Several bulk clears first reset the layer-change dictionary and pass some of
 * the buffs they keep to CheckBuff4BuffLayerChgDic.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public abstract partial class AbstractBattleUnit
	{
		public bool isCanBeStolenBuff()
		{
			// True when getBuffWithType finds no Impact513 resist-transfer buff on this unit, so a
			// unit carrying that buff reports that its buffs cannot be taken.
			return getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff, 0, false) == null;
		}

		public bool talent70Sucess()
		{
			// True only when the stored combo number equals the grid model's current comboNum.
			// After clearTalent70State it matches only if comboNum is itself -1.
			return talent_70_comboNum == model.getGridsModel().comboNum;
		}

		public void clearTalent70State()
		{
			// Sets -1 as the reset value, so talent70Sucess fails for every comboNum except -1.
			talent_70_comboNum = -1;
		}

		/// <summary>
		/// Runs a buff's end effect and drops it from buffsType1List and buffsDic. It does not
		/// touch buffs, so the callers remove it from that list themselves. isExpired separates
		/// natural expiry from early removal: types 349, 354 (its settle step), 360, 363 and 501
		/// act only on expiry. DEF_BUFF and POWER_PERCENT with data6 1, and types 352, 416, 494,
		/// 369 and 370 act only on early removal. isNoEffect only blocks the power refund of 369
		/// and 370.
		/// </summary>
		protected void clearBuffEffect(BattleBuff buff, bool isExpired = false, bool isNoEffect = false)
		{
			// Filled only by the 330 and 349 cases, each building its own skill to cast.
			BattleSkill battleSkill = null;
			switch (buff.getType())
			{
			case (int)ImpactType.DEF_BUFF:
				// Early removal with data6 == 1 deals real hurt to this unit, using data5 of the
				// buff's config as the value.
				if (!isExpired && buff.conf.data6 == 1)
				{
					object obj = ImpactRealHurt.getInstance().Execute(this, buff.getConf(), buff.conf.data5, true, HurtSource.HurtSkill, "");
					if (obj != null)
					{
						// Lazy creation of the shared animation container. It is a field, so
						// entries from every buff cleared in a pass pile up in sameTimeShow across
						// calls.
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.POWER_PERCENT:
				// Same early-removal real-hurt rule as DEF_BUFF: data6 must be 1, and data5 is the
				// hurt value.
				if (!isExpired && buff.conf.data6 == 1)
				{
					object obj = ImpactRealHurt.getInstance().Execute(this, buff.getConf(), buff.conf.data5, true, HurtSource.HurtSkill, "");
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.SILENCE_BUFF:
				// A silence buff only sets the Silence flag; removing it lifts the flag with no
				// other effect.
				Silence = false;
				break;
			case (int)ImpactType.GHOST_BUFF:
				// Switches the unit from its ghost form back to its normal skill.
				playGhostToNormalSkill();
				break;
			case (int)ImpactType.MANA_FAST:
			{
				// Recomputes power for this impact type. In clearBuffWithType and
				// clearBuffWithType269 this runs while the buff is still in buffs; the bulk clears
				// have already removed it.
				object obj = RefreshPowerByImpactType(ImpactType.MANA_FAST);
				if (obj != null)
				{
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(obj);
				}
				break;
			}
			case (int)ImpactType.Impact310_Sleeping:
			case (int)ImpactType.Impact311_DeepSleeping:
				// Both sleep types share one Sleep flag, so clearing either one wakes the unit.
				Sleep = false;
				break;
			case (int)ImpactType.Impact316_InfluencePowerSpeed:
			{
				object obj = RefreshPowerByImpactType(ImpactType.Impact316_InfluencePowerSpeed);
				if (obj != null)
				{
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(obj);
				}
				break;
			}
			case (int)ImpactType.Impact317_DotWithAdditionalEffect:
				// Only a living unit runs the follow-up impact, which uses the config with sn
				// data3, the buff's level and its source unit.
				if (Hp > 0)
				{
					ConfImpact confImpact = ConfImpact.Get(buff.conf.data3);
					if (confImpact != null)
					{
						Impact200AnimParam impact200AnimParam = Impact200CreateDragonSlayerGem.getInstance().LogicFun(-1, false, this, confImpact, buff.level, buff.startHuman, model) as Impact200AnimParam;
						// The as-cast means any result that is not an Impact200AnimParam is
						// dropped, and no animation is queued.
						if (impact200AnimParam != null)
						{
							if (clearBuffEffectAnimParam == null)
							{
								clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
							}
							clearBuffEffectAnimParam.sameTimeShow.Add(impact200AnimParam);
						}
					}
				}
				break;
			case (int)ImpactType.Impact319_CloneCommonAttack:
				IsCloneCommonAtk = false;
				// A monster also clears the clone flag on every friend, not just on itself.
				if (isMonster())
				{
					List<AbstractBattleUnit> friends = getFriends();
					for (int j = 0; j < friends.Count; j++)
					{
						friends[j].IsCloneCommonAtk = false;
					}
				}
				break;
			case (int)ImpactType.Impact328_EnhanceDragonSlayerBuff:
			{
				// The gem side follows this unit's side: monsters match Enemy gems, everyone else
				// matches Friend gems.
				DragonSlayerGemType gemType = (isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend);
				// data2 0 unlinks a single gem, data2 1 unlinks up to two, and any other value
				// does nothing.
				if (buff.conf.data2 == 0)
				{
					for (int k = 0; k < model.getGridsModel().cellArr.Count; k++)
					{
						BattleGridItem battleGridItem = model.getGridsModel().cellArr[k];
						if (battleGridItem.getMiData().getGemType() == gemType && battleGridItem.getMiData().getEhanceDragonHuman() == this)
						{
							battleGridItem.setEnhanceDragonHuman(null);
							ImpactClearEnhanceDragonAnimParam clearEnhanceParam = new ImpactClearEnhanceDragonAnimParam
							{
								matchItemUnid = battleGridItem.unitId,
								t = BattleUnitSnapshot.Allocate(this)
							};
							if (clearBuffEffectAnimParam == null)
							{
								clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
							}
							clearBuffEffectAnimParam.isAddShow = true;
							clearBuffEffectAnimParam.sameTimeShow.Add(clearEnhanceParam);
							// This break leaves only the grid loop, so just the first matching
							// cell in cellArr order is unlinked.
							break;
						}
					}
				}
				else
				{
					if (buff.conf.data2 != 1)
					{
						break;
					}
					int clearedGemCount = 0;
					ImpactClearEnhanceDragonTwoAnimParam impactClearEnhanceDragonTwoAnimParam = new ImpactClearEnhanceDragonTwoAnimParam
					{
						MatchItemUnidList = new List<int>()
					};
					for (int j = 0; j < model.getGridsModel().cellArr.Count; j++)
					{
						BattleGridItem battleGridItem = model.getGridsModel().cellArr[j];
						if (battleGridItem.getMiData().getGemType() == gemType && battleGridItem.getMiData().getEhanceDragonHuman() == this)
						{
							battleGridItem.setEnhanceDragonHuman(null);
							clearedGemCount++;
							impactClearEnhanceDragonTwoAnimParam.MatchItemUnidList.Add(battleGridItem.unitId);
							impactClearEnhanceDragonTwoAnimParam.t = BattleUnitSnapshot.Allocate(this);
							// Example: if three cells are linked to this unit, the first two in
							// cellArr order are unlinked and the third keeps its link. The
							// snapshot is reallocated for each match, so the last assignment is
							// the one kept.
							if (clearedGemCount >= 2)
							{
								break;
							}
						}
					}
					// The two-gem parameter is queued even when no cell matched, and then its list
					// is empty.
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.isAddShow = true;
					clearBuffEffectAnimParam.sameTimeShow.Add(impactClearEnhanceDragonTwoAnimParam);
					break;
				}
				break;
			}
			case (int)ImpactType.Impact330_DotWithPowerPercent:
				if (Hp > 0)
				{
					// Casts skill data2 with the buff's source as caster, at the buff's level, and
					// applies it to this unit. The unit must still be alive.
					battleSkill = new BattleSkill(model, ConfSkill.Get(buff.conf.data2), buff.startHuman, buff.level, false, 0, 0);
					// The order of the two target lists swaps with the caster's side, and the flag
					// marks a monster caster.
					if (buff.startHuman.isMonster())
					{
						battleSkill.SetTarget(buff.startHuman, model.getAllHeros(), model.getEnemies(), true);
					}
					else
					{
						battleSkill.SetTarget(buff.startHuman, model.getEnemies(), model.getAllHeros(), false);
					}
					battleSkill.DoEffect(this);
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(battleSkill.doEffectParam);
				}
				break;
			case (int)ImpactType.Impact349_ReviveBuff:
				// Only on natural expiry: this unit casts skill data3 at level 1, with no explicit
				// target.
				if (isExpired)
				{
					ConfSkill conf = ConfSkill.Get(buff.conf.data3);
					battleSkill = new BattleSkill(model, conf, this, 1, false, 0, 0);
					if (isMonster())
					{
						battleSkill.SetTarget(this, model.getAllHeros(), model.getEnemies(), true);
					}
					else
					{
						battleSkill.SetTarget(this, model.getEnemies(), model.getAllHeros(), false);
					}
					battleSkill.DoEffect(null);
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					// The result is queued only when DoEffect produced one; the container may
					// still be created empty.
					if (battleSkill.doEffectParam != null)
					{
						clearBuffEffectAnimParam.sameTimeShow.Add(battleSkill.doEffectParam);
					}
				}
				break;
			case (int)ImpactType.Impact351_DizzinessBuff:
				// Removing a dizziness buff lifts the Dizziness flag and does nothing else.
				Dizziness = false;
				break;
			case (int)ImpactType.Impact352_TreatBacklashBuff:
				// Fires only while the unit is alive and only when the buff is removed early.
				if (Hp > 0 && !isExpired)
				{
					object obj = Impact352_TreatBacklashBuff.getInstance().Execute(this, model, buff.getConf());
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.Impact354_RecordDebuff:
				// The recording flag always resets. The source unit settles the record only when
				// the buff expires naturally.
				IsRecordDebuff = false;
				if (isExpired)
				{
					object obj = Impact354_RecordDebuff.getInstance().Execute(buff.startHuman, this, model, buff);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.Impact360_DirectInjuryDot:
				// Settles the direct-injury DoT only on natural expiry.
				if (isExpired)
				{
					object obj = Impact360_DirectInjuryDot.getInstance().Execute(this, buff);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.Impact363_RecordHurt:
				// Settles the recorded hurt only on natural expiry.
				if (isExpired)
				{
					object obj = Impact363_RecordHurt.getInstance().Execute(this, model, buff);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.Impact369_Nightmare:
				if (buff.startHuman != null)
				{
					AbstractBattleUnit startHuman = buff.startHuman;
					// The source always stops tracking this unit as a nightmare target, even when
					// the refund below is skipped.
					startHuman.removeHitNightmareTarget(this);
					if (!isExpired && !isNoEffect)
					{
						// Refunds data1 percent of the source's max power. Example: max power 200
						// and data1 15 give 200 * 15 / 100 = 30, before getAddPower adjusts it;
						// results under 1 truncate to 0 and are skipped.
						int addPower = (int)(startHuman.getMaxPower() * buff.conf.data1 / 100f);
						if (addPower > 0)
						{
							addPower = BattleLogicUtils.getAddPower(startHuman, addPower, model);
							startHuman.AddPower(addPower);
							AddPowerDataAnimParam item = new AddPowerDataAnimParam
							{
								power = addPower,
								confImpact = buff.conf,
								target = BattleUnitSnapshot.Allocate(startHuman),
								BattleUnitAddPowerAnimParam = startHuman.MBattleUnitAddPowerAnimParam
							};
							AnimParam4Power animParam4Power = new AnimParam4Power();
							animParam4Power.AddPowerAnim(item);
							if (clearBuffEffectAnimParam == null)
							{
								clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
							}
							clearBuffEffectAnimParam.sameTimeShow.Add(animParam4Power);
						}
					}
				}
				break;
			case (int)ImpactType.Impact370_Incubus:
				if (buff.startHuman != null)
				{
					AbstractBattleUnit startHuman = buff.startHuman;
					// Every friend of the source drops this unit as an incubus target, not only
					// the source itself.
					List<AbstractBattleUnit> friends = startHuman.getFriends();
					for (int j = 0; j < friends.Count; j++)
					{
						friends[j].removeHitIncubusTarget(this);
					}
					if (!isExpired && !isNoEffect)
					{
						// Same percentage refund to the source as the nightmare case, with the
						// same truncation and getAddPower adjustment.
						int addPower = (int)(startHuman.getMaxPower() * buff.conf.data1 / 100f);
						if (addPower > 0)
						{
							addPower = BattleLogicUtils.getAddPower(startHuman, addPower, model);
							startHuman.AddPower(addPower);
							AddPowerDataAnimParam item = new AddPowerDataAnimParam
							{
								power = addPower,
								confImpact = buff.conf,
								target = BattleUnitSnapshot.Allocate(startHuman),
								BattleUnitAddPowerAnimParam = startHuman.MBattleUnitAddPowerAnimParam
							};
							AnimParam4Power animParam4Power = new AnimParam4Power();
							animParam4Power.AddPowerAnim(item);
							if (clearBuffEffectAnimParam == null)
							{
								clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
							}
							clearBuffEffectAnimParam.sameTimeShow.Add(animParam4Power);
						}
					}
				}
				break;
			case (int)ImpactType.Impact416:
				// On early removal, Impact417 runs on behalf of the buff's source, not this unit.
				if (buff.startHuman != null && !isExpired)
				{
					AbstractBattleUnit startHuman = buff.startHuman;
					object obj = Impact417.getInstance().Execute(startHuman, model, buff);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			case (int)ImpactType.Impact445_DaftnessBuff:
				// Removing a daftness buff lifts the Draftness flag and does nothing else.
				Draftness = false;
				break;
			case (int)ImpactType.Impact475_InfluencePowerSpeedLevel:
			{
				// Recomputes power for this impact type now that the buff is being cleared.
				object obj = RefreshPowerByImpactType(ImpactType.Impact475_InfluencePowerSpeedLevel);
				if (obj != null)
				{
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(obj);
				}
				break;
			}
			case (int)ImpactType.Impact484_ChangePowerSpeedLevel:
			{
				// Recomputes power for this impact type now that the buff is being cleared.
				object obj = RefreshPowerByImpactType(ImpactType.Impact484_ChangePowerSpeedLevel);
				if (obj != null)
				{
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(obj);
				}
				break;
			}
			case (int)ImpactType.Impact494_LureDebuff:
				// The Lure flag always resets when this buff is cleared, whatever the other
				// conditions are.
				Lure = false;
				// Punishes early removal while leftCountNum is below data1. Example: data1 3 and
				// leftCountNum 1 trigger real hurt of data2, then all power is cleared.
				if (!isExpired && buff.leftCountNum < buff.getConf().data1)
				{
					object obj = ImpactRealHurt.getInstance().Execute(this, buff.conf, buff.conf.data2, true, HurtSource.HurtSkill, "");
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
					clearPower();
					// Queued even when the hurt produced no animation, so the power drop always
					// shows.
					AnimParam4PowerRefresh animParam4PowerRefresh = new AnimParam4PowerRefresh
					{
						isNeedReducePower = true,
						target = BattleUnitSnapshot.Allocate(this)
					};
					if (clearBuffEffectAnimParam == null)
					{
						clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
					}
					clearBuffEffectAnimParam.sameTimeShow.Add(animParam4PowerRefresh);
				}
				break;
			case (int)ImpactType.Impact501_DamageRecordAndFreeBuff:
				if (isExpired)
				{
					// Settles the recorded damage only on natural expiry, with true as its last
					// argument.
					object obj = Impact501_DamageRecordAndFreeBuff.getInstance().ExecuteDamageSettle(this, buff, true);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			}
			// The ContainsKey and Contains checks make these removals do nothing when the entry is
			// already gone.
			if (buff.getConf().buffType == 1 && buffsType1List.Contains(buff))
			{
				buffsType1List.Remove(buff);
			}
			if (buffsDic.ContainsKey(buff.getConf().sn))
			{
				buffsDic.Remove(buff.getConf().sn);
			}
		}

		/// <summary>
		/// Second-phase end effects, run by callers after their scan loop ends. isTransfer blocks
		/// the DEF_BUFF skill. It repeats the buffsType1List and buffsDic removal, which does
		/// nothing for entries already removed.
		/// </summary>
		protected void clearBuffCacheEffect(BattleBuff buff, bool isExpired = false, bool isNoEffect = false, bool isTransfer = false)
		{
			switch (buff.getType())
			{
			case (int)ImpactType.DEF_BUFF:
				// data6 2 is handled only here (clearBuffEffect handles data6 1): a living unit
				// casts skill data4 at level 1 unless the buff is being transferred.
				if (!isTransfer && buff.conf.data6 == 2 && hp > 0 && !isDead())
				{
					ConfSkill conf = ConfSkill.Get(buff.conf.data4);
					if (conf != null)
					{
						BattleSkill battleSkill = new BattleSkill(model, conf, this, 1, false, 0, 0);
						if (isMonster())
						{
							battleSkill.SetTarget(this, model.getAllHeros(), model.getEnemies(), true);
						}
						else
						{
							battleSkill.SetTarget(this, model.getEnemies(), model.getAllHeros(), false);
						}
						battleSkill.DoEffect(null);
						if (battleSkill.doEffectParam != null)
						{
							if (clearBuffEffectAnimParam == null)
							{
								clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
							}
							clearBuffEffectAnimParam.sameTimeShow.Add(battleSkill.doEffectParam);
						}
					}
				}
				break;
			case (int)ImpactType.Impact531_BanRecoverAndHurtByRelation:
				if (!isExpired)
				{
					ConfImpact conf2 = ConfImpact.Get(buff.conf.data3);
					if (conf2 != null)
					{
						bool isNotEnough;
						// Runs Impact87 with the config with sn data3. If it reports isNotEnough,
						// its own result is shown. Otherwise that config is applied as a new buff
						// on this unit instead.
						object obj = Impact87.getInstance().Execute(-1, false, this, conf2, model, out isNotEnough);
						if (isNotEnough)
						{
							if (obj != null)
							{
								if (clearBuffEffectAnimParam == null)
								{
									clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
								}
								clearBuffEffectAnimParam.sameTimeShow.Add(obj);
							}
						}
						else
						{
							object addBuffParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, this, conf2, buff.getLevel(), buff.startHuman, model);
							if (addBuffParam != null)
							{
								if (clearBuffEffectAnimParam == null)
								{
									clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
								}
								clearBuffEffectAnimParam.sameTimeShow.Add(addBuffParam);
							}
						}
					}
				}
				break;
			case (int)ImpactType.Impact550_SkillPunishDebuff:
				if (!isExpired)
				{
					// On early removal, this unit is passed as both arguments, so the punishment
					// falls on the unit itself.
					object obj = Impact550_SkillPunishDebuff.getInstance().Execute2(this, this, model, buff.conf);
					if (obj != null)
					{
						if (clearBuffEffectAnimParam == null)
						{
							clearBuffEffectAnimParam = new ClearBuffEffectAnimParam();
						}
						clearBuffEffectAnimParam.sameTimeShow.Add(obj);
					}
				}
				break;
			}
			if (buff.getConf().buffType == 1 && buffsType1List.Contains(buff))
			{
				buffsType1List.Remove(buff);
			}
			if (buffsDic.ContainsKey(buff.getConf().sn))
			{
				buffsDic.Remove(buff.getConf().sn);
			}
		}

		/// <summary>
		/// Removes every type-1 buff that is not protected, provided isCanClearBuff allows it. It
		/// returns the count removed. A positive mineConfId charges that count to that hero's
		/// statistics.
		/// </summary>
		public int clearBuff(int mineConfId = 0, int clearImpactType = 0)
		{
			int clearedCount = 0;
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().buffType == 1)
				{
					if (isCanClearBuff() && !battleBuff.IsProtectFromClear)
					{
						// The buff is removed before clearBuffEffect runs, so that effect sees the
						// list without it.
						buffs.RemoveAt(i);
						BattleBuffsDicRemove(battleBuff);
						clearedCount++;
						// Stepping i back keeps the scan on the element that shifted into slot i.
						// Example: removing index 2 of 5 moves the old index 3 to 2, which is
						// checked next.
						i--;
						clearBuffEffect(battleBuff);
						if (Loggers.battleLogger.isDebugEnabled())
						{
							Loggers.battleLogger.debug("清理buff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
						}
						if (model.pushLog)
						{
							// Detail log code 7; the first field is 1 for a monster and 2
							// otherwise.
							model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
							{
								isMonster() ? 1 : 2,
								getConfId(),
								getPosition(),
								battleBuff.getConf().sn,
								battleBuff.getLevel(),
								battleBuff.getStartAtk(),
								battleBuff.getAttackedNum()
							}));
						}
					}
				}
				else
				{
					// Only non-type-1 buffs are checked for layer changes. A type-1 buff that is
					// kept because of protection is not checked.
					CheckBuff4BuffLayerChgDic(battleBuff);
				}
			}
			// Example: clearing 3 buffs with mineConfId 12 records 3 against hero 12. With
			// mineConfId 0 nothing is recorded.
			if (clearedCount > 0 && mineConfId > 0)
			{
				BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mineConfId, clearImpactType, clearedCount);
				RecordHeroCleanBuff(mineConfId, clearedCount);
			}
			return clearedCount;
		}

		/// <summary>
		/// Removes buffType 2 debuffs unless they are protected or isCanClearDeBuff forbids it, and
		/// returns the count. A martyr buff on its last count stays.
		/// </summary>
		public int clearDebuff()
		{
			ClearBuffLayerChgDic();
			int clearedCount = 0;
			List<BattleBuff> list = new List<BattleBuff>();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				// A martyr buff with leftCountNum 1 is skipped before the layer check, so it is
				// never passed to CheckBuff4BuffLayerChgDic.
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
				{
					continue;
				}
				if (battleBuff.getConf().buffType == 2)
				{
					// A debuff that is kept here also skips the layer check, because continue
					// bypasses the else branch.
					if (battleBuff.IsProtectFromClear || !isCanClearDeBuff())
					{
						continue;
					}
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					clearedCount++;
					i--;
					clearBuffEffect(battleBuff);
					list.Add(battleBuff);
					if (Loggers.battleLogger.isDebugEnabled())
					{
						Loggers.battleLogger.debug("清理debuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
					}
					if (model.pushLog)
					{
						model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
						{
							isMonster() ? 1 : 2,
							getConfId(),
							getPosition(),
							battleBuff.getConf().sn,
							battleBuff.getLevel(),
							battleBuff.getStartAtk(),
							battleBuff.getAttackedNum()
						}));
					}
				}
				else
				{
					CheckBuff4BuffLayerChgDic(battleBuff);
				}
			}
			// Cache effects run only after the scan ends, so they act once every matching debuff
			// is already gone.
			if (list != null && list.Count > 0)
			{
				for (int j = 0; j < list.Count; j++)
				{
					BattleBuff battleBuff2 = list[j];
					if (battleBuff2 != null)
					{
						clearBuffCacheEffect(battleBuff2);
					}
				}
			}
			return clearedCount;
		}

		/// <summary>
		/// Wider than clearDebuff: a buff matches when buffType or buffType2 is 2. It requires both
		/// clear permissions and ignores IsProtectFromClear. It returns the count removed.
		/// </summary>
		public int clearAllDebuff()
		{
			int clearedCount = 0;
			List<BattleBuff> list = new List<BattleBuff>();
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
				{
					continue;
				}
				if (battleBuff.getConf().buffType == 2 || battleBuff.getConf().buffType2 == 2)
				{
					if (!isCanClearBuff() || !isCanClearDeBuff())
					{
						continue;
					}
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					i--;
					clearedCount++;
					clearBuffEffect(battleBuff);
					list.Add(battleBuff);
					if (Loggers.battleLogger.isDebugEnabled())
					{
						Loggers.battleLogger.debug("清理debuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
					}
					if (model.pushLog)
					{
						model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
						{
							isMonster() ? 1 : 2,
							getConfId(),
							getPosition(),
							battleBuff.getConf().sn,
							battleBuff.getLevel(),
							battleBuff.getStartAtk(),
							battleBuff.getAttackedNum()
						}));
					}
				}
				else
				{
					CheckBuff4BuffLayerChgDic(battleBuff);
				}
			}
			if (list != null && list.Count > 0)
			{
				for (int j = 0; j < list.Count; j++)
				{
					BattleBuff battleBuff2 = list[j];
					if (battleBuff2 != null)
					{
						clearBuffCacheEffect(battleBuff2);
					}
				}
			}
			return clearedCount;
		}

		/// <summary>
		/// Clears debuffs without returning a count, and returns early when buffs is null. A buff
		/// must have nonzero buffType and buffType2 and not be protected to be looked at. Any other
		/// buff gets no layer check either.
		/// </summary>
		public void clearAllClearableDebuff()
		{
			if (buffs == null)
			{
				return;
			}
			List<BattleBuff> list = new List<BattleBuff>();
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
				{
					continue;
				}
				if (battleBuff.getConf().buffType != 0 && battleBuff.getConf().buffType2 != 0 && !battleBuff.IsProtectFromClear)
				{
					// Neither type field is 2, so the buff stays and is only checked for layer
					// changes.
					if (battleBuff.getConf().buffType != 2 && battleBuff.getConf().buffType2 != 2)
					{
						CheckBuff4BuffLayerChgDic(battleBuff);
					}
					else
					{
						// Both permissions are needed; if either fails, the debuff stays,
						// unchecked.
						if (!isCanClearBuff() || !isCanClearDeBuff())
						{
							continue;
						}
						buffs.RemoveAt(i);
						BattleBuffsDicRemove(battleBuff);
						i--;
						clearBuffEffect(battleBuff);
						list.Add(battleBuff);
						if (model.pushLog)
						{
							model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
							{
								isMonster() ? 1 : 2,
								getConfId(),
								getPosition(),
								battleBuff.getConf().sn,
								battleBuff.getLevel(),
								battleBuff.getStartAtk(),
								battleBuff.getAttackedNum()
							}));
						}
						if (Loggers.battleLogger.isDebugEnabled())
						{
							Loggers.battleLogger.debug("清理debuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
						}
					}
				}
			}
			if (list != null && list.Count > 0)
			{
				for (int j = 0; j < list.Count; j++)
				{
					BattleBuff battleBuff2 = list[j];
					if (battleBuff2 != null)
					{
						clearBuffCacheEffect(battleBuff2);
					}
				}
			}
		}

		/// <summary>
		/// Removes buffs whose buffType or buffType2 is 1, requiring only isCanClearBuff and
		/// ignoring protection. buffType 3, 4 and 6 are always kept and skip the layer check.
		/// </summary>
		public void clearAllGoodBuff()
		{
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
				{
					continue;
				}
				if (battleBuff.getConf().buffType != 6 && battleBuff.getConf().buffType != 4 && battleBuff.getConf().buffType != 3)
				{
					if (battleBuff.getConf().buffType != 1 && battleBuff.getConf().buffType2 != 1)
					{
						CheckBuff4BuffLayerChgDic(battleBuff);
					}
					else
					{
						if (!isCanClearBuff())
						{
							continue;
						}
						buffs.RemoveAt(i);
						BattleBuffsDicRemove(battleBuff);
						i--;
						// Removed here directly because clearBuffEffect drops from buffsType1List
						// only when buffType is 1, and this branch also matches on buffType2.
						if (buffsType1List.Contains(battleBuff))
						{
							buffsType1List.Remove(battleBuff);
						}
						clearBuffEffect(battleBuff);
						if (Loggers.battleLogger.isDebugEnabled())
						{
							Loggers.battleLogger.debug("清理goodBuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
						}
						if (model.pushLog)
						{
							model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
							{
								isMonster() ? 1 : 2,
								getConfId(),
								getPosition(),
								battleBuff.getConf().sn,
								battleBuff.getLevel(),
								battleBuff.getStartAtk(),
								battleBuff.getAttackedNum()
							}));
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes every buff except those with buffType 3, 4 or 6 and troop-talent impact types.
		/// Clear permissions, protection and the martyr exemption do not apply here. Kept buffs get
		/// no layer check.
		/// </summary>
		public void clearAllBuffNoResist()
		{
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().buffType != 6 && battleBuff.getConf().buffType != 4 && battleBuff.getConf().buffType != 3 && !GameConstants.TROOP_TALENT_SKILL.Contains(battleBuff.getConf().type))
				{
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					i--;
					if (buffsType1List.Contains(battleBuff))
					{
						buffsType1List.Remove(battleBuff);
					}
					clearBuffEffect(battleBuff);
					if (Loggers.battleLogger.isDebugEnabled())
					{
						Loggers.battleLogger.debug("清理uff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
					}
					if (model.pushLog)
					{
						model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
						{
							isMonster() ? 1 : 2,
							getConfId(),
							getPosition(),
							battleBuff.getConf().sn,
							battleBuff.getLevel(),
							battleBuff.getStartAtk(),
							battleBuff.getAttackedNum()
						}));
					}
				}
			}
		}

		/// <summary>
		/// Removes buffs whose buffGroup equals groupId. Example: an unprotected buffType 2 buff
		/// stays when isCanClearDeBuff is false, while a buffType 1 buff in the same group is
		/// removed anyway.
		/// </summary>
		public void clearBuffWithGroup(int groupId)
		{
			ClearBuffLayerChgDic();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
				{
					continue;
				}
				if (battleBuff.getConf().buffGroup == groupId)
				{
					if (!battleBuff.IsProtectFromClear && (isCanClearBuff() && isCanClearDeBuff() || battleBuff.getConf().buffType != 2))
					{
						buffs.RemoveAt(i);
						BattleBuffsDicRemove(battleBuff);
						i--;
						clearBuffEffect(battleBuff);
						if (Loggers.battleLogger.isDebugEnabled())
						{
							Loggers.battleLogger.debug("清理debuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
						}
						if (model.pushLog)
						{
							model.detailLogs.Add(new BattleServerDetailLog(7, new int[]
							{
								isMonster() ? 1 : 2,
								getConfId(),
								getPosition(),
								battleBuff.getConf().sn,
								battleBuff.getLevel(),
								battleBuff.getStartAtk(),
								battleBuff.getAttackedNum()
							}));
						}
					}
				}
				else
				{
					CheckBuff4BuffLayerChgDic(battleBuff);
				}
			}
		}

		/// <summary>
		/// Removes only the first buff of the given impact type. clearBuffEffect runs before the
		/// removal, with isNoEffect passed on. The first screen-catch entry of that type is removed
		/// separately.
		/// </summary>
		public void clearBuffWithType(int type, bool _isNoEffect = false)
		{
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().type == type)
				{
					clearBuffEffect(battleBuff, false, _isNoEffect);
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					i--;
					break;
				}
			}
			for (int i = 0; i < buffsScreenCatch.Count; i++)
			{
				if (buffsScreenCatch[i].getConf().type == type)
				{
					buffsScreenCatch.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// Same as clearBuffWithType but removes every matching buff and screen-catch entry instead
		/// of just the first.
		/// </summary>
		public void clearBuffWithType269(int type, bool _isNoEffect = false)
		{
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().type == type)
				{
					clearBuffEffect(battleBuff, false, _isNoEffect);
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					i--;
				}
			}
			for (int i = 0; i < buffsScreenCatch.Count; i++)
			{
				// No index step-back here, so an entry that shifts into slot i after a removal is
				// not checked.
				if (buffsScreenCatch[i].getConf().type == type)
				{
					buffsScreenCatch.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Removes the first buff created by the given skill id. Because it breaks at once, no
		/// index step-back is needed.
		/// </summary>
		public void clearBuffWithSkillId(int skillId)
		{
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getSkillId() == skillId)
				{
					clearBuffEffect(battleBuff);
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					break;
				}
			}
			for (int i = 0; i < buffsScreenCatch.Count; i++)
			{
				if (buffsScreenCatch[i].getSkillId() == skillId)
				{
					buffsScreenCatch.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// Removes every buff and screen-catch entry whose config sn matches, running
		/// clearBuffEffect before each removal.
		/// </summary>
		public void clearBuffWithImpactSn(int sn)
		{
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().sn == sn)
				{
					clearBuffEffect(battleBuff);
					buffs.RemoveAt(i);
					BattleBuffsDicRemove(battleBuff);
					i--;
				}
			}
			for (int i = 0; i < buffsScreenCatch.Count; i++)
			{
				if (buffsScreenCatch[i].getConf().sn == sn)
				{
					buffsScreenCatch.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Leaves buffs untouched while scanning, so effects run against a stable list. Matches are
		/// removed afterwards, then each one's cache effect runs. Screen-catch entries are
		/// collected and removed the same way.
		/// </summary>
		public void clearBuffWithImpactSnSafety(int sn)
		{
			List<BattleBuff> matchedBuffs = new List<BattleBuff>();
			List<BattleBuff> cacheEffectBuffs = new List<BattleBuff>();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().sn == sn)
				{
					// The buff is still in buffs while its end effect runs here, unlike in the
					// bulk clears.
					clearBuffEffect(battleBuff);
					BattleBuffsDicRemove(battleBuff);
					matchedBuffs.Add(battleBuff);
					cacheEffectBuffs.Add(battleBuff);
				}
			}
			for (int i = 0; i < matchedBuffs.Count; i++)
			{
				BattleBuff item = matchedBuffs[i];
				buffs.Remove(item);
			}
			if (cacheEffectBuffs != null && cacheEffectBuffs.Count > 0)
			{
				for (int i = 0; i < cacheEffectBuffs.Count; i++)
				{
					BattleBuff battleBuff2 = cacheEffectBuffs[i];
					if (battleBuff2 != null)
					{
						clearBuffCacheEffect(battleBuff2);
					}
				}
			}
			List<BattleBuff> screenCatchMatches = new List<BattleBuff>();
			for (int i = 0; i < buffsScreenCatch.Count; i++)
			{
				BattleBuff battleBuff3 = buffsScreenCatch[i];
				if (battleBuff3.getConf().sn == sn)
				{
					screenCatchMatches.Add(battleBuff3);
				}
			}
			for (int i = 0; i < screenCatchMatches.Count; i++)
			{
				BattleBuff screenBuff = screenCatchMatches[i];
				buffsScreenCatch.Remove(screenBuff);
			}
		}

		/// <summary>
		/// index points into buffsType1List, not buffs; the List indexer throws when it is out of
		/// range. It returns true only when the buff was removed, after the permission, martyr,
		/// protection and debuff checks.
		/// </summary>
		public bool clearBuffIndex(int index)
		{
			if (!isCanClearBuff())
			{
				return false;
			}
			BattleBuff battleBuff = buffsType1List[index];
			if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum == 1)
			{
				return false;
			}
			if (battleBuff.IsProtectFromClear)
			{
				return false;
			}
			if (!isCanClearDeBuff() && (battleBuff.getConf().buffType == 2 || battleBuff.getConf().buffType2 == 2))
			{
				return false;
			}
			buffs.Remove(battleBuff);
			BattleBuffsDicRemove(battleBuff);
			// Ends through clearOneBuffEffect and clearHideGroup instead of clearBuffEffect.
			clearOneBuffEffect(battleBuff);
			clearHideGroup(battleBuff);
			return true;
		}
	}
}
