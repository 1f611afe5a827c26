namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Backed by byte. The same comparisons are numbered differently in MatchRuleType, where
    /// Greater is 1 and Less is 2, so a code cannot be cast from one enum to the other.
    /// </summary>
    public enum MatchRuleEnum : byte
    {
        Less = 0,//小于
        Greater = 1,//大于
        LessOrEqual = 2,//小于等于
        GreaterOrEqual = 3,//大于等于
        Equal = 4,//等于
        Unequel = 5, //不等
    }
}
