/*
 * Runs four battle impacts and replays their results. Impact 298 strips buffs from each target,
 * hands them to the caster and then heals or deals damage per moved buff. Impact 300 adds extra
 * effects to a minion's attack, based on its owner's buffs. Impact 304 alternates between two
 * skills, and impact 305 resets buff durations and then runs team follow-ups. Each logic class is
 * one lazily created instance whose Execute changes units and the model, then returns an
 * AnimParamBase subclass whose ExecuteAnim coroutine later plays that record on the battle scene.
 * Impact 298 pools buffs in model.buffDic298 over its per-target calls and drains the pool only on
 * the call with isLast set, and impact 305 runs its team follow-ups only when isLastTarget is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Called once per target of a cast. Each call moves that target's eligible buffs into
    /// model.buffDic298. The call flagged isLast gives the pooled buffs to mine, then heals or
    /// deals damage once per moved buff, up to a configured cap.
    /// </summary>
    public class Impact298_TransferAllBuffAndDoEffect : ImpactFuncInterface
    {
        /// <summary>
        /// Created on first getInstance call. The class keeps no other fields, so one instance
        /// serves every call.
        /// </summary>
        private static Impact298_TransferAllBuffAndDoEffect instance;

        public object Execute(AbstractBattleUnit mine, int elementReflectBuff,
            int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, bool isLast,
            BattleLogicModel model)
        {
            Impact298AnimParam param = new Impact298AnimParam()
            {
                ConfImpact = confImpact,
            };
            // A -1 in either element argument means the element is absent. If any of the three
            // checks blocks the transfer, the target keeps its buffs, but the isLast step below
            // still runs on whatever earlier targets pooled.
            if ((elementPCount > -1) || isProtect || elementReflectBuff > -1)
            {
                param.IsImmune = true;
            }
            else
            {
                bool isConvertImpact513;
                // LogicFun clears the target's eligible buffs and pools them. Through the out flag
                // it reports whether a positive buff was held back because the target cannot have
                // buffs stolen.
                object obj = LogicFun(t, model, out isConvertImpact513);
                if (obj != null)
                {
                    param.SameTimeShow.Add(obj);
                }

                // A held-back buff shows a resist animation. Then each Impact513 buff on the
                // target grants it power as a percentage of its max power, scaled by that buff's
                // level.
                if (isConvertImpact513)
                {
                    AnimParam4Resist else513BuffAnim = new AnimParam4Resist() { target = BattleUnitPos.Allocate(t), };
                    param.SameTimeShow.Add(else513BuffAnim);
                    List<BattleBuff> impact513BuffList = t.getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff);
                    for (int j = 0; j < impact513BuffList.Count; j++)
                    {
                        BattleBuff b = impact513BuffList[j];

                        if (b != null)
                        {
                            ConfImpact conf = b.getConf();
                            if (conf != null)
                            {
                                // rate is indexed by level minus one, so a level 1 buff reads
                                // rate[0]. The level must lie between 1 and rate's length.
                                int rate = conf.rate[b.getLevel() - 1];
                                // Float division, then truncation toward zero: max power 150 at
                                // rate 33 gives 49.5, which becomes 49.
                                int extraPower = (int) ((t.getMaxPower() * rate) / 100f);
                                object o1 = ImpactSetPower.getInstance().Execute(t, extraPower, model, conf);
                                if (o1 != null)
                                {
                                    param.SameTimeShow.Add(o1);
                                }
                            }
                        }
                    }
                }
            }

            object mineBuffResult = null;
            Impact298AnimParam triggerParam = null;
            // Only the last target's call drains the pool, so buffDic298 holds buffs from every
            // earlier target of this cast plus this one.
            if (isLast)
            {
                // The count must be taken here, before AddBuffMine runs, because AddBuffMine
                // clears buffDic298.
                int allBuffCount = 0;
                foreach (KeyValuePair<int, List<BattleBuff>> pair in model.buffDic298)
                {
                    allBuffCount += pair.Value.Count;
                }

                mineBuffResult = AddBuffMine(mine, model);
                int effectCount = 0;
                // effectCount is the smaller of the pooled buff count and data2. With data2 = 3
                // and 5 pooled buffs it is 3; with 2 pooled buffs it is 2.
                if (allBuffCount >= confImpact.data2)
                {
                    effectCount = confImpact.data2;
                }
                else
                {
                    effectCount = allBuffCount;
                }

                // TriggerSkill fills in param and returns that same object. triggerParam is
                // therefore null only when isLast is false.
                triggerParam = TriggerSkill(model, mine, confImpact, effectCount, param);
            }

            if (triggerParam != null)
            {
                param = triggerParam;
            }

            List<AnimParamBase> animParamBases = null;
            // AddBuffMine returns a List<AnimParamBase>, so addBuffList is set on the last call
            // and stays null on earlier calls.
            animParamBases = mineBuffResult as List<AnimParamBase>;
            // An immune target only records its position. Otherwise the target's buff state is
            // snapshotted after LogicFun removed the buffs, so the animation shows them gone.
            if (param.IsImmune)
            {
                param.param4Buffs.target = BattleUnitPos.Allocate(t);
            }
            else
            {
                param.param4Buffs.Allocate(t, false, false);
            }

            param.addBuffList = animParamBases;
            return param;
        }

        /// <summary>
        /// Returns null if the target is dead or has no buff list. Otherwise it returns an
        /// AnimParam4SameTimeShow, which may be empty. A buff qualifies only if both buffType and
        /// buffType2 are nonzero and it is not protected from clearing.
        /// </summary>
        private object LogicFun(AbstractBattleUnit t, BattleLogicModel model, out bool isImpact513Trigger)
        {
            isImpact513Trigger = false;
            if (t.Hp <= 0)
            {
                return null;
            }

            List<BattleBuff> allBuffList = t.getBuffs();
            if (allBuffList == null)
            {
                return null;
            }


            // Qualifying buffs are collected here and cleared in a second loop, after allBuffList
            // has been scanned in full.
            List<BattleBuff> buffList = new List<BattleBuff>();
            AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0; i < allBuffList.Count; i++)
            {
                BattleBuff buff = allBuffList[i];
                if ((buff.getConf().buffType != 0) && (buff.getConf().buffType2 != 0) && !buff.IsProtectFromClear)
                {
                    // A positive buff (type 1 in either field) on a target that cannot be stolen
                    // from stays on the target. It raises the flag instead of being pooled.
                    if ((buff.getConf().buffType == 1) || (buff.getConf().buffType2 == 1))
                    {
                        if (!t.isCanBeStolenBuff())
                        {
                            isImpact513Trigger = true;
                            continue;
                        }
                    }

                    // The pool is keyed by buffGroup. Positive buffs go to the front of their
                    // group list and others go to the back, because AddBuffMine applies only the
                    // first entry of each group. Example: a debuff D, then a buff B in the same
                    // group gives [B, D], and B is the one moved.
                    if (model.buffDic298.TryGetValue(buff.getConf().buffGroup, out var groupBuffs))
                    {
                        if ((buff.getConf().buffType == 1) || (buff.getConf().buffType2 == 1))
                        {
                            groupBuffs.Insert(0, buff);
                        }
                        else
                        {
                            groupBuffs.Add(buff);
                        }
                    }
                    else
                    {
                        // The first buff of a group creates its list. Lists in the pool therefore
                        // always hold at least one buff at this point.
                        List<BattleBuff> newGroupBuffs = new List<BattleBuff>();
                        newGroupBuffs.Add(buff);
                        groupBuffs = newGroupBuffs;
                        model.buffDic298[buff.getConf().buffGroup] = groupBuffs;
                    }

                    buffList.Add(buff);
                }
            }

            for (var index = 0; index < buffList.Count; index++)
            {
                var buff = buffList[index];
                // Each collected buff is cleared from t. Impact328 buffs also run their own clear
                // step, and its animation is shown alongside.
                t.clearBuffAction(buff);
                if (buff.conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    var impact328Animparamn = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance()
                        .ExecuteClearEnhanceDragonSlayerBuff(t, model, buff);
                    if (impact328Animparamn != null)
                    {
                        animParam4SameTimeShow.Add(impact328Animparamn);
                    }
                }
            }

            return animParam4SameTimeShow;
        }

        /// <summary>
        /// Applies at most one buff per group to Mine: the first entry, so a positive buff if the
        /// group has one. The other entries of each group are dropped when the pool is cleared.
        /// Returns the animations of the adds, resists and substitute effects.
        /// </summary>
        private object AddBuffMine(AbstractBattleUnit Mine, BattleLogicModel model)
        {
            List<AnimParamBase> animParams = new List<AnimParamBase>();
            foreach (List<BattleBuff> buffs in model.buffDic298.Values)
            {
                if (buffs.Count <= 0) continue;

                BattleBuff buff = buffs[0];
                // A positive buff is added only if Mine can take skill buffs. Impact328 buffs go
                // through their own add path with the original source unit. If Mine cannot take
                // skill buffs, the Impact139 effect runs instead of adding anything.
                if ((buff.conf.buffType == 1) || (buff.conf.buffType2 == 1))
                {
                    if (Mine.isCanSkillBuff())
                    {
                        if (buff.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                        {
                            Mine.addBuff(buff);
                            // MBattleUnitAddBuffAnimParam is read right after addBuff to capture
                            // the animation of this add.
                            animParams.Add(Mine.MBattleUnitAddBuffAnimParam);
                        }
                        else
                        {
                            var obj = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance()
                                .ExecuteAddEnhanceDragonSlayerBuff(Mine, buff.startHuman, model, buff);
                            var animParam4SameTimeShow = new AnimParam4SameTimeShow();
                            if (obj != null)
                            {
                                animParam4SameTimeShow.Add(obj);
                            }

                            animParams.Add(animParam4SameTimeShow);
                        }
                    }
                    else
                    {
                        AnimParamBase l3Impact81Param = Impact139_BanBuffDamage.getInstance().Execute(model, Mine) as AnimParamBase;
                        if (l3Impact81Param != null)
                        {
                            animParams.Add(l3Impact81Param);
                        }
                    }
                }
                else
                {
                    object resistEffect;
                    // A negative buff may be resisted. In that case a resist animation and the
                    // resist effect's own animation are recorded, and the buff is not added.
                    if (ImpactDeBuffAgainst.getInstance().Execute(Mine, out resistEffect))
                    {
                        AnimParamBase animParam4Resist = new AnimParam4Resist() { target = BattleUnitPos.Allocate(Mine) };
                        if (animParam4Resist != null)
                        {
                            animParams.Add(animParam4Resist);
                        }

                        AnimParamBase animParamBase = resistEffect as AnimParamBase;
                        if (animParamBase != null)
                        {
                            animParams.Add(animParamBase);
                        }
                    }
                    else
                    {
                        Mine.addBuff(buff);
                        animParams.Add(Mine.MBattleUnitAddBuffAnimParam);
                    }
                }
            }

            // Clearing here lets the next cast start with an empty pool. It must stay after the
            // loop, because changing a Dictionary during foreach over its Values throws.
            model.buffDic298.Clear();
            return animParams;
        }


        /// <summary>
        /// First, an Impact299 passive on mine heals effectCount times its data1. Then data1 of
        /// this impact picks a mode: 1 deals effectCount random hits to alive opponents, and 2
        /// heals mine by the sum of the same damage sequence. The sequence starts at data3 and
        /// drops by data4 each step.
        /// </summary>
        private Impact298AnimParam TriggerSkill(BattleLogicModel model, AbstractBattleUnit mine,
            ConfImpact confImpact,
            int effectCount, Impact298AnimParam param)
        {
            BattleBuff buff299 = mine.GetResistBuff(299);
            if (buff299 != null)
            {
                ConfImpact confImpact1 = buff299.getConf();
                // Example: effectCount 3 and data1 40 heal 120. An effectCount of 0 gives 0, so
                // nothing is healed.
                int impact299RecoverPValue = effectCount * confImpact1.data1;
                if (mine.Hp > 0 && impact299RecoverPValue > 0)
                {
                    mine.Recover(impact299RecoverPValue, RecoverType.RecoverSkill);
                    param.recoverData299 = new RecoverDataAnimParam()
                    {
                        recover = impact299RecoverPValue,
                        confImpact = confImpact1,
                        BattleUnitRecoverAnimParam = mine.MBattleUnitRecoverAnimParam,
                        target = BattleUnitSnapshot.Allocate(mine),
                    };
                }
            }

            if (confImpact.data1 == 1)
            {
                bool isMonster = mine.isMonster();
                List<AbstractBattleUnit> impact298EnemyTargets = null;
                AbstractBattleUnit t;
                int damage = confImpact.data3;
                // The opponent list is fetched again for every hit, so each hit picks from the
                // current alive set. Monsters hit heroes and heroes hit enemies.
                for (int i = 0; i < effectCount; i++)
                {
                    if (isMonster)
                    {
                        impact298EnemyTargets = model.getAliveHerosHuman();
                    }
                    else
                    {
                        impact298EnemyTargets = model.getAliveEnemiesHuman();
                    }

                    // A hit lands only while damage is positive; later iterations do nothing. With
                    // data3 = 100, data4 = 40 and 4 hits, the damage is 100, 60, 20, then -20 is
                    // skipped.
                    if (damage > 0 && impact298EnemyTargets != null && impact298EnemyTargets.Count > 0)
                    {
                        int tLength = impact298EnemyTargets.Count;
                        // The random result is used directly as an index into the current target
                        // list.
                        int randomIndex = model.rand.nextInt(model,
                            tLength, BattleRandomType.SELECT_TARGET, -1, tLength, false);
                        t = impact298EnemyTargets[randomIndex];
                        HurtParam hurtParam = new HurtParam()
                        {
                            damage = damage,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = true
                        };
                        // Hurt writes the applied damage back into hurtParam. realDamage and
                        // playAnimDamage are read after the call.
                        t.Hurt(hurtParam);
                        int realDamage = hurtParam.realDamage;
                        int playAnimDamage = hurtParam.playAnimDamage;
                        // The reduction happens after each successful hit, so the first target
                        // always takes the full data3.
                        damage -= confImpact.data4;
                        if (param.hurtAnimList == null)
                        {
                            param.hurtAnimList = new List<HurtDataAnimParam>();
                        }
                        HurtDataAnimParam hurtAnim = new HurtDataAnimParam()
                        {
                            damage = playAnimDamage,
                            playDamage = realDamage,
                            confImpact = confImpact,
                            BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam,
                            hurtTarget = BattleUnitSnapshot.Allocate(t),
                        };
                        param.hurtAnimList.Add(hurtAnim);
                    }
                }
            }
            else if (confImpact.data1 == 2)
            {
                // Sums the same decreasing sequence without the positive-only check. Example:
                // data3 = 50, data4 = 40 and 3 steps give 50 + 10 - 30 = 30.
                int impact298RecoverPValue = 0;
                int damage = confImpact.data3;
                for (int i = 0; i < effectCount; i++)
                {
                    impact298RecoverPValue += damage;
                    damage -= confImpact.data4;
                }

                // A dead mine or a sum of 0 or less heals nothing and leaves recoverDataAnimParam
                // null.
                if (mine.Hp > 0 && impact298RecoverPValue > 0)
                {
                    mine.Recover(impact298RecoverPValue, RecoverType.RecoverSkill);
                    param.recoverDataAnimParam = new RecoverDataAnimParam()
                    {
                        recover = impact298RecoverPValue,
                        confImpact = confImpact,
                        BattleUnitRecoverAnimParam = mine.MBattleUnitRecoverAnimParam,
                        target = BattleUnitSnapshot.Allocate(mine),
                    };
                }
            }

            return param;
        }


        /// <summary>
        /// Creates the shared instance on first use and returns it on every later call.
        /// </summary>
        public static Impact298_TransferAllBuffAndDoEffect getInstance()
        {
            if (instance == null)
            {
                instance = new Impact298_TransferAllBuffAndDoEffect();
            }

            return instance;
        }
    }

    /// <summary>
    /// Holds what one Impact298 call did, and plays it back: the effect on the target, the target's
    /// buff refresh, then the caster's buff adds, hits and heals.
    /// </summary>
    public class Impact298AnimParam : AnimParamBase
    {
        /// <summary>
        /// Set when the target blocked the transfer. The animation then shows the protect text and
        /// skips the target's buff refresh.
        /// </summary>
        public bool IsImmune;
        public ConfImpact ConfImpact;
        /// <summary>
        /// Holds the target's position, which is used to find its BattleHuman. For a non-immune
        /// target it also holds the buff snapshot.
        /// </summary>
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        /// <summary>
        /// Animations of buffs added to the caster. Filled only on the last target's call.
        /// </summary>
        public List<AnimParamBase> addBuffList;
        public List<HurtDataAnimParam> hurtAnimList;
        public RecoverDataAnimParam recoverDataAnimParam;
        /// <summary>
        /// Heal from the caster's Impact299 passive. It is separate from recoverDataAnimParam,
        /// which is the mode 2 heal.
        /// </summary>
        public RecoverDataAnimParam recoverData299;
        /// <summary>
        /// Animations from buff clearing and Impact513 power grants. They start alongside the rest,
        /// after the main sequence.
        /// </summary>
        public AnimParam4SameTimeShow SameTimeShow = new AnimParam4SameTimeShow();

        /// <summary>
        /// If the target's BattleHuman is missing, nothing plays, not even SameTimeShow. Otherwise
        /// it waits delayEffect2, shows the hit effect and white flash, and for a non-immune target
        /// waits on the buff refresh. Then it passes cun to EventHelper.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }

            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"),
                    DamageUI.missSkin);
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    // delayEffect2 is in milliseconds: 500 waits 0.5 seconds.
                    yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                    // hitEffect must have at least one entry.
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                        this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                    EventHelper.Instance.Do(cun);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                        this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                    EventHelper.Instance.Do(cun);
                }
            }
            else
            {
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                        this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                    // The buff refresh finishes before cun is passed on, so the caster's
                    // animations follow the target's.
                    yield return param4Buffs.ExecuteAnim();
                    EventHelper.Instance.Do(cun);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                        this.ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                    yield return param4Buffs.ExecuteAnim();
                    EventHelper.Instance.Do(cun);
                }
            }

            if (SameTimeShow != null)
            {
                // Started as a separate coroutine and not awaited, so this coroutine can end while
                // those effects still play.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }

        /// <summary>
        /// Starts each caster add-buff animation, then each hit with damage text and HP refresh,
        /// then the mode 2 heal and the Impact299 heal.
        /// </summary>
        private void cun()
        {
            if (addBuffList != null)
            {
                for (int j = 0; j < addBuffList.Count; j++)
                {
                    AnimParamBase param = addBuffList[j];
                    if (param != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(param.ExecuteAnim());
                    }
                }
            }

            if (hurtAnimList != null && hurtAnimList.Count > 0)
            {
                for (int i = 0; i < hurtAnimList.Count; i++)
                {
                    HurtDataAnimParam param = hurtAnimList[i];
                    // A hit's hurt animation starts even if its BattleHuman is missing; only the
                    // text and HP refresh need it.
                    BattleHuman t = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.hurtTarget);
                    if (param.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            BattleHuman.BattleUnitHurtAnim(param.BattleUnitHurtAnimParam, ConfImpact));
                    }

                    if (t != null)
                    {
                        // Syncs the view with the snapshot taken right after the hit, before
                        // showing the numbers.
                        t.SyncWithLogic(param.hurtTarget);
                        t.GetUI().showDamageUI(param.damage, param.playDamage, null, ConfImpact.buffIcon);
                        t.GetUI().RefreshHp(0, false);
                        t.HurtMovie(null);
                    }
                }
            }

            if (recoverDataAnimParam != null)
            {
                BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverDataAnimParam.target);
                human?.SyncWithLogic(recoverDataAnimParam.target);
                if (recoverDataAnimParam.BattleUnitRecoverAnimParam != null)
                {
                    // A missing human makes the comparison false, so no heal text is shown. The
                    // recover animation below still starts.
                    if (human?.getHp() > 0)
                    {
                        int realRecover = recoverDataAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                        human?.GetUI().skillRecover(realRecover, recoverDataAnimParam.confImpact.delayTime, null,
                            recoverDataAnimParam.confImpact.buffIcon, 0, "huixue_fnt");
                    }

                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        recoverDataAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                }
            }

            if (recoverData299 != null)
            {
                BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverData299.target);
                human?.SyncWithLogic(recoverData299.target);
                if (recoverData299.BattleUnitRecoverAnimParam != null)
                {
                    if (human?.getHp() > 0)
                    {
                        int realRecover = recoverData299.BattleUnitRecoverAnimParam.RealRecover;
                        human?.GetUI().skillRecover(realRecover, recoverData299.confImpact.delayTime, null, "",
                            0, "huixue_fnt");
                    }

                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        recoverData299.BattleUnitRecoverAnimParam.ExecuteAnim());
                }
            }
        }
    }

    /// <summary>
    /// Works only for a minion that has a godfather. Each Impact300 buff on the godfather picks an
    /// effect by data1. ReduceMana always fires the skill. DemonSkill fires it if the minion's conf
    /// id equals data3 and a data4 roll succeeds. RealHurt deals data3 to t, and ReduceBaseDef
    /// lowers t's defense. A fired skill is the one named by data2.
    /// </summary>
    public class Impact300_MinionAtkAdditionalEffect : ImpactFuncInterface
    {
        private static Impact300_MinionAtkAdditionalEffect instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model)
        {
            if (mine == null || t == null)
            {
                return null;
            }

            if (!mine.isMinion() || mine.getGodFather() == null)
            {
                return null;
            }


            Impact300AnimParam param = new Impact300AnimParam();
            AbstractBattleUnit parent = mine.getGodFather();
            List<BattleBuff> impact300BuffList = parent.getBuffWithType((int)ImpactType.Impact300_MinionAtkAdditionalEffect);
            if (impact300BuffList != null)
            {
                for (int i = 0; i < impact300BuffList.Count; i++)
                {
                    BattleBuff b = impact300BuffList[i];
                    bool isTrgger = false;
                    // data1 values outside the four cases leave isTrgger false and do nothing for
                    // that buff.
                    AdditionalEffectType type = (AdditionalEffectType)b.conf.data1;
                    switch (type)
                    {
                        case AdditionalEffectType.ReduceMana:
                            isTrgger = true;
                            break;
                        case AdditionalEffectType.DemonSkill:
                            if (mine.getConfId() == b.conf.data3)
                            {
                                isTrgger = BattleLogicUtils.isSuccess(model, b.conf.data4, model.rand,
                                    BattleRandomType.ImpactRandomSuccess, b.conf);
                            }

                            break;
                        case AdditionalEffectType.RealHurt:
                            ConfImpact conf300 = b.conf;
                            int damage = conf300.data3;
                            HurtParam hurtParam = new HurtParam()
                            {
                                damage = damage,
                                realDamage = 0,
                                playAnimDamage = 0,
                                isSpecialSkill = true
                            };
                            t.Hurt(hurtParam);
                            // hurtDataAnim holds one hit; a later RealHurt buff in the same list
                            // replaces it.
                            param.hurtDataAnim = new HurtDataAnimParam()
                            {
                                damage = hurtParam.playAnimDamage,
                                playDamage = hurtParam.realDamage,
                                confImpact = conf300,
                                BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam,
                                hurtTarget = BattleUnitSnapshot.Allocate(t),
                            };
                            break;
                        case AdditionalEffectType.ReduceBaseDef:
                            ConfImpact conf301 = b.conf;
                            // The amount already recorded for this conf type is compared with
                            // data6 before data5 more defense is removed and recorded. A data5 of
                            // 0 or less does nothing.
                            int hadDefBuffValue = t.getReducedDef(conf301.type);
                            if (conf301.data5 > 0)
                            {
                                if (hadDefBuffValue < conf301.data6)
                                {
                                    t.SetDef(t.getDef() - conf301.data5);
                                    t.setReducedDef(conf301.type, conf301.data5);
                                }
                            }

                            break;
                    }


                    if (isTrgger)
                    {
                        // The skill belongs to the godfather, at the buff's level, so its side and
                        // stats come from the owner, not the minion.
                        BattleSkill skill = new BattleSkill(model, ConfSkill.Get(b.conf.data2),
                            parent,
                            b.level, false, 0, 0);
                        // Target lists are ordered by the owner's side, with the flag true for a
                        // monster owner.
                        if (parent.isMonster())
                        {
                            skill.SetTarget<BattleHero, BattleMonster>(parent, model.getAllHeros(),
                                model.getEnemies(), true);
                        }
                        else
                        {
                            skill.SetTarget<BattleMonster, BattleHero>(parent, model.getEnemies(),
                                model.getAllHeros(), false);
                        }

                        // The skill's effect is aimed at t, the unit the minion attacked, and its
                        // animation is gathered into sameTimeShow.
                        skill.DoEffect(t);
                        param.sameTimeShow.Add(skill.doEffectParam);
                    }
                }
            }

            return param;
        }

        public static Impact300_MinionAtkAdditionalEffect getInstance()
        {
            if (instance == null)
            {
                instance = new Impact300_MinionAtkAdditionalEffect();
            }

            return instance;
        }
    }

    /// <summary>
    /// Starts all triggered skill animations at once, then shows the RealHurt hit at once. It
    /// yields nothing, so it finishes in one step.
    /// </summary>
    public class Impact300AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public HurtDataAnimParam hurtDataAnim;

        public override IEnumerator ExecuteAnim()
        {
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            if (hurtDataAnim != null)
            {
                BattleHuman t = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim.hurtTarget);
                ConfImpact confImpact300 = hurtDataAnim.confImpact;
                if (t != null)
                {
                    t.SyncWithLogic(hurtDataAnim.hurtTarget);
                    if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, confImpact300));
                    }

                    t.GetUI()
                        .skillHurt(confImpact300, confImpact300.hitNum, confImpact300.hitTime, confImpact300.delayTime,
                            hurtDataAnim.damage, hurtDataAnim.playDamage,
                            damageIcon: confImpact300.buffIcon);
                    t.GetUI().RefreshHp();
                    t.HurtMovie(null);
                }
            }

            yield break;
        }
    }

    /// <summary>
    /// Fires one of two skills set on mine's Impact303 passive. An even attackedNum picks the skill
    /// sn in rate[0] and an odd one picks num[0]: attackedNum 0 gives rate[0], 1 gives num[0]. This
    /// method does not change attackedNum.
    /// </summary>
    public class Impact304_TriggerBySkillRotation : ImpactFuncInterface
    {
        /// <summary>
        /// Set and cleared within one Execute, so it holds nothing between calls.
        /// </summary>
        private BattleSkillDoEffectAnimParam skillEffect;
        private static Impact304_TriggerBySkillRotation instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            // Logs an error with the impact type and returns null. The same pattern follows for a
            // missing Impact303 passive and a missing skill sn.
            if (mine == null || target == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }

            BattleBuff impact303Buff = mine.GetResistBuff(303);
            if (impact303Buff == null)
            {
                HotLog.Error("impact:{0}，施法者没有Impact303类型的被动buff", confImpact.type);
                return null;
            }

            Impact304AnimParam anim = new Impact304AnimParam() { ConfImpact = confImpact };
            int skillSn = 0;
            if (impact303Buff.attackedNum % 2 == 0)
            {
                skillSn = impact303Buff.conf.rate[0];
            }
            else
            {
                skillSn = impact303Buff.conf.num[0];
            }

            ConfSkill skillConf = ConfSkill.Get(skillSn);
            if (skillConf == null)
            {
                HotLog.Error("skill表中没有sn:{0},Impact304_TriggerBySkillRotation", skillSn);
                return null;
            }

            // The skill uses the level passed by the caller, not the passive's level.
            BattleSkill skill = new BattleSkill(model, skillConf, mine, level, false);
            if (mine.isMonster())
            {
                skill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(),
                    mine.isMonster());
            }
            else
            {
                skill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(),
                    mine.isMonster());
            }

            // DoEffect is given null rather than target. target is used only to place the
            // animation.
            skill.DoEffect(null);
            skillEffect = skill.doEffectParam;
            anim.skillEffect = skillEffect;
            anim.Target = BattleUnitPos.Allocate(target);
            skillEffect = null;
            return anim;
        }

        public static Impact304_TriggerBySkillRotation getInstance()
        {
            if (instance == null)
            {
                instance = new Impact304_TriggerBySkillRotation();
            }

            return instance;
        }
    }

    /// <summary>
    /// Plays the rotated skill's effect, and only if the Target unit still has a BattleHuman. The
    /// effect is started, not awaited.
    /// </summary>
    public class Impact304AnimParam : AnimParamBase
    {
        public BattleUnitPos Target;
        public ConfImpact ConfImpact;
        public BattleSkillDoEffectAnimParam skillEffect;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
            if (human == null)
            {
                yield break;
            }

            if (skillEffect != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                    .StartCoroutine(skillEffect.ExecuteAnim());
            }
        }
    }

    /// <summary>
    /// Called once per target. data1 picks the mode. ResetEnemyDebuff resets the rounds of every
    /// clearable debuff. ResetFriendBuff resets the rounds of every unprotected positive buff.
    /// ResetLowestRoundBuff resets only the debuff with the fewest rounds left. isResetSuccess is
    /// passed by ref and is only ever set to true, so it carries over from earlier targets.
    /// </summary>
    public class Impact305_ResetBuffEffect : ImpactFuncInterface
    {
        private static Impact305_ResetBuffEffect instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t,
            ConfImpact confImpact, BattleLogicModel model, bool isLastTarget, ref bool isResetSuccess)
        {
            if (mine == null || t == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }

            Impact305AnimParam param = new Impact305AnimParam()
            {
                ConfImpact = confImpact
            };
            ConfImpact confImpact1 = null;

            // When data2 matches t's relation, each buff reset here also becomes protected from
            // clearing.
            bool copyTargetSelf = confImpact.data2 == t.getRelation();
            List<BattleBuff> buffs = t.getBuffs();
            switch ((ResetBuffType)confImpact.data1)
            {
                case ResetBuffType.ResetEnemyDebuff:
                    if (t.Hp > 0 && buffs != null)
                    {
                        for (int j = 0; j < buffs.Count; j++)
                        {
                            BattleBuff b = buffs[j];
                            if ((b.getConf().buffType != 0) && (b.getConf().buffType2 != 0) &&
                                !b.IsProtectFromClear)
                            {
                                // Only debuffs count here, and each reset sets isResetSuccess.
                                // ResetFriendBuff below resets buffs without setting it.
                                if ((b.getConf().buffType == 2) || (b.getConf().buffType2 == 2))
                                {
                                    isResetSuccess = true;
                                    b.resetRound();
                                    if (copyTargetSelf)
                                    {
                                        b.IsProtectFromClear = true;
                                    }

                                    #region 301使用过了

                                    // A reset DEF_BUFF or POWER_PERCENT debuff with data6 = 1 is
                                    // remembered. If there are several, the last one is used for
                                    // the real damage below.
                                    if (b.conf.type == (int)ImpactType.DEF_BUFF || b.conf.type == (int)ImpactType.POWER_PERCENT)
                                    {
                                        if (b.conf.data6 == 1)
                                        {
                                            confImpact1 = b.getConf();
                                        }
                                    }

                                    #endregion
                                }
                            }
                        }
                    }

                    break;
                case ResetBuffType.ResetFriendBuff:
                    if (t.Hp > 0 && buffs != null)
                    {
                        for (int j = 0; j < buffs.Count; j++)
                        {
                            BattleBuff b = buffs[j];
                            if (!b.IsProtectFromClear)
                            {
                                if ((b.getConf().buffType == 1) || (b.getConf().buffType2 == 1))
                                {
                                    b.resetRound();
                                    if (copyTargetSelf)
                                    {
                                        b.IsProtectFromClear = true;
                                    }
                                }
                            }
                        }
                    }

                    break;
                case ResetBuffType.ResetLowestRoundBuff:
                    if (t.Hp > 0 && buffs != null)
                    {
                        int remainRound4Debuff = -1;
                        int index = -1;
                        for (int j = 0; j < buffs.Count; j++)
                        {
                            BattleBuff b = buffs[j];
                            if ((b.getConf().buffType == 2) || (b.getConf().buffType2 == 2))
                            {
                                if (b.IsProtectFromClear)
                                {
                                    continue;
                                }

                                // The first eligible debuff seeds the minimum. Because of <=, a
                                // later debuff with an equal count wins: rounds 2, 1, 1 pick the
                                // third.
                                if (remainRound4Debuff == -1)
                                {
                                    remainRound4Debuff = b.remainRound;
                                }

                                if (b.remainRound <= remainRound4Debuff)
                                {
                                    remainRound4Debuff = b.remainRound;
                                    index = j;
                                }
                            }
                        }

                        // index stays -1 if there is no unprotected debuff, and then nothing is
                        // reset.
                        if (index >= 0)
                        {
                            buffs[index].resetRound();
                            isResetSuccess = true;
                            #region 301使用过了

                            if (buffs[index].conf.type == (int)ImpactType.DEF_BUFF || buffs[index].conf.type == (int)ImpactType.POWER_PERCENT)
                            {
                                if (buffs[index].conf.data6 == 1)
                                {
                                    confImpact1 = buffs[index].getConf();
                                }
                            }

                            #endregion
                        }
                    }

                    break;
            }

            #region 301

            if (confImpact1 != null)
            {
                // Deals the remembered debuff's data5 as real damage to t, once per call.
                object obj = ImpactRealHurt.getInstance().Execute(t, confImpact1, confImpact1.data5, true,
                    HurtSource.HurtSkill);
                if (obj !=null)
                {
                    param.sameTimeShow.Add(obj);
                }
            }

            #endregion


            #region 487

            // This block runs whenever isResetSuccess is true, which includes true carried over
            // from an earlier target. Opponents of t holding an Impact530 passive tied to this
            // impact's sn gain data1 percent of their max power, at most once per round.
            if (isResetSuccess)
            {
                List<AbstractBattleUnit> targets = model.getAliveOpponent(t);
                for (int index = 0; index < targets.Count; index++)
                {
                    AbstractBattleUnit target = targets[index];
                    BattleBuff impact487Buff = target.GetResistBuffWithType((int)ImpactType.Impact530_AddPowerWhenDemonMinionResetDebuff);
                    if (impact487Buff != null)
                    {
                        //测试的结论是一次光环技能只能触发一次,而不是造成一次伤害
                        if (impact487Buff.canTakeEffectThisRound(model))
                        {
                            impact487Buff.setPassedRound(model.roundTimes);
                            ConfImpact conf530 = impact487Buff.getConf();
                            if (conf530.data2 == confImpact.sn)
                            {
                                // Example: max power 200 and data1 25 give 50. Fractions are
                                // truncated.
                                int extraPower = (int) ((target.getMaxPower() * conf530.data1) / 100f);
                                object o1 = ImpactSetPower.getInstance().Execute(target, extraPower, model, conf530);
                                if (o1 != null)
                                {
                                    param.sameTimeShow.Add(o1);
                                }
                            }
                        }
                    }
                }
            }

            #endregion


            // Team follow-ups run once, on the last target, using the combined reset result.
            if (isLastTarget)
            {
                param = TriggerResetDeBuffEffect(mine, model, confImpact, isResetSuccess, param);
            }

            // The snapshot is taken after all changes, so the animation shows the reset rounds.
            param.param4Buffs.Allocate(t, true, false);
            return param;
        }


        /// <summary>
        /// Does nothing unless some debuff was reset. If any teammate holds an Impact361 passive,
        /// one random teammate, not necessarily the holder, has its debuffs cleared. If mine holds
        /// Impact542, the buff conf named by its data1 goes to the living friend with the lowest
        /// HP.
        /// </summary>
        private Impact305AnimParam TriggerResetDeBuffEffect(AbstractBattleUnit mine, BattleLogicModel model,
            ConfImpact confImpact, bool isResetSuccess, Impact305AnimParam impact305Param)
        {
            if (isResetSuccess)
            {
                BattleBuff impact361Buff = null;
                List<AbstractBattleUnit> mineTeam = mine.getFriends();
                for (int j = 0; j < mineTeam.Count; j++)
                {
                    impact361Buff = mineTeam[j].GetResistBuff(361);
                    if (impact361Buff != null)
                    {
                        break;
                    }
                }

                if (impact361Buff != null)
                {
                    int size = mineTeam.Count;
                    int randomIndex = model.rand.nextInt(model,
                        size, BattleRandomType.SELECT_TARGET, -1, size, false);
                    AbstractBattleUnit t = mineTeam[randomIndex];
                    t.clearDebuff();
                    if (t.clearBuffEffectAnimParam != null)
                    {
                        impact305Param.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                        // The clear animation is taken once and then nulled, so it is not added
                        // twice.
                        t.clearBuffEffectAnimParam = null;
                    }

                    impact305Param.friendConfImpact = impact361Buff.getConf();
                    impact305Param.friendParam4Buffs = new AnimParam4Buffs();
                    impact305Param.friendParam4Buffs.Allocate(t, true);
                }

                BattleBuff impact542Buff = mine.GetResistBuffWithType((int)ImpactType.Impact542_AddReviveBuffByResetDebuff);
                if (impact542Buff != null)
                {
                    ConfImpact conf310 = ConfImpact.Get(impact542Buff.conf.data1);
                    if (conf310 != null)
                    {
                        List<AbstractBattleUnit> targets310 = model.getAliveFriend(mine);
                        if (targets310 != null && targets310.Count > 0)
                        {
                            // Ties are kept together: HP 300, 120, 120 leaves two units, and one
                            // is picked at random.
                            List<AbstractBattleUnit> target = new List<AbstractBattleUnit>();
                            target.Add(targets310[0]);
                            int minHp = targets310[0].Hp;
                            for (int j = 1; j < targets310.Count; j++)
                            {
                                AbstractBattleUnit t = targets310[j];
                                if (t.Hp < minHp)
                                {
                                    target.Clear();
                                    target.Add(t);
                                    minHp = t.Hp;
                                }
                                else if (t.Hp == minHp)
                                {
                                    target.Add(t);
                                }
                            }

                            int randomIndex = model.rand.nextInt(model,
                                target.Count, BattleRandomType.RANDOMIZE);
                            AbstractBattleUnit abstractBattleUnit = target[randomIndex];
                            // Applies conf310 at mine's skill level, with mine as the source.
                            object obj = ImpactAddBuff.getInstance().Execute(-1, -1, false, abstractBattleUnit,
                                conf310, mine.getSkillLevel(), mine, model);
                            if (obj !=null)
                            {
                                impact305Param.sameTimeShow.Add(obj);
                            }
                        }
                    }
                }
            }

            return impact305Param;
        }

        public static Impact305_ResetBuffEffect getInstance()
        {
            if (instance == null)
            {
                instance = new Impact305_ResetBuffEffect();
            }

            return instance;
        }
    }

    /// <summary>
    /// Plays the target's effect and buff refresh, then the Impact361 teammate's effect and refresh
    /// with that conf's own delay. It then waits on sameTimeShow, so those animations end inside
    /// this coroutine.
    /// </summary>
    public class Impact305AnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        /// <summary>
        /// Null unless the Impact361 clear happened. friendConfImpact is set along with it.
        /// </summary>
        public AnimParam4Buffs friendParam4Buffs;
        public ConfImpact friendConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }

            if (this.ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                    this.ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
                yield return param4Buffs.ExecuteAnim();
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0],
                    this.ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
                yield return param4Buffs.ExecuteAnim();
            }

            if (friendParam4Buffs != null)
            {
                BattleHuman friend =
                    HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(friendParam4Buffs.target);
                if (friend != null)
                {
                    if (friendConfImpact.delayEffect2 > 0)
                    {
                        yield return new WaitForSeconds(friendConfImpact.delayEffect2 / 1000f);
                        MatchEffectManager.showSKillEffectNew(friend, friendConfImpact.hitEffect[0],
                            friendConfImpact.delayEffect2);
                        ShowWhiteColor(friendConfImpact, friend);
                        yield return friendParam4Buffs.ExecuteAnim();
                    }
                    else
                    {
                        MatchEffectManager.showSKillEffectNew(friend, friendConfImpact.hitEffect[0],
                            friendConfImpact.delayEffect2);
                        ShowWhiteColor(friendConfImpact, friend);
                        yield return friendParam4Buffs.ExecuteAnim();
                    }
                }
            }

            // Awaited here, unlike in Impact298AnimParam, so the real damage, power and revive
            // buff animations finish before this coroutine ends.
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
