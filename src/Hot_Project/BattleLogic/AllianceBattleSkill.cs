/*
 * Applies an alliance skill's configured impacts to units and records what happened as animation
 * parameters for later playback. setTarget must run before doEffect: it keeps only living,
 * non-ghost units as Targets and splits the friend list into living Friends and DeadFriends.
 * doEffect walks the skill's paired target/impact arrays, first for enemies and then for friends,
 * selects units for each entry, and calls skillEffectEnemy or skillEffectFriend per unit. Those
 * methods leave their result in the shared fields skillEffectEnemyParam and
 * skillEffectFriendParam, which doEffect reads right after each call and appends to doEffectParam.
 * ExecuteImpact handles a few extra impact types and hands every other type to the base skill.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;

namespace Hot_Project.BattleLogic
{
    //联盟技能相关
    public class AllianceBattleSkill : BattleSkill
    {
        /// <summary>
        /// Passed on to ImpactAddBuff whenever a buff-group impact is applied, in both the enemy
        /// and the friend path.
        /// </summary>
        public int skillFunType;                                //技能功能类型(0-幻化技能 1-普通技能 2-专属技能)
        /// <summary>
        /// Rebuilt on every doEffect call; collects one entry per affected enemy and per affected
        /// friend, plus the kill-check results gathered at the end, and is read by
        /// AllianceSkillData once doEffect returns.
        /// </summary>
        public BattleAlllianceSkillDoEffectAnimParam doEffectParam;
        //技能特效动画参数  
        private BattleAllianceSkillEffectEnemyAnimParam skillEffectEnemyParam;
        /// <summary>
        /// Written by skillEffectFriend and read by doEffect immediately after each call, so it
        /// only ever holds the result for the unit just processed.
        /// </summary>
        private BattleAllianceSkillEffectFriendAnimParam skillEffectFriendParam;

        /// <summary>
        /// skillType defaults to 0 and is kept as skillFunType; level is handed to the base skill
        /// unchanged.
        /// </summary>
        public AllianceBattleSkill(BattleLogicModel model, ConfSkill confSkill, AbstractBattleUnit mine, int level, int skillType = 0) : base(model, confSkill, mine, level, false)
        {
            skillFunType = skillType;
        }

        /// <summary>
        /// The generic parameters let callers pass typed unit lists such as heroes or enemies
        /// without converting them first. targets may be null, but friends is read without a null
        /// check, and its elements are not null-checked either.
        /// </summary>
        public void setTarget<T1, T2>(AbstractBattleUnit mine, List<T1> targets, List<T2> friends, bool isEnemy) where T1 : AbstractBattleUnit where T2 : AbstractBattleUnit
        {
            this.Mine = mine;

            // A null targets list is treated as empty, so Targets ends up as an empty list rather
            // than null.
            var targetCount = targets == null ? 0 :targets.Count;
            Targets = new List<AbstractBattleUnit>(targetCount);
            for (int i = 0; i < targetCount; i++)
            {
                var targetItem = targets[i];
                // Null units, units with no HP and units running ghost-skill logic are dropped
                // here, so later target selection never sees them.
                if (targetItem != null && targetItem.Hp > 0 && !targetItem.getIsGhostSkillLogic())
                {
                    Targets.Add(targetItem);
                }
            }

            Friends = new List<AbstractBattleUnit>();
            DeadFriends = new List<AbstractBattleUnit>();
            for (int i = 0; i < friends.Count; i++)
            {
                // T2 is constrained to AbstractBattleUnit, so this cast yields the same unit for
                // any non-null element.
                var f = friends[i] as AbstractBattleUnit;
                // Units with zero or negative HP are kept apart in DeadFriends so that revive
                // impacts can select from them while other impacts use only Friends.
                if (f.Hp <= 0) { DeadFriends.Add(f); continue; }
                Friends.Add(f);
            }

            // Recorded for the detail log, where it is written as 1 when true and 2 when false.
            IsEnemy = isEnemy;
        }

        /// <summary>
        /// Always returns true. selectedTarget may be null; it is replaced by the first unit chosen
        /// for each enemy entry, and that choice carries over into later enemy entries and into
        /// friend selection.
        /// </summary>
        public bool doEffect(AbstractBattleUnit selectedTarget)
        {
            // A fresh parameter object each call, so results from an earlier cast never leak into
            // this one.
            doEffectParam = new BattleAlllianceSkillDoEffectAnimParam();
            doEffectParam.skillId = confSkill.sn;
            if (Model.pushLog)
            {
                // The log row holds two -1 placeholders, the side flag from IsEnemy, the skill id
                // and the skill level.
                var log = new BattleServerDetailLog(BattleDetailLogType.NewSkillLog, new[] { -1, -1, IsEnemy ? 1 : 2, confSkill.sn, this.level });
                Model.detailLogs.Add(log);
            }

            var allDelayTime = 0;

            // targetEnemy and impactEnemy are parallel arrays: entry k pairs a selection rule with
            // an impact id, so impactEnemy must be at least as long as targetEnemy.
            if (confSkill.targetEnemy != null && confSkill.targetEnemy.Length > 0)
            {
                for (int k = 0; k < confSkill.targetEnemy.Length; k++)
                {
                    var targetEnemy = (SelectTargetType)confSkill.targetEnemy[k];
                    var impactEnemy = confSkill.impactEnemy[k];

                    var confImpactDelayTime = ConfImpact.Get(impactEnemy);
                    if (confImpactDelayTime != null)
                    {
                        var delayTime = confImpactDelayTime.delayTime + confImpactDelayTime.delayEffect + confImpactDelayTime.delayEffect2;
                        if (delayTime > allDelayTime)
                        {
                            allDelayTime = delayTime;
                        }
                    }

                    var confImpact = ConfImpact.Get(impactEnemy);
                    // These two impact types are skipped for enemies, so no units are selected for
                    // them.
                    if (confImpact.type == (int)ImpactType.Impact255_RecoverAllMinAdd || confImpact.type == (int)ImpactType.Impact281_AddRoundLimit)
                    {
                        continue;
                    }
                    // Selection works only on Targets, which setTarget already limited to living,
                    // non-ghost units, and it draws from the model's random source.
                    var targetss = BattleLogicUtils.selectTargets(Model, Targets, selectedTarget, targetEnemy, Model.rand, confImpact, this.confSkill,
                    this.Mine, false, 0);
                    // The first selected unit becomes the reference target for every following
                    // entry.
                    if (targetss.Count > 0)
                    {
                        selectedTarget = targetss[0];
                    }
                    // For damage impacts the reference target is also saved in
                    // selectedTarget4Hurt, which is later handed to ImpactAddBuff.
                    if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
                    {
                        //障碍物效果伤害不干掉原来的selectedTarget
                        selectedTarget4Hurt = selectedTarget;
                    }

                    // The index becomes the position argument; position 0 is the first unit
                    // picked, and the half-damage rule uses it.
                    var targetIndex = 0;
                    for (int j = 0; j < targetss.Count; j++)
                    {
                        var target = targetss[j];
                        // Cleared before each call so that, if skillEffectEnemy bails out early,
                        // the previous unit's parameter is not appended a second time.
                        skillEffectEnemyParam = null;
                        skillEffectEnemy(target, confSkill, impactEnemy, targetEnemy, level, targetIndex++, targetss.Count);
                        // The list is created as soon as a unit is processed, even when that unit
                        // adds nothing, so it can be non-null but empty.
                        if (doEffectParam.battleAllianceSkillEffectEnemys == null)
                        {
                            doEffectParam.battleAllianceSkillEffectEnemys = new List<BattleAllianceSkillEffectEnemyAnimParam>();
                        }
                        // skillEffectEnemy can return early without building a new param. In that
                        // case nothing is added for this target.
                        if (skillEffectEnemyParam != null)
                        {
                            doEffectParam.battleAllianceSkillEffectEnemys.Add(skillEffectEnemyParam);
                        }
                    }
                }
            }

            int allDelayfriendTime = 0;

            // targetFriend and impactFriend are parallel arrays in the same way as the enemy
            // arrays.
            if (confSkill.targetFriend != null && confSkill.targetFriend.Length > 0)
            {
                for (int k = 0; k < confSkill.targetFriend.Length; k++)
                {
                    int targetFriend = confSkill.targetFriend[k];
                    var targetFriendType = (SelectTargetType)targetFriend;
                    var impactFriend = confSkill.impactFriend[k];
                    var confImpact = ConfImpact.Get(impactFriend);

                    // Unknown impact ids are skipped for friends; the enemy loop has no such
                    // check.
                    if (confImpact == null)
                    {
                        continue;
                    }
                    if ((ImpactType)confImpact.type == ImpactType.Impact255_RecoverAllMinAdd || (ImpactType)confImpact.type == ImpactType.Impact281_AddRoundLimit)
                    {
                        continue;
                    }
                    var delayTime = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
                    if (delayTime > allDelayfriendTime)
                    {
                        allDelayfriendTime = delayTime;
                    }

                    // Revive impacts pick from DeadFriends and every other impact picks from
                    // living Friends. A unit revived by an earlier entry is added to Friends, so a
                    // later entry can select it.
                    var isRevive = confImpact.type == (int)ImpactType.REVIVE;
                    var deadOrLiveFriends = isRevive ? DeadFriends : Friends;
                    // The reference target from the enemy loop is passed in both target slots; it
                    // is still the caller's value if no enemy entry selected anything.
                    var selectedFriends = BattleLogicUtils.selectFriends(Model, deadOrLiveFriends, selectedTarget,
                        selectedTarget, targetFriendType, isRevive, Model.rand);
                    // Each friend gets its position in selection order, starting at 0.
                    var newIndex = 0;
                    foreach (var target in selectedFriends)
                    {
                        skillEffectFriend(target, confSkill, impactFriend, (short)targetFriendType, level, newIndex++);
                        if (doEffectParam.battleAllianceSkillEffectFriends == null)
                        {
                            doEffectParam.battleAllianceSkillEffectFriends = new List<BattleAllianceSkillEffectFriendAnimParam>();
                        }
                        // confImpact is known to be non-null here, so skillEffectFriend has just
                        // built a new parameter for this unit before it is added.
                        doEffectParam.battleAllianceSkillEffectFriends.Add(skillEffectFriendParam);
                    }
                }
            }

            // The kill checks run once, after every impact has been applied, and their results are
            // copied into doEffectParam.
            ManagerBase<BattleLogicManager>.inst().checkHunmanKill(Model);
            doEffectParam.checkHumanKillAnimParam = Model.checkHunmanKillParam;
            //检查回升阵营技能击杀
            ManagerBase<BattleLogicManager>.inst().CheckRealmSkill(Model);
            doEffectParam.checkRealMSkillAnimParam = ManagerBase<BattleLogicManager>.inst().checkRealmSkillParam;

            return true;
        }
        //处理
        private void skillEffectEnemy(AbstractBattleUnit t, ConfSkill confSkill, int impactEnemy,
            SelectTargetType targetEnemy, int level, int position, int totalHurtCount)
        {
            // Dead targets are skipped without building a parameter, which is why doEffect must
            // check skillEffectEnemyParam for null.
            if (t.Hp <= 0)
            {
                return;
            }

            // An unknown impact id also leaves no parameter behind.
            var confImpact = ConfImpact.Get(impactEnemy);
            if (confImpact == null)
            {
                return;
            }

            // The snapshot taken here shows the target before the effect; the damage path retakes
            // it once damage has been dealt.
            skillEffectEnemyParam = new BattleAllianceSkillEffectEnemyAnimParam();
            skillEffectEnemyParam.t = BattleUnitSnapshot.Allocate(t);
            var skillimpactAnimParam = new ImpactAnimParam();
            skillEffectEnemyParam.impactAnimParam = skillimpactAnimParam;
            skillEffectEnemyParam.impactEnemy = impactEnemy;
            // Stays true until an immunity or ghost check blocks the impact; it does not track
            // whether the unit lives.
            var isSurvive = true;

            //先执行免疫类技能效果
            if (!commonAttack)
            {
                // Immunity is only checked when commonAttack is false. When the target is immune,
                // the impact's own animation parameter goes into sameTimeShow and nothing else is
                // applied.
                bool isHurtImmunByBuff;
                Impact71.getInstance().Execute(-1, false, t, confImpact, level, null, Model, out isHurtImmunByBuff);
                if (isHurtImmunByBuff)
                {
                    isSurvive = false;
                    skillEffectEnemyParam.sameTimeShow.Add(skillimpactAnimParam);
                }
            }

            if (isSurvive)
            {
                //new Impact
                var newImpact = Impact71Epm.getInstance().Execute(-1, false, t, confImpact, level, null, Model,
                      out var newImpactTestResult);
                // A second immunity check; when it blocks, its animation parameter is what gets
                // shown.
                if (newImpactTestResult)
                {
                    isSurvive = false;
                    skillEffectEnemyParam.sameTimeShow.Add(newImpact);
                }
            }
            //如果执行的是“抗幽灵（真身）”，则去掉之
            if (isSurvive)
            {
                // Units running ghost-skill logic take no impact. The flag is recorded either way
                // so playback can tell them apart.
                var isGhostSkillLogic = t.getIsGhostSkillLogic();
                if (isGhostSkillLogic)
                {
                    isSurvive = false;
                }
                skillEffectEnemyParam.IsGhostSkillLogic = isGhostSkillLogic;
            }

            // success shows whether the impact was actually applied to this unit.
            skillEffectEnemyParam.success = isSurvive;
            // An immune or ghost target takes none of the impact.
            if (!isSurvive)
            {
                return;
            }

            var impactType = (ImpactType)confImpact.type;
            // Damage impacts apply in this order: work out the base damage, split it across
            // shared-damage units, spread it to neighbours, then hit the target.
            if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                // For the half-damage selection rules, every unit after the first takes half. With
                // num 200, the unit at position 0 takes 200 and the unit at position 2 takes 100.
                float fact = 1f;
                switch (targetEnemy)
                {
                    case SelectTargetType.SELECT_ENEMY_NEAR_HALF:
                    case SelectTargetType.SELECT_ENEMY_ALL_Half:
                    case SelectTargetType.SELECT_ENEMY_ALL_HALF_BLUE:
                    case SelectTargetType.SELECT_ENEMY_ALL_HALF_PURPLE:

                        if (position != 0)
                        {
                            fact = 0.5f;
                        }
                        break;
                }
                HotLog.Info("#伤害# 半伤判别后fact:{0},目标类型{1}", fact, targetEnemy);
                int hurt;
                // Percent damage is worked out from the target's current HP with rate[level - 1]
                // and raised to at least data1; the half-damage factor is not applied to it. level
                // is 1-based, so level 1 reads index 0.
                if (confImpact.type == (int)ImpactType.DAMAGE_PERCENT)
                {
                    hurt = BattleLogicUtils.rateSkillHurt(t.Hp, confImpact.rate[level - 1]);
                    if (hurt < confImpact.data1)
                    {
                        hurt = confImpact.data1;
                    }
                }
                else
                {
                    // The floor drops fractions: num 301 at half damage gives 150.5, which becomes
                    // 150.
                    hurt = (int)Math.Floor(confImpact.num[level - 1] * fact);
                }

                // When the target has a share buff, the damage is split evenly by integer division
                // across every unit in Targets that has one. With 100 damage and 3 such units,
                // each takes 33 and the remaining 1 is lost. The other units are hit here, and the
                // target itself takes its share below.
                var isSharebuff = BattleLogicUtils.hasShareBuff(t);
                //共享buff
                if (isSharebuff)
                {
                    var beHumanHasShareBuffs = BattleLogicUtils.getHumanHaveShareBuff(Targets, -1);
                    if (beHumanHasShareBuffs.Count > 0)
                    {
                        hurt = hurt / beHumanHasShareBuffs.Count;
                        for (int i = 0; i < beHumanHasShareBuffs.Count; i++)
                        {
                            var beHumanHasShareBuff = beHumanHasShareBuffs[i];
                            if (beHumanHasShareBuff != t)
                            {
                                var param = new HurtParam();
                                param.damage = hurt;
                                beHumanHasShareBuff.Hurt(param);
                                if (skillEffectEnemyParam.ShareDamagePlay == null)
                                {
                                    skillEffectEnemyParam.ShareDamagePlay = new List<int>();
                                }
                                // Records the damage each sharing unit actually received, for
                                // playback.
                                skillEffectEnemyParam.ShareDamagePlay.Add(param.realDamage);
                            }
                        }
                    }
                }
                // A diffusion buff on the target passes part of the damage, after any share split,
                // to nearby living units.
                var diffusionBuff = t.getBuffWithType((int)BattleBuffEnum.DIFFUSION, 0);
                if (diffusionBuff != null)
                {
                    var diffusionImpact = diffusionBuff.getConf();
                    if (diffusionImpact != null)
                    {
                        var nearTargets = t.getNearTarget(false);
                        if (nearTargets != null && nearTargets.Count > 0)
                        {
                            for (int i = 0; i < nearTargets.Count; i++)
                            {
                                var nearTarget = nearTargets[i];
                                if (nearTarget.Hp > 0 && !nearTarget.isDead())
                                {
                                    //新增扩散类型判断，200%时作用额外伤害
                                    int diffushurt = (int)((hurt * diffusionImpact.data1) / 100.0f);
                                    if (confImpact.type == (int)ImpactType.Impact423 && diffusionImpact.data6 == 1)
                                    {
                                        diffushurt = hurt;
                                    }
                                    var diffparam = new HurtParam();
                                    diffparam.damage = diffushurt;
                                    nearTarget.Hurt(diffparam);
                                    skillEffectEnemyParam.DiffusionBuff = diffusionImpact;
                                    // The three lists are created together and grow together, so
                                    // the same index refers to the same neighbour in each.
                                    if (skillEffectEnemyParam.DiffusionRealDamage == null)
                                    {
                                        skillEffectEnemyParam.DiffusionRealDamage = new List<int>();
                                        skillEffectEnemyParam.DiffusionPlayDamage = new List<int>();
                                        skillEffectEnemyParam.DiffusionHurtTargets = new List<BattleUnitSnapshot>();
                                    }
                                    skillEffectEnemyParam.DiffusionRealDamage.Add(diffparam.realDamage);
                                    skillEffectEnemyParam.DiffusionPlayDamage.Add(diffparam.playAnimDamage);
                                    skillEffectEnemyParam.DiffusionHurtTargets.Add(BattleUnitSnapshot.Allocate(nearTarget));
                                }
                            }
                        }
                    }
                }
                // The main target is hit last, with the damage left after the share split.
                var hurtParam = new HurtParam();
                hurtParam.damage = hurt;
                t.Hurt(hurtParam);
                // Read back after Hurt has filled it in, so it can differ from the requested
                // damage.
                var realDamage = hurtParam.realDamage;
                // Only positive damage marks the unit as normally attacked and runs Impact102.
                if (hurt > 0)
                {//hurt即receivedDmg，hp+=(receivedDmg-hurt) 不管有没有飘血 添加寄生buff（受的伤害为物理或astrology)
                    t.setNormalAttacked(true);
                    var Impact102Param = Impact102.getInstance().Execute(-1, -1, false, t, null, 1, Model);
                    skillEffectEnemyParam.Impact102AnimParam = Impact102Param as BaseBattleImpactAnimParam;
                }
                skillEffectEnemyParam.ShareBuff = isSharebuff;
                // Damage keeps the amount worked out above, and TargetPlayDamage keeps what Hurt
                // reported.
                skillEffectEnemyParam.Damage = hurt;
                skillEffectEnemyParam.TargetPlayDamage = realDamage;
                // Retaken so that playback shows the target after the damage.
                skillEffectEnemyParam.t = BattleUnitSnapshot.Allocate(t);

            }
            else if (impactType == ImpactType.RECOVER)//治疗
            {
                // A temporary buff at the skill's level is built only so that getCureMax can work
                // out the heal.
                var buff = new BattleBuff(confImpact, this.level);
                var recoverParam = BattleLogicUtils.getCureMax(t, buff);
                t.Recover(recoverParam, RecoverType.RecoverSkill);
                if (t != null)
                {
                    var obj = t as AbstractBattleUnit;
                    skillEffectEnemyParam.MBattleUnitRecoverAnimParam = obj.MBattleUnitRecoverAnimParam;
                }
                //技能治疗解除增益统一到unit
            }
            else if (impactType == ImpactType.POWER)
            {
                // The amount is num + maxPower * rate / 100. With num 10, max power 200 and rate
                // 25 that gives 60, which getAddPower adjusts before it is added. A negative total
                // is taken away instead: -30 reduces power by 30.
                var power = confImpact.num[level - 1] + t.getMaxPower() * confImpact.rate[level - 1] / 100.0f;//+是减
                if (power > 0)
                {
                    power = BattleLogicUtils.getAddPower(t, power, Model);
                    t.AddPower((int)power);
                    skillimpactAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
                }
                else
                {
                    t.reducePower(-(int)power);
                }
                // The stored value is the amount after getAddPower when power is added, and the
                // signed amount when it is reduced; the int cast truncates toward zero.
                skillimpactAnimParam.power = (int)power;
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (impactType == ImpactType.Impact425)
            {
                // Applied only when the rate array has an entry for this level and the target
                // exists.
                if (confImpact.rate != null && level >= 1 && confImpact.rate.Length >= level && t != null)
                {
                    int oldValue = confImpact.rate[level - 1];
                    // If the caster has a NORMAL_ATTACK_RECEIVE buff whose data1 is 3, its data2
                    // is added to the rate: rate 20 with data2 10 becomes 30. Mine is null when
                    // AllianceSkillData casts the skill, so no bonus applies then.
                    if (this.Mine != null && this.Mine.getBuffWithType((int)ImpactType.NORMAL_ATTACK_RECEIVE, 0) != null)
                    {
                        BattleBuff buff = this.Mine.getBuffWithType((int)ImpactType.NORMAL_ATTACK_RECEIVE, 0);
                        if (buff.getConf() != null)
                        {
                            var subBuffConfImpact = buff.getConf();
                            if (subBuffConfImpact != null)
                            {
                                if (subBuffConfImpact.data1 == 3)
                                {
                                    oldValue += subBuffConfImpact.data2;
                                }
                            }
                        }
                    }
                    float power = confImpact.num[level - 1] + t.getMaxPower() * oldValue / 100.0f;
                    if (power > 0)
                    {
                        power = BattleLogicUtils.getAddPower(t, power, Model);
                        t.AddPower((int)power);
                        skillimpactAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
                    }
                    else
                    {
                        t.reducePower(-(int)power);
                    }
                    skillimpactAnimParam.power = (int)power;
                    skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
            }
            else if (impactType == ImpactType.CLEAR_BUFF)
            {
                // The unit's clear animation is moved into sameTimeShow and then nulled on the
                // unit, so a later clear does not show it again.
                t.clearBuff();
                if (t.clearBuffEffectAnimParam != null)
                {
                    skillEffectEnemyParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (impactType == ImpactType.CLEAR_DEBUFF)
            {
                t.clearDebuff();
                if (t.clearBuffEffectAnimParam != null)
                {
                    skillEffectEnemyParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (impactType == ImpactType.REVIVE)
            {
                // Revive HP is floor(num + maxHp * rate / 100): num 100, max HP 1000 and rate 30
                // give 400. A revived unit is added to Friends.
                var can = BattleLogicUtils.isCanRevive(t);
                if (can)
                {
                    //新增技能复活回复类型增加按比例回复，数据=数值+（最大生命*比例00）
                    var cacuHp = (int)Math.Floor(confImpact.num[level - 1] + t.getMaxHp() * confImpact.rate[level - 1] / 100.0f);
                    t.revive(cacuHp);
                    this.Friends.Add(t);
                    skillimpactAnimParam.reviveHp = cacuHp;
                }
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                // Recorded even when the revive did not happen, so playback can show that it
                // failed.
                skillimpactAnimParam.canCanRevive = can;
            }
            else if (BattleLogicUtils.isBuffType(confImpact.buffGroup))//buff类的 施法者存储下来
            {
                // Buff impacts receive the skill type and the reference targets so ImpactAddBuff
                // can record who applied them.
                var Impact55Param = ImpactAddBuff.getInstance().Execute(-1, -1, false, t, confImpact, level, null, Model, 0, skillFunType, selectedTarget4Hurt, oldSelectTargetList);
                skillEffectEnemyParam.ImpactAddBuffAnimParam = Impact55Param as BaseBattleImpactAnimParam;
            }
            else if (confImpact.type == (int)ImpactType.ADD_ATTACK_ROUND)
            {
                // Adds num[level - 1] extra attack rounds to the unit.
                t.addAttackRound(confImpact.num[level - 1]);
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (confImpact.type == (int)ImpactType.RESET_MATCH)
            {
                // Resets the match-3 grid of the whole model, not just this unit, so it runs once
                // for every selected unit.
                ManagerBase<CalculateManager>.inst().resetMatch3(Model, Model.getGridsModel());
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else
            {
                // Every other type goes to this class's ExecuteImpact, which may pass it on to the
                // base skill.
                var extendEffect = ExecuteImpact(t, confSkill, level, confImpact, -1,
                    -1, false, position, -1);
                skillEffectEnemyParam.sameTimeShow.Add(extendEffect);
            }
        }

        //处理
        private void skillEffectFriend(AbstractBattleUnit t, ConfSkill confSkill, int impactFriend, int targetFriend,
            int level, int position)
        {
            // Mirrors the enemy path but has no HP, immunity or ghost checks, so revive impacts
            // can reach dead friends. Once the impact id is known, a new parameter is always
            // built.
            var confImpact = ConfImpact.Get(impactFriend);
            if (confImpact == null)
            {
                return;
            }
            skillEffectFriendParam = new BattleAllianceSkillEffectFriendAnimParam();
            // Friends are recorded as a BattleUnitPos, while enemies are recorded as a snapshot.
            skillEffectFriendParam.t = BattleUnitPos.Allocate(t);
            var skillimpactAnimParam = new ImpactAnimParam();
            skillEffectFriendParam.impactAnimParam = skillimpactAnimParam;
            skillEffectFriendParam.impactFriend = impactFriend;
            var impactType = (ImpactType)confImpact.type;
            var tmpImpactType = impactType;
            // Damage impacts on friends apply only when dragonGemLevelSkillData is set. They go
            // through ImpactRealHurt with the flat num[level - 1], without the half, share or
            // diffusion rules.
            if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                if (Model.dragonGemLevelSkillData != null)
                {
                    var hurtValue = confImpact.num[level - 1];
                    var impactRealHurt = ImpactRealHurt.getInstance().Execute(t, confImpact, hurtValue, true,
                        HurtSource.HurtSkill, confImpact.buffIcon);
                    // A null result means nothing is added for playback.
                    if (impactRealHurt != null)
                    {
                        skillEffectFriendParam.sameTimeShow.Add(impactRealHurt);
                    }
                }
            }
            else if (tmpImpactType == ImpactType.RECOVER)//治疗
            {
                var buff = new BattleBuff(confImpact, this.level);
                var recoverParam = BattleLogicUtils.getCureMax(t, buff);
                t.Recover(recoverParam, RecoverType.RecoverSkill);
                if (t != null)
                {
                    var obj = t as AbstractBattleUnit;
                    skillEffectFriendParam.MBattleUnitRecoverAnimParam = obj.MBattleUnitRecoverAnimParam;
                }
                //解除debuff统一到unit
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                return;
            }
            else if (tmpImpactType == ImpactType.POWER)
            {
                // Uses the same formula as the enemy path: num plus that percentage of max power,
                // added when positive and taken away otherwise.
                var power = confImpact.num[level - 1] + t.getMaxPower() * confImpact.rate[level - 1] / 100.0f;//+是减
                if (power > 0)
                {
                    power = BattleLogicUtils.getAddPower(t, power, Model);
                    t.AddPower((int)power);
                    skillimpactAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
                }
                else
                {
                    t.reducePower(-(int)power);
                }
                skillimpactAnimParam.power = (int)power;
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (tmpImpactType == ImpactType.CLEAR_BUFF)
            {
                t.clearBuff();
                if (t.clearBuffEffectAnimParam != null)
                {
                    skillEffectFriendParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (tmpImpactType == ImpactType.CLEAR_DEBUFF)
            {
                t.clearDebuff();
                if (t.clearBuffEffectAnimParam != null)
                {
                    skillEffectFriendParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (tmpImpactType == ImpactType.REVIVE)
            {
                // Same revive formula as the enemy path; the revived unit rejoins Friends.
                var can = BattleLogicUtils.isCanRevive(t);
                if (can)
                {
                    //新增技能复活回复类型增加按比例回复，数据=数值+（最大生命*比例00）
                    var cacuHp = (int)Math.Floor(confImpact.num[level - 1] + t.getMaxHp() * confImpact.rate[level - 1] / 100.0f);
                    t.revive(cacuHp);
                    this.Friends.Add(t);
                    skillimpactAnimParam.reviveHp = cacuHp;
                }
                skillimpactAnimParam.canCanRevive = can;
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else if (impactType == ImpactType.Rise_Max_HP_221)
            {
                // Mine is passed as the caster; it is null when the skill is cast from
                // AllianceSkillData.
                var extendEffect = Impact221_Inc_CurMaxHP.getInstance().Execute(Mine, t, confImpact, level, Model);
                skillEffectFriendParam.sameTimeShow.Add(extendEffect);
            }
            else if (impactType == ImpactType.Impact254_Rise_Max_HP)
            {
                var extendEffect = Impact254_Rise_Max_HP.getInstance().Execute(Mine, t, confImpact, level, Model);
                skillEffectFriendParam.sameTimeShow.Add(extendEffect);
            }
            else if (BattleLogicUtils.isBuffType(confImpact.buffGroup))//buff类的 施法者存储下来
            {
                // Unlike the enemy path, the buff result goes into sameTimeShow and not into a
                // dedicated field.
                var Impact55Param = ImpactAddBuff.getInstance().Execute(-1, -1, false, t, confImpact, level, null, Model, 0, skillFunType, selectedTarget4Hurt, oldSelectTargetList);
                skillEffectFriendParam.sameTimeShow.Add(Impact55Param);
            }
            else if (confImpact.type == (int)ImpactType.RESET_MATCH)
            {
                // Resets the whole model's grid, once for each selected friend.
                ManagerBase<CalculateManager>.inst().resetMatch3(Model, Model.getGridsModel());
                skillimpactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            }
            else
            {
                var extendEffect = ExecuteImpact(t, confSkill, level, confImpact, -1,
                    -1, false, position, -1);
                skillEffectFriendParam.sameTimeShow.Add(extendEffect);
            }
        }

        /// <summary>
        /// Handles six impact types itself and passes everything else to the base skill with all
        /// the arguments unchanged.
        /// </summary>
        protected override object ExecuteImpact(AbstractBattleUnit t, ConfSkill confSkillParam, int levelParam, ConfImpact confImpact,
                                                int elementReflectBuff, int elementPCount, bool isProtect, int position, int totalHurtCount)
        {
            object obj = null;
            switch ((ImpactType)confImpact.type)
            {
                case ImpactType.Impact255_RecoverAllMinAdd:
                    // Given the skill's own level field rather than levelParam.
                    obj = Impact255_RecoverAllMinAdd.getInstance().Execute(t, confImpact, level, Model);
                    break;
                case ImpactType.Impact281_AddRoundLimit:
                    obj = Impact281.getInstance().Execute(t, confImpact, Model);
                    break;
                case ImpactType.Impact282_StrengthenMatchItemOnSkill:
                    obj = Impact282.getInstance().Execute(t, confImpact, Model);
                    break;
                case ImpactType.Impact421_AddGemLevelMaxMana:
                    obj = Impact421_AddGemLevelMaxMana.getInstance().Execute(t, confImpact, Model);
                    break;
                case ImpactType.Impact426:
                    // Creates a special gem through the level-initialisation routine, with null as
                    // its first argument.
                    obj = ImpactCreateSpecialGem.getInstance().GenerateLevelInitSpecialGem(null, t, confImpact, Model);
                    break;
                case ImpactType.Impact520_DrangonGemQuest:
                    // Uses only the model and the config; the target unit is not passed.
                    obj = Impact520_DrangonGemQuest.getInstance().Execute(Model, confImpact);
                    break;
                default:
                    obj = base.ExecuteImpact(t, confSkillParam, levelParam, confImpact, elementReflectBuff, elementPCount,
                                                isProtect, position, totalHurtCount);
                    break;
            }

            return obj;
        }
    }
}
