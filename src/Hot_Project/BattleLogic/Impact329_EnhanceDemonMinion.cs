/*
 * Enhances demon minions attached to the target unit and returns an animation param that carries
 * the impact config and a snapshot of the target. It walks the target's minion list and applies
 * EnhanceDemonMinion to each living demon that is not yet enhanced, filtered by data2. getInstance
 * returns one lazily created shared instance.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 强化恶魔仆从：强化场上的恶魔仆从
    /// </summary>
    public class Impact329_EnhanceDemonMinion : ImpactFuncInterface
    {
        private static Impact329_EnhanceDemonMinion instance;
        /// <summary>
        /// 强化场上的所有/特定恶魔随从
        /// data2: 目标类型：0：场上所有恶魔随从，>0：特定ID的恶魔随从
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            // A null caster or target logs an error and returns null. Apart from this check, the
            // caster is not used.
            if (mine == null || t == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }
            Impact329AnimParam impact329AnimParam = new Impact329AnimParam()
            {
                ConfImpact = confImpact
            };
            // 获取目标的随从列表
            List<BattleMinion> minions = t.getMinionList();

            for (int i = 0; i < minions.Count; i++)
            {
                BattleMinion minion = minions[i];
                // Minions that are at 0 HP or already have enhance data are skipped, so casting
                // again does not enhance the same minion twice.
                if (minion.IsDemon && minion.Hp > 0 && minion.DemonMinionEnhanceData == null)
                {
                    // 如果是0，强化所有恶魔随从；如果大于0，只强化指定ID的恶魔
                    if (confImpact.data2 == 0 || confImpact.data2 == minion.getConfId())
                    {
                        minion.EnhanceDemonMinion(confImpact);
                    }
                }
            }
            // The param is returned even when no minion was enhanced, so the hit effect still
            // plays.
            impact329AnimParam.t = BattleUnitSnapshot.Allocate(t);
            return impact329AnimParam;
        }
        public static Impact329_EnhanceDemonMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact329_EnhanceDemonMinion();
            }
            return instance;
        }
    }
}
