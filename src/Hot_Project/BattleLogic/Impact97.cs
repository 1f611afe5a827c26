/*
 * Steals removable buffs from targets and hands them to the opposite side. Execute runs once per
 * target: LogicFun clears each qualifying buff from the target and pools it by buffGroup in
 * model.buffDic, which persists across calls. Only the call with isLast set runs AddBuffToFriend,
 * which gives the pooled buffs out and then empties the pool. Depending on the confImpact data
 * fields, the steal can also hurt the target, heal the caster's friends or cast follow-up skills
 * through TriggerSkill. The animation from those skills waits in the skillEffect field until
 * Execute or LastExecute packs it into an Impact97AnimParam.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact97 : ImpactFuncInterface
    {
        /// <summary>
        /// Holds the result of the last TriggerSkill call. Execute and LastExecute move it into
        /// their anim param and then reset it, so it does not carry over to the next call on this
        /// shared instance.
        /// </summary>
        BattleSkillDoEffectAnimParam skillEffect;
        #region 标准impact实现代码
        private static Impact97 instance;

        /// <summary>
        /// Returns an AnimParam4SameTimeShow holding the dragon-slayer clear animations and sets
        /// stealBuffCount to the number of buffs taken. A dead target or a null buff list returns
        /// null with a count of 0.
        /// </summary>
        private object LogicFun(AbstractBattleUnit t, BattleLogicModel model, out int stealBuffCount)
        {
            stealBuffCount = 0;
            if (t.Hp <= 0)
            {
                return null;
            }
            List<BattleBuff> battbuffList = t.getBuffs();
            if (battbuffList == null)
            {
                return null;
            }
            List<BattleBuff> clearbuffinfo = new List<BattleBuff>();
            AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0; i < battbuffList.Count; i++)
            {
                BattleBuff bb = battbuffList[i];
                // Only buffs with buffType 1 that are not protected from clearing are taken. Each
                // one is appended to the list for its buffGroup in model.buffDic, and the list is
                // created on first use, so buffs taken from several targets of one skill
                // accumulate there.
                if (bb.getConf().buffType == 1 && !bb.IsProtectFromClear)
                {
                    if (model.buffDic.TryGetValue(bb.getConf().buffGroup, out var tempbuf))
                    {
                        tempbuf.Add(bb);
                    }
                    else
                    {
                        tempbuf = new List<BattleBuff>
                        {
                            bb
                        };
                        model.buffDic[bb.getConf().buffGroup] = tempbuf;
                    }
                    clearbuffinfo.Add(bb);
                }
            }
            stealBuffCount = clearbuffinfo.Count;
            // Clearing runs as a second pass over the collected list, after pooling is finished,
            // rather than inside the loop over battbuffList.
            for (int i = 0; i < clearbuffinfo.Count; i++)
            {
                BattleBuff bb = clearbuffinfo[i];
                t.clearBuffAction(bb);
                // A type-328 buff also goes through Impact328's clear handler, and any non-null
                // animation it returns joins the same-time group.
                if (bb.conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    object result = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteClearEnhanceDragonSlayerBuff(t, model, bb);
                    if (result != null)
                    {
                        animParam4SameTimeShow.Add(result);
                    }
                }
            }
            return animParam4SameTimeShow;
        }

        /// <summary>
        /// Gives each group in model.buffDic out over friendList, at most one buff per unit per
        /// group, and returns the animation parameters in the order the units were handled.
        /// addbuffCount counts each buff actually placed, across all groups.
        /// </summary>
        private object AddBuffToFriend(List<AbstractBattleUnit> friendList, BattleLogicModel model, out int addbuffCount)
        {
            List<AnimParamBase> addbuffInfoAnim = new List<AnimParamBase>();
            addbuffCount = 0;
            foreach (List<BattleBuff> bbList in model.buffDic.Values)
            {
                // When a group has at least as many buffs as there are units, unit i gets the
                // group's i-th buff, so 5 buffs and 3 units hands out buffs 0, 1 and 2. Buffs past
                // friendList.Count are not handed out.
                if (bbList.Count >= friendList.Count)
                {
                    int start = 0;
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        var bu = friendList[i];
                        // A unit that cannot take skill buffs gets nothing, and if the buff's
                        // buffType or buffType2 is 1, Impact139_BanBuffDamage runs on that unit
                        // instead. The index still advances, so that buff does not move on to the
                        // next unit.
                        if (bu.isCanSkillBuff())
                        {
                            // Type-328 buffs are added through Impact328's handler instead of
                            // addBuff. Its result is wrapped in a same-time group, and that group
                            // is added to the list even when it is empty.
                            if (bbList[start].conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)//对杀龙技能的临时处理
                            {
                                bu.addBuff(bbList[start]);
                                addbuffInfoAnim.Add(bu.MBattleUnitAddBuffAnimParam);
                            }
                            else 
                            {
                                object enhanceBuffParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteAddEnhanceDragonSlayerBuff(bu, bbList[start].startHuman, model, bbList[start]);
                                AnimParam4SameTimeShow sameTime = new AnimParam4SameTimeShow();
                                if (enhanceBuffParam != null)
                                {
                                    sameTime.Add(enhanceBuffParam);
                                }
                                addbuffInfoAnim.Add(sameTime);
                            }
                            addbuffCount++;
                        }
                        else if (bbList[start].conf.buffType == 1 || bbList[start].conf.buffType2 == 1)
                        {
                            var result = Impact139_BanBuffDamage.getInstance().Execute(model, bu) as AnimParamBase;
                            if (result != null)
                            {
                                addbuffInfoAnim.Add(result);
                            }
                        }
                        start++;
                    }
                }
                else
                {
                    // With fewer buffs than units, the list is padded with nulls to one entry per
                    // unit and passed through randomize with model.rand, so which units receive
                    // buffs depends on that random source. For example, 2 buffs and 4 units add 2
                    // nulls, and the units that meet a null slot are skipped.
                    int systemFillEmptyCount = friendList.Count - bbList.Count;
                    for (int i = 0; i < systemFillEmptyCount; i++)
                    {
                        bbList.Add(null);
                    }
                    List<BattleBuff> newbbList = CalculateManager.inst().randomize(model, model.rand, bbList);
                    int start = 0;
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        var bb = friendList[i];
                        if (newbbList[start] != null)
                        {
                            if (bb.isCanSkillBuff())
                            {
                                if (newbbList[start].conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                                {
                                    bb.addBuff(newbbList[start]);
                                    addbuffInfoAnim.Add(bb.MBattleUnitAddBuffAnimParam);
                                }
                                else
                                {
                                    object enhanceBuffParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteAddEnhanceDragonSlayerBuff(bb, newbbList[start].startHuman, model, newbbList[start]);
                                    AnimParam4SameTimeShow sameTime = new AnimParam4SameTimeShow();
                                    if (enhanceBuffParam != null)
                                    {
                                        sameTime.Add(enhanceBuffParam);
                                    }
                                    addbuffInfoAnim.Add(sameTime);
                                }
                                addbuffCount++;
                            }
                            else if (newbbList[start].conf.buffType == 1 || newbbList[start].conf.buffType2 == 1)
                            {
                                var result = Impact139_BanBuffDamage.getInstance().Execute(model, bb) as AnimParamBase;
                                if (result != null)
                                {
                                    addbuffInfoAnim.Add(result);
                                }
                            }
                        }
                        start++;
                    }
                }
            }
            // Emptying the pool lets the next cast start fresh, so callers must count the pooled
            // buffs before calling this method.
            model.buffDic.Clear();
            return addbuffInfoAnim;
        }

        /// <summary>
        /// Handles one target of the impact. The element and protect flags, or a target that cannot
        /// be stolen from, mark the result immune; otherwise buffs are stolen. Only the call with
        /// isLast set gives out the pooled buffs and runs the follow-up effects, so earlier targets
        /// only feed model.buffDic.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, int elementReflectBuff, int elementPCount,
            bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, bool isLast, BattleLogicModel model)
        {
            var impactEffectParam = new Impact97AnimParam() { ConfImpact = confImpact };

            if (elementPCount > -1 | isProtect || elementReflectBuff > -1)
            {
                impactEffectParam.IsImmune = true;
            }
            else if (!t.isCanBeStolenBuff())//敌方的buff是否被驱散
            {
                // A target that resists stealing is shown as immune, and each Impact513 buff on it
                // sets the target's power to a share of its max power.
                impactEffectParam.IsImmune = true;
                var buffList = t.getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff);
                for (int i = 0; i < buffList.Count; i++)
                {
                    var bb = buffList[i];
                    if (bb != null)
                    {
                        var confBuffUse = bb.getConf();
                        if (confBuffUse != null)
                        {
                            // rate is indexed by buff level starting at 1, so level 1 reads
                            // rate[0]. For example, max power 200 and rate 30 give (int)(200 * 30
                            // / 100f) = 60.
                            var value = confBuffUse.rate[bb.getLevel() - 1];
                            var number = (int)(t.getMaxPower() * value / 100f);
                            var animParamSetPower = ImpactSetPower.getInstance().Execute(t, number, model, confBuffUse);
                            if (animParamSetPower != null)
                            {
                                impactEffectParam.sameTimeShow.Add(animParamSetPower);
                            }
                        }
                    }
                }
            }
            else
            {
                var animParam = LogicFun(t, model, out var stealBuffCount);
                if (stealBuffCount > 0)
                {
                    if (animParam != null)
                    {
                        impactEffectParam.sameTimeShow.Add(animParam);
                    }
                    // data4 of 3 hurts the target once per stolen buff, capped at data6 buffs:
                    // data5 50, data6 3 and 5 stolen buffs give 50 * 3 = 150.
                    if (confImpact.data4 == 3)
                    {
                        int backHp = confImpact.data5 * Math.Min(confImpact.data6, stealBuffCount);
                        object result = ImpactRealHurt.getInstance().Execute(t, confImpact, backHp, true, HurtSource.HurtSkill);
                        if (result != null)
                        {
                            impactEffectParam.sameTimeShow.Add(result);
                        }
                    }
                }
            }

            List<AbstractBattleUnit> endList = null;
            object animParam97 = null;
            if (isLast)
            {
                // Buffs go to the living units on the side opposite to t: heroes when t is a
                // monster, enemies otherwise.
                if (t.isMonster())
                {
                    endList = model.getAliveHerosHuman();
                }
                else
                {
                    endList = model.getAliveEnemiesHuman();
                }

                // The pooled count has to be taken before AddBuffToFriend runs, because that call
                // pads the lists with nulls and then clears the pool.
                int currentBuffInBufDicCount = 0;
                foreach (var item in model.buffDic)
                {
                    currentBuffInBufDicCount += item.Value.Count;
                }

                animParam97 = AddBuffToFriend(endList, model, out var addbuffCount);
                if (addbuffCount > 0)
                {
                    // data4 of 1 heals each friend of mine by min(addbuffCount, data6) * data5, so
                    // 4 buffs given with data6 3 and data5 100 heal 300 each. data4 of 2 with a
                    // positive data5 casts skill data5 at level min(addbuffCount, data6).
                    if (confImpact.data4 == 1)
                    {
                        //保险措施，buff增幅恢复血量技能需要以数据表中小于addbuffCount的最大等级实施
                        var checkBuffCount = addbuffCount;
                        if (addbuffCount > confImpact.data6)
                        {
                            checkBuffCount = confImpact.data6;
                        }
                        var hptoUse = checkBuffCount * confImpact.data5;
                        List<AbstractBattleUnit> friendList = mine.getFriends();
                        for (int i = 0; i < friendList.Count; i++)
                        {
                            object result = ImpactRecover.getInstance().Execute(friendList[i], hptoUse, confImpact,
                                true, false);
                            if (result != null)
                            {
                                impactEffectParam.sameTimeShow.Add(result);
                            }
                        }
                    }
                    else if (confImpact.data4 == 2 && confImpact.data5 > 0)
                    {
                        //保险措施，buff增幅释放技能需要以数据表中小于addbuffCount的最大等级实施
                        var checkBuffCount = addbuffCount;
                        if (addbuffCount > confImpact.data6)
                        {
                            checkBuffCount = confImpact.data6;
                        }
                        TriggerSkill(model, mine, confImpact.data5, checkBuffCount);
                    }
                    BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, addbuffCount);
                }

                // A positive data2 casts skill data2 at a level equal to the pooled count plus
                // one, capped at data3, so 2 pooled buffs with data3 5 give level 3. If data4 of 2
                // already cast a skill, this call replaces skillEffect, and only this skill's
                // animation is kept.
                if (confImpact.data2 > 0)
                {
                    currentBuffInBufDicCount++;
                    if (currentBuffInBufDicCount > confImpact.data3)
                    {
                        currentBuffInBufDicCount = confImpact.data3;
                    }

                    TriggerSkill(model, mine, confImpact.data2, currentBuffInBufDicCount);
                }
            }

            List<AnimParamBase> addbuffInfoList = null;
            // This stays null when isLast is false, since animParam97 is only set in the isLast
            // branch.
            addbuffInfoList = animParam97 as List<AnimParamBase>;

            // An immune result only needs the target's position; otherwise param4Buffs is filled
            // from t through Allocate.
            if (impactEffectParam.IsImmune)
            {
                impactEffectParam.param4Buffs.target = BattleUnitPos.Allocate(t);
            }
            else
            {
                impactEffectParam.param4Buffs.Allocate(t, false, false);
            }

            impactEffectParam.addBuffList = addbuffInfoList;
            impactEffectParam.skillEffect = skillEffect;
            skillEffect = null;

            return impactEffectParam;
        }

        /// <summary>
        /// Does the same as the isLast part of Execute, but never steals from t or handles targets
        /// that cannot be stolen from. It only gives out what earlier Execute calls pooled, and the
        /// element and protect flags still decide whether the result shows as immune.
        /// </summary>
        public object LastExecute(AbstractBattleUnit mine, int elementReflectBuff, int elementPCount,
            bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, bool isLast, BattleLogicModel model)
        {
            var impactEffectParam = new Impact97AnimParam() { ConfImpact = confImpact };

            if (elementPCount > -1 | isProtect || elementReflectBuff > -1)
            {
                impactEffectParam.IsImmune = true;
            }

            List<AbstractBattleUnit> endList = null;
            object animParam97 = null;
            if (isLast)
            {
                if (t.isMonster())
                {
                    endList = model.getAliveHerosHuman();
                }
                else
                {
                    endList = model.getAliveEnemiesHuman();
                }

                int currentBuffInBufDicCount = 0;
                foreach (var item in model.buffDic)
                {
                    currentBuffInBufDicCount += item.Value.Count;
                }

                animParam97 = AddBuffToFriend(endList, model, out var addbuffCount);
                if (addbuffCount > 0)
                {
                    if (confImpact.data4 == 1)
                    {
                        //保险措施，buff增幅恢复血量技能需要以数据表中小于addbuffCount的最大等级实施
                        var checkBuffCount = addbuffCount;
                        if (addbuffCount > confImpact.data6)
                        {
                            checkBuffCount = confImpact.data6;
                        }
                        var hptoUse = checkBuffCount * confImpact.data5;
                        List<AbstractBattleUnit> friendList = mine.getFriends();
                        for (int i = 0; i < friendList.Count; i++)
                        {
                            object result = ImpactRecover.getInstance().Execute(friendList[i], hptoUse, confImpact,
                                true, false);
                            if (result != null)
                            {
                                impactEffectParam.sameTimeShow.Add(result);
                            }
                        }
                    }
                    else if (confImpact.data4 == 2 && confImpact.data5 > 0)
                    {
                        //保险措施，buff增幅释放技能需要以数据表中小于addbuffCount的最大等级实施
                        var checkBuffCount = addbuffCount;
                        if (addbuffCount > confImpact.data6)
                        {
                            checkBuffCount = confImpact.data6;
                        }
                        TriggerSkill(model, mine, confImpact.data5, checkBuffCount);
                    }
                    BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, addbuffCount);
                }

                if (confImpact.data2 > 0)
                {
                    currentBuffInBufDicCount++;
                    if (currentBuffInBufDicCount > confImpact.data3)
                    {
                        currentBuffInBufDicCount = confImpact.data3;
                    }

                    TriggerSkill(model, mine, confImpact.data2, currentBuffInBufDicCount);
                }
            }

            List<AnimParamBase> addbuffInfoList = null;
            addbuffInfoList = animParam97 as List<AnimParamBase>;

            if (impactEffectParam.IsImmune)
            {
                impactEffectParam.param4Buffs.target = BattleUnitPos.Allocate(t);
            }
            else
            {
                impactEffectParam.param4Buffs.Allocate(t, false, false);
            }

            impactEffectParam.addBuffList = addbuffInfoList;
            impactEffectParam.skillEffect = skillEffect;
            skillEffect = null;
            return impactEffectParam;

        }

        /// <summary>
        /// Builds and fires skill skillSn from mine at the given level and stores its animation
        /// parameter in skillEffect. A missing skill is logged and leaves skillEffect null. The
        /// first target list is the side opposing mine and the second is mine's own side.
        /// </summary>
        private void TriggerSkill(BattleLogicModel model, AbstractBattleUnit mine, int skillSn, int level)
        {
            skillEffect = null;
            ConfSkill confSkill = ConfSkill.Get(skillSn);
            if (confSkill == null)
            {
                HotLog.Error("skill表中没有sn:{0},偷完buff进行技能释放时,97impact的data2", skillSn);
                return;
            }
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine,
                level, false, 0, 0);
            if (mine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            battleSkill.DoEffect(null);
            skillEffect = battleSkill.doEffectParam;
        }

        /// <summary>
        /// Created on first call and then reused, so every caller shares the skillEffect field on
        /// this instance.
        /// </summary>
        public static Impact97 getInstance()
        {
            if (instance == null) instance = new Impact97();
            return instance;
        }
        #endregion
    }
}
