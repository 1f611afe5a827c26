/*
 * For each enemy of the given unit, looks up a resist buff of the Impact331 type. Where one is
 * present, it runs Impact187 with that buff's config on the enemy and collects the resulting
 * animation params into one list that plays in order. Enemies without the buff are skipped.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 保护仆从：扣减佣兵方英雄（类似南希大残局施放技能后清除对手debuff的能力）
    /// </summary>
    public class Impact331_ClearDebuff : ImpactFuncInterface
    {
        private static Impact331_ClearDebuff instance;

        /// <summary>
        /// 保护仆从：扣减所有敌方英雄的debuff
        /// </summary>
        public object Execute(AbstractBattleUnit godFather)
        {
            // 获取敌方的英雄
            List<AbstractBattleUnit> enemies = godFather.getEnemies();
            // The param is built before the loop, so a non-null param with an empty list is
            // returned when no enemy holds the buff.
            Impact331AnimParam animParam = new Impact331AnimParam()
            {
                AnimParamList = new List<Impact187AnimParam>()
            };
            // 遍历所有敌方英雄
            for (int i = 0; i < enemies.Count; i++)
            {
                AbstractBattleUnit enemy = enemies[i];  
                // 查找敌方英雄身上的扣减debuff技能
                BattleBuff battleBuff = enemy.GetResistBuff((int)ImpactType.Impact331_ClearDebuff);   
                if (battleBuff != null)
                {
                    object animParam187=Impact187.getInstance().Execute(battleBuff.conf, enemy);
                    if(animParam187!=null)
                    {
                        animParam.AnimParamList.Add(animParam187 as Impact187AnimParam);
                    }   
                }
            }
            return animParam;
        }

        public static Impact331_ClearDebuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact331_ClearDebuff();
            }
            return instance;
        }
    }
}
