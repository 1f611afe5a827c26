
/*
 * Output event for item use. It reports ItemUse and carries the item skill's animation params.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 使用道具输出事件
    /// </summary>
    public class BattleUseItemOutputEvent : BattleOutputEvent
    {
        public BMItemSkillAttackAnimParam param;
        public override BattleOutputEventType eventType { get { return BattleOutputEventType.ItemUse; } }
    }
}
