
/*
 * Output event for skill use. It reports SkillUse and carries the legality result, the caster's
 * snapshot and the skill animation params.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 使用技能输出事件
    /// </summary>
    public class BattleUseSkillOutputEvent : BattleOutputEvent
    {
        /// <summary>UseSkillSuccess: 检查释放技能合法性结果</summary>
        public bool UseSkillSuccess;
        public BattleUnitSnapshot CastBattleUnitSnapshot;
        public BMHeroSkillAttackAnimParam param;
        
        public override BattleOutputEventType eventType { get { return BattleOutputEventType.SkillUse; } }
    }
}
