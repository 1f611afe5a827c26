/*
 * Holds one applied buff or debuff: an impact config and level tied to a caster (startHuman) and a
 * holder (targetHuman). It tracks remaining, extra and elapsed rounds, stack count and hit
 * counters, and derives its effect value from the config's per-level arrays. reduceRound advances
 * runRound each round, and TriggerSkill, isExpiredResist and the resist-round countdown are all
 * computed modulo runRound. The trigger methods build a BattleSkill for the correct side, run
 * DoEffect, and store the resulting animation parameters in public fields, which each method
 * clears first. isExpired reports the buff finished once remainRound reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
	public class BattleBuff
	{
		public int UnitId;

		public ConfImpact conf;

		/// <summary>
		/// Rounds left before isExpired returns true. It starts at conf.buffTime and
		/// ClearImmediately forces it to 0.
		/// </summary>
		public int remainRound;

		/// <summary>
		/// Rounds granted beyond conf.buffTime. While this is positive, getRound shows remainRound
		/// uncapped. The three-argument reduceRound counts it down alongside remainRound.
		/// </summary>
		public int extraRound;

		public int level;

		public int attackNum;

		public int attackedNum;

		public int leftCountNum;

		public AbstractBattleUnit startHuman;

		public AbstractBattleUnit targetHuman;

		public AbstractBattleUnit selectTarget;

		public List<AbstractBattleUnit> oldTargetlist;

		public ConfSkill randomSkill;

		private bool triggerSkillImmediately;

		/// <summary>
		/// True when the caster is a monster; set once in the full constructor.
		/// </summary>
		public bool isEnemy { get; private set; }

		private bool clearImmediately;

		private bool isProtectFromClear;

		public int buffGroupOrderExtra;

		public Dictionary<int, BattleBuff> debuffRecordDic = new Dictionary<int, BattleBuff>();

		private int addNumber;

		/// <summary>
		/// -1 means AddNumber has no cap. The full constructor copies data1 here when buffAdd is 8.
		/// </summary>
		public int addNumberLimit = -1;

		public int addValue;

		public int startWave;

		/// <summary>
		/// Rounds this buff has been ticked. Both reduceRound overloads add one, and the trigger
		/// and resist periods are taken modulo this value.
		/// </summary>
		public int runRound;

		public int skillId;

		/// <summary>
		/// Period in rounds used by isExpiredResist and getResistSkillRound; 0 disables the
		/// periodic check.
		/// </summary>
		public int maxResistSkillRound;

		public int buffResistSkill;

		public int matchItemCount;

		public int dodgeCount;

		public bool dodgeTriggeredCurRound;

		private int reflectNum;

		/// <summary>
		/// -1 means no round has been recorded, which canTakeEffectThisRound treats as allowed.
		/// </summary>
		public int passedRound = -1;

		/// <summary>
		/// Per-target counterpart of passedRound, keyed by unit reference.
		/// </summary>
		private Dictionary<AbstractBattleUnit, int> passedRoundDic = new Dictionary<AbstractBattleUnit, int>();

		public BattleSkillDoEffectAnimParam skillEffect;

		public BattleSkillDoEffectAnimParam TriggerSkillAnimParam;

		public BattleSkillDoEffectAnimParam TriggerVanishOrAtkSkillAnimParam;

		public Impact279AnimParam Impact279AnimParam;

		public ConvertData convertedData;

		public bool TriggerSkillImmediately
		{
				get
				{
					return this.triggerSkillImmediately;
				}
			set
			{
					this.triggerSkillImmediately = value;
				}
		}

		public bool ClearImmediately
		{
				get
				{
					return this.clearImmediately;
				}
			set
			{
					this.clearImmediately = value;
					// Only true zeroes remainRound, so isExpired fires on the next check. Setting
					// false does not restore any rounds.
					if (value)
					{
					this.remainRound = 0;
				}
				}
		}

		public bool IsProtectFromClear
		{
				get
				{
					return this.isProtectFromClear;
				}
			set
			{
					this.isProtectFromClear = value;
				}
		}

		public int AddNumber
		{
				get
				{
					return this.addNumber;
				}
				set
				{
					this.addNumber = value;
					// Clamps the stack count to addNumberLimit unless the limit is -1. For
					// example, with a limit of 5, assigning 7 stores 5.
					if (this.addNumberLimit != -1 && value > this.addNumberLimit)
					{
					this.addNumber = this.addNumberLimit;
				}
				}
		}

		public bool IsTransferByImpact481 { get; set; }

		public BattleBuff(ConfImpact confImpact, int level) : this(confImpact, level, null, null, 0, null, null)
		{
			// The full constructor assigns UnitId only when confImpact is non-null, so this line
			// gives the buff an id even when the config is null.
			this.UnitId = IDGenerator.GenerateID();
		}

		public BattleBuff(ConfImpact confImpact, int level, AbstractBattleUnit startHuman, AbstractBattleUnit targetHuman) : this(confImpact, level, startHuman, targetHuman, 0, null, null)
		{
			this.UnitId = IDGenerator.GenerateID();
		}

        public BattleBuff(ConfImpact confImpact, int level, AbstractBattleUnit startHuman, AbstractBattleUnit targetHuman, int skillId, AbstractBattleUnit select, List<AbstractBattleUnit> oldSelectList)
        {
            // A null config is logged and every other field keeps its default, leaving conf null
            // for all later members that read it.
            if (confImpact == null)
            {
                HotLog.Error("生成buff时,impact不能是空的", Array.Empty<object>());
            }
            else
            {
                this.UnitId = IDGenerator.GenerateID();
                this.conf = confImpact;
                this.level = level;
                this.remainRound = this.conf.buffTime;
                this.startHuman = startHuman;
                this.targetHuman = targetHuman;
                this.isEnemy = false;
                if (startHuman != null && startHuman.isMonster())
                {
                    this.isEnemy = true;
                }
                // The cap has to be set before AddNumber = 1 below so that the setter clamps
                // against it.
                if (confImpact.buffAdd == 8)
                {
                    this.addNumberLimit = confImpact.data1;
                }
                this.AddNumber = 1;
                // initAddValue reads targetHuman and level, so it must run after both are
                // assigned.
                this.initAddValue();
                this.startWave = 0;
                this.runRound = 0;
                this.skillId = skillId;
                // A buffPer of 0 or 1 leaves maxResistSkillRound at 0 unless initBuffSkillData
                // sets it later.
                if (this.conf.buffPer > 1)
                {
                    this.maxResistSkillRound = this.conf.buffPer;
                }
                this.selectTarget = select;
                this.oldTargetlist = oldSelectList;
            }
        }

		public void initBuffSkillData(int skillId, int maxRound)
		{
				this.buffResistSkill = skillId;
				this.maxResistSkillRound = maxRound;
		}

		/// <summary>
		/// The three listed impact types run directly on targetHuman, with that unit as both source
		/// and target. The returned impact parameter is the result, and skillEffect stays null. Any
		/// other type casts the skill buffResistSkill from startHuman and fills skillEffect
		/// instead, returning null. If startHuman is null, both outputs stay null.
		/// </summary>
		public BaseBattleImpactAnimParam runSkillRoundSkill(out BattleSkillDoEffectAnimParam skillEffect)
		{
			object result = null;
			skillEffect = null;
			if (152 == this.conf.type)
			{
				result = Impact49.getInstance().Execute(targetHuman,conf,level,targetHuman,false,targetHuman.getModel());
			}
			else if ((int)ImpactType.SUMMON_MINION_FOUR == this.conf.type)
			{
				result = Impact148.getInstance().Execute(targetHuman,conf,level,targetHuman,false,targetHuman.getModel());
			}
			else if ((int)ImpactType.Impact_214_Minion_Recover == this.conf.type)
			{
				result = Impact214_Minion_Recover.getInstance().Execute(targetHuman,conf,level,targetHuman,false,targetHuman.getModel());
			}
			else if (startHuman != null)
			{
				BattleSkill battleSkill = new BattleSkill(startHuman.getModel(), ConfSkill.Get(this.buffResistSkill), startHuman, 1, false, 0, 0);
				if (this.startHuman.isMonster())
				{
					battleSkill.SetTarget<BattleHero, BattleMonster>(this.startHuman, this.startHuman.getModel().getAllHeros(), this.startHuman.getModel().getEnemies(), this.startHuman.isMonster());
				}
				else
				{
					battleSkill.SetTarget<BattleMonster, BattleHero>(this.startHuman, this.startHuman.getModel().getEnemies(), this.startHuman.getModel().getAllHeros(), this.startHuman.isMonster());
				}
				battleSkill.DoEffect(null);
				skillEffect = battleSkill.doEffectParam;
			}
			return result as BaseBattleImpactAnimParam;
		}

		public bool isExpiredResist()
		{
			// With maxResistSkillRound 3, runRound 6 gives true and runRound 4 gives false. A
			// runRound of 0 never counts. The Impact271 clause dereferences startHuman, so that
			// type needs a caster.
			return (this.maxResistSkillRound > 0 && this.runRound > 0 && this.runRound % this.maxResistSkillRound == 0) || (this.conf.type == (int)ImpactType.Impact271_ResistTriggerByBuff && Impact271_ResistTriggerByBuff.getInstance().IsExpired(startHuman.getModel(), startHuman, conf));
		}

		public int getResistSkillRound()
		{
			// Rounds until the next resist boundary. For example, max 3 and runRound 4 gives 3 - 1
			// = 2. maxResistSkillRound must be non-zero, because the modulo would throw on 0.
			return this.maxResistSkillRound - this.runRound % this.maxResistSkillRound;
		}

		private void initAddValue()
		{
			if (this.conf.type == (int)ImpactType.TALENTS_Wound_70 && targetHuman != null)
			{
				// The wound value is -num plus rate percent of the holder's last damage taken. For
				// example, num 10, rate 50 and last damage 200 gives -10 + 100 = 90. level must be
				// at least 1 for the index.
				int woundValue = -this.conf.num[this.getLevel() - 1];
				if (this.conf.rate[this.getLevel() - 1] > 0)
				{
					woundValue += (int)((float)this.conf.rate[this.getLevel() - 1] * targetHuman.getLastHurtDamge() / 100f);
				}
				this.addValue += woundValue;
			}
		}

		public int getType()
		{
			return this.conf.type;
		}

		public int getBuffGroup()
		{
			return this.conf.buffGroup;
		}

		public void setStartWave(int wave)
		{
				this.startWave = wave;
		}

		public int getStartWave()
		{
			return this.startWave;
		}

		public void reduceRound(BattleLogicModel model, bool isMonster, bool isChkRound)
		{
			// extraRound is counted down only while positive, but remainRound always drops and may
			// go below zero.
			if (this.extraRound > 0)
			{
				this.extraRound--;
			}
			this.remainRound--;
			this.runRound++;
			if (isChkRound)
			{
				// Records on the model the longest-running debuff per side. Either buffType field
				// equal to 2 counts as a debuff.
				if (this.conf.buffType == 2 || this.conf.buffType2 == 2)
				{
					if (isMonster)
					{
						if (this.runRound > model.monsterDebuffLastRoundMax)
						{
							model.monsterDebuffLastRoundMax = this.runRound;
						}
					}
					else if (this.runRound > model.heroDebuffLastRoundMax)
					{
						model.heroDebuffLastRoundMax = this.runRound;
					}
				}
				this.RecordMaxDotTriggerCount(model, isMonster, false);
			}
			// Progress for the reduce-enemy-attack task in battle type 1. Each tick of an ATK_BUFF
			// on a monster counts that enemy when the buff value reaches Needattack within
			// Needrounds. Success is set once Finishenemys reaches Needenemys. The updated Param
			// is stored back under the same key.
			if (model.getBattleType() == 1 && this.conf.type == (int)ImpactType.ATK_BUFF && targetHuman != null && targetHuman.isMonster() && startHuman != null && model.task_ReduceEnemyAttact.ContainsKey(startHuman.heroId))
			{
				ReduceEnemyAttact.Param value = model.task_ReduceEnemyAttact[startHuman.heroId];
				if (!value.IsSuccess)
				{
					if (this.GetBuffData() >= value.Needattack && this.runRound <= value.Needrounds)
					{
						value.Finishenemys++;
					}
					if (value.Finishenemys >= value.Needenemys)
					{
						value.IsSuccess = true;
					}
					model.task_ReduceEnemyAttact[startHuman.heroId] = value;
				}
			}
		}

		public void RecordMaxDotTriggerCount(BattleLogicModel model, bool isMonster, bool isExtra = false)
		{
			// Only monster-side dot buffs in battle type 1 are recorded. isExtra first adds one to
			// the holder's TriggerDotCount.
			if (isMonster && model.getBattleType() == 1 && GameConstants.DotBuffType.Contains(getType()))
			{
				int dotTriggerCount = 0;
				int triggerDotCount = 0;
				if (isExtra && targetHuman != null)
				{
					targetHuman.TriggerDotCount++;
				}
				if (targetHuman != null)
				{
					triggerDotCount = targetHuman.TriggerDotCount;
				}
				// For example, runRound 3 plus a holder TriggerDotCount of 2 gives 5. The model
				// keeps the largest such value seen.
				dotTriggerCount = this.runRound + triggerDotCount;
				if (dotTriggerCount > model.maxDotTriggerCount)
				{
					model.maxDotTriggerCount = dotTriggerCount;
				}
			}
		}

		public int GetBuffData()
		{
			// num is used when its first entry is non-zero, otherwise rate is used. Hits add data1
			// each, and the result is made positive and multiplied by stacks. For example, num
			// -20, two hits, data1 5 and 3 stacks gives |-20 + 10| * 3 = 30.
			if (this.conf.num[0] != 0)
			{
				int addNumber = this.AddNumber;
				return Math.Abs(this.conf.num[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1) * addNumber;
			}
			return Math.Abs(this.conf.rate[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1) * this.AddNumber;
		}

		public void TriggerSkill(BattleLogicModel model, AbstractBattleUnit godFather)
		{
			this.skillEffect = null;
			bool isTriggerSkill = false;
			// No configured skill id, or a negative interval, means this buff never triggers a
			// skill.
			if (this.getConf().buffPerSkillID <= 0)
			{
				return;
			}
			int triggerInterval = this.getConf().buffPerSkill;
			if (triggerInterval < 0)
			{
				return;
			}
			if (triggerInterval == 0)
			{
				HotLog.Error("buff:{0}的触发技能{1}存在时,触发间隔不能为0", new object[]
				{
					this.getConf().sn,
					this.getConf().buffPerSkillID
				});
				// A zero interval is logged and treated as 1, so the skill fires every round
				// instead of dividing by zero.
				triggerInterval = 1;
			}
			// With an interval of 2, the skill fires at runRound 2, 4, ... TriggerSkillImmediately
			// overrides the period once.
			if (this.runRound % triggerInterval != 0 && !this.TriggerSkillImmediately)
			{
				return;
			}
			// Stops only when no hero is alive and the battle is over.
			if (!model.isHaveAliveHero() && model.isBattleEnd())
			{
				return;
			}
			HotLog.Info("#buff# buff触发技能{0}", new object[]
			{
				this.getConf().buffPerSkillID
			});
			ConfSkill confSkill = ConfSkill.Get(this.getConf().buffPerSkillID);
			if (confSkill != null)
			{
				// For a buff transfer, the damage type argument is this buff's type only while it
				// has taken no hits, otherwise 0. The side order passed to SetTarget is reversed
				// relative to the default branch below.
				if (this.getType() == (int)ImpactType.BUFF_TRANSFER)
				{
					int type = (this.attackedNum <= 0) ? this.getType() : 0;
					BattleSkill battleSkill = new BattleSkill(model, confSkill, godFather, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), type);
					if (godFather.isMonster())
					{
						battleSkill.SetTarget<BattleMonster, BattleHero>(this.startHuman, model.getEnemies(), model.getAllHeros(), godFather.isMonster());
					}
					else
					{
						battleSkill.SetTarget<BattleHero, BattleMonster>(this.startHuman, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
					}
					battleSkill.DoEffect(godFather);
					isTriggerSkill = true;
					this.skillEffect = battleSkill.doEffectParam;
                    object param = Impact447_ProphecyTriggerAddPower.getInstance().Execute(model);
					if (param != null)
					{
						this.skillEffect.sameShowParam.Add(param);
					}
				}
				else if (this.getType() == (int)ImpactType.Impact274_DAMAGE_MODIFYAndDeadTriggerSkill)
				{
					// data1 0 casts from the holder. Otherwise the skill is cast from the caster
					// at the holder, and only when the caster is alive and on the opposite side.
					if (this.conf.data1 == 0)
					{
						BattleSkill battleSkill2 = new BattleSkill(model, confSkill, godFather, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), 0);
						if (godFather.isMonster())
						{
							battleSkill2.SetTarget<BattleHero, BattleMonster>(godFather, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
						}
						else
						{
							battleSkill2.SetTarget<BattleMonster, BattleHero>(godFather, model.getEnemies(), model.getAllHeros(), godFather.isMonster());
						}
						battleSkill2.DoEffect(null);
						isTriggerSkill = true;
						this.skillEffect = battleSkill2.doEffectParam;
					}
					else
					{
						if (this.startHuman.Hp <= 0 || this.startHuman.isMonster() == godFather.isMonster())
						{
							this.skillEffect = null;
							return;
						}
						BattleSkill battleSkill3 = new BattleSkill(model, confSkill, this.startHuman, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), 0);
						if (this.startHuman.isMonster())
						{
							battleSkill3.SetTarget<BattleHero, BattleMonster>(this.startHuman, model.getAllHeros(), model.getEnemies(), this.startHuman.isMonster());
						}
						else
						{
							battleSkill3.SetTarget<BattleMonster, BattleHero>(this.startHuman, model.getEnemies(), model.getAllHeros(), this.startHuman.isMonster());
						}
						battleSkill3.DoEffect(godFather);
						isTriggerSkill = true;
						this.skillEffect = battleSkill3.doEffectParam;
					}
				}
				else
				{
					BattleSkill battleSkill4 = new BattleSkill(model, confSkill, godFather, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), 0);
					if (godFather.isMonster())
					{
						battleSkill4.SetTarget<BattleHero, BattleMonster>(godFather, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
					}
					else
					{
						battleSkill4.SetTarget<BattleMonster, BattleHero>(godFather, model.getEnemies(), model.getAllHeros(), godFather.isMonster());
					}
					// Praytype 1 aims at the stored selectTarget if it is on the other side from
					// the holder. Dead units are pruned from the stored targets first.
					if (this.getConf().Praytype == 1)
					{
						if (this.selectTarget != null && this.selectTarget.isMonster() != godFather.isMonster())
						{
							this.ChkSkillTarget();
							battleSkill4.oldSelectTargetList = this.oldTargetlist;
							battleSkill4.DoEffect(this.selectTarget);
						}
						else
						{
							battleSkill4.DoEffect(null);
						}
					}
					else
					{
						battleSkill4.DoEffect(null);
					}
					isTriggerSkill = true;
					this.skillEffect = battleSkill4.doEffectParam;
				}
			}
			else
			{
				HotLog.Error("buff触发的技能id:{0},在技能表skill里找不到", new object[]
				{
					this.getConf().buffPerSkillID
				});
			}
			if (isTriggerSkill)
			{
                // After any successful cast, the Impact546 result is appended to the shown effect
                // parameters.
                object param = Impact546_AddPowerWhenTriggleBuffSkill.getInstance().Execute(godFather, model, this);
				if (param != null && this.skillEffect != null)
				{
					this.skillEffect.sameShowParam.Add(param);
				}
				isTriggerSkill = false;
			}
			// Returns above this point leave TriggerSkillImmediately as it was.
			this.TriggerSkillImmediately = false;
		}

		public void AfterSkillApply(BattleLogicModel model, AbstractBattleUnit godFather)
		{
			this.TriggerSkillAnimParam = null;
			if (!model.isHaveAliveHero() && model.isBattleEnd())
			{
				return;
			}
			ConfImpact confImpact = this.getConf();
			// Only Impact283 buffs with a configured skill fire here.
			if (confImpact.buffPerSkillID <= 0 || confImpact.type != (int)ImpactType.Impact283_OnSkillTrigger)
			{
				return;
			}
			bool triggered = true;
			// data1 between 1 and 99 rolls through the battle random source; any other value fires
			// without a roll.
			if (confImpact.data1 > 0 && confImpact.data1 < 100)
			{
				triggered = BattleLogicUtils.isSuccess(model, confImpact.data1, model.rand, BattleRandomType.ImpactRandomSuccess, new object[]
				{
					confImpact.sn
				});
			}
			if (!triggered)
			{
				return;
			}
			ConfSkill confSkill = ConfSkill.Get(confImpact.buffPerSkillID);
			if (confSkill != null)
			{
				BattleSkill battleSkill = new BattleSkill(model, confSkill, godFather, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), 0);
				if (godFather.isMonster())
				{
					battleSkill.SetTarget<BattleHero, BattleMonster>(godFather, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
				}
				else
				{
					battleSkill.SetTarget<BattleMonster, BattleHero>(godFather, model.getEnemies(), model.getAllHeros(), godFather.isMonster());
				}
				battleSkill.DoEffect(null);
				this.TriggerSkillAnimParam = battleSkill.doEffectParam;
			}
		}

		public void TriggerVanishOrAtkSkill(BattleLogicModel model, AbstractBattleUnit godFather)
		{
			this.TriggerVanishOrAtkSkillAnimParam = null;
			this.Impact279AnimParam = null;
			if (!model.isHaveAliveHero() && model.isBattleEnd())
			{
				return;
			}
			ConfImpact confImpact = this.getConf();
			// data3 must be positive for either side, even though the monster side casts data4.
			if (confImpact.data3 <= 0 || confImpact.type != (int)ImpactType.Impact284_VanishOrAtkBuffAdd)
			{
				return;
			}
			int dreamCellCount = 0;
			int triggerSkillId = 0;
			// Monster holders use data2 as the hit threshold and cast skill data4; hero holders
			// use data1 and data3. The threshold must be non-zero. For example, 7 hits with a
			// threshold of 3 gives 2 dream cells, and 1 hit carries over.
			if (godFather.isMonster())
			{
				if (this.attackedNum < confImpact.data2)
				{
					return;
				}
				dreamCellCount = this.attackedNum / confImpact.data2;
				this.attackedNum %= confImpact.data2;
				triggerSkillId = confImpact.data4;
			}
			else
			{
				if (this.attackedNum < confImpact.data1)
				{
					return;
				}
				dreamCellCount = this.attackedNum / confImpact.data1;
				this.attackedNum %= confImpact.data1;
				triggerSkillId = confImpact.data3;
			}
			godFather.CreateDreamCellCount = dreamCellCount;
			ConfSkill confSkill = ConfSkill.Get(triggerSkillId);
			if (confSkill == null)
			{
				return;
			}
			if (godFather.isMonster())
			{
				BattleSkill battleSkill2 = new BattleSkill(model, confSkill, godFather, this.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(this), 0);
				battleSkill2.SetTarget<BattleHero, BattleMonster>(godFather, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
				battleSkill2.DoEffect(null);
				this.TriggerVanishOrAtkSkillAnimParam = battleSkill2.doEffectParam;
				return;
			}
			ConfImpact confImpact2 = null;
			// Hero holders do not cast the skill. They run Impact279 with the skill's first friend
			// impact when impactType is 1, or its first enemy impact otherwise.
			if(confImpact.impactType ==1)
			{
				confImpact2 = ConfImpact.Get(confSkill.impactFriend[0]);
			}
			else
			{
				confImpact2 = ConfImpact.Get(confSkill.impactEnemy[0]);
			}
			if (confImpact2 != null)
			{
				object obj = Impact279_CreateDreamCell.getInstance().Execute(model, godFather, confImpact2);
				Impact279AnimParam impact279AnimParam = obj as Impact279AnimParam;
				if (impact279AnimParam != null)
				{
					this.Impact279AnimParam = impact279AnimParam;
				}
			}
			else
			{
				HotLog.Error("confImpact279在skill表里找不到，skill Sn:{0},Impact284的impactType:{1}", new object[]
				{
					triggerSkillId,
					confImpact.impactType
				});
			}
		}

		public bool isExpired()
		{
			return this.remainRound <= 0;
		}

		public int getRound()
		{
			// Value shown for the buff's duration. With buffTime 3 and remainRound 5, this gives 3
			// when extraRound is 0 and 5 when extraRound is positive.
			if (this.remainRound > this.conf.buffTime)
			{
				if (this.extraRound > 0)
				{
					return this.remainRound;
				}
				return this.conf.buffTime;
			}
			else
			{
				return this.remainRound;
			}
		}

		public void setRound(int value)
		{
				this.remainRound = value;
		}

		public void SetRoundByExtra(int value)
		{
			// Sets only extraRound, never remainRound. With buffTime 3, a value of 5 stores 2,
			// while a value of 2 stores 2.
			if (value > this.conf.buffTime)
			{
				this.extraRound = value - this.conf.buffTime;
			}
			else
			{
				this.extraRound = value;
			}
		}

		public void AddRound(int value)
		{
				this.remainRound += value;
		}

		public void reduceRound(BattleLogicModel model, int num = 1)
		{
			// runRound rises by one however many rounds are removed. This overload leaves
			// extraRound and the model's statistics untouched and re-arms the per-round dodge
			// flag.
			this.remainRound -= num;
			this.runRound++;
			this.dodgeTriggeredCurRound = false;
		}

		public int ReflectNum
		{
				get
				{
					return this.reflectNum;
				}
			set
			{
					this.reflectNum = value;
				}
		}

		public ConfImpact getConf()
		{
			return this.conf;
		}

		public int getLevel()
		{
			return this.level;
		}

		public int getStartAtk()
		{
			if (this.startHuman != null)
			{
				return this.startHuman.Atk;
			}
			return 0;
		}

		public int getSkillId()
		{
			return this.skillId;
		}

		public void addAttackedNum()
		{
			// Each buffAdd group has its own counting rule. One group counts hits up to data2.
			// buffAdd 9 does the same only when data6 is 1. Types 13–15 count without a cap, and
			// 16 caps at data2. Other types ignore hits.
			if (this.conf.buffAdd == 2 || this.conf.buffAdd == 5 || this.conf.buffAdd == 7 || this.conf.buffAdd == 10 || this.conf.buffAdd == 11 || this.conf.buffAdd == 12)
			{
				if (this.attackedNum < this.conf.data2)
				{
					this.attackedNum++;
					return;
				}
			}
			else if (this.conf.buffAdd == 9 && this.conf.data6 == 1)
			{
				if (this.attackedNum < this.conf.data2)
				{
					this.attackedNum++;
					return;
				}
			}
			else if (this.conf.buffAdd == 13 || this.conf.buffAdd == 14 || this.conf.buffAdd == 15)
			{
				this.attackedNum++;
			}
			else if (this.conf.buffAdd == 16 && this.attackedNum < this.conf.data2)
			{
				this.attackedNum++;
			}
		}

		public int getAttackedNum()
		{
			return this.attackedNum;
		}

		public int getLeftCountNum()
		{
			return this.leftCountNum;
		}

		public void addAttackNum()
		{
			// Outgoing attacks are counted only for buffAdd 1.
			if (this.conf.buffAdd == 1)
			{
				this.attackNum++;
			}
		}

		public int getAttackNum()
		{
			return this.attackNum;
		}

		public AbstractBattleUnit getStartHuman()
		{
			return this.startHuman;
		}

		public AbstractBattleUnit getTargetHuman()
		{
			return this.targetHuman;
		}

		public void setTargetHuman(AbstractBattleUnit target)
		{
				this.targetHuman = target;
		}

		public void resetRound()
		{
			// An Impact507 buff with one count left keeps its current rounds.
			if (this.getType() == (int)ImpactType.Impact507_MartyrBuff && this.leftCountNum == 1)
			{
				return;
			}
			this.remainRound = this.conf.buffTime;
		}

		public bool TryToResetRound(ResetBuffRoundConditionType type)
		{
			bool result = false;
			// An empty condition list means the buff never resets. Otherwise it resets when any
			// listed condition equals type.
			if (this.conf.buffTimeResetCondition.Length == 0)
			{
				return result;
			}
			bool matchesCondition = false;
			for (int i = 0; i < this.conf.buffTimeResetCondition.Length; i++)
			{
				if (this.conf.buffTimeResetCondition[i] == (int)type)
				{
					matchesCondition = true;
					break;
				}
			}
			if (matchesCondition)
			{
				result = true;
				this.resetRound();
			}
			return result;
		}

		public int getBuffsNum()
		{
			int buffCount = 0;
			// Counts the holder's visible, grouped buffs whose impactType is 1, including this
			// buff if it matches. Only the BUFFS_ADD_ATK type counts, and it needs targetHuman
			// set.
			if (this.getType() == (int)ImpactType.BUFFS_ADD_ATK)
			{
				List<BattleBuff> buffs = this.targetHuman.getBuffs();
				for (int i = 0; i < buffs.Count; i++)
				{
					BattleBuff battleBuff = buffs[i];
					if (battleBuff.getConf().impactType == 1 && battleBuff.getConf().hide != 1 && battleBuff.getConf().buffGroup != 0)
					{
						buffCount++;
					}
				}
			}
			return buffCount;
		}

		public bool isDebuff()
		{
			// A debuff must be flagged as type 2 in either field, belong to a group greater than
			// 0, and have hide equal to 0.
			return (this.conf.buffType == 2 || this.conf.buffType2 == 2) && this.conf.buffGroup > 0 && this.conf.hide == 0;
		}

		public bool isDot()
		{
			return GameConstants.DotBuffType.Contains(getConf().type);
		}

		public int getDodgeCount()
		{
			return this.dodgeCount;
		}

		public void setDodgeCount(int dodgeCount)
		{
				this.dodgeCount = dodgeCount;
		}

		public int getPassedRound()
		{
			return this.passedRound;
		}

		public void setPassedRound(int passedRound)
		{
				this.passedRound = passedRound;
		}

		public bool canTakeEffectThisRound(BattleLogicModel model)
		{
			// Returns false only when the recorded round equals the model's current roundTimes.
			return this.passedRound == -1 || this.passedRound != model.roundTimes;
		}

		public void setPassedRoundByTarget(AbstractBattleUnit target, int passedRound)
		{
			// A null target is ignored. Repeated calls overwrite the stored round.
			if (target == null)
			{
				return;
			}
			if (!this.passedRoundDic.ContainsKey(target))
			{
				this.passedRoundDic.Add(target, passedRound);
			}
			else
			{
				this.passedRoundDic[target] = passedRound;
			}
		}

		public bool canTakeEffectThisRoundByTarget(BattleLogicModel model, AbstractBattleUnit target)
		{
			// An unrecorded target is allowed. target must not be null, because Dictionary lookup
			// throws on a null key.
			return !this.passedRoundDic.ContainsKey(target) || (this.passedRoundDic.ContainsKey(target) && this.passedRoundDic[target] != model.roundTimes);
		}

		public bool isRecordPassedRoundByTarget(AbstractBattleUnit target)
		{
			return this.passedRoundDic.ContainsKey(target);
		}

		public int getPassedRoundByTargetDicCount()
		{
			return this.passedRoundDic.Count;
		}

		public int GetRateByLevel()
		{
			if (this.conf == null)
			{
				return 0;
			}
			// The level is clamped into the array, unlike GetBuffData. Level 0 reads rate[0], and
			// level 7 with 5 entries reads rate[4].
			if (this.level < 1)
			{
				return this.conf.rate[0];
			}
			if (this.level > this.conf.rate.Length)
			{
				return this.conf.rate[this.conf.rate.Length - 1];
			}
			return this.conf.rate[this.level - 1];
		}

		public int GetNumByLevel()
		{
			if (this.conf == null)
			{
				return 0;
			}
			if (this.level < 1)
			{
				return this.conf.num[0];
			}
			if (this.level > this.conf.num.Length)
			{
				return this.conf.num[this.conf.num.Length - 1];
			}
			return this.conf.num[this.level - 1];
		}

		public void ChkSkillTarget()
		{
			// Drops the selected target once it is logically dead.
			if (this.selectTarget != null && this.selectTarget.isLogicDead())
			{
				this.selectTarget = null;
			}
			if (this.oldTargetlist != null)
			{
				// Dead units are collected first and removed in a second pass. The list is the one
				// passed to the constructor, so removals also affect other holders of it, and an
				// emptied list becomes null.
				List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
				for (int i = 0; i < this.oldTargetlist.Count; i++)
				{
					AbstractBattleUnit abstractBattleUnit = this.oldTargetlist[i];
					if (abstractBattleUnit.isLogicDead())
					{
						list.Add(abstractBattleUnit);
					}
				}
				for (int i = 0; i < list.Count; i++)
				{
					AbstractBattleUnit item = list[i];
					this.oldTargetlist.Remove(item);
				}
				if (this.oldTargetlist.Count == 0)
				{
					this.oldTargetlist = null;
				}
			}
		}

		public void SetBuffIsProtectFromClear()
		{
			// This method is idempotent: buffGroupOrderExtra rises only on the first call.
			if (this.IsProtectFromClear)
			{
				return;
			}
			this.IsProtectFromClear = true;
			this.buffGroupOrderExtra++;
		}

		/// <summary>
		/// Carries a recovery amount in convertedData.
		/// </summary>
		public class ConvertData
		{
			public int recoverValue;

			public ConvertData()
			{
			}

			public ConvertData(int recoverValue)
			{
				this.recoverValue = recoverValue;
			}
		}
	}
}
