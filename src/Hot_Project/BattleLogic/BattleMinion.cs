/*
 * Represents a summoned battle unit tied to a father and a godFather. The constructor picks a stat
 * source, scales its HP and attack by buff-derived percentages and optional gem bonuses, then may
 * cast a special skill onto the godFather. Round counters drive when the minion's turn skill fires
 * and when a special demon's time is up. BattleUnitDead and MinionDeadNoEffect both push a
 * BattleUnitDeadAnimParam as a child on AddAnimParamManager, gather death effects under it, then
 * return to the parent. Demon minions route their death through DemonDeath, which strips godFather
 * buffs and runs demon-specific impacts.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// Position, side, relation, crit and skill level come from father or godFather rather than
	/// from the minion's own state, so both must be non-null from construction on.
	/// </summary>
	public class BattleMinion : AbstractBattleUnit
	{
		public HotConfMinion config;

		public AbstractBattleUnit father;

		public AbstractBattleUnit godFather;

		/// <summary>
		/// Copied from godFather during Init and returned unchanged by getRelation.
		/// </summary>
		private int relation;

		/// <summary>
		/// Taken from father.isMonster() at construction; it picks which model list is passed first
		/// when this minion's skills choose targets.
		/// </summary>
		private bool enemy;

		/// <summary>
		/// Counts down through ReduceRound; IsExpired and IsCanUseSkill read it, and GetRound
		/// clamps it for display.
		/// </summary>
		private int remainRound;

		public object Impact187AnimParam;

		public ConfImpact ConfImpact207;

		public ConfImpact ConfImpact293;

		public bool IsTransferByImpact459;

		public int EnhanceRateBySpecialEffect12;

		public ConfImpact DemonMinionEnhanceData;

		public bool IsTriggeredDemonSkill;

		/// <summary>
		/// Incremented by addPassRound and compared with config.data1 in
		/// isRoundOverForSpecialDemon.
		/// </summary>
		public int passRound;

		public int countNum;

		/// <summary>
		/// Set by ClearMinion; a RecoverMinion that dies with this set skips its recovery skill.
		/// </summary>
		private bool isClear;

		/// <summary>
		/// Set by SetMinionClear; when set, the godFather's Impact461 death skill is not cast.
		/// </summary>
		private bool isClearByImpact;

		public BattleSkillDoEffectAnimParam skillEffect;

		/// <summary>
		/// Ensures the non-demon death-skill chain in BattleUnitDead runs only the first time.
		/// </summary>
		private bool isTriggerDeathSkill;

		/// <summary>
		/// -1 means no generation round is recorded; CanCopyGenerate compares it with
		/// model.roundTimes.
		/// </summary>
		public int GenerateRound = -1;

		/// <summary>
		/// Filled by DemonDeath for DemonMinionDisappear minions and attached to the death
		/// animation afterwards.
		/// </summary>
		public BattleSkillDoEffectAnimParam impactDemonMinionDeadAnimParam;

		/// <summary>
		/// Created on demand by DemonDeath to collect Impact524 and Impact554 results.
		/// </summary>
		public AnimParam4SameTimeShow impactDemonMinionDeadSameTimeAnimParam;

		/// <summary>
		/// Set by ClearDemonMinionEnhance only when it actually removes the godFather's enhancement
		/// buff.
		/// </summary>
		public AnimParam4Buffs ClearBuffAnimParam;

		/// <summary>
		/// Result of TriggerDemonEnhanceSkill; reset to null on each call.
		/// </summary>
		public BattleSkillDoEffectAnimParam demonEnhanceSkillEffect;

		public override BattleUnitClassType BattleUnitClassType
		{
			get
			{
				return BattleUnitClassType.Minion;
			}
		}

		/// <summary>
		/// True when config.inherit is 3 or godFather's enemy member differs from the side taken
		/// from father.
		/// </summary>
		public bool IsDemon { get; private set; }

		/// <summary>
		/// The constructor argument when positive, otherwise config.inherit; Init uses 2 to take
		/// stats from godFather.
		/// </summary>
		public int Inherit { get; private set; }

		public BattleMinionSpecialType MinionSpecialType { get; private set; }

		public void ClearMinion()
		{
			isClear = true;
		}

		public void SetMinionClear()
		{
			isClearByImpact = true;
		}

		/// <summary>
		/// Order matters: enemy must be set before IsDemon, and IsDemon, Inherit and model before
		/// Init reads them. ResetRound then sets remainRound to config.turnNum even when Init left
		/// it 0. AddBuffToGodFather runs last, once stats exist.
		/// </summary>
		public BattleMinion(HotConfMinion config, AbstractBattleUnit father, AbstractBattleUnit godFather, BattleLogicModel model, int inherit = 0, ConfImpact confImpact = null)
		{
			id = IDGenerator.GenerateID();
			setMinion(true);
			enemy = father.isMonster();
			this.config = config;
			this.father = father;
			this.godFather = godFather;
			IsDemon = config.inherit == 3 || godFather.enemy != enemy;
			MinionSpecialType = (BattleMinionSpecialType)config.minionSpecialEffect;
			if (inherit > 0)
			{
				Inherit = inherit;
			}
			else
			{
				Inherit = config.inherit;
			}
			passRound = 0;
			countNum = 0;
			this.model = model;
			Init(confImpact);
			ResetRound();
			AddBuffToGodFather();
		}

		/// <summary>
		/// Casts config.specialSkill with this minion as caster and godFather as the effect target,
		/// storing the result in skillEffect. Only demons and AddBuffByMinion minions qualify; all
		/// others leave skillEffect null. model.isCheckAddBuffMinion is set true before the cast
		/// and not reset here.
		/// </summary>
		private void AddBuffToGodFather()
		{
			skillEffect = null;
			if ((IsDemon || MinionSpecialType == BattleMinionSpecialType.AddBuffByMinion) && config != null && godFather != null)
			{
				// A resisting godFather blocks demon minions only, leaving skillEffect null;
				// AddBuffByMinion minions still cast.
				if (IsDemon && BattleLogicUtils.isResistDemonMinion(godFather))
				{
					return;
				}
				model.isCheckAddBuffMinion = true;
				BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(config.specialSkill), this, 1, false);
				// The hero and enemy lists swap places depending on the minion's side, so the
				// skill always sees its own side consistently.
				if (isMonster())
				{
					battleSkill.SetTarget(this, model.getAllHeros(), model.getEnemies(), isMonster());
				}
				else
				{
					battleSkill.SetTarget(this, model.getEnemies(), model.getAllHeros(), isMonster());
				}
				battleSkill.DoEffect(godFather);
				skillEffect = battleSkill.doEffectParam;
			}
		}

		/// <summary>
		/// Minions with turnNum 0 or less never count down, so their remainRound stays where
		/// ResetRound put it.
		/// </summary>
		public void ReduceRound()
		{
			if (config.turnNum > 0)
			{
				remainRound--;
			}
		}

		/// <summary>
		/// With turnNum 0 the minion is expired from the start, so IsCanUseSkill then depends only
		/// on Hp and skillId.
		/// </summary>
		public bool IsExpired()
		{
			return remainRound <= 0;
		}

		/// <summary>
		/// Caps the value at turnNum; turnNum 3 with remainRound 5 returns 3. Values below zero are
		/// returned unchanged.
		/// </summary>
		public int GetRound()
		{
			if (remainRound > config.turnNum)
			{
				return config.turnNum;
			}
			return remainRound;
		}

		public void ResetRound()
		{
			remainRound = config.turnNum;
		}

		/// <summary>
		/// False only when a round is recorded and equals the current one; GenerateRound 4 with
		/// roundTimes 4 gives false, roundTimes 5 gives true.
		/// </summary>
		public bool CanCopyGenerate(BattleLogicModel model)
		{
			return GenerateRound == -1 || GenerateRound != model.roundTimes;
		}

		/// <summary>
		/// Computes HP, attack, crit, relation and skills from the chosen source unit; demons skip
		/// every buff ratio and keep 100 percent.
		/// </summary>
		private void Init(ConfImpact confImpact = null)
		{
			// Any Inherit other than 2 uses father.
			AbstractBattleUnit abstractBattleUnit = father;
			if (1 == Inherit)
			{
				abstractBattleUnit = father;
			}
			else if (2 == Inherit)
			{
				abstractBattleUnit = godFather;
			}
			// Percentage scale: each rate is read at index level - 1 and skipped when absent.
			// Example: 100, plus a resist 246 rate of 20, plus one 246 buff of 15, plus a friend's
			// 505 rate of 10, gives 145.
			int statRatio = 100;
			if (!IsDemon)
			{
				BattleBuff resistBuff = abstractBattleUnit.GetResistBuff((int)ImpactType.Impact246_MinionAddProperty);
				int resistRatio;
				if (resistBuff != null && Utils.TryGetValue(resistBuff.getConf().rate, resistBuff.level - 1, out resistRatio))
				{
					statRatio += resistRatio;
				}
				List<BattleBuff> buffWithType = abstractBattleUnit.getBuffWithType((int)ImpactType.Impact246_MinionAddProperty);
				if (buffWithType != null)
				{
					for (int j = 0; j < buffWithType.Count; j++)
					{
						BattleBuff battleBuff = buffWithType[j];
						int buffRatio;
						if (Utils.TryGetValue(battleBuff.getConf().rate, battleBuff.level - 1, out buffRatio))
						{
							statRatio += buffRatio;
						}
					}
				}
				HotLog.Info("#傀儡# 246运算后傀儡属性比例:{0}", statRatio);
				// Friends are those of the source unit, so Inherit 2 looks at godFather's allies.
				List<AbstractBattleUnit> aliveFriend = model.getAliveFriend(abstractBattleUnit);
				for (int i = 0; i < aliveFriend.Count; i++)
				{
					AbstractBattleUnit abstractBattleUnit2 = aliveFriend[i];
					if (abstractBattleUnit2 != null)
					{
						BattleBuff resistBuffWithType = abstractBattleUnit2.GetResistBuffWithType((int)ImpactType.Impact505_MinionAddPropertyNew);
						int friendRatio;
						if (resistBuffWithType != null && Utils.TryGetValue(resistBuffWithType.getConf().rate, resistBuffWithType.level - 1, out friendRatio))
						{
							statRatio += friendRatio;
						}
					}
				}
				HotLog.Info("#傀儡# 505运算后傀儡属性比例:{0}", statRatio);
			}
			// A ratio driven to zero or below is forced to 1, so stats become 1 percent of the
			// formula rather than zero or negative.
			if (statRatio <= 0)
			{
				HotLog.Error("傀儡生成时,获取属性比例被削弱成0了");
				statRatio = 1;
			}
			// Both gem branches use the same arithmetic: count capped at data4, then times data5
			// for HP points and data6 for attack points. Example: 5 gems, data4 3, data5 10 gives
			// an HP bonus of 30.
			int hpBonus = 0;
			int atkBonus = 0;
			// The second branch is reached only when data3 is not 1.
			if (confImpact != null && confImpact.data3 == 1)
			{
				int dragonGemCount = BattleLogicUtils.GetDragonGemCount(abstractBattleUnit, model);
				if (dragonGemCount > confImpact.data4)
				{
					dragonGemCount = confImpact.data4;
				}
				hpBonus += dragonGemCount * confImpact.data5;
				atkBonus += dragonGemCount * confImpact.data6;
			}
			else if (confImpact != null && confImpact.type == (int)ImpactType.SUMMON_MINION && confImpact.data1 == 4)
			{
				int dragonGemCount2 = BattleLogicUtils.GetDragonGemCount(abstractBattleUnit, model);
				if (dragonGemCount2 > confImpact.data4)
				{
					dragonGemCount2 = confImpact.data4;
				}
				hpBonus += dragonGemCount2 * confImpact.data5;
				atkBonus += dragonGemCount2 * confImpact.data6;
			}
			// Health is owner max HP × (config.hp + gem bonus)% × statRatio%. Example: max HP 10000,
			// config.hp 30, gem bonus 10, statRatio 120 gives 10000 × 0.40 × 1.20 = 4800. The float
			// product is truncated toward zero.
			Hp = (int)((float)abstractBattleUnit.getMaxHp() * (float)(config.hp + hpBonus) * 0.01f * (float)statRatio * 0.01f);
			HotLog.Info("#傀儡#  逻辑层最终的血量:{0}", Hp);
			// Attack uses the same formula with the source's Atk, config.atk and the attack gem
			// bonus; defence is always 0.
			atk = (int)((float)abstractBattleUnit.Atk * (float)(config.atk + atkBonus) * 0.01f * (float)statRatio * 0.01f);
			def = 0;
			// Impact408 adjusts HP and attack after scaling; maxHp is copied from the adjusted Hp
			// so the minion starts at full health.
			Hp = Impact408_TitanSpecialResist.getInstance().Execute(TitanSpecialResistType.MinionUpSkillDown, model, isUp: true, Hp);
			atk = Impact408_TitanSpecialResist.getInstance().Execute(TitanSpecialResistType.MinionUpSkillDown, model, isUp: true, atk, null, 1);
			maxHp = Hp;
			critAdd = godFather.getCritAdd();
			Power = 0;
			relation = godFather.getRelation();
			commonSkillId = config.skillID;
			skillId = config.per1Turn;
			// Without a turn skill the minion uses per1Turn and remainRound 0; with one it
			// switches to turnSkill.
			remainRound = 0;
			if (config.turnSkill > 0)
			{
				remainRound = config.turnNum;
				skillId = config.turnSkill;
			}
			// Recorded from the field, so it excludes the sibling bonus that the Atk getter adds.
			atkInitValue = atk;
		}

		public override int getRelation()
		{
			return relation;
		}

		public override void setPower(int powerValue)
		{
			Power = powerValue;
		}

		/// <summary>
		/// With data1 2, this becomes true after two addPassRound calls.
		/// </summary>
		public bool isRoundOverForSpecialDemon()
		{
			return passRound >= config.data1;
		}

		public void addPassRound()
		{
			passRound++;
		}

		public int getPassRound()
		{
			return passRound;
		}

		public void setCountNum(int newCountNum)
		{
			countNum = newCountNum;
		}

		public int getCountNum()
		{
			return countNum;
		}

		/// <summary>
		/// Base attack raised by the percentage from sibling minions; atk 1000 with rate 25 gives
		/// 1250, truncated toward zero. Non-positive rates leave it unchanged.
		/// </summary>
		public override int Atk
		{
			get
			{
				int result = atk;
				int specialSkillAtk_Rate = GetSpecialSkillAtk_Rate();
				if (specialSkillAtk_Rate > 0)
				{
					result = (int)((float)result * (float)(100 + specialSkillAtk_Rate) * 0.01f);
				}
				return result;
			}
		}

		/// <summary>
		/// Falls back to level 1 when there is no father.
		/// </summary>
		public int GetSkillLevel()
		{
			if (father == null)
			{
				return 1;
			}
			return father.getSkillLevel();
		}

		public override int getLevel()
		{
			return 0;
		}

		public override int getConfId()
		{
			return config.sn;
		}

		/// <summary>
		/// Returns a new empty list each call, so callers never get near targets from a minion.
		/// </summary>
		public override List<AbstractBattleUnit> getNearTarget(bool onlyDead)
		{
			return new List<AbstractBattleUnit>();
		}

		/// <summary>
		/// Power can only change through setPower, which writes it without buff checks.
		/// </summary>
		public override void addPowerNoCheckBuff(int power)
		{
		}

		/// <summary>
		/// Does nothing but clear MBattleUnitDeadAnimParam while Hp is above zero. On the first
		/// real death it pushes a BattleUnitDeadAnimParam as the current child, runs the side
		/// effects so their animation params nest under it, then reads it back and returns to the
		/// parent. Every path with Hp at or below zero ends with the minion marked dead.
		/// </summary>
		public override void BattleUnitDead(bool realDead = true)
		{
			MBattleUnitDeadAnimParam = null;
			if (Hp > 0)
			{
				return;
			}
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("傀儡死亡; monser:{0}, hp:{1}, maxHp:{2}, godFatherPos:{3}, godFatherSn:{4}", isMonster(), Hp, maxHp, godFather.getPosition(), godFather.getConfId());
			}
			if (!isDead())
			{
				BattleUnitDeadAnimParam newObj = new BattleUnitDeadAnimParam();
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(newObj, InFunPos.SetChild);
				List<BattleBuff> resistBuffs = godFather.getResistBuffs();
				BattleBuff battleBuff = null;
				// Only the first MINION_CLEAR_DEBUFF resist buff is executed, for demons and
				// non-demons alike.
				for (int i = 0; i < resistBuffs.Count; i++)
				{
					BattleBuff battleBuff2 = resistBuffs[i];
					if (battleBuff2.getConf().type == (int)ImpactType.MINION_CLEAR_DEBUFF)
					{
						battleBuff = battleBuff2;
						break;
					}
				}
				if (battleBuff != null)
				{
					Impact187AnimParam = Impact187.getInstance().Execute(battleBuff.getConf(), godFather);
					newObj.MinionDeadImpact187AnimParam = Impact187AnimParam as Impact187AnimParam;
				}
				if (!IsDemon)
				{
					// Each death skill that fires marks the minion dead first, so it already
					// counts as dead while the skill runs.
					if (!isTriggerDeathSkill)
					{
						isTriggerDeathSkill = true;
						// The resist buff takes priority; the godFather's ordinary Impact210 buff
						// is used only when no resist buff exists.
						BattleBuff battleBuff3 = godFather.GetResistBuff(210);
						if (battleBuff3 == null)
						{
							battleBuff3 = godFather.getBuffWithType((int)ImpactType.Gain_Enemy_When_His_Minion_Dead_210, 0, false);
						}
						if (battleBuff3 != null)
						{
							setDead(dead: true);
							if (Impact210.getInstance().Execute(godFather, battleBuff3.getConf(), model) is Impact210AnimParam newObj2)
							{
								newObj.MinionDeadImpact210AnimParam = newObj2;
							}
						}
						BattleBuff battleBuff4 = godFather.GetResistBuff(247);
						// Fires when data1 is not 1, or when data1 is 1 and data2 equals this
						// minion's sn; the resist buff and every matching ordinary 247 buff each
						// trigger.
						if (battleBuff4 != null && (battleBuff4.conf.data1 != 1 || battleBuff4.conf.data2 == config.sn))
						{
							setDead(dead: true);
							HotLog.Info("#傀儡# 傀儡死亡触发技能,技能id:{0}", battleBuff4.getConf().buffPerSkillID);
							battleBuff4.TriggerSkillImmediately = true;
							battleBuff4.TriggerSkill(model, godFather);
							newObj.MinionDeadSkill.Add(battleBuff4.skillEffect);
						}
						List<BattleBuff> buffWithType = godFather.getBuffWithType((int)ImpactType.Impact247_MinionDeadSkill);
						if (buffWithType != null)
						{
							for (int i = 0; i < buffWithType.Count; i++)
							{
								BattleBuff battleBuff5 = buffWithType[i];
								if (battleBuff5.conf.data1 != 1 || battleBuff5.conf.data2 == config.sn)
								{
									setDead(dead: true);
									HotLog.Info("#傀儡# 傀儡死亡触发技能,技能id:{0}", battleBuff5.getConf().buffPerSkillID);
									battleBuff5.TriggerSkillImmediately = true;
									battleBuff5.TriggerSkill(model, godFather);
									newObj.MinionDeadSkill.Add(battleBuff5.skillEffect);
								}
							}
						}
						BattleBuff battleBuff6 = godFather.getBuffWithType((int)ImpactType.Impact359_MinionDeadReduceEnemyPower, 0, false);
						// Requires data1 to equal this minion's sn; its effect goes into the
						// dedicated MinionDeadSkill359 slot.
						if (battleBuff6 != null && battleBuff6.conf.data1 == config.sn)
						{
							setDead(dead: true);
							HotLog.Info("#傀儡# 傀儡死亡触发技能,技能id:{0}", battleBuff6.getConf().buffPerSkillID);
							battleBuff6.TriggerSkillImmediately = true;
							battleBuff6.TriggerSkill(model, godFather);
							newObj.MinionDeadSkill359 = battleBuff6.skillEffect;
						}
						BattleBuff battleBuff7 = godFather.getBuffWithType((int)ImpactType.Impact461_MinionDeadAdditionalEffect, 0, false);
						// Skipped for minions cleared through SetMinionClear; the skill named by
						// data1 is cast with godFather as caster.
						if (battleBuff7 != null && !isClearByImpact)
						{
							ConfImpact conf = battleBuff7.getConf();
							if (conf != null)
							{
								int skillId = conf.data1;
								ConfSkill confSkill = ConfSkill.Get(skillId);
								if (confSkill != null)
								{
									setDead(dead: true);
									HotLog.Info("#傀儡# 傀儡宿主持有Impact461Buff 傀儡死亡触发技能,技能id:{0}", skillId);
									BattleSkill battleSkill = new BattleSkill(model, confSkill, godFather, 1, false);
									if (godFather.isMonster())
									{
										battleSkill.SetTarget(godFather, model.getAllHeros(), model.getEnemies(), isEnemy: true);
									}
									else
									{
										battleSkill.SetTarget(godFather, model.getEnemies(), model.getAllHeros(), isEnemy: false);
									}
									battleSkill.DoEffect(godFather);
									newObj.MinionDeadSkill.Add(battleSkill.doEffectParam);
								}
							}
						}
						// RecoverMinion casts config.data1 from godFather unless ClearMinion was
						// called; every other type removes its AddBuffByMinion buffs instead.
						if (MinionSpecialType == BattleMinionSpecialType.RecoverMinion)
						{
							if (!isClear)
							{
								setDead(dead: true);
								int skillId = config.data1;
								BattleSkill battleSkill2 = new BattleSkill(model, ConfSkill.Get(skillId), godFather, 1, false);
								if (godFather.isMonster())
								{
									battleSkill2.SetTarget(godFather, model.getAllHeros(), model.getEnemies(), isEnemy: true);
								}
								else
								{
									battleSkill2.SetTarget(godFather, model.getEnemies(), model.getAllHeros(), isEnemy: false);
								}
								battleSkill2.DoEffect(godFather);
								newObj.MinionDeadSkill.Add(battleSkill2.doEffectParam);
							}
						}
						else
						{
							object obj = ClearMinionBuff();
							if (obj != null)
							{
								newObj.sameTimeShow.Add(obj);
							}
						}
					}
				}
				else
				{
					// DemonDeath fills the anim fields read just after it, then Impact331 runs on
					// godFather.
					DemonDeath();
					if (ClearBuffAnimParam != null)
					{
						newObj.sameTimeShow.Add(ClearBuffAnimParam);
					}
					if (impactDemonMinionDeadAnimParam != null)
					{
						newObj.sameTimeShow.Add(impactDemonMinionDeadAnimParam);
					}
					if (impactDemonMinionDeadSameTimeAnimParam != null)
					{
						newObj.sameTimeShow.Add(impactDemonMinionDeadSameTimeAnimParam);
					}
					object clearDebuffParam = Impact331_ClearDebuff.getInstance().Execute(godFather);
					if (clearDebuffParam != null)
					{
						newObj.sameTimeShow.Add(clearDebuffParam);
					}
				}
				// The snapshot is taken only for a real death; MinionDeadNoEffect always takes
				// one.
				if (realDead)
				{
					newObj.DeadMinionBattleUnitSnapshot = BattleMinionSnapshot.Allocate(this);
				}
				// Read while the child param is still current, before BackParent moves to the
				// parent.
				this.MBattleUnitDeadAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitDeadAnimParam;
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
				HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
			}
			setDead(dead: true);
		}

		/// <summary>
		/// Undoes AddBuffToGodFather: each friendly impact sn of config.specialSkill is removed
		/// from godFather, and a buff snapshot is returned for animation. Runs only for
		/// AddBuffByMinion minions when godFather's GetMinionBySpecialType lookup returns null;
		/// otherwise, or when the skill row is missing, returns null.
		/// </summary>
		public object ClearMinionBuff()
		{
			if (MinionSpecialType == BattleMinionSpecialType.AddBuffByMinion && config != null && godFather != null && godFather.GetMinionBySpecialType(BattleMinionSpecialType.AddBuffByMinion) == null)
			{
				ConfSkill confSkill = ConfSkill.Get(config.specialSkill);
				if (confSkill == null)
				{
					HotLog.Error("skill表不包含sn:{0}", config.specialSkill);
					return null;
				}
				for (int i = 0; i < confSkill.impactFriend.Length; i++)
				{
					int sn = confSkill.impactFriend[i];
					godFather.clearBuffWithImpactSn(sn);
				}
				AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
				animParam4Buffs.Allocate(godFather);
				return animParam4Buffs;
			}
			return null;
		}

		/// <summary>
		/// Same animation wrapping as BattleUnitDead, but skips Impact187, every death skill and
		/// Impact331.
		/// </summary>
		public void MinionDeadNoEffect()
		{
			MBattleUnitDeadAnimParam = null;
			if (Hp > 0)
			{
				return;
			}
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("傀儡死亡，不触发任何效果; monser:{0}, hp:{1}, maxHp:{2}, godFatherPos:{3}, godFatherSn:{4}", isMonster(), Hp, maxHp, godFather.getPosition(), godFather.getConfId());
			}
			if (!isDead())
			{
				BattleUnitDeadAnimParam battleUnitDeadAnimParam = new BattleUnitDeadAnimParam();
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(battleUnitDeadAnimParam, InFunPos.SetChild);
				if (IsDemon)
				{
					DemonDeath();
					if (ClearBuffAnimParam != null)
					{
						battleUnitDeadAnimParam.sameTimeShow.Add(ClearBuffAnimParam);
					}
					if (impactDemonMinionDeadAnimParam != null)
					{
						battleUnitDeadAnimParam.sameTimeShow.Add(impactDemonMinionDeadAnimParam);
					}
					if (impactDemonMinionDeadSameTimeAnimParam != null)
					{
						battleUnitDeadAnimParam.sameTimeShow.Add(impactDemonMinionDeadSameTimeAnimParam);
					}
				}
				else
				{
					object obj = ClearMinionBuff();
					if (obj != null)
					{
						battleUnitDeadAnimParam.sameTimeShow.Add(obj);
					}
				}
				battleUnitDeadAnimParam.DeadMinionBattleUnitSnapshot = BattleMinionSnapshot.Allocate(this);
				this.MBattleUnitDeadAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitDeadAnimParam;
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
				HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
			}
			setDead(dead: true);
		}

		/// <summary>
		/// Marks the minion dead itself, so when it is called before BattleUnitDead the later call
		/// skips its whole animation block. Enemy impacts from config.specialSkill are stripped
		/// from godFather only when its count of minions with this sn is below 2.
		/// </summary>
		public void DemonDeath()
		{
			if (!IsDemon || isDead())
			{
				return;
			}
			setDead(dead: true);
			if (config != null && godFather != null)
			{
				if (godFather.GetMinionCountWithId(config.sn) < 2)
				{
					ConfSkill confSkill = ConfSkill.Get(config.specialSkill);
					if (confSkill == null)
					{
						HotLog.Error("skill表不包含sn:{0}", config.specialSkill);
						return;
					}
					for (int i = 0; i < confSkill.impactEnemy.Length; i++)
					{
						int sn = confSkill.impactEnemy[i];
						godFather.clearBuffWithImpactSn(sn);
					}
				}
				object obj;
				// DemonMinionDisappear and VampireDemonMinion add their own results; the Impact554
				// step below runs for every demon type.
				if (MinionSpecialType == BattleMinionSpecialType.DemonMinionDisappear)
				{
					obj = ImpactDemonMinionDead.getInstance().ExecuteDemonMinionDisappear(this, model);
					if (obj != null)
					{
						impactDemonMinionDeadAnimParam = (BattleSkillDoEffectAnimParam)obj;
					}
				}
				if (MinionSpecialType == BattleMinionSpecialType.VampireDemonMinion)
				{
					obj = Impact524_ReduceTargetMaxHpWhenDemonMinionDead.getInstance().Execute(this, model);
					if (obj != null)
					{
						if (impactDemonMinionDeadSameTimeAnimParam == null)
						{
							impactDemonMinionDeadSameTimeAnimParam = new AnimParam4SameTimeShow();
						}
						impactDemonMinionDeadSameTimeAnimParam.Add(obj);
					}
				}
				// Only the first Impact296 buff whose data2 is 8 is checked; its data3 names an
				// impact whose data2 must equal this minion's sn for leftCountNum to grow by one.
				List<BattleBuff> buffWithType = godFather.getBuffWithType((int)ImpactType.Impact296_SpellBuff);
				BattleBuff battleBuff = null;
				if (buffWithType != null)
				{
					for (int i = 0; i < buffWithType.Count; i++)
					{
						BattleBuff battleBuff2 = buffWithType[i];
						if (battleBuff2 != null)
						{
							ConfImpact conf = battleBuff2.getConf();
							if (conf != null && conf.data2 == 8)
							{
								battleBuff = battleBuff2;
								break;
							}
						}
					}
				}
				if (battleBuff != null)
				{
					ConfImpact confImpact = ConfImpact.Get(battleBuff.getConf().data3);
					if (confImpact != null)
					{
						int data = confImpact.data2;
						if (config.sn == data)
						{
							battleBuff.leftCountNum++;
						}
					}
				}
				obj = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(this.godFather, model);
				if (obj != null)
				{
					if (impactDemonMinionDeadSameTimeAnimParam == null)
					{
						impactDemonMinionDeadSameTimeAnimParam = new AnimParam4SameTimeShow();
					}
					impactDemonMinionDeadSameTimeAnimParam.Add(obj);
				}
			}
			// Runs even when config or godFather is null, as long as enhancement data exists.
			if (DemonMinionEnhanceData != null)
			{
				ClearDemonMinionEnhance();
			}
		}

		/// <summary>
		/// A null argument keeps any earlier enhancement.
		/// </summary>
		public void EnhanceDemonMinion(ConfImpact conf)
		{
			if (conf != null)
			{
				DemonMinionEnhanceData = conf;
			}
		}

		/// <summary>
		/// This minion's own data is cleared first, so it never counts as a remaining enhanced
		/// demon. The first Impact313 buff with data1 2 is removed from godFather only when no
		/// other living demon minion still holds enhancement data.
		/// </summary>
		public void ClearDemonMinionEnhance()
		{
			ClearBuffAnimParam = null;
			DemonMinionEnhanceData = null;
			if (godFather == null)
			{
				return;
			}
			BattleBuff battleBuff = null;
			List<BattleBuff> buffWithType = godFather.getBuffWithType((int)ImpactType.Impact313_EmptyBuff);
			if (buffWithType != null)
			{
				for (int i = 0; i < buffWithType.Count; i++)
				{
					if (buffWithType[i].conf.data1 == 2)
					{
						battleBuff = buffWithType[i];
						break;
					}
				}
			}
			if (battleBuff == null)
			{
				return;
			}
			bool noEnhancedDemonLeft = true;
			List<BattleMinion> minionList = godFather.getMinionList();
			for (int i = 0; i < minionList.Count; i++)
			{
				BattleMinion battleMinion = minionList[i];
				if (battleMinion.IsDemon && battleMinion.Hp > 0 && battleMinion.DemonMinionEnhanceData != null)
				{
					noEnhancedDemonLeft = false;
					break;
				}
			}
			if (noEnhancedDemonLeft)
			{
				godFather.clearBuffWithImpactSn(battleBuff.conf.sn);
				ClearBuffAnimParam = new AnimParam4Buffs();
				ClearBuffAnimParam.Allocate(godFather);
			}
		}

		/// <summary>
		/// Casts the enhancement's data1 skill with father as caster and godFather as the effect
		/// target.
		/// </summary>
		public void TriggerDemonEnhanceSkill()
		{
			demonEnhanceSkillEffect = null;
			if (IsDemon && DemonMinionEnhanceData != null)
			{
				BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(DemonMinionEnhanceData.data1), father, 1, false);
				if (father.isMonster())
				{
					battleSkill.SetTarget(father, model.getAllHeros(), model.getEnemies(), isEnemy: true);
				}
				else
				{
					battleSkill.SetTarget(father, model.getEnemies(), model.getAllHeros(), isEnemy: false);
				}
				battleSkill.DoEffect(godFather);
				demonEnhanceSkillEffect = battleSkill.doEffectParam;
			}
		}

		/// <summary>
		/// Minions share the father's slot, and setPosition ignores any new index.
		/// </summary>
		public override int getPosition()
		{
			return father.getPosition();
		}

		public override void setPosition(int index)
		{
		}

		public override bool isMonster()
		{
			return enemy;
		}

		public override void addAttackRound(int num)
		{
		}

		public override AbstractBattleUnit getGodFather()
		{
			return godFather;
		}

		public override AbstractBattleUnit getFather()
		{
			return father;
		}

		/// <summary>
		/// With a turn skill, remainRound starts at turnNum, so turnNum 2 needs two ReduceRound
		/// calls before this turns true.
		/// </summary>
		public bool IsCanUseSkill()
		{
			if (Hp > 0 && skillId > 0 && IsExpired())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only for the configured turn skill when turnNum is positive and the skill has no
		/// enemy impacts.
		/// </summary>
		public bool isCanUseSkillEveryRound(int skillId)
		{
			if (skillId == config.turnSkill && config.turnSkill > 0 && config.turnNum > 0 && ConfSkill.Get(config.turnSkill).impactEnemy.Length == 0)
			{
				return true;
			}
			return false;
		}

		public override void resetMaxPowerConf()
		{
		}

		public override bool isEnemy()
		{
			return father.isEnemy();
		}

		/// <summary>
		/// Sums bonuses from every other minion of godFather, alive or not, that has a special
		/// skill: ADD_MINION_ATK adds rate[0] and ADD_MINION_ATK_RATE adds data1 per friendly
		/// impact. Example: one sibling with rate 20 and another with data1 5 gives 25.
		/// </summary>
		public int GetSpecialSkillAtk_Rate()
		{
			int rate = 0;
			for (int i = 0; i < godFather.getMinionList().Count; i++)
			{
				BattleMinion battleMinion = godFather.getMinionList()[i];
				if (battleMinion != this && battleMinion.config.specialSkill != 0)
				{
					ConfSkill confSkill = ConfSkill.Get(battleMinion.config.specialSkill);
					for (int j = 0; j < confSkill.impactFriend.Length; j++)
					{
						ConfImpact confImpact = ConfImpact.Get(confSkill.impactFriend[j]);
						if (confImpact.type == (int)ImpactType.ADD_MINION_ATK)
						{
							rate += confImpact.rate[0];
						}
						if (confImpact.type == (int)ImpactType.ADD_MINION_ATK_RATE)
						{
							rate += confImpact.data1;
						}
					}
				}
			}
			return rate;
		}

		/// <summary>
		/// Demons always get 1. Otherwise the resist 245 buff sets the count, an ordinary Impact245
		/// buff overrides it when present, and values below 1 are raised to 1.
		/// </summary>
		public int GetSkillCount()
		{
			int result = 1;
			if (IsDemon)
			{
				return result;
			}
			BattleBuff battleBuff = godFather.GetResistBuff(245);
			if (battleBuff != null)
			{
				result = battleBuff.getConf().data1;
				if (result < 1)
				{
					HotLog.Error("impact:{0}配置的技能触发次数data1:{1}比一次都少,看看咋回事", battleBuff.getConf().sn, result);
					result = 1;
				}
			}
			battleBuff = godFather.getBuffWithType((int)ImpactType.Impact245_MinionSkillN, 0, false);
			if (battleBuff != null)
			{
				result = battleBuff.getConf().data1;
				if (result < 1)
				{
					HotLog.Error("impact:{0}配置的技能触发次数data1:{1}比一次都少,看看咋回事", battleBuff.getConf().sn, result);
					result = 1;
				}
			}
			return result;
		}

	}
}
