/*
 * Turns an amount drained from a buff carrier (absorbValue, given by the caller) into a gain for
 * the buff's source, if that source is alive and on the opposing side. For HP, the amount is
 * scaled by data3 percent and reduced by cure-limiting effects and minions. It then becomes damage
 * to the source (cure-to-damage debuff or treatment backlash) or a heal, and minion death plus a
 * follow-up power impact are gathered as extra animations. For mana, data4 percent becomes power
 * for the source. TriggerTransferBuff copies the buff onto a random friend of its carrier, and
 * Impact362AnimParam replays every recorded result on the battle scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 强效吸取
    /// </summary>
    public class Impact362_StrongAbsorb : ImpactFuncInterface
    {
        /// <summary>
        /// Shared state on the singleton. TriggerTransferBuff resets it and then fills it, so it
        /// holds only the latest transfer's result.
        /// </summary>
        public BattleUnitAddBuffAnimParam MBattleUnitAddBuffAnimParam;
        
        private static Impact362_StrongAbsorb instance;

        /// <summary>
        /// isAbsorbSuccess turns true only once the buff, a living source and a positive
        /// absorbValue exist, and target and source are on opposite sides. Every earlier return
        /// leaves it false.
        /// </summary>
        public object Execute(AbstractBattleUnit target, BattleLogicModel model,BattleBuff buff, StrongAbsorbType strongAbsorbType, int absorbValue, out bool isAbsorbSuccess)
        {
            isAbsorbSuccess = false;
            if (buff == null || buff.startHuman == null || buff.startHuman.Hp <= 0 || absorbValue <= 0)
            {
                //技能放出者寄了，或者要吸取的生命≤0
                return null;
            }

            AbstractBattleUnit startBattleUnit = buff.startHuman;
            // target must be non-null here. A carrier on the source's own side produces no absorb.
            if (target.isMonster() == startBattleUnit.isMonster())
            {
                //如果是我方人员，那么就不执行
                return null;
            }

            ConfImpact confImpact = buff.getConf();
            isAbsorbSuccess = true;
            Impact362AnimParam impactAnimParam = new Impact362AnimParam();
            impactAnimParam.ConfImpact = confImpact;
            // Any StrongAbsorbType other than the two cases falls through with only ConfImpact and
            // the snapshot set, yet still reports success.
            switch (strongAbsorbType)
            {
                case StrongAbsorbType.AbsorbHp:
                    BattleBuff allCureToDamageDebuffBuff = startBattleUnit.getAllCureToDamageDebuff();
                    bool isPresentCureImmunity = allCureToDamageDebuffBuff != null;
                    BattleBuff battleBuff = startBattleUnit.getTreatBacklashDebuff();
                    bool isPresentTreatBacklash = battleBuff != null;

                    // Example: absorbValue 200 with data3 50 gives 200 * 50 * 0.01 = 100. The int
                    // cast truncates any fraction.
                    absorbValue = (int)(absorbValue * confImpact.data3 * 0.01f);
                    // Both adjustments run before the branch below, so the damage conversions also
                    // work from the reduced amount.
                    absorbValue = BattleLogicUtils.modifyCureByBanCureBuff(absorbValue, startBattleUnit);
                    absorbValue = startBattleUnit.EnemyMinionAbsorbCure(absorbValue);

                    // Cure-to-damage wins over treatment backlash. Exactly one of the three
                    // outcomes (convert, backlash, heal) happens.
                    if (isPresentCureImmunity)
                    {
                        // Example: adjusted absorbValue 100 and the debuff's data1 of 30 give 100
                        // * 30 / 100 = 30 damage to the source.
                        float hurt = absorbValue * allCureToDamageDebuffBuff.getConf().data1 / 100f;

                        HurtParam hurtParam = new HurtParam();
                        hurtParam.damage = (int)hurt;
                        hurtParam.isSpecialSkill = true;
                        startBattleUnit.Hurt(hurtParam);

                        impactAnimParam.hurtDataAnim = new HurtDataAnimParam()
                        {
                            damage = hurtParam.playAnimDamage,
                            playDamage = hurtParam.realDamage,
                            confImpact = allCureToDamageDebuffBuff.getConf(),
                            hurtTarget = BattleUnitSnapshot.Allocate(startBattleUnit),
                            BattleUnitHurtAnimParam = startBattleUnit.MBattleUnitHurtAnimParam
                        };
                    }
                    else if (isPresentTreatBacklash)
                    {
                        // Backlash damage is the debuff's fixed data1, regardless of how much was
                        // absorbed.
                        int hurt = battleBuff.getConf().data1;

                        HurtParam hurtParam = new HurtParam();
                        hurtParam.damage = hurt;
                        hurtParam.isSpecialSkill = true;
                        startBattleUnit.Hurt(hurtParam);

                        impactAnimParam.hurtDataAnim = new HurtDataAnimParam()
                        {
                            damage = hurtParam.playAnimDamage,
                            playDamage = hurtParam.realDamage,
                            confImpact = battleBuff.getConf(),
                            hurtTarget = BattleUnitSnapshot.Allocate(startBattleUnit),
                            BattleUnitHurtAnimParam = startBattleUnit.MBattleUnitHurtAnimParam
                        };
                    }
                    else
                    {
                        // Healed without a movie. The visual comes later from the recover record
                        // and NoMovieAnimParam.
                        startBattleUnit.recoverNoMovie(absorbValue, RecoverType.RecoverSkill);

                        RecoverDataAnimParam recoverParam = new RecoverDataAnimParam()
                        {
                            recover = absorbValue,
                            confImpact = confImpact,
                            target = BattleUnitSnapshot.Allocate(startBattleUnit),
                        };
                        impactAnimParam.recoverDataAnimParam = recoverParam;

                        impactAnimParam.NoMovieAnimParam = startBattleUnit.MBattleUnitRecoverNoMovieAnimParam;
                    }


                    // Runs in all three HP outcomes, even when the source took damage instead of
                    // healing.
                    if (startBattleUnit.TriggerSpecialDemonMinionDeadSkill())
                    {
                        startBattleUnit.RefreshMinionList();

                        impactAnimParam.specialDemonMinionDeadAnimParam = startBattleUnit.specialDemonMinionDeadAnimParam;
                        impactAnimParam.MEnemyMinionAbsorbCureAnimParam = startBattleUnit.MEnemyMinionAbsorbCureAnimParam;
                        impactAnimParam.RefreshMinionListAnimParam = startBattleUnit.RefreshMinionListAnimParam;
                    }

                    // The Impact554 result is kept only when non-null, appended to a SameTimeShow
                    // list created on first use.
                    object result = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(startBattleUnit,model);
                    if (result != null)
                    {
                        if (impactAnimParam.SameTimeShow == null)
                        {
                            impactAnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                        }
                        impactAnimParam.SameTimeShow.Add(result);
                    }

                    break;
                case StrongAbsorbType.AbsorbMana:
                    // Example: absorbValue 40 with data4 25 gives 10 power. The mana branch
                    // applies no cure modifiers and never builds a hurt record.
                    absorbValue = (int)(absorbValue * confImpact.data4 * 0.01f);
                    startBattleUnit.addPowerNoMovie(absorbValue);

                    impactAnimParam.addPowerDataAnimParam = new AddPowerDataAnimParam()
                    {
                        power = absorbValue,
                        confImpact = confImpact,
                        target = BattleUnitSnapshot.Allocate(startBattleUnit),
                    };

                    break;
            }

            // The snapshot is of the source, not the carrier, so ExecuteAnim plays the hit effect
            // on the unit that absorbed.
            impactAnimParam.t = BattleUnitSnapshot.Allocate(startBattleUnit);

            return impactAnimParam;
        }

        /// <summary>
        /// 触发transferBuff
        /// </summary>
        public object TriggerTransferBuff(AbstractBattleUnit target, BattleLogicModel model)
        {
            MBattleUnitAddBuffAnimParam = null;

            // Only the carrier's first Impact362 buff (index 0) is copied.
            BattleBuff buff = target.getBuffWithType((int)ImpactType.Impact362_StrongAbsorb, 0);
            if (buff != null)
            {
                AbstractBattleUnit startBattleUnit = buff.startHuman;
                if (startBattleUnit != null && startBattleUnit.isMonster() != target.isMonster())
                {
                    //buff释放者还在并且是敌方
                    List<AbstractBattleUnit> friends = target.getFriends();
                    int friendCount = friends.Count;
                    if (friendCount > 0)
                    {
                        List<int> friendCanAddBuffIndex = new List<int>();
                        for (int i = 0; i < friendCount; i++)
                        {
                            AbstractBattleUnit friend = friends[i];
                            // Indices, not units, are collected, so the random pick maps straight
                            // back into friends.
                            if (friend.getBuffWithType((int)ImpactType.Impact362_StrongAbsorb) == null)
                            {
                                friendCanAddBuffIndex.Add(i);
                            }
                        }

                        // Example: friends A, B, C where only B lacks the buff gives
                        // friendCanAddBuffIndex [1], so B receives the copy. If all three carry
                        // it, any of the three may be picked.
                        int index = 0;
                        if (friendCanAddBuffIndex.Count > 0)
                        {
                            //先从身上没有该buff的选
                            int randomIndex = model.rand.nextInt(model, friendCanAddBuffIndex.Count, BattleRandomType.RANDOM_BUFF_TRANSFER_FRIEND, buff.getConf().sn);
                            index = friendCanAddBuffIndex[randomIndex];
                        }
                        else
                        {
                            //身上都有就随便一个
                            int randomIndex = model.rand.nextInt(model, friendCount, BattleRandomType.RANDOM_BUFF_TRANSFER_FRIEND, buff.getConf().sn);
                            index = randomIndex;
                        }

                        AbstractBattleUnit randomUnit = friends[index];

                        // The copy keeps the original source, level, skill and selection data, so
                        // absorbs from it still credit the same source.
                        BattleBuff addBuff = new BattleBuff(buff.getConf(), buff.getLevel(), 
                            buff.startHuman, randomUnit, buff.getSkillId(), buff.selectTarget, buff.oldTargetlist);
                        randomUnit.addBuff(addBuff);

                        MBattleUnitAddBuffAnimParam = randomUnit.MBattleUnitAddBuffAnimParam;
                    }
                }
            }

            // Null when the carrier has no buff, the source is missing or on the same side, or the
            // carrier has no friends.
            return MBattleUnitAddBuffAnimParam;
        }
        
        public static Impact362_StrongAbsorb getInstance()
        {
            if (instance == null)
            {
                instance = new Impact362_StrongAbsorb();
            }
            return instance;
        }
    }

    public class Impact362AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public RecoverDataAnimParam recoverDataAnimParam;
        public AddPowerDataAnimParam addPowerDataAnimParam;
        public HurtDataAnimParam hurtDataAnim;
        public Impact213AnimParam NoMovieAnimParam;

        /// <summary>
        /// 吸血伴生物死亡
        /// </summary>
        public AnimParam4SameTimeShow MEnemyMinionAbsorbCureAnimParam;

        /// <summary>
        /// 伴生物列表刷新
        /// </summary>
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;

        /// <summary>
        /// 死亡伴生物触发技能
        /// </summary>
        public SpecialDemonMinionDeadAnimParam specialDemonMinionDeadAnimParam;

        /// <summary>
        /// 额外同时播放
        /// </summary>
        public AnimParam4SameTimeShow SameTimeShow;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);

            // delayEffect2 is in milliseconds (divided by 1000 for WaitForSeconds). A positive
            // value waits first; both branches then show the same hit effect and white flash, and
            // hitEffect needs at least one entry.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);

            MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            ShowWhiteColor(ConfImpact, target);

            }
            else
            {

                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                ShowWhiteColor(ConfImpact, target);
            }

            // Damage from either debuff branch lands on hurtTarget and is shown with the debuff's
            // config rather than the absorb impact's.
            if (hurtDataAnim != null)
            {
                BattleHuman hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim.hurtTarget);
                if (hurtTarget != null)
                {
                    ConfImpact confImpact = hurtDataAnim.confImpact;
                    hurtTarget.SyncWithLogic(hurtDataAnim.hurtTarget);
                    if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                    {
                        UIView battleScene1 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                        battleScene1.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, confImpact));
                    }

                    hurtTarget.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null, null, confImpact.buffIcon, "");
                    hurtTarget.GetUI().RefreshHp();
                    hurtTarget.HurtMovie(null);
                }
            }

            if (recoverDataAnimParam != null)
            {
                RecoverDataAnimParam recoverParam = recoverDataAnimParam;
                BattleHuman recover = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverParam.target);

                if (recover != null)
                {
                    recover.SyncWithLogic(recoverParam.target);
                    // The heal number and the no-movie heal visual appear only if the source is
                    // still alive after the sync.
                    if (recover.getHp() > 0)
                    {
                        int value = recoverParam.recover;
                        recover.GetUI().skillRecover(value, recoverParam.confImpact.delayTime, null, recoverParam.confImpact.buffIcon, 0, "huixue_fnt", true);
                        if (NoMovieAnimParam != null)
                        {
                            UIView battleSceneNoMovie = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                            battleSceneNoMovie.StartCoroutine(NoMovieAnimParam.ExecuteAnim());
                        }
                    }

                    if (recoverParam.BattleUnitRecoverAnimParam != null)
                    {
                        UIView battleScene2 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                        battleScene2.StartCoroutine(recoverParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }

            // The power flash plays only for a positive gain.
            if (addPowerDataAnimParam != null)
            {
                BattleHuman addpowerTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);
                if (addpowerTarget != null)
                {
                    addpowerTarget.SyncWithLogic(addPowerDataAnimParam.target);
                    if (addPowerDataAnimParam.power > 0)
                    {
                        addpowerTarget.addPowerMovie();
                    }
                }
            }

            // The remaining animations start as separate coroutines that are not awaited, so they
            // run alongside each other rather than in sequence.
            if (MEnemyMinionAbsorbCureAnimParam != null)
            {
                UIView battleScene3 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene3.StartCoroutine(MEnemyMinionAbsorbCureAnimParam.ExecuteAnim());
            }

            if (RefreshMinionListAnimParam != null)
            {
                UIView battleScene4 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene4.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            }

            if (specialDemonMinionDeadAnimParam != null)
            {
                UIView battleScene5 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                // Plays the sameTimeShow held inside the minion-death param, which must be
                // non-null whenever that param is set.
                battleScene5.StartCoroutine(specialDemonMinionDeadAnimParam.sameTimeShow.ExecuteAnim());
            }

            if (SameTimeShow != null)
            {
                UIView battleScene6 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene6.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }
}
