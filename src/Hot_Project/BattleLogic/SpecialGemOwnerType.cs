namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 特殊宝石生成方 方式
	/// </summary>
	public enum SpecialGemOwnerType
	{
		/// <summary>
		/// None is 0, so an unset field means no owner.
		/// </summary>
		None,
		Friend,
		Enemy
	}
}
