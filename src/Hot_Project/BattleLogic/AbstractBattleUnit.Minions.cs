/*
 * Handles healing, buff counters, minions (傀儡) and stat bonuses for a battle unit, as one part of
 * the partial AbstractBattleUnit class. In RecoverPro, impact handlers first adjust the heal
 * amount. The heal then becomes damage, is absorbed, or is split into HP and shield, and the HP
 * part is added through recoverNoBuff. Many methods here do not return their animation data. They
 * reset a field on the unit at the start (MBattleUnitRecoverProAnimParam, AddMinionAnimParam,
 * TriggerSkill4VanishOrAtkAnimParam, ImpactAddBuffAnimParams and others) and fill it during the
 * call, so the caller must read that field before the next call replaces it. AddMinion keeps
 * minionList newest-first and caps it at three by evicting from the end. addTalentsBonus and
 * addTroopBuff rescale atk, def and maxHp in place, so calling either again compounds the change.
 */
using System;
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    /**
     * 
     * 战斗单位
     */
    public abstract partial class AbstractBattleUnit
    {
        /// <summary>
        /// Adds value to Hp. If that goes above getMaxHp(), CureSwapToDamage may turn the overflow
        /// into damage, then Hp is clamped. The return value is cut to the HP actually gained only
        /// when the conversion succeeds. Example: max 100, Hp 90, value 30 gives Hp 120 and an
        /// overflow of 20. On success it returns 10 and Hp ends at 100. On failure it returns 30,
        /// although only 10 was gained.
        /// </summary>
        public int recoverNoMovie(int value, RecoverType recoverType = RecoverType.RecoverSkill)
        {
            // Cleared first so an animation from an earlier heal is not replayed; it stays null
            // unless the overflow conversion returns an Impact213AnimParam.
            MBattleUnitRecoverNoMovieAnimParam = null;
            // The pre-heal Hp is kept so the gained amount (getMaxHp() - oldHp) can be worked out
            // after Hp has been raised.
            oldHp = Hp;
            Hp += value;
            if (Hp > getMaxHp())
            {
                bool isSuccess;
                // This must run before the clamp below, because CureSwapToDamage measures the
                // overflow as Hp - getMaxHp() and would see zero after clamping.
                object t = CureSwapToDamage(recoverType, out isSuccess);
                MBattleUnitRecoverNoMovieAnimParam = t as Impact213AnimParam;
                if (isSuccess)//成功转换成溢出伤害
                    value = getMaxHp() - oldHp;
                // Hp is clamped whether or not the conversion succeeded; the overflow never stays
                // on the unit as extra HP.
                Hp = getMaxHp();
            }
            // Every heal, whatever its size, resets the rounds of the buff kinds these two helpers
            // handle; recoverNoBuff does the same.
            BattleLogicUtils.resetBuffRound_65(this);
            BattleLogicUtils.resetBuffRound89(this);

            // The logged Hp is the value after clamping, so it never shows the overflow.
            HotLog.Info("#治疗# 受到治疗; 是否怪物方:{0}, hp:{1}, maxHp:{2}, value:{3}, confId:{4}", isMonster(), Hp, maxHp, value, this.getConfId());

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("受到治疗; monser:{0}, hp:{1}, maxHp:{2}, value:{3}, confId:{4}", isMonster(), Hp, maxHp, value, this.getConfId());
            }
            if (model.pushLog)
            {
                // Detail record type 3 stores, in order: 1 for a monster or 2 otherwise, conf id,
                // position, the heal value and the resulting Hp.
                model.detailLogs.Add(new BattleServerDetailLog(3, //医疗详情
                    new int[] { isMonster() ? 1 : 2, //是否怪物方
                                        getConfId(),
                                        getPosition(),
                                        value,
                                        Hp }));
            }
            return value;
        }

        /// <summary>
        /// Only RecoverSkill heals can convert; any other type returns null with isSuccess false.
        /// The overflow passed on is positive because the only caller shown runs this after seeing
        /// Hp above the maximum. The result is returned untyped, and the caller casts it.
        /// </summary>
        private object CureSwapToDamage(RecoverType recoverType, out bool isSuccess)
        {
            isSuccess = false;
            if (recoverType != RecoverType.RecoverSkill)//只有治疗技能的回复转换溢出伤害
                return null;

            int cureOverFlowHpValue = Hp - getMaxHp();
            return Impact213_Cure_OverFlow_Make_Damage.getInstance().Execute(this, cureOverFlowHpValue, model, out isSuccess);
        }
        /// <summary>
        /// Same clamp and buff-round reset as recoverNoMovie, without overflow conversion or the
        /// HotLog line. It returns the requested value, not the HP actually gained. RecoverPro uses
        /// it for the HP share of a heal after the shield share has been taken out.
        /// </summary>
        public int recoverNoBuff(int value)
        {
            oldHp = Hp;
            Hp += value;
            if (Hp > getMaxHp())
            {
                Hp = getMaxHp();
            }
            BattleLogicUtils.resetBuffRound_65(this);
            BattleLogicUtils.resetBuffRound89(this);

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("受到治疗; monser:{0}, hp:{1}, maxHp:{2}, value:{3}, confId:{4}", isMonster(), Hp, maxHp, value, this.getConfId());
            }
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(3, //医疗详情
                    new int[] { isMonster() ? 1 : 2, //是否怪物方
                                        getConfId(),
                                        getPosition(),
                                        value,
                                        Hp }));
            }
            return value;
        }


        /// <summary>
        /// 祝福效果
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxShieldRate">受到治疗伤害转为护盾时，护盾值的上限为单位自身血量该配置表比例</param>
        /// <param name="realAddHp"></param> <!--实际产生的治疗值-->
        /// <param name="shieldAddHp"></param> <!--实际产生的护盾值-->
        /// <param name="realDamage"></param> <!--实际产生的伤害值-->
        public void RecoverPro(int value, int maxShieldRate, out int realAddHp, out int shieldAddHp, out int realDamage, out int animDamage, out int resetCount)
        {
            // RecoverPro runs in this order: Impact47 adjusts the heal, EnemyMinionAbsorbCure may
            // change it, and then exactly one of three outcomes applies. A cure-to-damage debuff
            // deals a percentage of the heal as damage. A backlash debuff deals fixed damage.
            // Otherwise the Impact362 check decides between full absorption and a normal heal.
            // Both debuff branches return early with shieldAddHp 0 and no HP added, while
            // realAddHp still reports the adjusted heal. All animations go into one fresh
            // AnimParam4SameTimeShow.
            MBattleUnitRecoverProAnimParam = new AnimParam4SameTimeShow();
            AnimParam4SameTimeShow sameShow = MBattleUnitRecoverProAnimParam;

            resetCount = 0;
            //用来播放动画的扣血量（真实伤害加上减伤显示的减伤爆字）
            realDamage = 0;
            animDamage = 0;

            //祝福伤害buff
            BattleBuff allCureToDamageDebuff = getAllCureToDamageDebuff();
            bool haveAllCureToDamageDebuff = (allCureToDamageDebuff != null);
            BattleBuff treatBacklashDebuff = getTreatBacklashDebuff();
            bool haveTreatBacklashDebuff = (treatBacklashDebuff != null);
            shieldAddHp = 0;
            // Impact47 receives the raw value and the cure-to-damage debuff (possibly null) and
            // writes the adjusted heal into realAddHp.
            object t47 = Impact47.getInstance().Execute(this, value, allCureToDamageDebuff, model, out realAddHp);   //治疗效果修改
            // EnemyMinionAbsorbCure sets MEnemyMinionAbsorbCureAnimParam, which is read on the
            // next step, so these two steps must stay in this order.
            realAddHp = EnemyMinionAbsorbCure(realAddHp);

            sameShow.Add(MEnemyMinionAbsorbCureAnimParam);

            Impact47AnimParam anim47 = t47 as Impact47AnimParam;
            if (anim47 != null)
                sameShow.Add(anim47);
            if (haveAllCureToDamageDebuff) //治疗转化伤害Debuff
            {
                // Example: a heal of 200 with data1 50 gives 100.0 damage; the cast truncates any
                // fraction. Hurt fills realDamage and playAnimDamage in the HurtParam, and they
                // are read back afterwards.
                float hurt = realAddHp * allCureToDamageDebuff.getConf().data1 / 100.0f;
                HurtParam hurtParam = new HurtParam { damage = (int)hurt, isSpecialSkill = true };
                Hurt(hurtParam);
                realDamage = hurtParam.realDamage;
                animDamage = hurtParam.playAnimDamage;
                return;
            }
            if (haveTreatBacklashDebuff) //治疗反噬
            {
                // Here data1 is used directly as damage, so the backlash does not depend on the
                // heal size.
                int hurt = treatBacklashDebuff.getConf().data1;
                HurtParam hurtParam = new HurtParam { damage = hurt, isSpecialSkill = true };
                Hurt(hurtParam);
                realDamage = hurtParam.realDamage;
                animDamage = hurtParam.playAnimDamage;
                return;

            }
            //检查治疗溢出转吸收效果
            bool allow;
            // Impact362 receives this unit's Impact362_StrongAbsorb buff, which may be null, and
            // the heal. When it sets allow to true the heal is fully absorbed (else branch). When
            // allow is false the heal proceeds normally.
            Impact362AnimParam anim362 = Impact362_StrongAbsorb.getInstance().Execute(this, model, getBuffWithType((int)ImpactType.Impact362_StrongAbsorb, 0), StrongAbsorbType.AbsorbHp, realAddHp, out allow) as Impact362AnimParam;
            if (anim362 != null)
                sameShow.Add(anim362);
            if (allow == false)
            {
                // The part of the heal above max HP becomes shield. Example: max 1000, Hp 900,
                // heal 300 gives 200 shield, and 100 goes to HP, which exactly fills it. With Hp
                // 500 the result is -200, which the next line raises to 0.
                shieldAddHp = realAddHp + Hp - getMaxHp();
                shieldAddHp = Math.Max(shieldAddHp, 0);
                realAddHp = realAddHp - shieldAddHp;
                shieldHp += shieldAddHp;
                // The cap applies to the unit's whole shield, including shield from earlier heals.
                // Example: max 1000, rate 30, shield 450 is 45% and above 30, so the shield
                // becomes 300. shieldAddHp still reports the uncapped addition.
                if ((float)shieldHp / (float)getMaxHp() * 100 > maxShieldRate) //限制护盾值上限
                {
                    float maxShieldHpValue = getMaxHp() * maxShieldRate;
                    maxShieldHpValue = maxShieldHpValue / 100;
                    shieldHp = (int)maxShieldHpValue;
                }
                // The HP share goes through recoverNoBuff, so it cannot trigger the
                // overflow-to-damage conversion of recoverNoMovie.
                recoverNoBuff(realAddHp);
                resetCount = TryToResetBuffRound(ResetBuffRoundConditionType.BeCured);
                AnimParam4Buffs shieldAnimParam = new AnimParam4Buffs();
                // The buff animation is built after the shield and HP have changed, so it shows
                // the new state.
                shieldAnimParam.Allocate(this, true);
                sameShow.Add(shieldAnimParam);
            }
            else
            {
                // When the heal is absorbed, both outputs are zeroed and neither HP nor shield
                // changes.
                realAddHp = 0;
                shieldAddHp = 0;
            }
        }


        /**
         * 受到治疗增加受击buff计数
         */
        private void addHurtBuffNum(int damage, out bool isAddHurtBuffNum)
        {
            // Adds one attacked count to each non-null buff in the AttachedNum group. The out flag
            // is true once at least one buff was counted. The friendly-side update below runs in
            // every case, even when this unit has no such buffs.
            isAddHurtBuffNum = false;
            List<BattleBuff> buffs;
            if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.AttachedNum, out buffs))
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    BattleBuff item = buffs[i];
                    if (item != null)
                    {
                        item.addAttackedNum();
                        isAddHurtBuffNum = true;
                    }
                }
            }

            //我方受到治疗,增加治疗buff
            BattleLogicUtils.addBuffNumOnAllFriend(model, this);
        }

        /**
         * 攻击增加攻击buff计数
         */
        public void addAttkBuffNum()
        {
            // Adds one attack count to every buff in the AttackNum group. A unit with no entry for
            // that group is left unchanged.
            List<BattleBuff> buffs;
            if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.AttackNum, out buffs))
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    buffs[i].addAttackNum();
                }
            }
        }


        /**
         * 技能克制格子效果
         */
        public object AddCellAtkBuffNum(List<int> impactSnList)
        {
            // Has two modes. With a null or empty sn list, it counts CellAtkNormal buffs. With a
            // list, it counts existing CellAtkSpecial buffs whose sn is listed and creates a new
            // buff for each sn that no existing buff matched. In both modes, CellAtkAll buffs get
            // an attack count. The returned queue is never null, but it may be empty.
            AnimParam4QueueShow queueShow = new AnimParam4QueueShow();
            bool hasChgAtkType = false;
            List<BattleBuff> buffs;

            if (impactSnList == null || impactSnList.Count <= 0) // 没有impactSnList的情况下,只处理CellType都是一样的情况
            {
                if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.CellAtkNormal, out buffs))
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        buffs[i].addAttackedNum();
                        hasChgAtkType = true;
                    }
                }
            }
            else  // 每种格子生成不同的ImpactSn的情况
            {
                // Matches are removed from this copy, while the Contains checks still read the
                // original list. Remove drops only one occurrence, so for the list [5,5,7] and one
                // existing buff with sn 5, the list [5,7] is left, and new buffs are created for 5
                // and 7.
                List<int> remainingImpactSnList = new List<int>(); // impactSnList中拆分，未使用的格子impactSn
                remainingImpactSnList.AddRange(impactSnList);

                if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.CellAtkSpecial, out buffs))
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        BattleBuff buff = buffs[i];
                        if (impactSnList.Contains(buff.conf.sn))
                        {
                            buff.addAttackedNum();
                            remainingImpactSnList.Remove(buff.conf.sn);
                            hasChgAtkType = true;
                        }
                    }
                }

                for (int i = 0; i < remainingImpactSnList.Count; i++) // 增加剩余技能克制格子的Debuff
                {
                    var tmpSn = remainingImpactSnList[i];
                    // An sn that has no config, or whose config is not of the CellAtkSpecial add
                    // type, is logged and skipped, so no buff is created for it.
                    ConfImpact impactConfig = ConfImpact.Get(tmpSn);
                    if (impactConfig == null)
                    {
                        HotLog.Error("配置错误:buff:{0}在表中找不到", tmpSn);
                        continue;
                    }
                    if (impactConfig.buffAdd != (int)BuffAtkAddEnum.CellAtkSpecial)
                    {
                        HotLog.Error("配置错误:buff:{0}的叠加类型必须是10", tmpSn);
                        continue;
                    }
                    // A new buff starts at level 1 with one attacked count already added. addBuff
                    // sets MBattleUnitAddBuffAnimParam, which is queued on the next line, so the
                    // two calls must stay together.
                    BattleBuff newBuff = new BattleBuff(impactConfig, 1);
                    newBuff.addAttackedNum();
                    addBuff(newBuff); // 添加到BattleBuff身上
                    queueShow.Add(MBattleUnitAddBuffAnimParam); // 播放动画
                }
            }
            // This runs in both modes and uses the attack counter (addAttackNum), not the attacked
            // counter used above.
            if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.CellAtkAll, out buffs))
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    buffs[i].addAttackNum();
                    hasChgAtkType = true;
                }
            }
            // hasChgAtkType is set only when an existing buff changed. Newly created buffs already
            // have their own add-buff animation queued.
            if (hasChgAtkType)
            {
                AnimParam4Buffs animParam = new AnimParam4Buffs();
                animParam.Allocate(this, false);
                queueShow.Add(animParam);
            }
            return queueShow;
        }

        /// <summary>
        /// 消失状态或不为原有属性
        /// </summary>
        public object AddVanishOrAtkBuffNum()
        {
            // Uses the same pattern as the normal branch of AddCellAtkBuffNum, but for the
            // CellVanishOrCommonAtk group. The result is a queue that is empty when this unit has
            // no buff in that group.
            AnimParam4QueueShow queueShow = new AnimParam4QueueShow();
            bool hasChgAtkType = false;

            List<BattleBuff> buffs;

            if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.CellVanishOrCommonAtk, out buffs))
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    buffs[i].addAttackedNum();
                    hasChgAtkType = true;
                }
            }
            if (hasChgAtkType)
            {
                AnimParam4Buffs animParam = new AnimParam4Buffs();
                animParam.Allocate(this, false);
                queueShow.Add(animParam);
            }
            return queueShow;
        }

        public void RewardFamilyMacroMechanismCheck(RewardFamilyTriggerType rewardFamilyTriggerType, int specialValue = -1)
        {
            // Reset first, so callers such as AddMinion can read Impact320AnimParam right after
            // this call and see only this check's result. The field stays null unless Impact320
            // returns an Impact320AnimParam.
            Impact320AnimParam = null;
            object t320 = Impact320_RewardFamilyMacroMechanism.getInstance().Execute(this, model, rewardFamilyTriggerType, specialValue);
            if (t320 != null)
            {
                Impact320AnimParam anim320 = t320 as Impact320AnimParam;
                if (anim320 != null)
                    this.Impact320AnimParam = anim320;
            }
        }

        public void TriggerNightmareOrIncubusSkill(int _damage)
        {
            // Nightmare targets come first, then incubus targets, merged into one list. A unit in
            // both lists is handled twice. HumanAnimParam4Hurt is created only when the first hit
            // lands, so it stays null when nobody was hit.
            HumanAnimParam4Hurt = null;
            List<AbstractBattleUnit> hitTargets = null;
            if (hitNightmareTargets.Count > 0)
            {
                hitTargets = new List<AbstractBattleUnit>();
                hitTargets.AddRange(hitNightmareTargets);
            }
            if (hitIncubusTargets.Count > 0)
            {
                if (hitTargets == null)
                    hitTargets = new List<AbstractBattleUnit>();
                hitTargets.AddRange(hitIncubusTargets);
            }

            if (hitTargets != null && hitTargets.Count > 0)
            {
                for (int i = 0; i < hitTargets.Count; i++)
                {
                    var hitUnit = hitTargets[i];
                    // Hp is read when each target is reached, so a unit listed twice and killed by
                    // its first hit is skipped the second time.
                    if (hitUnit.Hp > 0)
                    {
                        ConfImpact impactConf = null;
                        // The nightmare buff's conf is preferred over the incubus buff's. A living
                        // target with neither buff is skipped and takes no damage.
                        BattleBuff nightmareBuff = hitUnit.getBuffWithType((int)ImpactType.Impact369_Nightmare, 0);
                        if (nightmareBuff != null)
                        {
                            impactConf = nightmareBuff.conf;
                        }
                        else
                        {
                            var incubusBuff = hitUnit.getBuffWithType((int)ImpactType.Impact370_Incubus, 0);
                            if (incubusBuff != null)
                            {
                                impactConf = incubusBuff.conf;
                            }
                        }

                        if (impactConf != null)
                        {
                            int damage = _damage;
                            int aReadDamag;
                            {
                                // Each target takes the full _damage value, with hurtSource marked
                                // as NightmareOrIncubus so Hurt can tell these hits apart.
                                HurtParam hurtParam = new HurtParam { damage = damage, realDamage = 0, playAnimDamage = 0, isSpecialSkill = true, hurtSource = HurtSource.NightmareOrIncubus };
                                hitUnit.Hurt(hurtParam);
                                aReadDamag = hurtParam.realDamage;
                                damage = hurtParam.playAnimDamage;
                            }

                            {
                                // As written, the record's damage field takes the value from
                                // playAnimDamage and its playDamage field takes the value from
                                // realDamage, both read after Hurt ran.
                                HurtDataAnimParam hurtData = new HurtDataAnimParam { damage = damage, playDamage = aReadDamag, BattleUnitHurtAnimParam = hitUnit.MBattleUnitHurtAnimParam, hurtTarget = BattleUnitSnapshot.Allocate(hitUnit), confImpact = impactConf };
                                if (HumanAnimParam4Hurt == null)
                                {
                                    HumanAnimParam4Hurt = new AnimParam4Hurt();
                                }
                                HumanAnimParam4Hurt.AddHurtAnim(hurtData);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 增加行动次数 或 攻击乘以倍数
        /// 回合结束
        /// </summary>
        public void CheckVanishOrAtkBuff()
        {
            // Reset first, so it stays null when no buff triggers this round. Each buff in the
            // CellVanishOrCommonAtk group runs its trigger, and each animation that trigger
            // produced is collected.
            TriggerSkill4VanishOrAtkAnimParam = null;
            List<BattleBuff> buffs;
            if (buffLayerChgDic.TryGetValue(BuffAtkAddEnum.CellVanishOrCommonAtk, out buffs))
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    BattleBuff item = buffs[i];
                    if (item != null)
                    {
                        item.TriggerVanishOrAtkSkill(model, this);

                        if (item.TriggerVanishOrAtkSkillAnimParam != null)
                        {
                            // The anim param is shared by every buff that triggers this round, so
                            // each triggering buff's animation is kept.
                            if (TriggerSkill4VanishOrAtkAnimParam == null)
                                TriggerSkill4VanishOrAtkAnimParam = new TriggerSkillAnimParam();
                            if (TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams == null)
                                TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams = new List<BattleSkillDoEffectAnimParam>();

                            TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams.Add(item.TriggerVanishOrAtkSkillAnimParam);

                        }
                        else if (item.Impact279AnimParam != null)
                        {
                            // This branch is an else-if, so a buff that produced both a skill
                            // animation and an Impact279 animation contributes only the skill one.
                            // The lists are created on first use.
                            if (TriggerSkill4VanishOrAtkAnimParam == null)
                                TriggerSkill4VanishOrAtkAnimParam = new TriggerSkillAnimParam();
                            if (TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams == null)
                                TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams = new List<Impact279AnimParam>();

                            TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams.Add(item.Impact279AnimParam);
                        }


                    }
                }
            }
        }

        /// <summary>
        /// debuff蔓延
        /// </summary>
        public void CheckSpreadDebuff()
        {
            // Spreading needs an Impact290_TriggerSkill_Debuff buff with a nonzero buffGroup and a
            // successful roll. The rate is indexed by level minus one, so level 1 uses rate[0].
            // The list stays null when the roll fails and is empty when no other unit is near.
            ImpactAddBuffAnimParams = null;
            var spreadBuff = getBuffWithType((int)ImpactType.Impact290_TriggerSkill_Debuff, 0);
            if (spreadBuff != null && spreadBuff.getConf().buffGroup != 0)
            {
                var conf = spreadBuff.getConf();
                if (BattleLogicUtils.isSuccess(model, conf.rate[spreadBuff.getLevel() - 1], model.rand, BattleRandomType.ImpactRandomSuccess, conf.sn))
                {
                    ImpactAddBuffAnimParams = new List<BaseBattleImpactAnimParam>();
                    var targets = getNearTarget(false);
                    for (int i = 0; i < targets.Count; i++)
                    {
                        var target = targets[i];
                        if (target != this)
                        {
                            // Each neighbour gets the same conf and level as this unit's debuff,
                            // with this unit passed as the source.
                            var animParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, conf, spreadBuff.getLevel(), this, model);
                            // Results that are not BaseBattleImpactAnimParam are added as null
                            // entries.
                            ImpactAddBuffAnimParams.Add(animParam as BaseBattleImpactAnimParam);
                        }
                    }
                }
            }

        }

        /**
         * 判断是否满power
         */
        public bool isFullPower()
        {
            // A maximum of zero or less means the unit has no power bar, so it never counts as
            // full, even though its power is then always at or above that maximum.
            if (getMaxPower() > 0 && getPower() >= getMaxPower())
            {
                return true;
            }
            return false;
        }

        /************************************************************
		* 傀儡相关操作
		************************************************************/

        public List<BattleMinion> getMinionFullList()
        {
            // Returns the live list, not a copy. getMinionList returns the same object, so changes
            // made by callers alter this unit's minions.
            return minionList;
        }


        public List<BattleMinion> getMinionList()
        {
            return minionList;
        }

        public List<BattleMinion> getFriendMinionList()
        {
            // Builds a new list on each call, keeping only non-demon minions in list order (newest
            // first).
            List<BattleMinion> minlist = new List<BattleMinion>();
            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                if (!minion.IsDemon)
                {
                    minlist.Add(minion);
                }
            }
            return minlist;
        }

        public List<BattleMinion> GetDemonMinionList()
        {
            List<BattleMinion> minlist = new List<BattleMinion>();
            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                if (minion.IsDemon)
                {
                    minlist.Add(minion);
                }
            }
            return minlist;
        }

        /// <summary>
        /// Counts demon minions without building a list, unlike GetDemonMinionList.
        /// </summary>
        public int GetDemonMinionCount()
        {
            int count = 0;
            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                if (minion.IsDemon)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetMinionCountWithId(int minionSn)
        {
            // Matches on config.sn, so several minions made from the same config all count.
            int count = 0;
            for (int i = 0; i < minionList.Count; i++)
            {
                if (minionList[i].config.sn == minionSn)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 根据类型获取傀儡
        /// </summary>
        public BattleMinion GetMinionBySpecialType(BattleMinionSpecialType minionSpecialType)
        {
            // Returns the first living match from index 0. Because AddMinion inserts at the front,
            // this is the most recently added one. It returns null when there is no living match.
            for (int i = 0; i < minionList.Count; i++)
            {
                if (minionList.Count <= 0)
                {
                    break;
                }
                BattleMinion minion = minionList[i];
                if (minion.MinionSpecialType == minionSpecialType && minion.Hp > 0)
                {
                    return minion;
                }
            }
            return null;
        }

        public List<BattleMinion> GetMinionListBySpecialType(BattleMinionSpecialType minionSpecialType)
        {
            // Unlike GetMinionBySpecialType, this includes minions whose Hp is 0 or less.
            List<BattleMinion> resultList = new List<BattleMinion>();
            for (int i = 0; i < minionList.Count; i++)
            {
                if (minionList.Count <= 0)
                {
                    break;
                }
                BattleMinion minion = minionList[i];
                if (minion.MinionSpecialType == minionSpecialType)
                {
                    resultList.Add(minion);
                }
            }
            return resultList;
        }

        public int GetMinionCountBySpecialType(BattleMinionSpecialType minionSpecialType)
        {
            // Counts every minion of the type, alive or not, matching what
            // GetMinionListBySpecialType returns.
            int count = 0;
            for (int i = 0; i < minionList.Count; i++)
            {
                if (minionList.Count <= 0)
                {
                    break;
                }
                if (this.minionList[i].MinionSpecialType == minionSpecialType)
                {
                    count++;
                }
            }
            return count;
        }

        /**
         * 添加傀儡
         */
        public bool AddMinion(BattleMinion addMinion, AbstractBattleUnit mine = null, bool isFromCopy = false, bool isRecursion = false)
        {
            //处理溢出傀儡的逻辑
            if (!isRecursion || AddMinionAnimParam == null)
            {
                // AddMinion runs gate checks that can refuse the minion with false, inserts it at
                // the front, may add copies, evicts from the end down to three, and then runs
                // reward and breakthrough hooks. A new animation record is made unless this is a
                // recursive call and one already exists; in that case, nested adds collect into
                // the caller's record.
                AddMinionAnimParam = new BattleUnitAddMinionAnimParam
                {
                    t = BattleUnitPos.Allocate(this),
                    MinionInfoAnimParamList = new List<BattleUnitAddMinionAnimParam.MinionInfoAnimParam>(),
                    RemoveMinionIds = new List<int>()
                };
            }

            //如果是恶魔傀儡，则要判断是否有抵挡恶魔召唤buff
            if (addMinion.IsDemon)
            {
                // A resisted demon summon returns false before the list changes; the animation
                // shows only the resist.
                if (BattleLogicUtils.isResistDemonMinion(this))
                {
                    AddMinionAnimParam.sameTimeShow.Add(new AnimParam4Resist
                    {
                        target = BattleUnitPos.Allocate(this)
                    });
                    return false;
                }
                // These two impacts run only for demon minions that were not resisted, and they
                // run before the minion is inserted.
                var t413 = Impact413_AddDemonMinionRecoverHp.getInstance().Execute(this, model);
                if (t413 != null)
                    AddMinionAnimParam.sameTimeShow.Add(t413);

                var t556 = Impact556_AddBuffWhenEnemySummonDemonMinion.getInstance().Execute(addMinion, model);
                if (t556 != null)
                    AddMinionAnimParam.sameTimeShow.Add(t556);
            }
            else
            {
                //召唤传送门
                object t459 = Impact459_MinionPortalDebuff.getInstance().Execute(addMinion, this, model, out bool stopAddMinion);
                // The portal impact's animation is kept only when it stops the summon; otherwise
                // its result is dropped.
                if (stopAddMinion)
                {
                    if (t459 != null)
                        AddMinionAnimParam.sameTimeShow.Add(t459);
                    return false;
                }

                //召唤受残缺伤害
                object t397 = Impact397_RealHurtByAddMinion.getInstance().Execute(this, model, out bool isHurt);
                // When the summon causes the hurt effect, the minion is refused and not added.
                if (isHurt)
                {
                    if (t397 != null)
                        AddMinionAnimParam.sameTimeShow.Add(t397);
                    return false;
                }

                //随从,大魔王添加傀儡,给自己增加效果
                object t434 = Impact434_AddMinionTriggerSkill.getInstance().TriggerAddMinion(addMinion, this, model);
                if (t434 != null)
                    AddMinionAnimParam.sameTimeShow.Add(t434);

                //节日怪物
                object t435 = Impact435_ChristmasMinionAddPower.getInstance().TriggerAddMinion(addMinion, this, model);
                if (t435 != null)
                    AddMinionAnimParam.sameTimeShow.Add(t435);
            }

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("增加傀儡; monser:{0}, hp:{1}, pos:{2}, confId:{3}", isMonster(), addMinion.Hp, this.getPosition(), this.getConfId());
            }

            // Newest first: the cap loop below removes from the end, so the oldest are evicted
            // first. Example: [C,B,A] plus D gives [D,C,B,A], and A is removed.
            minionList.Insert(0, addMinion);
            AddMinionAnimParam.MinionInfoAnimParamList.Add(GetMinionInfoAnimParam(addMinion));


            // Copies are not made for minions that are themselves copies, which stops a copy from
            // copying itself again. A non-demon summon gains one extra copy when this unit has
            // resist buff 209 or an Add_One_Minion_Additional_209 buff. The copy is rebuilt from
            // config, father and god father, so it starts fresh.
            if (!isFromCopy)
            {
                //判断复制傀儡,如果召唤的是恶魔傀儡,则不能复制.
                if (GetResistBuff(209) != null || getBuffWithType((int)ImpactType.Add_One_Minion_Additional_209) != null)
                {
                    if (!addMinion.IsDemon)
                    {
                        //创建一个新的傀儡出来,只能做到一部分属性,因为傀儡的数据没有存下来.
                        BattleMinion minion = new BattleMinion(addMinion.config, addMinion.getFather(), addMinion.getGodFather(), model);
                        minionList.Insert(0, minion);
                        AddMinionAnimParam.MinionInfoAnimParamList.Add(GetMinionInfoAnimParam(minion));
                        if (Loggers.battleLogger.isDebugEnabled())
                        {
                            Loggers.battleLogger.debug("复制傀儡; monser:{0}, hp:{1}, pos:{2}, confId:{3}", isMonster(), minion.Hp, this.getPosition(), this.getConfId());
                        }
                    }
                }
            }

            // This path works on another unit, mine. If mine has resist buff 297 and holds a
            // minion whose sn equals that buff's data1, then data2 copies are made, or one copy
            // when data2 is 0. These copies keep ConfImpact207.
            if (!isFromCopy && mine != null && addMinion.ConfImpact207 != null)
            {
                var debuff = mine.GetResistBuff(297);
                if (debuff != null && mine.GetMinionWithId(debuff.conf.data1) != null)
                {
                    int copyCount = debuff.conf.data2 == 0 ? 1 : debuff.conf.data2;
                    for (int i = 0; i < copyCount; i++)
                    {
                        BattleMinion minion = new BattleMinion(addMinion.config, addMinion.getFather(), addMinion.getGodFather(), model)
                        {
                            ConfImpact207 = addMinion.ConfImpact207
                        };
                        minionList.Insert(0, minion);
                        AddMinionAnimParam.MinionInfoAnimParamList.Add(GetMinionInfoAnimParam(minion));
                        if (Loggers.battleLogger.isDebugEnabled())
                        {
                            Loggers.battleLogger.debug("复制傀儡; monser:{0}, hp:{1}, pos:{2}, confId:{3}", isMonster(), minion.Hp, this.getPosition(), this.getConfId());
                        }
                    }
                }
            }

            // Evicts until three remain. Copies are also inserted in front, so with enough copies
            // the newly added minion itself can be evicted, and the method still returns true.
            // Example: holding 3, one add plus one copy gives 5, so the two oldest go.
            while (minionList.Count > 3) //限制创建 傀儡个数限制
            {
                int lastIndex = minionList.Count - 1;

                AddMinionAnimParam.RemoveMinionIds.Add(minionList[lastIndex].id);

                BattleMinion lastMinion = minionList[lastIndex];
                // DemonDeath runs before the minion leaves the list. Its buffs are cleared after
                // removal, and every animation this produces is collected.
                lastMinion.DemonDeath();
                removeMinion(lastIndex);
                object t394 = lastMinion.ClearMinionBuff();
                if (t394 != null)
                    AddMinionAnimParam.sameTimeShow.Add(t394);
                if (lastMinion.ClearBuffAnimParam != null)
                    AddMinionAnimParam.sameTimeShow.Add(lastMinion.ClearBuffAnimParam);
                if (lastMinion.impactDemonMinionDeadAnimParam != null)
                    AddMinionAnimParam.sameTimeShow.Add(lastMinion.impactDemonMinionDeadAnimParam);
                if (lastMinion.impactDemonMinionDeadSameTimeAnimParam != null)
                    AddMinionAnimParam.sameTimeShow.Add(lastMinion.impactDemonMinionDeadSameTimeAnimParam);
            }
            // Runs after eviction, so the friend count passed in reflects the capped list.
            RewardFamilyMacroMechanismCheck(RewardFamilyTriggerType.MinionCount, getFriendMinionList().Count);
            if (Impact320AnimParam != null)
            {
                AddMinionAnimParam.sameTimeShow.Add(Impact320AnimParam);
            }
            // These hooks get the added minion and the final list, even if eviction removed that
            // minion.
            HeroBreakThroughManager.BreakthroughMission(addMinion, model);
            HeroBreakThroughManager.GaneshaBreakTask(minionList, model);
            HeroBreakThroughManager.AddAndTransDemonMinionTask(model, addMinion);

            return true;
        }

        /// <summary>
        /// Walks the index pairs from last to first and swaps minionList[addIndex] with
        /// minionList[replaceIndex]. A pair is skipped when the two indexes are equal or when
        /// replaceIndex is out of range. replaceIndexList needs at least as many entries as
        /// addIndexList, and each addIndex must be valid. Example: add [0], replace [2] swaps the
        /// first and third minions.
        /// </summary>
        public void RefreshReplaceMinionList(List<int> addIndexList, List<int> replaceIndexList)
        {
            if (addIndexList != null && replaceIndexList != null)
            {
                int count = minionList.Count;
                for (int i = addIndexList.Count - 1; i >= 0; i--)
                {
                    int replaceIndex = replaceIndexList[i];
                    int addIndex = addIndexList[i];
                    if (addIndex != replaceIndex && replaceIndex < count)
                    {
                        BattleMinion minion = minionList[addIndex];
                        minionList[addIndex] = minionList[replaceIndex];
                        minionList[replaceIndex] = minion;
                    }
                }
            }
        }

        /**
         * 根据不同id获取傀儡
         */
        public BattleMinion GetMinionWithId(int minionSn)
        {
            // Returns the first match, which is the newest minion with that sn; otherwise null.
            for (int i = 0; i < minionList.Count; i++)
            {
                if (minionList[i].config.sn == minionSn)
                {
                    return minionList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 拼装动画信息
        /// </summary>
        private BattleUnitAddMinionAnimParam.MinionInfoAnimParam GetMinionInfoAnimParam(BattleMinion addMinion)
        {
            // A null minion gives null. IsMinion and Father are filled only when the minion has a
            // father, and GodFather only when it has a god father.
            if (addMinion == null)
                return null;
            BattleUnitAddMinionAnimParam.MinionInfoAnimParam minionInfoAnimParam = new BattleUnitAddMinionAnimParam.MinionInfoAnimParam
            {
                MinionId = addMinion.id,
                MinionSn = addMinion.getConfId(),
                Inherit = addMinion.Inherit,
                MinionSpecialType = addMinion.MinionSpecialType,
                skillEffect = addMinion.skillEffect,
                minionSnapshot = BattleMinionSnapshot.Allocate(addMinion)
            };

            AbstractBattleUnit abstractBattleUnit = addMinion.getFather();
            AbstractBattleUnit godAbstractBattleUnit = addMinion.getGodFather();

            if (abstractBattleUnit != null)
            {
                minionInfoAnimParam.IsMinion = abstractBattleUnit.isMinion();
                minionInfoAnimParam.Father = BattleUnitPos.Allocate(addMinion.getFather());
            }

            if (godAbstractBattleUnit != null)
            {
                minionInfoAnimParam.GodFather = BattleUnitPos.Allocate(godAbstractBattleUnit);
            }

            return minionInfoAnimParam;
        }

        /// <summary>
        /// An out-of-range index is ignored instead of throwing.
        /// </summary>
        public void removeMinion(int index)
        {
            if (index < 0 || index >= minionList.Count)
            {
                return;
            }
            if (minionList.Count > 0)
            {
                minionList.RemoveAt(index);
            }
        }

        /************************************************************
		* 获取相关属性
		************************************************************/

        public virtual AbstractBattleUnit getGodFather()
        {
            // Virtual; in this base version there is no god father, so it returns null.
            return null;
        }

        public virtual AbstractBattleUnit getFather()
        {
            // Virtual; in this base version there is no father, so it returns null.
            // GetMinionInfoAnimParam checks for null before using the result.
            return null;
        }

        /**
        * 是否傀儡
        * param Minion
        */
        public bool isMinion()
        {
            return minion;
        }

        /**
         * 是否傀儡
         * param Minion
         */
        public void setMinion(bool minion)
        {
            this.minion = minion;
        }

        public int getCommonSkillId()
        {
            return commonSkillId;
        }


        public bool isDead()
        {
            return dead;
        }

        public void setDead(bool dead)
        {
            this.dead = dead;
        }

        /// <summary>
        /// Sets the separate dead_logic flag; it does not change the dead flag that isDead reads.
        /// </summary>
        public void SetDeadLogic(bool dead)
        {
            dead_logic = dead;
        }

        public int getTalentsSkillId()
        {
            return talentsSkillId;
        }

        public void setTalentsSkillId(int talentsSkillId)
        {
            this.talentsSkillId = talentsSkillId;
        }

        public int getTalentsSkillLv()
        {
            return talentsSkillLv;
        }

        public void setTalentsSkillLv(int talentsSkillLv)
        {
            this.talentsSkillLv = talentsSkillLv;
        }

        public Dictionary<TalentStateType, int> getTalentsAddDictionary()
        {
            return talentsAddDictionary;
        }

        /// <summary>
        /// ghost状态死亡
        /// </summary>
        public void deadGhost()
        {
            // Only sets the flag; playGhostToNormal clears it later along with TalentSuccess and
            // isSkillRevive.
            isGhost = true;
        }

        //ghost状态变为正常
        public void playGhostToNormal()
        {
            // Does nothing for a unit that is not in the ghost state, so TalentSuccess and
            // isSkillRevive are reset only when leaving that state.
            if (isGhost)
            {
                isGhost = false;
                TalentSuccess = false;
                isSkillRevive = false;
            }
        }

        public void addTalentsBonus()
        {
            // Flat bonuses start at 0 and rates at 100 percent. Rate entries are divided by 100
            // with integer division before they are added, so 1550 adds 15 and 99 adds nothing.
            // Matching entries add up, and a key not listed below is ignored.
            int atkNum = 0;        //天赋加成的ATK固定值
            int atkRate = 100;    //天赋加成的ATK百分比
            int hpNum = 0;        //天赋加成的Hp固定值
            int hpRate = 100;        //天赋加成的Hp百分比
            int defNum = 0;        //天赋加成的防御力固定值
            int defRate = 100;        //天赋加成的防御力百分比
            int reviceAddRate = 0;    //天赋加成的治疗力百分比
            int powerAddRate = 0;    //天赋加成的力量上升力百分比
            int critAddRate = 0;    //天赋加成的暴击治疗力百分比
            foreach (KeyValuePair<TalentStateType, int> kvp in talentsAddDictionary)
            {
                TalentStateType talentState = kvp.Key;
                int talentValue = kvp.Value;
                if (talentState == TalentStateType.AtkNum)
                {
                    atkNum += talentValue;
                }
                else if (talentState == TalentStateType.HpNum)
                {
                    hpNum += talentValue;
                }
                else if (talentState == TalentStateType.DefNum)
                {
                    defNum += talentValue;
                }
                else if (talentState == TalentStateType.AtkRate)
                {
                    atkRate += talentValue / 100;
                }
                else if (talentState == TalentStateType.HpRate)
                {
                    hpRate += talentValue / 100;
                }
                else if (talentState == TalentStateType.DefRate)
                {
                    defRate += talentValue / 100;
                }
                else if (talentState == TalentStateType.ReviceAddRate)
                {
                    reviceAddRate += talentValue / 100;
                }
                else if (talentState == TalentStateType.PowerAddRate)
                {
                    powerAddRate += talentValue / 100;
                }
                else if (talentState == TalentStateType.CritAddRate)
                {
                    critAddRate += talentValue / 100;
                }
            }

            //天赋加成计算 增加英雄进化
            int buff1 = 0, buff2 = 0, buff3 = 0, buff4 = 0;
            // Hero evolve buff1, buff2 and buff3 add percentage points to the atk, def and hp
            // rates; buff4 adds straight to powerAdd.
            if (confHeroEvolve != null)
            {
                buff1 += confHeroEvolve.buff1;
                buff3 += confHeroEvolve.buff3;
                buff2 += confHeroEvolve.buff2;
                buff4 += confHeroEvolve.buff4;
            }
            // The flat bonus is added after scaling, so it is not multiplied. Example: atk 1000,
            // rate 115, buff1 5, flat 50 gives 50 + 1000*120/100 = 1250.
            atk = atkNum + (atk) * (atkRate + buff1) / 100;
            maxHp = hpNum + (maxHp) * (hpRate + buff3) / 100;
            def = defNum + (def) * (defRate + buff2) / 100;
            // Healing, power and crit bonuses are added, not multiplied.
            reviceAdd = reviceAdd + reviceAddRate;
            powerAdd = powerAdd + powerAddRate + buff4;
            critAdd = critAdd + critAddRate;
        }

        public void addTroopBuff()
        {
            // Each rate starts at 100 plus ConfBuffUp's percentage. Troop evolve adds its own
            // percentage when it exists, and a qualifying talent adds buff8 to buff10. Example:
            // atk 1000, buff1 10, atkUP 5, atkPer 3 gives a rate of 118, so atk becomes 1180.
            // Nothing changes without ConfBuffUp data.
            int rate = 100;
            ConfBuffUp confData = getTroopBuffData();
            if (confData != null)
            {
                int atkPer = 0, defPer = 0, hpPer = 0;
                if (IsTroopTalentBuffUp())
                {
                    atkPer = confData.buff8;
                    defPer = confData.buff9;
                    hpPer = confData.buff10;
                }

                ConfTroopsEvolve confTroopsEvolve = this.getTroopEvolveData();

                if (confTroopsEvolve != null)
                {
                    rate += confData.buff1 + confTroopsEvolve.atkUP + atkPer;
                    atk = atk * rate / 100;
                    rate = 100 + confData.buff2 + confTroopsEvolve.defUP + defPer;
                    def = def * rate / 100;
                    rate = 100 + confData.buff3 + confTroopsEvolve.hpUP + hpPer;
                    maxHp = maxHp * rate / 100;
                    reviceAdd = reviceAdd + confData.buff4 + confTroopsEvolve.healthUP;
                    critAdd = critAdd + confData.buff5 + confTroopsEvolve.critUP;
                    powerAdd = powerAdd + confData.buff6 + confTroopsEvolve.manaUP;
                    rangerDamage = rangerDamage + confData.buff7 + confTroopsEvolve.penetrateUP;
                }
                else
                {
                    rate += confData.buff1 + atkPer;
                    atk = atk * rate / 100;
                    rate = 100 + confData.buff2 + defPer;
                    def = def * rate / 100;
                    rate = 100 + confData.buff3 + hpPer;
                    maxHp = maxHp * rate / 100;
                    reviceAdd = reviceAdd + confData.buff4;
                    critAdd = critAdd + confData.buff5;
                    powerAdd = powerAdd + confData.buff6;
                    rangerDamage = rangerDamage + confData.buff7;
                }
            }
        }

        /// <summary>
        /// Returns true only when the troop config exists, the troop has at least 5 stars, the unit
        /// is a BattleHero or BattleMonster with a hero config, and that hero's class equals the
        /// troop's main or minor class.
        /// </summary>
        private bool IsTroopTalentBuffUp()
        {
            ConfTroops confTroops = getTroopsData();
            if (confTroops == null)
                return false;
            if (confTroops.star < 5)
                return false;
            ConfHero confHero = null;

            //获取英雄职业
            BattleHero hero = this as BattleHero;
            if (hero != null)
            {
                confHero = hero.getConf();
            }
            else
            {
                BattleMonster monster = this as BattleMonster;
                if (monster != null)
                {
                    confHero = monster.getConfHero();
                }
                else
                {
                    return false;
                }
            }
            if (confHero == null)
            {
                return false;
            }
            if (confHero.heroClass != confTroops.mainHeroClass && confHero.heroClass != confTroops.minorHeroClass)
            {
                return false;
            }

            return true;
        }

        //------------------------------------------------------------------
        //判断傀儡是否是治愈傀儡
        //------------------------------------------------------------------
        private bool IsRecoverMinion(BattleMinion item)
        {
            // Returns true for a RecoverMinion-type item. It also returns true, whatever the item,
            // when this unit has resist buff 210 whose data3 is 1, so it can return true for a
            // null item.
            if (item != null && item.MinionSpecialType == BattleMinionSpecialType.RecoverMinion)
                return true;

            BattleBuff battleBuff = this.GetResistBuff(210);
            if (battleBuff != null)
            {
                ConfImpact impact = battleBuff.conf;
                if (impact != null && impact.data3 == 1)
                    return true;
            }
            return false;
        }

        public bool haveGoodBuff()
        {
            // Checks buffType2 only. getAllDeBuffCount and getAllDebuff also count buffType 2, so
            // these two checks can disagree for the same buff.
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getConf().buffType2 == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool haveDeBuff()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getConf().buffType2 == 2)
                {
                    return true;
                }
            }
            return false;
        }

        public int getGoodBuffCount()
        {
            int count = 0;
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getConf().buffType2 == 1)
                {
                    count += 1;
                }
            }
            return count;
        }

        public int getDeBuffCount()
        {
            int count = 0;
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getConf().buffType2 == 2)
                {
                    count += 1;
                }
            }
            return count;
        }


        /// <summary>
        /// A buff counts once even when both buffType and buffType2 are 2.
        /// </summary>
        public int getAllDeBuffCount()
        {
            int count = 0;
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getConf().buffType == 2 || buff.getConf().buffType2 == 2)
                {
                    count += 1;
                }
            }
            return count;
        }

        public List<BattleBuff> getAllDebuff()
        {
            List<BattleBuff> debuffs = new List<BattleBuff>();
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getConf().buffType == 2 || buff.getConf().buffType2 == 2)
                {
                    debuffs.Add(buff);
                }
            }
            return debuffs;
        }

        public List<BattleBuff> getAllClearableDebuff()
        {
            List<BattleBuff> debuffs = new List<BattleBuff>();
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                // A buff with 0 in buffType or buffType2, or one with IsProtectFromClear set, is
                // never returned. Among the rest, the same either-field debuff test as
                // getAllDebuff applies.
                if (buff.getConf().buffType != 0 && buff.getConf().buffType2 != 0 && !buff.IsProtectFromClear)//光环buff类型不能清除、驱散
                {
                    if (buff.getConf().buffType == 2 || buff.getConf().buffType2 == 2)
                    {
                        debuffs.Add(buff);
                    }
                }
            }
            return debuffs;
        }

        /// <summary>
        /// Counts buffs whose buffType2 is 1 or 2; buffType is not checked.
        /// </summary>
        public int getBuffAndDebuffCount()
        {
            int count = 0;
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getConf().buffType2 == 1 || buff.getConf().buffType2 == 2)
                {
                    count += 1;
                }
            }
            return count;
        }
    }
}
