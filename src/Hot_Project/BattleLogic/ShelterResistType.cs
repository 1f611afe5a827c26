namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 百般阻挠被动技能抵抗类型
	/// </summary>
	public enum ShelterResistType
	{
		/// <summary>
		/// 敌方技能效果方
		/// </summary>
		AtkEffect,
		/// <summary>
		/// 我方被动技能拥有者
		/// </summary>
		DefEffect,
		/// <summary>
		/// 目前未定义
		/// </summary>
		Undetermined
	}
}
