/*
 * Spreads demon minions from units on one side to the units near them. For each living unit
 * carrying minions of the DemonMinionCopy special type, every neighbour with Hp above zero either
 * resists, which adds a resist animation, or receives a new copy of each demon minion allowed to
 * copy, stamped with the current round. All animations are gathered into one
 * ImpactDemonMinionCopyAnimParam, which is returned even when nothing spread.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{

    public class ImpactDemonMinionCopy : ImpactFuncInterface
    {
        private static ImpactDemonMinionCopy instance;

        /// <summary>
        /// isEnemy selects the living enemy units as sources, otherwise the living heroes; each
        /// source's neighbours come from getNearTarget(false).
        /// </summary>
        public object Execute(bool isEnemy, BattleLogicModel model)
        {
            List<AbstractBattleUnit> targets;
            if (isEnemy)
            {
                //敌方存活的
                targets = model.getAliveEnemiesHuman();
            }
            else
            {
                //友方存活的
                targets = model.getAliveHerosHuman();
            }

            var animParam = new ImpactDemonMinionCopyAnimParam();
            foreach (var t in targets)
            {
                List<BattleMinion> minionList = t.GetMinionListBySpecialType(BattleMinionSpecialType.DemonMinionCopy);
                if (minionList == null || minionList.Count <= 0)
                {
                    //不存在复制并派发的Minion
                    continue;
                }

                var nearTargets = t.getNearTarget(false);
                if (nearTargets == null)
                {
                    continue;
                }

                for (var i = 0; i < nearTargets.Count; i++)
                {
                    var otherTarget = nearTargets[i];
                    if (otherTarget.Hp <= 0)
                    {
                        continue;
                    }

                    if (BattleLogicUtils.isResistDemonMinion(otherTarget))
                    {
                        //言灵抵抗了复制
                        var resistAnimParam = new AnimParam4Resist()
                        {
                            target = BattleUnitPos.Allocate(otherTarget),
                        };
                        if (animParam.sameTimeShow == null)
                        {
                            animParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        animParam.sameTimeShow.Add(resistAnimParam);
                        continue;
                    }
                    var animParam4AddDemon = new AnimParam4AddMinion();

                    // isAdd turns true at the first successful AddMinion, but the add animation is
                    // recorded for every copy tried.
                    var isAdd = false;
                    for (var j = 0; j < minionList.Count; j++)
                    {
                        var minion = minionList[j];
                        if (minion.IsDemon && minion.CanCopyGenerate(model))
                        {
                            var genMinion = new BattleMinion(minion.config, minion.getFather(), otherTarget, model);
                            // Each copy is attached to the neighbour but keeps the source minion's
                            // config and father.
                            genMinion.GenerateRound = model.roundTimes;
                            if (otherTarget.AddMinion(genMinion) && !isAdd)
                            {
                                isAdd = true;
                            }

                            animParam4AddDemon.MinionAnimParamList.Add(otherTarget.AddMinionAnimParam);
                        }
                    }

                    // The neighbour's minion list is refreshed and snapshotted only when at least
                    // one copy was added.
                    if (isAdd)
                    {
                        otherTarget.RefreshMinionList();
                        animParam4AddDemon.t = BattleUnitSnapshot.Allocate(otherTarget);
                        animParam4AddDemon.RefreshMinionListAnimParam = otherTarget.RefreshMinionListAnimParam;
                        if (animParam.sameTimeShow == null)
                        {
                            animParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }

                        animParam.sameTimeShow.Add(animParam4AddDemon);
                    }
                }
            }

            return animParam;
        }

        public static ImpactDemonMinionCopy getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDemonMinionCopy();
            }

            return instance;
        }
    }

    //生成召唤物动画参数
    public class ImpactDemonMinionCopyAnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow; //同时展示的动画

        /// <summary>
        /// Starts the grouped animations as a separate coroutine on the battle scene and returns
        /// without waiting for them.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow == null)
            {
                yield break;
            }

            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            yield break;
        }
    }
}
