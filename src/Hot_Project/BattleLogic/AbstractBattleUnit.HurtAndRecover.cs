/*
 * Applies incoming damage and healing to a battle unit and records, for playback, what each step
 * produced. Hurt registers a hurt anim param as the current child in AddAnimParamManager. It then
 * runs the damage through resistance, redirection (minions pass it to their god father, a world
 * boss splits its first hit with observers), per-hit caps, minion and HP shields, buff counters,
 * shield-gated reactions and a revive chain. On every exit it captures CurQueue into
 * MBattleUnitHurtAnimParam, then calls BackParent and ClearOnBackRoot. Recover follows the same
 * pattern and may turn the heal into a nested Hurt call. Healing first passes through
 * EnemyMinionAbsorbCure, and dead demon minions are handled by TriggerSpecialDemonMinionDeadSkill
 * and RefreshMinionList.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public abstract partial class AbstractBattleUnit
    {
        // Set only for the world boss follow-up hit, whose damage already went through resistance.
        private bool skipDamageResistance;

        // 受到伤害
        public virtual void Hurt(HurtParam hurtParam)
        {
            // Reset at entry. Every exit path below overwrites it with the manager's CurQueue, and
            // callers such as the minion branch and Recover read it after Hurt returns.
            MBattleUnitHurtAnimParam = new BattleUnitHurtAnimParam();
            var param = new BattleUnitHurtAnimParam();
			// From here until BackParent, anim params registered by nested calls are placed under
			// this param. Each return path in Hurt captures CurQueue and then calls BackParent and
			// ClearOnBackRoot before leaving.
			HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(param, InFunPos.SetChild);
            // Cleared per hit, so the minion revive check near the end only reacts to minion
            // deaths that occur while this hit is processed.
            IsAnyMinionDead = false;
            int damageOri = hurtParam.damage;
            // Impact406 may lower damageOri through the ref argument and returns an anim param or
            // null. It is skipped only on the world boss follow-up call, whose damage was already
            // reduced.
            var damageResistanceBuffAr = skipDamageResistance ? null : Impact406_DamageResistanceBuff.getInstance().Execute(this, ref damageOri);
            // Cleared at once so the skip affects exactly one call: the recursive world boss call
            // reads the flag above and resets it here.
            skipDamageResistance = false;
            hurtParam.damage = damageOri;
            if (damageResistanceBuffAr != null)
            {
                MBattleUnitHurtAnimParam.sameTimeShow.Add(damageResistanceBuffAr);
            }
            // The shown number starts as the post-resistance damage. Each per-hit cap below that
            // returns a positive value overwrites both damage and playAnimDamage.
            hurtParam.playAnimDamage = hurtParam.damage;
            hurtParam.realDamage = 0;
            // Zero or negative damage, for example fully resisted, ends the hit here with
            // realDamage 0 and no HP, shield or buff change.
            if (hurtParam.damage <= 0)
            {
                hurtParam.realDamage = 0;
                MBattleUnitHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitHurtAnimParam;
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
				HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
                return;
            }

            // A minion never loses HP here. The same hurtParam is handed to its god father, whose
            // call writes realDamage and playAnimDamage into that object.
            if (isMinion())
            {
                // 小怪受到伤害转到大将身上
                AbstractBattleUnit father = getGodFather();
                father.Hurt(hurtParam);

                // The father's hurt anim is hung under this minion's param in a lazily created
                // list, so playback can chain minion and leader hits.
                if (param.NextBattleUnitHurtAnimParamList == null)
                {
                    param.NextBattleUnitHurtAnimParamList = new List<BattleUnitHurtAnimParam>();
                }
                param.NextBattleUnitHurtAnimParamList.Add(father.MBattleUnitHurtAnimParam);
                MBattleUnitHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitHurtAnimParam;
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
				HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
                return;
            }
            else if (model.getBattleTypeEnum() == 11 && isMonster() && !isObserver())
            {
                // 世界Boss 只分担首次（有观察者时生效）
                if (hurtParam.isFirstWorldBoss)
                {
                    // World boss first hit: HurtObserve splits the damage with the observers, and
                    // the boss keeps the average plus whatever the observers could not absorb.
                    // Example: 1000 damage with 3 observers gives shareCount 4 and average 250. If
                    // one observer has only 100 HP, overdose is 150, so the boss takes 250 + 150 =
                    // 400.
                    int averageDamage = 0;
                    long overdose = 0;
                    HurtObserve(hurtParam.damage, out averageDamage, out overdose);
                    hurtParam.realDamage = (int) (averageDamage + overdose);
                    hurtParam.damage = hurtParam.realDamage;

                    // 不可被观察有，接着受伤
                    hurtParam.isFirstWorldBoss = false;
                    // The recursive call runs the hurt logic, without applying damage resistance
                    // again, with the shared damage and puts its own child anim param under this one.
                    skipDamageResistance = true;
                    // With isFirstWorldBoss now false, the recursive call still matches the world
                    // boss branch but skips its inner block. It therefore does not clear
                    // observeHurtAnimParam and continues into the full damage logic below.
                    Hurt(hurtParam);

                    // 移除死亡的观察者
                    removeAllDeadObserver();

                    // Captured after the recursive call returned, so the queue holds this param
                    // with the follow-up's child nested in it.
                    MBattleUnitHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitHurtAnimParam;
					HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
					HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();

                    // Observer hurt anims built by HurtObserve are linked to this outer param
                    // only.
                    param.NextBattleUnitHurtAnimParamList = observeHurtAnimParam;

                    return;
                }
            }
            else
            {
                // Units outside the world boss case drop any observer anim list kept from an
                // earlier hit.
                observeHurtAnimParam = null;
            }
            //未死亡, 提前终止下面的逻辑
            if (TalentSuccess && !isGhostSkillLogic)
            {
                // TalentSuccess is written near the end of each full hit by the revive chain. A
                // revive recorded by an earlier hit ends this one here without damage, unless
                // ghost skill logic is active.
                MBattleUnitHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitHurtAnimParam;
				HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
				HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
                return;
            }

            // 0072 护盾
            if (hurtParam.hurtSource != HurtSource.BeheadingMechanism)
            {
                // 每回合限制伤害（英雄是单体）
                int damage;
                bool isHit;
                // Beheading damage bypasses the three per-hit adjustments in this block. Impact107
                // returns a replacement damage (0 means keep the current value) and reports
                // through isHit whether its reduction applied.
                Impact107.getInstance().Execute(this, model, hurtParam.isSpecialSkill, out damage, out isHit);
                if (damage > 0)
                {
                    hurtParam.damage = damage;
                    hurtParam.playAnimDamage = hurtParam.damage;
                }

                if (isHit)
                {
                    // When the reduction hit and the 107 buff has data6 equal to 1, the impact
                    // whose id is in data5 is put on one random alive opponent, at the 107 buff's
                    // level.
                    var buff107Impact = getBuffWithType((int)ImpactType.UNHURT_HP_1, 0);
                    if (buff107Impact != null && buff107Impact.getConf().data6 == 1) // 减伤命中施加buff
                    {
                        var confImpact386 = ConfImpact.Get(buff107Impact.getConf().data5);
                        if (confImpact386 != null)
                        {
                            var enemies = model.getAliveOpponent(this);
                            if (enemies != null && enemies.Count > 0)
                            {
                                // The index comes from the battle's own random source under
                                // RANDOM_HIT, in the range 0 to enemies.Count - 1.
                                var randIndex = model.rand.nextInt(model, enemies.Count, BattleRandomType.RANDOM_HIT);
                                var target = enemies[randIndex];
                                // The target resists either through its resist group or through
                                // Impact452's chance roll. A resisted debuff only adds a resist
                                // animation.
                                if (target.IsResistDebuff(confImpact386.resistGroup) || Impact452_ResistDebuffWithPossibility.getInstance().Execute(target, model, confImpact386))
                                {
                                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(target)});
                                }
                                else
                                {
                                    var buff386Impact = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, confImpact386, buff107Impact.getLevel(), this, model);
                                    if (buff386Impact != null)
                                    {
                                        param.sameTimeShow.Add(buff386Impact);
                                    }
                                }
                            }
                        }
                    }
                }

                // 每次受到伤害前伤害变化
                int damage411;
                // The adjustments chain: each later step sees the result of the one before.
                // Example: 107 lowers 5000 to 3000, so 411 receives 3000 and may lower it again.
                Impact411_UnhurtHpLimit.getInstance().Execute(this, model, hurtParam.isSpecialSkill, hurtParam.damage, out damage411);
                if (damage411 > 0)
                {
                    hurtParam.damage = damage411;
                    hurtParam.playAnimDamage = hurtParam.damage;
                }

                int damage325;
                // Impact325 follows the same rule (a positive out value replaces damage) and also
                // returns an anim param, stored separately as impact325Param.
                var impact325 = Impact325_GetSkillDamageSubtractBlood.getInstance().LogicFun(this, hurtParam.isSpecialSkill, out damage325);
                if (damage325 > 0)
                {
                    hurtParam.damage = damage325;
                    hurtParam.playAnimDamage = hurtParam.damage;
                }

                if (impact325 != null)
                {
                    param.impact325Param = impact325 as AnimParam4Buffs;
                }
            }

            // Damage after the per-hit caps but before minion shields and HP shields.
            lastHurtDamge = hurtParam.damage;
            // With minion shielding enabled, MinionHurt returns the part that still reaches this
            // unit and fills MinionHurtAnimParam, which is copied here.
            if (hurtParam.enableMinionShield)
            {
                hurtParam.realDamage = MinionHurt(hurtParam.damage);
                param.MinionHurtAnimParam = MinionHurtAnimParam;
                if (MinionHurtAnimParam != null)
                {
                    param.IsRecoverMinion = MinionHurtAnimParam.IsRecoverMinion;
                }
            }
            else
            {
                hurtParam.realDamage = hurtParam.damage;
            }

            // 结算不会死亡
            var buffResist = GetResistBuff(344);
            // Buff 344 accumulates real damage taken, clamped to data1. Example: data1 5000,
            // attackedNum 4200, hit 1000 gives 5000, not 5200.
            if (buffResist != null)
            {
                buffResist.attackedNum += hurtParam.realDamage;
                if (buffResist.attackedNum > buffResist.conf.data1)
                {
                    buffResist.attackedNum = buffResist.conf.data1;
                }
                var animParam = new AnimParam4ResistBuffs();
                animParam.Allocate(this);
                param.sameTimeShow.Add(animParam);
            }

            var buff363Impact = getBuffWithType((int)ImpactType.Impact363_RecordHurt, 0);
            // Buff 363 keeps its own damage record under the same clamp rule as 344.
            if (buff363Impact != null)
            {
                buff363Impact.attackedNum += hurtParam.realDamage;
                if (buff363Impact.attackedNum > buff363Impact.conf.data1)
                {
                    buff363Impact.attackedNum = buff363Impact.conf.data1;
                }
                var animParam = new AnimParam4Buffs();
                animParam.Allocate(this);
                param.sameTimeShow.Add(animParam);
            }

            // 被攻击回合减少法力值
            var poisonBuff = getBuffWithType((int)ImpactType.Impact523_RecordHurtNew, 0);
            // Buff 523 accumulates real damage in leftCountNum. Once the total exceeds data1
            // (strictly greater), the buff is removed by sn and a share of the total is dealt back
            // as real damage.
            if (poisonBuff != null)
            {
                poisonBuff.leftCountNum += hurtParam.realDamage;
                if (poisonBuff.leftCountNum > poisonBuff.conf.data1)
                {
                    clearBuffWithImpactSnSafety(poisonBuff.conf.sn);
                    // 有剩余伤害则开始伤害结算
                    var damage = (int)(poisonBuff.leftCountNum * poisonBuff.conf.rate[poisonBuff.level - 1] / 100f);
                    var impact512 = ImpactRealHurt.getInstance().Execute(this, poisonBuff.conf, damage, true, HurtSource.HurtSkill);
                    poisonBuff.leftCountNum = 0;
                    if (impact512 != null)
                    {
                        param.sameTimeShow.Add(impact512);
                    }
                }
                // The buff snapshot is recorded whether or not the threshold was crossed.
                var animParam = new AnimParam4Buffs();
                animParam.Allocate(this, true);
                param.sameTimeShow.Add(animParam);
            }

            // 护盾吸收伤害
            var shieldValue = shieldHurt(hurtParam.realDamage);

            // 扣血
            hurtOnly(shieldValue);

            // At this point shieldValue is the damage left after shields and actually removed from
            // HP. Many reactions below run only when it is above 0, so a hit fully absorbed by
            // shields skips them.
            bool updateBuff;
            //0107 增加次数型buff
            addHurtBuffNum(hurtParam.realDamage, out updateBuff);
            // addHurtBuffNum reports through updateBuff whether any count-based buff changed. That
            // flag also gates the passive ATK_BUFF check that follows.
            if (updateBuff)
            {
                var animParam = new AnimParam4Buffs();
                animParam.Allocate(this);
                param.sameTimeShow.Add(animParam);
            }

            //被动技能被攻击时施加buff
            if (updateBuff)
            {
                // Each ATK_BUFF with data6 equal to 2 compares rate at its level plus (attack
                // count + attacked count) × data1 against data4, and adds the impact in data3 to
                // this unit. Example: rate 20, counts 3, data1 10 gives 50, which triggers when
                // data4 is 50.
                var attackpassivebuff = getBuffWithType((int)ImpactType.ATK_BUFF);
                if (attackpassivebuff != null && attackpassivebuff.Count > 0)
                {
                    for (int i = 0; i < attackpassivebuff.Count; i++)
                    {
                        BattleBuff attackbuffimpact = attackpassivebuff[i];
                        ConfImpact impact = attackbuffimpact.conf;
                        if (impact != null && impact.data6 == 2)
                        {
                            if (impact.rate[attackbuffimpact.getLevel() - 1] + (attackbuffimpact.getAttackNum() + attackbuffimpact.getAttackedNum()) * attackbuffimpact.getConf().data1 >= impact.data4)
                            {
                                var buff = ConfImpact.Get(impact.data3);
                                if (buff != null)
                                {
                                    var impact87 = ImpactAddBuff.getInstance().Execute(-1, -1, false, this, buff, attackbuffimpact.getLevel(), this, model);
                                    if (impact87 != null)
                                    {
                                        param.sameTimeShow.Add(impact87);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //被动技能，每被攻击一次，剩余被攻击次数加 1
            var PassiveattackbuffList = getBuffWithType((int)ImpactType.LAST_HURT_PLUS);
            // Every LAST_HURT_PLUS buff with data6 equal to 2 gains one remaining count per hit.
            // The buff snapshot is added once the list is non-empty, even if no buff matched.
            if (PassiveattackbuffList != null && PassiveattackbuffList.Count > 0)
            {
                for (int i = 0; i < PassiveattackbuffList.Count; i++)
                {
                    BattleBuff attackbuffimpact = PassiveattackbuffList[i];
                    ConfImpact impact = attackbuffimpact.conf;
                    if (impact != null && impact.data6 == 2)
                    {
                        attackbuffimpact.leftCountNum += 1;
                    }
                }
                var animParam = new AnimParam4Buffs();
                animParam.Allocate(this);
                param.sameTimeShow.Add(animParam);
            }

            if (shieldValue > 0)
            {
                // Impact449 receives the HP damage actually taken, not the pre-shield amount.
                var impact208param = Impact449_UniverseCore.getInstance().Execute(this, model, shieldValue);
                if (impact208param != null)
                {
                    param.sameTimeShow.Add(impact208param);
                }
            }

            // #305 每被攻击X次屏蔽Y个由魔卫兵继承的阳影魔物魔卫魔偶（或哥雷姆）
            if (shieldValue > 0)
            {
                // Buff 494 accumulates HP damage taken. At or above data1 (not strictly above,
                // unlike buff 523) it is removed by sn. The removal's effect anim, left in
                // clearBuffEffectAnimParam, is moved to this hit and the field is nulled.
                var confImpact494Buff = getBuffWithType((int) ImpactType.Impact494_LureDebuff,0);
                if (confImpact494Buff != null)
                {
                    confImpact494Buff.leftCountNum += shieldValue;
                    if (confImpact494Buff.leftCountNum >= confImpact494Buff.conf.data1)
                    {
                        // #305的buff以及连接的光环技能统一在这里移除
                        clearBuffWithImpactSnSafety(confImpact494Buff.conf.sn);
                        if (clearBuffEffectAnimParam != null)
                        {
                            param.sameTimeShow.Add(clearBuffEffectAnimParam);
                            clearBuffEffectAnimParam = null;
                        }
                    }
                    var animParam = new AnimParam4Buffs();
                    animParam.Allocate(this,true);
                    param.sameTimeShow.Add(animParam);
                }
            }

            if (shieldValue > 0)
            {
                // Impact521 runs on every hit that removes HP.
                var impact521Param = Impact521_AddPowerWhenFriendGetHurt.getInstance().Execute(this, model);
                if (impact521Param != null)
                {
                    param.sameTimeShow.Add(impact521Param);
                }
            }

            // #210 2019夏活之无限（控制方的无限）
            if (!isMonster())
            {
                // Only non-monster units reach these effects. Impact430 runs once; Impact431 and
                // Impact432 each run twice, first for EFFECT_THREE and then for EFFECT_FIVE, and
                // each non-null result is appended.
                var impact430Ar = Impact430_InfiniteSpecialAttack.getInstance().Execute(this, model, InfiniteSubType.EFFECT_THREE);
                if (impact430Ar != null)
                {
                    param.sameTimeShow.Add(impact430Ar);
                }

                var impact431Ar = Impact431_InfiniteSpecialEnergy.getInstance().Execute(this, model, InfiniteSubType.EFFECT_THREE);
                if (impact431Ar != null)
                {
                    param.sameTimeShow.Add(impact431Ar);
                }
                impact431Ar = Impact431_InfiniteSpecialEnergy.getInstance().Execute(this, model, InfiniteSubType.EFFECT_FIVE);
                if (impact431Ar != null)
                {
                    param.sameTimeShow.Add(impact431Ar);
                }

                var impact432Ar = Impact432_InfiniteSpecialHp.getInstance().Execute(this, model, InfiniteSubType.EFFECT_THREE);
                if (impact432Ar != null)
                {
                    param.sameTimeShow.Add(impact432Ar);
                }
                impact432Ar = Impact432_InfiniteSpecialHp.getInstance().Execute(this, model, InfiniteSubType.EFFECT_FIVE);
                if (impact432Ar != null)
                {
                    param.sameTimeShow.Add(impact432Ar);
                }
            }

            // 协同回春Buff
            var impact414Param = Impact414_HurtRecoverHp.getInstance().Execute(this, model, hurtParam.isSpecialSkill, hurtParam.damage);
            // Impact414 is given hurtParam.damage, the value after the caps but before minion
            // shields and HP shields, not realDamage or shieldValue.
            if (impact414Param != null)
            {
                param.sameTimeShow.Add(impact414Param);
            }

            // 每被攻击几次H 加颜色为W 的技能
            var impact412param = Impact412_TrigerSkillByColor.getInstance().Execute(this, model, hurtParam.isSpecialSkill);
            // Impact412 runs on every hit that gets past the early returns, whether or not HP was
            // lost.
            if (impact412param != null)
            {
                param.sameTimeShow.Add(impact412param);
            }

            // 有术式BUFF并且被攻击
            var spellBuffAnimParam = Impact296_SpellBuff.getInstance().TriggerBeHurt(model, this);
            // The spell buff hook likewise runs regardless of shieldValue.
            if (spellBuffAnimParam != null)
            {
                param.sameTimeShow.Add(spellBuffAnimParam);
            }

            // Set during this hit when a minion died. Each alive friend holding a 350 resist buff
            // that can act this round gets its passedRound set to the current round before the
            // revive runs.
            if (IsAnyMinionDead)
            {
                // 死亡复活
                List<AbstractBattleUnit> friend = model.getAliveFriend(this);
                for (int i = 0; i < friend.Count; i++)
                {
                    AbstractBattleUnit unit = friend[i];
                    BattleBuff buff = unit.GetResistBuff((int)ImpactType.Impact350_MinionDeadReviveBuff);
                    if (buff != null && buff.canTakeEffectThisRound(model))
                    {
                        buff.passedRound = model.roundTimes;
                        var animParam = Impact350_MinionDeadReviveBuff.getInstance().Execute(unit, buff.conf);
                        param.sameTimeShow.Add(animParam);
                    }
                }
            }

            // Buff 312 turns HP damage into power by its rate percent. Example: 800 damage at rate
            // 25 gives 200 power. With no DAMAGE_POWER_FULL buff it triggers on every such hit.
            var buff312 = getBuffWithType((int)ImpactType.Impact312_DamageToPower, 0);
            if (shieldValue > 0 && buff312 != null)
            {
                BattleBuff impact292 = getBuffWithType((int)ImpactType.DAMAGE_POWER_FULL, 0);
                // When DAMAGE_POWER_FULL is present, the trigger depends on
                // canTakeEffectThisRound, and the round is recorded only in that case.
                if (impact292 == null || buff312.canTakeEffectThisRound(model))
                {
                    var random = buff312.getConf().rate[buff312.getLevel() - 1];
                    var power = (int)(shieldValue * random / 100f);
                    if (power > 0)
                    {
                        if (impact292 != null)
                        {
                            buff312.passedRound = model.roundTimes;
                        }
                        AddPower(power);
                        param.addPowerDataAnimParam = new AddPowerDataAnimParam()
                        {
                            power = power, confImpact = buff312.getConf(), target = BattleUnitSnapshot.Allocate(this),
                            BattleUnitAddPowerAnimParam = MBattleUnitAddPowerAnimParam
                        };
                    }
                }
            }
            // Sleeping is cleared by any hit that removes HP, unless the hit comes from a minion
            // attack or from a hypnotist attack.
            if (shieldValue > 0 && !hurtParam.isMinionAttack && !hurtParam.isHypnotistAttack && getBuffWithType((int)ImpactType.Impact310_Sleeping, 0) != null)
            {
                clearBuffWithType((int)ImpactType.Impact310_Sleeping);
                param.param4Buffs = new AnimParam4Buffs();
                param.param4Buffs.Allocate(this,true);
            }
            //有噩魇是会触发，谁先被攻击，谁就吸取噩魇值，如果自己有噩魇，那么就吸取3份噩魇
            if (shieldValue > 0 && !isMinion() && hurtParam.hurtSource != HurtSource.NightmareOrIncubus)
            {
                // Minions and nightmare-sourced damage are excluded, so damage dealt by that
                // mechanism does not feed it again.
                TriggerNightmareOrIncubusSkill(shieldValue);
                if (HumanAnimParam4Hurt != null)
                {
                    param.sameTimeShow.Add(HumanAnimParam4Hurt);
                }
            }

            // #5 每被敌人攻击X个单位血量，我方随机武僧加Y能量
            if (shieldValue > 0)
            {
                // Impact320AnimParam is read only after the check has run, and is appended when
                // set.
                RewardFamilyMacroMechanismCheck(RewardFamilyTriggerType.HurtCount);
                if(Impact320AnimParam != null)
                    param.sameTimeShow.Add(Impact320AnimParam);
            }

            // #91 铠甲buff
            if (shieldValue > 0)
            {
                // Impact385 runs on every hit that removes HP.
                var curAnimParam = Impact385_ShieldBlessing.getInstance().Execute(this, model);
                if (curAnimParam != null)
                {
                    param.sameTimeShow.Add(curAnimParam);
                }
            }

            //天赋技能， 当队伍成员受到伤害时： 树之力量会以一定概率随机吸取树人Buff
            if (shieldValue > 0)
            {
                // The tree talent effect receives the HP damage taken.
                var impact296Ar = Impact296_AdditionalEffects10.getInstance().Execute(model, this, shieldValue);
                if(impact296Ar != null)
                    param.sameTimeShow.Add(impact296Ar);
            }

            isAttcked = true;
            // 马甲0248 复活client需要的动画信息
            var troopTalentSnapshot = new TalentSnapshot();
            // The snapshot is attached before it is filled. Each revive attempt's anim param is
            // added to it in order, including attempts that did not revive.
            param.talentSnapshot = troopTalentSnapshot;
            troopTalentSnapshot.Mine = BattleUnitPos.Allocate(this);
            bool talentRevived;
            var troopTalentSkillAnimParam = Impact86.getInstance().Execute(this, model, out talentRevived);
            troopTalentSnapshot.sameTimeShow.Add(troopTalentSkillAnimParam as Impact86AnimParam);
            // The first successful revive wins: 86, then 349, 395, 75Epm, 75, 75EpmNew and 75New,
            // each tried only while TalentSuccess is false. isSkillRevive is written only by the
            // first three.
            TalentSuccess = talentRevived;
            isSkillRevive = talentRevived;
            //神灵复活特技
            if (!TalentSuccess)
            {
                bool revived;
                var buffAnimParam = Impact349_ReviveBuff.getInstance().Execute(this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(buffAnimParam as Impact349AnimParam);
                TalentSuccess = revived;
                isSkillRevive = revived;
            }

            //天赋复活页特技 敌方全体无法复活1回合
            if (!TalentSuccess)
            {
                bool revived;
                var param395Impact = Impact395_RebirthResist.getInstance().Execute(this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(param395Impact as Impact395AnimParam);
                TalentSuccess = revived;
                isSkillRevive = revived;
            }

            // 马甲0249 强化型复活需要的动画信息
            if (!TalentSuccess)
            {
                bool revived;
                var reviveAnimParam = Impact75Epm.getInstance().Execute(-1, false, this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(reviveAnimParam as Impact75EpmAnimParam);
                TalentSuccess = revived;
            }
            // 马甲0250 特技复活client需要的动画信息
            if (!TalentSuccess)
            {
                bool revived;
                var trickAnimParam = Impact75.getInstance().Execute(-1, false, null, this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(trickAnimParam as Impact75AnimParam);
                TalentSuccess = revived;
            }

            // #247 复活前一个回合内友方受到的伤害最大的一次伤害*M（达到N个回合时）
            if (!TalentSuccess)
            {
                bool revived;
                var reviveAnimParam = Impact75EpmNew.getInstance().Execute(-1, false, null, null, 1, this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(reviveAnimParam as Impact75EpmNewAnimParam);
                TalentSuccess = revived;
            }

            if (!TalentSuccess)
            {
                bool revived;
                var reviveAnimParam = Impact75New.getInstance().Execute(-1, false, this, model, out revived);
                troopTalentSnapshot.sameTimeShow.Add(reviveAnimParam as Impact75NewAnimParam);
                TalentSuccess = revived;
            }
            // The snapshot carries the final outcome, so playback knows whether any revive
            // happened.
            troopTalentSnapshot.TalentSuccess = TalentSuccess;

            // 和敌方随机defconf1个单位平分受到的伤害
            var impact507ParamBuff = getBuffWithType((int)ImpactType.Impact507_MartyrBuff, 0);
            // With the martyr buff, a failed revive enters the martyr state and a successful
            // revive exits it.
            if (impact507ParamBuff != null)
            {
                if (!TalentSuccess)
                {
                    var impact507Param = Impact507_MartyrBuff.getInstance().EnterMartyrState(this, model, impact507ParamBuff);
                    if (impact507Param != null)
                    {
                        param.sameTimeShow.Add(impact507Param);
                    }
                }
                else
                {
                    var impact507Param = Impact507_MartyrBuff.getInstance().ExitMartyrState(this, model, impact507ParamBuff);
                    if (impact507Param != null)
                    {
                        param.sameTimeShow.Add(impact507Param);
                    }
                }
            }

            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("受到伤害; monser:{0}, hp:{1}, maxHp:{2}, damage:{3}, confId:{4}",
                    isMonster(), Hp, maxHp, hurtParam.realDamage, getConfId());
            }

            // Detail log type 2 records side (1 monster, 2 otherwise), config id, position,
            // realDamage and remaining HP.
            if (model.pushLog)
            {
                //生成战报详情，仅用于demo战斗
                model.detailLogs.Add(new BattleServerDetailLog(2, new int[] { isMonster() ? 1 : 2, getConfId(), getPosition(), hurtParam.realDamage, Hp }));
            }

            // In battle type 1, for a monster, a non-special minion attack whose damage reaches an
            // enemy hero's FinishAttack marks that hero's task done. The updated value is stored
            // back under the same hero id.
            if (model.getBattleType() == 1 && isMonster())
            {
                if (hurtParam.isMinionAttack && !hurtParam.isSpecialSkill)
                {
                    var enemies = getEnemies();
                    for (int j = 0; j < enemies.Count; j++) // 自己是敌人
                    {
                        var attacker = enemies[j];
                        MinionAttact.Param param1;
                        if (model.task_MinionAttact.TryGetValue(attacker.heroId, out param1))
                        {
                            if (!param1.IsSuccess && hurtParam.damage >= param1.FinishAttack)
                            {
                                param1.IsSuccess = true;
                                model.task_MinionAttact[attacker.heroId] = param1;
                            }
                        }
                    }
                }

                // On special skill hits, each spell buff on this monster reports the HP damage
                // taken to HeroBreakThroughManager.
                if (hurtParam.isSpecialSkill)
                {
                    var spellBuffs = getBuffWithType((int)ImpactType.Impact296_SpellBuff);
                    if (spellBuffs != null && spellBuffs.Count > 0)
                    {
                        for (int i = 0; i < spellBuffs.Count; i++)
                        {
                            var spellBuff = spellBuffs[i];

                            if (spellBuffs != null)
                            {
                                HeroBreakThroughManager.TotalDamageDuringSpellBuffTask(model, this, spellBuff, shieldValue); // 一回合内造成一定伤害
                            }
                        }
                    }
                }
            }
            // After the pop, crit, troop talent and damage record anims are appended to this hit's
            // param and their fields nulled, so each one is shown with one hit only.
            MBattleUnitHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitHurtAnimParam;
			HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
			HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
            if (AnimParam4Crit != null)
            {
                param.sameTimeShow.Add(AnimParam4Crit);
                AnimParam4Crit = null;
            }
            if (troopTalnetSkill4Anim != null)
            {
                param.sameTimeShow.Add(troopTalnetSkill4Anim);
                troopTalnetSkill4Anim = null;
            }
            if (DamageRecordAnimParam != null)
            {
                param.sameTimeShow.Add(DamageRecordAnimParam);
                DamageRecordAnimParam = null;
            }
        }

        // 与观察者平分伤害
        private void HurtObserve(int damageTotal, out int averageDamage, out long overdose)
        {
            // Rebuilt on every split, so it only holds anims from the current first hit.
            observeHurtAnimParam = new List<BattleUnitHurtAnimParam>();
            // The boss counts as one share along with each observer.
            int shareCount = observerDataList.Count + 1;
            // Integer division with a floor of 1, so a tiny hit still costs each observer 1.
            // Example: 1001 damage over 4 shares gives 250 each; 2 damage over 4 shares gives 1
            // each.
            averageDamage = Math.Max(1, damageTotal / shareCount);
            overdose = 0;
            for (int i = 0; i < observerDataList.Count; i++)
            {
                BattleObserver observer = observerDataList[i];
                long damage = averageDamage;
                // An observer with less HP than its share takes only its HP, and the gap is added
                // to overdose for the boss.
                if (observer.Hp < damage)
                {
                    // 观察者承受不了的部分累计为溢出伤害
                    damage = observer.Hp;
                    overdose = overdose + (averageDamage - damage);
                }
                // Each observer goes through its own Hurt with a fresh HurtParam, and the anim
                // param it leaves is collected for the boss's param.
                observer.Hurt(new HurtParam() {damage = (int) damage, realDamage = 0, playAnimDamage = 0, isFirstWorldBoss = false});
                observeHurtAnimParam.Add(observer.MBattleUnitHurtAnimParam);
            }
            // Dead observers are removed only after all have been hit, so the list is not changed
            // while it is iterated.
            removeAllDeadObserver();
        }

        // 移除死亡的小怪
        public void RefreshMinionList()
        {
            // Stays null unless a removed minion has a death anim, and callers add it to
            // sameTimeShow as is.
            RefreshMinionListAnimParam = null;
            // Iterates backwards so that removeMinion(i) does not shift entries not yet visited.
            for (int i = minionList.Count - 1; i >= 0; i--)
            {
                if (minionList.Count > 0)
                {
                    BattleMinion minion = minionList[i];
                    if (minion.Hp <= 0 || minion.isDead())
                    {
                        // A minion with no HP or marked dead is cleared, run through
                        // BattleUnitDead and removed from the list.
                        minion.ClearMinion();
                        minion.BattleUnitDead(true);
                        removeMinion(i);
                        if (minion.MBattleUnitDeadAnimParam != null)
                        {
                            // The aggregate is created on the first death anim and then shared by
                            // every later one in this pass.
                            if (RefreshMinionListAnimParam == null)
                            {
                                RefreshMinionListAnimParam = new AnimParam4SameTimeShow();
                            }
                            RefreshMinionListAnimParam.Add(minion.MBattleUnitDeadAnimParam);
                        }
                        if (model.pushLog)
                        {
                            // Detail log type 21 records the minion's config id, HP, side, and its
                            // god father's config id and position.
                            model.detailLogs.Add(new BattleServerDetailLog(21, new int[] { minion.getConfId(), minion.Hp, minion.isMonster() ? 1 : 2, minion.getGodFather().getConfId(), minion.getGodFather().getPosition() }));
                        }
                    }
                }
            }
        }

        // 回血
        public int Recover(int value, RecoverType recoverType = RecoverType.RecoverSkill)
        {
            // Registered as the current child, so a Hurt call made below for converted healing
            // nests its anims under this recover param.
            var param = new BattleUnitRecoverAnimParam();
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(param, InFunPos.SetChild);
            int realDamage = 0;
            int animDamage = 0;
            // The debuffs decide the path, in priority order: cure-to-damage, then treatment
            // backlash, then normal healing.
            BattleBuff cureToDamageDebuff = getAllCureToDamageDebuff();
            bool isCureToDamage = cureToDamageDebuff != null;
            BattleBuff treatBacklashDebuff = getTreatBacklashDebuff();
            bool isTreatBacklash = treatBacklashDebuff != null;
            bool isImpact350Cure = getIsExistImpact350Buff();
            int resetRoundCount = 0;
            int recoverValue;
            // Impact47 computes the effective heal into recoverValue. RealRecover takes that value
            // only on the normal path.
            var impact47Result = Impact47.getInstance().Execute(this, value, cureToDamageDebuff, model, out recoverValue);
            if (!isCureToDamage && !isTreatBacklash)
            {
                param.RealRecover = recoverValue;
            }
            var impact47AnimParam = impact47Result as Impact47AnimParam;
            if (impact47AnimParam != null)
            {
                param.MImpact47AnimParam = impact47AnimParam;
            }
            // Enemy demon minions absorb part of the heal before any path runs, so the
            // cure-to-damage path also converts only what is left.
            recoverValue = EnemyMinionAbsorbCure(recoverValue);
            if (isCureToDamage)
            {
                // 治疗转为伤害
                float damage = recoverValue * cureToDamageDebuff.getConf().data1 / 100f;
                var hurtParam = new HurtParam() {damage = (int) damage, isSpecialSkill = true};
                Hurt(hurtParam);
                realDamage = hurtParam.realDamage;
                animDamage = hurtParam.playAnimDamage;
            }
            else if (isTreatBacklash)
            {
                // 治疗反噬
                int damage = treatBacklashDebuff.getConf().data1;
                var hurtParam = new HurtParam() {damage = damage, isSpecialSkill = true};
                Hurt(hurtParam);
                realDamage = hurtParam.realDamage;
                animDamage = hurtParam.playAnimDamage;
            }
            else
            {
                bool isAbsorbed;
                // Impact362 may absorb the whole heal; isAbsorbed then skips the HP recovery
                // below. Its anim is still added.
                var impact362AnimParam = Impact362_StrongAbsorb.getInstance().Execute(this, model, getBuffWithType((int)ImpactType.Impact362_StrongAbsorb, 0), StrongAbsorbType.AbsorbHp, recoverValue, out isAbsorbed) as Impact362AnimParam;
                if (impact362AnimParam != null)
                {
                    param.sameTimeShow.Add(impact362AnimParam);
                }
                BattleBuff resistBuff469 = GetResistBuffWithType((int)ImpactType.Impact469_TroppTalentSkill7);
                // Buff 469, at most when it can act this round, adds data1 percent of max HP, or 0
                // if this unit cannot recover HP. Example: 20000 max HP at data1 10 adds 2000.
                if (resistBuff469 != null && resistBuff469.canTakeEffectThisRound(model))
                {
                    resistBuff469.passedRound = model.roundTimes;
                    ConfImpact conf469 = resistBuff469.getConf();
                    int extraRecover = isCanRecoverHp() ? (int)(conf469.data1 * getMaxHp() / 100f) : 0;
                    recoverValue += extraRecover;
                    param.confTroopTalentSkill7 = conf469;
                    param.troopTalnetSkill7RecoverHp = extraRecover;
                }
                BattleBuff buff509 = getBuffWithType((int)ImpactType.Impact509_YangSymbolBuff, 0);
                if (buff509 != null)
                {
                    var impact509Param = Impact509_YangSymbolBuff.getInstance().Execute(model, buff509, this, buff509.getStartHuman(), true);
                    param.sameTimeShow.Add(impact509Param);
                }
                BattleBuff buff531 = getBuffWithType((int)ImpactType.Impact531_BanRecoverAndHurtByRelation, 0);
                // Buff 531 deals data2 real damage when this unit's relation equals data1,
                // alongside the heal.
                if (buff531 != null)
                {
                    ConfImpact conf531 = buff531.getConf();
                    if (getRelation() == conf531.data1)
                    {
                        var impactRealHurtParam = ImpactRealHurt.getInstance().Execute(this, conf531, conf531.data2, true, HurtSource.HurtSkill);
                        param.sameTimeShow.Add(impactRealHurtParam);
                    }
                }
                if (!isAbsorbed)
                {
                    // recoverNoMovie returns the amount applied, which becomes the method's return
                    // value. A positive count from TryToResetBuffRound later selects the buff
                    // snapshot form of the target.
                    recoverValue = recoverNoMovie(recoverValue, recoverType);
                    resetRoundCount = TryToResetBuffRound(ResetBuffRoundConditionType.BeCured);
                    var animParam = new AnimParam4Buffs();
                    animParam.Allocate(this, true);
                    param.sameTimeShow.Add(animParam);
                }
            }
            // Runs on every path, after healing or conversion, so demon minions that died while
            // absorbing can fire their death skills.
            TriggerSpecialDemonMinionDeadSkill();
            param.specialDemonMinionDeadAnimParam = specialDemonMinionDeadAnimParam;
            var impact554Param = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(this, model);
            if (impact554Param != null)
            {
                param.sameTimeShow.Add(impact554Param);
            }
            // Dead minions are pruned last, and RefreshMinionListAnimParam is then attached by
            // each branch below.
            RefreshMinionList();
            param.IsCureToDamage = isCureToDamage;
            param.isTreatBacklash = isTreatBacklash;
            param.isImpact350Cure = isImpact350Cure;
            // Each branch fills only the fields of its own path. On the two damage paths, the
            // method still returns the post-absorption heal amount, not the damage dealt.
            if (isCureToDamage)
            {
                param.confImpact292 = cureToDamageDebuff.getConf();
                param.hurtTarget = BattleUnitSnapshot.Allocate(this);
                param.realDamage = realDamage;
                param.animDamage = animDamage;
                param.BattleUnitHurtAnimParam = MBattleUnitHurtAnimParam;
                param.sameTimeShow.Add(MEnemyMinionAbsorbCureAnimParam);
                param.sameTimeShow.Add(RefreshMinionListAnimParam);
            }
            else if (isTreatBacklash)
            {
                param.confImpact352 = treatBacklashDebuff.getConf();
                param.hurtTarget = BattleUnitSnapshot.Allocate(this);
                param.realDamage = realDamage;
                param.animDamage = animDamage;
                param.BattleUnitHurtAnimParam = MBattleUnitHurtAnimParam;
                param.sameTimeShow.Add(MEnemyMinionAbsorbCureAnimParam);
                param.sameTimeShow.Add(RefreshMinionListAnimParam);
            }
            else if (isImpact350Cure)
            {
                if (resetRoundCount > 0)
                {
                    param.impact350CureTarget = BattleUnitSnapshot.Allocate(this, true);
                }
                else
                {
                    param.impact350CureTarget = BattleUnitSnapshot.Allocate(this, false);
                }
                param.realDamage = realDamage;
                param.animDamage = animDamage;
                param.sameTimeShow.Add(MEnemyMinionAbsorbCureAnimParam);
                param.sameTimeShow.Add(MBattleUnitRecoverNoMovieAnimParam);
                param.sameTimeShow.Add(RefreshMinionListAnimParam);
            }
            else
            {
                if (resetRoundCount > 0)
                {
                    param.buffTarget = BattleUnitSnapshot.Allocate(this, true);
                }
                else
                {
                    param.target = BattleUnitPos.Allocate(this);
                }
                param.hp = Hp;
                param.sameTimeShow.Add(MEnemyMinionAbsorbCureAnimParam);
                param.sameTimeShow.Add(MBattleUnitRecoverNoMovieAnimParam);
                param.sameTimeShow.Add(RefreshMinionListAnimParam);
            }
            // Captured before BackParent, so it holds this recover param with any nested hurt
            // anims.
            MBattleUnitRecoverAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as BattleUnitRecoverAnimParam;
			HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
			HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
            return recoverValue;
        }

        // 敌方恶魔小怪吸收治疗量
        public int EnemyMinionAbsorbCure(int value)
        {
            // Replaced on every call, including the early returns, so Recover never appends an
            // anim left from an earlier call.
            MEnemyMinionAbsorbCureAnimParam = new AnimParam4SameTimeShow();
            var animParam = MEnemyMinionAbsorbCureAnimParam;
            if (value <= 0)
            {
                return value;
            }
            // Only alive demon minions with a 207 or 293 config, or of the demon copy type,
            // absorb. They absorb in list order, each taking min(its HP, remaining heal).
            int minionCount = minionList.Count;
            if (minionCount <= 0)
            {
                return value;
            }
            int deadCount = 0;
            for (int i = 0; i < minionCount; i++)
            {
                BattleMinion minion = minionList[i];
                if (minion.IsDemon && !minion.isDead() && minion.Hp > 0)
                {
                    if (minion.ConfImpact207 != null || minion.ConfImpact293 != null || minion.MinionSpecialType == BattleMinionSpecialType.DemonMinionCopy)
                    {
                        // Example: 500 heal, minion A with 300 HP absorbs 300 and dies, minion B
                        // with 400 HP absorbs the remaining 200. Once the heal reaches 0, later
                        // minions absorb 0.
                        int absorbValue = Math.Min(minion.Hp, value);
                        minion.hurtOnly(absorbValue);
                        // Each absorbing minion shows either its death anim or, if none was
                        // produced, an HP refresh snapshot.
                        minion.BattleUnitDead(true);
                        if (minion.isDead())
                        {
                            deadCount++;
                        }
                        if (minion.MBattleUnitDeadAnimParam != null)
                        {
                            animParam.Add(minion.MBattleUnitDeadAnimParam);
                        }
                        else
                        {
                            var refreshHpParam = new AnimParam4MinionRefreshHp() {target = BattleMinionSnapshot.Allocate(minion)};
                            animParam.Add(refreshHpParam);
                        }
                        value = Math.Max(value - absorbValue, 0);
                        // Re-read after each absorb, so the loop bound follows the current list
                        // size.
                        minionCount = minionList.Count;
                    }
                }
            }
            // When any minion died, Impact374 runs, and a remain of 0 from it cancels the whole
            // heal.
            if (deadCount > 0)
            {
                int remain = 0;
                var impact374Param = Impact374_ClearMinionBeHarmed.getInstance().Execute(this, out remain);
                if (impact374Param != null)
                {
                    animParam.Add(impact374Param);
                }
                if (remain == 0)
                {
                    return 0;
                }
            }
            return value;
        }

        // 触发特殊恶魔小怪的死亡技能
        public bool TriggerSpecialDemonMinionDeadSkill()
        {
            // Recreated per call, and Recover reads it right after this method returns.
            specialDemonMinionDeadAnimParam = new SpecialDemonMinionDeadAnimParam();
            bool triggered = false;
            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                // The triggered flag is set before the type check, so each dead demon minion is
                // considered once, even when its type matches none of the three below.
                if (minion.IsDemon && minion.isDead() && !minion.IsTriggeredDemonSkill)
                {
                    minion.IsTriggeredDemonSkill = true;
                    if (minion.MinionSpecialType == BattleMinionSpecialType.DemonMinionDead)
                    {
                        triggered = true;
                        var deadParam = ImpactDemonMinionDead.getInstance().ExecuteSpecialDemonDead(minion);
                        if (deadParam != null)
                        {
                            specialDemonMinionDeadAnimParam.sameTimeShow.Add(deadParam);
                        }
                    }
                    else if (minion.MinionSpecialType == BattleMinionSpecialType.GoldenDemonMinion)
                    {
                        triggered = true;
                        var goldenParam = ImpactDemonMinionDead.getInstance().ExecuteGoldenDemonMinion(minion, model);
                        if (goldenParam != null)
                        {
                            specialDemonMinionDeadAnimParam.sameTimeShow.Add(goldenParam);
                        }
                    }
                    else if (minion.MinionSpecialType == BattleMinionSpecialType.MaxHpDemonMinion)
                    {
                        triggered = true;
                        var maxHpParam = ImpactDemonMinionDead.getInstance().ExecuteMaxHpDemon(minion, model);
                        if (maxHpParam != null)
                        {
                            specialDemonMinionDeadAnimParam.sameTimeShow.Add(maxHpParam);
                        }
                    }
                }
            }
            // True only when at least one of the three special types fired in this pass.
            return triggered;
        }
    }
}
