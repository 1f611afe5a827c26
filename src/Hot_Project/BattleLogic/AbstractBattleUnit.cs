/*
 * Abstract base for the units that fight in a battle: it holds their stats, status flags,
 * configuration references and the animation parameter slots that battle actions fill for display.
 * Power is kept either as one pool or as three stacked pools (power, power2, power3), chosen by
 * manaStack. AddPower first runs the mana-stealing and strong-absorb impacts, then hands the
 * adjusted amount to addPowerNoMovie, which fills the pools in order; reducePower drains them in
 * reverse. Buff queries look buffs up by impact type and count a charm or duel only while its
 * source unit is alive. OnActiveSkills runs every buff's after-skill hook, then applies a trigger
 * debuff that may make opponents cast a skill.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	//战斗的2种实体类的抽象类
	public abstract partial class AbstractBattleUnit
	{
		//战斗单机中的唯一ID
		public int id;
		//护盾
		protected int shieldHp;
		//生命
		private int hp;
		//当前生命上限
		protected int maxHp;
		//原始生命上限
		protected int curMaxHp;
		//攻击
		protected int atk;
		//初始攻击力
		protected int atkInitValue;
		//防御
		protected int def;
		//能量
		protected int power;
		//能量上限
		protected int maxPower;
		//2叠能量
		public int power2;
		//3叠能量
		public int power3;
		//能量等级
		public int powerLevel;
		//暴击等级
		protected int critAdd;
		//治疗增加等级
		protected int reviceAdd;
		//被治疗增加等级
		protected int powerAdd;
		//远程
		protected int rangerDamage;
		//技能等级突破
		public int skillLvl4Break;
		//是否忽略回合类技能BUFF抵抗
		public int isbuffsResistRoundSkill;
		//是否沉默 
		protected bool silence;
		protected bool sleep;
		//晕
		protected bool dizziness;
		//眩晕
		protected bool draftness;
		//嘲讽
		protected bool lure;
		//免疫攻击之前的buff里面的一个shield;
		protected bool isCloneCommonAtk;
		//是否么记录角色的zhi
		protected bool isRecordDebuff;

		protected ConfTroops confTroops;

		protected ConfBuffUp confBuffUp;

		protected ConfTroopsEvolve confTroopsEvolve;
		//暴击动画参数
		public AnimParam4Crit AnimParam4Crit;
		
		public AnimParam4HurtEffect troopTalnetSkill4Anim;
		//伤害记录参数
		public AnimParam4SameTimeShow DamageRecordAnimParam;
		/// <summary>
		/// Shared battle state used for boss power tracking, opponent and hero lists, and the
		/// detail log that power changes write to when pushLog is set.
		/// </summary>
		protected BattleLogicModel model;

		//小怪 支援的boss
		public bool minion;
		//是否是召唤出来的奇遇
		public bool observer;
		//天赋类型的被动技能ID
		public int talentsSkillId;
		//天赋技能等级
		public int talentsSkillLv;
		//配表星级
		public int confStar;
		//主动技能
		public int skillId;
		//普通技能
		public int commonSkillId;
		//战魂主动技能
		protected int troopSkillId;
		//战魂被动技能
		protected int troopTalentSkillId;
		//主动技能类型
		protected int activeSkillType;
		//主动技能ID
		protected int activeSkillId;
		//是否死亡
		private bool dead;
		//逻辑死亡
		protected bool dead_logic;
		//是否被攻击
		public bool isAttcked;
		//2017/08/15新增,自己被攻击次数,已经攻击时造成的伤害.计算怒气
		public int Impact485AttackedNum;
		//远古遗物暴击增伤
		public bool IsTrigger490CriticalDamage;
		//是否是正常攻击释放
		protected bool m_isNormalAttcked;
		//命中
		public bool TalentSuccess;
		//是否是技能复活
		public bool isSkillRevive = false;
		//上次受击时收到的伤害
		private int lastHurtDamge;
		//回合反弹次数
		private int roundHitReflectNum;
		//装备S数据
		protected EquipmentSData equipmentSData = new EquipmentSData();
		//技能等级
		protected int skillLevel;

		//判断是否为虚影
		private int ghost;
		
		private bool isRoundTalent_75;

		private int skillUseCount = 0;

		//判断是否为仙剑
		protected int realMId;

		private int oldHp = -1;
		
		//触发主动技能
		private bool m_isTriggerActiveSkill2 = false;
		//触发主动技能消除标志
		private bool m_isTriggerActiveSkill2Clear = false;
		//触发鞅掌变身
		private bool m_isTriggerActiveSkill3 = false;
		//觉醒配置
		protected ConfHeroEvolve confHeroEvolve;

		private int specialSkillCastCount;
		private int specialSkillAttackedCount;
		private int currentBuffIncCount;
		private int createDreamCellCount;
		public bool IsAnyMinionDead;
		public int heroId;
		/// <summary>
		/// These four resist buffs are only stored and returned through the matching properties
		/// below.
		/// </summary>
		private BattleBuff superElementResist;
		private BattleBuff guardianEnergyResist;
		private BattleBuff manaDemonResist;
		private BattleBuff addDotResist;
		public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
		public TriggerSkillAnimParam TriggerSkillAnimParam;
		public BattleBuffEffectAnimParam buffEffectParam;
		protected bool hasRecordDead;
		public BattleUnitAddBuffAnimParam MBattleUnitAddBuffAnimParam;
		public Impact354AnimParam Impact354AnimParam;
		public BattleUnitAddResistBuffAnimParam MBattleUnitAddResistBuffAnimParam;
		public AnimParam4ShowSkillEffect IncBuffCountEffect;
		public ClearBuffEffectAnimParam clearBuffEffectAnimParam;
		public BattleMinionBuffEffectAnimParam minionBuffEffectParam;
		public BattleCountBuffEffectAnimParam CountBuffEffectParam;
		public BattleBuffEfffectCheckDeadAnimParam buffEffectCheckDeadParam;
		public BattleUnitCountBuffAnimParam countBuffParam;
		public BattleUnitCountBuffAnimParam countBufflaterParam;
		public BattleSkillDoEffectAnimParam skillEffect;
		public MinionHurtAnimParam MinionHurtAnimParam;
		public BattleUnitHurtAnimParam MBattleUnitHurtAnimParam;
		private List<BattleUnitHurtAnimParam> observeHurtAnimParam;
		public AnimParam4SameTimeShow RefreshMinionListAnimParam;
		public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;
		public AnimParam4SameTimeShow MEnemyMinionAbsorbCureAnimParam;
		public SpecialDemonMinionDeadAnimParam specialDemonMinionDeadAnimParam;
		public Impact213AnimParam MBattleUnitRecoverNoMovieAnimParam;
		public AnimParam4SameTimeShow MBattleUnitRecoverProAnimParam;
		public Impact320AnimParam Impact320AnimParam;
		public AnimParam4Hurt HumanAnimParam4Hurt;
		public TriggerSkillAnimParam TriggerSkill4VanishOrAtkAnimParam;
		public List<BaseBattleImpactAnimParam> ImpactAddBuffAnimParams;
		public BattleUnitAddMinionAnimParam AddMinionAnimParam;
		public bool isGhost;
		public bool IsGhost_Skill;
		public AnimParam4QueueShow MInitResistBuffAnimParam;
		public ClearLastMinionAnimParam MClearLastMinionAnimParam;
		private bool isGhostSkill;
		private bool isGhostSkillLogic;
		public BattleUnitDeadAnimParam MBattleUnitDeadAnimParam;

		/// <summary>
		/// 当怒气设置时
		/// </summary>
		public int Power
		{
			get { return power; }
			// Every write through this setter re-checks the boss power rule. Code that assigns the
			// power field directly, such as the demon minion reset in reducePower, skips the
			// check.
			set
			{
				power = value;
				// The check runs only for a monster that is neither a minion nor an observer. The
				// as-cast can still yield null, so monster is tested again in the condition below.
				if (isMonster() && !isMinion() && !isObserver())
				{
					var monster = this as BattleMonster;
					if (model.controlBossPowerParam.IsSuccess &&
					    model.getBattleType() == 1 && monster != null &&
					    monster.getConfMonster().boss != 0 &&
					    BattleLogicUtils.GetPropertyByType(this, BattleUnitPropertyType.PowerPercent) >
					    model.controlBossPowerParam.limitValue)
					{
						// Once a boss in battle type 1 goes above limitValue as a power
						// percentage, IsSuccess becomes false. Nothing in this setter sets it back
						// to true.
						model.controlBossPowerParam.IsSuccess = false;
					}
				}
			}
		}

		public bool enemy { get { return isEnemy(); } }
		
		/// <summary>
		/// 阵营类型
		/// </summary>
		public abstract BattleUnitClassType BattleUnitClassType { get; }

		public abstract bool isEnemy();

		public abstract int getRelation();

		public abstract void setPower(int power);

		public abstract int getLevel();

		public abstract int getConfId();

		public abstract List<AbstractBattleUnit> getNearTarget(bool onlyDead);

		public abstract void addPowerNoCheckBuff(int power);

		public abstract void BattleUnitDead(bool realDead = true);

		public abstract int getPosition();

		public abstract void setPosition(int index);

		public abstract bool isMonster();

		public abstract void addAttackRound(int num);

		public abstract void resetMaxPowerConf();

		//当前回合中本人被buff增益的次数
		public int CurrentBuffIncCount { get; set; }

		//当前回合中本人被buff减益的次数
		public int CurrentDebuffIncCount { get; set; }

		//战斗过程中发生开始结束类型的dot次数
		public int TriggerDotCount { get; set; }

		//战斗中主动清理buff的次数
		public int Impact16ClearBuff3Count { get; set; }
		
		//是否是正常攻击释放
		public bool IsNormalAttcked
		{
			get { return m_isNormalAttcked; }
			set { m_isNormalAttcked = value; }
		}
		
		/// <summary>
		/// 记录英雄的增加buff代表技能类型
		/// </summary>
		/// <param name="mineConfId"></param>
		/// <param name="recordValue"></param>
		public void RecordHeroCleanBuff(int mineConfId,int recordValue)
		{
			// Only ids already present as keys are added to. An unknown mineConfId is ignored, so
			// the dictionary must already hold an entry for any id that should be counted.
			if (heroCleanBuffDict.ContainsKey(mineConfId))
			{
				heroCleanBuffDict[mineConfId] += recordValue;
			}
		}
		
		public List<BattleBuff> getBuffsType1List()
		{
			// Returns the live list, not a copy, so changes a caller makes to it change this
			// unit's buffs.
			return buffsType1List;
		}
		
		/// <summary>
		/// 出战阶段获得宠物系别(后面通过程序校验该方法的调用时机).
		/// </summary>
		/// <returns></returns>
		public virtual int getFamily()
		{
			// Base default of 0; subclasses may override it.
			return 0;
		}

		public bool IsCharmed
		{
			get
			{
				// The charm counts only while its source unit exists and has Hp above 0. A charm
				// buff whose source has died is ignored, even though it stays on the unit.
				BattleBuff charmBuff = getBuffWithType((int)ImpactType.Impact272_Charm, 0);
				if (charmBuff != null && charmBuff.startHuman != null && charmBuff.startHuman.Hp > 0)
				{
					return true;
				}
				return false;
			}
		}

		public AbstractBattleUnit Charmer
		{
			get
			{
				// Uses the same conditions as IsCharmed and returns the living source, or null.
				BattleBuff charmBuff = getBuffWithType((int)ImpactType.Impact272_Charm, 0);
				if (charmBuff != null && charmBuff.startHuman != null && charmBuff.startHuman.Hp > 0)
				{
					return charmBuff.startHuman;
				}
				return null;
			}
		}

		public bool IsDuel
		{
			get
			{
				BattleBuff duelBuff = getBuffWithType((int)ImpactType.Impact289_Duel, 0); ;
				// A duel also needs its source to be on the other side. A duel buff from a unit
				// with the same isMonster value is ignored.
				if (duelBuff != null && duelBuff.startHuman != null && duelBuff.startHuman.Hp > 0 && duelBuff.startHuman.isMonster() != this.isMonster())
				{
					return true;
				}
				return false;
			}
		}

		public AbstractBattleUnit Duel
		{
			get
			{
				BattleBuff duelBuff = getBuffWithType((int)ImpactType.Impact289_Duel, 0);
				// Uses the same conditions as IsDuel, so a non-null result is always a living unit
				// from the other side.
				if (duelBuff != null && duelBuff.startHuman != null && duelBuff.startHuman.Hp > 0 && duelBuff.startHuman.isMonster() != this.isMonster())
				{
					return duelBuff.startHuman;
				}
				return null;
			}
		}
		
		/// <summary>
		/// 超元素抗性资源初始化和记录
		/// </summary>
		public BattleBuff SuperElementResist
		{
			set
			{
				this.superElementResist = value;
			}
			get
			{
				return this.superElementResist;
			}
		}
		
		/// <summary>
		/// 守护能量抗性资源初始化和记录
		/// </summary>
		public BattleBuff GuardianEnergyResist
		{
			set
			{
				this.guardianEnergyResist = value;
			}
			get
			{
				return this.guardianEnergyResist;
			}
		}
		
		/// <summary>
		/// 蓝魔多技能伤害暴击抗性资源初始化和记录
		/// </summary>
		public BattleBuff ManaDemonResist
		{
			set
			{
				this.manaDemonResist = value;
			}
			get
			{
				return this.manaDemonResist;
			}
		}
		
		/// <summary>
		/// 每回合结算抗性资源初始化和记录
		/// </summary>
		public BattleBuff AddDotResist
		{
			set
			{
				this.addDotResist = value;
			}
			get
			{
				return this.addDotResist;
			}
		}

		//得到所有的转化治疗伤害的debuff
		public BattleBuff getAllCureToDamageDebuff()
		{
			// Returns the first buff of this impact type found in the regular buffs (lookup
			// argument 0), or null.
			BattleBuff tBuffType1 = getBuffWithType((int)ImpactType.Impact292_AllCureToDamage, 0);
			if (tBuffType1 != null)
			{
				return tBuffType1;

			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 判断我方受到的治疗效果是否会转换为动量效果
		/// </summary>
		/// <returns></returns>
		public BattleBuff getTreatBacklashDebuff()
		{
			BattleBuff tBuffType1 = getBuffWithType((int)ImpactType.Impact352_TreatBacklashBuff, 0);
			if (tBuffType1 != null)
			{
				return tBuffType1;

			}
			else
			{
				return null;
			}
		}

		//判断我方受到的治疗效果是否会转换为伤害
		public bool getIsExistImpact350Buff()
		{
			// Looks in the resist buff list, not in the regular buffs.
			BattleBuff debuffType2 = GetResistBuffWithType((int)ImpactType.Impact350_MinionDeadReviveBuff);
			if (debuffType2 != null)
			{
				return true;
			}
			return false;
		}

		public float GetCurPerHp()
		{
			// The current Hp as a fraction of max Hp. For example, Hp 300 with max 1200 gives
			// 0.25.
			return Hp * 1.0f / getMaxHp();
		}

		/// <summary>
		/// 清理所有buff列表, 战斗结束时极端null
		/// </summary>
		public void ClearAll()
		{
			// The buff lists are emptied first. Then buffsScreenCatch, buffsResist and buffsHide
			// are set to null, while buffs and battleBuffsDic stay allocated but empty, so later
			// code must treat those three lists as absent.
			skillUseTime = 1;
			if (buffsScreenCatch != null)
			{
				buffsScreenCatch.Clear();
			}
			if (buffsResist != null)
			{
				buffsResist.Clear();
			}
			if (buffsHide != null)
			{
				buffsHide.Clear();
			}
			if (buffs != null)
			{
				buffs.Clear();
			}
			battleBuffsDic.Clear();
			if (heroCleanBuffDict != null)
			{
				heroCleanBuffDict.Clear();
			}
			buffsScreenCatch = null;
			buffsResist = null;
			buffsHide = null;
			//重置清零
			SpecialSkillCastCount = 0;
			SpecialSkillAttackedCount = 0;
			CurrentBuffIncCount = 0;
			CurrentDebuffIncCount = 0;
		}

		public string Name()
		{
			if (this == null)
			{
				return string.Empty;
			}
			// A hero takes its name from its own config. A monster prefers a linked hero config
			// and falls back to its monster config. Any other unit type returns its config id as
			// text.
			var hero = this as BattleHero;
			if (hero != null)
			{
				return hero.getConf().Name();
			}

			var monster = this as BattleMonster;
			if (monster != null)
			{
				if (monster.getConfHero() != null)
				{
					return monster.getConfHero().Name();
				}
				else
				{
					return monster.getConfMonster().Name();
				}
			}

			return string.Format("{0}", getConfId());
		}

		public int RoundHitReflectNum
		{
			get { return roundHitReflectNum; }
			set { roundHitReflectNum = value; }
		}
		public void addAttackList(AbstractBattleUnit h)
		{
			// Duplicates are skipped, so each unit appears at most once in curAttackList.
			if (curAttackList.Contains(h))
			{
				return;
			}
			curAttackList.Add(h);
		}
		//获得当前能量
		public int getPower()
		{
			return this.power;
		}
		//获得当前能量的上限
		public int getMaxPower()
		{
			return this.maxPower;
		}

		public void setManaStack(int level)
		{
			// Any level of 1 or less is stored as 1; other values are stored as given. The power
			// code below has branches only for stacks 1 and 3.
			if (level > 1)
			{
				this.manaStack = level;
			}
			else
			{
				this.manaStack = 1;
			}
		}
		public int getManaStack()
		{
			return manaStack;
		}

		public bool IsResistDebuff(int resistGroup)
		{
			// Group 0 is never resisted.
			if (resistGroup == 0)
			{
				return false;
			}
			bool isResistTarget = false;
			List<BattleBuff> resistBuffs = getResistBuffs();
			for (int i = 0; i < resistBuffs.Count; i++)
			{
				BattleBuff buffI = resistBuffs[i];
				if ((buffI.getType() == (int)ImpactType.PROTECT_BUFF) && (resistGroup != 0))
				{
					// Matches when data1 contains every bit of resistGroup. Example: group 6
					// (0110) with data1 14 (1110) gives 6 & 14 = 6, so it is resisted; with data1
					// 4, 6 & 4 = 4, so it is not.
					if ((resistGroup & buffI.getConf().data1) == resistGroup)
					{
						isResistTarget = true;
						break;
					}
				}
			}
			return isResistTarget;
		}
		
		/// <summary>
		/// 获得能量。
		/// </summary>
		/// <param name="powerValue">获得的能量值</param>
		public virtual void AddPower(int powerValue)
		{
			//增加buff获得能量动画表演
			MBattleUnitAddPowerAnimParam = new BattleUnitAddPowerAnimParam();
			// A new parameter object replaces the previous one on each call, so display reads only
			// the latest gain.
			var monsterAddPowerAnimParam = MBattleUnitAddPowerAnimParam;
			int power;
			//计算是否有增加能量的buff
			Impact105AnimParam impact105AnimParam =
				Impact105.getInstance().Execute(this, this.getBuffWithType((int)ImpactType.STEAL_MANA, 0), powerValue,
					this.model,
					out power) as Impact105AnimParam;
			// Impact105 passes the amount, changed by any mana-steal buff, out through power, and
			// that value is used from here on.
			if (impact105AnimParam != null)
			{
				monsterAddPowerAnimParam.sameTimeShow.Add(impact105AnimParam);
			}
			bool isExchange;
			//每次增加能量前先判断是否有指定的BUFF来增加动量
			Impact362AnimParam impact362AnimParam = Impact362_StrongAbsorb.getInstance().Execute(this, model,
					this.getBuffWithType((int)ImpactType.Impact362_StrongAbsorb, 0), StrongAbsorbType.AbsorbMana, power, out isExchange) as
				Impact362AnimParam;
			if (impact362AnimParam != null)
			{
				monsterAddPowerAnimParam.sameTimeShow.Add(impact362AnimParam);
			}
			// When the strong-absorb impact exchanges the mana, no power is added, and AddPower
			// and Mine stay unset on the animation parameter.
			if (!isExchange)
			{

				addPowerNoMovie(power);
				//记录角色能量变化的段位--begin
				monsterAddPowerAnimParam.AddPower = power;
				monsterAddPowerAnimParam.Mine = BattleUnitSnapshot.Allocate(this);
				//记录角色能量变化的段位--end
			}

		}

		public void addPowerNoMovie(int power)
		{
			// A unit at 0 Hp gains nothing, and a unit with maxPower 0 cannot hold power at all.
			if (this.Hp == 0)
			{
				return;
			}
			//增加能量
			int maxPower = this.getMaxPower();
			//无法获得能量的生物
			if (maxPower == 0)
			{
				return;
			}
			if (manaStack == 1)
			{
				// A full pool returns early, so neither the debug log nor the detail log records
				// the attempt.
				if (this.power == this.maxPower)
				{
					return;
				}
				addPowerStack1(power);
			}
			else if (manaStack == 3)
			{
				// In three-stack mode the unit is full only when the third pool is at max.
				if (this.power3 == this.maxPower)
				{
					return;
				}
				addPowerStack3(power);
			}
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("获得能量; monser:{0}, addPower:{1}, power:{2}, powerMax:{3}, confId:{4}", this.isMonster(), power,
				    this.power, maxPower, getConfId());
			}
			if (model.pushLog)
			{
				// Detail log code 4 records the side (1 for a monster, 2 otherwise), config id,
				// position, the amount requested and the resulting first pool.
				model.detailLogs.Add(new BattleServerDetailLog(4, new int[]{this.isMonster()?1:2, this.getConfId(), this.getPosition(), power, this.power}));
			}
		}

		private void addPowerStack1(int power)
		{
			// The pool is clamped at max. Example: power 80, max 100, add 30 gives 110, which is
			// clamped to 100.
			this.Power += power;
			if (this.Power >= this.maxPower)
			{
				this.Power = this.maxPower;
			}
		}

		private void addPowerStack3(int power)
		{
			this.Power += power;
			// Overflow cascades from pool to pool. Example with max 100: power 90, power2 95,
			// power3 0, add 30. Power reaches 120, so 20 overflows and power becomes 100. Power2
			// reaches 115, so 15 overflows and power2 becomes 100. Power3 becomes 15.
			if (this.Power > maxPower)
			{
				int overPower = this.power - maxPower;
				this.Power = maxPower;
				this.power2 += overPower;
				if (this.power2 > maxPower)
				{
					int overPower2 = this.power2 - maxPower;
					this.power2 = maxPower;
					this.power3 += overPower2;
					if (this.power3 > maxPower)
					{
						this.power3 = maxPower;
					}
				}
			}
		}

		/// <summary>
		/// 减少能量
		/// </summary>
		/// <param name="power"></param>
		public void reducePower(int power)
		{
			// Only the first pool is checked here: if it is 0, nothing is reduced in either mode.
			if (this.power == 0)
			{
				return;
			}
			if (manaStack == 1)
			{
				this.Power -= power;
				if (this.Power < 0)
				{
					this.Power = 0;
				}
			}
			else if (manaStack == 3)
			{
				// Draining runs in reverse: power3 first, then the shortfall is taken from power2
				// and then from power. Example with power 100, power2 100, power3 20, reduce 50:
				// power3 reaches -30, so power2 becomes 70 and power3 becomes 0.
				this.power3 -= power;
				if (this.power3 < 0)
				{
					this.power2 += this.power3;
					this.power3 = 0;
					if (this.power2 < 0)
					{
						this.Power += this.power2;
						this.power2 = 0;
						if (this.Power < 0)
						{
							this.Power = 0;
						}
					}
				}
			}
			for (int i = 0; i < minionList.Count; i++)
			{
				BattleMinion mM = minionList[i];
				// Any living demon minion of the clear-power kind zeroes all three pools through
				// the fields, which bypasses the Power setter.
				if (mM.IsDemon && !mM.isDead() && mM.MinionSpecialType == BattleMinionSpecialType.ClearPowerDemonMinion)
				{
					this.power = 0;
					this.power2 = 0;
					this.power3 = 0;
				}
			}
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("减少能量; monser:{0}, addPower:{1}, power:{2}, confId:{3}", this.isMonster(), power, this.power, getConfId());
			}
			if (model.pushLog)
			{
				// Detail log code 5 uses the same layout as code 4, with the amount removed.
				model.detailLogs.Add(new BattleServerDetailLog(5, new int[]{this.isMonster()?1:2,  this.getConfId(), this.getPosition(), power, this.power}));
			}
		}
		
		/// <summary>
		/// 获得生物总的能量.主要显示
		/// </summary>
		/// <returns></returns>
		public int GetTotalPower()
		{
			if (manaStack == 1)
			{
				return power;
			}
			else
			{
				// Any mode other than 1 sums the three pools. Example: 100 + 70 + 0 = 170.
				return this.power + this.power2 + this.power3;
			}
		}
		
		/// <summary>
		/// 清零能量
		/// </summary>
		public void clearPower()
		{
			// The stack level is stored before the pools are zeroed; getPowerLevel later returns
			// this stored value.
			powerLevel = getStackLevel();
			this.Power = 0;
			this.power2 = 0;
			this.power3 = 0;
		    if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("清理能量; monser:{0}, power:{1}, confId:{2}, power2:{3}, power3:{4}, powerLevel:{5}", this.isMonster(), power,
				 getConfId(), power2, power3, powerLevel);
			}
		}
		
		/// <summary>
		/// 生物触发自己身上的主动技能
		/// </summary>
		public void OnActiveSkills()
		{
			// A new parameter object is created on each call. Both accumulate-clear calls run
			// before their results are combined, so neither is skipped.
			TriggerSkillAnimParam = new TriggerSkillAnimParam();
			bool isClearAccumulate = Impact275_Accumulate.ClearAccumulate(this);
			bool IsClearImpact288 = Impact288_ChangeSkillTarget.ClearAccumulate(this);
			isClearAccumulate = isClearAccumulate || IsClearImpact288;
			TriggerSkillAnimParam.IsClearAccumulate = isClearAccumulate;
			// Regular buffs run their after-skill hook first, then resist buffs. The parameter
			// list is created only when some buff produces a trigger parameter.
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff buffI = buffs[i];
				if (buffI != null)
				{
					buffI.AfterSkillApply(model, this);
					if (buffI.TriggerSkillAnimParam != null)
					{
						if (TriggerSkillAnimParam.BattleSkillDoEffectAnimParams == null)
						{
							TriggerSkillAnimParam.BattleSkillDoEffectAnimParams = new List<BattleSkillDoEffectAnimParam>();
						}
						TriggerSkillAnimParam.BattleSkillDoEffectAnimParams.Add(buffI.TriggerSkillAnimParam);
					}
				}
			}
			for (int i = 0; i < buffsResist.Count; i++)
			{
				BattleBuff buffI = buffsResist[i];
				if (buffI != null)
				{
					buffI.AfterSkillApply(model, this);
					if (buffI.TriggerSkillAnimParam != null)
					{
						if (TriggerSkillAnimParam.BattleSkillDoEffectAnimParams == null)
						{
							TriggerSkillAnimParam.BattleSkillDoEffectAnimParams = new List<BattleSkillDoEffectAnimParam>();
						}
						TriggerSkillAnimParam.BattleSkillDoEffectAnimParams.Add(buffI.TriggerSkillAnimParam);
					}
				}
			}
			BattleBuff tBuff3Type1 = getBuffWithType((int)ImpactType.Impact290_TriggerSkill_Debuff, 0);
			if (tBuff3Type1 != null)
			{
				int impactValue4Type1 = tBuff3Type1.getConf().data1;
				if (impactValue4Type1 > 0)
				{
					// The debuff's data1 is dealt as special-skill damage. Hurt fills realDamage
					// and playAnimDamage in param.
					HurtParam param = new HurtParam { damage = impactValue4Type1, realDamage = 0, playAnimDamage = 0, isSpecialSkill = true };
					this.Hurt(param);
					if (hp <= 0 || isDead())
					{
						// When this damage kills the unit, each living opponent holding the
						// Impact454 resist buff is checked.
						List<AbstractBattleUnit> enemies = model.getAliveOpponent(this);
						//监控是否存在某种buff导致我方死亡的时候，敌方随机复活某个支援
						if (enemies != null && enemies.Count > 0)
						{
							for (int i = 0; i < enemies.Count; i++)
							{
								AbstractBattleUnit abstractBattleUnitI = enemies[i];
								//发现淬魔爆发那么进行判定
								BattleBuff debuffType2 = abstractBattleUnitI.GetResistBuffWithType((int)ImpactType.Impact454_TriggerSkillDieFromBloodPlague);
								if (debuffType2 != null)
								{
									ConfImpact confImpact = debuffType2.getConf();
									if (confImpact != null && tBuff3Type1.startHuman != null)
									{
										//所有友军中没有当前受击的配置Id判定
										if (tBuff3Type1.startHuman.isMinion() &&
											tBuff3Type1.startHuman.getConfId() == confImpact.data1)
										{
											ConfSkill conSkill = ConfSkill.Get(confImpact.data2);
											if (conSkill == null)
											{
												//逻辑配置出错,
												break;
											}
											BattleSkill skill = new BattleSkill(model, conSkill, abstractBattleUnitI, 1, false);
											// The hero and enemy lists are passed in swapped order
											// depending on the caster's side.
											if (abstractBattleUnitI.isMonster())
											{
												skill.SetTarget(abstractBattleUnitI, model.getAllHeros(),
													model.getEnemies(), true);
											}
											else
											{
												skill.SetTarget(abstractBattleUnitI, model.getEnemies(),
													model.getAllHeros(), false);
											}
											skill.DoEffect(null);
											if (TriggerSkillAnimParam.SameTimeShow == null)
											{
												TriggerSkillAnimParam.SameTimeShow = new AnimParam4SameTimeShow();
											}
											TriggerSkillAnimParam.SameTimeShow.Add(skill.doEffectParam);
										}
									}
								}
							}
						}
					}
					// Note the mapping: damage takes the hurt's playAnimDamage, and playDamage
					// takes its realDamage.
					int playAnimDamage = param.realDamage;
					impactValue4Type1 = param.playAnimDamage;
					TriggerSkillAnimParam.damage = impactValue4Type1;
					TriggerSkillAnimParam.playDamage = playAnimDamage;
					TriggerSkillAnimParam.conf = tBuff3Type1.getConf();
					TriggerSkillAnimParam.BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam;
					TriggerSkillAnimParam.t = BattleUnitSnapshot.Allocate(this);
				}
			}
		}
		
		public int getPowerLevel()
		{
			return powerLevel;
		}

		public void buffEffect(BattleBuff b)
		{
			// Calls the two-argument overload with false.
			buffEffect(b, false);
		}
	}

}
