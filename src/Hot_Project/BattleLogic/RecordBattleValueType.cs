/*
 * Names nine recorded battle counters valued 0 to 8 in declaration order. RecordDotKillCount is 0,
 * so an unset field of this type reads as that member.
 */
namespace Hot_Project.BattleLogic
{
    public enum RecordBattleValueType
    {
        //DOT击杀计数
        RecordDotKillCount = 0,
        //在某回合内使用的技能次数
        RecordUseSkillTimesWithLimit = 1,
        //衍生物驱散技能次数
        RecordMinionClearBuffCount = 2,
        //对某种技能伤害结算伤害
        RecordDamageOnSpecifiedSkill = 3,
        RecordMinionReducePower = 4, //衍生物吸能或者扣除业力值
        RecordKillBossCountWithAtk = 5, //暴击击杀
        //击杀怪物记录
        RecordKillMonsterCountWithDef = 6,
        //偷取业力记录
        RecordStealMana = 7,
        RecordDotKillCountWithRound = 8,

    }
}
