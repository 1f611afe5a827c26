/*
 * Moves a unit's power-pool size along the ladder of sizes in GameConstants.powerAddSpeed. Execute
 * moves it by a configured number of steps, and ChangePowerSpeedByPowerNum moves it to the rung
 * that matches a given power count. Both paths keep the current fill ratio by recomputing power as
 * a share of the new maximum. When the rung index goes down, both run Impact486 and attach its
 * result. Impact235AnimParam carries the power-refresh snapshot and those extra animations, and
 * starts both as coroutines on the battle scene when played.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// ExecuteAnim starts its two parts as separate coroutines and then ends at once. The parts
    /// therefore run side by side, and this enumerator finishes before either of them.
    /// </summary>
    public class Impact235AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public AnimParam4PowerRefresh AnimParam4PowerRefresh;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (AnimParam4PowerRefresh != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AnimParam4PowerRefresh.ExecuteAnim());
            }

            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }

    public class Impact235_ChangePowerMax : ImpactFuncInterface
    {
        private static Impact235_ChangePowerMax instance;

        public Object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model)
        {
            // This guards the division by getMaxPower() in the percentage step further down.
            if (target.getMaxPower() == 0)
            {
                return null;
            }
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn);
            }

            if (!isSuccess)
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            if (confImpact.type != (Int32)ImpactType.Impact_235_ChangePowerMax)
            {
                return null;
            }

            if (GameConstants.powerAddSpeed == null || GameConstants.powerAddSpeed.Count == 0)
            {
                HotLog.Error("常量表,没有给'MANAPOOL_LIST'赋值,请策划查看下配置吧!");
                return null;
            }

            Impact235AnimParam impact235AnimParam = new Impact235AnimParam();
            Boolean isFind = false;
            // Starts at Count, an index past the ladder's end. It is only used after isFind
            // becomes true, so this default never reaches the arithmetic.
            Int32 jiaSuDegree = GameConstants.powerAddSpeed.Count;
            // The current maximum must equal a rung exactly. If it is not on the ladder, isFind
            // stays false and the method returns null without changing anything.
            for (int i = 0; i < GameConstants.powerAddSpeed.Count; i++)
            {
                if (GameConstants.powerAddSpeed[i] == target.getMaxPower())
                {
                    jiaSuDegree = i;
                    isFind = true;
                    break;
                }
            }
            if (isFind)
            {
                // data1 is a signed step: negative moves toward index 0 and positive toward the
                // end. For example, rung 3 with data1 = -2 gives rung 1.
                Int32 tunarJiaSuDegree = jiaSuDegree + confImpact.data1;
                //记录下加变化前的百分比
                Int32 tunarPowerPercent = target.GetTotalPower() * 10000 / target.getMaxPower();

                //如果有传下限值进来,并且计算出来的最终值,比下限值更小,那么使用下限值,也必须是负数才考虑下限值
                if (confImpact.data1 < 0 && confImpact.data2 > 0 && tunarJiaSuDegree < confImpact.data2)
                {
                    tunarJiaSuDegree = confImpact.data2;
                }

                // Indexes outside the ladder are clamped to its ends. Below 0, the index itself is
                // reset to 0. Above the end, only the maximum is clamped and the index keeps its
                // overshoot. A larger index then fails the speed-up comparison below.
                if (tunarJiaSuDegree < 0)
                {
                    tunarJiaSuDegree = 0;
                    target.SetMaxPower(GameConstants.powerAddSpeed[0]);
                }
                else if (tunarJiaSuDegree >= GameConstants.powerAddSpeed.Count)
                {
                    target.SetMaxPower(GameConstants.powerAddSpeed[GameConstants.powerAddSpeed.Count - 1]);
                }
                else
                {
                    target.SetMaxPower(GameConstants.powerAddSpeed[tunarJiaSuDegree]);
                }

                // Target power is the new maximum times the ratio divided by 10000, and the
                // difference from current power is applied. For example, 30 of 60 gives 5000, and
                // a new maximum of 40 gives 20 − 30 = −10, so 10 power is removed. A zero
                // difference goes to reducePower(0).
                Int32 planAdd = target.getMaxPower() * tunarPowerPercent / 10000 - target.GetTotalPower();
                if (planAdd > 0)
                {
                    target.addPowerNoMovie(planAdd);
                }
                else
                {
                    target.reducePower(-planAdd);
                }

                //判断是否加速过了,给代码下判断提速的依据
                if ((tunarJiaSuDegree) < jiaSuDegree)
                {
                    object impact486Result = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(mine, model);
                    // The container is created whenever a speed-up happens, even if Impact486
                    // returns null. So SameTimeShow can exist and be empty.
                    if (impact235AnimParam.SameTimeShow == null)
                    {
                        impact235AnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                    }
                    if (impact486Result != null)
                    {
                        impact235AnimParam.SameTimeShow.Add(impact486Result);
                    }
                }
            }
            else
            {
                return null;
            }

            // The snapshot is taken after the power change, so the refresh animation shows the
            // final maximum and power.
            impact235AnimParam.AnimParam4PowerRefresh = new AnimParam4PowerRefresh()
            {
                target = BattleUnitSnapshot.Allocate(target),
            };

            return impact235AnimParam;
        }

        /// <summary>
        /// Does the same resize as Execute, but the destination rung comes from
        /// BattleLogicUtils.getPowerSpeedByPowerNum(powerNum) instead of a step. If either the
        /// requested or the current size maps to a negative rung, nothing changes and the method
        /// returns null.
        /// </summary>
        public Object ChangePowerSpeedByPowerNum(AbstractBattleUnit target, Int32 powerNum, BattleLogicModel model)
        {
            Int32 powerNum2SpeedLv = BattleLogicUtils.getPowerSpeedByPowerNum(powerNum);
            if (powerNum2SpeedLv < 0)
            {
                return null;
            }

            //获取当前蓝池总格子数
            Int32 currPowerMax = target.getMaxPower();
            if (currPowerMax == 0)
            {
                return null;
            }

            Int32 currPowerNum2SpeedLv = BattleLogicUtils.getPowerSpeedByPowerNum(currPowerMax);
            if (currPowerNum2SpeedLv < 0)
            {
                return null;
            }

            //不用改变变化
            if (currPowerNum2SpeedLv == powerNum2SpeedLv)
            {
                return null;
            }
            Impact235AnimParam impact235AnimParam = new Impact235AnimParam();

            //蓝量百分比
            Int32 tunarPowerPercent = target.GetTotalPower() * 10000 / target.getMaxPower();

            //设置新的池子总蓝
            if (powerNum2SpeedLv >= GameConstants.powerAddSpeed.Count)
            {
                target.SetMaxPower(GameConstants.powerAddSpeed[GameConstants.powerAddSpeed.Count - 1]);
            }
            else
            {
                target.SetMaxPower(GameConstants.powerAddSpeed[powerNum2SpeedLv]);
            }

            //蓝量保持原百分比
            Int32 planAdd = target.getMaxPower() * tunarPowerPercent / 10000 - target.GetTotalPower();
            if (planAdd > 0)
            {
                target.addPowerNoMovie(planAdd);
            }
            else
            {
                target.reducePower(-planAdd);
            }

            //判断是否加速过了,给代码下判断提速的依据
            if (powerNum2SpeedLv < currPowerNum2SpeedLv)
            {
                object impact486Result = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(target, model);
                if (impact235AnimParam.SameTimeShow == null)
                {
                    impact235AnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                }
                if (impact486Result != null)
                {
                    impact235AnimParam.SameTimeShow.Add(impact486Result);
                }
            }

            impact235AnimParam.AnimParam4PowerRefresh = new AnimParam4PowerRefresh()
            {
                target = BattleUnitSnapshot.Allocate(target),
            };

            return impact235AnimParam;
        }

        public static Impact235_ChangePowerMax getInstance()
        {
            if (instance == null)
            {
                instance = new Impact235_ChangePowerMax();
            }

            return instance;
        }
    }
}
