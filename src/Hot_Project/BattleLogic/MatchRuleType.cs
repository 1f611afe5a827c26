namespace Hot_Project.BattleLogic
{
    public enum MatchRuleType
    {
        /// <summary>
        /// None is 0, so default(MatchRuleType) means no rule. Equal was added after the other
        /// options at 6 rather than placed next to Greater and Less.
        /// </summary>
        None = 0,//表示无规则匹配，匹配所有属于None
        Greater = 1, //大于
        Less = 2,//小于
        MaxOnFriend = 3,//我方最大
        MinOnFriend = 4,//我方最小
        RelationOnEnemy = 5,//敌方对应元素
        Equal = 6,//表示等于
    }
}
