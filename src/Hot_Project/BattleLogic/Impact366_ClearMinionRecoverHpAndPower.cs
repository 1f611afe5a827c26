/*
 * Clears the target's friendly minions and observers and, for each of those minions, restores HP
 * and power to every friend of the acting unit. It then packages the results for playback. Execute
 * runs the battle logic and calls LoginFun for each friend, collecting each
 * RecoverHpAndPowerAnimParam into one AnimParam4SameTimeShow. The returned Impact366AnimParam
 * holds a snapshot of the target, that group, and the minion-list refresh animation. Its
 * ExecuteAnim plays the refresh and hit effect first and then starts the grouped recovery
 * animations. Logic state changes at once inside Execute, while the anim params carry snapshots
 * for the view side.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact366_ClearMinionRecoverHpAndPower : ImpactFuncInterface
    {
        private static Impact366_ClearMinionRecoverHpAndPower instance;

        /// <summary>
        /// mine supplies the friends who are restored, and t supplies the minions and observers
        /// that are cleared; confImpact.data2 and data3 are passed on to LoginFun.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, int elementReflectBuff, int elementPCount, bool isProtect,
            AbstractBattleUnit t, ConfImpact confImpact,BattleLogicModel Model)
        {
            // -1 in both element counts with isProtect false lets the impact run; any count of 0
            // or above, or isProtect, returns null with nothing changed.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
                return null;

            AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
            // Recovery and the minion clear happen only when t has friendly minions; with none,
            // observers are still cleared and the minion list is still refreshed.
            if (t.getFriendMinionList().Count > 0)
            {
                List<AbstractBattleUnit> units = mine.getFriends();
                // The outer loop only counts minions, so each friend is restored once per minion:
                // 2 minions and 3 friends give 6 LoginFun calls and 6 entries in sameTimeShow.
                for(int minionIdx=0;minionIdx<t.getFriendMinionList().Count;minionIdx++)
                {
                    for (int i = 0; i < units.Count; i++)
                    {
                        var animparam =this.LoginFun(units[i],confImpact,Model);
                        sameTimeShow.Add(animparam);
                    }
                }
                // Minions are cleared only after the loop, whose bound reads the live minion count
                // on every pass.
                t.minionClear(ClearType.Friend);
            }

            if (t.getObserverList().Count > 0)
            {
                t.observerClear();
            }

            // RefreshMinionList runs after both clears, and its RefreshMinionListAnimParam is read
            // into the result right after it.
            t.RefreshMinionList();
            
            Impact366AnimParam animParam = new Impact366AnimParam()
            {
                t = BattleUnitSnapshot.Allocate(t),
                ConfImpact = confImpact,
                RefreshMinionListAnimParam = t.RefreshMinionListAnimParam,
                SameTimeShow = sameTimeShow
            };
            return animParam;
        }

        /// <summary>
        /// Restores data2 HP to a unit that can recover, and 0 otherwise, though Recover is still
        /// called. It then adds the power that BattleLogicUtils.getAddPower derives from data3. The
        /// power part is applied and recorded only when that power is above 0, so
        /// addPowerDataAnimParam can stay null.
        /// </summary>
        public object LoginFun(AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel Model)
        {
            RecoverHpAndPowerAnimParam animParam = new RecoverHpAndPowerAnimParam();
            int val = 0;
            if (target.isCanRecoverHp())
            {
                val = confImpact.data2;
            }

            target.Recover(val, RecoverType.RecoverSkill);
            animParam.recoverDataAnimParam = new RecoverDataAnimParam()
            {
                recover = val,
                confImpact = confImpact,
                target = BattleUnitSnapshot.Allocate(target),
                BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam
            };

            //修改仇恨机制
            int power = BattleLogicUtils.getAddPower(target, confImpact.data3, Model);
            if (power > 0)
            {
                target.AddPower(power);
                animParam.addPowerDataAnimParam = new AddPowerDataAnimParam()
                {
                    power = power,
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(target),
                    BattleUnitAddPowerAnimParam = target.MBattleUnitAddPowerAnimParam
                };
            }

            //动画参数生成，逻辑执行，一整个标记快照，服务器就是保存buff使用效果
            animParam.t = BattleUnitSnapshot.Allocate(target);
            return animParam;
        }

        /// <summary>
        /// Created on first call and reused afterwards; Execute and LoginFun keep all per-call data
        /// in locals, so the one instance carries no battle state.
        /// </summary>
        public static Impact366_ClearMinionRecoverHpAndPower getInstance()
        {
            if (instance == null)
            {
                instance = new Impact366_ClearMinionRecoverHpAndPower();
            }

            return instance;
        }
    }

    /// <summary>
    /// Filled by Execute; t, the target snapshot, comes from the base class.
    /// </summary>
    public class Impact366AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;
        public AnimParam4SameTimeShow SameTimeShow;

        /// <summary>
        /// Stops when the target has no BattleHuman; otherwise it syncs the view to the snapshot
        /// before playing anything.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);

            ConfImpact confImpact = ConfImpact;
            // delayEffect2 is in milliseconds, so 500 waits 0.5 seconds before the refresh and
            // effect. A value of 0 or below plays them at once; both branches otherwise run the
            // same steps.
            if (confImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                if (RefreshMinionListAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }

                target.PlayDeadObserver();
                // hitEffect[0] requires at least one configured hit effect.
                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
            }
            else
            {
                if (RefreshMinionListAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                target.PlayDeadObserver();
                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
            }

            // The recovery group starts after the refresh and effect, so when there is a delay it
            // also waits delayEffect2.
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
        }
    }

    /// <summary>
    /// Holds one unit's recovery record and an optional power record, as built by LoginFun.
    /// </summary>
    public class RecoverHpAndPowerAnimParam : BaseBattleImpactAnimParam
    {
        public RecoverDataAnimParam recoverDataAnimParam;
        public AddPowerDataAnimParam addPowerDataAnimParam;

        /// <summary>
        /// Plays the heal part first and then the power part, each on the BattleHuman found from
        /// that part's own snapshot.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
                yield break;

            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);

            #region 治疗相关动画执行
            if (recoverDataAnimParam != null)
            {
                RecoverDataAnimParam recoverAnimItem = recoverDataAnimParam;
                BattleHuman recoverTarget =
                    HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverAnimItem.target);
                if (recoverTarget != null)
                {
                    recoverTarget.SyncWithLogic(recoverAnimItem.target);
                    if (recoverAnimItem.BattleUnitRecoverAnimParam != null)
                    {
                        // The heal number is shown only while the synced unit is alive, but the
                        // unit's recover animation is started either way.
                        if (recoverTarget.getHp() > 0)
                        {
                            int realRecoverHp = recoverAnimItem.BattleUnitRecoverAnimParam.RealRecover;
                            recoverTarget.GetUI().skillRecover(realRecoverHp,
                                recoverAnimItem.confImpact.delayTime, null, recoverAnimItem.confImpact.buffIcon
                                , 0f, "huixue_fnt", false);
                        }

                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            recoverAnimItem.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }

            //充能相关行为
            if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null)
            {
                BattleHuman addpowerTarget =
                    HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);
                addpowerTarget?.SyncWithLogic(addPowerDataAnimParam.target);
                int realPower = addPowerDataAnimParam.power;
                if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addPowerDataAnimParam
                        .BattleUnitAddPowerAnimParam.ExecuteAnim());
                }

                // addPowerMovie is triggered only for a positive power amount.
                if (realPower > 0)
                {
                    addpowerTarget?.addPowerMovie(0);
                }

                ConfImpact conf = addPowerDataAnimParam.confImpact;
                MatchEffectManager.showSKillEffect(addpowerTarget, conf.hitEffect[0], conf.delayEffect2, null,
                    new System.Action(() =>
                    {
                        float whiteTime = 0f;
                        // The white flash lasts cutTime[0] when cutTime has entries and 0 when it
                        // is empty; the value is read inside the callback when the effect invokes
                        // it.
                        if (conf.cutTime.Length > 0)
                        {
                            whiteTime = conf.cutTime[0];
                        }

                        addpowerTarget?.GetUI().ShowWhiteColor(whiteTime);
                    }));
            }

            #endregion
        }
    }
}
