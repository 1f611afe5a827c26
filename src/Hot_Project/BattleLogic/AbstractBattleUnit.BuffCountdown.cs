/*
 * Runs a battle unit's per-round buff bookkeeping and gives read access to its buff lists.
 * countBuff counts down the buffs that belong to the acting side, removes expired ones and fires
 * their per-round skills, and countBuff_Later does the same for the action-delay buff.
 * countBuffEffect and its countBuffEffect_1 variants apply buff effects, run minion skills and
 * then call BuffEffectCheckDead to settle death and follow-up skills. Each of these steps writes a
 * fresh animation-parameter object into a field on the unit, so callers read that field after the
 * call. MinionHurt and shieldHurt pass incoming damage through minions and the shield and return
 * what is left for the owner.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public abstract partial class AbstractBattleUnit
    {
        /// <summary>
        /// 按unit的隐藏Buff分组消除隐藏buff
        /// </summary>
        public void clearHideGroup(BattleBuff buff)
        {
            // A null or empty buff list has nothing to clear, so the method returns before reading
            // the passed buff's config.
            if (buffs == null || buffs.Count == 0)
            {
                return;
            }
            // Walks backwards so that RemoveAt does not shift an unvisited buff into the slot just
            // checked. Any buff sharing the given buff's non-zero hideGroup is removed, including
            // the given buff itself if it is in the list.
            for (int i = buffs.Count - 1; i >= 0;
                i--)
            {
                BattleBuff target = buffs[i];
                // A hideGroup of 0 means ungrouped, so two ungrouped buffs never clear each other.
                if (target.getConf().hideGroup != 0 && target.getConf().hideGroup == buff.getConf().hideGroup)
                {
                    buffs.RemoveAt(i);
                    this.BattleBuffsDicRemove(target);
                    clearOneBuffEffect(target);
                }
            }
        }
        /// <summary>
        /// Reverts one buff's effect on this unit and records the removal. The caller is expected
        /// to have already taken the buff out of the buff list and the buff dictionary, as
        /// clearHideGroup does.
        /// </summary>
        public void clearOneBuffEffect(BattleBuff buff)
        {
            this.clearBuffEffect(buff, false);
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("清理debuff; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", buff.getConf().sn, buff.getLevel(), buff.getStartAtk(), buff.getAttackNum(), buff.getAttackedNum(), this);
            }
            if (this.model.pushLog)
            {
                // The detail log entry holds 1 for a monster and 2 otherwise, then the unit's
                // config id and position, then the buff's sn, level, start attack and attacked
                // count.
                this.model.detailLogs.Add(new BattleServerDetailLog((int)BattleReportStatus.DEBUFF_CLEAR, new int[]
                {
                    (this.isMonster() ? 1 : 2),
                    this.getConfId(),
                    this.getPosition(),
                    buff.getConf().sn,
                    buff.getLevel(),
                    buff.getStartAtk(),
                    buff.getAttackedNum()
                    }));
            }
            // Drops the buff from the layer-change lookup, so round or attack counters stop
            // advancing it after removal.
            this.BuffLayerChgDicRemove(buff);
        }
        /// <summary>
        /// Removes the first buff of martyr type from the active list after reverting its effect,
        /// then removes the first martyr buff from buffsScreenCatch. Both loops stop at their first
        /// match.
        /// </summary>
        public void clearMartyrStateBuff()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = buffs[i];
                if (buff.getConf().type == (int)ImpactType.Impact507_MartyrBuff)
                {
                    clearBuffEffect(buff, false);
                    buffs.RemoveAt(i);
                    this.BattleBuffsDicRemove(buff);
                    i--;
                    break;
                }
            }
            // buffsScreenCatch is a separate list; clearing the active copy does not touch it, so
            // it is scanned on its own.
            for (int i = 0; i < buffsScreenCatch.Count; i++)
            {
                if (buffsScreenCatch[i].getConf().type == (int)ImpactType.Impact507_MartyrBuff)
                {
                    buffsScreenCatch.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Runs one round of minion activity and leaves the resulting animation data in
        /// minionBuffEffectParam.
        /// </summary>
        private void MinionBuffEffect()
        {
            //计算副将
            this.minionBuffEffectParam = new BattleMinionBuffEffectAnimParam();
            // minionBuffEffectParam is replaced before the empty check, so a unit without minions
            // still ends up with an empty parameter instead of the one from the previous round.
            BattleMinionBuffEffectAnimParam battleMinionBuffEffectAnimParam = this.minionBuffEffectParam;
            if (this.minionList == null || this.minionList.Count == 0)
            {
                return;
            }
            // Counts, per minion sn, how many minions with that sn fire a skill this round. Keys
            // are seeded from minionTriggerSkillCount, so only sns already tracked there are
            // counted.
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            if (minionTriggerSkillCount != null)
            {
                foreach (var item in minionTriggerSkillCount)
                {
                    dictionary[item.Key] = 0;
                }
            }
            // Iterates over a copy, so the loop stays stable even if minionList changes while a
            // minion skill runs.
            List<BattleMinion> list = new List<BattleMinion>(this.minionList);
            for (int i = 0; i < list.Count; i++)
            {
                BattleMinion battleMinion = list[i];
                // Each minion ticks its round counter and, once it can use its skill, has the
                // counter reset before attacking, so the skill repeats on the minion's own cycle.
                battleMinion.ReduceRound();
                if (battleMinion.IsCanUseSkill())
                {
                    battleMinion.ResetRound();
                    this.model.MinionSkillAttack(battleMinion);
                    // minionTriggerSkillCount keeps the highest per-round count seen for each sn.
                    // Example: two minions with sn 7 both fire this round, so the count for 7
                    // reaches 2; if 1 was stored, it becomes 2.
                    if (this.minionTriggerSkillCount != null && this.minionTriggerSkillCount.ContainsKey(battleMinion.config.sn))
                    {
                        dictionary[battleMinion.config.sn]++;
                        if (dictionary[battleMinion.config.sn] > this.minionTriggerSkillCount[battleMinion.config.sn])
                        {
                            this.minionTriggerSkillCount[battleMinion.config.sn] = dictionary[battleMinion.config.sn];
                        }
                    }
                    if (battleMinionBuffEffectAnimParam.minionAttackParams == null)
                    {
                        battleMinionBuffEffectAnimParam.minionAttackParams = new List<BattleSkillDoEffectAnimParam>();
                    }
                    // model.minionSkillAttackParam is read right after MinionSkillAttack, so the
                    // call must come before this line.
                    battleMinionBuffEffectAnimParam.minionAttackParams.Add(this.model.minionSkillAttackParam);
                }
            }
            // The live minionList is read here, not the copy, so only minions still present after
            // the attacks are considered. A demon minion adds an enhance-skill animation only if
            // it is alive and has enhance data.
            for (int i = 0; i < this.minionList.Count; i++)
            {
                BattleMinion minion = this.minionList[i];
                if (minion.IsDemon && minion.Hp > 0 && minion.DemonMinionEnhanceData != null)
                {
                    minion.TriggerDemonEnhanceSkill();
                    if (minion.demonEnhanceSkillEffect != null)
                    {
                        if (battleMinionBuffEffectAnimParam.minionAttackParams == null)
                        {
                            battleMinionBuffEffectAnimParam.minionAttackParams = new List<BattleSkillDoEffectAnimParam>();
                        }
                        battleMinionBuffEffectAnimParam.minionAttackParams.Add(minion.demonEnhanceSkillEffect);
                    }
                }
            }
            // The two demon-minion round checks run after all minion attacks, and each non-null
            // result is queued to play at the same time.
            AnimParamBase animParamBase = (AnimParamBase)ImpactDemonMinionDead.getInstance().ExecuteRoundDemonMinion(this);
            if (animParamBase != null)
            {
                if (battleMinionBuffEffectAnimParam.sameTimeShow == null) battleMinionBuffEffectAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                battleMinionBuffEffectAnimParam.sameTimeShow.Add(animParamBase);
            }
            AnimParamBase animParamBaseType2 = (AnimParamBase)ImpactDemonMinionDead.getInstance().ExecuteRoundDemonMinionType2(this);
            if (animParamBaseType2 != null)
            {
                if (battleMinionBuffEffectAnimParam.sameTimeShow == null) battleMinionBuffEffectAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                battleMinionBuffEffectAnimParam.sameTimeShow.Add(animParamBaseType2);
            }
        }
        /// <summary>
        /// Applies a single buff's effect and stores the animation in a fresh CountBuffEffectParam.
        /// When isTriggerDot is true, the death check is skipped, so
        /// battleBuffEfffectCheckDeadAnimParam stays unset.
        /// </summary>
        public void countBuffEffect_1(BattleBuff buff, bool isTriggerDot)
        {
            this.CountBuffEffectParam = new BattleCountBuffEffectAnimParam();
            BattleCountBuffEffectAnimParam count_buff = this.CountBuffEffectParam;
            buffEffect(buff, isTriggerDot);
            if (count_buff.buffEffectAnimParams == null)
            {
                count_buff.buffEffectAnimParams = new List<BattleBuffEffectAnimParam>();
            }
            // buffEffectParam is the field buffEffect writes, so it must be read right after that
            // call and before another buffEffect call replaces it.
            count_buff.buffEffectAnimParams.Add(this.buffEffectParam);
            bool isHurt = BattleLogicUtils.isHurtBuff(buff);
            if (!isTriggerDot)
            {
                this.BuffEffectCheckDead(isHurt);
                count_buff.battleBuffEfffectCheckDeadAnimParam = this.buffEffectCheckDeadParam;
            }
        }
        /// <summary>
        /// Same as the two-argument overload but always runs the death check. countBuff uses it for
        /// resist-round buffs whose resist period has elapsed.
        /// </summary>
        public void countBuffEffect_1(BattleBuff buff)
        {
            this.CountBuffEffectParam = new BattleCountBuffEffectAnimParam();
            BattleCountBuffEffectAnimParam count_buff = this.CountBuffEffectParam;
            buffEffect(buff);
            if (count_buff.buffEffectAnimParams == null)
            {
                count_buff.buffEffectAnimParams = new List<BattleBuffEffectAnimParam>();
            }
            count_buff.buffEffectAnimParams.Add(this.buffEffectParam);
            bool isHurt = BattleLogicUtils.isHurtBuff(buff);
            this.BuffEffectCheckDead(isHurt);
            count_buff.battleBuffEfffectCheckDeadAnimParam = this.buffEffectCheckDeadParam;
        }
        /// <summary>
        /// Applies this round's buff effects: minions act first, then every active buff whose
        /// maxResistSkillRound is at most 1, then a single attack-state burst. A death check on the
        /// combined hurt flag runs last.
        /// </summary>
        public void countBuffEffect()
        {
            this.CountBuffEffectParam = new BattleCountBuffEffectAnimParam();
            BattleCountBuffEffectAnimParam count_buff = this.CountBuffEffectParam;
            this.MinionBuffEffect();
            count_buff.battleMinionBuffEffectAnimParam = this.minionBuffEffectParam;
            bool isHurtBuff = false;
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff target = buffs[i];
                // Buffs with maxResistSkillRound above 1 are skipped here. countBuff applies them
                // through countBuffEffect_1 once their resist period runs out.
                if (target.maxResistSkillRound <= 1)
                {
                    buffEffect(target);
                    if (count_buff.buffEffectAnimParams == null)
                    {
                        count_buff.buffEffectAnimParams = new List<BattleBuffEffectAnimParam>();
                    }
                    count_buff.buffEffectAnimParams.Add(buffEffectParam);
                    // isHurtBuff latches: once any applied buff counts as a hurt buff, later
                    // non-hurt buffs cannot reset it.
                    if (!isHurtBuff)
                    {
                        isHurtBuff = BattleLogicUtils.isHurtBuff(target);
                    }
                }
            }
            List<BattleBuff> list = this.getBuffWithType((int)BuffTypeEnum.ATKSTATE);
            if (list != null && list.Count > 0)
            {
                // Only the first attack-state buff with data6 equal to 1 is considered, because
                // both of its branches break out of the loop.
                for (var i = 0; i < list.Count; i++)
                {
                    BattleBuff buff = list[i];
                    if (buff.conf.data6 == 1)
                    {
                        // The burst needs attackedNum to have reached data1. Example: with data1 =
                        // 3 it fires on the round when attackedNum is 3 or more, and until then
                        // the loop simply stops.
                        if (buff.attackedNum < buff.conf.data1)
                        {
                            break;
                        }
                        else
                        {
                            // data3 is dealt as a special-skill hit. Hurt fills realDamage and
                            // playAnimDamage on m, which are read back immediately afterwards.
                            HurtParam m = new HurtParam()
                            {
                                damage = buff.conf.data3,
                                realDamage = 0,
                                playAnimDamage = 0,
                                isSpecialSkill = true,
                            };
                            Hurt(m);
                            int tempDamage = m.realDamage;
                            int realDamage = m.playAnimDamage;
                            isHurtBuff = true;
                            // The buff is removed by its impact sn once it has fired, so the burst
                            // happens once per buff instance.
                            this.clearBuffWithImpactSn(buff.conf.sn);
                            count_buff.hurtDataAnimParam = new HurtDataAnimParam
                            {
                                damage = realDamage,
                                playDamage = tempDamage,
                                confImpact = buff.conf,
                                hurtTarget = BattleUnitSnapshot.Allocate(this),
                                BattleUnitHurtAnimParam = this.MBattleUnitHurtAnimParam
                            };
                            // The buff animation snapshot is taken after the removal, so it shows
                            // the buffs without the one that just fired.
                            count_buff.param4Buffs = new AnimParam4Buffs();
                            count_buff.param4Buffs.Allocate(this, false, false);
                            break;
                        }
                    }
                }
            }
            this.BuffEffectCheckDead(isHurtBuff);
            count_buff.battleBuffEfffectCheckDeadAnimParam = this.buffEffectCheckDeadParam;
        }
        /// <summary>
        /// Settles the result of buff damage and stores it in a new buffEffectCheckDeadParam. If a
        /// hurt buff was applied, the unit's death is processed and an active skill may follow;
        /// otherwise the model's realm-buff hp recovery runs.
        /// </summary>
        public void BuffEffectCheckDead(bool isHurtBuff)
        {
            this.buffEffectCheckDeadParam = new BattleBuffEfffectCheckDeadAnimParam();
            BattleBuffEfffectCheckDeadAnimParam check_dead = this.buffEffectCheckDeadParam;
            check_dead.isHurtBuff = isHurtBuff;
            if (isHurtBuff)
            {
                this.BattleUnitDead(true);
                check_dead.MBattleUnitDeadAnimParam = this.MBattleUnitDeadAnimParam;
                // Marks the unit as normally attacked before useSkillHurtHp runs for it.
                m_isNormalAttcked = true;
                model.useSkillHurtHp(this);
                // m_isTriggerActiveSkill3 is cleared before the attack, so this skill fires at
                // most once per time the flag is set, and only if the unit is at 0 Hp.
                if (Hp == 0 && m_isTriggerActiveSkill3)
                {
                    m_isTriggerActiveSkill3 = false;
                    model.ActiveSkillAttack(this);
                }
                else
                {
                    // Nulling the model's shared parameter keeps an earlier active skill's
                    // animation from being copied into check_dead below.
                    model.ActiveSkillAttackDoEffectParam = null;
                }
                check_dead.doEffectParam = this.model.ActiveSkillAttackDoEffectParam;
            }
            else
            {
                model.clearRealmBuffReveiveHp(this);
                check_dead.sameTimeShow = this.model.clearRealmBuffReveiveHpParam;
            }
        }
        /// <summary>
        /// Counts down the buffs that belong to the side given by atkHuman and gathers all
        /// resulting animation data in countBuffParam. Per buff, the order is: reduce round, run
        /// type-specific hooks, then remove the buff if expired (or apply a due resist effect if
        /// not), and finally trigger its skill.
        /// </summary>
        public void countBuff(bool atkHuman)
        {
            this.countBuffParam = new BattleUnitCountBuffAnimParam();
            BattleUnitCountBuffAnimParam countBuffAnimParam = this.countBuffParam;
            countBuffAnimParam.atkHuman = atkHuman;
            countBuffAnimParam.expiredBuffs = new List<BattleBuffSnapshot>();

            //欲魔抗持续
            var impact396 = Impact396_ManaDemonResist.getInstance().Execute(this, this.model);
            if (impact396 != null)
            {
                countBuffAnimParam.sameTimeShow.Add(impact396);
            }

            var impact511 = Impact511_AddPowerWhenYinYang.getInstance().Execute(this.model, this, atkHuman);
            if (null != impact511)
                countBuffAnimParam.sameTimeShow.Add(impact511);

            // Buffs are processed from a snapshot, because expired buffs are removed from
            // this.buffs inside the loop.
            List<BattleBuff> arrayList = new List<BattleBuff>();
            for (int i = 0; i < this.buffs.Count; i++)
            {
                BattleBuff battleBuff = this.buffs[i];
                arrayList.Add(battleBuff);
            }
            for (int i = 0; i < arrayList.Count; i++)
            {
                BattleBuff battleBuff = arrayList[i];
                int type = battleBuff.getType();
                bool buffIsEnemy = battleBuff.isEnemy;
                // A SUBDAMAGESELF buff is always treated as a non-enemy buff, so it counts down on
                // the same side's turn whoever applied it.
                if (type == (int)BuffTypeEnum.SUBDAMAGESELF)
                {
                    buffIsEnemy = false;
                }
                // Only buffs whose isEnemy differs from atkHuman count down now. Example: with
                // atkHuman true, buffs with isEnemy false tick and buffs with isEnemy true wait
                // for the other side's turn.
                if (atkHuman != buffIsEnemy)
                {
                    // Action-delay buffs are left to countBuff_Later, and shield-regeneration
                    // buffs are not counted down here.
                    if (type != (int)BuffTypeEnum.ACTION_DELAY && type != (int)BuffTypeEnum.SHIELD_REGENERATION)
                    {
                        battleBuff.reduceRound(this.model, this.isMonster(), true);
                        #region 法术buff
                        if (type == (int)ImpactType.Impact296_SpellBuff)
                        {
                            // A spell buff fires its skill every turn, and when this countdown
                            // expires it gets a further expiry check whose animation is collected
                            // separately.
                            object ispell = Impact296_SpellBuff.getInstance().TriggerSkillEveryTurn(this, battleBuff, model);
                            if (ispell != null)
                            {
                                countBuffAnimParam.spellBuffTriggerSkillEffect = ispell as BattleSkillDoEffectAnimParam;
                            }
                            if (battleBuff.isExpired())
                            {
                                object spell = Impact296_SpellBuff.getInstance().CheckSpellBuffTrigger(this, battleBuff, model);
                                if (spell != null)
                                {
                                    if (countBuffAnimParam.impact296AnimParams == null)
                                    {
                                        countBuffAnimParam.impact296AnimParams = new List<Impact296AnimParam>();
                                    }
                                    countBuffAnimParam.impact296AnimParams.Add(spell as Impact296AnimParam);
                                }
                            }
                        }
                        #endregion
                        #region 伯爵buff
                        if (type == (int)BuffTypeEnum.RISEDAMAGEByCount)
                        {
                            // A count-based rise-damage buff casts the skill whose id is in data1
                            // when it expires with counts still left. The buff's targetHuman is
                            // the caster, and the target lists are picked by whether that caster
                            // is a monster.
                            if (battleBuff.leftCountNum > 0 && battleBuff.isExpired())
                            {
                                var skit = ConfSkill.Get(battleBuff.conf.data1);
                                if (skit != null)
                                {
                                    BattleSkill skill = new BattleSkill(model, skit, battleBuff.targetHuman, 1, false, 0);
                                    if (battleBuff.targetHuman.isMonster())
                                    {
                                        skill.SetTarget<BattleHero, BattleMonster>(battleBuff.targetHuman, model.getAllHeros(), this.model.getEnemies(), true);
                                    }
                                    else
                                    {
                                        skill.SetTarget<BattleMonster, BattleHero>(battleBuff.targetHuman, model.getEnemies(), this.model.getAllHeros(), false);
                                    }
                                    skill.DoEffect(null);
                                    if (skill.doEffectParam != null)
                                    {
                                        countBuffAnimParam.sameTimeShow.Add(skill.doEffectParam);
                                    }
                                }
                            }
                        }
                        #endregion

                        // Expiry is checked after the hooks above, so those hooks still see the
                        // buff before it is removed.
                        if (battleBuff.isExpired())
                        {
                            this.buffs.Remove(battleBuff);
                            this.BattleBuffsDicRemove(battleBuff);
                            // The buff is taken out of the list and the dictionary before its
                            // effect is reverted, and a snapshot of it is kept for the expiry
                            // animation.
                            this.clearBuffEffect(battleBuff, true);
                            countBuffAnimParam.expiredBuffs.Add(BattleBuffSnapshot.Allocate(battleBuff));
                            this.BuffLayerChgDicRemove(battleBuff);
                            if (Loggers.battleLogger.isDebugEnabled())
                            {
                                Loggers.battleLogger.debug("buff超时清理; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", battleBuff.getConf().sn, battleBuff.getLevel(), battleBuff.getStartAtk(), battleBuff.getAttackNum(), battleBuff.getAttackedNum(), this);
                            }
                            if (this.model.pushLog)
                            {
                                this.model.detailLogs.Add(new BattleServerDetailLog((int)BattleReportStatus.DEBUFF_CLEAR, new int[]
                                {
                                    (this.isMonster() ? 1 : 2),
                                    this.getConfId(),
                                    this.getPosition(),
                                    battleBuff.getConf().sn,
                                    battleBuff.getLevel(),
                                    battleBuff.getStartAtk(),
                                    battleBuff.getAttackedNum()
                                }));
                            }
                        }
                        else
                        {
                            // A non-expired buff with a multi-round resist period applies its
                            // effect only when that period has elapsed. countBuffEffect_1 replaces
                            // CountBuffEffectParam, and its buffEffectParam is copied here.
                            if (battleBuff.maxResistSkillRound > 1 && battleBuff.isExpiredResist())
                            {
                                this.countBuffEffect_1(battleBuff);
                                if (countBuffAnimParam.BuffEffectParamList == null)
                                {
                                    countBuffAnimParam.BuffEffectParamList = new List<BattleBuffEffectAnimParam>();
                                }
                                countBuffAnimParam.BuffEffectParamList.Add(buffEffectParam);
                            }
                            else if (battleBuff.getConf().type == (int)ImpactType.Impact_214_Minion_Recover)
                            {
                                // A minion-recover buff that has not expired yet runs its recovery
                                // every counted round.
                                object impact_214 = Impact214_Minion_Recover.getInstance().Execute(battleBuff.targetHuman, battleBuff.getConf(), battleBuff.level, battleBuff.targetHuman, false, model);
                                countBuffAnimParam.sameTimeShow.Add(impact_214);
                            }
                        }

                        // The buff's skill is triggered whether or not the buff just expired, so
                        // an expiring buff still gets its last trigger.
                        battleBuff.TriggerSkill(model, this);
                        if (battleBuff.skillEffect != null)
                        {
                            countBuffAnimParam.skillEffectList.Add(battleBuff.skillEffect);
                        }
                    }
                }
            }
            // Any clear-effect animation left by the removals above is attached once and then
            // reset, so it is not shown again on a later count.
            if (this.clearBuffEffectAnimParam != null)
            {
                countBuffAnimParam.sameTimeShow.Add(this.clearBuffEffectAnimParam);
                this.clearBuffEffectAnimParam = null;
            }
            List<BattleBuff> biao432List;
            // Buffs registered in the layer-change lookup under Round gain one attacked count per
            // counted turn. An ATKSTATE_DAMAGE buff whose data1 is 0 counts on the opposite side's
            // turn from all other buffs.
            if (this.buffLayerChgDic.TryGetValue(BuffAtkAddEnum.Round, out biao432List))
            {
                for (int i = 0; i < biao432List.Count; i++)
                {
                    BattleBuff buff = biao432List[i];
                    if (buff.conf.type == (int)BuffTypeEnum.ATKSTATE_DAMAGE && buff.conf.data1 == 0)
                    {
                        if (atkHuman == buff.isEnemy)
                        {
                            buff.addAttackedNum();
                        }
                    }
                    else
                    {
                        if (atkHuman != buff.isEnemy)
                        {
                            buff.addAttackedNum();
                        }
                    }
                }
            }
            // Resist buffs count down on their own list and only when isbuffsResistRoundSkill is
            // positive. Reducing their round with false affects only the resist countdown, and
            // each elapsed resist period runs the buff's round skill.
            if (this.isbuffsResistRoundSkill > 0)
            {
                for (int i = 0; i < buffsResist.Count; i++)
                {
                    BattleBuff buff = buffsResist[i];
                    if (atkHuman != buff.isEnemy)
                    {
                        buff.reduceRound(this.model, this.isMonster(), false);
                        if (buff.isExpiredResist())
                        {
                            BaseBattleImpactAnimParam buffeffectAnimParam = buff.runSkillRoundSkill(out BattleSkillDoEffectAnimParam skillEffectParam);
                            countBuffAnimParam.sameTimeShow.Add(buffeffectAnimParam);
                            if (skillEffectParam != null)
                            {
                                countBuffAnimParam.skillEffectList.Add(skillEffectParam);
                            }
                        }
                    }
                }
            }
            // The final unit snapshot is taken after every buff change this round.
            this.countBuffParam.t = BattleUnitSnapshot.Allocate(this, true);
        }
        
        /// <summary>
        /// Legacy trigger of a buff's per-round skill, with the result left in skillEffect. It
        /// fires when the configured skill id is positive and runRound is a multiple of
        /// buffPerSkill, or when TriggerSkillImmediately is set.
        /// </summary>
        [ObsoleteAttribute]
        private void buffTriggerSkill(BattleBuff buff)
        {
            // skillEffect is cleared first, so an early return leaves no animation from an earlier
            // trigger.
            skillEffect = null;
            if (buff.getConf().buffPerSkillID <= 0)
            {
                return;
            }
            int buffPerSkill = buff.getConf().buffPerSkill;
            // A buffPerSkill of 0 is treated as 1, which fires every round and also keeps the
            // modulo from dividing by zero. Example: with 3, it fires when runRound is 0, 3, 6 and
            // so on.
            if (buffPerSkill == 0)
            {
                buffPerSkill = 1;
            }
            if (buff.runRound % buffPerSkill != 0 && !buff.TriggerSkillImmediately)
            {
                return;
            }
            // Returns only when no hero is alive and the battle is over at the same time.
            if (!this.model.isHaveAliveHero() && this.model.isBattleEnd())
            {
                return;
            }
            // For a transfer buff, this unit casts the skill while target selection is based on
            // the buff's startHuman, with the side lists ordered by whether this unit is a
            // monster.
            if (buff.getType() == (int)ImpactType.BUFF_TRANSFER)
            {
                BattleSkill skill = new BattleSkill(model, ConfSkill.Get(buff.getConf().buffPerSkillID), this, buff.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(buff));
                if (isMonster())
                {
                    skill.SetTarget<BattleMonster, BattleHero>(buff.startHuman, this.model.getEnemies(), this.model.getAllHeros(), isMonster());
                }
                else
                {
                    skill.SetTarget<BattleHero, BattleMonster>(buff.startHuman, this.model.getAllHeros(), this.model.getEnemies(), isMonster());
                }
                skill.DoEffect(this);
                skillEffect = skill.doEffectParam;
            }
            else
            {
                BattleSkill skill = new BattleSkill(this.model, ConfSkill.Get(buff.getConf().buffPerSkillID), this, buff.getLevel(), false, BattleLogicUtils.getImpact177DamageLevel(buff));
                if (isMonster())
                {
                    skill.SetTarget<BattleHero, BattleMonster>(this, model.getAllHeros(), this.model.getEnemies(), this.isMonster());
                }
                else
                {
                    skill.SetTarget<BattleMonster, BattleHero>(this, this.model.getEnemies(), this.model.getAllHeros(), this.isMonster());
                }
                // For Praytype 1, the buff picks or keeps its own target and passes its earlier
                // target list, so the skill hits a fixed target instead of choosing one afresh.
                if (buff.getConf().Praytype == 1)
                {
                    buff.ChkSkillTarget();
                    skill.oldSelectTargetList = buff.oldTargetlist;
                    skill.DoEffect(buff.selectTarget);
                }
                else
                {
                    skill.DoEffect(null);
                }
                skillEffect = skill.doEffectParam;
            }
            // The immediate-trigger flag is consumed here, so the next trigger follows the normal
            // round cycle again.
            buff.TriggerSkillImmediately = false;
        }
        /// <summary>
        /// Counts down this unit's action-delay buff, which countBuff skips. countBufflaterParam
        /// stays null when the unit has no such buff, so callers must check it for null.
        /// </summary>
        public void countBuff_Later(bool atkHuman)
        {
            this.countBufflaterParam = null;
            if (this.getBuffWithType((int)BuffTypeEnum.ACTION_DELAY, 0, false) != null)
            {
                this.countBufflaterParam = new BattleUnitCountBuffAnimParam();
                BattleUnitCountBuffAnimParam imapct_delay = this.countBufflaterParam;
                imapct_delay.atkHuman = atkHuman;
                // The lookup is repeated to get the buff itself. Only the buff it returns is
                // counted down, even if the unit carries several.
                BattleBuff buff = this.getBuffWithType((int)BuffTypeEnum.ACTION_DELAY, 0, false);
                buff.reduceRound(this.model, this.isMonster(), true);
                // Impact105 handles the delay buff right after its round is reduced and before the
                // expiry check.
                Impact105.getInstance().DeadDelete(buff);
                if (buff.isExpired())
                {
                    if (this.model.pushLog)
                    {
                        this.model.detailLogs.Add(new BattleServerDetailLog((int)BattleReportStatus.DEBUFF_CLEAR, new int[]
                                {
                                    (this.isMonster() ? 1 : 2),
                                    this.getConfId(),
                                    this.getPosition(),
                                    buff.getConf().sn,
                                    buff.getLevel(),
                                    buff.getStartAtk(),
                                    buff.getAttackedNum()
                                }));
                    }
                    if (Loggers.battleLogger.isDebugEnabled())
                    {
                        Loggers.battleLogger.debug("buff超时清理; buff:{0}, level:{1}, startAtk:{2}, attackNum:{3}, attackedNum:{4}, target:{5}", buff.getConf().sn, buff.getLevel(), buff.getStartAtk(), buff.getAttackNum(), buff.getAttackedNum(), this);
                    }
                    // An expired delay buff is removed from the list and the dictionary before its
                    // effect is reverted.
                    this.buffs.Remove(buff);
                    this.BattleBuffsDicRemove(buff);
                    this.clearBuffEffect(buff, true);
                }
                this.countBufflaterParam.t = BattleUnitSnapshot.Allocate(this, true);
            }
        }
        /// <summary>
        /// Returns the shield value that shieldHurt draws down.
        /// </summary>
        public int getShieldHp()
        {
            return shieldHp;
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers that change it change this unit's buffs.
        /// </summary>
        public List<BattleBuff> getBuffs()
        {
            return buffs;
        }
        public bool Silence
        {
            get
            {
                return silence;
            }
            set
            {
                silence = value;
            }
        }
        public bool Sleep
        {
            get
            {
                return sleep;
            }
            set
            {
                sleep = value;
            }
        }
        public bool Dizziness
        {
            get
            {
                return dizziness;
            }
            set
            {
                dizziness = value;
            }
        }
        public bool Draftness
        {
            get
            {
                return draftness;
            }
            set
            {
                draftness = value;
            }
        }
        public bool Lure
        {
            get
            {
                return lure;
            }
            set
            {
                lure = value;
            }
        }
        public bool IsCloneCommonAtk
        {
            get
            {
                return isCloneCommonAtk;
            }
            set
            {
                isCloneCommonAtk = value;
            }
        }
        public bool IsRecordDebuff
        {
            get
            {
                return isRecordDebuff;
            }
            set
            {
                isRecordDebuff = value;
            }
        }

        /// <summary>
        /// The add methods skip a target already in the list, so each list holds a target at most
        /// once; the remove methods take it out.
        /// </summary>
        public void addHitNightmareTarget(AbstractBattleUnit t)
        {
            if (!hitNightmareTargets.Contains(t))
            {
                hitNightmareTargets.Add(t);
            }
        }

        public void removeHitNightmareTarget(AbstractBattleUnit t)
        {
            hitNightmareTargets.Remove(t);
        }

        public void addHitIncubusTarget(AbstractBattleUnit t)
        {
            if (!hitIncubusTargets.Contains(t))
            {
                hitIncubusTargets.Add(t);
            }
        }

        public void removeHitIncubusTarget(AbstractBattleUnit t)
        {
            hitIncubusTargets.Remove(t);
        }

        /// <summary>
        /// Returns the live resist-buff list that countBuff counts down separately.
        /// </summary>
        public List<BattleBuff> getResistBuffs()
        {
            return buffsResist;
        }

        // resistBuff
        public BattleBuff GetResistBuffWithType(int type)
        {
            BattleBuff buff = null;
            foreach (var item in buffsResist)
            {
                if (item.getType() == type)
                {
                    buff = item;
                    break;
                }
            }
            return buff;
        }

        /// <summary>
        /// Builds a new list in the order resist, active, hidden, skipping any list that is null.
        /// Changing the result does not change the unit's own lists.
        /// </summary>
        public List<BattleBuff> GetTotalBuffs()
        {
            List<BattleBuff> res = new List<BattleBuff>();
            if (buffsResist != null)
            {
                res.AddRange(buffsResist);
            }
            if (buffs != null)
            {
                res.AddRange(buffs);
            }
            if (buffsHide != null)
            {
                res.AddRange(buffsHide);
            }
            return res;
        }

        public BattleBuff GetResistBuff(int buffType)
        {
            for (int i = 0; i < buffsResist.Count; i++)
            {
                BattleBuff buff = buffsResist[i];
                if (buff.getConf().type == buffType)
                {
                    return buff;
                }
            }
            return null;
        }

        // hideBuff
        public List<BattleBuff> getBuffsHide()
        {
            return buffsHide;
        }

        /// <summary>
        /// Returns the first hidden buff whose config type matches, or null when there are no
        /// hidden buffs or none match.
        /// </summary>
        public BattleBuff getBuffsHideWithType(int buffType)
        {
            if (buffsHide == null || buffsHide.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < buffsHide.Count; i++)
            {
                BattleBuff buff = buffsHide[i];
                if (buff.getConf().type == buffType)
                {
                    return buff;
                }
            }
            return null;
        }

        public ConfTroops getTroopsData()
        {
            return confTroops;
        }

        public ConfBuffUp getTroopBuffData()
        {
            return confBuffUp;
        }

        public ConfTroopsEvolve getTroopEvolveData()
        {
            return confTroopsEvolve;
        }

        public int getCritAdd()
        {
            return critAdd;
        }

        public int getReviceAdd()
        {
            return reviceAdd;
        }

        public int getPowerAdd()
        {
            return powerAdd;
        }

        public int getRangerDamageAdd()
        {
            return rangerDamage;
        }

        /// <summary>
        /// Lowers Hp with no shield or minion absorption, clamping at 0, and keeps the old value in
        /// oldHp.
        /// </summary>
        public void hurtOnly(int damage)
        {
            oldHp = Hp;
            Hp -= damage;
            if (Hp < 0)
            {
                Hp = 0;
            }
            // In a world boss battle, a non-observer monster adds the full damage argument to the
            // model's total, not only the Hp actually removed. Example: 50 damage against 20 Hp
            // adds 50.
            if (isMonster() && !isObserver())
            {
                if (model.getBattleTypeEnum() == (int)BattleTypeEnum.WorldBoss)
                {
                    model.totalWorldBossDamage += damage;
                    if (Loggers.battleLogger.isDebugEnabled())
                    {
                        Loggers.battleLogger.debug("boss 承受伤害{0} totalWorldBossDamage{1} ", damage, model.totalWorldBossDamage);
                    }
                }
            }
        }
        /// <summary>
        /// Subtracts damage from the shield and returns what passes through, never below 0.
        /// Example: shield 30 and damage 50 returns 20 and leaves the shield at 0; damage 10
        /// returns 0 and leaves 20.
        /// </summary>
        private int shieldHurt(int damage)
        {
            int res = damage - this.shieldHp;
            shieldHp -= damage;
            if (shieldHp < 0)
            {
                shieldHp = 0;
            }
            if (res < 0)
            {
                res = 0;
            }
            return res;
        }
        /// <summary>
        /// Lets minions absorb damage before their owner, starting from the end of minionList, and
        /// returns the damage still left. With no minions, the full damage is returned and
        /// MinionHurtAnimParam is set to null.
        /// </summary>
        private int MinionHurt(int damage)
        {
            if (this.minionList.Count == 0)
            {
                this.MinionHurtAnimParam = null;
                return damage;
            }
            var battleMinionDeadDisappearAnimParam = new MinionHurtAnimParam();
            // The new parameter is pushed as the current child in the animation manager, so the
            // animations added below are collected under it until BackParent.
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(battleMinionDeadDisappearAnimParam, InFunPos.SetChild);
            // leftDamage is the damage still unabsorbed; whatever remains after the loop is returned for
            // the owner to take.
            int leftDamage = damage;
            List<BattleMinion> list = new List<BattleMinion>();
            for (int i = this.minionList.Count - 1; i >= 0; i--)
            {
                if (leftDamage <= 0)
                {
                    break;
                }
                BattleMinion battleMinion = this.minionList[i];
                // Demon minions are skipped, so they never absorb damage here. Example: 150 damage
                // against two non-demon minions with Hp 100 and 80 (last first) kills the first,
                // leaves the second at 30 and returns 0.
                if (!battleMinion.IsDemon)
                {
                    // When the remaining damage covers the minion's Hp, only its Hp is subtracted
                    // from leftDamage, so the surplus carries to the next minion.
                    if (leftDamage >= battleMinion.Hp)
                    {
                        leftDamage -= battleMinion.Hp;
                        battleMinion.hurtOnly(battleMinion.Hp);
                    }
                    else
                    {
                        battleMinion.hurtOnly(leftDamage);
                        leftDamage = 0;
                    }
                    // A minion brought to 0 Hp is queued for removal; one that survives only gets
                    // a hurt snapshot.
                    if (battleMinion.Hp <= 0)
                    {
                        list.Add(battleMinion);
                    }
                    else
                    {
                        battleMinionDeadDisappearAnimParam.onlyHurtMinonList.Add(BattleUnitSnapshot.Allocate(battleMinion));
                    }
                }
            }
            // Dead minions are removed only after the absorption loop, so minionList is not
            // changed while it is walked by index. Each removed id is kept in
            // deadMinionRecordList.
            for (int i = 0; i < list.Count; i++)
            {
                BattleMinion battleMinion = list[i];
                if (this.minionList.Count > 0)
                {
                    this.minionList.Remove(battleMinion);
                    this.deadMinionRecordList.Add(battleMinion.id);
                    if (this.model.pushLog)
                    {
                        this.model.detailLogs.Add(new BattleServerDetailLog((int)BattleReportStatus.MINION_DEAD, new int[]
                        {
                            battleMinion.getConfId(),
                            battleMinion.Hp,
                            battleMinion.isMonster() ? 1 : 2,
                            battleMinion.getGodFather().getConfId(),
                            battleMinion.getGodFather().getPosition()
                        }));
                    }
                }
            }
            // Death processing runs in a separate pass after every removal. The recover flag is
            // overwritten by each dying minion, so the last one to die sets it.
            for (int i = 0; i < list.Count; i++)
            {
                BattleMinion battleMinion = list[i];
                if (!battleMinion.isDead())
                {
                    battleMinion.BattleUnitDead(true);
                    battleMinionDeadDisappearAnimParam.IsRecoverMinion = this.IsRecoverMinion(battleMinion);
                    battleMinionDeadDisappearAnimParam.sameTimeShow.Add(battleMinion.MBattleUnitDeadAnimParam);
                }
            }
            if (list.Count > 0)
            {
                this.IsAnyMinionDead = true;
            }
            // The collected parameter is read back from the manager's current queue before the
            // manager returns to the parent and clears, so this order must be kept.
            this.MinionHurtAnimParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as MinionHurtAnimParam;
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
            HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
            return leftDamage;
        }
    }
}
