/*
 * Writes one battle log line per construction. The constructor keeps the type and integer
 * arguments, boxes the arguments into an object array, and passes them to the battle logger with
 * the format string chosen from logInfoMap. Placeholders take the arguments by index, so a caller
 * must supply at least as many as the highest placeholder number plus one.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic;

public class BattleServerDetailLog
{
    /// <summary>
    /// Format strings keyed by BattleDetailLogType; a type with no entry makes the constructor
    /// throw KeyNotFoundException before anything is logged. The RANDOM entry shows {2} first, so
    /// its display order differs from its argument order.
    /// </summary>
    public static Dictionary<int, string> logInfoMap = new Dictionary<int, string>()
        {
            {(int)BattleDetailLogType.RANDOM, "随机类型:{2}.{0}, seed:{1}"},
            {(int)BattleDetailLogType.HURT, "伤害; 敌方我方:{0}, sn:{1}, position:{2}, damage:{3}, hp:{4}"},
            {(int)BattleDetailLogType.RECOVER, "治疗; 敌方我方:{0}, sn:{1}, position:{2}, value:{3}, hp:{4}"},
            {(int)BattleDetailLogType.ADD_POWER, "加能量; 敌方我方:{0}, sn:{1}, position:{2}, value:{3}, remain:{4}"},
            {(int)BattleDetailLogType.REDUCE_POWER, "减能量; 敌方我方:{0}, sn:{1}, position:{2}, value:{3}, remain:{4}"},
            {(int)BattleDetailLogType.ADD_BUFF, "加buff; 敌方我方:{0}, sn:{1}, position:{2}, buffSn:{3}, level:{4}, atk:{5}, attackedAmount:{6}"},
            {(int)BattleDetailLogType.REMOVE_BUFF, "清理buff; 敌方我方:{0}, sn:{1}, position:{2}, buffSn:{3}, level:{4}, atk:{5}, attackedAmount:{6}"},
            {(int)BattleDetailLogType.DEAD, "死亡; 敌方我方:{0}, sn:{1}, position:{2}"},
            {(int)BattleDetailLogType.MOVE_MATCH, "玩家行为-移动消除块, params:{0},{1},{2},{3}"},
            {(int)BattleDetailLogType.CLICK_MATCH, "玩家行为-点击消除块, params:{0},{1}"},
            {(int)BattleDetailLogType.SKILL, "玩家行为-使用技能, params:{0},{1},{2}"},
            {(int)BattleDetailLogType.USE_ITEM, "玩家行为-使用道具, params:{0},{1},{2}"},
            {(int)BattleDetailLogType.ALL_HERO_REVIVE, "玩家行为-复活英雄"},
            {(int)BattleDetailLogType.TALENT_SKILL_START, "天赋技能执行开始, 施法者{0}, position:{1}, 敌方我方:{2}, 天赋技能id:{3}, 天赋技能等级:{4}"},
            {(int)BattleDetailLogType.TALENT_SKILL_END, "天赋技能执行结束, 施法者{0}, position:{1}, 敌方我方:{2}, 天赋技能id:{3}, 天赋技能等级:{4}"},
            {(int)BattleDetailLogType.HeroReviveBuff, "复活buff生效, 施法者{0}, position:{1}, 敌方我方:{2}"},
            {(int)BattleDetailLogType.ResistBuff, "免疫buff生效, 施法者{0}, position:{1}, 敌方我方:{2}, impactSn:{3}"},
            {(int)BattleDetailLogType.NewSkillLog, "释放技能, 施法者{0},position{1}, 敌方我方:{2}, skillSn:{3}, skillLevel:{4}"},
            {(int)BattleDetailLogType.NewMinionSkillLog, "傀儡释放技能, 施法者{0}, GodFatherSn{1}, GodFatherPos{2}, 敌方我方:{3}, skillSn:{4}, skillLevel:{5}"},
            {(int)BattleDetailLogType.AddMinion, "增加傀儡, 傀儡sn:{0}, hp:{1}, 敌方我方:{2}, GodFatherSn{3}, GodFatherPos{4}"},
            {(int)BattleDetailLogType.RemoveMinion, "傀儡死亡移除 , 傀儡sn:{0}, hp:{1}, 敌方我方:{2}, GodFatherSn{3}, GodFatherPos{4}"},
            {(int)BattleDetailLogType.EquipmentTalentSkillStart, "装备天赋技能执行开始; 施法者:{0}, position:{1}, 敌方我方:{2}, 天赋技能id:{3}"},
            {(int)BattleDetailLogType.EquipmentTalentSkillEnd, "装备天赋技能执行结束; 施法者:{0}, position:{1}, 敌方我方:{2}, 天赋技能id:{3}"},
            {(int)BattleDetailLogType.SKILL_NEW, "玩家行为-使用技能, params:{0}{1}{2}"},

            {(int)BattleDetailLogType.ADD_OBSERVER,"召唤观察者;sn:{0}, hp:{1}, 敌方我方:{2},fatherSn:{3}, fotherPos:{4}"},
            
            {(int)BattleDetailLogType.REMOVE_OBSERVER,"移除观察者;sn:{0}, hp:{1}, gridX:{2}, godFatherSn:{3}"},
            {(int)BattleDetailLogType.MATCH_ITEM_SKILL, "消除块释放技能 参数：消除块位置x {0},消除块位置x {1},目标类型{2},目标位置{3}"},
            {(int)BattleDetailLogType.RemoveMinionForReplace, "傀儡替换移除 , 傀儡sn:{0}, hp:{1}, 敌方我方:{2}, GodFatherSn{3}, GodFatherPos{4}"},
            {(int)BattleDetailLogType.NewSkillInvalidLog, "技能失效, 施法者{0},position{1}, 敌方我方:{2}, skillSn:{3}, skillLevel:{4}"},
            
            {(int)BattleDetailLogType.TroopSkillSuccessLog, "士兵技能, 施法者{0}, MinePosition:{1}, 敌方我方:{2}, impactSn:{3}, targetSn:{4}, targetPosition:{5}"}
            ,{(int)BattleDetailLogType.USE_LEVEL_SKILL,"玩家行为-使用战斗关卡技能"}
        };

    public int type;

    public int[] args;

    /// <summary>
    /// args may be null or empty; length then falls back to 0 and the logger gets an empty array.
    /// For example, DEAD with 0, 101 and 2 fills {0}, {1} and {2} in that order.
    /// </summary>
    public BattleServerDetailLog(int type, params int[] args)
    {
        this.type = type;
        this.args = args;

        int length = args == null ? 0 : args.Length;
        // Copied element by element because an int[] cannot be used as an object[]; array
        // covariance does not cover value types.
        object[] logArg = new object[length];
        for (int i = 0; i < length; i++)
        {
            logArg[i] = args[i];
        }

        Loggers.battleLogger.info(logInfoMap[type], logArg);
    }
}
