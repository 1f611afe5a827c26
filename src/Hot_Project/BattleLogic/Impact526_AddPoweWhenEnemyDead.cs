/*
 * For the given unit, every living opponent that holds the Impact526 resist buff, has a config and
 * passes canTakeEffectThisRound gains power. The gain is data1 percent of that opponent's max
 * power, applied through ImpactSetPower. The current round is stored on the buff right after the
 * check passes. The resulting animations are grouped in Impact526AnimParam and started together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 击败血蝙蝠作为逻辑控制点
    /// </summary>
    public class Impact526_AddPoweWhenEnemyDead : ImpactFuncInterface
    {
        private static Impact526_AddPoweWhenEnemyDead instance;

        /// <summary>
        /// 同步执行，不属于任何一个技能ImpactFunction,方便Buff提升魔法值
        /// </summary>
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (mine == null)
            {
                return null;
            }

            if (model == null)
            {
                return null;
            }

            List<AbstractBattleUnit> enemys = model.getAliveOpponent(mine);
            // With no living opponents the result is null rather than an empty group.
            if (enemys == null || enemys.Count <= 0)
            {
                return null;
            }

            Impact526AnimParam animParam = new Impact526AnimParam
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            for(int i = 0; i < enemys.Count; i++)
            {
                AbstractBattleUnit enemy = enemys[i];

                if (enemy == null || enemy.Hp <= 0 || enemy.isDead())
                {
                    continue;
                }

                BattleBuff buff = enemy.GetResistBuffWithType((int)ImpactType.Impact526_AddPoweWhenEnemyDead);
                if (buff == null)
                {
                    continue;
                }

                ConfImpact confImpact = buff.getConf() as ConfImpact;
                if (confImpact == null)
                {
                    continue;
                }

                if (!buff.canTakeEffectThisRound(model))
                {
                    continue;
                }

                // Records model.roundTimes on the buff right after canTakeEffectThisRound passes,
                // before the power is applied.
                buff.setPassedRound(model.roundTimes);
                // Example: max power 150 and data1 20 give 150*20/100 = 30, truncated by the cast.
                int realValue = (int)((enemy.getMaxPower() * buff.conf.data1) / 100.0f);
                object param = ImpactSetPower.getInstance().Execute(enemy, realValue, model, buff.conf as ConfImpact);
                if (param != null)
                {
                    animParam.SameTimeShow.Add(param);
                }
            }

            // Non-null even when no opponent gained power.
            return animParam;
        }

        public static Impact526_AddPoweWhenEnemyDead getInstance()
        {
            if (instance == null)
            {
                instance = new Impact526_AddPoweWhenEnemyDead();
            }
            return instance;
        }
    }

    /// <summary>
    /// 动画参数定义
    /// </summary>
    public class Impact526AnimParam : BaseBattleImpactAnimParam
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
