/*
 * Applies a configured skill to battle units when an item is used, changing unit state and
 * collecting animation parameters for later playback. A caller builds it with a skill config and
 * level, then calls setTarget to split the model's heroes into living and dead friends and to take
 * the living enemies. It may call setMine to give a grid cell for the detail log, and then calls
 * doEffect. doEffect walks the skill's parallel target and impact arrays, picks units through
 * BattleLogicUtils and hands each one to skillEffectEnemy or skillEffectFriend. Those roll for
 * success, run resistance checks and then apply damage, healing, power changes, buff clearing,
 * revives or buffs, with results gathered in doEffectParam.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 使用一个道具，相当于使用一个技能
    /// </summary>
    public class BattleItemSkill
    {

        /// <summary>
        /// Battle state that supplies heroes, enemies, the random source, the grid model and the
        /// detail log list.
        /// </summary>
        private BattleLogicModel model;
        // 技能详情
        private ConfSkill confSkill;
        /// <summary>
        /// One-based skill level; impact values are read from confImpact.num and confImpact.rate at
        /// index level - 1, so level 1 reads element 0.
        /// </summary>
        private int level;


        // 技能作用目标
        private List<AbstractBattleUnit> targets;
        // 我方目标列表
        private List<AbstractBattleUnit> friends;
        // 我方死亡目标列表
        private List<AbstractBattleUnit> deadFriends;
        // 鼠标选择的目标
        private AbstractBattleUnit selected;

        /// <summary>
        /// Grid cell linked to this item, set through setMine; when it is null, doEffect writes no
        /// detail log entry and isSuccess uses coordinates 0,0.
        /// </summary>
        private BattleGridItem mine;
        // 伤害修正
        private DamageCorrection damageCorrection;

        /// <summary>
        /// 技能作用后返回的动画相关参数
        /// </summary>
        public BattleItemSkillDoEffectAnimParam doEffectParam;

        /// <summary>
        /// Animation data for the enemy target handled most recently; skillEffectEnemy replaces it,
        /// and doEffect sets it to null before each target so a skipped target leaves nothing
        /// behind.
        /// </summary>
        public BattleItemSkillEffectEnemyAnimParam skillEffectEnemyParam;
        /// <summary>
        /// Animation data for the friend target handled most recently; doEffect copies it into
        /// doEffectParam after each skillEffectFriend call.
        /// </summary>
        public BattleItemSkillEffectFriendAnimParam skillEffectFriendParam;

        /// <summary>
        /// Stores the dependencies only; targets stay unset until setTarget runs, so setTarget must
        /// come before doEffect.
        /// </summary>
        public BattleItemSkill(BattleLogicModel model, ConfSkill confSkill, int level)
        {
            this.model = model;
            this.confSkill = confSkill;
            this.level = level;
        }

        /// <summary>
        /// Reads only selected; the enemy and hero lists are rebuilt from the model by the
        /// one-argument overload, so the passed lists do not change the result.
        /// </summary>
        public void setTarget(AbstractBattleUnit selected, List<BattleMonster> targets, List<BattleHero> friends)
        {
            setTarget(selected);
        }

        /// <summary>
        /// Fills selected, friends, deadFriends and targets from the model; doEffect reads all
        /// four, so this call must come first and must be repeated to pick up changes in the battle
        /// state.
        /// </summary>
        public void setTarget(AbstractBattleUnit selected)
        {
            this.selected = selected;
            // New lists on every call, so units from an earlier call do not carry over.
            friends = new List<AbstractBattleUnit>();
            deadFriends = new List<AbstractBattleUnit>();
            List<BattleHero> myHeroHuman = model.getAllHeros();
            for (int i = 0; i < myHeroHuman.Count; i++)
            {
                BattleHero hero = myHeroHuman[i];
                if (hero != null)
                {
                    // A hero counts as dead if it is flagged dead or sits at exactly 0 Hp; dead
                    // heroes are the only candidates for revive impacts in doEffect.
                    if (hero.isDead() || hero.Hp == 0)
                    {
                        deadFriends.Add(hero);
                    }
                    else
                    {
                        friends.Add(hero);
                    }
                }
            }

            // 作用于存活的敌方目标，并且是道具释放
            targets = model.getAliveEnemiesHuman();
        }

        /// <summary>
        /// 技能的作用过程，伤害计算之类  
        /// </summary>
        /// <param name="damageCorrection">伤害修正</param>
        /// <returns>敌方已全部死亡时返回false，否则返回true</returns>
        public bool doEffect(DamageCorrection damageCorrection = null, bool ignoreEnemy = false)
        {
            // A fresh result object on each call, so callers always read the results of the latest
            // run, even when the method returns false early.
            doEffectParam = new BattleItemSkillDoEffectAnimParam();
            BattleItemSkillDoEffectAnimParam effectAnimParam = doEffectParam;

            // Kept in a field because skillEffectEnemy reads it when it scales damage; a null
            // value means damage is used unchanged.
            this.damageCorrection = damageCorrection;

            // allDead starts true, so an empty targets list counts as everyone dead; for example,
            // with no living enemies the method returns false before any friend impacts run.
            bool allDead = true;
            // With ignoreEnemy set, the dead-enemy check and the whole enemy section are skipped,
            // and only friend impacts apply.
            if (!ignoreEnemy)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    if (targets[i].Hp > 0)
                    {
                        allDead = false;
                    }
                }

                if (allDead)
                {
                    return false;
                }
            }

            // targetEnemy and impactEnemy are parallel arrays: entry i of targetEnemy gives the
            // selection rule for the impact id at entry i of impactEnemy.
            if (confSkill.targetEnemy != null && confSkill.targetEnemy.Length != 0 && !ignoreEnemy) // 确实有向别对象的技能作用
            {
                // The log entry is written once per doEffect, before any target is picked, so it
                // records the position of the unit chosen by the caller, not the first unit picked
                // below.
                if (mine != null && model.pushLog)
                {
                    // 放技能 初始化位置 and PositionY=1，1是道具, x y 位置
                    model.detailLogs.Add(new BattleServerDetailLog(27, new int[]{mine.orderX, mine.orderY, 1, selected.getPosition()}));
                }

                for (int i = 0; i < confSkill.targetEnemy.Length; i++)
                {
                    SelectTargetType selectType = (SelectTargetType)confSkill.targetEnemy[i];
                    int impactEnemy = confSkill.impactEnemy[i];
                    ConfImpact confImpact = ConfImpact.Get(impactEnemy);
                    // Impacts of the no-effect type and of the Impact273 type are passed over
                    // without choosing targets.
                    if (confImpact.type != (ushort)ImpactType.IMPACT_NO_EFFECT && confImpact.type != (ushort)ImpactType.Impact273_GetRandomTimes)
                    {
                        // Targets are chosen from the enemies that were alive when setTarget ran,
                        // using the model's random source, so the choice can differ between runs.
                        List<AbstractBattleUnit> selects = BattleLogicUtils.selectTargets(model, targets, selected, selectType, model.rand, confImpact, confSkill);
                        if (selects.Count != 0)
                        {
                            // Replacing selected changes the anchor for the later entries of
                            // targetEnemy and for every friend selection below, since
                            // selectFriends also receives selected.
                            selected = selects[0]; // 被选择的更改为第一个
                        }

                        // k becomes the position argument: 0 for the first unit chosen and 1, 2,
                        // and so on for the rest; half-damage selection types use it to halve
                        // damage for every unit except the first.
                        int k = 0;
                        for (int j = 0; j < selects.Count; j++)
                        {
                            var t = selects[j];
                            // Cleared before each call because skillEffectEnemy returns without
                            // building a new object for dead units or a missing impact config;
                            // without this the previous target's data would be added a second
                            // time.
                            skillEffectEnemyParam = null;
                            skillEffectEnemy(t, confSkill, impactEnemy, selectType, level, k++);
                            // Checked after the effect, so any chosen unit at or below 0 Hp is
                            // recorded, whether this impact or an earlier one brought it there.
                            if (t.Hp <= 0) // 有为死亡的怪物这时在判断
                            {
                                effectAnimParam.haveDeadEnemy = true;
                                if (effectAnimParam.deadUnitSnapshot == null)
                                {
                                    effectAnimParam.deadUnitSnapshot = new List<BattleUnitSnapshot>();
                                }

                                effectAnimParam.deadUnitSnapshot.Add(BattleUnitSnapshot.Allocate(t));
                            }

                            // The list is created on the first chosen unit even if that unit
                            // produces no animation data, so it can exist and still be empty.
                            if (effectAnimParam.battleItemSkillEffectEnemys == null)
                            {
                                effectAnimParam.battleItemSkillEffectEnemys = new List<BattleItemSkillEffectEnemyAnimParam>();
                            }

                            if (skillEffectEnemyParam != null)
                            {
                                effectAnimParam.battleItemSkillEffectEnemys.Add(skillEffectEnemyParam);
                            }
                        }
                    }
                }
            }


            // Friend impacts run even when ignoreEnemy is set; they use the same parallel-array
            // layout as the enemy section, with targetFriend and impactFriend.
            if (confSkill.targetFriend != null && confSkill.targetFriend.Length != 0) // 确实有向别对象的技能作用
            {
                int[] targetFriend = confSkill.targetFriend;
                for (int i = 0; i < targetFriend.Length; i++)
                {
                    SelectTargetType selectType = (SelectTargetType)targetFriend[i];
                    int impactFriend = confSkill.impactFriend[i];
                    ConfImpact confImpact = ConfImpact.Get(impactFriend);

                    if (confImpact != null && confImpact.type != (ushort)ImpactType.IMPACT_NO_EFFECT && confImpact.type != (ushort)ImpactType.Impact273_GetRandomTimes)
                    {
                        // Revive impacts choose among the dead heroes collected by setTarget, and
                        // every other friend impact chooses among the living ones.
                        bool isRevive = confImpact.type == (ushort)ImpactType.REVIVE;
                        var _friends = isRevive ? deadFriends : friends;
                        // selected is passed both as the selected unit and in the next argument
                        // slot; after the enemy section it may already be the first enemy chosen
                        // there.
                        List<AbstractBattleUnit> selects = BattleLogicUtils.selectFriends(model, _friends, selected, selected, selectType, isRevive, model.rand);
                        // Same position counter as in the enemy section; skillEffectFriend uses it
                        // for its half-damage rule.
                        int k = 0;
                        for (int j = 0; j < selects.Count; j++)
                        {
                            var t = selects[j];
                            skillEffectFriend(t, confSkill, impactFriend, selectType, level, k++);
                            if (effectAnimParam.battleItemSkillEffectFriends == null)
                            {
                                effectAnimParam.battleItemSkillEffectFriends = new List<BattleItemSkillEffectFriendAnimParam>();
                            }

                            if (skillEffectFriendParam != null)
                            {
                                effectAnimParam.battleItemSkillEffectFriends.Add(skillEffectFriendParam);
                            }
                        }
                    }
                }
            }

            // 检测Boss是否死亡
            ManagerBase<BattleLogicManager>.inst().checkHunmanKill(model);
            // The boss check runs after all impacts, so units killed by any impact above are
            // counted before its result is copied.
            effectAnimParam.checkHumanKillAnimParam = model.checkHunmanKillParam;

            // 检测是否有出发结界效果
            ManagerBase<BattleLogicManager>.inst().CheckRealmSkill(model);
            // The realm check runs last, after the kill check, and its result is read from the
            // manager object rather than the model.
            effectAnimParam.checkRealMSkillAnimParam = ManagerBase<BattleLogicManager>.inst().checkRealmSkillParam;

            // true only means enemies were alive at the start, or that the enemy check was
            // skipped; it does not mean any impact succeeded.
            return true;
        }

        /// <summary>
        /// Applies one enemy impact to one unit and records the result in skillEffectEnemyParam;
        /// the result may be damage, healing, power change, buff clearing, revive, buff, extra
        /// attack rounds, a board reset, or the fallback in ExecuteImpact.
        /// </summary>
        private void skillEffectEnemy(AbstractBattleUnit t, ConfSkill confSkill, int impactEnemy, SelectTargetType targetEnemy, int level, int position)
        {
            // Units already at or below 0 Hp are skipped before any animation object is built, so
            // the caller sees skillEffectEnemyParam as null.
            if (t.Hp <= 0)
            {
                return;
            }

            ConfImpact confImpact = ConfImpact.Get(impactEnemy);
            if (confImpact == null)
            {
                return;
            }

            skillEffectEnemyParam = new BattleItemSkillEffectEnemyAnimParam();
            BattleItemSkillEffectEnemyAnimParam animParam = skillEffectEnemyParam;
            animParam.impactEnemy = impactEnemy;
            animParam.targetEnemy = (short)targetEnemy;
            animParam.level = level;
            animParam.position = position;

            // The snapshot is taken before anything is applied, so it shows the unit's state as it
            // was before this impact.
            animParam.t = BattleUnitSnapshot.Allocate(t);

            // The roll uses its own random type plus unit id, unit position, skill sn, impact id,
            // target type and position, so rolls for each target and each impact are kept apart.
            bool isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM, t.getConfId(), t.getPosition(), confSkill.sn, impactEnemy, targetEnemy, position);
            // 判断减怒气
            object obj;
            bool isChange;
            // This power-reduction check runs even when the roll above failed; if it changes
            // anything, its animation is kept and the impact is blocked.
            obj = Impact71.getInstance().Execute(-1, false, t, confImpact, level, t, model, out isChange);
            if (isChange)
            {
                animParam.sametimeShow.Add(obj);
                isSuccess = false;
            }

            // The remaining resistance checks run only while isSuccess is still true, so the first
            // one that triggers stops the rest; their order decides which resistance animation
            // plays.
            if (isSuccess)
            {
                // 判断技能范围减怒气
                object _obj;
                bool _isChange;
                _obj = Impact71Epm.getInstance().Execute(-1, false, t, confImpact, level, null, model, out _isChange);
                if (_isChange)
                {
                    animParam.sametimeShow.Add(_obj);
                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                // 判断怒气技
                object obj87;
                bool isSuccess87;
                obj87 = Impact87.getInstance().Execute(-1, false, t, confImpact, model, out isSuccess87);
                if (isSuccess87)
                {
                    animParam.sametimeShow.Add(obj87 as Impact87AnimParam);
                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                // 判断 怒气技能组
                object obj488;
                bool isSuccess488;
                obj488 = Impact488_AddPowerResistance.getInstance().Execute(-1, false, t, confImpact, model, out isSuccess488);
                if (isSuccess488)
                {
                    if (obj488 != null)
                    {
                        animParam.sameTimeShow.Add(obj488);
                    }

                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                // 抵挡几率抵挡DEBUFF
                object objDebuff;
                bool isSuccessDebuff;
                objDebuff = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t, model, confImpact, out isSuccessDebuff);
                if (isSuccessDebuff)
                {
                    if (objDebuff != null)
                    {
                        animParam.sametimeShow.Add(objDebuff);
                    }

                    isSuccess = false;
                }
            }

            // Stored before the early return, so the animation layer can also show a failed or
            // resisted impact.
            animParam.success = isSuccess;
            if (!isSuccess)
                // 战斗中，每个目标受作用的概率是有的，有就作用，没有就不作用
            {
                return;
            }


            // Created only on success; failed targets carry no ImpactAnimParam.
            animParam.impactAnimParam = new ImpactAnimParam();
            ImpactAnimParam impactAnimParam = animParam.impactAnimParam;
            impactAnimParam.type = confImpact.type;


            // 判断是否伤害
            if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                // Halving applies only to the four half-damage selection types, and only to
                // position 1 and later; for example, num 100 on SELECT_ENEMY_ALL_Half with three
                // targets gives 100, 50 and 50.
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
                // The cast to int drops the fraction, so 75 * 0.5 = 37.5 becomes 37.
                int damage = (int)(confImpact.num[level - 1] * fact);

                // 伤害修正
                if (damageCorrection != null)
                {
                    // 伤害修正
                    damage = damageCorrection.Excute(damage);
                }

                // When the target has a share buff, the damage is split among all enemies in
                // targets that carry that buff.
                bool hit = BattleLogicUtils.hasShareBuff(t);

                // 兼容分担伤害
                if (hit)
                {
                    //  分担伤害
                    List<AbstractBattleUnit> selects = BattleLogicUtils.getHumanHaveShareBuff(targets, -1);
                    if (selects.Count != 0)
                    {
                        // Integer division: 100 damage across 3 sharers gives 33 each, and the
                        // remainder is lost; the other sharers are hit here, and the target itself
                        // takes its 33 through the main Hurt call below.
                        damage /= selects.Count;
                        for (int k = 0; k < selects.Count; k++)
                        {
                            var _t = selects[k];
                            // 本身不加分担伤害
                            if (_t != t)
                            {
                                var _hurtParam = new HurtParam()
                                {
                                    damage = damage, realDamage = 0, playAnimDamage = 0
                                };
                                _t.Hurt(_hurtParam);
                                int _realDamage = _hurtParam.realDamage;
                                int _playAnimDamage = _hurtParam.playAnimDamage;
                                impactAnimParam.shareBuff = hit;
                                if (impactAnimParam.sharedDamages == null)
                                {
                                    impactAnimParam.sharedDamages = new List<int>();
                                    impactAnimParam.sharedDamageUnits = new List<BattleUnitPos>();
                                }

                                impactAnimParam.sharedDamages.Add(_realDamage);
                                impactAnimParam.sharedDamageUnits.Add(BattleUnitPos.Allocate(_t));
                            }
                        }
                    }
                }

                // 扩散性伤害
                BattleBuff buff = t.getBuffWithType((int)ImpactType.Impact473_HurtDiffusion, 0);
                if (buff != null)
                {
                    ConfImpact conf = buff.getConf();
                    if (conf != null)
                    {
                        // The spread hits the units near the target, and only those still alive
                        // when the loop reaches them.
                        List<AbstractBattleUnit> selectTargets = t.getNearTarget(false);

                        if (selectTargets != null && selectTargets.Count > 0)
                        {
                            for (int i = 0; i < selectTargets.Count; i++)
                            {
                                AbstractBattleUnit abstractBattleUnit = selectTargets[i];

                                if (abstractBattleUnit.Hp > 0 && !abstractBattleUnit.isDead())
                                {
                                    // Spread damage is a percentage of the damage after sharing;
                                    // for example, 200 damage with data1 = 25 gives 50 to each
                                    // living neighbour.
                                    int _damage = (int)(damage * conf.data1 / 100f);
                                    var _hurtParam = new HurtParam()
                                    {
                                        damage = _damage, realDamage = 0, playAnimDamage = 0
                                    };
                                    abstractBattleUnit.Hurt(_hurtParam);
                                    int _realDamage = _hurtParam.realDamage;
                                    int _playAnimDamage = _hurtParam.playAnimDamage;
                                    impactAnimParam.diffusionBuff = conf;
                                    if (impactAnimParam.diffusionDamages == null)
                                    {
                                        impactAnimParam.diffusionDamages = new List<int>();
                                        impactAnimParam.diffusionPlayDamages = new List<int>();
                                        impactAnimParam.diffusionDamageUnits = new List<BattleUnitSnapshot>();
                                    }

                                    impactAnimParam.diffusionDamages.Add(_realDamage);
                                    impactAnimParam.diffusionPlayDamages.Add(_playAnimDamage);
                                    impactAnimParam.diffusionDamageUnits.Add(BattleUnitSnapshot.Allocate(abstractBattleUnit));
                                }
                            }
                        }
                    }
                }


                // The main hit comes after the shared and spread hits, so the damage those units
                // take does not depend on how the target's own hit resolves.
                var hurtParam = new HurtParam()
                {
                    damage = damage, realDamage = 0, playAnimDamage = 0
                };
                t.Hurt(hurtParam);
                animParam.HurtAnimParamList.Add(t.MBattleUnitHurtAnimParam);
                int realDamage = hurtParam.realDamage;
                // From here on, damage holds the value to display rather than the value applied;
                // the applied value stays in realDamage.
                damage = hurtParam.playAnimDamage;

                // The hit reaction and Impact102 are triggered only when the displayed damage is
                // above 0, so a hit that shows 0 triggers neither.
                if (damage > 0)
                {
                    t.setNormalAttacked(true);
                    object objImpact102;
                    objImpact102 = Impact102.getInstance().Execute(-1, -1, false, t, null, 1, model);
                    animParam.Impact102AnimParam = objImpact102 as BaseBattleImpactAnimParam;
                }


                impactAnimParam.damage = damage;
                impactAnimParam.realDamage = realDamage;

                impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                impactAnimParam.shareBuff = hit;
            }
            else
            {
                if (confImpact.type == (int)ImpactType.RECOVER)
                {
                    // A temporary buff built from the impact and level is used only to work out
                    // the heal amount; it is not attached to the unit.
                    BattleBuff buff = new BattleBuff(confImpact, this.level);
                    int recoverValue = BattleLogicUtils.getCureMax(t, buff);
                    t.Recover(recoverValue, RecoverType.RecoverSkill);
                    if (t != null)
                    {
                        AbstractBattleUnit battleUnit = t;
                        animParam.MBattleUnitRecoverAnimParam = battleUnit.MBattleUnitRecoverAnimParam;
                    }

                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.POWER)
                {
                    // Flat amount plus a percentage of max power: num 10, max power 100, rate 20
                    // gives 10 + 20 = 30; a result of 0 or below takes the reduce branch.
                    float power = confImpact.num[level - 1] + t.getMaxPower() * confImpact.rate[level - 1] / 100f;
                    if (power > 0)
                    {
                        // Only gains go through the item power adjustment, and
                        // impactAnimParam.power records the adjusted value; a loss of -15 calls
                        // reducePower(15) and records -15.
                        power = BattleLogicUtils.getAddPower_BattleItem(t, power);
                        t.AddPower((int)power);
                        impactAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
                    }
                    else
                    {
                        t.reducePower(-(int)power);
                    }

                    impactAnimParam.power = (int)power;

                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF)
                {
                    t.clearBuff();
                    // The clear-effect animation is moved into the result and then cleared on the
                    // unit, so a later clear on the same unit does not show it again.
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.Impact357_DisperseDebuffAddHp)
                {
                    // This impact type clears buffs in the same way as CLEAR_BUFF in this branch.
                    t.clearBuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF)
                {
                    t.clearDebuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.REVIVE)
                {
                    bool canCanRevive = BattleLogicUtils.isCanRevive(t);
                    int newHp = 0;
                    if (canCanRevive)
                    {
                        // Integer arithmetic: max Hp 1000, rate 30, num 50 gives 50 + 300 = 350
                        // Hp; with rate 33 the 330 is exact, but any fraction would be dropped
                        // before num is added.
                        newHp = confImpact.num[level - 1] + t.getMaxHp() * confImpact.rate[level - 1] / 100;
                        t.revive(newHp);
                        // The revived unit is added to friends, so later friend selections within
                        // the same doEffect can pick it.
                        friends.Add(t);
                    }

                    // Recorded even when revive is not allowed, in which case reviveHp stays 0.
                    impactAnimParam.canCanRevive = canCanRevive;
                    impactAnimParam.reviveHp = newHp;
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (BattleLogicUtils.isBuffType(confImpact.buffGroup))
                {
                    object objImpact;
                    objImpact = ImpactAddBuff.getInstance().Execute(-1, -1, false, t, confImpact, level, null, model, 0, 0, null, null, -1, -1, -1);
                    animParam.sameTimeShow.Add(objImpact);
                }
                // 增加回合技能
                else if (confImpact.type == (int)ImpactType.ADD_ATTACK_ROUND)
                {
                    t.addAttackRound(confImpact.num[level - 1]);
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                // 随机棋牌2
                else if (confImpact.type == (int)ImpactType.RESET_MATCH)
                {
                    // The board is reset, but no reset animation data is stored in this enemy
                    // branch.
                    CalculateManager.inst().resetMatch3(model, model.getGridsModel());
                }
                else
                {
                    // 暂时流程如果导致废弃则使用其他阵营状态加成好了
                    object objImpact = ExecuteImpact(t, confSkill, level, confImpact, -1, -1, false, position, -1);
                    animParam.sameTimeShow.Add(objImpact);
                }
            }
        }

        /// <summary>
        /// Applies one friend impact to one unit. Unlike the enemy path, it does not skip units at
        /// 0 Hp, which lets revive impacts reach dead heroes.
        /// </summary>
        private void skillEffectFriend(AbstractBattleUnit t, ConfSkill confSkill, int impactFriend, SelectTargetType targetFriend, int level, int position)
        {
            // A missing config leaves skillEffectFriendParam as it was; doEffect has already
            // checked the same id for null, so this return is not reached from there.
            ConfImpact confImpact = ConfImpact.Get(impactFriend);
            if (confImpact == null)
            {
                return;
            }

            skillEffectFriendParam = new BattleItemSkillEffectFriendAnimParam();
            BattleItemSkillEffectFriendAnimParam animParam = skillEffectFriendParam;
            // Friends store a lightweight position record rather than a full snapshot of the unit.
            animParam.t = BattleUnitPos.Allocate(t);
            animParam.confSkillSn = confSkill.sn;
            animParam.impactFriend = impactFriend;
            animParam.targetFriend = (short)targetFriend;
            animParam.level = level;
            animParam.position = position;

            bool isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand,
                                                        BattleRandomType.IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM,
                                                        t.getConfId(), t.getPosition(), confSkill.sn, impactFriend,
                                                        targetFriend, position);
            // The friend path has no power-reduction checks; it runs the Impact87, Impact488 and
            // Impact452 resistances in that order, and the first one that triggers stops the rest.
            if (isSuccess)
            {
                object objImpact87;
                bool isSuccess87;
                objImpact87 = Impact87.getInstance().Execute(-1, false, t, confImpact, model, out isSuccess87);
                if (isSuccess87)
                {
                    isSuccess = false;
                    animParam.Impact87AnimParam = objImpact87 as Impact87AnimParam;
                }
            }

            if (isSuccess)
            {
                // 判断 怒气技能组
                object obj488;
                bool isSuccess488;
                obj488 = Impact488_AddPowerResistance.getInstance().Execute(-1, false, t, confImpact, model, out isSuccess488);
                if (isSuccess488)
                {
                    if (obj488 != null)
                    {
                        animParam.sameTimeShow.Add(obj488);
                    }

                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                // 抵挡几率抵挡DEBUFF
                object objDebuff;
                bool isSuccessDebuff;
                objDebuff = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t, model, confImpact, out isSuccessDebuff);
                if (isSuccessDebuff)
                {
                    if (objDebuff != null)
                    {
                        animParam.sameTimeShow.Add(objDebuff);
                    }
                    isSuccess = false;
                }
            }

            animParam.success = isSuccess;
            if (isSuccess)
                // 战斗中，每个目标受作用的概率是有的，有就作用，没有就不作用
            {
                animParam.impactAnimParam = new ImpactAnimParam();
                ImpactAnimParam impactAnimParam = animParam.impactAnimParam;
                impactAnimParam.type = confImpact.type;
                // Only the exact HURT type counts as damage here, not the whole hurt list used for
                // enemies; no damage correction, sharing or spread applies, and nothing about the
                // hit is recorded.
                if (confImpact.type == (int)ImpactType.HURT)
                {
                    float fact = 1f;
                    switch (targetFriend)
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

                    HotLog.Info("#伤害# 半伤判别后fact:{0},目标类型{1}", fact, targetFriend);

                    // The same half-damage rule as for enemies, keyed on the enemy half-damage
                    // selection types and on position.
                    int damage = (int)(confImpact.num[level - 1] * fact);
                    var hurtParam = new HurtParam()
                    {
                        damage = damage
                    };
                    t.Hurt(hurtParam);
                }
                else if (confImpact.type == (int)ImpactType.RECOVER)
                {
                    BattleBuff buff = new BattleBuff(confImpact, this.level);
                    int recoverValue = BattleLogicUtils.getCureMax(t, buff);
                    t.Recover(recoverValue, RecoverType.RecoverSkill);
                    animParam.MBattleUnitRecoverAnimParam = t.MBattleUnitRecoverAnimParam;
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.POWER)
                {
                    // Same formula as the enemy branch: num + maxPower * rate / 100, with gains
                    // adjusted and losses applied through reducePower.
                    float power = confImpact.num[level - 1] + t.getMaxPower() * confImpact.rate[level - 1] / 100f;
                    if (power > 0)
                    {
                        power = BattleLogicUtils.getAddPower_BattleItem(t, power);
                        t.AddPower((int)power);
                        impactAnimParam.MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam;
                    }
                    else
                    {
                        t.reducePower(-(int)power);
                    }

                    impactAnimParam.power = (int)power;
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF)
                {
                    t.clearBuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.Impact357_DisperseDebuffAddHp)
                {
                    t.clearBuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF)
                {
                    t.clearDebuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        animParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        t.clearBuffEffectAnimParam = null;
                    }
                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                }
                else if (confImpact.type == (int)ImpactType.REVIVE)
                {
                    bool canCanRevive = BattleLogicUtils.isCanRevive(t);
                    if (canCanRevive)
                    {
                        // Integer Hp computed as in the enemy branch; the unit rejoins friends so
                        // later friend impacts in this doEffect can pick it.
                        int newHp = confImpact.num[level - 1] + t.getMaxHp() * confImpact.rate[level - 1] / 100;
                        t.revive(newHp);
                        friends.Add(t);
                        impactAnimParam.reviveHp = newHp;
                    }

                    impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
                    impactAnimParam.canCanRevive = canCanRevive;
                }
                else if (BattleLogicUtils.isBuffType(confImpact.buffGroup))
                {
                    object objImpact;
                    objImpact = ImpactAddBuff.getInstance().Execute(-1, -1, false, t, confImpact, level, null, model, 0, 0, null, null, -1, -1, -1);
                    animParam.sameTimeShow.Add(objImpact);
                }
                else if (confImpact.type == (int)ImpactType.RESET_MATCH)
                {
                    CalculateManager.inst().resetMatch3(model, model.getGridsModel());
                    // The reset result is read from the manager after the call and stored for
                    // animation.
                    animParam.resetMatch3AnimParam = CalculateManager.inst().resetMatch3Param;
                }
                else if (confImpact.type == (int)ImpactType.RANDOM_MATCHITEM_COLOR)
                {
                    // The unit's relation is passed to the colour shuffle, so the shuffle depends
                    // on which side the unit is on.
                    CalculateManager.inst().RandomMatchItemColor(t.getRelation(), model, model.getGridsModel());
                    animParam.randomMatchItemColorAnimParam = CalculateManager.inst().randomMatchItemColorParam;
                }
                else
                {
                    // 暂时流程如果导致废弃则使用其他阵营状态加成好了
                    object objImpact = ExecuteImpact(t, confSkill, level, confImpact, -1, -1, false, position, -1);
                    animParam.sameTimeShow.Add(objImpact);
                }
            }
        }

        /// <summary>
        /// Rolls success using the mine cell's coordinates, or 0,0 when no mine is set, in place of
        /// unit id and position as in the effect methods.
        /// </summary>
        private bool isSuccess(BattleRandomType type, ConfSkill confSkill, int impactFriend, int targetFriend, int position, ConfImpact confImpact)
        {
            bool isSuccess = false;
            if (mine == null)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, type, 0, 0,
                                                       confSkill.sn, impactFriend, targetFriend, position);
            }
            else
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, type, mine.orderX,
                                                       mine.orderY, confSkill.sn, impactFriend, targetFriend, position);
            }

            return isSuccess;
        }

        public BattleGridItem getMine()
        {
            return mine;
        }

        /// <summary>
        /// Must be called before doEffect for the detail log entry to be written.
        /// </summary>
        public void setMine(BattleGridItem mine)
        {
            this.mine = mine;
        }

        /// <summary>
        /// Fallback for impact types not handled in the two effect methods; only Impact255 is
        /// applied here, with the instance's level.
        /// </summary>
        private object ExecuteImpact(AbstractBattleUnit t, ConfSkill confSkillParam, int levelParam, ConfImpact confImpact, int elementReflectBuff = -1, int elementPCount = -1, bool isProtect = false, int position = -1, int totalHurtCount = -1)
        {
            object returnObj = null;
            ImpactType type = (ImpactType)confImpact.type;
            switch (type)
            {
                case ImpactType.Impact255_RecoverAllMinAdd:
                    returnObj = Impact255_RecoverAllMinAdd.getInstance().Execute(t, confImpact, level, model);
                    break;
                default:
                    // Any other type logs an error and returns null, and the impact has no effect
                    // on the unit.
                    HotLog.Error("效果类型:{0}在BattleItemSkill里没有处理,请检查下是否改配置", type);
                    break;
            }

            return returnObj;
        }
    }
}
