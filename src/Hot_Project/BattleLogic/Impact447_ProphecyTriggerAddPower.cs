/*
 * Gathers the alive heroes and enemies into one list. Each unit holding a resist buff of impact
 * type 447 gains the power amount in that buff's data1, applied through ImpactSetPower. Every
 * resulting animation parameter goes into one Impact447AnimParam, so all power gains play
 * together. Null is returned only when no alive unit exists; otherwise the wrapper is returned,
 * possibly empty.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神212   预言术触发时，提升共鸣技充能值（共鸣技充能速度）
    /// </summary>
    public class Impact447_ProphecyTriggerAddPower : ImpactFuncInterface
    {
        private static Impact447_ProphecyTriggerAddPower instance;

        public object Execute(BattleLogicModel model)
        {
            // Heroes are added first, then enemies, so power is applied in that order.
            List<AbstractBattleUnit> listTargets = new List<AbstractBattleUnit>();
            List<AbstractBattleUnit> heroTarget = model.getAliveHerosHuman();
            if (heroTarget != null && heroTarget.Count > 0)
            {
                listTargets.AddRange(heroTarget);
            }
            List<AbstractBattleUnit> enemyTarget = model.getAliveEnemiesHuman();
            if (enemyTarget != null && enemyTarget.Count > 0)
            {
                listTargets.AddRange(enemyTarget);
            }

            if (listTargets.Count == 0)
            {
                return null;
            }

            Impact447AnimParam animParam = new Impact447AnimParam();

            for (int i = 0; i < listTargets.Count; i++)
            {
                AbstractBattleUnit target = listTargets[i];
                // The lists are asked for alive units, but each entry is still checked for null,
                // zero HP or death before use.
                if (target == null || target.Hp <= 0 || target.isDead())
                {
                    continue;
                }
                var hBuffs = target.GetResistBuffWithType((int)ImpactType.Impact447_ProphecyTriggerAddPower);
                if (hBuffs == null)
                {
                    continue;
                }
                var confImpact = hBuffs.getConf();
                if (confImpact == null)
                    continue;
                object value = confImpact.data1;
                var currentValue = ImpactSetPower.getInstance().Execute(target, (int)value, model, confImpact);
                // ImpactSetPower can return null; such results are skipped, so SameTimeShow holds
                // only parameters that can play.
                if (currentValue != null)
                {
                    animParam.SameTimeShow.Add(currentValue);
                }
            }

            // This is returned even when no unit held the buff, and it then carries an empty
            // effect list.
            return animParam;
        }

        public static Impact447_ProphecyTriggerAddPower getInstance()
        {
            if (instance == null)
            {
                instance = new Impact447_ProphecyTriggerAddPower();
            }
            return instance;
        }
    }
}
