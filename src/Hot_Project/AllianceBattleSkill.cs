/*
 * Plays an alliance skill in a battle in two stages. doEffect sorts the caster's side into living
 * and dead allies, picks opposing targets for each configured impact, logs the cast and announces
 * its name, then schedules realm effects and skillComplete after a delay made from the skill's
 * bullet time and maxDelayTime. DoEffectAnim is the presentation stage: it starts
 * SkillEffectEnemyAnim and SkillEffectFriendAnim as parallel coroutines, one per prepared
 * parameter, waits until each has reported back, then plays realm and kill animations. The
 * per-impact coroutines raise maxDelayTime, which later doEffect calls on the same instance read,
 * and bulletFly flies bullets and reports arrival through a callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// Holds per-cast state, so one instance serves one skill configuration; the lists are rebuilt
    /// by each doEffect call, while maxDelayTime and bullet3Dic carry over between calls.
    /// </summary>
    public class AllianceBattleSkill {

        /// <summary>
        /// Passed as the first argument to every BattleSkillBulletWave that bulletFly creates.
        /// </summary>
        private BattleAllianceSkillItem mine = new BattleAllianceSkillItem();

        private BattleModel battleModel;
        private ConfSkill confSkill;
        private int level;
        /// <summary>
        /// Invoked at most once, by skillComplete, which then clears it.
        /// </summary>
        private System.Action completeCallBack;
        private List<BattleHuman> targets;           // 对哪些目标有效果
        private List<BattleHuman> friends;           // 我的队友
        private List<BattleHuman> deadFriends;       // 已经死亡的友军
        /// <summary>
        /// Filled by BattleManager.CheckRealmSkill during doEffect and run in list order when the
        /// result delay ends.
        /// </summary>
        private List<System.Action> effects_realm = new List<System.Action>();

        /// <summary>
        /// Only the two animation coroutines raise this, to the largest delayTime + delayEffect +
        /// delayEffect2 they have seen; nothing lowers it, so it starts at 0 and keeps its peak
        /// across casts on this instance.
        /// </summary>
        private int maxDelayTime = 0;                // 为伤害最大延迟时间
        /// <summary>
        /// True means the caster fights on the enemy side: its friends are enemies and its targets
        /// are living heroes; false swaps the two sides.
        /// </summary>
        private bool IsEnemy = true;

        
        public int skillFunType = 0;
            
        /// <summary>
        /// Keys are skill sn values; a key is added the first time a Buqi1 or Buqi2 bullet flies
        /// for that skill, and since the dictionary is never cleared, later calls on this instance
        /// skip the flight.
        /// </summary>
        private Dictionary<int, int> bullet3Dic = new Dictionary<int, int>();    // 物理性类型bullet1的子弹飞出几次

        /// <summary>
        /// Only stores its arguments; nothing is selected or scheduled until doEffect runs.
        /// </summary>
        public AllianceBattleSkill(BattleModel battleModel, ConfSkill confSkill,BattleAllianceSkillItem mine, System.Action completeCallBack, bool isEnemy = true, int level = 1, int skillType = 0) {
            this.confSkill = confSkill;
            IsEnemy = isEnemy;
            this.level = level;
            this.completeCallBack = completeCallBack;
            this.battleModel = battleModel;
            this.skillFunType = skillType;

        }

        /// <summary>
        /// 实施技能
        /// </summary>
        /// <returns></returns>
        public AllianceBattleSkill doEffect(BattleHuman selectedTarget) {

            // Fresh lists on each call, so a second cast does not inherit the allies sorted by the
            // first.
            friends = new List<BattleHuman>();
            deadFriends = new List<BattleHuman>();
            if (!IsEnemy) {
                List<BattleHeroData> heroDataList = battleModel.GetAllHerosData();
                for (int i = 0; i < heroDataList.Count; i++) {
                    BattleHeroData hero = heroDataList[i];
                    if (hero != null) {
                        // Units with hp at or below zero go to deadFriends, which only Impact18
                        // friend impacts draw from; null entries are dropped.
                        if (hero.getHp() <= 0)
                            deadFriends.Add(hero);
                        else
                            friends.Add(hero);
                    }
                }
                // Opponents are taken only from the living enemies, so dead units are never enemy
                // targets.
                targets = battleModel.getAliveEnemiesHuman();
            }
            else {
                List<BattleEnemy> enemyDataList = battleModel.getAllEnemies();
                for (int i = 0; i < enemyDataList.Count; i++) {
                    BattleEnemy enemy = enemyDataList[i];

                    if (enemy != null) {
                        if (enemy.getHp() <= 0)
                            deadFriends.Add(enemy);
                        else
                            friends.Add(enemy);
                    }

                }
                targets = battleModel.getAliveHerosHuman();
            }

            // The logged array ends with the caster side (1 for an enemy caster, 2 for a hero
            // caster), the skill sn and the level.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.NewSkillLog,
                new int[] { -1, -1, IsEnemy == true ? 1 : 2, confSkill.sn, level });

            NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_ALLIANCE_SKILL_NAME", confSkill.name);

            bool canSlow = false;

            // The completion callback is empty; the context is only used to count how many units
            // the selections below touch.
            CallBackContext cc = new CallBackContext();
            cc.Init((obj) => {
            }, this);

                // targetEnemy and impactEnemy are read as parallel arrays: entry j of one pairs
                // with entry j of the other, so impactEnemy must be at least as long.
                if (confSkill.targetEnemy != null && confSkill.targetEnemy.Length > 0) {

                    HotBattleUtils.GetBulletImpact(confSkill.impactEnemy);

                    int[] targetEnemy = confSkill.targetEnemy;
                    for (int j = 0; j < targetEnemy.Length; j++) {
                        int targetType = targetEnemy[j];
                        int impactId = confSkill.impactEnemy[j];
                        ConfImpact curImpact = ConfImpact.Get(impactId);
                        // CutTime and PassiveCutTime impacts take no part in target selection and
                        // are skipped.
                        if (curImpact.type == (int)TagEnum.ImpactType.CutTime || curImpact.type == (int)TagEnum.ImpactType.PassiveCutTime)
                            continue;

                        List<BattleHuman> list = HotBattleUtils.selectTargets(targets, selectedTarget, targetType, curImpact);

                        if (list.Count > 0) {
                            // The first chosen unit becomes the new selectedTarget, so each later
                            // target type and the friend selection below work from it rather than
                            // from the caller's choice.
                            selectedTarget = list[0];
                            cc.addAmount(list.Count);
                        }

                        // canSlow turns true if any selected enemy is already at zero hp or below;
                        // it adds a second to the result delay.
                        for (int i = 0; i < list.Count; i++) {
                            if (list[i] is BattleEnemy) {
                                if (list[i].getHp() <= 0) {
                                    canSlow = true;
                                }
                            }
                        }
                    }
                }

            // Same parallel-array pairing as the enemy loop; here a missing impact config is
            // skipped as well.
            if (confSkill.targetFriend != null && confSkill.targetFriend.Length > 0) {

                int[] targetFriend = confSkill.targetFriend;
                for (int j = 0; j < targetFriend.Length; j++) {
                    int targetType = targetFriend[j];
                    int impactId = confSkill.impactFriend[j];
                    ConfImpact curImpact = ConfImpact.Get(impactId);
                    if (curImpact == null || curImpact.type == (int)TagEnum.ImpactType.CutTime || curImpact.type == (int)TagEnum.ImpactType.PassiveCutTime)
                        continue;
                    // Impact18 selects from the dead allies and every other impact from the living
                    // ones; the flag is also passed on so the selector knows which set it has.
                    bool getDeadFriends = curImpact.type == (int)TagEnum.ImpactType.Impact18;
                    List<BattleHuman> list = HotBattleUtils.selectFriends(getDeadFriends ? deadFriends : friends, selectedTarget, selectedTarget, targetType, getDeadFriends);
                    if (list.Count > 0) cc.addAmount(list.Count);
                }
            }

            // Cleared first because CheckRealmSkill fills the list by reference and would
            // otherwise add to the actions of an earlier cast.
            effects_realm.Clear();
            HotSingleton<BattleManager>.Instance.CheckRealmSkill(ref effects_realm);
            
            float delayShowResult = 0;
            
            // Delay in milliseconds: with canSlow true, bulletTime 500 and maxDelayTime 300, it
            // comes to 1000 + 500 + 300 = 1800 ms, which the timeout below gets as 1.8 s.
            if (canSlow) delayShowResult += 1000;
            delayShowResult += confSkill.bulletTime + maxDelayTime;
            // The callback reads effects_realm when the delay ends, so the list must not be
            // refilled by another cast before then.
            UnityUtil.SetTimeOut(delayShowResult * 0.001f, () =>
            {                 
                for (int i = 0; i < effects_realm.Count; i++)
                {
                    EventHelper.Instance.Do(effects_realm[i]);
                }
                // skillComplete is queued after all realm actions, so the caller's completion
                // callback comes last.
                EventHelper.Instance.Do<AllianceBattleSkill>(this.skillComplete, this);
            });

            return this;
        }


        /// <summary>
        /// Flies the bullet of the skill's enemy impact at t and signals arrival through
        /// arriveCallBack; the number of waves decides how.
        /// </summary>
        private void bulletFly(BattleHuman t, ConfSkill confSkill, System.Action arriveCallBack = null) {
            ConfImpact bulletImpact = HotBattleUtils.GetBulletImpact(confSkill.impactEnemy);
            // With zero waves the arrival callback fires at once, so a waiting coroutine goes on
            // without any bullet shown.
            if (bulletImpact.waveNum == 0) { // 如果无子弹，则调用回调即成功
                EventHelper.Instance.Do(arriveCallBack);
            }
            else if (bulletImpact.waveNum == 1) { // 单发子弹，从技能目标
                HotConfBullet bulletConfig = HotConfBullet.Get(bulletImpact.bulletID[0]);
                if (bulletConfig.type == (int)TagEnum.BulletType.Buqi1
                    || bulletConfig.type == (int)TagEnum.BulletType.Buqi2) { // 斧头和旋刃回来那颗逻辑上特殊处理，相同命中效果编号对应的ConfImpact中的伤害排在最后的一次伤害处理
                    // Only the first Buqi1 or Buqi2 flight per skill sn on this instance shows a
                    // bullet; every later call just reports arrival at once.
                    if (!bullet3Dic.ContainsKey(confSkill.sn)) {
                        bullet3Dic.Add(confSkill.sn, 1);
                        BattleSkillBulletWave newBulletWave = new BattleSkillBulletWave(mine, t, confSkill, bulletImpact, arriveCallBack, 0);
                        newBulletWave.doFly();
                    }
                    else {
                        EventHelper.Instance.Do(arriveCallBack);
                    }
                }
                else {
                    BattleSkillBulletWave bulletWave = new BattleSkillBulletWave(mine, t, confSkill, bulletImpact, arriveCallBack, 0);
                    bulletWave.doFly();
                }
            }
            else if (bulletImpact.waveNum > 1) { // 单次同目标多段子弹
                // Each wave i needs entries at index i in hitEffect and waveTime, so both arrays
                // must hold at least waveNum items.
                for (int i = 0; i < bulletImpact.waveNum; i++) {
                    BattleSkillBulletWave bullectWave;
                    if (i == 0) {
                        // Only wave 0 carries the arrival callback, so a caller waiting on arrival
                        // resumes when the first wave lands, not the last.
                        bullectWave = new BattleSkillBulletWave(mine, t, confSkill, bulletImpact, arriveCallBack, i);
                    }
                    else {
                        // Later waves just show their own hit effect on t when they arrive; hitEff
                        // and bullectWave are declared inside the loop, so each timeout captures
                        // its own wave.
                        int hitEff = bulletImpact.hitEffect[i];
                        bullectWave = new BattleSkillBulletWave(mine, t, confSkill, bulletImpact,
                            () =>
                            {
                                MatchEffectManager.showSKillEffect(t, hitEff);
                            }, i);
                    }

                    // waveTime is in milliseconds; for example waveTime {0, 200, 400} starts the
                    // three waves at 0 s, 0.2 s and 0.4 s.
                    TimeUtil.SetTimeOut(bulletImpact.waveTime[i] / 1000f, () =>
                    {
                        bullectWave.doFly();
                    });
                }
            }
            
        }


        /// <summary>
        /// Clears the callback after one call, so repeated completions are ignored.
        /// </summary>
        public void skillComplete(object obj) {
            if (completeCallBack != null) {
                completeCallBack();
                completeCallBack = null;
            }
        }
        
        // ------------------------------------------联盟技能表现层逻辑----------------------------------------------
        public IEnumerator DoEffectAnim(BattleAlllianceSkillDoEffectAnimParam param)
        {
            // Counts coroutines still running: each started enemy or friend animation raises
            // unDoCounter and lowers it through its callback, and the method continues only when
            // the count is back to zero. Null entries are skipped and not counted.
            int unDoCount = param.battleAllianceSkillEffectEnemys == null ? 0 : param.battleAllianceSkillEffectEnemys.Count;
            int unDoCounter = 0;
            for (int i = 0; i < unDoCount; i++) {
                BattleAllianceSkillEffectEnemyAnimParam enemyParam = param.battleAllianceSkillEffectEnemys[i];
                if (enemyParam == null) continue;

                // The count is raised before StartCoroutine because Unity runs a coroutine up to
                // its first yield at once, so a callback can fire before StartCoroutine returns;
                // raising it afterwards could let the count dip below zero.
                ++unDoCounter;
                battleModel.battleScene.StartCoroutine(SkillEffectEnemyAnim(enemyParam, () =>
                {
                    --unDoCounter;
                }));
            }
            // unDoCount is reused for the friend list, while unDoCounter keeps counting the enemy
            // coroutines too.
            unDoCount = param.battleAllianceSkillEffectFriends == null ? 0 : param.battleAllianceSkillEffectFriends.Count;
            for (int i = 0; i < unDoCount; i++) {
                BattleAllianceSkillEffectFriendAnimParam friendParam = param.battleAllianceSkillEffectFriends[i];
                if (friendParam == null) continue;

                ++unDoCounter;
                battleModel.battleScene.StartCoroutine(SkillEffectFriendAnim(friendParam, () =>
                {
                    --unDoCounter;
                }));
            }
            // Checks once per frame; this only ends if every started coroutine calls its callback.
            while(unDoCounter > 0)
            {
                yield return null;
            }
            // The realm animation is started and not waited for, so it overlaps the kill animation
            // below.
            if (param.checkRealMSkillAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(HotSingleton<BattleManager>.Instance.CheckRealmSkillAnim(param.checkRealMSkillAnimParam));
            }
            // The kill check animation is awaited, so DoEffectAnim ends only once it is done.
            yield return battleModel.CheckHumanKillAnim(param.checkHumanKillAnimParam);
        }

        /// <summary>
        /// Plays one enemy-side impact on one target: it waits for bullet and delay timing, skips a
        /// target that is already dead, then picks the animation by impact type when the impact
        /// landed, or the miss presentation when it did not. Every path calls callback exactly
        /// once, which DoEffectAnim relies on.
        /// </summary>
        public IEnumerator SkillEffectEnemyAnim(BattleAllianceSkillEffectEnemyAnimParam param, System.Action callback)
        {
            // An unknown impact still calls back, so the waiting counter in DoEffectAnim is
            // released.
            ConfImpact confImpact = ConfImpact.Get(param.impactEnemy);
            if (confImpact == null) {
                callback();
                yield break;
            }

            // t can be null, which is why the code below uses t?. throughout.
            BattleHuman t = battleModel.GetBattleHuman(param.t);
            bool success = param.success;
            ImpactAnimParam animParam = param.impactAnimParam;

            // For example delayTime 200, delayEffect 100 and delayEffect2 50 give 350, and
            // maxDelayTime becomes 350 if it was lower.
            int tempDelay = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
            if (tempDelay > maxDelayTime) {
                maxDelayTime = tempDelay;
            }

            // 有子弹时等待子弹到达
            if (confImpact.bulletID.Length > 0) {
                // bulletGap is a pause in milliseconds before the bullet is launched.
                if (confImpact.bulletGap > 0) {
                    yield return new WaitForSeconds(confImpact.bulletGap / 1000f);
                }
                // Set by the arrival callback of bulletFly; with several waves that is the first
                // wave's arrival.
                bool hasArrived = false;
                bulletFly(t, confSkill, () => {
                    hasArrived = true;
                });
                // Resumes on the first frame after arrival.
                while (!hasArrived) {
                    yield return null;
                }
            }
            else if (!param.isHaveBullet && confImpact.bulletGap > 0) {
                // Without a bullet in the config, the gap is still waited when the parameters say
                // the skill had no bullet either, keeping the timing in step.
                yield return new WaitForSeconds(confImpact.bulletGap / 1000f);
            }

            // delayEffect is waited here in milliseconds and is also part of the maxDelayTime sum
            // above.
            if (confImpact.delayEffect != 0) {
                yield return new WaitForSeconds(confImpact.delayEffect / 1000f);
            }

            // A dead target ends the animation early; for a null t the lifted comparison null <= 0
            // is false, so the code goes on.
            if (t?.getHp() <= 0) {
                callback();
                yield break;
            }

            // The branches are tried in order, so an impact type in the hurt list never reaches
            // the later branches, and one whose buffGroup counts as a buff is handled as a buff
            // before the AddAttackRound and ResetMatching checks.
            if (success) {
                // 伤害
                if (GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type)) {
                    // The visible unit is first synced to the logic snapshot, so the hurt
                    // animation shows the state after the hit.
                    t?.SyncWithLogic(param.t);
                    int damage = param.Damage;
                    int targetPlayDamage = param.TargetPlayDamage;
                    bool shareBuff = param.ShareBuff;
                    List<int> shareDamagePlay = param.ShareDamagePlay;
                    ConfImpact diffusionBuff = param.DiffusionBuff;
                    List<int> diffusionRealDamage = param.DiffusionRealDamage;
                    List<int> diffusionPlayDamage = param.DiffusionPlayDamage;
                    List<BattleUnitSnapshot> diffusionHurtTargets = param.DiffusionHurtTargets;
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                    // The finishing callback runs after the hurt display and plays the death
                    // handling.
                    t?.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, damage, targetPlayDamage, () => {
                        t?.PlayDeadMinion();
                        // hasPlayedDead makes kill run at most once, even if several impacts bring
                        // the same unit to zero.
                        if (t?.getHp() <= 0 && t != null && !t.hasPlayedDead) {
                            t.hasPlayedDead = true;
                            t.kill(null);
                        }
                    }, null, "", "");
                    t?.PlayImpact107Action();

                    // 分摊伤害
                    if (shareBuff) {
                        List<BattleHuman> shareTargets = new List<BattleHuman>();
                        for (int i = 0; i < shareTargets.Count; i++) {
                            BattleHuman e = shareTargets[i];
                            if (e != t) {
                                IBattleUnit unitUI = e.GetUI();
                                e.PlayDeadMinion();
                                unitUI.showDamageUI(shareDamagePlay[i], damage, () => {
                                    if (e.getHp() <= 0 && !e.hasPlayedDead) {
                                        e.hasPlayedDead = true;
                                    }
                                }, "", false, "");
                                e.PlayImpact107Action();
                            }
                        }
                    }

                    // 扩散伤害
                    if (diffusionBuff != null) {
                        // diffusionHurtTargets, diffusionRealDamage and diffusionPlayDamage are
                        // parallel lists: index i of each belongs to the same unit, so the damage
                        // lists must be as long as the target list.
                        List<BattleUnitSnapshot> diffusionTargets = diffusionHurtTargets;
                        if (diffusionTargets != null && diffusionTargets.Count > 0) {
                            for (int i = 0; i < diffusionTargets.Count; i++) {
                                BattleHuman diffusionTargetUnit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(diffusionTargets[i]);
                                diffusionTargetUnit?.SyncWithLogic(diffusionTargets[i]);
                                if (diffusionTargetUnit != null) {
                                    IBattleUnit unitUI = diffusionTargetUnit.GetUI();
                                    diffusionTargetUnit.PlayDeadMinion();
                                    unitUI.showDamageUI(diffusionRealDamage[i], diffusionPlayDamage[i], () => {
                                        // Here a unit at zero hp is only marked as dead-played;
                                        // kill is not called for it.
                                        if (diffusionTargetUnit.getHp() <= 0 && !diffusionTargetUnit.hasPlayedDead) {
                                            diffusionTargetUnit.hasPlayedDead = true;
                                        }
                                    }, "", false, "");
                                    unitUI.RefreshHp(0, false);
                                    diffusionTargetUnit.PlayImpact107Action();
                                }
                            }
                        }
                    }

                    // The Impact102 animation is queued through EventHelper and started on the
                    // battle scene, not waited for.
                    if (param.Impact102AnimParam != null) {
                        EventHelper.Instance.Do(() => {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.Impact102AnimParam.ExecuteAnim());
                        });
                    }
                }
                //治疗
                else if (confImpact.type == (int)TagEnum.ImpactType.RoleAddHP) {
                    // Heal, mana, attack, defence and revive branches sync from animParam.t, while
                    // the hurt branch uses param.t.
                    t?.SyncWithLogic(animParam.t);
                    if (param.MBattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitRecoverAnimParam.ExecuteAnim());
                        float cutTime = 0f;
                        // Only the first cutTime entry is used, and 0 when the array is empty.
                        if (confImpact.cutTime.Length > 0)
                            cutTime = confImpact.cutTime[0];
                        t?.GetUI().skillRecover(param.MBattleUnitRecoverAnimParam.RealRecover, confImpact.delayTime, null, "", cutTime, "huixue_fnt", true);
                    }
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                            float cutTime = 0f;
                            if (confImpact.cutTime.Length > 0)
                                cutTime = confImpact.cutTime[0];
                            t?.GetUI().ShowWhiteColor(cutTime);
                        });
                    }
                }
                //法术力
                else if (confImpact.type == (int)TagEnum.ImpactType.RoleMp) {
                    t?.SyncWithLogic(animParam.t);
                    int power = animParam.power;

                    if (animParam.MBattleUnitAddPowerAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                    }
                    if (animParam.BattleUnitRecoverAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                    if (animParam.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(animParam.BattleUnitHurtAnimParam, confImpact));
                    }
                    // A positive power plays the gain animation with 0; otherwise the drop is
                    // shown by magnitude, so power -3 gives reducePowerMovie(3) and power 0 gives
                    // reducePowerMovie(0).
                    if (power > 0) {
                        t?.addPowerMovie(0);
                    }
                    else {
                        t?.reducePowerMovie(Mathf.Abs(power));
                    }

                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                            float cutTime = 0f;
                            if (confImpact.cutTime.Length > 0)
                                cutTime = confImpact.cutTime[0];
                            t?.GetUI().ShowWhiteColor(cutTime);
                        });
                    }
                }
                //攻击力
                else if (confImpact.type == (int)TagEnum.ImpactType.RoleAtk) {
                    t?.SyncWithLogic(animParam.t);
                    t?.refreshBuffUI(); // 刷新buffer显示
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                            float cutTime = 0f;
                            if (confImpact.cutTime.Length > 0)
                                cutTime = confImpact.cutTime[0];
                            t?.GetUI().ShowWhiteColor(cutTime);
                        });
                    }
                }
                //防御力
                else if (confImpact.type == (int)TagEnum.ImpactType.RoleDef) {
                    t?.SyncWithLogic(animParam.t);
                    t?.refreshBuffUI(); // 刷新buffer显示
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                            float cutTime = 0f;
                            if (confImpact.cutTime.Length > 0)
                                cutTime = confImpact.cutTime[0];
                            t?.GetUI().ShowWhiteColor(cutTime);
                        });
                    }
                }
                // 复活
                else if (confImpact.type == (int)TagEnum.ImpactType.Revive)
                {
                    t?.SyncWithLogic(animParam.t);
                    // The revive animation plays only when the snapshot says the unit could be
                    // revived, with the hp it came back with.
                    if (animParam.canCanRevive)
                    {
                        t?.reviveMovie(animParam.reviveHp);
                        if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0)
                        {
                            MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                        }
                    }
                }
                else if (HotBattleUtils.isBuffType(confImpact.buffGroup))
                {
                    // Buff impacts wait until their add-buff animation finishes before calling
                    // back.
                    yield return param.ImpactAddBuffAnimParam.ExecuteAnim();
                }
                // 增加攻击回合
                else if (confImpact.type == (int)TagEnum.ImpactType.AddAttackRound) {
                    // A resisted AddAttackRound shows nothing; otherwise only enemies get their
                    // round refreshed, and heroes just see the effect.
                    if (!HotBattleUtils.ResistAddAttackRound(t, confImpact)) {
                        BattleEnemy enemy = t as BattleEnemy;
                        if (enemy != null) {
                            enemy.refreshRound();
                        }
                        if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                            MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                        }
                    }
                }
                //重置匹配方式
                else if (confImpact.type == (int)TagEnum.ImpactType.ResetMatching) {
                    // Resets the match state through Calculate4 before the effect is shown.
                    HotSingleton<Calculate4>.Instance.ResetMatch3();
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                    }
                }
                else {
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                        // Every other impact type uses showSKillEffectNew and waits for the shared
                        // simultaneous animation.
                        MatchEffectManager.showSKillEffectNew(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                    }
                    yield return param.sameTimeShow.ExecuteAnim();
                }
            }
            else {
                // A missed impact still shows its hit effect; the protect text appears only for
                // the ghost-skill case.
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                }
                if (param.IsGhostSkillLogic) {
                    EventHelper.Instance.Do(() => {
                        t?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_protect"), DamageUI.missSkin, false, null);
                    });
                }
                // Here the shared animation is started but not waited for, so callback runs
                // without waiting for it.
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
            }

            // Reached on every path that did not exit early, so the counter in DoEffectAnim is
            // always released.
            callback();
        }
        
        /// <summary>
        /// Plays one friend-side impact on one target; unlike the enemy version it waits for no
        /// bullet or delay and does not skip dead targets, which lets revive animations run. It
        /// still raises maxDelayTime and calls callback on every path.
        /// </summary>
        public IEnumerator SkillEffectFriendAnim(BattleAllianceSkillEffectFriendAnimParam param, System.Action callback)
        {
            BattleHuman t = battleModel.GetBattleHuman(param.t);
            ImpactAnimParam animParam = param.impactAnimParam;

            int impactFriend = param.impactFriend;

            ConfImpact confImpact = ConfImpact.Get(impactFriend);

            if (confImpact == null) {
                callback();
                yield break;
            }

            // Same delay sum as the enemy side, so friend impacts also lengthen the result delay
            // of later doEffect calls.
            int tempDelay = confImpact.delayTime + confImpact.delayEffect + confImpact.delayEffect2;
            if (tempDelay > maxDelayTime) {
                maxDelayTime = tempDelay;
            }
            
            // 无敌
            if (confImpact.type == (int)TagEnum.ImpactType.Invincibility) {
                // Invincibility reads hitEffect[0] without a length check, so such impacts need at
                // least one hit effect configured.
                MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                    float cutTime = 0f;
                    if (confImpact.cutTime.Length > 0)
                        cutTime = confImpact.cutTime[0];
                    t?.GetUI().ShowWhiteColor(cutTime);
                });
                yield return param.sameTimeShow.ExecuteAnim();
            }
            //治疗
            else if (confImpact.type == (int)TagEnum.ImpactType.RoleAddHP) {
                t?.SyncWithLogic(animParam.t);
                if (param.MBattleUnitRecoverAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitRecoverAnimParam.ExecuteAnim());
                    float cutTime = 0f;
                    if (confImpact.cutTime.Length > 0)
                        cutTime = confImpact.cutTime[0];
                    t?.GetUI().skillRecover(param.MBattleUnitRecoverAnimParam.RealRecover, confImpact.delayTime, null, "", cutTime, "huixue_fnt", true);
                }
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                        float cutTime = 0f;
                        if (confImpact.cutTime.Length > 0)
                            cutTime = confImpact.cutTime[0];

                        t?.GetUI().ShowWhiteColor(cutTime);
                    });
                }
                else {
                    // In the heal branch only, a missing hit effect is logged as an error; the
                    // heal itself still plays.
                    HotLog.Error("impactsn:{0}技能特效hitEffect没有配置!", confImpact.sn);
                }
            }
            //法术力
            else if (confImpact.type == (int)TagEnum.ImpactType.RoleMp) {
                t?.SyncWithLogic(animParam.t);
                int power = animParam.power;

                if (animParam.MBattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                }
                if (animParam.BattleUnitRecoverAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                }
                // Same rule as the enemy side: positive power plays the gain with 0, otherwise the
                // drop by its magnitude.
                if (power > 0) {
                    t?.addPowerMovie(0);
                }
                else {
                    t?.reducePowerMovie(Mathf.Abs(power));
                }

                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                        float cutTime = 0f;
                        if (confImpact.cutTime.Length > 0)
                            cutTime = confImpact.cutTime[0];
                        t?.GetUI().ShowWhiteColor(cutTime);
                    });
                }
            }
            //攻击力
            else if (confImpact.type == (int)TagEnum.ImpactType.RoleAtk) {
                t?.SyncWithLogic(animParam.t);
                t?.refreshBuffUI(); // 刷新buffer显示
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                        float cutTime = 0f;
                        if (confImpact.cutTime.Length > 0)
                            cutTime = confImpact.cutTime[0];
                        t?.GetUI().ShowWhiteColor(cutTime);
                    });
                }
            }
            //防御力
            else if (confImpact.type == (int)TagEnum.ImpactType.RoleDef) {
                t?.SyncWithLogic(animParam.t);
                t?.refreshBuffUI(); // 刷新buffer显示
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                        float cutTime = 0f;
                        if (confImpact.cutTime.Length > 0)
                            cutTime = confImpact.cutTime[0];
                        t?.GetUI().ShowWhiteColor(cutTime);
                    });
                }
            }
            // 复活
            else if (confImpact.type == (int)TagEnum.ImpactType.Revive)
            {
                t?.SyncWithLogic(animParam.t);
                if (animParam.canCanRevive)
                {
                    t?.reviveMovie(animParam.reviveHp);
                    if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0)
                    {
                        MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2);
                    }
                }
            }
            else if (HotBattleUtils.isBuffType(confImpact.buffGroup))
            {
                // On the friend side buff impacts wait for the shared simultaneous animation
                // instead of an add-buff animation.
                yield return param.sameTimeShow.ExecuteAnim();
            }
            //重置匹配方式
            else if (confImpact.type == (int)TagEnum.ImpactType.ResetMatching) {
                HotSingleton<Calculate4>.Instance.ResetMatch3();
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0) {
                    MatchEffectManager.showSKillEffect(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                }
            }
           else {

                // TimeImpactEnd impacts show no hit effect but still wait for the shared
                // animation.
                if (confImpact.hitEffect != null && confImpact.hitEffect.Length > 0 && confImpact.type != (int)TagEnum.ImpactType.TimeImpactEnd) {
                    MatchEffectManager.showSKillEffectNew(t, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                }

                yield return param.sameTimeShow.ExecuteAnim();
            }

            // Reached on every non-null path, so DoEffectAnim's counter drops for each friend
            // coroutine.
            callback();
        }
    }
}
