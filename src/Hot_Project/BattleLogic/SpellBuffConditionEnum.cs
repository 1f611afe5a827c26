namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// Backed by byte, so this can hold at most 256 members; the values come from declaration
	/// order, so new members must be added at the end.
	/// </summary>
	public enum SpellBuffConditionEnum : byte
	{
		/// <summary>
		/// 血量检查，正数加buff，负数减buff
		/// </summary>
		HpValue,
		/// <summary>
		/// 死亡检查
		/// </summary>
		IsDead,
		/// <summary>
		/// 魔力检查，正数加buff，负数减buff
		/// </summary>
		ManaValue,
		/// <summary>
		/// 有没有这个id的小怪，0则检测所有小怪
		/// </summary>
		HaveMinionWithId,
		/// <summary>
		/// buff持续时间内有无死亡情景
		/// </summary>
		IsHaveDeadDuringBuff,
		/// <summary>
		/// buff持续时间内有无击杀情景
		/// </summary>
		IsHaveKillDuringBuff,
		/// <summary>
		/// 限制自己某些技能编号技能头像触发次数，小福至用
		/// </summary>
		TriggerTimes,
		/// <summary>
		/// 执行技能(等待技能执行完毕后再执行此技能类型的逻辑，例:铁木真技能效果在普通攻击之后)
		/// </summary>
		ExecuteSkill,
		/// <summary>
		/// 清除指定文件id的小怪
		/// </summary>
		ClearMinionWithId,
		/// <summary>
		/// 血量百分比检查
		/// </summary>
		HpRate
	}
}
