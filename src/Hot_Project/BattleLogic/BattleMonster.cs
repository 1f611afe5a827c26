/*
 * Models an enemy-side battle unit built either from monster config (first init) or from an
 * opposing player's hero data (second init, where atkFirst seeds the round countdown), filling
 * base-class stats, skills and hidden resist buffs. During battle, reduceRound counts roundRemain
 * down and isOnRound tests for its last round. The weak-point methods form a cycle:
 * updateWeakPoint, then addHitWeakPoint per hit, then weakPointAction, then weakPointAttackEnd.
 * initNear must run before getNearTarget, since neighbours are cached in nearTargets.
 * BattleUnitDead runs realm, dead-skill, buff-transfer and impact triggers only on the first
 * death, guarded by dead_logic, and gathers their animation params under one
 * BattleUnitDeadAnimParam.
 */
namespace Hot_Project.BattleLogic {
using System;
using System.Collections.Generic;

public class BattleMonster : AbstractBattleUnit {

	/// <summary>
	/// Rounds left in the attack cycle; isOnRound treats 1 as the active round, and reduceRound
	/// wraps it back to circleRound after it reaches 0.
	/// </summary>
	private int roundRemain;
	/// <summary>
	/// Length of the attack cycle, and the upper bound that SetRemainRound accepts.
	/// </summary>
	private int circleRound;
	private int[] positionX;
	private int positionY;
	private int relation;
	private int position;
	private int orgPos;
	public bool skillRound;
	private int confId;
	/// <summary>
	/// Neighbours cached by initNear from the formation array; getNearTarget filters this list by
	/// alive or dead state on every call.
	/// </summary>
	private List<BattleMonster> nearTargets = new List<BattleMonster>();

	/// <summary>
	/// Taken from the init data for monsters, or set to BattleUnitType.HERO by the hero init.
	/// </summary>
	private int unitType;


	/// <summary>
	/// Set only when the monster config's weekPiont is positive; while false every weak-point
	/// method returns early or reports 1.
	/// </summary>
	private bool haveWeakPoint;
	/// <summary>
	/// Countdown of updateWeakPoint calls before the weak point moves; it starts at 0, so the first
	/// call picks a column, then it resets to maxWeakAmount.
	/// </summary>
	private int curWeakAmount;
	/// <summary>
	/// Weak-point hits in the current attack; weakPointAction stuns at 3 or more, and
	/// weakPointAttackEnd resets it to 0.
	/// </summary>
	private int hitWeakPointAmount;
	private static int maxWeakAmount = 3;
	/// <summary>
	/// Column picked by updateWeakPoint; it is 0 until the first pick and is never redrawn to the
	/// same value twice in a row.
	/// </summary>
	public int curWeakPointX;
	/// <summary>
	/// Stun flag set by weakPointAction and cleared by weakPointAttackEnd when fewer than three
	/// hits landed.
	/// </summary>
	public bool weaked;

	private bool talentVersion;

	public override BattleUnitClassType BattleUnitClassType {
		get {
			return BattleUnitClassType.Monster;
		}
	}

	public BattleMonster(bool talentVersion){
		this.talentVersion = talentVersion;
	}
	/// <summary>
	/// Builds a config-driven monster, where Hp comes from m but maxHp comes from ConfMonster. If m
	/// is null nothing is set; if the config lookup fails, only id, Hp, roundRemain and confId are
	/// set.
	/// </summary>
	public void init(BattleLogicModel model, BattleInitMonster m, int[] positionX, int positionY,int position, int circleRound) {

	Logger.Log("[BattleMonster][Init] ");

		if (m == null) {
			Logger.Log(" m is null!!");
			return;
		}
		id = m.UnitId;
		Hp = m.getHp();
		roundRemain = m.getRoundRemain();
		confId = m.getSn();

		ConfMonster confMonster = ConfMonster.Get(m.getSn());
		if (confMonster == null){	
			Logger.Log(" confMonster is null!!" + m.getSn().ToString());
			return;
		}
		this.confMonster = confMonster;
			
		skillLevel = confMonster.skillLv;

		relation = confMonster.relation;

	Logger.Log("[BattleMonster][Init] sn:" + confId.ToString() + " relation:" + relation.ToString());

		maxHp = confMonster.hp;
		maxPower = confMonster.manaPool;
		atk = confMonster.atk;
		def = confMonster.defence;
		skillId = confMonster.specialSkill;
		skillLevel = confMonster.skillLv;
		this.circleRound = circleRound;
		
		this.positionX = positionX;
		this.positionY = positionY;
		this.position = position;
		this.orgPos = position;
		commonSkillId = confMonster.atkSkill;
		confStar = confMonster.star;
		realMId = confMonster.realm;
		// A positive realm id pulls the realm's active-skill type and id; BattleUnitDead later
		// branches on activeSkillType 1, 2 or 3.
		if (realMId > 0) {
			ConfRealm confRealm = ConfRealm.Get(realMId);
			activeSkillType = confRealm.active;
			activeSkillId = confRealm.activeSkill;
		}
		this.model = model;
		if (confMonster.defSkill > 0) {
			// For these five defSkill ids, the skill's first friendly impact is added directly as
			// a hidden level-1 buff; any other positive defSkill goes through InitResistBuff.
			if (confMonster.defSkill == 7100 || confMonster.defSkill == 7200 || confMonster.defSkill == 7300 || confMonster.defSkill == 7400 || confMonster.defSkill == 7500) {
				BattleBuff buff = new BattleBuff(ConfImpact.Get(ConfSkill.Get(confMonster.defSkill).impactFriend[0]), 1);
				buffsHide.Add(buff);
			} else {
				InitResistBuff (confMonster.defSkill, 1);
			}
		}
		// The resist skill's first friendly impact is also stored as a hidden buff; this is
		// skipped when the skill config is missing.
		if (confMonster.resistSkill > 0) {
			ConfSkill confSkill = ConfSkill.Get (confMonster.resistSkill);
			if (confSkill != null) {
				BattleBuff buff = new BattleBuff (ConfImpact.Get(confSkill.impactFriend[0]),  1);
				buffsHide.Add (buff);
			}
		}
		if (confMonster.weekPiont > 0) {
			haveWeakPoint = true;
		}
		talentsSkillId = confMonster.talentSkill;
		talentsSkillLv = confMonster.talentLv;
		setManaStack(confMonster.manaStack);
		unitType = m.getUnitType();
		minion = false;
		// Taken after every config value above, so it matches the configured atk.
		atkInitValue = atk;
	}

	/// <summary>
	/// Set only by the hero init; getFamily, resetMaxPowerConf and addAtkNum use whichever of
	/// confHero or confMonster is non-null.
	/// </summary>
	private ConfHero confHero;

	private ConfMonster confMonster;

	/// <summary>
	/// Builds an opposing hero from match data, with atkFirst as the starting roundRemain. Base hp,
	/// atk and def come from rank, level and break data. Evolve, equipment, troop and talent data
	/// are then applied, and only after that is Hp reset to maxHp.
	/// </summary>
	public void init(BattleLogicModel model, BattleInitMonster m, int[] positionX, int positionY, int position, int circleRound, int atkFirst) {

		unitType = BattleUnitType.HERO;
		roundRemain = atkFirst;

		HotMsg.DMatchHero matchHero = m.matchHero;
		id = m.UnitId;

		// 属性
		confId = matchHero.hero.confId;
		ConfHero confHero = ConfHero.Get (confId);
		this.confHero = confHero;
		relation= confHero.relation;
		Hp = BattleLogicUtils.getBaseHp(confHero, matchHero.hero.rank, matchHero.hero.level, matchHero.hero.breakCount, matchHero.hero.breakHeroLevel);
		maxHp = Hp;
		maxPower = confHero.manaPool;
		atk = BattleLogicUtils.getBaseAtk(confHero, matchHero.hero.rank, matchHero.hero.level, matchHero.hero.breakCount, matchHero.hero.breakHeroLevel);
		def = BattleLogicUtils.getBaseDef(confHero, matchHero.hero.rank, matchHero.hero.level, matchHero.hero.breakCount, matchHero.hero.breakHeroLevel);

		skillLvl4Break = matchHero.hero.passiveSkillLv;
		skillId = confHero.specialSkill;

		// 奥义
		realMId = confHero.realm;
		if (realMId > 0) {
			ConfRealm confRealm = ConfRealm.Get(realMId);
			activeSkillType = confRealm.active;
			activeSkillId = confRealm.activeSkill;
		}

       

        //特殊技能等级
        {
			skillLevel = matchHero.hero.skillLevel;
			// A skill level of 0 in the match data is treated as level 1.
			if (skillLevel == 0) {
				skillLevel = 1;
			}
		}

		this.circleRound = circleRound;
		this.positionX = positionX;
		this.positionY = positionY;
		this.position = position;
		this.orgPos = position;
		commonSkillId = confHero.atkSkill;
		confStar = confHero.star;
		this.model = model;
		minion = false;

		// 英雄进化
		if (matchHero.hero.grade > 0) {
			// A positive grade selects an evolve config keyed by relation, star and grade.
			int evolveSn = BattleLogicUtils.getHeroEvoleSn(confHero.relation, confHero.star, matchHero.hero.grade);
			confHeroEvolve = ConfHeroEvolve.Get(evolveSn);
		}

		// 装备
		if (matchHero.equipmentSn > 0) {
			equipmentSData = new EquipmentSData();
			equipmentSData.init(matchHero.equipmentSn, matchHero.equipmentLevel, matchHero.equipmentRank);
		}
		addEquipmentData();

        // 装备技能
        int confId2 = getEquipmentAdditionalSkill();
		InitEquipmentAdditionalSkill(confId2, 1);
		
		// Troop buff configs are keyed by id * 100 + level; for example, buffUpID 12 with
		// troopLevel 3 gives sn 1203, and a troopLevel of 0 is read as level 1.
		confTroops = ConfTroops.Get(matchHero.troopSn);
		if (confTroops != null) {
			int level = 1;
			if(matchHero.troopLevel != 0)
			{
				level = matchHero.troopLevel;
			}
			confBuffUp = ConfBuffUp.Get(confTroops.buffUpID * 100+level);
			
			if (matchHero.troopGrade > 0)//部队进化
			{
				// Evolution uses the same keying; evolveUpID 7 with troopGrade 2 gives sn 702.
				int troopEvolveSn = confTroops.evolveUpID * 100 + matchHero.troopGrade;
				confTroopsEvolve = ConfTroopsEvolve.Get(troopEvolveSn);
			}
			
			// Troop skill and troop talent apply only to troops of five stars or more. The skill
			// also needs the level to reach unlockLevel, and the talent needs the hero class to
			// match the troop's main or minor class.
			if (confTroops.star >= 5)//部队技能和部队天赋
			{
				if (level >= confTroops.unlockLevel) {
					troopSkillId = confTroops.skillID;    
				}
				else
				{
					troopSkillId = 0;

				}
				
				if (confHero.heroClass == confTroops.mainHeroClass || confHero.heroClass == confTroops.minorHeroClass) {
					troopTalentSkillId = confTroops.talentSkill;
				}
				else
				{
					troopTalentSkillId = 0;
				}
			}
			else
			{
				troopSkillId = 0;
				troopTalentSkillId = 0;
			}
		}
        
        
        // 天赋
        {
			int talentFlag = 1;
			bool enable = true;
			if ((talentFlag & (enable ? 1 : 0)) != 0) {
				TalentPropInfo tpi = BattleLogicUtils.getTalentAddition (matchHero.hero.talents);
				talentsSkillId = tpi.skillId;
				talentsSkillLv = tpi.skillLevel;
				talentsAddDictionary =  tpi.props;
			}
		}

		// 处理天赋加成
		addTalentsBonus ();

		//部队buff
		addTroopBuff ();

		// Hp is copied from maxHp only after the equipment, talent and troop steps, so the unit
		// starts at whatever maxHp those steps left.
		Hp = maxHp;
		//特性信息
		InitResistBuff (confHero.resist, 1);
		// The break passive is added at the break skill level rather than 1; the troop talent
		// resist is added only when the checks above kept it non-zero.
		if (skillLvl4Break > 0) {
			InitResistBuff (confHero.passiveSkill, skillLvl4Break);
		}
		if (troopTalentSkillId > 0) {
			InitResistBuff (troopTalentSkillId, 1);
		}
		setManaStack(confHero.manaStack);
		atkInitValue = atk;
		
		if (Loggers.battleLogger.isDebugEnabled ()) {
			Loggers.battleLogger.debug ("初始化敌方英雄; pos:{0}, sn:{1}, atk:{2}, def:{3}, hp:{4}, powerAdd:{5}", matchHero.position, matchHero.hero.confId, atk, def, Hp, powerAdd);
		}
	}

	public override int getFamily(){
		if (confHero != null) {
			return confHero.family;
		}
		return confMonster.family;
	}
	/// <summary>
	/// Restores maxPower from whichever config built the unit, and leaves it unchanged if neither
	/// is set.
	/// </summary>
	public override void resetMaxPowerConf(){
		if (confMonster != null) {
			maxPower = confMonster.manaPool;
		}
		else if(confHero != null)
		{
			maxPower = confHero.manaPool;
		}
	}
	/// <summary>
	/// Rebuilds nearTargets by matching each neighbour index from the formation array to the unit
	/// in es with the same getIndex. Indexes with no match are skipped; for example, nearX {1, 3}
	/// with units only at 1 and 2 adds just the unit at 1.
	/// </summary>
	public void initNear(List<BattleMonster> es, HotConfArray array) {
		nearTargets.Clear();
		int[] nearX = BattleLogicUtils.getArrayNearX(array, position);
		if (nearX == null || nearX.Length == 0) {
			return;
		}
		for (int j = 0;j < nearX.Length;j++) {
			int x = nearX[j];
			BattleMonster em = null;
			for (int i = 0;i < es.Count;i++) {
				BattleMonster battleMosnter = es [i];
				if (battleMosnter.getIndex() == x) {
					em = battleMosnter;
					break;
				}
			}
			if (em != null) {
				nearTargets.Add(em);
			}
		}
	}
	/// <summary>
	/// A neighbour counts as dead if isDead is set or its Hp is exactly 0; onlyDead true returns
	/// those neighbours, and false returns the rest.
	/// </summary>
	public override List<AbstractBattleUnit> getNearTarget(bool onlyDead){
		List<AbstractBattleUnit> nearAllBattleUnitTargets = new List<AbstractBattleUnit>();
		for (int i = 0;i < nearTargets.Count;i++) {
			BattleMonster m = nearTargets [i];
			if (m.isDead () || m.Hp == 0) {
				if (onlyDead) {
					nearAllBattleUnitTargets.Add (m);
				}
			} else {
				if (!onlyDead) {
					nearAllBattleUnitTargets.Add (m);
				}
			}
		}
		return nearAllBattleUnitTargets;
	}

    /// <summary>
    /// Adds power through the base path without the full-power Impact44 check that AddPower
    /// performs.
    /// </summary>
    public override void addPowerNoCheckBuff(int powerValue)
    {
        base.AddPower(powerValue);
    }

    /// <summary>
    /// When the added power reaches max power, the Impact44 check runs and its param is queued for
    /// simultaneous display; the unit snapshot is refreshed on every call.
    /// </summary>
    public override void AddPower(int powerValue) {
        base.AddPower(powerValue);
        if (power >= getMaxPower())
        {
            object p = Impact44.CheckAddPowerBuff(this, model);
            this.MBattleUnitAddPowerAnimParam.sameTimeShow.Add(p as Impact44AnimParam);
        }
        MBattleUnitAddPowerAnimParam.Mine = BattleUnitSnapshot.Allocate(this);
    }

    /// <summary>
    /// hasRecordDead keeps this to one run per unit, so each monster counts once in the round kill
    /// count and once in the battle result's dead-enemy list.
    /// </summary>
    protected override void RecordDead()
    {
        if(!this.hasRecordDead)
        {
            this.hasRecordDead = true;
            this.model.RecordKillCountOnRound(this);
            this.model.getBattleResult().addDeadEnemy(this.confId);
        }
    }

    /// <summary>
    /// Returns at once while Hp is above zero. On the first death (dead_logic false), it runs the
    /// realm skill, dead-trigger buffs, buff transfer and each listed death impact, and opens and
    /// closes the burial animation node. Later calls skip all of that but still clear buffs and
    /// log.
    /// </summary>
    public override void BattleUnitDead(bool realDead = true)
    {
        MBattleUnitDeadAnimParam = null;
        if (Hp > 0)
        {
            return;
        }
        bool needAnim = !dead_logic;

        BattleUnitDeadAnimParam burial = new BattleUnitDeadAnimParam();
        // burial is opened as a child node here and closed with BackParent near the end; both
        // steps happen only when needAnim is true.
        if (needAnim)
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(burial, InFunPos.SetChild);

        Hp = 0;
        if (!dead_logic)
        {
            // Inside this block needAnim is always true, because both values come from the same
            // dead_logic read.
            dead_logic = true;
            // Realm type 1 attacks right away, type 3 only sets a trigger flag, and type 2 clears
            // buffs and forwards any clear animation.
            if (activeSkillType == 1)
            {
                model.ActiveSkillAttack(this);

                if (needAnim)
                   burial.ActiveSkillAttackDoEffectParam = model.ActiveSkillAttackDoEffectParam;
            }
            else if (activeSkillType == 3)
            {
                setTriggerActiveSkill3(true);
            }
            else if (activeSkillType == 2)
            {
                ManagerBase<BattleLogicManager>.inst().checkRealMSkill2ClearBuff(this, model);

                if(clearBuffEffectAnimParam != null)
                {
                    burial.sameTimeShow.Add(clearBuffEffectAnimParam);
                    clearBuffEffectAnimParam = null;
                }
            }

            //死亡触发buff技能
            List<BattleBuff> dBuffs = GetDeadSkillBuff();
            // DeadSkillDoEffectParam is reassigned on each iteration, so after the loop it holds
            // the param from the last dead-trigger buff.
            if (dBuffs.Count > 0)
            {
                for (int i = 0; i < dBuffs.Count; i++)
                {
                    BattleBuff buff = dBuffs[i];
                    model.DeadBuffSkillAttack(this, buff);

                    if (needAnim)
                    {
                        burial.DeadSkillDoEffectParam = model.DeadBuffSkillAttackDoEffectParam;
                    }
                }
            }

            //转移buff
            List<BattleBuff> transferBuffs = BattleLogicUtils.getDeadTransferBuff(this);
            // Each transferable buff goes to one random living friend, with the random call tagged
            // by the buff's sn. If the target resists by group or by Impact452's chance, only a
            // resist animation is added; otherwise the buff is retargeted and added.
            if (transferBuffs != null && transferBuffs.Count > 0)
            {
                List<AbstractBattleUnit> targets = model.getAliveFriend(this);
                if (targets != null && targets.Count > 0)
                {
                    for (int i = 0; i < transferBuffs.Count; i++)
                    {
                        BattleBuff transferBuff = transferBuffs[i];
                        int index = model.rand.nextInt(model, targets.Count, BattleRandomType.RANDOM_BUFF_TRANSFER_FRIEND, transferBuff.getConf().sn);
                        AbstractBattleUnit abf = targets[index];
                        if (abf.IsResistDebuff(transferBuff.conf.resistGroup) || Impact452_ResistDebuffWithPossibility.getInstance().Execute(abf, model, transferBuff.conf))
                        {
                            if (needAnim)
                            {
                                burial.sameTimeShow.Add(new AnimParam4Resist
                                {
                                    target = BattleUnitPos.Allocate(abf),
                                });
                            }
                        }
                        else
                        {
                            transferBuff.setTargetHuman(abf);
                            abf.addBuff(transferBuff);
                            if (needAnim)
                            {
                                burial.sameTimeShow.Add(abf.MBattleUnitAddBuffAnimParam);
                            }
                        }
                    }
                }
            }

            object impact251AnimParam = Impact251_DotTransferOnDead.getInstance().Execute(model, this);
            if (needAnim)
            {
                burial.sameTimeShow.Add(impact251AnimParam);
            }

            // Only the first common-dot buff whose data1 is 2 is used: it deals its data2 as
            // special-skill damage to each living neighbour, adding one hurt animation per
            // neighbour.
            List<BattleBuff> hideDamageBuff = getBuffWithType((int)ImpactType.Impact262_Dot_Common);
            if (hideDamageBuff != null && hideDamageBuff.Count > 0)
            {
                BattleBuff hideDamageOwnerMonsterDeadBuff = null;
                for (int i = 0; i < hideDamageBuff.Count; i++)
                {
                    if (hideDamageBuff[i].getConf().data1 == 2)
                    {
                        hideDamageOwnerMonsterDeadBuff = hideDamageBuff[i];
                        break;
                    }
                }

                if (hideDamageOwnerMonsterDeadBuff != null)
                {
                    List<AbstractBattleUnit> nears = getNearTarget(false);
                    if (nears != null && nears.Count > 0)
                    {
                        for (int i = 0; i < nears.Count; i++)
                        {
                            AbstractBattleUnit ne = nears[i];
                            HurtParam hurtParam = new HurtParam
                            {
                                damage = hideDamageOwnerMonsterDeadBuff.getConf().data2,
                                realDamage = 0,
                                playAnimDamage = 0,
                                isSpecialSkill = true
                            };
                            ne.Hurt(hurtParam);
                            HurtDataAnimParam p = new HurtDataAnimParam
                            {
                                damage = hurtParam.playAnimDamage,
                                playDamage = hurtParam.realDamage,
                                confImpact = hideDamageOwnerMonsterDeadBuff.getConf(),
                                BattleUnitHurtAnimParam = ne.MBattleUnitHurtAnimParam,
                                hurtTarget = BattleUnitSnapshot.Allocate(ne),
                            };
                            // The hurt list is created lazily, so it stays null when no neighbour
                            // is hit.
                            if (burial.hurtDataAnimParamList == null)
                            {
                                burial.hurtDataAnimParamList = new List<HurtDataAnimParam>();
                            }
                            burial.hurtDataAnimParamList.Add(p);
                        }
                    }
                }
            }

            object impact308_clearNode = Impact314_DeathRestoresHealthToTeammates.getInstance().Execute(this, model);
            if (impact308_clearNode != null)
            {
                if (needAnim)
                {
                    burial.sameTimeShow.Add(impact308_clearNode);
                }
            }

            object impact362AnimParam = Impact362_StrongAbsorb.getInstance().TriggerTransferBuff(this, model);
            if (impact362AnimParam != null)
            {
                if (needAnim)
                {
                    burial.sameTimeShow.Add(impact362AnimParam);
                }
            }
            object impact439AnimParam = Impact439_DeadHurt.getInstance().TriggerDead(this, model);
            if (impact439AnimParam != null)
            {
                burial.sameTimeShow.Add(impact439AnimParam);
            }

            object impact457AnimParam = Impact457_AddPowerDuringDisruptionDeath.getInstance().Execute(this, model);
            if (impact457AnimParam != null)
            {
                burial.sameTimeShow.Add(impact457AnimParam);
            }

            // A golden-demon minion attached to this unit gets its host-death handling.
            BattleMinion demonMinion = GetMinionBySpecialType(BattleMinionSpecialType.GoldenDemonMinion);
            if (demonMinion != null)
            {
                object impact460Animparam = ImpactDemonMinionDead.getInstance().ExecuteGoldenDemonHostDead(this, demonMinion);
                if (impact460Animparam != null)
                {
                    if (needAnim)
                    {
                        burial.sameTimeShow.Add(impact460Animparam);
                    }
                }
            }

            // A martyr buff, if present, makes the unit leave martyr state on death.
            BattleBuff martyrBuff = getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0, false); //烈士状态, 退出
            if (martyrBuff != null)
            {
                object impact507Animparam = Impact507_MartyrBuff.getInstance().ExitMartyrState(this, model, martyrBuff);
                if (impact507Animparam != null)
                {
                    burial.sameTimeShow.Add(impact507Animparam);
                }
            }

            object impact526Animparam = Impact526_AddPoweWhenEnemyDead.getInstance().Execute(this, model);
            if (impact526Animparam != null)
            {
                burial.sameTimeShow.Add(impact526Animparam);
            }

        }
        setDead(true);
        buffs.GetEnumerator();
        // Walks backwards so RemoveAt does not shift unvisited entries. Buffs of type 3 or 4
        // survive; all others are removed, and all but STEAL_MANA have their effects cleared
        // first.
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            BattleBuff buff = buffs[i];
            ConfImpact buffConf = buff.getConf();
            if (buffConf.buffType != 3 && buffConf.buffType != 4)
            {
                if (buff.getType() != (int)ImpactType.STEAL_MANA)
                {
                    clearBuffEffect(buff, false, false);
                    if (needAnim && clearBuffEffectAnimParam != null && clearBuffEffectAnimParam.isAddShow)
                    {
                        burial.sameTimeShow.Add(clearBuffEffectAnimParam);
                        clearBuffEffectAnimParam = null;
                    }
                }
                buffs.RemoveAt(i);
                BattleBuffsDicRemove(buff);
            }
        }

        if (Loggers.battleLogger.isDebugEnabled())
        {
            Loggers.battleLogger.debug("怪物死亡; monster:{0}", this);
        }
        if (needAnim)
        {
            // The shared common-attack param is created on first use, and this death is registered
            // on it.
            if (model.commonActtackParam == null)
            {
                model.commonActtackParam = new CommonAttackAnimParam();
            }
            model.commonActtackParam.AddDeadEnemy(this);
            // With realDead false, the dead snapshot stays unset and IsRunning is left unchanged.
            if (realDead)
            {
                burial.DeadBattleUnitSnapshot = BattleUnitSnapshot.Allocate(this);
                burial.IsRunning = false;
            } 
            
            
            // The current queue node is read back as this unit's dead param before returning to
            // the parent node.
            MBattleUnitDeadAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitDeadAnimParam;
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
            HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
        }
        if (Loggers.battleLogger.isDebugEnabled())
        {
            Loggers.battleLogger.debug("目标死亡;monster:{0}, position:{1}, sn:{2}, hp:{3}, power:{4}", true, getIndex(), confId, Hp, power);
        }
        if (model.pushLog)
        {
            model.detailLogs.Add(new BattleServerDetailLog(8, new int[] { 1, getConfId(), getPosition() }));
        }

        // For a boss that dies with no special-skill cast and zero power, each hero whose task
        // record matches its conf id and has impact type LIMIT_POWER is marked unsuccessful. Every
        // record found for a hero is written back to the dictionary.
        if (this.confMonster != null)
        {
            if (this.isMonster() && this.confMonster.boss != 0 && this.SpecialSkillCastCount == 0 && this.getPower() == 0)
            {
                List<BattleHero> heros = model.getAllHeros();
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero hero = heros[i];
                    if (model.task_recordImpactSuccess4HeroDic.ContainsKey(hero.heroId))
                    {
                        RecordImpactSuccess4Hero.Param p = model.task_recordImpactSuccess4HeroDic[hero.heroId];
                        if (p.heroConfId == hero.getConfId() || p.heroConfId2 == hero.getConfId())
                        {
                            if (p.impactType == (int)ImpactType.LIMIT_POWER) // 没杀死boss，标记为false
                            {
                                p.IsSuccess = false;
                            }
                        }
                        model.task_recordImpactSuccess4HeroDic[hero.heroId] = p;
                    }
                }
            }
        }
        
   
    }

    /// <summary>
    /// A pending skillRound consumes this call instead of the countdown. Otherwise roundRemain
    /// drops by one and, on reaching 0, wraps to circleRound, or to 1 when Draftness is set. For
    /// example, circleRound 3 and roundRemain 1 goes to 0 and then to 3.
    /// </summary>
    public void reduceRound() {
		if (skillRound) {
			skillRound = false;
			return;
		}
		roundRemain--;
		if (roundRemain == 0) {
			roundRemain = circleRound;
            if (Draftness)
            {
                roundRemain = 1;
            }
		}
	}

	public override void addAttackRound(int num) {
		// No bound is applied here, unlike SetRemainRound.
		roundRemain += num;
	}

	/// <summary>
	/// Values outside 1..circleRound are ignored.
	/// </summary>
	public void SetRemainRound(int round) {
		if (round <= 0 || round > circleRound) {
			return; 
		}
		roundRemain = round ;
	}

	/// <summary>
	/// A max power of 0 never counts as full, even when power is also 0.
	/// </summary>
	public bool isFullPower() {
		if (getMaxPower () == 0) {
			return false;
		}
		return getMaxPower () == power;
	}
	public bool isOnRound() {
		return roundRemain == 1;
	}
	public override int getRelation() {
		return relation;
	}
	public override void setPower(int power) {
		Power = power;
	}
	public override int getConfId() {
		return confId;
	}
	public override int getLevel() {
		return 1;
	}
	public int getRoundRemain() {
		return roundRemain;
	}
	public int[] getPositionX() {
		return positionX;
	}
	public int getPositionY() {
		return positionY;
	}
	public override int getPosition() {
		return position;
	}
	public int getOrgPosition() {
		return orgPos;
	}
	/// <summary>
	/// Returns the same value as getPosition; initNear matches neighbours by it.
	/// </summary>
	public int getIndex() {
		return position;
	}
	
	public void setPositionX(int[] positionX) {
		this.positionX = positionX;
	}
	public void setPositionY(int positionY) {
		this.positionY = positionY;
	}
	public override void setPosition(int position) {
		this.position = position;
	}
	public string toString() {
		return "hp:"+Hp.ToString()+" || "+getConfId().ToString()+"||"+position.ToString();
	}
	public override bool isMonster() {
		return true;
	}
	public int getUnitType() {
		return unitType;
	}

	/// <summary>
	/// While alive, the weak point moves every third call: when curWeakAmount is above 1 the call
	/// only counts down; otherwise the count resets to maxWeakAmount and a new column is drawn.
	/// Starting from 0, calls 1 and 4 draw, and calls 2 and 3 count 3 to 2 to 1.
	/// </summary>
	public void updateWeakPoint(BattleLogicModel model) {
		if (Hp <= 0) {
			return;
		}
		if (!haveWeakPoint) {
			return;
		}
		if (curWeakAmount > 1) {
			curWeakAmount--;
			return;
		}
		curWeakAmount = maxWeakAmount;
		int idx = model.rand.getRandomValue (1, 6);
		// Redraws until the column changes, so each repeat consumes another value from model.rand.
		while(idx == curWeakPointX)
		{
			idx = model.rand.getRandomValue (1, 6);
		}
		if (Loggers.battleLogger.isDebugEnabled ()) {
			Loggers.battleLogger.debug ("刷新怪物弱点; {0}=>{1}", curWeakPointX, idx);
		}
		curWeakPointX = idx;
	}
	/// <summary>
	/// Returns 2 and counts the hit when hitX matches the weak point of a living unit that has one;
	/// otherwise returns 1. isHitWeakPoint gives the same result without counting.
	/// </summary>
	public int addHitWeakPoint(int hitX) {
		if (Hp <= 0) {
			return 1;
		}
		if (!haveWeakPoint) {
			return 1;
		}
		if (hitX == curWeakPointX) {
			hitWeakPointAmount++;
			if (Loggers.battleLogger.isDebugEnabled ()) {
				Loggers.battleLogger.debug ("弱点攻击; hitX: {0}, curWeakPointX: {1}", hitX, curWeakPointX);
			}
			return 2;
		}
		return 1;
	}
	public int isHitWeakPoint(int hitX) {
		if (Hp <= 0) {
			return 1;
		}
		if (!haveWeakPoint) {
			return 1;
		}
		if (hitX == curWeakPointX) {
			return 2;
		}
		return 1;
	}
	/// <summary>
	/// Sets weaked once three or more hits have landed; this method never clears it.
	/// </summary>
	public void weakPointAction() {
		if (Hp <= 0) {
			return;
		}
		if (!haveWeakPoint) {
			return;
		}
		if (hitWeakPointAmount >= 3) {
			if (!weaked) {
				weaked = true;
				if (Loggers.battleLogger.isDebugEnabled ()) {
					Loggers.battleLogger.debug ("boss击晕; hitWeakPointAmount: {0}", hitWeakPointAmount);
				}
			}
		}
	}
	/// <summary>
	/// Clears weaked only when fewer than three hits landed, then resets the hit counter; a dead
	/// unit, or one without a weak point, keeps both values.
	/// </summary>
	public void weakPointAttackEnd() {
		if (Hp <= 0) {
			return;
		}
		if (!haveWeakPoint) {
			return;
		}
		if (hitWeakPointAmount < 3) {
			weaked = false;
			if (Loggers.battleLogger.isDebugEnabled ()) {
				Loggers.battleLogger.debug ("boss眩晕恢复; hitWeakPointAmount: {0}", hitWeakPointAmount);
			}
		}
		hitWeakPointAmount = 0;
	}
	public bool isWeaked() {
		return weaked;
	}
	public ConfHero getConfHero() {
		return confHero;
	}
	public ConfMonster getConfMonster() {
		return confMonster;
	}

	public bool isAddEquipmentSkillLevel(){
		return false;
	}

	/// <summary>
	/// Marks the unit as normal-attacked, runs Hurt with a fresh HurtParam, and returns the real
	/// and animation damage that Hurt wrote into it.
	/// </summary>
	public void CommonHurt(int damage, out int realDamage, out int playAnimationDamage){
		Logger.Log ("BattleMonster commonHurt");
		this.m_isNormalAttcked=true;
		HurtParam hp = new HurtParam {
			damage = damage,
			realDamage = 0,
			playAnimDamage = 0,
		};
		Hurt (hp);
		realDamage = hp.realDamage;
		playAnimationDamage = hp.playAnimDamage;
	}

	public BattleObserver AddObserver(HotConfTitanDifficulties difficulties) {
		// Places the new observer on a randomly chosen free column.
		return this.AddObserver (difficulties, this.GetFreeWatcherGridX());
	}

	/// <summary>
	/// The seven observer columns, 0 to 6.
	/// </summary>
	private static List<int> GRIDS = new List<int>() {0,1,2,3,4,5,6};

	/// <summary>
	/// 随机找到一个空闲的观察者显示位置
	/// </summary>
	/// <returns>The free watcher grid x.</returns>
	private int GetFreeWatcherGridX()
	{
		// Starts from all seven columns, removes those held by current observers, and orders the
		// rest through CalculateManager.randomize with model.rand; it takes the first, or returns
		// 0 when none are free.
		List<int> indexList = new List<int>();
		indexList.Add (0);indexList.Add (1);indexList.Add (2);indexList.Add (3);indexList.Add (4);indexList.Add (5);indexList.Add (6);

		for (int i = 0; i < this.observerDataList.Count; ++i) {
			BattleObserver item = this.observerDataList [i];
			indexList.Remove (item.GridX);
		}

		List<int> list = ManagerBase<CalculateManager>.inst ().randomize<int> (this.model, this.model.rand,indexList);
		if (list.Count > 0) {
			return list [0];
		}
		return 0;
	}

	public BattleObserver AddObserver(HotConfTitanDifficulties difficulties,int posX){
		BattleObserver info;
			// With seven observers present, a new one takes the oldest observer's column and
			// replaces it through BeReplace, and posX is not used; otherwise the new observer is
			// appended at posX.
			if (this.observerDataList.Count >= 7)
			{
				BattleObserver data0 = this.observerDataList[0];

				info = new BattleObserver(difficulties, this, data0.GridX, model);
				data0.BeReplace(info);
			}
			else
			{
				info = new BattleObserver(difficulties, this, posX, model);
				this.observerDataList.Add(info);
			}
		return info;
	}

	/// <summary>
	/// 随机找到一个空闲的观察者显示位置
	/// </summary>
	/// <returns>The free watcher grid x.</returns>
	private int getFreeWatcherGridX() {
		List<int> indexList = new List<int> ();
		indexList.AddRange (GRIDS);
		for (int i = 0; i < this.observerDataList.Count; ++i) {
			BattleObserver item = this.observerDataList [i];
			indexList.Remove (item.GridX);
		}
		List<int> list = ManagerBase<CalculateManager>.inst ().randomize (this.model, this.model.rand, indexList);
		if ( list.Count == 0) {
			return 0;
		}
		return list [0];
	}

	/// <summary>
	/// Counts an attack only when the skill is the special skill from this unit's monster or hero
	/// config.
	/// </summary>
	public override void addAtkNum(int confSkillSn) {
		if (this.confMonster != null && this.confMonster.specialSkill == confSkillSn) {
			base.addAtkNum(confSkillSn);
		}else if(this.confHero != null && this.confHero.specialSkill == confSkillSn){
			base.addAtkNum(confSkillSn);
		}
	}
	public ConfHero getHeroConf() {
		return confHero;
	}

	public override bool isEnemy(){
		return true;
	}
}
}
