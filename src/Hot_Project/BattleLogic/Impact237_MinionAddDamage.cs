/*
 * Returns bonus damage of data1 for each minion the target has, after an optional success roll. A
 * failed roll gives 0. For example, data1 = 15 with 3 minions gives 45, and no minions gives 0.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact237_MinionAddDamage : ImpactFuncInterface
    {
        private static Impact237_MinionAddDamage instance;

        /// <summary>
        /// 战斗逻辑
        /// </summary>
        /// <param name="target"></param>
        /// <param name="confImpact"></param>
        /// <param name="model"></param>
        /// <returns>实际应该加的伤害值</returns>
        public Int32 Execute(AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model)
        {
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn);
            }

            if (!isSuccess)
            {
                return 0;
            }

            // Counts every entry getMinionList returns, with no filter applied here.
            Int32 totalMinionCount = target.getMinionList().Count;

            return confImpact.data1 * totalMinionCount;
        }

        public static Impact237_MinionAddDamage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact237_MinionAddDamage();
            }

            return instance;
        }
    }
}
