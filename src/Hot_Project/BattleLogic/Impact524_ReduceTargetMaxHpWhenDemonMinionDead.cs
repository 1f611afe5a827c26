/*
 * Runs for a minion and acts only if it is a vampire demon minion whose count has reached
 * config.data2. For each living ally of the unit returned by getFather, the ally must hold the
 * Impact524 resist buff with a data1 that equals this minion's config sn. For each such ally, the
 * impact named by the buff's data2 is applied through Impact160 to the unit returned by
 * getGodFather. The animations from those calls are grouped in Impact524AnimParam, which starts
 * them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact524_ReduceTargetMaxHpWhenDemonMinionDead : ImpactFuncInterface
    {
        private static Impact524_ReduceTargetMaxHpWhenDemonMinionDead instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (model == null)
            {
                return null;
            }

            // No life check on mine here, since the existing comments treat it as the dying
            // minion.
            if (mine == null)
            {
                return null;
            }

            // 死亡单位是小怪
            if (!mine.isMinion())
            {
                return null;
            }

            BattleMinion minion = mine as BattleMinion;
            if (minion == null)
            {
                return null;
            }

            // 只有毒小怪生效
            if (!minion.IsDemon)
            {
                return null;
            }

            // 只有吸血毒小怪生效
            if (minion.MinionSpecialType != BattleMinionSpecialType.VampireDemonMinion)
            {
                return null;
            }

            HotConfMinion config = minion.config;
            if (config == null)
            {
                return null;
            }

            // 判定次数是否达到要求
            if (minion.getCountNum() < config.data2)
            {
                return null;
            }

            AbstractBattleUnit god = minion.getGodFather();
            // The god-father must be alive, because every effect below lands on it.
            if (god == null || god.Hp <= 0 || god.isDead())
            {
                return null;
            }

            AbstractBattleUnit enemy = minion.getFather();
            if (enemy == null)
            {
                return null;
            }

            // Allies are taken from the father's side, not the minion's.
            List<AbstractBattleUnit> allies = model.getAliveFriend(enemy);
            if (allies == null || allies.Count <= 0)
            {
                return null;
            }

            Impact524AnimParam animParam = new Impact524AnimParam
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            for (int i = 0; i < allies.Count; i++)
            {
                AbstractBattleUnit a = allies[i];
                if (a == null || a.Hp <= 0 || a.isDead())
                {
                    continue;
                }

                BattleBuff buff = a.GetResistBuffWithType((int)ImpactType.Impact524_ReduceTargetMaxHpWhenDemonMinionDead);

                if (buff == null)
                {
                    continue;
                }

                ConfImpact confImpact = buff.getConf() as ConfImpact;
                if (confImpact == null)
                {
                    continue;
                }

                // 获取毒小怪类型
                int configSN = confImpact.data1;
                // Each buff reacts only to the minion config it names.
                if (config.sn != configSN)		// 是否相同类型的小怪死亡
                {
                    continue;
                }

                ConfImpact realHealthConfImpact = ConfImpact.Get(confImpact.data2);
                if (realHealthConfImpact == null)
                {
                    continue;
                }

                // Runs once per matching ally, so two allies with matching buffs apply the effect
                // to the god-father twice.
                object param = Impact160.getInstance().Execute(-1, -1, false, god, realHealthConfImpact, 1, model);
                if (param != null)
                {
                    animParam.SameTimeShow.Add(param);
                }
            }

            // Non-null even when no ally matched; the group is then empty.
            return animParam;
        }

        public static Impact524_ReduceTargetMaxHpWhenDemonMinionDead getInstance()
        {
            if (instance == null)
            {
                instance = new Impact524_ReduceTargetMaxHpWhenDemonMinionDead();
            }
            return instance;
        }
    }

    /// <summary>
    /// 动画参数定义
    /// </summary>
    public class Impact524AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
