/*
 * Summons minions onto t. Execute checks that t can receive minions and that the config is a
 * summoning kind, then calls LogicFun once per minion: data3 times, plus data6 more for data1 5
 * when t's relation equals data4. LogicFun picks the minion id and builds the minion, owned by
 * mine or by mine's getGodFather result, then adds it to t. The minion id is data2 by default, a
 * random one of data2, data4 and data5 for data1 3, or data5 for the extra data1 5 summons. The
 * animation gathers each add, the minion list refresh and a final snapshot of t.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact49 : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact49 instance;

        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model, params object[] args)
        {
            // Dead or zero-hp units get no minion.
            if (t.isDead() || t.Hp == 0)
            {
                return false;
            }
            int sn = confImpact.data2;
            if (confImpact.data1 == 3 && confImpact.data4 > 0 && confImpact.data5 > 0)
            {
                // The three-way pick applies only when data4 and data5 are positive: rolls below
                // 33 use data2, rolls below 66 use data4, and all others use data5.
                int randomValue = model.rand.nextInt(model, 100, BattleRandomType.RANDOM_SUMMON_MINION, mine.getPosition(), t.getPosition());

                if (randomValue < 33)
                {
                    sn = confImpact.data2;
                }
                else if (randomValue < 66)
                {
                    sn = confImpact.data4;
                }
                else
                {
                    sn = confImpact.data5;
                }
            }

            if (confImpact.data1 == 5 && t.getRelation() == confImpact.data4)
            {
                // The data5 override needs args[0] to be true, which only the extra data6 loop
                // passes.
                if (args.Length >= 1 && (bool)args[0])
                {
                    sn = confImpact.data5;
                }
            }

            HotConfMinion m = HotConfMinion.Get(sn); //傀儡
            if (m == null)
            {
                HotLog.Error("傀儡表中不存在sn:{0}", sn);
                return false;
            }

            // A minion summoned by a minion is owned by whatever getGodFather returns.
            BattleMinion minion = new BattleMinion(m, mine.isMinion() ? mine.getGodFather() : mine, t, model);

            // data1 为 4 时，傀儡继承该效果配置
            if (confImpact.data1 == 4)
            {
                // For data1 4, the minion is built again with confImpact passed in.
                minion = new BattleMinion(m, mine.isMinion() ? mine.getGodFather() : mine, t, model, 0, confImpact);
            }

            // Returns whether t accepted the minion.
            return t.AddMinion(minion, null, false, false);
        }

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, bool isDodge, BattleLogicModel model)
        {
            Impact49AnimParam animParam = new Impact49AnimParam
            {
                ConfImpact = confImpact
            };

            // The early return still carries a snapshot and the CantSummonMinion flag for the
            // view.
            if (!t.isCanSummonMinion())
            {
                animParam.CantSummonMinion = true;
                animParam.t = BattleUnitSnapshot.Allocate(t);
                return animParam;
            }

            // Summoning kinds are data1 1, 3, 4 or 5, or the resist, Impact495 and Impact504
            // types; any other config only yields the snapshot.
            if (confImpact.data1 == 1 || (isDodge && confImpact.type == (int)ImpactType.DODGE_BUFF && confImpact.data1 == 1) || confImpact.type == (int)ImpactType.SUMMON_MINION_RESIST || confImpact.data1 == 3 || confImpact.data1 == 4 || confImpact.data1 == 5 || confImpact.type == (int)ImpactType.Impact495_SummonMinionWhenKillEnemyMinion || confImpact.type == (int)ImpactType.Impact504_KillSummon)
            {
                int summonMinionCount = 0;
                // With data3 2 and data6 1 under data1 5, there are three attempts: two with data2
                // and one with data5.
                for (int i = 0; i < confImpact.data3; i++)
                {
                    if (LogicFun(t, confImpact, mine, model))
                    {
                        summonMinionCount++;
                    }

                    if (animParam.MinionAnimParamList == null)
                    {
                        animParam.MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();
                    }
                    // The animation is appended after every attempt, including failed ones.
                    animParam.MinionAnimParamList.Add(t.AddMinionAnimParam);
                }

                if (confImpact.data1 == 5 && t.getRelation() == confImpact.data4)
                {
                    for (int i = 0; i < confImpact.data6; i++)
                    {
                        if (LogicFun(t, confImpact, mine, model, true))
                        {
                            summonMinionCount++;
                        }

                        if (animParam.MinionAnimParamList == null)
                        {
                            animParam.MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();
                        }
                        animParam.MinionAnimParamList.Add(t.AddMinionAnimParam);
                    }
                }

                // Only the SUMMON_MINION type records the total, and only when at least one minion
                // was added.
                if (confImpact.type == (int)ImpactType.SUMMON_MINION && summonMinionCount > 0)
                {
                    BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, summonMinionCount);
                }

                // The list is refreshed once after all attempts, and then its animation is
                // captured.
                t.RefreshMinionList();
                animParam.RefreshMinionListAnimParam = t.RefreshMinionListAnimParam;
            }

            // The snapshot of t is taken after all summons.
            animParam.t = BattleUnitSnapshot.Allocate(t);
            return animParam;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact49 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact49();
            }
            return instance;
        }
    }
}
