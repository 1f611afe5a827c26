namespace Hot_Project.BattleLogic
{
    public enum RecoverType
    {
        /// <summary>
        /// BloodBottle is 0, so default(RecoverType) is a bottle heal rather than no recovery kind.
        /// </summary>
        BloodBottle = 0,//药瓶
        RecoverSkill = 1,//治疗术
        Absorb = 2,//吸血
        Hot = 3,//持续治疗
        Shield = 4,// 白色护盾 无视真实伤害
    }
}
