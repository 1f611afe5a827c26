/*
 * Lets a unit resist an incoming impact by paying power. The first Impact488 resist buff whose
 * data1 mask covers every bit of the impact's resistGroup passes data2% of the unit's max power to
 * ImpactSetPower. isSuccess reports whether a buff matched, and only then is an animation with a
 * snapshot returned.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Impact488_AddPowerResistance : ImpactFuncInterface
    {
        private static Impact488_AddPowerResistance instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            if (t == null || t.Hp <= 0 || t.isDead()) return null;
            // Acts only when elementPCount is -1 or lower and isProtect is false.
            if (elementPCount > -1 || isProtect) return null;
            if (t.getResistBuffs().Count == 0) return null;

            Impact488AnimParam animParam = new Impact488AnimParam();

            List<BattleBuff> resistBuffs = t.getResistBuffs();
            for (int i = 0; i < resistBuffs.Count; i++)
            {
                BattleBuff buff = resistBuffs[i];
                // resistGroup 5 (bits 101) matches data1 7 (111) because 7 & 5 == 5, but does not
                // match data1 3 (011). A resistGroup of 0 never matches.
                if (buff.getType() == (int)ImpactType.Impact488_AddPowerResistance &&
                    confImpact.resistGroup != 0 &&
                    (confImpact.resistGroup & buff.getConf().data1) == confImpact.resistGroup)
                {
                    // 取目标`最大怒气`的 data2% 怒气
                    int fullPowerCosting = (int)(t.getMaxPower() * buff.getConf().data2 / 100.0f);

                    // The amount is data2% of max power, truncated toward zero: max power 1000 and
                    // data2 25 give 250.
                    object impact213AnimParam = ImpactSetPower.getInstance().Execute(t, fullPowerCosting, model, buff.getConf());
                    if (animParam.SameTimeShow == null)
                    {
                        animParam.SameTimeShow = new AnimParam4SameTimeShow();
                    }
                    if (impact213AnimParam != null)
                    {
                        animParam.SameTimeShow.Add(impact213AnimParam);
                    }

                    isSuccess = true;
                    // Only the first matching buff acts.
                    break;
                }
            }
            
            if (isSuccess)
            {
                animParam.t = BattleUnitSnapshot.Allocate(t);
                return animParam;
            }
            
            return null;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact488_AddPowerResistance getInstance()
        {
            if (instance == null)
            {
                instance = new Impact488_AddPowerResistance();
            }
            return instance;
        }
    }
}
