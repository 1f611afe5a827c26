/*
 * Consumes a one-shot buff when a special skill lands. LogicFun reads the unit's first buff of
 * this impact type, reports its data1 through lastHurt, removes every buff of that type and
 * returns a buff-refresh animation param. getInstance hands out one lazily created shared
 * instance.
 */
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Impact 25
    /// 参数1 为减血 让第一次技能伤害减少
    /// </summary>
    public class Impact325_GetSkillDamageSubtractBlood : ImpactFuncInterface
    {
        private static Impact325_GetSkillDamageSubtractBlood instance;
        public object LogicFun(AbstractBattleUnit t, bool isSpecialSkill, out int lastHurt)
        {
            // -1 is what callers get whenever null is returned: for hits that are not special
            // skills, and when the unit has no such buff.
            lastHurt = -1;
            if (!isSpecialSkill)return null;
            BattleBuff b = t.getBuffWithType((int)ImpactType.Impact325_GetSkillDamageSubtractBlood, 0);
            if (b == null)return null;
            ConfImpact data = b.getConf();
            lastHurt = data.data1;
            t.clearBuffWithType((int)ImpactType.Impact325_GetSkillDamageSubtractBlood);
            return new AnimParam4Buffs(){target = BattleUnitPos.Allocate(t)};
        }


        public static Impact325_GetSkillDamageSubtractBlood getInstance()
        {
            if (instance == null)
            {
                instance = new Impact325_GetSkillDamageSubtractBlood();
            }
            return instance;
        }
    }
}
