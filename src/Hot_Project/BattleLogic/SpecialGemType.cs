namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 特殊宝石类型
	/// </summary>
	public enum SpecialGemType
	{
		/// <summary>
		/// None is 0, so a default value means no special gem.
		/// </summary>
		None,
		/// <summary>
		/// 伤害型
		/// </summary>
		HURTGEM,
		/// <summary>
		/// 恢复型
		/// </summary>
		RECOVERGEM,
		/// <summary>
		/// 增加怒气型
		/// </summary>
		POWERGEM
	}
}
