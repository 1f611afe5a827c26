/*
 * Builds and runs a player-side hero unit for the battle logic. init fills base stats from the
 * hero config and the per-battle data cell, then layers on equipment, troop, talent, mode-specific
 * (world boss or arena) and realm settings before resetting Hp to the final maxHp. BattleUnitDead
 * runs a fixed chain of death triggers once per hero, gathers their animation params under one
 * dead-animation node in the AddAnimParamManager queue, and then strips every buff except types 3
 * and 4. initNear must be given the hero list before getNearTarget is used, including by the
 * splash damage dealt on death.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleHero : AbstractBattleUnit
    {
        public int level;
        public int rank;
        private ConfHero confHero;
        /// <summary>
        /// Per-battle cell built from the init info; position, level, rank, grade, equipment and
        /// troop values are read from it, so getPosition and setPosition only work after init.
        /// </summary>
        private BattleHeroEntityCell data;

        /// <summary>
        /// Set in world boss battles from model.useHeros keyed by hero id, and passed to the
        /// use-count buff lookups.
        /// </summary>
        public int atkedWorldBossCount;
        public override BattleUnitClassType BattleUnitClassType
        {
            get
            {
                return BattleUnitClassType.Hero;
            }
        }

        #region 组队任务
        /// <summary>
        /// Created only when init finds a matching break-through task for a Normal battle;
        /// otherwise it stays null.
        /// </summary>
        public HeroBreakThroughTask task;
        #endregion

        /// <summary>
        /// In world boss battles, holds the add-buff animation param read right after each of the
        /// three addBuff calls: use-count attack, use-count mana, then difficulty.
        /// </summary>
        public List<BattleUnitAddBuffAnimParam> addBuff4WorldBoss;

        /// <summary>
        /// Order index passed to init; setIndex can change it later.
        /// </summary>
        public int index;

        /// <summary>
        /// Neighbours filled by initNear from list positions; holds at most two heroes.
        /// </summary>
        private List<BattleHero> nearTargets = new List<BattleHero>();

        public List<int> assistSkills = new List<int>();

        public BattleHero()
        {
        }

        /// <summary>
        /// Order matters: data must exist before confHero is looked up, and base stats are set
        /// before the equipment, talent, troop and mode bonuses adjust them.
        /// </summary>
        public void init(BattleHeroInitInfo initInfo, BattleLogicModel model, int index)
        {
            id = initInfo.UnitId;
            heroId = initInfo.heroId;
            data = new BattleHeroEntityCell(initInfo);
            confHero = ConfHero.Get(data.getConfId());

            #region 组队任务
            // A negative breakTaskIndex means the hero has no break-through task in this battle.
            if (initInfo.breakTaskIndex >= 0)
            {
                if (initInfo.comBreakTasks == null || initInfo.comBreakTasks.Count == 0)
                {//只有不在组队战 或者 没有触发组队战任务时 
                    HotLog.Info("#任务# 任务开始");
                    // Guards the heroTaskid lookup; an index past the array end is logged as an
                    // error and no task is made.
                    if (confHero.heroTaskid.Length > initInfo.breakTaskIndex)
                    {
                        ConfBreakThroughTask tempBreakThroughTask = ConfBreakThroughTask.Get(confHero.heroTaskid[initInfo.breakTaskIndex]);
                        if (tempBreakThroughTask != null)
                        {
                            HotLog.Info("#任务# 任务id:{0}", tempBreakThroughTask.sn);
                            // The task only applies in a Normal battle whose level ID equals the
                            // task's levelId.
                            if (model.getBattleType() == BattleTypeEnum.Normal && model.initInfo.levelID == tempBreakThroughTask.levelId)
                            {
                                task = new HeroBreakThroughTask(tempBreakThroughTask, initInfo.heroId, model, this);
                            }
                        }
                        else
                        {
                            HotLog.Error("任务id:{0}在任务表中没有", confHero.heroTaskid[initInfo.breakTaskIndex]);
                        }
                    }
                    else
                    {
                        HotLog.Error("英雄:{0}的突破任务重数组长度不足,需要index:{1},总长度:{2}", confHero.sn, initInfo.breakTaskIndex, confHero.heroTaskid.Length);
                    }
                }
            }

            #endregion

            // Base Hp, atk and def all come from the same four inputs: rank, level, break count
            // and break hero level.
            Hp = BattleLogicUtils.getBaseHp(confHero, data.getRank(), data.getLevel(), data.breakCount, data.breakHeroLevel);
            // maxHp starts at base Hp; later bonuses raise maxHp, and Hp is set from it again near
            // the end of init.
            maxHp = Hp;
            maxPower = confHero.manaPool;
            atk = BattleLogicUtils.getBaseAtk(confHero, data.getRank(), data.getLevel(), data.breakCount, data.breakHeroLevel);
            def = BattleLogicUtils.getBaseDef(confHero, data.getRank(), data.getLevel(), data.breakCount, data.breakHeroLevel);
            skillLvl4Break = data.passiveSkillLv;
            this.model = model;
            minion = false;
            skillId = confHero.specialSkill;
            skillLevel = data.getSkillLevel();

            // A stored skill level of 0 is read as level 1.
            if (skillLevel == 0)
            {
                skillLevel = 1;
            }

            confStar = confHero.star;
            this.index = index;
            // Grade above 0 selects an evolve config whose sn is built from the hero's relation,
            // star and grade.
            if (data.getGrade() > 0)//觉醒
            {
                confHeroEvolve = ConfHeroEvolve.Get(BattleLogicUtils.getHeroEvoleSn(confHero.relation, confHero.star, data.getGrade()));
            }

            // Equipment data exists only when the equipment sn is positive.
            if (data.getEquipmentSn() > 0) //装备
            {
                equipmentSData = new EquipmentSData();
                equipmentSData.init(data.getEquipmentSn(), data.getEquipmentLevel(), data.getEquipmentRank());
            }
            addEquipmentData();//添加祝福加成
            int equipmentAdditionalSkill = getEquipmentAdditionalSkill();
            // The equipment's extra skill is set up at level 1.
            InitEquipmentAdditionalSkill(equipmentAdditionalSkill, 1);
            // A missing troop config skips all troop setup, leaving the troop buff and skill
            // fields untouched.
            confTroops = ConfTroops.Get(data.getTroopSn());
            if (confTroops != null)
            {
                // A stored troop level of 0 is treated as 1.
                int troopLevel = 1;
                if (data.getTroopLevel() != 0)
                {
                    troopLevel = data.getTroopLevel();
                }

                // The buff-up sn packs ID and level into one number, e.g. buffUpID 12 at level 7
                // gives 1207.
                confBuffUp = ConfBuffUp.Get(confTroops.buffUpID * 100 + troopLevel);
                if (data.getTroopGrade() > 0)//兵种突破
                {
                    // Same packing for troop evolve: evolveUpID times 100 plus the troop grade.
                    int troopsEvolverOnSn = confTroops.evolveUpID * 100 + data.getTroopGrade();
                    confTroopsEvolve = ConfTroopsEvolve.Get(troopsEvolverOnSn);
                }

                // Only troops of star 5 or more grant skills; the troop skill needs the level to
                // reach unlockLevel, and the talent skill needs the hero class to equal the
                // troop's main or minor class.
                if (confTroops.star >= 5)
                {
                    if (troopLevel >= confTroops.unlockLevel)
                    {
                        troopSkillId = confTroops.skillID;
                    }
                    else
                    {
                        troopSkillId = 0;
                    }

                    if (confHero.heroClass == confTroops.mainHeroClass || confHero.heroClass == confTroops.minorHeroClass)
                    {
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

            // 天赋技能
            bool effectTalent = true;//掉线中的玩家是否生效

            // effectTalent is set true just above, so the talent lookup runs here.
            if (effectTalent)
            {
                TalentPropInfo talentPropInfo = BattleLogicUtils.getTalentAddition(data.getTalents());
                talentsSkillId = talentPropInfo.skillId;
                talentsSkillLv = talentPropInfo.skillLevel;
                talentsAddDictionary = talentPropInfo.props;
            }
            // Talent bonus and troop buff are applied only after the talent and troop fields above
            // are filled.
            addTalentsBonus();
            addTroopBuff();

            if (model.getBattleTypeEnum() == BattleTypeEnum.WorldBoss)
            {
                // When useHeros is null, TryGetValue is not called and the count keeps its current
                // value; a missing key leaves it at 0.
                if (model.useHeros != null && !model.useHeros.TryGetValue(data.getHeroId(), out atkedWorldBossCount))
                {
                    atkedWorldBossCount = 0;
                }
                BattleBuff hurtBuffHero = BattleLogicUtils.getWorldBossHeroUseCountBuff_Atk(atkedWorldBossCount);
                addBuff(hurtBuffHero);
                addBuff4WorldBoss = new List<BattleUnitAddBuffAnimParam>();
                // Each list entry is whatever MBattleUnitAddBuffAnimParam holds right after the
                // preceding addBuff call.
                addBuff4WorldBoss.Add(MBattleUnitAddBuffAnimParam);
                BattleBuff mannaBuffHero = BattleLogicUtils.getWorldBossHeroUseCountBuff_Manna(atkedWorldBossCount);
                addBuff(mannaBuffHero);
                addBuff4WorldBoss.Add(MBattleUnitAddBuffAnimParam);
                BattleBuff hurtBuffDifficult = BattleLogicUtils.getWorldBossHeroDifficultBuff(model.difficultGrade);
                addBuff(hurtBuffDifficult);
                addBuff4WorldBoss.Add(MBattleUnitAddBuffAnimParam);
            }
            else if (model.getBattleTypeEnum() == BattleTypeEnum.QualifyingArena)
            {
                // Arena assist stats are added before Hp is reset, so the extra maxHp becomes
                // starting Hp.
                InitAssistData(initInfo);
            }

            // Copies the final maxHp, with all bonuses above, into current Hp.
            Hp = maxHp;
            realMId = confHero.realm;
            // A positive realm id loads the realm's active type and skill; BattleUnitDead branches
            // on that type (1, 2 or 3).
            if (realMId > 0)
            {
                ConfRealm xx = ConfRealm.Get(realMId);
                activeSkillType = xx.active;
                activeSkillId = xx.activeSkill;
            }

            // Resist buffs come from the hero's resist at level 1, its passive skill at the break
            // skill level when positive, and the troop talent skill when one was granted.
            InitResistBuff(confHero.resist, 1);
            if (skillLvl4Break > 0)
            {
                InitResistBuff(confHero.passiveSkill, skillLvl4Break);
            }

            if (troopTalentSkillId > 0)
            {
                InitResistBuff(troopTalentSkillId, 1);
            }
            setManaStack(confHero.manaStack);
            // Records atk after every bonus in init has been applied.
            atkInitValue = atk;
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("初始化己方英雄; pos:{0}, sn:{1}, atk:{2}, def:{3}, hp:{4}, powerAdd:{5}", data.getPositionId(), data.getConfId(), atk, def, Hp, powerAdd);
            }
            // Replaces the field's initial empty list with the list held by the init info.
            assistSkills = initInfo.assistSkills;

        }

        /// <summary>
        /// Adds to maxHp rather than Hp; init later copies maxHp into Hp.
        /// </summary>
        private void InitAssistData(BattleHeroInitInfo initInfo)
        {
            atk += initInfo.assistAtk;
            def += initInfo.assistDef;
            maxHp += initInfo.assistHp;
        }

        public override int getFamily()
        {
            return confHero.family;
        }

        /// <summary>
        /// Restores maxPower to the config mana pool.
        /// </summary>
        public override void resetMaxPowerConf()
        {
            maxPower = confHero.manaPool;
        }

        /// <summary>
        /// Returns the level field, not the level stored in data.
        /// </summary>
        public override int getLevel()
        {
            return level;
        }

        public int getRank()
        {
            return rank;
        }

        /// <summary>
        /// Adds power through the base method only, skipping the full-power check done in AddPower.
        /// </summary>
        public override void addPowerNoCheckBuff(int powerValue)
        {
            base.AddPower(powerValue);
        }

        public override void AddPower(int powerValue)
        {
            base.AddPower(powerValue);

            // Once power is full after the add, Impact44 checks its buff; "as" yields null if the
            // result is another type.
            if (isFullPower())
            {
                object executeRes = Impact44.CheckAddPowerBuff(this, model);
                MBattleUnitAddPowerAnimParam.sameTimeShow.Add(executeRes as Impact44AnimParam);
            }

            // Snapshot is taken after the add so the animation shows the new power.
            MBattleUnitAddPowerAnimParam.Mine = BattleUnitSnapshot.Allocate(this);
        }

        /// <summary>
        /// Does nothing beyond clearing the dead-animation param while Hp is above 0. dead_logic
        /// makes the trigger chain run once; a repeat call with Hp at 0 still strips buffs and
        /// logs, but shows no animation.
        /// </summary>
        public override void BattleUnitDead(bool realDead = true)
        {
            MBattleUnitDeadAnimParam = null;
            if (Hp > 0)
            {
                return;
            }
            bool needShow = !dead_logic;
            BattleUnitDeadAnimParam animParam = new BattleUnitDeadAnimParam();
            if (needShow)
            {
                // SetChild opens a nested queue so params added during the triggers below fall
                // under this dead animation; the BackParent call at the end closes it.
                HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(animParam, InFunPos.SetChild);
            }

            Hp = 0;
            if (!dead_logic)
            {
                dead_logic = true;
                // Realm active type 1 attacks on death, 3 sets a flag for later, and 2 clears
                // buffs through the logic manager.
                if (activeSkillType == 1)
                {
                    model.ActiveSkillAttack(this);
                    if (needShow)
                    {
                        animParam.ActiveSkillAttackDoEffectParam = model.ActiveSkillAttackDoEffectParam;
                    }
                }
                else if (activeSkillType == 3)
                {
                    setTriggerActiveSkill3(true);
                }
                else if (activeSkillType == 2)//特战死亡触发甩锅
                {
                    ManagerBase<BattleLogicManager>.inst().checkRealMSkill2ClearBuff(this, model);
                    if (clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(clearBuffEffectAnimParam);
                        clearBuffEffectAnimParam = null;
                    }
                }

                // Each dead-skill buff triggers its own attack; DeadSkillDoEffectParam is
                // overwritten each pass, so only the last buff's effect is kept.
                List<BattleBuff> deadBuffList = GetDeadSkillBuff();
                if (deadBuffList.Count > 0)
                {
                    for (int i = 0; i < deadBuffList.Count; i++)
                    {
                        BattleBuff deadBuff = deadBuffList[i];
                        model.DeadBuffSkillAttack(this, deadBuff);
                        if (needShow)
                        {
                            animParam.DeadSkillDoEffectParam = model.DeadBuffSkillAttackDoEffectParam;
                        }
                    }
                }

                // Each death-transfer buff goes to one alive friend picked by the model's random
                // source; if that friend resists, the buff is skipped and a resist animation is
                // shown.
                List<BattleBuff> deadTransfers = BattleLogicUtils.getDeadTransferBuff(this);

                if (deadTransfers != null && deadTransfers.Count > 0)
                {
                    List<AbstractBattleUnit> friends = model.getAliveFriend(this);
                    if (friends != null && friends.Count > 0)
                    {
                        for (int i = 0; i < deadTransfers.Count; i++)
                        {
                            BattleBuff transferBuff = deadTransfers[i];
                            // The result is used directly as an index into friends, so it stays
                            // within 0 to Count-1.
                            int index = model.rand.nextInt(model, friends.Count, BattleRandomType.RANDOM_BUFF_TRANSFER_FRIEND, transferBuff.getConf().sn);

                            AbstractBattleUnit nUnit = friends[index];
                            if (nUnit.IsResistDebuff(transferBuff.conf.resistGroup) || Impact452_ResistDebuffWithPossibility.getInstance().Execute(nUnit, model, transferBuff.conf))
                            {
                                if (needShow)
                                {
                                    animParam.sameTimeShow.Add(new AnimParam4Resist() { target = BattleUnitPos.Allocate(nUnit) });
                                }
                                continue;
                            }
                            transferBuff.setTargetHuman(nUnit);
                            nUnit.addBuff(transferBuff);
                            if (needShow)
                            {
                                animParam.sameTimeShow.Add(nUnit.MBattleUnitAddBuffAnimParam);
                            }
                        }
                    }
                }

                //死亡转移DOT buff
                var animSnapshotDot = Impact251_DotTransferOnDead.getInstance().Execute(model, this);
                if (needShow)
                {
                    animParam.sameTimeShow.Add(animSnapshotDot);
                }


                // Among this hero's Impact262 buffs, the first whose data1 is 2 deals data2 damage
                // to each living neighbour.
                List<BattleBuff> list_deadWithDamage = getBuffWithType((int)ImpactType.Impact262_Dot_Common);
                if (list_deadWithDamage != null && list_deadWithDamage.Count > 0)
                {
                    BattleBuff temp_deadWithDamage = null;
                    for (int i = 0; i < list_deadWithDamage.Count; i++)
                    {
                        if (list_deadWithDamage[i].getConf().data1 == 2)
                        {
                            temp_deadWithDamage = list_deadWithDamage[i];
                            break;
                        }
                    }
                    if (temp_deadWithDamage != null)
                    {
                        List<AbstractBattleUnit> targets = getNearTarget(false);
                        if (targets != null && targets.Count > 0)
                        {
                            for (int i = 0; i < targets.Count; i++)
                            {
                                AbstractBattleUnit target = targets[i];
                                // realDamage and playAnimDamage start at 0 and are read back after
                                // Hurt for the animation.
                                HurtParam hurt = new HurtParam { damage = temp_deadWithDamage.getConf().data2, realDamage = 0, playAnimDamage = 0, isSpecialSkill = true };
                                target.Hurt(hurt);
                                HurtDataAnimParam animHurt = new HurtDataAnimParam
                                {
                                    damage = hurt.playAnimDamage,
                                    playDamage = hurt.realDamage,
                                    confImpact = temp_deadWithDamage.getConf(),
                                    BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                                    hurtTarget = BattleUnitSnapshot.Allocate(target)
                                };
                                // The hurt list is created only when the first splash hit happens.
                                if (animParam.hurtDataAnimParamList == null)
                                {
                                    animParam.hurtDataAnimParamList = new List<HurtDataAnimParam>();
                                }
                                animParam.hurtDataAnimParamList.Add(animHurt);
                            }
                        }
                    }
                }

                var RestoresHealthToTeammates = Impact314_DeathRestoresHealthToTeammates.getInstance().Execute(this, model);
                if (RestoresHealthToTeammates != null)
                {
                    if (needShow)
                    {
                        animParam.sameTimeShow.Add(RestoresHealthToTeammates);
                    }
                }

                var animImpactStrongAbsorb = Impact362_StrongAbsorb.getInstance().TriggerTransferBuff(this, model);
                if (animImpactStrongAbsorb != null)
                {
                    if (needShow)
                    {
                        animParam.sameTimeShow.Add(animImpactStrongAbsorb);
                    }
                }

                var GoldenDemonMinion = GetMinionBySpecialType(BattleMinionSpecialType.GoldenDemonMinion);
                if (GoldenDemonMinion != null)
                {
                    var goldenDemonHostDead = ImpactDemonMinionDead.getInstance().ExecuteGoldenDemonHostDead(this, GoldenDemonMinion);
                    if (goldenDemonHostDead != null)//金色恶魔附身英雄
                    {
                        if (needShow)
                        {
                            animParam.sameTimeShow.Add(goldenDemonHostDead);
                        }
                    }
                }

                var trigger = Impact439_DeadHurt.getInstance().TriggerDead(this, model);
                if (trigger != null)
                {
                    // Unlike the earlier triggers, this result and the ones below are added even
                    // when needShow is false.
                    animParam.sameTimeShow.Add(trigger);
                }

                var addPowerDuringDisruptionDeath = Impact457_AddPowerDuringDisruptionDeath.getInstance().Execute(this, model);
                if (addPowerDuringDisruptionDeath != null)
                {
                    animParam.sameTimeShow.Add(addPowerDuringDisruptionDeath);
                }

                // A martyr buff ends its state on death and may return an animation to show.
                BattleBuff temp_marytyrBuff = getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0, false);
                if (temp_marytyrBuff != null)
                {
                    var addPowerDuringMarytyrDeath = Impact507_MartyrBuff.getInstance().ExitMartyrState(this, model, temp_marytyrBuff);
                    if (addPowerDuringMarytyrDeath != null)
                    {
                        animParam.sameTimeShow.Add(addPowerDuringMarytyrDeath);
                    }
                }

                var addPoweWhenEnemyDead = Impact526_AddPoweWhenEnemyDead.getInstance().Execute(this, model);
                if (addPoweWhenEnemyDead != null)
                {
                    animParam.sameTimeShow.Add(addPoweWhenEnemyDead);
                }
            }

            // Walks backwards so RemoveAt does not shift entries not yet visited; a null buff list
            // skips the loop. Types 3 and 4 stay, and STEAL_MANA buffs are removed without their
            // clear effect.
            for (int i = (buffs == null ? 0 : buffs.Count) - 1; i >= 0; --i)
            {
                BattleBuff curBuff = buffs[i];
                if (curBuff.getConf().buffType != 3 && curBuff.getConf().buffType != 4)//debuff不清理
                {
                    if (curBuff.getType() != (int)ImpactType.STEAL_MANA)
                    {
                        clearBuffEffect(curBuff, false, false);
                        if (needShow && clearBuffEffectAnimParam != null && clearBuffEffectAnimParam.isAddShow)
                        {
                            animParam.sameTimeShow.Add(clearBuffEffectAnimParam);
                            clearBuffEffectAnimParam = null;
                        }
                    }

                    buffs.RemoveAt(i);
                    BattleBuffsDicRemove(curBuff);
                }
            }

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("目标死亡;monster:{0}, position:{1}, sn:{2}, hp:{3}, power:{4}", false, getPosition(), getConfId(), Hp, power);
            }

            // The dead hero is recorded on the shared attack param, created on first use; realDead
            // false skips the death snapshot.
            if (needShow)
            {
                if (model.commonActtackParam == null)
                {
                    model.commonActtackParam = new CommonAttackAnimParam();
                }
                model.commonActtackParam.AddDeadHero(this);
                if (realDead)
                {
                    animParam.DeadBattleUnitSnapshot = BattleUnitSnapshot.Allocate(this);
                    animParam.IsRunning = false;
                }
                // CurQueue is read before BackParent, so it is the dead-animation node opened by
                // SetChild above.
                MBattleUnitDeadAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitDeadAnimParam;
                HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
                HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
            }

            // Detail log entry: fixed first value 2, then config id and position.
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog((int)BattleDetailLogType.DEAD, new int[] { 2, getConfId(), getPosition() }));
            }
        }

        /// <summary>
        /// Heroes ignore added attack rounds; the override does nothing.
        /// </summary>
        public override void addAttackRound(int num)
        {
        }

        /// <summary>
        /// Sets Power directly with no full-power check.
        /// </summary>
        public override void setPower(int power)
        {
            this.Power = power;
        }

        public override int getDef()
        {
            return def;
        }

        public override int getConfId()
        {
            return confHero.sn;
        }

        public override int getPosition()
        {
            return data.getPositionId();
        }

        public override void setPosition(int positionId)
        {
            data.setPositionId(positionId);
        }

        public int getIndex()
        {
            return index;
        }

        public void setIndex(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Neighbours are list entries next to pos: pos 0 takes only hs[1] when it exists, the last
        /// pos takes only hs[pos-1], and others take both, e.g. pos 2 of 5 gives hs[1] and hs[3]. A
        /// one-hero list gives no neighbours.
        /// </summary>
        public void initNear(int pos, List<BattleHero> hs)
        {
            nearTargets.Clear();
            if (pos == 0)
            {
                if (hs.Count > 1)
                {
                    BattleHero hero2 = hs[1];
                    nearTargets.Add(hero2);
                }
            }
            else if (pos == hs.Count - 1)
            {
                BattleHero hero1 = hs[pos - 1];
                nearTargets.Add(hero1);
            }
            else
            {
                BattleHero hero1 = hs[pos - 1];
                nearTargets.Add(hero1);
                BattleHero hero2 = hs[pos + 1];
                nearTargets.Add(hero2);
            }
        }

        /// <summary>
        /// Returns null when there are no neighbours, but an empty list when neighbours exist and
        /// none match; onlyDead picks heroes at Hp 0, otherwise living ones.
        /// </summary>
        public override List<AbstractBattleUnit> getNearTarget(bool onlyDead)
        {
            if (nearTargets.Count == 0)
            {
                return null;
            }
            var targets = new List<AbstractBattleUnit>();
            for (int i = 0; i < nearTargets.Count; i++)
            {
                BattleHero nearHero = nearTargets[i];
                if (nearHero.Hp == 0)
                {
                    if (onlyDead)
                    {
                        targets.Add(nearHero);
                    }
                }
                else
                {
                    if (!onlyDead)
                    {
                        targets.Add(nearHero);
                    }
                }
            }

            return targets;
        }

        /// <summary>
        /// Heroes are the player side, so both isMonster and isEnemy return false.
        /// </summary>
        public override bool isMonster()
        {
            return false;
        }

        public ConfHero getConf()
        {
            return confHero;
        }

        public override int getRelation()
        {
            return confHero.relation;
        }

        public override bool isEnemy()
        {
            return false;
        }
    }
}
