/*
 * Plays the on-screen result of an item skill from animation params that carry unit snapshots,
 * damage numbers and success flags: bullets, hit effects, damage text, healing, power changes,
 * buff clears, revives and match-board resets. DoEffectAnim starts one SkillEffectEnemyAnim or
 * SkillEffectFriendAnim coroutine on the battle scene for each non-null target entry and counts
 * them down through their callbacks. When the count reaches zero it waits for the kill-check
 * animation and then calls PlaySkillAnimImp, which schedules death and realm-skill checks on
 * timers. An enemy impact with bullets launches them through bulletFly, and its arrival callback
 * lets the waiting coroutine go on. Each unit is synced from its logic snapshot with SyncWithLogic
 * before its UI is driven, and bullet3Dic keeps its entries for the life of the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// Presentation driver for one item skill: it holds the skill config and the casting unit, and
    /// runs its coroutines on battleModel.battleScene.
    /// </summary>
    public class ItemBattleSkill
    {
        /// <summary>
        /// Supplies GetBattleHuman lookups, the battleScene that hosts the per-target coroutines,
        /// and CheckHumanKillAnim.
        /// </summary>
        private BattleModel battleModel;
        /// <summary>
        /// Supplies impactEnemy, which picks the bullet impact in bulletFly, and bulletTime, which
        /// sets the death timer in PlaySkillAnimImp.
        /// </summary>
        private ConfSkill confSkill;

        /// <summary>
        /// Casting unit, passed as the origin of every BattleSkillBulletWave this class creates.
        /// </summary>
        private SkillPoint mine;
        private int level;
        /// <summary>
        /// Milliseconds added to bulletTime when PlaySkillAnimImp computes its timer delay.
        /// </summary>
        private int maxDelayTime;
        private int waveAmount = 1;
        //这里用SN过滤连续释放的子弹， 1个技能释放可能会释放多段子弹
        private Dictionary<int, int> bullet3Dic = new Dictionary<int, int>();

        /// <summary>
        /// Stores the model, the skill config and the caster, and fixes the level at 1.
        /// </summary>
        public ItemBattleSkill(
            BattleModel battleModel,
            ConfSkill confSkill,
            SkillPoint mine,
            Action completeCallBack
        )
        {
            this.confSkill = confSkill;
            this.mine = mine;
            //技能等级不参与战斗逻辑
            level = 1;
            this.battleModel = battleModel;
        }

        /// <summary>
        /// Launches the bullet waves set up for the skill's enemy impact at target t, and reports
        /// arrival through arriveCallBack. When t is null or the impact has zero waves, the
        /// callback runs at once so the caller's arrival loop does not wait forever. With several
        /// waves, only the first wave carries arriveCallBack.
        /// </summary>
        private void bulletFly(
            BattleHuman t,
            ConfSkill confSkill,
            Action arriveCallBack = null
        )
        {
            // No target means nothing to fly, but the caller still waits for arrival, so the
            // callback runs through EventHelper.
            if (t == null)
            {
                EventHelper.Instance.Do(arriveCallBack);
                return;
            }

            // The bullet impact comes from confSkill.impactEnemy through HotBattleUtils, not from
            // the impact id the caller read from its param.
            ConfImpact confImpact = HotBattleUtils.GetBulletImpact(
                confSkill.impactEnemy
            );
            int waveNum = confImpact.waveNum;
            // An impact with zero waves has no bullet to show.
            if (waveNum == 0)
            {
                EventHelper.Instance.Do(arriveCallBack);
                return;
            }

            if (waveNum == 1)
            {
                HotConfBullet configBullet =
                    HotConfBullet.Get(confImpact.bulletID[0]);
                // Types 3 and 4 fly only once per skill sn on this instance. The first call adds
                // the sn to bullet3Dic and launches the wave. Later calls with the same sn only
                // run the callback, and nothing in this class removes the entry.
                if (configBullet.type == 3 || configBullet.type == 4)
                {
                    //激光子弹
                    if (!bullet3Dic.ContainsKey(confSkill.sn))
                    {
                        bullet3Dic.Add(confSkill.sn, 1);
                        BattleSkillBulletWave wave = new BattleSkillBulletWave(
                            mine,
                            t,
                            confSkill,
                            confImpact,
                            arriveCallBack
                        );
                        wave.doFly();
                    }
                    else
                    {
                        // A later segment of the same sn gets no new bullet, but the callback
                        // still lets the waiting coroutine go on.
                        EventHelper.Instance.Do(arriveCallBack);
                    }
                }
                else
                {
                    // Bullet types other than 3 and 4 fly on every call.
                    BattleSkillBulletWave wave = new BattleSkillBulletWave(
                        mine,
                        t,
                        confSkill,
                        confImpact,
                        arriveCallBack
                    );
                    wave.doFly();
                }
            }
            else if (waveNum > 1)
            {
                // Each wave index gets its own BattleSkillBulletWave, launched after
                // waveTime[index] milliseconds. For example, waveTime {0, 200, 400} with waveNum 3
                // launches waves at 0, 0.2 and 0.4 seconds. waveTime and hitEffect need at least
                // waveNum entries.
                for (int index = 0; index < waveNum; index++)
                {
                    BattleSkillBulletWave bullectWave;
                    // Only wave 0 carries arriveCallBack, so the caller goes on as soon as the
                    // first wave lands.
                    if (index == 0)
                    {
                        bullectWave = new BattleSkillBulletWave(
                            mine,
                            t,
                            confSkill,
                            confImpact,
                            arriveCallBack,
                            index
                        );
                    }
                    else
                    {
                        // The effect id is copied into a local on each pass, so every later wave's
                        // lambda shows its own hitEffect[index] on arrival.
                        int hitEffect = confImpact.hitEffect[index];
                        bullectWave = new BattleSkillBulletWave(
                            mine,
                            t,
                            confSkill,
                            confImpact,
                            () =>
                            {
                                MatchEffectManager.showSKillEffect(t, hitEffect, 0);
                            },
                            index
                        );
                    }

                    // waveTime is in milliseconds and SetTimeOut takes seconds, hence the division
                    // by 1000.
                    TimeUtil.SetTimeOut(
                        confImpact.waveTime[index] / 1000f,
                        () =>
                        {
                            bullectWave.doFly();
                        }
                    );
                }
            }
        }

        #region now

        /// <summary>
        /// Runs the hit animations for all targets at once and finishes only after each has
        /// reported back. Every non-null enemy or friend entry adds one to counter and starts a
        /// coroutine whose callback takes one away. A null list counts as zero entries. Example:
        /// two enemy entries and one friend entry give counter 3, and the wait loop below runs
        /// until all three callbacks have run.
        /// </summary>
        public IEnumerator DoEffectAnim(
            BattleItemSkillDoEffectAnimParam param
        )
        {
            int targetCount =
                param.battleItemSkillEffectEnemys == null
                    ? 0
                    : param.battleItemSkillEffectEnemys.Count;
            // Shared by every callback lambda below, so each coroutine's decrement changes this
            // same variable.
            int counter = 0;
            for (int i = 0; i < targetCount; i++)
            {
                BattleItemSkillEffectEnemyAnimParam eparam =
                    param.battleItemSkillEffectEnemys[i];
                if (eparam != null)
                {
                    ++counter;
                    // Started on the battle scene rather than yielded, so all targets animate in
                    // parallel. Enemy entries pass isHaveBullet false.
                    this.battleModel.battleScene.StartCoroutine(
                        SkillEffectEnemyAnim(
                            eparam,
                            false,
                            () =>
                            {
                                --counter;
                            }
                        )
                    );
                }
            }

            targetCount =
                param.battleItemSkillEffectFriends == null
                    ? 0
                    : param.battleItemSkillEffectFriends.Count;
            for (int i = 0; i < targetCount; i++)
            {
                BattleItemSkillEffectFriendAnimParam eparam =
                    param.battleItemSkillEffectFriends[i];
                if (eparam != null)
                {
                    ++counter;
                    this.battleModel.battleScene.StartCoroutine(
                        SkillEffectFriendAnim(
                            eparam,
                            () =>
                            {
                                --counter;
                            }
                        )
                    );
                }
            }

            // Checks once per frame. It ends only if every started coroutine runs its callback on
            // each way out.
            while (counter > 0)
                yield return null;
            // The kill check runs only after every hit animation has finished, and the timers in
            // PlaySkillAnimImp start after it.
            yield return
                battleModel.CheckHumanKillAnim(param.checkHumanKillAnimParam);
            yield return PlaySkillAnimImp(param);
        }

        #endregion

        /// <summary>
        /// Plays one enemy target's impact. First comes an optional stagger and bullet flight, then
        /// one branch per impact type, then a wait on endFlags, and finally callback. isHaveBullet
        /// matters only in the branch without bullets, where true skips the stagger.
        /// </summary>
        public IEnumerator SkillEffectEnemyAnim(
            BattleItemSkillEffectEnemyAnimParam param,
            bool isHaveBullet,
            Action callback
        )
        {
            BattleModel.LogInfo(
                $" Item SkillEffectEnemyAnim:{param.impactEnemy}"
            );
            // Five completion flags, each set to true; the loop before the final callback waits
            // until all of them are true.
            var endFlags = new bool[5];
            for (var index = 0; index < endFlags.Length; index++)
            {
                endFlags[index] = true;
            }

            // A missing impact config ends the animation here but still runs callback, so
            // DoEffectAnim's counter can reach zero.
            ConfImpact confImpact = ConfImpact.Get(param.impactEnemy);

            if (confImpact == null)
            {
                callback();
                yield break;
            }

            // Looked up from the snapshot and may be null; most uses below go through the
            // null-conditional operator.
            BattleHuman t = HotSingleton<BattleManager>.Instance.GetBattleHuman(
                param.t
            );
            bool hasArrived = false;
            // An impact that lists bullets shows its flight and waits for it to land before any
            // hit is shown.
            if (confImpact.bulletID.Length > 0)
            {
                //显示弹道,并等待击中
                if (confImpact.bulletGap > 0)
                {
                    // Stagger of bulletGap milliseconds times the target's position. For example,
                    // bulletGap 100 and position 2 wait 0.2 seconds, so targets are hit one after
                    // another.
                    yield return new WaitForSeconds(
                        confImpact.bulletGap
                        * 0.001f
                        * param.t.position
                    );
                }
                // Yields once before launching the bullet.
                yield return new WaitForSeconds(0);

                //击中与否不影响其他机制
                bulletFly(
                    t,
                    confSkill,
                    () =>
                    {
                        hasArrived = true;
                    }
                );
                // hasArrived is set by the arrival callback of bulletFly. bulletFly sets it at
                // once when there is no target or no wave.
                while (!hasArrived)
                {
                    yield return null;
                }

                // After the bullet lands, delayEffect milliseconds pass before the hit
                // presentation starts.
                yield return new WaitForSeconds(
                    confImpact.delayEffect * 0.001f
                );
            }
            else
            {
                //先等待击中效果结束

                if (confImpact.delayEffect != 0)
                {
                    // Without bullets, the delayEffect wait comes first and the position stagger
                    // second, the reverse of the bullet path.
                    yield return new WaitForSeconds(
                        confImpact.delayEffect * 0.001f
                    );
                }

                //等待 “本体击中子弹”效果结束
                if (!isHaveBullet && confImpact.bulletGap > 0)
                {
                    // Example: bulletGap 150 and position 3 wait 0.45 seconds. DoEffectAnim always
                    // passes isHaveBullet false, so this stagger applies there.
                    yield return new WaitForSeconds(
                        confImpact.bulletGap
                        * 0.001f
                        * param.t.position
                    );
                }
            }

            // Flashes t white for cutTime[0], or for 0 when cutTime is empty. It is passed as the
            // finishing callback of the hit effect in the recover, power and clear branches.
            Action whiteCallback = () =>
            {
                float time = 0f;
                if (confImpact.cutTime.Length > 0)
                {
                    time = confImpact.cutTime[0];
                }

                t.GetUI().ShowWhiteColor(time);
            };

            // Only the first matching branch runs. The hurt list is checked first, and isBuffType
            // is checked before ADD_ATTACK_ROUND and RESET_MATCH, so a buff-type buffGroup takes
            // the sameTimeShow branch even for those types.
            if (param.success)
            {
                ImpactAnimParam impactAnimParam = param.impactAnimParam;
                if (
                    GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)
                )
                {
                    // Sync first, so the ghost check and the UI below read the state from the
                    // logic snapshot.
                    t?.SyncWithLogic(impactAnimParam.t);

                    // Read right after sync, but the ghost text is shown only after all hurt,
                    // shared and diffusion damage has played.
                    bool showImpactAnimGhost = t != null ? t.IsGhostState() : false;

                    // Both values go to skillHurt: damage and realDamage can differ, and both are
                    // shown.
                    int damage = impactAnimParam.damage;
                    int playDamage = impactAnimParam.realDamage;
                    // effect
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null
                    );
                    // ui
                    t?.GetUI()
                        .skillHurt(
                            confImpact,
                            confImpact.hitNum,
                            confImpact.hitTime,
                            confImpact.delayTime,
                            damage,
                            playDamage
                        );
                    HotLog.Info(
                        $"#WorldBoss# 是否观察者:{t?.IsObserver}伤害飘字,伤害值{damage},play:{playDamage}"
                    );

                    //按照战斗回放list的顺序，做伤害的播放。
                    var battleUnitHurtAnimParams =
                        param.HurtAnimParamList;
                    // Plays the hurt entries one after another in list order; each yield waits for
                    // its animation to end before the next starts.
                    if (battleUnitHurtAnimParams != null)
                    {
                        for (
                            int idx = 0;
                            idx < battleUnitHurtAnimParams.Count;
                            idx++
                        )
                        {
                            var battleUnitHurtAnimParam =
                                battleUnitHurtAnimParams[idx];
                            yield return (
                                BattleHuman.BattleUnitHurtAnim(
                                    battleUnitHurtAnimParam,
                                    confImpact
                                )
                            );
                        }
                    }

                    // Runs after the whole hurt list has played.
                    t?.PlayImpact107Action();

                    // sharedDamages[i] belongs to sharedDamageUnits[i], so both lists must be
                    // index-aligned and non-null when shareBuff is set.
                    bool shareBuff = impactAnimParam.shareBuff;
                    if (shareBuff)
                    {
                        List<int> sharedDamages =
                            impactAnimParam.sharedDamages;
                        List<BattleUnitPos> sharedDamageBattleUnits =
                            impactAnimParam.sharedDamageUnits;

                        for (
                            int i = 0;
                            i < sharedDamageBattleUnits.Count;
                            i++
                        )
                        {
                            BattleUnitPos sharedBattleUnit =
                                sharedDamageBattleUnits[i];
                            BattleHuman battleHuman =
                                battleModel.GetBattleHuman(
                                    sharedBattleUnit
                                );
                            if (battleHuman == t)
                            {
                                // 共享buff是从自己身上起飘字的，屏蔽一下避免与本身的飘字重叠。
                                continue;
                            }

                            IBattleUnit iUI = battleHuman.GetUI();
                            battleHuman.PlayDeadMinion();
                            // When the number finishes, a unit at 0 HP or less is killed once;
                            // hasPlayedDead stops a second kill if another source already played
                            // the death.
                            iUI.showDamageUI(
                                sharedDamages[i],
                                damage,
                                () =>
                                {
                                    if (
                                        battleHuman.getHp() <= 0
                                        && !battleHuman.hasPlayedDead
                                    )
                                    {
                                        battleHuman.hasPlayedDead = true;
                                        battleHuman.kill(null);
                                    }
                                }
                            );

                            battleHuman.PlayImpact107Action();
                        }
                    }

                    // Diffusion damage spreads a buff's damage to other units. Its three lists are
                    // index-aligned, an empty or null unit list skips the block, and units not
                    // found are skipped.
                    ConfImpact diffusionBuff = impactAnimParam.diffusionBuff;
                    if (diffusionBuff != null)
                    {
                        List<int> diffusionDamages =
                            impactAnimParam.diffusionDamages;
                        List<int> diffusionPlayDamages =
                            impactAnimParam.diffusionPlayDamages;

                        List<BattleUnitSnapshot> diffusionDamageBattleUnits =
                            impactAnimParam.diffusionDamageUnits;

                        if (
                            diffusionDamageBattleUnits != null
                            && diffusionDamageBattleUnits.Count > 0
                        )
                        {
                            for (
                                int i = 0;
                                i < diffusionDamageBattleUnits.Count;
                                i++
                            )
                            {
                                BattleUnitSnapshot diffBattleUnit =
                                    diffusionDamageBattleUnits[i];
                                BattleHuman battleHuman =
                                    battleModel.GetBattleHuman(
                                        diffBattleUnit
                                    );
                                if (battleHuman == null)
                                {
                                    continue;
                                }
                                // Synced from its own snapshot before the number, so the HP check
                                // in the callback reads the diffused result.
                                battleHuman.SyncWithLogic(diffBattleUnit);
                                IBattleUnit iUI = battleHuman.GetUI();
                                battleHuman.PlayDeadMinion();
                                iUI.showDamageUI(
                                    diffusionDamages[i],
                                    diffusionPlayDamages[i],
                                    () =>
                                    {
                                        if (
                                            battleHuman.getHp() <= 0
                                            && !battleHuman.hasPlayedDead
                                        )
                                        {
                                            battleHuman.hasPlayedDead = true;
                                            battleHuman.kill(null);
                                        }
                                    },
                                    diffusionBuff.buffIcon,
                                    false
                                );
                                // Refreshes the HP bar to match the synced state, alongside the
                                // damage number shown above.
                                iUI.RefreshHp(0);
                                battleHuman.PlayImpact107Action();
                            }
                        }
                    }

                    // The ghost tip uses the miss skin, so it reads as a miss rather than a damage
                    // number.
                    if (showImpactAnimGhost)
                    {
                        t?.GetUI()
                            .showHurtText(
                                LanguageManager.Instance.GetLanguageText(
                                    "impact_tip_ghost"
                                ),
                                DamageUI.missSkin
                            );
                    }

                    // Started as a separate coroutine and not awaited, so the endFlags wait below
                    // does not cover it.
                    if (param.Impact102AnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact102AnimParam.ExecuteAnim());
                    }
                }
                else if (confImpact.type == (int)ImpactType.RECOVER)
                {
                    // The heal number and its recover animation appear only when
                    // MBattleUnitRecoverAnimParam is present, while the hit effect always plays.
                    t?.SyncWithLogic(impactAnimParam.t);

                    if (param.MBattleUnitRecoverAnimParam != null)
                    {
                        // Not awaited: the recover animation runs alongside the skillRecover
                        // number, which shows RealRecover.
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(param.MBattleUnitRecoverAnimParam.ExecuteAnim());

                        float time = 0f;
                        if (confImpact.cutTime.Length > 0)
                        {
                            time = confImpact.cutTime[0];
                        }
                        
                        t?.GetUI()
                            .skillRecover(
                                param.MBattleUnitRecoverAnimParam.RealRecover, 
                                confImpact.delayTime,
                                hitTime: time
                            );
                    }
                   
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null,
                        whiteCallback
                    );
                }
                else if (confImpact.type == (int)ImpactType.POWER)
                {
                    // A positive power calls addPowerMovie(0); zero or a negative value calls
                    // reducePowerMovie with its magnitude. For example, power -3 reduces by 3, and
                    // power 0 reduces by 0.
                    t?.SyncWithLogic(impactAnimParam.t);
                    int power = impactAnimParam.power;
                    if (power > 0)
                    {
                        t?.addPowerMovie(0);
                    }
                    else
                    {
                        t?.reducePowerMovie(Mathf.Abs(power));
                    }

                    // Both follow-up animations are optional and are started without waiting.
                    if (impactAnimParam.MBattleUnitAddPowerAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(impactAnimParam.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                    }

                    if (impactAnimParam.BattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(impactAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                    
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null,
                        whiteCallback
                    );
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF)
                { //清除buff
                    // Clearing needs a live unit, so with no target nothing is cleared and no
                    // effect is shown.
                    if (t != null)
                    {
                        t.SyncWithLogic(impactAnimParam.t);
                        t.clearBuff();
                        t.refreshBuffUI();
                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null,
                            whiteCallback
                        );
                    }
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF)
                { //清除减益buff
                    if (t != null)
                    {
                        t.SyncWithLogic(impactAnimParam.t);
                        t.clearDebuff();
                        t.refreshBuffUI();
                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null,
                            whiteCallback
                        );
                    }
                }
                else if (confImpact.type == (int)ImpactType.REVIVE)
                { //复活 没有受过治疗的才可以复活
                    // Synced whether or not the revive goes ahead; the movie and the effect play
                    // only when canCanRevive is true.
                    t?.SyncWithLogic(impactAnimParam.t);
                    if(impactAnimParam.canCanRevive)
                    {
                        t?.reviveMovie(impactAnimParam.reviveHp);
                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null
                        );
                    }
                }
                else if (HotBattleUtils.isBuffType(confImpact.buffGroup))
                {
                    // Buff-type impacts play their grouped animations and wait for them to finish
                    // before the endFlags check.
                    yield return param.sameTimeShow.ExecuteAnim();
                }
                else if (confImpact.type == (int)ImpactType.ADD_ATTACK_ROUND) //重置匹配
                {
                    t?.SyncWithLogic(impactAnimParam.t);
                    // Only a BattleEnemy has a round to refresh; other targets get just the
                    // effect.
                    var enemy = t as BattleEnemy;
                    if (enemy != null)
                    {
                        enemy.refreshRound();
                    }

                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null
                    );
                }
                else if (confImpact.type == (int)ImpactType.RESET_MATCH)
                { //重置三连排列
                    // Resets the board through Calculate4 right away. The friend version waits on
                    // ResetMatch3Anim instead.
                    HotSingleton<Calculate4>.Instance.ResetMatch3();
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null
                    );
                }
                else
                {
                    // Any other type falls back to its grouped sameTimeShow animation.
                    yield return param.sameTimeShow.ExecuteAnim();
                }
            }
            else
            {
                // A failed impact still shows its hit effect, and its grouped animation runs
                // without being awaited.
                MatchEffectManager.showSKillEffect(
                    t,
                    confImpact.hitEffect[0],
                    confImpact.delayEffect2,
                    null
                );

                HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                    .StartCoroutine(param.sametimeShow.ExecuteAnim());
            }

            // Checks once per frame until every entry in endFlags is true.
            while (true)
            {
                bool isContinue = true;
                for (int i = 0; i < endFlags.Length; i++)
                {
                    if (!endFlags[i])
                    {
                        isContinue = false;
                        break;
                    }
                }

                if (isContinue)
                {
                    break;
                }

                yield return null;
            }

            // Runs last, so DoEffectAnim counts this target done only after the waits above.
            callback();
        }

        /// <summary>
        /// Plays one friendly target's impact. With no target or no impact config, it runs callback
        /// at once and ends. Unlike the enemy version it has no bullet stage, and it waits on the
        /// board animations for RESET_MATCH and RANDOM_MATCHITEM_COLOR.
        /// </summary>
        public IEnumerator SkillEffectFriendAnim(
            BattleItemSkillEffectFriendAnimParam param,
            Action callback
        )
        {
            //-----------开始播放表现-----------
            BattleHuman t = battleModel.GetBattleHuman(param.t);

            if (t == null)
            {
                callback?.Invoke();
                yield break;
            }

            int impact = param.impactFriend;
            var confImpact = ConfImpact.Get(impact);
            if (confImpact == null)
            {
                callback?.Invoke();
                yield break;
            }

            // delayEffect is in milliseconds; zero skips the wait.
            if (confImpact.delayEffect != 0)
            {
                yield return new WaitForSeconds(confImpact.delayEffect * 0.001f);
            }

            if (param.success)
            {
                if (confImpact.type == (int)ImpactType.HURT)
                {
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                }
                else if (confImpact.type == (int)ImpactType.RECOVER)
                {
                    // Same flow as the enemy recover branch: sync, an optional recover animation
                    // and heal number, then the effect with a white flash.
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                    t?.SyncWithLogic(impactAnimParam.t);

                    if (param.MBattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(param.MBattleUnitRecoverAnimParam.ExecuteAnim());

                        float time = 0f;
                        if (confImpact.cutTime.Length > 0)
                        {
                            time = confImpact.cutTime[0];
                        }

                        t?.GetUI()
                            .skillRecover(
                                param.MBattleUnitRecoverAnimParam.RealRecover,
                                confImpact.delayTime,
                                hitTime: time
                            );
                    }

                    // Inline copy of the white flash: cutTime[0] seconds, or 0 when cutTime is
                    // empty.
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null,
                        () =>
                        {
                            float time = 0f;
                            if (confImpact.cutTime.Length > 0)
                            {
                                time = confImpact.cutTime[0];
                            }

                            t.GetUI().ShowWhiteColor(time);
                        }
                    );
                }
                else if (confImpact.type == (int)ImpactType.POWER)
                {
                    // Positive power adds, and zero or negative power reduces by its magnitude;
                    // for example, -2 reduces by 2.
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                    t?.SyncWithLogic(impactAnimParam.t);
                    int power = impactAnimParam.power;
                    if (power > 0)
                    {
                        t?.addPowerMovie(0);
                    }
                    else
                    {
                        t?.reducePowerMovie(Mathf.Abs(power));
                    }

                    if (impactAnimParam.MBattleUnitAddPowerAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(impactAnimParam.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                    }
                    // Started without waiting, like the power animation above.
                    if (impactAnimParam.BattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(impactAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null,
                        () =>
                        {
                            float time = 0f;
                            if (confImpact.cutTime.Length > 0)
                            {
                                time = confImpact.cutTime[0];
                            }

                            t.GetUI().ShowWhiteColor(time);
                        }
                    );
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF)
                { //清除buff
                    // Sync, then clear all buffs and redraw the buff icons before the effect
                    // plays.
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                    if (t != null)
                    {
                        t.SyncWithLogic(impactAnimParam.t);
                        t.clearBuff();
                        t.refreshBuffUI();
                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null,
                            () =>
                            {
                                float time = 0f;
                                if (confImpact.cutTime.Length > 0)
                                {
                                    time = confImpact.cutTime[0];
                                }

                                t.GetUI().ShowWhiteColor(time);
                            }
                        );
                    }
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF)
                { //清除减益buff
                    // Same as the clear-buff branch, but only debuffs are removed.
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                    if (t != null)
                    {
                        t.SyncWithLogic(impactAnimParam.t);
                        t.clearDebuff();
                        t.refreshBuffUI();
                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null,
                            () =>
                            {
                                float time = 0f;
                                if (confImpact.cutTime.Length > 0)
                                {
                                    time = confImpact.cutTime[0];
                                }

                                t.GetUI().ShowWhiteColor(time);
                            }
                        );
                    }
                }
                else if (confImpact.type == (int)ImpactType.REVIVE)
                { //复活 没有受过治疗的才可以复活
                    // Unlike the enemy branch, t.revive(reviveHp) is called before the sync and
                    // the movie. t is non-null here because of the early return above.
                    ImpactAnimParam impactAnimParam = param.impactAnimParam;
                    if(impactAnimParam.canCanRevive)
                    {
                        int reviveHp = impactAnimParam.reviveHp;
                        t.revive(reviveHp);

                        t.SyncWithLogic(impactAnimParam.t);
                        t.reviveMovie(reviveHp);

                        MatchEffectManager.showSKillEffect(
                            t,
                            confImpact.hitEffect[0],
                            confImpact.delayEffect2,
                            null
                        );
                    }
                }
                else if (HotBattleUtils.isBuffType(confImpact.buffGroup))
                {
                    yield return param.sameTimeShow.ExecuteAnim();
                }
                else if (confImpact.type == (int)ImpactType.RESET_MATCH)
                { //重置三连排列
                    // The effect starts first, then the coroutine waits for the board reset built
                    // from resetMatch3AnimParam.
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null
                    );

                    yield
                        return
                            HotSingleton<Calculate4>.Instance.ResetMatch3Anim(param.resetMatch3AnimParam);
                    
                }
                else if (confImpact.type == (int)ImpactType.RANDOM_MATCHITEM_COLOR)
                {
                    // The effect starts first, then the coroutine waits for the recoloring
                    // described by randomMatchItemColorAnimParam.
                    MatchEffectManager.showSKillEffect(
                        t,
                        confImpact.hitEffect[0],
                        confImpact.delayEffect2,
                        null
                    );
                    yield
                        return
                            HotSingleton<Calculate4>.Instance.RandomMatchItemColorAnim(param.randomMatchItemColorAnimParam);
                }
                else
                {
                    // Any other type falls back to its grouped sameTimeShow animation.
                    yield return param.sameTimeShow.ExecuteAnim();
                }
            }
            else
            {
                // On failure the effect still plays; the Impact87 animation, when present, is
                // started without waiting.
                MatchEffectManager.showSKillEffect(
                    t,
                    confImpact.hitEffect[0],
                    confImpact.delayEffect2,
                    null
                );
                if (param.Impact87AnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(param.Impact87AnimParam.ExecuteAnim());
                }

            }

            // The early exits above use callback?.Invoke, while this final call invokes callback
            // directly.
            callback();
        }

        /// <summary>
        /// Schedules two timers and returns at once. The death timer fires after bulletTime +
        /// maxDelayTime, plus 1000 milliseconds when haveDeadEnemy is set. The realm-skill check
        /// fires after bulletTime + maxDelayTime. Example: bulletTime 500, maxDelayTime 0 and a
        /// dead enemy give deaths at 1.5 seconds and the realm check at 0.5 seconds.
        /// </summary>
        public IEnumerator PlaySkillAnimImp(BattleItemSkillDoEffectAnimParam param)
        {
            bool haveDeadEnemy = param.haveDeadEnemy;
            float waitTime = 0;
            if (haveDeadEnemy)
            {
                waitTime += 1000;
            }
            waitTime += this.confSkill.bulletTime + this.maxDelayTime;
            
            // Each dead snapshot's unit is synced and killed; units not found are skipped.
            UnityUtil.SetTimeOut(waitTime * 0.001f, () =>
            {
                if (param.deadUnitSnapshot != null)
                {
                    foreach (var deadSnapshot in param.deadUnitSnapshot)
                    {
                        BattleHuman deadHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(deadSnapshot);
                        // The null-conditional sync runs before the null check, so a missing unit
                        // is skipped without error.
                        deadHuman?.SyncWithLogic(deadSnapshot);
                        if (deadHuman == null)
                        {
                            continue;
                        }
                        deadHuman.kill(null);
                    }
                }
            });

            // Takes back the extra second, so the realm check is not delayed by the death wait.
            if (haveDeadEnemy)
            {
                waitTime -= 1000;
            }

            UnityUtil.SetTimeOut(waitTime * 0.001f, () =>
            { 
                if (param.checkRealMSkillAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine
                        (HotSingleton<BattleManager>.Instance.CheckRealmSkillAnim(param.checkRealMSkillAnimParam));
                }

            });

            // Nothing is awaited here; DoEffectAnim finishes while both timers are still pending.
            yield break;
        }
    }

}
