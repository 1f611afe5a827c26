/*
 * Turns lost allies into power for the caster or for its whole side. It counts the targets still
 * alive and, for each living target that has an entry in targetMinionNum, how many fewer minions
 * it now has than that entry. It weights these two counts by data1 and data2 into one power
 * amount. It then adds or removes that power on the affected units and records one entry per unit
 * with a post-change snapshot. Impact133AnimParam later walks those entries in order and, for each
 * one, syncs the view, starts the add-power animation, plays the add or reduce movie and shows the
 * hit effect.
 */
using System;
using System.Collections.Generic;
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact133 : ImpactFuncInterface
        {
            /// <summary>
            /// Shared instance built on the first getInstance call; the class has no other fields,
            /// so every call shares it.
            /// </summary>
            static Impact133 instance;
            public object Execute(List<AbstractBattleUnit> targetLists, int targetNum,
                Dictionary<AbstractBattleUnit, int> targetMinionNum, AbstractBattleUnit t,
                ConfImpact confImpact, BattleLogicModel model)
            {

                var animParam = new Impact133AnimParam
                {
                    addPowerDataAnimParamList = new List<AddPowerDataAnimParam>()
                };

                // Counts targets with Hp above 0, to be compared with targetNum further down.
                var liveHeroNum = 0;
                // Running total of minions lost across all living targets.
                var cutDeadMinionNum = 0;
                for (int i = 0; i < targetLists.Count; i++)
                {
                    var heroPosIndex = targetLists[i];
                    // Targets with Hp at 0 or below add to neither count, so a dead target counts
                    // as missing and its minion losses are ignored.
                    if (heroPosIndex.Hp > 0)
                    {
                        liveHeroNum++;

                        if (targetMinionNum.ContainsKey(heroPosIndex))
                        {
                            //和服务器统计的死亡随从数最少为0，不为负数

                            var liveMinionNum = heroPosIndex.getFriendMinionList().Count;
                            // For example, a recorded count of 4 with 1 minion left adds 3, while
                            // a recorded count of 2 with 5 minions now adds 0 rather than -3.
                            cutDeadMinionNum += Math.Max(0, targetMinionNum[heroPosIndex] - liveMinionNum);
                        }
                    }
                }

                // missingHeroNum is the number of heroes missing from targetNum, clamped at zero. For
                // example, targetNum 3 with 1 living hero gives missingHeroNum = 2.
                var missingHeroNum = Math.Max(0, targetNum - liveHeroNum);
                var deadMinionNum = cutDeadMinionNum;
                // Nothing changed, so no animation param is produced and the caller gets null.
                if (missingHeroNum == 0 && deadMinionNum == 0)
                {
                    return null;
                }

                // For example, missingHeroNum = 2, data1 = 10, deadMinionNum = 3, data2 = 5 gives 35 power. Negative
                // config values give a negative total, which lowers power instead.
                float powerRes = missingHeroNum * confImpact.data1 + deadMinionNum * confImpact.data2;

                var targetList = new List<AbstractBattleUnit>();
                // data3 of 1 replaces the empty list with t's friends; any other value affects t
                // alone.
                if (confImpact.data3 == 1)
                {
                    targetList = t.getFriends();
                }
                else
                {
                    targetList.Add(t);
                }

                for (int i = 0; i < targetList.Count; i++)
                {
                    var item = targetList[i];
                    var addPowerDataAnimParam = new AddPowerDataAnimParam();

                    var power = powerRes;
                    // Zero power takes the else branch and calls reducePower(0).
                    if (power > 0)
                    {
                        // getAddPower can change the amount before it is applied, and the changed
                        // value is both added and recorded for the animation.
                        power = BattleLogicUtils.getAddPower(item, power, model);
                        item.AddPower((int)power);
                        // Only the add path captures this param, so entries on the reduce path
                        // keep it null.
                        addPowerDataAnimParam.BattleUnitAddPowerAnimParam = item.MBattleUnitAddPowerAnimParam;
                    }
                    else
                    {
                        // The float is truncated toward zero before being negated, so -12.7
                        // reduces power by 12.
                        item.reducePower(-(int)power);
                    }

                    addPowerDataAnimParam.power = (int)power;
                    addPowerDataAnimParam.confImpact = confImpact;
                    // The snapshot is taken after the power change, so the view syncs to the new
                    // value.
                    addPowerDataAnimParam.target = BattleUnitSnapshot.Allocate(item);
                    animParam.addPowerDataAnimParamList.Add(addPowerDataAnimParam);
                }
                return animParam;
            }

            public static Impact133 getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact133();
                }
                return instance;
            }
        }

        /// <summary>
        /// Replays the entries built by Impact133.Execute; all unit state comes from the snapshots,
        /// not from live units.
        /// </summary>
        public class Impact133AnimParam : BaseBattleImpactAnimParam
        {
            public List<AddPowerDataAnimParam> addPowerDataAnimParamList;

            public override System.Collections.IEnumerator ExecuteAnim()
            {
                if (addPowerDataAnimParamList == null)
                    yield break;

                for(int i=0;i< addPowerDataAnimParamList.Count;++i)
                {
                    var item = addPowerDataAnimParamList[i];
                    if (item != null && item.target != null)
                    {
                        var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(item.target);
                        if (target != null)
                        {
                            target.SyncWithLogic(item.target);

                            var power = item.power;
                            // A zero-power entry ends the whole coroutine, so entries after it are
                            // not played.
                            if (power == 0)
                                yield break;


                            if (item.BattleUnitAddPowerAnimParam != null)
                                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(item.BattleUnitAddPowerAnimParam.ExecuteAnim());

                            if (power > 0)
                            {
                                // Positive power plays the add movie with 0 as its argument;
                                // negative power plays the reduce movie with the magnitude, so -12
                                // plays 12.
                                target.addPowerMovie(0);
                            }
                            else
                            {
                                target.reducePowerMovie(Math.Abs(power));
                            }

                            var confImpact = item.confImpact;
                            // delayEffect2 is in milliseconds, so 500 waits 0.5 s before the
                            // effect. Both branches show the same effect, and only this branch
                            // waits; hitEffect needs at least one entry.
                            if (confImpact.delayEffect2 > 0)
                            {
                                yield return new UnityEngine.WaitForSeconds(confImpact.delayEffect2 / 1000f);

                                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                                ShowWhiteColor(confImpact, target);
                            }
                            else
                            {
                                MatchEffectManager.showSKillEffectNew(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                                ShowWhiteColor(confImpact, target);
                            }
                        }
                    }
                }
            }
        }
    }
}
