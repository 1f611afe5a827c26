/*
 * Three conditions valued 1 to 3; the default 0 matches no member.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public enum ResetBuffRoundConditionType
    {
        BeSpecialSkillAttacked = 1, //被神技能伤害
        BeDebuff = 2, //被DEBUFF
        BeCured = 3, //被治疗
    }
}
