namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 巨神战特殊天赋抵抗类型
	/// </summary>
	public enum TitanSpecialResistType
	{
		/// <summary>
		/// None is 0, the default; the other members are numbered from 1 in order, so reordering
		/// them changes their stored meaning.
		/// </summary>
		None,
		/// <summary>
		/// 攻击上升,技能伤害减小
		/// </summary>
		AttackUpSkillDown,
		/// <summary>
		/// 小怪上升,技能伤害减小
		/// </summary>
		MinionUpSkillDown,
		/// <summary>
		/// 增益效果上升,减益效果下降
		/// </summary>
		BuffUpDeBuffDown,
		/// <summary>
		/// 恶魔系上升
		/// </summary>
		DemonUp,
		/// <summary>
		/// 首伤增加
		/// </summary>
		FirstDmgUp
	}
}
