/*
 * Runs for a unit carrying impact 456 buffs. Each alive opponent holding an impact 457 resist buff
 * gains power equal to data1 percent of its own maximum power, applied through ImpactSetPower. All
 * resulting animations go into one Impact457AnimParam and play together.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神222
    /// 魔神技扰乱卡死亡期间，立刻使敌方全体目标获得魔神技能值与技能等级均相同效果的充能 
    /// </summary>
    public class Impact457_AddPowerDuringDisruptionDeath : ImpactFuncInterface
    {
        private static Impact457_AddPowerDuringDisruptionDeath instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            // The holder's HP and death state are not checked; only a null holder stops the call.
            if (mine == null)
            {
                return null;
            }
            //持有者身上是否有扰乱卡
            List<BattleBuff> listBuff = mine.getBuffWithType((int)ImpactType.Impact456_DisruptionBuff);
            if(listBuff == null || listBuff.Count == 0)
            {
                return null;
            }
            //获取敌方
            List<AbstractBattleUnit> opponents = model.getAliveOpponent(mine);
            if (opponents == null || opponents.Count == 0)
            {
                return null;
            }

            Impact457AnimParam animParam = new Impact457AnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            for (int i = 0; i < opponents.Count; i++)
            {
                AbstractBattleUnit target = opponents[i];
                if (target == null || target.Hp == 0 || target.isDead())
                {
                    continue;
                }
                var hBuffs = target.GetResistBuffWithType((int)ImpactType.Impact457_AddPowerDuringDisruptionDeath);
                if (hBuffs == null)
                {
                    continue;
                }
                var confImpact = hBuffs.getConf();
                if (confImpact == null)
                    continue;
                // For example, data1 30 with maximum power 200 gives 60; the result is truncated.
                int value = (int)(confImpact.data1 * target.getMaxPower() / 100f);
                var currentValue = ImpactSetPower.getInstance().Execute(target, value, model, confImpact);
                if (currentValue != null)
                {
                    animParam.SameTimeShow.Add(currentValue);
                }
            }
            // This is returned even when no opponent gained power, and it then holds an empty
            // effect list.
            return animParam;
        }


        public static Impact457_AddPowerDuringDisruptionDeath getInstance()
        {
            if (instance == null)
            {
                instance = new Impact457_AddPowerDuringDisruptionDeath();
            }
            return instance;
        }
    }
}
