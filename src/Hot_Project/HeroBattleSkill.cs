/*
 * Plays battle-logic results back as Unity coroutine animations. Each animation-parameter class
 * implements ExecuteAnim: it looks up the live BattleHuman or minion through BattleManager's
 * battleInfo, syncs it with a logic snapshot, then triggers effects, UI refreshes or nested
 * parameters. HeroBattleSkill is built by GetOneHeroBattleSkill and initialised from a
 * BattleSkillDoEffectAnimParam. Its DoEffectAnim awaits RunImpactsAnim, which plays friend and
 * enemy effects in a configured order and counts the ones still running. SkillEffectEnemyAnim
 * waits for bullets through WaitForBulletAnim and bulletFly, then branches on hit, success and
 * impact type. SyncBuffAnimParamManager is a shared queue: RunImpactsAnim enqueues one buff
 * refresh per enemy effect, and each SkillEffectEnemyAnim dequeues at its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project {

    /// <summary>
    /// Applies one buff snapshot to a unit's view. It then awaits sametimeShow and each chained
    /// buff parameter in turn, so the whole chain plays sequentially.
    /// </summary>
    public class BattleUnitAddBuffAnimParam : AnimParamBase {

        public BattleUnitSnapshot Target;
        public BattleBuffSnapshot BattleBuffSnapshot;

        public AnimParam4SameTimeShow sametimeShow = new AnimParam4SameTimeShow();

        public List<BattleUnitAddBuffAnimParam> AddBuffAnimParam = new List<BattleUnitAddBuffAnimParam>();

        /// <summary>
        /// Ordering number taken from the shared AnimParam4Buffs.IndexGenerator when the object is
        /// built. ExecuteAnim only ever moves the target's own index upward to this value.
        /// </summary>
        public int index4BuffsRefresh = -1;

        public BattleUnitAddBuffAnimParam() {
            index4BuffsRefresh = AnimParam4Buffs.IndexGenerator.GetIndex();
        }

        public override IEnumerator ExecuteAnim() {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
            var counter = 0;
            // The unit may not exist in the view yet, so the lookup is retried after 1-second
            // waits. The first lookup happens before the loop. Then counter runs 0→4 with a wait
            // and lookup each pass, giving at most 4 waits (about 4 s) and 5 lookups. If the unit
            // is still missing, the buff is skipped, but sametimeShow and the chained parameters
            // still run.
            while (target == null) {
                if (counter > 3) {
                    break;
                }
                yield return new WaitForSeconds(1);
                target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
                counter++;
            }

            if (target != null) {
                // Raises the unit's refresh index when this parameter's index is equal or newer,
                // so an older parameter never lowers it.
                if (target.index4BuffsRefresh <= index4BuffsRefresh) {
                    target.index4BuffsRefresh = index4BuffsRefresh;
                }
                target.SyncWithLogic(Target);
                // Units with hp at or below 0 get no buff or UI refresh, though their state was
                // still synced just above.
                if (target.getHp() > 0) {
                    var battleBuffSnapshot = BattleBuffSnapshot;
                    var battleBuffById = target.GetBattleBuffById(battleBuffSnapshot.id);
                    // Matches by buff id. A new id adds a BattleBuff; an existing id resyncs that
                    // buff and replays its effect, so the same id is never added twice.
                    if (battleBuffById == null) {
                        var buff = new BattleBuff(battleBuffSnapshot);
                        target.addBuff(buff);
                    } else {
                        battleBuffById.SyncWithLogic(battleBuffSnapshot);
                        target.AddBuffEffect(battleBuffById);
                    }
                    target.refreshBuffUI();
                }
            }

            if (sametimeShow != null) {
                // Yielding the nested IEnumerator makes Unity wait for it to finish before the
                // chained buffs start.
                yield return sametimeShow.ExecuteAnim();
            }

            if (AddBuffAnimParam != null) {
                foreach (var addBuffAnimParam in AddBuffAnimParam) {
                    yield return addBuffAnimParam.ExecuteAnim();
                }
            }

        }
    }


    /// <summary>
    /// Plays a unit's or minion's death together with its side effects. Everything except the hurt
    /// list is launched as an independent coroutine on battleScene and is not awaited, so
    /// ExecuteAnim finishes in the frame it is called.
    /// </summary>
    public class BattleUnitDeadAnimParam : AnimParam4Recursion {

        public bool IsRunning;

        public BattleUnitSnapshot DeadBattleUnitSnapshot;

        public BattleMinionSnapshot DeadMinionBattleUnitSnapshot;

        public BattleUnitAddBuffAnimParam deadTransferBuff ;

        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public Impact187AnimParam MinionDeadImpact187AnimParam ;

        public Impact210AnimParam MinionDeadImpact210AnimParam ;

        public RecoverHpAndPowerAnimParam MinionDeadImpact365AnimParam ;

        public AnimParam4SameTimeShow MinionDeadSkill = new AnimParam4SameTimeShow();

        public BattleSkillDoEffectAnimParam MinionDeadSkill359 ;

        public BattleSkillDoEffectAnimParam DeadSkillDoEffectParam ;

        public BattleSkillDoEffectAnimParam ActiveSkillAttackDoEffectParam ;

        public List<HurtDataAnimParam> hurtDataAnimParamList ;

        public override IEnumerator ExecuteAnim() {
            // Each optional parameter is copied to a local and its field is nulled before
            // starting, so a later ExecuteAnim on this instance does not start it again.
            // MinionDeadSkill, MinionDeadSkill359 and sameTimeShow are not cleared and start on
            // every call.
            if (DeadSkillDoEffectParam != null) {
                var param = DeadSkillDoEffectParam;
                DeadSkillDoEffectParam = null;
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }

            if (ActiveSkillAttackDoEffectParam != null) {
                var param = ActiveSkillAttackDoEffectParam;
                ActiveSkillAttackDoEffectParam = null;
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            
            if (MinionDeadImpact187AnimParam != null) {
                var param = MinionDeadImpact187AnimParam;
                MinionDeadImpact187AnimParam = null;
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            
            if (MinionDeadImpact210AnimParam != null) {
                var param = MinionDeadImpact210AnimParam;
                MinionDeadImpact210AnimParam = null;
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            
            if (MinionDeadImpact365AnimParam != null) {
                var param =MinionDeadImpact365AnimParam;
                MinionDeadImpact365AnimParam = null;
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            
            if (MinionDeadSkill != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MinionDeadSkill.ExecuteAnim());
            }

            if (MinionDeadSkill359 != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MinionDeadSkill359.ExecuteAnim());
            }
    
            // Syncs the dead unit's view with its final snapshot before kill(). A unit that cannot
            // be found is skipped, but the snapshot field is still consumed.
            if (DeadBattleUnitSnapshot != null) {
                var snapshot = DeadBattleUnitSnapshot;
                DeadBattleUnitSnapshot = null;
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(snapshot);
                battleHuman?.SyncWithLogic(snapshot);
                if (battleHuman != null) {
                    battleHuman.kill();
                }
            }

            // Same consume-sync-kill sequence as above, for a minion resolved through GetMinion.
            if (DeadMinionBattleUnitSnapshot != null) {

                var snapshot = DeadMinionBattleUnitSnapshot;
                DeadMinionBattleUnitSnapshot = null;
                BattleMinionData battleMinionData = HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(snapshot);
                battleMinionData?.SyncWithLogicMinionData(snapshot);
                if (battleMinionData != null) {
                    battleMinionData.kill();
                }
            }

            // The transferred buff starts only after the kills above have been issued.
            if (deadTransferBuff != null) {
                var transferBuff = deadTransferBuff;
                deadTransferBuff = null;
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(transferBuff.ExecuteAnim());
            }

            if (sameTimeShow != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }

            if (hurtDataAnimParamList != null) {
                // For each hurt entry, a unit that cannot be found is skipped. Otherwise the code
                // syncs it, starts its hurt animation if one is present, and shows damage numbers
                // from the impact's hit count, hit time and delay. It then refreshes the hp bar
                // and plays the hurt movie.
                for (int i = 0; i < hurtDataAnimParamList.Count; i++) {
                    var p = hurtDataAnimParamList[i];
                    var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(p.hurtTarget);
                    var impact = p.confImpact;
                    if (battleHuman == null) {
                        continue;
                    }

                    battleHuman?.SyncWithLogic(p.hurtTarget);
                   if (p.BattleUnitHurtAnimParam != null) {
                       HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                           BattleHuman.BattleUnitHurtAnim(p.BattleUnitHurtAnimParam, impact));
                   }

                    battleHuman?.GetUI()
                        .skillHurt(impact, impact.hitNum,  impact.hitTime, impact.delayTime, p.damage, p.playDamage,
                        null, null,impact.buffIcon,"");

                    battleHuman?.GetUI().RefreshHp();
                    
                    battleHuman?.HurtMovie(null);
                }
            }
            // Ends at once; all the work above was only started, never waited on.
            yield break;

        }
    }

    /// <summary>
    /// Starts every dead-minion parameter in the list as its own parallel coroutine and does not
    /// wait for them. A null list ends immediately, and null entries are skipped.
    /// </summary>
    public class EnemyMinionAbsorbCureAnimParam : AnimParamBase {

        public List<BattleUnitDeadAnimParam> DeadMinionBattleUnitSnapshotList;

        public override IEnumerator ExecuteAnim() {
            if (DeadMinionBattleUnitSnapshotList == null) {
                yield break;
            }

            for (int i = 0; i < DeadMinionBattleUnitSnapshotList.Count; i++) {
                var param = DeadMinionBattleUnitSnapshotList[i];
                if (param != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
        }
    }


    /// <summary>
    /// Pushes the current and maximum power to the S2 skill full-energy display in one step, with
    /// no waiting.
    /// </summary>
    public class AnimParam4S2SkillCurPower : AnimParamBase {

        public int curPower;
        public int maxPower;

        public override IEnumerator ExecuteAnim() {
            HotSingleton<BattleManager>.Instance.BattleScene.UpdateS2Skill4FullEnergy(curPower, maxPower);
            yield break;
        }
    }


    /// <summary>
    /// Scene-wide FIFO of buff-refresh parameters, shared between RunImpactsAnim (which enqueues)
    /// and SkillEffectEnemyAnim (which dequeues).
    /// </summary>
    public class SyncBuffAnimParamManager : HotSingleton<SyncBuffAnimParamManager> {

        private Queue<AnimParamBase> animParamQueue = new Queue<AnimParamBase>();

        public void EnqueueData(AnimParamBase data) {
            animParamQueue.Enqueue(data);
        }

        /// <summary>
        /// Hands back an item only when exactly one is queued. With more, it discards the head and
        /// returns null. Example with 3 queued: the first call drops one and returns null, the
        /// second does the same, and the third returns the last one. An empty queue returns null.
        /// </summary>
        public AnimParamBase DequeueData() {
            if (animParamQueue.Count > 0) {
                if (animParamQueue.Count == 1) {
                    return animParamQueue.Dequeue();
                }else{
                    animParamQueue.Dequeue();
                    return null;
                }
            }
            return null;
        }

        public void ClearData() {
            animParamQueue.Clear();
        }
    }
    
    /// <summary>
    /// View-side driver for one skill use. It is configured by InitData, then played through
    /// DoEffectAnim or RunImpactsAnim, with per-instance memory of bullets already flown and misses
    /// already shown.
    /// </summary>
    public class HeroBattleSkill {

        public bool IsUsed = false;
        private BattleModel battleModel;
        private ConfSkill confSkill;
        public BattleHuman mine;
        private int level;
        /// <summary>
        /// Chooses how a miss on a hurt impact is shown: deferred through skillHurt's callback when
        /// false, or shown immediately when true.
        /// </summary>
        private bool commonAttack;
        public BattleHuman _selectedTarget;
        private bool _isEnemy = false;
        public bool NotShowAnim = false;
        /// <summary>
        /// Skill sn values whose type 3 or 4 bullet has already flown in this instance. Later
        /// single-wave flights of the same skill skip the flight and call the arrive callback at
        /// once.
        /// </summary>
        private Dictionary<int, int> bullet3Dic = new Dictionary<int, int>();
        /// <summary>
        /// Units that already showed the miss text through this instance, so the text appears at
        /// most once per unit per skill use.
        /// </summary>
        private Dictionary<BattleHuman, bool> HitAddMissList = new Dictionary<BattleHuman, bool>();

        /// <summary>
        /// Resolves the caster from the snapshot and delegates to the full InitData. It then
        /// resolves the selected target only when one is given, and copies the enemy side and the
        /// NotShowAnim flag from the parameter.
        /// </summary>
        public void InitData(BattleModel model, BattleSkillDoEffectAnimParam param) {
            var origin = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.origin);
            InitData(model, param.confSkill, origin , param.SkillLevel, null, param.CommonAttack);
            if (param.selectTarget != null) {
                _selectedTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(param.selectTarget);
            }

            _isEnemy = param.IsEnemy;
            NotShowAnim = param.NotShowAnim;
        }

        public void InitData(BattleModel battleModel, ConfSkill confSkill, BattleHuman mine, int level,
            Action completeCallBack, bool commonAttack,int callBackTime = 0 , int extraParam = 0) {
            // Sets the application-wide frame rate on every initialisation, not just for this
            // skill.
            Application.targetFrameRate = 60;
            this.confSkill = confSkill;
            this.mine = mine;
            this.level = level;
            this.battleModel = battleModel;
            this.commonAttack = commonAttack;
        }

        /// <summary>
        /// Chooses the realm screen effect by randomSkillIndex: 0, 1 and 2 pick screenEffect,
        /// screenEffect2 and screenEffect3. Any other index leaves 0, and nothing plays.
        /// </summary>
        public void PlayTotemAnim(BattleHuman selectedTarget, int randomSkillIndex) {
            if (this.NotShowAnim) {
                return;
            }
            var screenEffect = 0;
            switch (randomSkillIndex) {
                case 0:
                    screenEffect = this.confSkill.screenEffect;
                    break;
                case 1:
                    screenEffect = this.confSkill.screenEffect2;
                    break;
                case 2:
                    screenEffect = this.confSkill.screenEffect3;
                    break;
            }

            if (screenEffect != 0) {
                // Placement by screenEffectPos: 0 is the fixed point (0,0,10), 1 the caster's
                // skill start point, 2 the enemy skill point, 3 the enemy or hero skill point by
                // side, 4 the selected target's point. Any other value stays at Vector3.zero.
                var screenEffectPos = Vector3.zero;
                if (this.confSkill.screenEffectPos == 0) {
                    screenEffectPos = new Vector3(0.0f, 0.0f, 10.0f);
                }else if (this.confSkill.screenEffectPos == 1) {
                    screenEffectPos = this.mine.getSkillStartPoint();
                } else if (this.confSkill.screenEffectPos == 2) {
                    screenEffectPos = HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint;
                }else if (confSkill.screenEffectPos == 3) {
                    if (_isEnemy) {
                        screenEffectPos = HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint;
                    } else {
                        screenEffectPos =HotSingleton<BattleManager>.Instance.battleInfo.heroSkillPoint;
                    }
                }else if (this.confSkill.screenEffectPos == 4) {
                    // Mode 4 requires a non-null selectedTarget.
                    screenEffectPos = selectedTarget.getSkillStartPoint();
                }
                
                MatchEffectManager.ShowTotemEffect(_isEnemy, screenEffectPos, screenEffect, this.confSkill.screenTimeLast, this.confSkill.screenTime, ()=>{
                });
            }
        }

        /// <summary>
        /// Flies the impact's bullets toward t and signals arrival. waveNum 0 calls the arrive
        /// callback straight away. waveNum 1 flies one wave using the first bullet id. waveNum
        /// above 1 schedules one wave per index, and only wave 0 carries the arrive callback.
        /// </summary>
        private void bulletFly(BattleHuman t, ConfSkill confSkill, ConfImpact bulletImpact, Action arriveCallBack = null) {
            ConfImpact confImpact = bulletImpact;
            if (confImpact.waveNum == 0) {
                EventHelper.Instance.Do(arriveCallBack);
            } else if (confImpact.waveNum == 1) {
                HotConfBullet bullet = HotConfBullet.Get(confImpact.bulletID[0]);
                // Type 3 and 4 bullets fly only once per skill sn in this instance; repeat
                // requests arrive immediately without a flight.
                if (bullet.type == 3 || bullet.type == 4) {
                    if (!bullet3Dic.ContainsKey(confSkill.sn)) {
                        bullet3Dic.Add(confSkill.sn, 1);
                        BattleSkillBulletWave bulletWave = new BattleSkillBulletWave(this.mine, t, confSkill, confImpact, arriveCallBack);
                        bulletWave.doFly();
                    } else {
                        EventHelper.Instance.Do(arriveCallBack);
                    }
                } else {
                    BattleSkillBulletWave bulletWave = new BattleSkillBulletWave(this.mine, t, confSkill, confImpact, arriveCallBack);
                    bulletWave.doFly();
                }
            } else if (confImpact.waveNum > 1) {
                // Example: waveNum 3 with waveTime [0,200,400] launches waves at 0 s, 0.2 s and
                // 0.4 s, and the caller resumes when wave 0 arrives. The other waves show
                // hitEffect[i] on arrival, so hitEffect and waveTime need at least waveNum
                // entries.
                for (int i = 0; i < confImpact.waveNum; i++) {
                    BattleSkillBulletWave bullectWave = null;
                    if (i == 0) {
                        bullectWave = new BattleSkillBulletWave(this.mine, t, confSkill, confImpact, arriveCallBack, i);
                    } else {
                        int splitImpact = confImpact.hitEffect[i];
                        bullectWave = new BattleSkillBulletWave(this.mine, t, confSkill, confImpact, () => {
                            MatchEffectManager.showSKillEffect(t, splitImpact, 0, this.mine);
                        }, i);
                    }
                    // Each timeout closure captures the wave built in its own iteration.
                    var wave = bullectWave; 

                    TimeUtil.SetTimeOut(confImpact.waveTime[i] / 1000f, () => { wave.doFly(); });
                }
            }
        }
        
        /// <summary>
        /// Always builds a new instance, because the null check runs on a fresh local.
        /// </summary>
        public static HeroBattleSkill GetOne() {
            HeroBattleSkill o = null;
            if (o == null) {
                o = new HeroBattleSkill();
            }
            return o;
        }

        /// <summary>
        /// Returns null when the parameter or its origin snapshot is missing. It syncs the caster's
        /// view with the snapshot before initialising, and passes battleInfo in as the BattleModel.
        /// </summary>
        public static HeroBattleSkill GetOneHeroBattleSkill(BattleSkillDoEffectAnimParam param) {

            if (param == null) {
                return null;
            }
            var battleInfo = HotSingleton<BattleManager>.Instance.battleInfo;
            if (param.origin == null) {
                return null;
            }

            var origin = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.origin);
            origin?.SyncWithLogic(param.origin);

            var one = HeroBattleSkill.GetOne();
            one.InitData(battleInfo, param);
            return one;
        }

        /// <summary>
        /// Plays a whole skill result in a fixed order. First it floats the skill name, starts the
        /// pre-impact show and awaits the impacts and the random-skill parameters. Then it starts
        /// the kill animations, realm check and same-time show in parallel, plays the power gain,
        /// and plays the totem effect last.
        /// </summary>
        public IEnumerator DoEffectAnim(BattleSkillDoEffectAnimParam param) {
            BattleModel.LogInfo("DoEffectAnim");
            if (param == null) {
                yield break;
            }
            

            if (confSkill != null) {
                //被动技能不在这里飘字 被动技能是播放曝光 不要冲突
                if (param != null && !param.CommonAttack && mine != null) {
                    // The skill name is floated only for a non-minion caster whose main skill id
                    // equals this skill, and only when the skill is neither its talent skill nor
                    // its equipment talent skill.
                    if (!mine.IsMinion &&
                        mine.TalentsSkillId != confSkill.sn && 
                        mine.GetEquipmentSkillTalentId() != confSkill.sn &&
                         mine.GetSkillId() == confSkill.sn ) {
                        if (!mine.IsEnemy) {
                            // 我方英雄主动技播放时候，我方队列进行飘字操作
                            NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_SKILL_NAME", confSkill.name);
                        } else {
                            // 敌方英雄主动技播放时候，敌方队列进行飘字操作
                            (mine as BattleEnemy).ShowSkillName(confSkill.name);
                        }  
                    }    
                }
            }

            if (param.sameShowParamBeforeImpact != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameShowParamBeforeImpact.ExecuteAnim());
            }
            
            if (param.battleSkillRunImpactsAnimParam != null) {
                yield return RunImpactsAnim(param.battleSkillRunImpactsAnimParam);
            }
            

            if (param.randomSkillParams != null) {
                yield return param.randomSkillParams.ExecuteAnim();
            }

            // KillEnemies and KillHeroes are read without a null check, so both lists must exist.
            // Their entries start in parallel and are not awaited.
            for (int i = 0; i < param.KillEnemies.Count; i++) {
                var enemy = param.KillEnemies[i];
                if (enemy != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(enemy.ExecuteAnim());
                }
            }

            for (int i = 0; i < param.KillHeroes.Count; i++) {
                var hero = param.KillHeroes[i];
                if (hero != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(hero.ExecuteAnim());
                }
            }
            if (param.MCheckRealMSkillAnimParam != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(HotSingleton<BattleManager>.Instance.CheckRealmSkillAnim(param.MCheckRealMSkillAnimParam));
            }
            if (param.sameShowParam != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameShowParam.ExecuteAnim());
            }

            // Syncs the target and starts its power animation, and plays the power movie only when
            // power is positive. It then shows the first hit effect, after which the unit flashes
            // white for cutTime[0], or 0 when cutTime is empty. hitEffect must have at least one
            // entry.
            if (param.addPowerDataAnimParam != null && param.addPowerDataAnimParam.target != null) {
                BattleHuman target = HotSingleton<BattleManager>.Instance.GetBattleHuman(param.addPowerDataAnimParam.target);
                target?.SyncWithLogic(param.addPowerDataAnimParam.target);
                var power = param.addPowerDataAnimParam.power;

                if (param.addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        param.addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
                }

                if (power > 0) {
                    target?.addPowerMovie();
                }
                var confImpact = param.addPowerDataAnimParam.confImpact;
                MatchEffectManager.showSKillEffect(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, () => {
                    var durationTime = 0f;
                    if (confImpact.cutTime.Length > 0) {
                        durationTime = confImpact.cutTime[0];
                    }
                    target?.GetUI().ShowWhiteColor(durationTime);
                });
            }

            // Only realm skills play the totem screen effect.
            if (param.isRealm) {
                PlayTotemAnim(_selectedTarget, param.randomSkillIndex);
            }

        }

        /// <summary>
        /// Plays every per-target effect of a skill and returns when they are done. Each non-null
        /// friend or enemy effect increments counter, and its completion callback decrements it.
        /// After the chase attack and the impact-18 and impact-403 parameters, the method polls
        /// until counter reaches 0, giving up after 10 s. sameTimeShowSkillHurt is started without
        /// a null check and must be present.
        /// </summary>
        public IEnumerator RunImpactsAnim(BattleSkillRunImpactsAnimParam param) {
            BattleModel.LogInfo("RunImpactsAnim");
            bool hit = param.hit != 0;
            if (param.Impact222AnimParamList != null) {
                battleModel.battleScene.StartCoroutine(param.Impact222AnimParamList.ExecuteAnim());
            }
            
            battleModel.battleScene.StartCoroutine(param.sameTimeShowSkillHurt.ExecuteAnim());
            int counter = 0;
            if (param.isShowFriendFirst ) {
                //友方先播放
                if (param.BattleSkillSkillEffectFriends != null) {
                    var friendCount = param.BattleSkillSkillEffectFriends.Count;
                    for (int i = 0; i < friendCount; i++) {
                        var friend = param.BattleSkillSkillEffectFriends[i];
                        if (friend != null) {
                            counter++;
                            // The closure captures the local counter, so its decrement is seen by
                            // the wait loop at the end of this method.
                            friend.callBack += () => {
                                counter--;
                            };
                            battleModel.battleScene.StartCoroutine(friend.ExecuteAnim());
                            // Waiting one frame after each start staggers parallel effects by a
                            // frame apiece.
                            yield return null;
                        }
                    }
                }

                //敌方后播放
                if (param.battleSkillSkillEffectEnemys != null) {
                    var enemyCount = param.battleSkillSkillEffectEnemys.Count;
                    for (int i = 0; i < enemyCount; i++) {
                        var enemy = param.battleSkillSkillEffectEnemys[i];
                        if (enemy != null) {
                            counter++;
                            
                            if (param.sameTimeShowRefreshBuff != null) {
                                // One buff refresh is enqueued per enemy effect and paired with
                                // the dequeue at the end of SkillEffectEnemyAnim. With three
                                // parallel effects all queued before any finishes, the first two
                                // finishers discard an item each and only the last plays the
                                // refresh.
                                HotSingleton<SyncBuffAnimParamManager>.Instance.EnqueueData(param.sameTimeShowRefreshBuff);
                            }
                            
                            // QueuePlay makes this effect finish completely before the next target
                            // starts; otherwise it runs in parallel with the others.
                            if (enemy.QueuePlay) {
                                yield return this.SkillEffectEnemyAnim(enemy, () => {
                                    // Equivalent to counter--, and it runs on the shared captured
                                    // local.
                                    int b = counter;
                                    counter = b - 1;
                                });
                            } else {
                                battleModel.battleScene.StartCoroutine(this.SkillEffectEnemyAnim(enemy, () => {
                                    int b = counter;
                                    counter = b - 1;
                                }));
                                yield return null;
                            }
                        }
                    }
                }
            } else {
                //敌方先播放
                if (param.battleSkillSkillEffectEnemys != null) {
                    var enemyCount = param.battleSkillSkillEffectEnemys.Count;
                    for (int i = 0; i < enemyCount; i++) {
                        var enemy = param.battleSkillSkillEffectEnemys[i];
                        if (enemy != null) {
                            counter++;
                            if (param.sameTimeShowRefreshBuff != null) {
                                HotSingleton<SyncBuffAnimParamManager>.Instance.EnqueueData(param.sameTimeShowRefreshBuff);
                            }
                            if (enemy.QueuePlay) {
                                yield return this.SkillEffectEnemyAnim(enemy, () => {
                                    int b = counter;
                                    counter = b - 1;
                                });
                            } else {
                                battleModel.battleScene.StartCoroutine(this.SkillEffectEnemyAnim(enemy, () => {
                                    int b = counter;
                                    counter = b - 1;
                                }));   
                                yield return null;
                            }

                            
                        }
                    }
                }
                

                //友方后播放
                if (param.BattleSkillSkillEffectFriends != null) {
                    var friendCount = param.BattleSkillSkillEffectFriends.Count;
                    for (int i = 0; i < friendCount; i++) {
                        var friend = param.BattleSkillSkillEffectFriends[i];
                        if (friend != null) {
                            counter++;
                            friend.callBack += () => {
                                counter--;
                            };
                            battleModel.battleScene.StartCoroutine(friend.ExecuteAnim());
                            yield return null;
                        }
                    }
                }
            }

            if (param.skillChaseAttackAnimParam != null) {
                // Delays the chase attack by skillDelayTime milliseconds; for example, 500 gives
                // 0.5 s.
                yield return new WaitForSeconds(param.skillDelayTime / 1000f);
                yield return param.skillChaseAttackAnimParam.ExecuteAnim();
                
            }
            if (param.impact18SkillAnimParam != null) {
                yield return param.impact18SkillAnimParam.ExecuteAnim();
            }

            if (param.impact403AnimParam != null) {
                yield return param.impact403AnimParam.ExecuteAnim();
            }

            // Measured with Time.time, so the 10 s limit follows scaled game time. On timeout the
            // method logs an error and returns with effects possibly still running.
            var startTime = Time.time;
            while (counter > 0) {
                if (Time.time - startTime >= 10.0f) {
                    LogUtil.LogError("等待超时 Wait for time put !");
                    break; 
                }
                yield return null;
            }
            
        }

        /// <summary>
        /// Plays one impact on one target and must call callBack on every path so RunImpactsAnim's
        /// counter drops. An unknown impact id calls back at once. t may be null, in which case the
        /// bullet wait is skipped and the UI calls below do nothing.
        /// </summary>
        private IEnumerator SkillEffectEnemyAnim(BattleSkillSkillEffectEnemyAnimParam param, Action callBack) {
            BattleModel.LogInfo($"SkillEffectEnemyAnim:{param.impactEnemy}");
            HotLog.Info(("#战斗# 播放技能效果,impact:{0}"), param.impactEnemy);
            var impact = ConfImpact.Get(param.impactEnemy);
            if (impact == null) {
                callBack();
                yield break;
            }
            var t = HotSingleton<BattleManager>.Instance.GetBattleHuman(param.t);
            yield return WaitForBulletAnim(param.BulletAnimParam, t);
            if (param.hit) {
                if (param.success) {
                    // Hurt types await the immediate hurt, then the after-hurt show, which must be
                    // non-null.
                    if (GameConstants.IMPACT_HURT_LIST.Contains(impact.type)) {
                        if (param.ImmediateHurtSkillAnimParam != null) {
                            yield return param.ImmediateHurtSkillAnimParam.ExecuteAnim();
                        }

                        yield return param.sameTimeShowAfterHurt.ExecuteAnim();
                        
                    } else if ((impact.type == (int)ImpactType.RECOVER) || (impact.type == (int)ImpactType.Impact424)) {
                        // Heal numbers appear only when MImpact47AnimParam is set, even though the
                        // recover animation itself always starts here.
                        if (param.impactAnimParam.BattleUnitRecoverAnimParam != null) {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                param.impactAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                        
                            if (param.impactAnimParam.BattleUnitRecoverAnimParam.MImpact47AnimParam != null) {
                                
                                var recoveData = param.impactAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                                var durationTime = 0f;
                                if (impact.cutTime.Length > 0) {
                                    durationTime = impact.cutTime[0];
                                }
                                var buffIcon = string.IsNullOrEmpty(impact.buffIcon) ? "" : impact.buffIcon;

                                // The buff icon stays hidden unless the recover was reset by
                                // impact 450 and the impact defines an icon. The icon lasts
                                // cutTime[0], or 0 when cutTime is empty.
                                var hideBuffIcon = true;
                                if (param.impactAnimParam.BattleUnitRecoverAnimParam.IsSuccessResetByImpact450 && !string.IsNullOrEmpty(impact.buffIcon)) {
                                    buffIcon = impact.buffIcon;
                                    hideBuffIcon = false;
                                }

                                t?.GetUI().skillRecover(recoveData, impact.delayTime, null, buffIcon, durationTime, "huixue_fnt", hideBuffIcon);
                            }
                           
                        }
                    } else if (impact.type == (int)ImpactType.REVIVE) {
                        if (t != null) {
                            // Revive hp is num plus a percentage of max hp at this skill level.
                            // Example: level 2, num [100,200], rate [10,20], max hp 5000 gives 200
                            // + 5000*20/100 = 1200. level must be at least 1 and within both
                            // arrays.
                            var hp = Mathf.FloorToInt(impact.num[level - 1] +
                                                      t.getMaxHp() * impact.rate[level - 1] / 100);
                            t.revive(hp);
                            t.reviveMovie(hp);
                            MatchEffectManager.showSKillEffect(t, impact.hitEffect[0], impact.delayEffect2, null);
                        }
                    } else {
                        // Red-dot impacts play their own same-time show and then still go through
                        // the type lookup below.
                        if (impact.type == (int)ImpactType.Impact436_RedDot) {
                            if (param.impactAnimParam.sameTimeShow != null) {
                                yield return param.impactAnimParam.sameTimeShow.ExecuteAnim();
                            }
                        }
                        
                        // Remaining impact types play whatever parameter is registered for their
                        // type; a type with no entry plays nothing.
                        if (param.ShowSkillImpactAnimDict.TryGetValue(impact.type, out var skillImpactAnimParam)) {
                            yield return skillImpactAnimParam.ExecuteAnim();
                        }
                    }
                } else {
                    // Hit but not successful: the code awaits the success-check animation, and any
                    // power gain attached to it starts in parallel.
                    yield return param.CheckSkillEffectSuccessAnimParam.ExecuteAnim();
                    if (param.MAddPowerWhenDodgeAnimParam != null) {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MAddPowerWhenDodgeAnimParam.ExecuteAnim());
                    }
                }
            } else {
                // Not hit: the hit effect is shown only when the impact has no talentRate entries.
                if (impact.talentRate.Length <= 0) {
                    if (impact.hitEffect.Length > 0) {
                        MatchEffectManager.showSKillEffect(t, impact.hitEffect[0], impact.delayEffect2, this.mine);
                    }
                }
                if (GameConstants.IMPACT_HURT_LIST.Contains(impact.type)) {
                    if (!commonAttack) {
                        // On a skill (not common) attack, the miss text waits for skillHurt's
                        // callback; damage values of -1 are passed in for this case.
                        t?.GetUI().skillHurt(impact, impact.hitNum, impact.hitTime, impact.delayTime, -1, -1, () => {
                            if (!HitAddMissList.ContainsKey(t)) {
                                HitAddMissList[t] = true;
                                t.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_miss"),
                                    DamageUI.missSkin, true);
                            }

                        });
                    } else {
                        if (t != null) {
                            if (!HitAddMissList.ContainsKey(t)) {
                                HitAddMissList[t] = true;
                                t?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_miss"),
                                    DamageUI.missSkin, true);
                            }
                        }
                    }
                } else {
                    // Non-hurt impacts show the miss text only when they have no talentRate
                    // entries and the target exists.
                    if ((impact.talentRate.Length <= 0) && (t != null)) {
                        if (!HitAddMissList.ContainsKey(t)) {
                            HitAddMissList[t] = true;
                            t?.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_miss"),
                                DamageUI.missSkin, true);
                        }
                    }
                }

                if (param.sameShowParam != null) {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.sameShowParam.ExecuteAnim());
                }
            }

            // Takes the paired buff refresh from the shared queue; see DequeueData for when this
            // returns null.
            var syncBuffAnimParam = HotSingleton<SyncBuffAnimParamManager>.Instance.DequeueData();
            if (syncBuffAnimParam != null) {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(syncBuffAnimParam.ExecuteAnim());
            }

            callBack();
        }

        /// <summary>
        /// Waits until the impact visually lands on t. It first staggers by bulletGap milliseconds
        /// times t.GetPosition; for example, gap 100 at position 2 waits 0.2 s. With bullets, it
        /// then waits DelayHitTime, flies, polls for arrival, and waits delayHitTime. delayEffect
        /// is always waited last.
        /// </summary>
        private IEnumerator WaitForBulletAnim(BulletAnimParam param, BattleHuman t) {
            BattleModel.LogInfo("WaitForBulletAnim");
            if (param == null) {
                yield break;
            }

            if (t == null) {
                yield break;
            }
            
            ConfImpact confImpact = param.ConfImpact;
            if (confImpact.bulletID.Length > 0) {
                if (confImpact.bulletGap > 0) {
                    yield return new WaitForSeconds(confImpact.bulletGap / 1000.0f * t.GetPosition);
                }
                yield return new WaitForSeconds(param.DelayHitTime / 1000.0f);
                
                bool hasArrived = false;
                bulletFly(t, confSkill, confImpact, () => {
                                            hasArrived = true;
                                        });
                // The loop ends only when bulletFly invokes the arrive callback.
                while (!hasArrived) {
                    yield return null;
                }
                yield return new WaitForSeconds(param.delayHitTime / 1000.0f);
            } else {
                if (confImpact.bulletGap > 0) {
                    yield return new WaitForSeconds(confImpact.bulletGap / 1000.0f * t.GetPosition);
                }
            }
            yield return new WaitForSeconds(confImpact.delayEffect / 1000.0f);
        }

    }
}
