namespace Hot_Project.BattleLogic
{
    public enum RewardFamilyTriggerType
    {
        /// <summary>
        /// HurtCount is 0, so default(RewardFamilyTriggerType) means counting hits rather than
        /// having no trigger.
        /// </summary>
        HurtCount = 0,//被击计数
        MinionCount = 1,//衍生物计数
        SkillCount = 2,//技能使用计数
        AddBuffCount = 3, //增加Bufferod
    }
}
