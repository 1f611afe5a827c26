/*
 * Resolves one add-buff impact from caster mine onto target t and returns an
 * AddBuffImpactAnimParam describing what the battle scene should play. Execute first settles
 * whether the impact lands: a dot-resist talent, a ResistDebuff resist buff, then equipment-gem or
 * talent hit rates. It then takes at most one path: buff ban (flag1), skill-buff block damage
 * (flag2), debuff reflection or rebound onto a random unit through ReflectBuffLogic (flag3/flag4),
 * or the normal path through LogicFun. LogicFun builds and attaches the BattleBuff and leaves its
 * animation params in instance fields, which Execute copies into the result right after it
 * returns. The class is used through one lazily created instance, so those fields are shared by
 * every caller and stay valid only until the next LogicFun call.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
/// <summary>
/// 15-addBuff 给自己的buff
/// </summary>
public class ImpactAddBuff : ImpactFuncInterface
{
    /// <summary>
    /// Filled by LogicFun and read by Execute right after LogicFun returns. LogicFun sets all five
    /// to null at its start, so each holds only the current call's animation, or null when that
    /// step did not happen.
    /// </summary>
    private BattleUnitAddBuffAnimParam _addBuffAnimParam;
    private BattleUnitAddResistBuffAnimParam _logicAddResistBuffAnimParam;
    private AnimParam4Buffs _clearSleepBuffAnimParam;
    private AnimParam4Buffs _clearNightmareBuffAnimParam;
    /// <summary>
    /// Set only when the target's debuff immunity stopped a debuff; Execute then adds it to
    /// sameTimeShow.
    /// </summary>
    private ImpactDeBuffAgainstAnimParam _deBuffAgainstAnimParam;
    public object Execute(
        int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
        int level, AbstractBattleUnit mine, BattleLogicModel model, int skillId = 0, int buffFunType = 0,
        AbstractBattleUnit select = null, List<AbstractBattleUnit> oldSelelctOld = null,int initAddNum=-1,int remainRound=-1,int initPassRound =-1)
    {
        // The result always records caster position, impact sn and level. A snapshot of t is added
        // at the very end, after every state change.
        AddBuffImpactAnimParam ret = new AddBuffImpactAnimParam();
        ret.isProtect = isProtect;
        ret.elementPCount = elementPCount;
        ret.confImpact = confImpact.sn;
        ret.level = level;
        ret.mine = BattleUnitPos.Allocate(mine);
        ret.skillId = skillId;
        //判断命中
        bool hitJudeg = true;
        // A ReduceDotBuffResist impact misses outright when the target's talent70Sucess check
        // passes.
        if (confImpact.type == (int)EnumImpactType.EnumImpactType_ReduceDotBuffResist && t.talent70Sucess())
        {
            hitJudeg = false;
        }
        //如果释放debuff 目标有自身免疫debuff的效果 则强制判定未命中 特殊处理 
        if (GameConstants.DotBuffType.Contains(confImpact.type))
        {
            // For dot-type impacts, a ResistDebuff resist buff on the target turns the hit into a
            // roll at 100 minus its data1. For example, data1 = 30 gives a 70% chance to land.
            BattleBuff pBattleBuff = t.GetResistBuff((int)EnumImpactType.EnumImpactType_ResistDebuff);
            if (pBattleBuff != null)
            {
                ConfImpact pConfImpact = pBattleBuff.getConf();
                if (pConfImpact != null)
                {
                    hitJudeg = BattleLogicUtils.isSuccess(model, 100 - pConfImpact.data1, model.rand,BattleRandomType.ImpactRandomSuccess);
                    // On a resisted roll, the resist text and the resist buff's hurt effect are
                    // queued together in sameTimeShow.
                    if (!hitJudeg)
                    {
                        if (ret.sameTimeShow == null)
                        {
                            ret.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        AnimParam4Resist anim4Resit = new AnimParam4Resist();
                        anim4Resit.target = BattleUnitPos.Allocate(t);
                        ret.sameTimeShow.Add(anim4Resit);
                        AnimParam4HurtEffect pAnimParam4HurtEffect = new AnimParam4HurtEffect()
                        {
                            target = BattleUnitPos.Allocate(t),
                            confImpact = pConfImpact
                        };
                        ret.sameTimeShow.Add(pAnimParam4HurtEffect);
                    }
                }
            }
        }
        //宝石分子的特殊命中计算 
        if (hitJudeg && mine != null)
        {
            // The gem check only runs while the impact is still a hit and there is a caster. If
            // the caster's equipment-skill talent impact is this very impact, its talentRate[0] is
            // the success chance.
            ConfImpact pConfImpact4Gem = mine.getEquipmentSkillTalentImpact();
            if (pConfImpact4Gem != null && pConfImpact4Gem.sn == confImpact.sn)
            {
                hitJudeg = BattleLogicUtils.isSuccess(model, pConfImpact4Gem.talentRate[0],
                    model.rand, BattleRandomType.EQUIPMENT_HIT,
                    mine.getConfId(), mine.getPosition(), mine.isMonster(), mine.getEquipmentSkillTalentId());
            }
            else if (confImpact.talentRate.Length > 0)
            {
                if (confImpact.buffType == 1 || confImpact.buffType2 == 1)
                {
                    // The chance comes from talentRate indexed by the caster's talent skill level
                    // minus one, and a level of 0 or above the array length is a miss. Example:
                    // with talentRate = [20, 40, 60], level 2 gives a 40% roll and level 4 a miss.
                    if (mine.getTalentsSkillLv() <= 0 || (mine.getTalentsSkillLv() > confImpact.talentRate.Length))
                    {
                        hitJudeg = false;
                    }
                    else
                    {
                        hitJudeg = BattleLogicUtils.isSuccess(model, confImpact.talentRate[mine.getTalentsSkillLv() - 1],
                            model.rand, BattleRandomType.TALENT_HIT,
                            t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
                    }
                }
                else
                {
                    // Same level window and indexing as above.
                    if (mine.getTalentsSkillLv() <= 0 || (mine.getTalentsSkillLv() > confImpact.talentRate.Length))
                    {
                        hitJudeg = false;
                    }
                    else
                    {
                        hitJudeg = BattleLogicUtils.isSuccess(model, confImpact.talentRate[mine.getTalentsSkillLv() - 1],
                            model.rand, BattleRandomType.TALENT_HIT,
                            t.getConfId(), t.getPosition(), t.isMonster(), t.getTalentsSkillId(), t.getTalentsSkillLv());
                    }
                }
            }
        }
        // success carries the final hit result even when a later path below applies nothing.
        ret.success = hitJudeg;
        if (hitJudeg)
        {
            //禁止buff
            object pBan;
            // The ban check needs a caster and a non-zero buffGroup. When banned, no buff is
            // added, flag1 is set and the ban animation, if any, joins sameTimeShow.
            if(mine!=null && Impact129_BanAllBuff.getInstance().IsBanAllBuff(mine, t, confImpact, out pBan) 
               && confImpact.buffGroup!=0)
            {
                if (pBan != null)
                {
                    ret.sameTimeShow.Add(pBan);
                }
                
                ret.flag1 = true;
                ret.t = BattleUnitSnapshot.Allocate(t);
                ret.confImpact = confImpact.sn;
                ret.level = level;
                ret.mine = BattleUnitPos.Allocate(mine);
            }
            //不能使用技能的情况下 直接伤害策略
            else  if(t!=null && !t.isCanSkillBuff() && (confImpact.buffType == 1 || confImpact.buffType2 == 1))
            {
                    object pBanDamage = Impact139_BanBuffDamage.getInstance()
                        .Execute(model, t);
                    ret.flag2 = true;
                    ret.t = BattleUnitSnapshot.Allocate(t);
                    ret.confImpact = confImpact.sn;
                    ret.level = level;
                    ret.mine = BattleUnitPos.Allocate(mine);
                    ret.animParam4Flag2 = pBanDamage as AnimParamBase;
            }
            else
            {
                // Element protection (elementPCount above -1) or isProtect leaves the target
                // untouched here: no flag is set and no buff is added, while success may still be
                // true.
                if (elementPCount <= -1 && !isProtect)
                {
                    // Debuffs (buffType 2) are redirected when the element reflect value is above
                    // -1 or the target reflects debuffs. flag3 is set even if Impact217 finds no
                    // new target, in which case nothing is applied.
                    if (((confImpact.buffType == 2 || confImpact.buffType2 == 2)) &&
                        (elementReflectBuff > -1 || t.isReflectDebuf()))
                    {
                        ret.flag3 = true;
                        var pTarget = Impact217_Reflect_Debuff_To_Random_Target.getInstance()
                            .randomTarget(mine, t, model);
                        if (pTarget != null)
                        {
                            ReflectBuffLogic(pTarget, confImpact, level, mine, skillId, buffFunType, model,
                                select,oldSelelctOld, ret);

                            // Only after a target was found does Impact217 run applyReflect on the
                            // original target; its output becomes param4Buffs alongside flag4.
                            var pReboundOutput = Impact217_Reflect_Debuff_To_Random_Target.getInstance()
                                .applyReflect(t, mine);
                            ret.flag4 = true;
                            ret.param4Buffs = pReboundOutput as AnimParam4Buffs;
                        }
                    }
                    else if ((confImpact.buffType == 2 || confImpact.buffType2 == 2) &&
                             (elementReflectBuff > -1 || t.isHaveReboundBuff()))
                    {
                        // Rebound buffs redirect debuffs the same way but through Impact356, with
                        // no applyReflect step. This branch is reached only when the reflect
                        // condition failed, so a reflecting target takes the branch above first.
                        ret.flag3 = true;
                        var pTarget = Impact356_Rebound.getInstance().randomTarget(mine, t, model);
                        if (pTarget != null)
                        {
                            ReflectBuffLogic(pTarget, confImpact, level, mine, skillId, buffFunType, model,
                                select,oldSelelctOld, ret);

                            ret.flag4 = true;
                        }
                    }
                    else
                    {
                        //执行结果
                        var addResult = LogicFun(t, confImpact, level, mine, model, skillId, buffFunType,initAddNum,remainRound,initPassRound,select,oldSelelctOld);
                        //增加了共鸣类机制  主动技能使用宝石 可以召唤出怪
                        if (GameConstants.GEM_BLESS.Contains(confImpact.sn))
                        {
                            // Impacts whose sn is in GEM_BLESS also run Impact441_ChangeMinion on
                            // the target after the buff step, adding its animation when one is
                            // returned.
                            object pANimObj = Impact441_ChangeMinion.Execute(t, model);
                            if (pANimObj != null)
                            {
                                ret.sameTimeShow.Add(pANimObj);
                            }
                        }
                        // LogicFun's field values are copied here, before any later call on the
                        // shared instance resets them.
                        ret.AddBuffAnimParam = _addBuffAnimParam;
                        ret.AddResistBuffAnimParam = _logicAddResistBuffAnimParam;
                        ret.ClearSleepBuffAnimParam = _clearSleepBuffAnimParam;
                        ret.ClearNightmareBuffAnimParam = _clearNightmareBuffAnimParam;
                        if (_deBuffAgainstAnimParam != null)
                        {
                            ret.sameTimeShow.Add(_deBuffAgainstAnimParam);
                        }

                        // flag6 is set when LogicFun created no buff: debuff immunity, dead
                        // target, talent75, isCanAddBuff refusal, or a blocked seize. flag7 is set
                        // when the refusal came from isCanAddBuff, which returns code 2.
                        ret.flag6 = addResult.Item1 == null;
                        ret.flag7 = addResult.Item2 == 1;
                        if (!ret.flag6)
                        {
                            // The target's IncBuffCountEffect is shown only when a buff was really
                            // created.
                            if (t.IncBuffCountEffect != null)
                            {
                                ret.animParam4ShowSkillEffects.Add(t.IncBuffCountEffect);
                            }
                        }
                    }
                }
            }
        }

        // The snapshot is taken last, so the scene sees t after every change made above, on every
        // path including a miss.
        ret.t = BattleUnitSnapshot.Allocate(t);

        return ret;
    }

    /// <summary>
    /// Builds the BattleBuff for the normal path, attaches it to t and runs the follow-up effects
    /// that adding it triggers. Returns the buff, or null when it was not added, with a code that
    /// is 2 only when isCanAddBuff refuses and 1 otherwise. The buffType argument here is Execute's
    /// buffFunType.
    /// </summary>
    private (BattleBuff, int) LogicFun(AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine,
        BattleLogicModel model, int skillId, int buffType,int initAddNum,int remainRound,int initPassRound,
        AbstractBattleUnit select = null, List<AbstractBattleUnit> oldSelelctOld = null)
    {
        // Clear the shared animation fields so a call that returns early leaves none of the
        // previous call's animations behind.
        _addBuffAnimParam = null;
        _logicAddResistBuffAnimParam = null;
        _clearSleepBuffAnimParam = null;
        _clearNightmareBuffAnimParam = null;
        _deBuffAgainstAnimParam = null;

        BattleBuff newBuff = null;
        int result = 1;

        //transform314效果，免疫debuff
        if (confImpact.buffType == 2 || confImpact.buffType2 == 2)
        {
            object pDeBuffAgainstAnimParam;
            // Debuff immunity is checked before anything else, even before the dead-target check,
            // and its animation is kept for Execute to show.
            if (ImpactDeBuffAgainst.getInstance().Execute(t, out pDeBuffAgainstAnimParam))
            {
                if (pDeBuffAgainstAnimParam != null)
                {
                    _deBuffAgainstAnimParam = (pDeBuffAgainstAnimParam as ImpactDeBuffAgainstAnimParam);
                }

                return (newBuff, result);
            }
        }

        //18——》8 如果塞了debuff 死亡状态直接return
        if (t.Hp <= 0)
        {
            return (newBuff, result);
        }

        // A target with talent75 ignores the impact while above 1 HP unless ghost skill logic is
        // active; this returns code 1, like a dead target.
        if (t.isTalent75() && t.Hp > 1 && !t.getIsGhostSkillLogic())
        {
            return (newBuff, result);
        }

        //主怪判断
        if (!BattleLogicUtils.isCanAddBuff(t, confImpact))
        {
            // Code 2 lets Execute set flag7 for this refusal.
            result = 2;
            return (newBuff, result);
        }

        //hero has buff
        //怪物的特殊处理  boss和定身buff
        if (confImpact.type == (int)EnumImpactType.EnumImpactType_Siezed)
        {
            // Seize does nothing on a boss monster, or on a non-monster target in quest-activity
            // or stage battles; both cases return no buff.
            if (t is BattleMonster)
            {
                BattleMonster pTMonster = (t as BattleMonster);
                ConfMonster pConfMonster = pTMonster.getConfMonster();
                if (pConfMonster != null)
                {
                    if (pConfMonster.boss != 0)
                    {
                        return (newBuff, result);
                    }
                }
            }
            else if (model.getBattleType() == BattleType.QUEST_ACTIVITY_LEVEL ||
                     model.getBattleType() == BattleType.STAGE_LEVEL)
            {
                return (newBuff, result);
            }
        }

        //召唤
        if (confImpact.type == (int) EnumImpactType.EnumImpactType_BanBuff &&
            confImpact.data6 == (int) EnumImpactBanBuffType.EnumImpactBanBuffType_Summon)
        {
            // For a summon ban, the buff's leftCountNum starts at the number of friendly minions t
            // has at this moment, so 2 minions gives 2.
            newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);

            int currentSummonMinionCount = t.getFriendMinionList().Count;

            newBuff.leftCountNum = currentSummonMinionCount;
        }
        else if (confImpact.type == (int) ImpactType.Impact310_Sleeping)
        {
            //已经是睡眠 再加睡眠 替换为 埋下噩梦
            BattleBuff pterror = t.getBuffWithType((int) ImpactType.Impact310_Sleeping, 0);
            // Sleep on a target that already sleeps or carries a nightmare is replaced by the
            // impact named in data1. Only an existing sleep is cleared, with its own animation; an
            // existing nightmare stays.
            BattleBuff pNightmare = t.getBuffWithType((int) ImpactType.Impact369_Nightmare, 0);
            if (pterror != null || pNightmare != null)
            {
                newBuff = new BattleBuff(ConfImpact.Get(confImpact.data1), level, mine, t, skillId, select, oldSelelctOld);
                if (pterror != null)
                {
                    t.clearBuffWithType((int) ImpactType.Impact310_Sleeping);
                    _clearSleepBuffAnimParam = new AnimParam4Buffs();
                    _clearSleepBuffAnimParam.Allocate(t);
                }
            }
            else
            {
                newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
            }
        }
        else if (confImpact.type == (int) ImpactType.Impact369_Nightmare)
        {
            //已经是噩梦 再加噩梦 替换为 睡眠
            BattleBuff pterror = t.getBuffWithType((int) ImpactType.Impact369_Nightmare, 0);
            // The mirror case: nightmare on a sleeping or nightmared target becomes the impact
            // named in data2, and only an existing nightmare is cleared.
            BattleBuff pSleep = t.getBuffWithType((int) ImpactType.Impact310_Sleeping, 0);
            if (pterror != null || pSleep != null)
            {
                newBuff = new BattleBuff(ConfImpact.Get(confImpact.data2), level, mine, t, skillId, select, oldSelelctOld);
                if (pterror != null)
                {
                    t.clearBuffWithType((int) ImpactType.Impact369_Nightmare, true);
                    _clearNightmareBuffAnimParam = new AnimParam4Buffs();
                    _clearNightmareBuffAnimParam.Allocate(t);
                }
            }
            else
            {
                newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
            }
        }
        else if (confImpact.type == (int) EnumImpactType.EnumImpactType_TransportSameBuff)
        {
            newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
            // data1 == 1 marks the transfer buff as protected from clearing.
            if (confImpact.data1 == 1)
            {
                //只支持抵抗状态下的转移类buff
                newBuff.IsProtectFromClear = true;
            }
        }
        else if (confImpact.type == (int)ImpactType.Impact558_CursedCoinBuff)
        {
            newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
            // Impact558 initialises the cursed coin buff with the model before it is attached.
            Impact558_CursedCoinBuff.getInstance().Init(t, newBuff, model);
        }
        else
        {
            newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
        }

        //棋子计数的写法 可复用
        if (newBuff.getType() == (int)ImpactType.EXTRA_DAMAGE_BY_MATCH_ITEM_COUNT
            || newBuff.getType() == (int) ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT
            || newBuff.getType() == (int) ImpactType.POWER_PERCENT_BY_CELL_COUNT_202 )
        {
            // Board-count buffs store, at creation, how many pieces of the colour in their data1
            // are on the board. The Impact257 buff below stores a gem count the same way.
            newBuff.matchItemCount = BattleLogicUtils.getMatchItemCountByType(model,
                newBuff.getConf().data1);
            HotLog.Info($"#T# {newBuff.getType()}得到的{newBuff.getConf().data1}颜色棋子的数量{newBuff.matchItemCount}");
        }
        //屠龙宝石棋子计数
        if (newBuff.getType() == (int)ImpactType.Impact257_EXTRA_DAMAGE_BY_GEM_COUNT)
        {
            newBuff.matchItemCount = Impact257_EXTRA_DAMAGE_BY_GEM_COUNT.getInstance().GetGemNum(model, mine,
                newBuff.getConf());
            HotLog.Info($"#T# {newBuff.getType()}得到的屠龙宝石棋子的数量{newBuff.matchItemCount}");
        }

        if (mine != null && !mine.isMonster())
        {
            // Round refresh applies only to buffs from non-monster casters.
            BattleLogicUtils.refreshBuffRound(newBuff, mine);
        }
        // A value of -1 keeps the buff's own default. Otherwise the caller's attacked count,
        // remaining rounds and passed rounds override it; this runs after the round refresh, so
        // the overrides win.
        if (initAddNum > -1)
        {
            newBuff.attackedNum = initAddNum;
        }
        if (remainRound > -1)
        {
            newBuff.remainRound = remainRound;
        }      
        if (initPassRound > -1)
        {
            newBuff.passedRound = initPassRound;
        }

        bool hasDirectInjuryDotBuff = false;
        // Looked up before the new buff is attached, so the Impact360 follow-up fires only when t
        // already had an Impact360 buff and the new one is Impact360 too.
        BattleBuff battleBuffImp360 = t.getBuffWithType((int) ImpactType.Impact360_DirectInjuryDot, 0, false);
        if (battleBuffImp360 != null)
        {
            if (newBuff.getType() == (int) ImpactType.Impact360_DirectInjuryDot)
            {
                hasDirectInjuryDotBuff = true;
            }
        }

        // 0 attaches a normal buff and any other value a resist buff, each taking the unit's
        // matching add animation. Only the normal path sets _addBuffAnimParam, so the follow-up
        // animations below are not kept for resist buffs.
        if (buffType == 0)
        {
            t.addBuff(newBuff);
            _addBuffAnimParam = t.MBattleUnitAddBuffAnimParam;
        }
        else
        {
            t.AddResistBuff(newBuff);
            _logicAddResistBuffAnimParam = t.MBattleUnitAddResistBuffAnimParam;
        }

        if (newBuff.isDebuff())
        {
            object pResult4Impact322 = Impact322_GetDebuffRecoverEnergy.getInstance().Execute(t);
            if (pResult4Impact322 != null && _addBuffAnimParam != null)
            {
                _addBuffAnimParam.sametimeShow.Add(pResult4Impact322);
            }

            // Guardian energy resist reacts once per round: writing roundTimes into passedRound
            // uses it up. Power is then set to data1 percent of max power, so data1 = 50 with max
            // power 200 gives 100.
            if (t.GuardianEnergyResist != null && t.GuardianEnergyResist.canTakeEffectThisRound(model))
            {
                t.GuardianEnergyResist.passedRound = model.roundTimes;
                ConfImpact pGuardianEnergyResistConfImpact = t.GuardianEnergyResist.getConf();
                int pValue = (int) (pGuardianEnergyResistConfImpact.data1 * t.getMaxPower() / 100f);
                object pResult4Guardian = ImpactSetPower.getInstance()
                    .Execute(t, pValue, model, pGuardianEnergyResistConfImpact);
                if (pResult4Guardian != null && _addBuffAnimParam != null)
                {
                    _addBuffAnimParam.sametimeShow.Add(pResult4Guardian);
                }

                // With data2 == 1 it also casts the skill named in data3 at t's skill level.
                // Target sides are chosen by whether t is a monster, and that skill's effect
                // animation is kept.
                if (pGuardianEnergyResistConfImpact.data2 == 1)
                {
                    ConfSkill pConfSkill4Guard = ConfSkill.Get(pGuardianEnergyResistConfImpact.data3);
                    if (pConfSkill4Guard != null)
                    {
                        int skillLevel = t.getSkillLevel();
                        BattleSkill pBattleSkill =
                            new BattleSkill(model, pConfSkill4Guard, t, skillLevel, false, 0, 0);
                        if (t.isMonster())
                        {
                            pBattleSkill.SetTarget<BattleHero, BattleMonster>(t, model.getAllHeros(),
                                model.getEnemies(), t.isMonster());
                        }
                        else
                        {
                            pBattleSkill.SetTarget<BattleMonster, BattleHero>(t, model.getEnemies(),
                                model.getAllHeros(), t.isMonster());
                        }
                        pBattleSkill.DoEffect(t);
                        if (pBattleSkill.doEffectParam != null && _addBuffAnimParam != null)
                        {
                            _addBuffAnimParam.sametimeShow.Add(pBattleSkill.doEffectParam);
                        }
                    }
                }
            }
        }
        else if (confImpact.buffType == 1 || confImpact.buffType2 == 1)
        {
            // Buffs, judged by the impact's buffType rather than the new buff's, trigger Impact296
            // on the target.
            object pResult4Impact296 = Impact296_SpellBuff.getInstance().TriggerAddBuff(model, t);
            if (pResult4Impact296 != null && _addBuffAnimParam != null)
            {
                _addBuffAnimParam.sametimeShow.Add(pResult4Impact296);
            }
        }

        if (hasDirectInjuryDotBuff)
        {
            // Runs with the new Impact360 buff when the target already held one, as found above.
            object pResult4Imapct360 = Impact360_DirectInjuryDot.getInstance().Execute(t, newBuff);
            if (pResult4Imapct360 != null && _addBuffAnimParam != null)
            {
                _addBuffAnimParam.sametimeShow.Add(pResult4Imapct360);
            }
        }

        return (newBuff, result);
    }

    /// <summary>
    /// Tries to place a reflected or rebounded debuff on the randomly chosen unit t; impacts that
    /// are not debuffs add nothing. Each refusal adds a Resist animation for t (Protect when t has
    /// its own rebound buff) to param.sameTimeShow and stops. Checks run in this order: dead, seize
    /// on boss or stage, debuff immunity, resist group, chance resist, rebound, talent75,
    /// isCanAddBuff.
    /// </summary>
    private void ReflectBuffLogic(AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine,
        int skillId, int buffFunType, BattleLogicModel model, AbstractBattleUnit select = null,
        List<AbstractBattleUnit> oldSelelctOld = null, AddBuffImpactAnimParam param = null)
    {
        if (param != null)
        {
            // Both stay null unless this call attaches the buff.
            param.AddReflectBuffAnimParam = null;
            param.AddReflectResistBuffAnimParam = null;
        }

        BattleBuff newBuff = null;

        if (confImpact.buffType == 2 || confImpact.buffType2 == 2)
        {
            //18——》8 如果塞了debuff 死亡状态直接return
            if (t.Hp <= 0)
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            if (confImpact.type == (int) EnumImpactType.EnumImpactType_Siezed)
            {
                if (t is BattleMonster)
                {
                    BattleMonster pTMonster = (t as BattleMonster);
                    ConfMonster pConfMonster = pTMonster.getConfMonster();
                    if (pConfMonster != null)
                    {
                        if (pConfMonster.boss != 0)
                        {
                            if (param != null)
                            {
                                param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                            }

                            return;
                        }
                    }
                }
                else if (model.getBattleType() == BattleType.QUEST_ACTIVITY_LEVEL ||
                         model.getBattleType() == BattleType.STAGE_LEVEL)
                {
                    if (param != null)
                    {
                        param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                    }

                    return;
                }
            }

            //transform314效果，免疫debuff
            object pDeBuffAgainstAnimParam;
            if (ImpactDeBuffAgainst.getInstance().Execute(t, out pDeBuffAgainstAnimParam))
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                    if (pDeBuffAgainstAnimParam != null)
                    {
                        param.sameTimeShow.Add(pDeBuffAgainstAnimParam);
                    }
                }

                return;
            }

            if (t.IsResistDebuff(confImpact.resistGroup))
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            //glory56  [20190330]针对BUFF有一定概率免疫debuff
            if (Impact452_ResistDebuffWithPossibility.getInstance().Execute(t, model, confImpact))
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            if (t.isHaveReboundBuff())
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Pritect() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            if (t.isTalent75() && t.Hp > 1 && !t.getIsGhostSkillLogic())
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            if (!BattleLogicUtils.isCanAddBuff(t, confImpact))
            {
                if (param != null)
                {
                    param.sameTimeShow.Add(new AnimParam4Resist() {target = BattleUnitPos.Allocate(t)});
                }

                return;
            }

            newBuff = new BattleBuff(confImpact, level, mine, t, skillId, select, oldSelelctOld);
            // Same round refresh as the normal path, but no initial count or round overrides are
            // applied here.
            if (mine != null && !mine.isMonster())
            {
                BattleLogicUtils.refreshBuffRound(newBuff, mine);
            }

            // buffFunType 0 adds a normal buff and 1 a resist buff, with the matching animation
            // stored on param.
            if (buffFunType == 0)
            {
                t.addBuff(newBuff);
                if (param != null)
                {
                    param.AddReflectBuffAnimParam = t.MBattleUnitAddBuffAnimParam;
                }
            }
            else if (buffFunType == 1)
            {
                t.AddResistBuff(newBuff);
                if (param != null)
                {
                    param.AddReflectResistBuffAnimParam = t.MBattleUnitAddResistBuffAnimParam;
                }
            }
        }
    }

    /// <summary>
    /// Lazily created shared instance. Every caller goes through it, so the animation fields above
    /// are shared too.
    /// </summary>
    public static ImpactAddBuff getInstance()
    {
        if (instance == null)
        {
            instance = new ImpactAddBuff();
        }

        return instance;
    }

    private static ImpactAddBuff instance = null;
}
}
