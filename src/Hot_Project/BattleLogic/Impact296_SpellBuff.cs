/*
 * Impact296_SpellBuff evaluates spell buffs, whose config data2 selects a trigger kind.
 * CheckSpellBuffTrigger tests a condition (data2), using a comparison rule (data3) and a threshold
 * (data4). When the condition matches, Impact390 and Impact437 run for the buff's starter. When it
 * does not match, a fallback runs: with data6 1 the data1 skill is cast; otherwise the effect
 * depends on the condition and can be a heal, random or flat damage, a power reset, or placing
 * minions. TriggerSkillEveryTurn handles data2 4, TriggerBeHurt handles 6, and TriggerAddBuff
 * handles 7. TriggerAddBuff fires at most once per unit until SkillTrigger clears the shared
 * record. Every result is animation data, replayed later by Impact296AnimParam.ExecuteAnim.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact296_SpellBuff : ImpactFuncInterface
    {

        /// <summary>
        /// Result of the latest TriggerSkillEveryTurn call; reset to null at its start, so it stays
        /// null when that call returns early.
        /// </summary>
        public BattleSkillDoEffectAnimParam triggerSkillEffect;
        /// <summary>
        /// 检查符咒buff是否触发效果
        /// </summary>
        /// <returns></returns>
        public object CheckSpellBuffTrigger(AbstractBattleUnit target, BattleBuff spellBuff, BattleLogicModel model)
        {
            ConfImpact impactBuffConf = spellBuff.getConf();

            //首先判断条件是否满足
            SpellBuffConditionEnum triggerCondition = (SpellBuffConditionEnum)(byte)impactBuffConf.data2;
            MatchRuleEnum triggerRule = (MatchRuleEnum)(byte)impactBuffConf.data3;
            bool isMatchedConditon = false;
            int value = 0;
            int comparedValue = 0;
            // Stays null for ManaValue and for a data5 other than 0 or 1; the damage fallbacks
            // below check for this.
            AbstractBattleUnit hurtTarget = null;

            Impact296AnimParam impact296AnimParam = new Impact296AnimParam();

            switch (triggerCondition)
            {
                case SpellBuffConditionEnum.HpValue:
                    value = target.Hp;
                    // Threshold is data4 percent of max HP: max 8000 with data4 30 gives 2400,
                    // which is compared with the current Hp using the data3 rule.
                    comparedValue = (int)(target.getMaxHp() * impactBuffConf.data4 / 100f);
                    isMatchedConditon = BattleLogicUtils.MatchValue(triggerRule, value, comparedValue);
                    // data5 picks who takes the fallback damage: 0 is the buff holder, 1 is the
                    // unit that started the buff.
                    if (impactBuffConf.data5 == 0)
                    {
                        hurtTarget = target;
                    }
                    else if (impactBuffConf.data5 == 1)
                    {
                        hurtTarget = spellBuff.startHuman;
                    }
                    break;

                case SpellBuffConditionEnum.IsDead:
                    isMatchedConditon = target.isDead() || target.Hp == 0;
                    hurtTarget = target;
                    // In battle type 3 or 11 a monster holder counts as matched even while alive.
                    if (target.isMonster() && (model.getBattleType() == 3 || model.getBattleType() == 11))
                    {
                        isMatchedConditon = true;
                    }
                    break;

                case SpellBuffConditionEnum.ManaValue:
                    // Compares total power with data4 percent of max power; no hurtTarget is set
                    // here.
                    value = target.GetTotalPower();
                    comparedValue = (int)(target.getMaxPower() * impactBuffConf.data4 / 100f);
                    isMatchedConditon = BattleLogicUtils.MatchValue(triggerRule, value, comparedValue);
                    break;

                case SpellBuffConditionEnum.HaveMinionWithId:
                    List<BattleMinion> minionList = target.getMinionList();
                    // Matches on the first living minion whose config id equals data4; an empty
                    // list leaves the condition unmet.
                    for (int i = 0; i < minionList.Count; i++)
                    {
                        if (minionList[i].Hp > 0 && minionList[i].getConfId() == impactBuffConf.data4)
                        {
                            isMatchedConditon = true;
                            break;
                        }
                    }
                    if (impactBuffConf.data5 == 0)
                    {
                        hurtTarget = target;
                    }
                    else if (impactBuffConf.data5 == 1)
                    {
                        hurtTarget = spellBuff.startHuman;
                    }
                    break;

                case SpellBuffConditionEnum.IsHaveDeadDuringBuff:

                    // In battle type 3 or 11 this is always matched, and hurtTarget stays null.
                    if (model.getBattleType() == 3 || model.getBattleType() == 11)
                    {
                        isMatchedConditon = true;
                    }
                    else
                    {
                        // When the buff carries attackNum 10 and the holder and starter are on
                        // opposite sides, target itself is switched to startHuman. That
                        // reassignment also changes the unit used by the resist call and by the
                        // fallback.
                        if (spellBuff.attackNum == 10 && (target.isMonster() != spellBuff.startHuman.isMonster()))
                        {
                            target = spellBuff.startHuman;
                        }
                        hurtTarget = target;
                        if (model.waveAmount == spellBuff.getStartWave())
                        {
                            // On the same wave this matches once the enemy count drops below the
                            // stored one, for example a stored 5 against 4 now; any later wave
                            // always matches.
                            isMatchedConditon = target.getCurEmemyCount() < spellBuff.attackedNum;
                        }
                        else
                        {
                            isMatchedConditon = true;
                        }
                    }


                    break;

                case SpellBuffConditionEnum.IsHaveKillDuringBuff:
                    // Matches when the buff has counted at least one hit; its targetHuman may be
                    // null.
                    isMatchedConditon = spellBuff.attackedNum > 0;
                    hurtTarget = spellBuff.targetHuman;

                    if (hurtTarget != null)
                    {
                        // The power refresh happens whether or not the condition matched. The gain
                        // is power after the refresh minus power before it, so going from 300 to
                        // 450 reports 150.
                        int curPower = hurtTarget.getPower();
                        hurtTarget.RefreshPowerByImpactType(ImpactType.Impact296_SpellBuff);
                        int addPowerValue = hurtTarget.getPower() - curPower;
                        impact296AnimParam.sameTimeShow.Add(new AnimParam4PowerRefresh()
                        {
                            target = BattleUnitSnapshot.Allocate(hurtTarget),
                            powerAdd = addPowerValue,
                            isNeedReducePower = addPowerValue < 0
                        });
                    }

                    break;

                case SpellBuffConditionEnum.TriggerTimes:
                    // TriggerTimes and ExecuteSkill run the same comparison of attackedNum against
                    // data4.
                    hurtTarget = target;
                    value = spellBuff.attackedNum;
                    comparedValue = impactBuffConf.data4;
                    isMatchedConditon = BattleLogicUtils.MatchValue(triggerRule, value, comparedValue);
                    break;

                case SpellBuffConditionEnum.ExecuteSkill:
                    hurtTarget = target;
                    value = spellBuff.attackedNum;
                    comparedValue = impactBuffConf.data4;
                    isMatchedConditon = BattleLogicUtils.MatchValue(triggerRule, value, comparedValue);
                    break;

                case SpellBuffConditionEnum.ClearMinionWithId:
                    hurtTarget = target;
                    // Matches once the buff's remaining count is at or below zero.
                    isMatchedConditon = spellBuff.leftCountNum <= 0;
                    break;
                //添加条件type时保证上边的type先检测
                case SpellBuffConditionEnum.HpRate:
                    hurtTarget = target;
                    // Current HP ratio as a whole percent: 0.456 becomes 45, which is compared
                    // with data4.
                    value = (int)(hurtTarget.GetCurPerHp() * 100);
                    comparedValue = impactBuffConf.data4;
                    isMatchedConditon = BattleLogicUtils.MatchValue(triggerRule, value, comparedValue);
                    break;
                default:
                    HotLog.Error("符咒buffSn:{0}配置的取值类型:{1},没有写相应的代码,需要检查一下", impactBuffConf.sn, triggerCondition);
                    break;
            }


            //判断是否触发效果
            if (isMatchedConditon)
            {
                //先抵消符咒
                object impact390Result = Impact390_SpellResist.getInstance().Execute(spellBuff.startHuman, target, model);
                if (impact390Result != null)
                {
                    impact296AnimParam.sameTimeShow.Add(impact390Result);
                }
                object impact437Object = Impact437_SpellResistAddPower.getInstance().Execute(spellBuff.startHuman, model);
                if (impact437Object != null)
                {
                    impact296AnimParam.sameTimeShow.Add(impact437Object);
                }
            }
            else
            {
                //再进行保底检测
                if (impactBuffConf.data6 == 1)
                {
                    //直接释放技能
                    ConfSkill skillConf = ConfSkill.Get(impactBuffConf.data1);
                    if (skillConf != null)
                    {
                        BattleSkill skill = new BattleSkill(model, skillConf, target, spellBuff.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(spellBuff), 0);

                        if (target.isMonster())
                        {
                            skill.SetTarget(target, model.getAllHeros(), model.getEnemies(), target.isMonster());
                        }
                        else
                        {
                            skill.SetTarget(target, model.getEnemies(), model.getAllHeros(), target.isMonster());
                        }
                        skill.DoEffect(hurtTarget);
                        impact296AnimParam.skillEffectList.Add(skill.doEffectParam);
                    }
                }
                else
                {
                    if (triggerCondition == SpellBuffConditionEnum.IsDead)
                    {
                        if (impactBuffConf.data6 == 0)
                        {
                            // Heals by data5 percent of the starter's attack: attack 2000 with
                            // data5 15 gives 300.
                            int addHp = (int)(BattleLogicUtils.getAtk(spellBuff.startHuman, true, true) * impactBuffConf.data5 / 100f);
                            target.Recover(addHp, RecoverType.RecoverSkill);
                            RecoverDataAnimParam recoverDataAnimParam = new RecoverDataAnimParam()
                            {
                                recover = addHp,
                                confImpact = impactBuffConf,
                                BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam,
                                target = BattleUnitSnapshot.Allocate(target)
                            };
                            impact296AnimParam.recoverDataAnimParam = recoverDataAnimParam;
                        }
                        else if (impactBuffConf.data6 == 2)
                        {
                            List<AbstractBattleUnit> heroesAlive = model.getAliveHerosHuman();
                            if (heroesAlive.Count == 0)
                            {
                                return null;
                            }

                            // Damage is data5 percent of the holder's attack, dealt to one random
                            // living hero.
                            int hurt = (int)(BattleLogicUtils.getAtk(target, false, true) * impactBuffConf.data5 / 100f);
                            HurtParam hurtParam = new HurtParam();
                            hurtParam.damage = hurt;
                            hurtParam.isSpecialSkill = true;
                            hurtParam.playAnimDamage = 0;
                            hurtParam.realDamage = 0;

                            int randIndex = 0;
                            // With a single living hero, index 0 is used and no random value is
                            // drawn.
                            if (heroesAlive.Count > 1)
                            {
                                randIndex = model.rand.nextInt(model, heroesAlive.Count, BattleRandomType.SELECT_TARGET);
                            }

                            AbstractBattleUnit hurtHero = heroesAlive[randIndex];
                            hurtHero.Hurt(hurtParam);
                            int realHurt = hurtParam.realDamage;
                            hurt = hurtParam.playAnimDamage;
                            HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam()
                            {
                                damage = hurt,
                                playDamage = realHurt,
                                confImpact = impactBuffConf,
                                BattleUnitHurtAnimParam = hurtHero.MBattleUnitHurtAnimParam,
                                hurtTarget = BattleUnitSnapshot.Allocate(hurtHero)
                            };
                            impact296AnimParam.hurtDataAnimParam = hurtDataAnimParam;
                        }
                        else
                        {
                            HotLog.Error("符咒buffSn:{0}配置的data6:{1},没有写相应的代码,需要检查一下", impactBuffConf.sn, impactBuffConf.data6);
                        }
                    }
                    else if (triggerCondition == SpellBuffConditionEnum.ManaValue)
                    {
                        // Restores the power speed from attackedNum, then sets power to max power
                        // with the buff's config attached.
                        object impact235Result = Impact235_ChangePowerMax.getInstance().ChangePowerSpeedByPowerNum(target, spellBuff.attackedNum, model);
                        if (impact235Result != null)
                        {
                            impact296AnimParam.sameTimeShow.Add(impact235Result);
                        }

                        object impact129Result = ImpactSetPower.getInstance().Execute(target, target.getMaxPower(), model, spellBuff.conf);
                        if (impact129Result != null)
                        {
                            impact296AnimParam.sameTimeShow.Add(impact129Result);
                        }
                    }
                    else if ((triggerCondition == SpellBuffConditionEnum.HpValue
                        || triggerCondition == SpellBuffConditionEnum.HaveMinionWithId
                        || triggerCondition == SpellBuffConditionEnum.IsHaveDeadDuringBuff
                        || triggerCondition == SpellBuffConditionEnum.TriggerTimes
                        || triggerCondition == SpellBuffConditionEnum.IsHaveKillDuringBuff
                        || triggerCondition == SpellBuffConditionEnum.ExecuteSkill
                        || triggerCondition == SpellBuffConditionEnum.HpRate
                         ) && hurtTarget != null)
                    {
                        // Flat damage taken from the first num entry, so num needs at least one
                        // element.
                        int hurt = impactBuffConf.num[0];
                        HurtParam hurtParam = new HurtParam();
                        hurtParam.damage = hurt;
                        hurtParam.isSpecialSkill = true;
                        hurtParam.playAnimDamage = 0;
                        hurtParam.realDamage = 0;
                        hurtTarget.Hurt(hurtParam);
                        int realHurt = hurtParam.realDamage;
                        hurt = hurtParam.playAnimDamage;
                        HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam()
                        {
                            damage = hurt,
                            playDamage = realHurt,
                            confImpact = impactBuffConf,
                            BattleUnitHurtAnimParam = hurtTarget.MBattleUnitHurtAnimParam,
                            hurtTarget=BattleUnitSnapshot.Allocate(hurtTarget)
                        };
                        impact296AnimParam.hurtDataAnimParam = hurtDataAnimParam;
                    }
                    else if (triggerCondition == SpellBuffConditionEnum.ClearMinionWithId && hurtTarget != null)
                    {
                        // data3 of the buff's config names the minion impact. One minion is placed
                        // per remaining count, each on a random living opponent of hurtTarget,
                        // with hurtTarget as the source.
                        int minionLeftAmount = spellBuff.leftCountNum;
                        ConfImpact confImpact = ConfImpact.Get(spellBuff.getConf().data3);
                        List<AbstractBattleUnit> enemies = model.getAliveOpponent(hurtTarget);
                        AnimParam4HurtEffect t = new AnimParam4HurtEffect()
                        {
                            confImpact = spellBuff.getConf(),
                            target = BattleUnitPos.Allocate(hurtTarget)
                        };
                        impact296AnimParam.sameTimeShow.Add(t);
                        // The opponent list is not shrunk, so the same enemy can be picked again;
                        // the loop ends early only when there are no opponents.
                        for (int i = 0; i < minionLeftAmount && enemies.Count > 0; i++)
                        {
                            int randIndex = model.rand.nextInt(model, enemies.Count, BattleRandomType.RANDOM_One_Enemy);
                            AbstractBattleUnit enemy = enemies[randIndex];
                            if (enemy != null)
                            {
                                // Once the holder is dead, later iterations still draw a random
                                // index but place nothing.
                                if (enemy.Hp != 0 && !target.isDead())
                                {
                                    object result296 = Impact207_AddMinionOnTarget.Execute(-1, -1, false, hurtTarget, enemy, confImpact, model);
                                    if (result296 != null)
                                    {
                                        impact296AnimParam.sameTimeShow.Add(result296);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        HotLog.Error("Impact296,条件{0}没有指定技能效果", triggerCondition);
                    }
                }
            }
            return impact296AnimParam;
        }

        /// <summary>
        /// Per-unit count of TriggerAddBuff runs. Once a unit's count is positive, further calls
        /// for that unit return null until SkillTrigger clears the record.
        /// </summary>
        Dictionary<AbstractBattleUnit, int> _skillTriggerTime = new Dictionary<AbstractBattleUnit, int>();

        /// <summary>
        /// Returns null unless data2 is exactly 4, and also when no hero is alive and the battle
        /// has ended, or when the data1 skill is missing. Otherwise it casts the skill with no
        /// explicit target.
        /// </summary>
        public object TriggerSkillEveryTurn(AbstractBattleUnit mine, BattleBuff spellBuff, BattleLogicModel model)
        {
            this.triggerSkillEffect = null;
            if (spellBuff.conf.data2 != 4)
            {
                return null;
            }

            if (model.isHaveAliveHero() == false && model.isBattleEnd())
            {
                return null;
            }

            ConfSkill skillConf = ConfSkill.Get(spellBuff.conf.data1);
            if (skillConf == null)
            {
                return null;
            }
            BattleSkill skill = new BattleSkill(model, skillConf, mine, spellBuff.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(spellBuff), 0);
            if (mine.isMonster())
            {
                skill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                skill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            skill.DoEffect(null);
            triggerSkillEffect = skill.doEffectParam;
            return triggerSkillEffect;
        }

        /// <summary>
        /// Scans the holder's spell buffs. The first non-expired buff with data2 6 that passes
        /// canTakeEffectThisRound fires: its counter goes up, the current round is stored, and the
        /// data5 skill is cast at level 1. At most one buff fires per call.
        /// </summary>
        public object TriggerBeHurt(BattleLogicModel model, AbstractBattleUnit mine)
        {
            if (model == null || mine == null)
            {
                return null;
            }
            if (mine.isDead() || mine.Hp <= 0)
            {
                return null;
            }

            List<BattleBuff> buffList = mine.getBuffWithType((int)ImpactType.Impact296_SpellBuff);
            if (buffList == null || buffList.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < buffList.Count; i++)
            {
                BattleBuff buff = buffList[i];
                if (buff.isExpired())
                {
                    continue;
                }
                ConfImpact conf = buff.conf;
                if ((byte)conf.data2 != 6)
                {
                    continue;
                }
                if (buff.canTakeEffectThisRound(model))//检查第几回合后触发
                {
                    buff.attackedNum += 1;
                    buff.setPassedRound(model.roundTimes);

                    ConfSkill skillConf = ConfSkill.Get(conf.data5);
                    BattleSkill skill = new BattleSkill(model, skillConf, mine, 1, false, 0, 0);
                    if (mine.isMonster())
                    {
                        skill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skill.DoEffect(null);
                    return skill.doEffectParam;
                }
            }
            return null;
        }

        /// <summary>
        /// The run is counted before data2 is checked, so a buff with a different data2 still uses
        /// up this unit's single trigger.
        /// </summary>
        public object TriggerAddBuff(BattleLogicModel model, AbstractBattleUnit mine)
        {
            if (model == null || mine == null)
            {
                return null;
            }
            if (mine.isDead() || mine.Hp <= 0)
            {
                return null;
            }

            // Only one spell buff is fetched, chosen by this overload's arguments.
            BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact296_SpellBuff, 0, false);
            if (buff == null)
            {
                return null;
            }
            if (buff.isExpired())
            {
                return null;
            }
            //只添加一次
            if (_skillTriggerTime.ContainsKey(mine) && _skillTriggerTime[mine] > 0)
            {
                return null;
            }
            if (!_skillTriggerTime.ContainsKey(mine))
            {
                _skillTriggerTime.Add(mine, 0);
            }
            _skillTriggerTime[mine] += 1;
            ConfImpact conf = buff.conf;
            if ((byte)conf.data2 != 7)
            {
                return null;
            }
            // Integer math: max power 1000 with data5 15 gives 150, which getAddPower then adjusts
            // before it is applied.
            int powerValue = mine.getMaxPower() * conf.data5 / 100;
            int addPower = BattleLogicUtils.getAddPower(mine, powerValue, model);
            mine.AddPower(addPower);
            return new AnimParam4PowerRefresh() { target = BattleUnitSnapshot.Allocate(mine), powerAdd = addPower, isNeedReducePower = addPower < 0 };
        }

        /// <summary>
        /// Clears every record, so each unit can fire TriggerAddBuff again.
        /// </summary>
        public void SkillTrigger()
        {
            _skillTriggerTime.Clear();
        }

        static Impact296_SpellBuff instance;

        public static Impact296_SpellBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact296_SpellBuff();
            }

            return instance;
        }
    }

    public class Impact296AnimParam : AnimParamBase
    {
        /// <summary>
        /// Played one after another and then cleared, so a second playback does not repeat them.
        /// </summary>
        public List<BattleSkillDoEffectAnimParam> skillEffectList = new List<BattleSkillDoEffectAnimParam>();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public RecoverDataAnimParam recoverDataAnimParam;
        public HurtDataAnimParam hurtDataAnimParam;

        /// <summary>
        /// Runs as a coroutine. Each skill animation is yielded as a nested iterator and followed
        /// by a one-frame pause. The heal and hurt displays come next, and sameTimeShow is started
        /// last.
        /// </summary>
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (skillEffectList != null && skillEffectList.Count > 0)
            {
                for (int i = 0; i < skillEffectList.Count; i++)
                {
                    BattleSkillDoEffectAnimParam doEffectParam = skillEffectList[i];
                    if (doEffectParam != null)
                    {
                        yield return doEffectParam.ExecuteAnim();
                    }
                    yield return null;
                }
                skillEffectList.Clear();
            }

            if (recoverDataAnimParam != null)
            {
                RecoverDataAnimParam recoverDataAnimParamt = recoverDataAnimParam;
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverDataAnimParamt.target);
                if (target != null)
                {
                    target.SyncWithLogic(recoverDataAnimParamt.target);
                    if (recoverDataAnimParamt.BattleUnitRecoverAnimParam != null)
                    {
                        // Heal numbers appear only when the synced unit still has HP; the recovery
                        // animation starts either way.
                        if (target.getHp() > 0)
                        {
                            int realRecover = recoverDataAnimParamt.BattleUnitRecoverAnimParam.RealRecover;
                            target.GetUI().skillRecover(realRecover, recoverDataAnimParamt.confImpact.delayTime, null, recoverDataAnimParamt.confImpact.buffIcon);
                        }
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(recoverDataAnimParamt.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }

            if (hurtDataAnimParam != null)
            {
                HurtDataAnimParam hurtDataAnimParamt = hurtDataAnimParam;
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParamt.hurtTarget);
                if (target != null)
                {
                    target.SyncWithLogic(hurtDataAnimParamt.hurtTarget);
                    if (hurtDataAnimParamt.BattleUnitHurtAnimParam != null)
                    {
                        // Unlike Impact295, no impact config is passed to the hurt animation here.
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnimParamt.BattleUnitHurtAnimParam, null));
                    }

                    // Shows playDamage and damage in that order, then refreshes HP and plays the
                    // hit movie.
                    target.GetUI().buffHurt(hurtDataAnimParamt.playDamage, hurtDataAnimParamt.damage, null, hurtDataAnimParamt.confImpact.buffIcon);
                    target.GetUI().RefreshHp(0, false);
                    target.HurtMovie(null);
                }
            }

            // Started but not awaited, so this iterator can end before that animation does.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
