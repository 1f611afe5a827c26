/*
 * On each kill, counts the kill on mine's Impact485 buff. When a new max power is found for that
 * count, it applies the new max to mine. A drop below the current max first triggers Impact486 on
 * mine's friends. The returned Impact485AnimParam holds the hurt effect, the buff bar, any
 * follow-ups and a snapshot taken after the change.
 */
namespace Hot_Project.BattleLogic
{
    using UnityEngine;

    /// <summary>
    /// 击杀敌人后，基于怒气力量等级累计加速的效果！
    /// </summary>
    public class Impact485_ImprovePowerSpeedLevelAfterKill : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact485_ImprovePowerSpeedLevelAfterKill instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            // Units with no max power cannot use this effect.
            if (mine == null || mine.Hp <= 0 || mine.isDead() || mine.getMaxPower() <= 0) return null;
            if (model == null) return null;

            BattleBuff buff485 = mine.getBuffWithType((int)ImpactType.Impact485_ImprovePowerSpeedLevelAfterKill, 0, false);
            if (buff485 == null) return null;

            ConfImpact conf485 = buff485.getConf();
            if (conf485 == null) return null;

            Impact485AnimParam animParam = new Impact485AnimParam
            {
                AnimParam4HurtEffect = new AnimParam4HurtEffect
                {
                    confImpact = conf485,
                    target = BattleUnitPos.Allocate(mine),
                }
            };

            // The counter lives on the buff and is copied onto mine before the max power lookup
            // below.
            buff485.attackedNum++;
            mine.Impact485AttackedNum = buff485.attackedNum;

            AnimParam4Buffs animParam4 = new AnimParam4Buffs();
            animParam4.Allocate(mine, true, false);
            animParam.AnimParam4Buffs = animParam4;

            int targetMaxPower = 0;
            // When the lookup fails, only the counter and the buff bar change.
            if (mine.TryGetImpact485TargetMaxPower(1, out targetMaxPower))
            {
                // Impact486 runs before RefreshPowerByMax, so friends react while mine still has
                // its old max.
                if (targetMaxPower < mine.getMaxPower()) // 目标最大怒气低于当前最大怒气
                {
                    object impact486AnimParam = Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel.getInstance().Execute(mine, model);
                    if (animParam.SameTimeShow == null)
                    {
                        animParam.SameTimeShow = new AnimParam4SameTimeShow();
                    }
                    if (impact486AnimParam != null)
                        animParam.SameTimeShow.Add(impact486AnimParam);
                }

                mine.RefreshPowerByMax(targetMaxPower);

                // The snapshot is taken after the refresh, so the UI shows the new max and power.
                animParam.target = BattleUnitSnapshot.Allocate(mine);
            }

            return animParam;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact485_ImprovePowerSpeedLevelAfterKill getInstance()
        {
            if (instance == null) instance = new Impact485_ImprovePowerSpeedLevelAfterKill();
            return instance;
        }
    }
}
