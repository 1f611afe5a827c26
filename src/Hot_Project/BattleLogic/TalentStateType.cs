namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 天赋效果类型
	/// </summary>
	public enum TalentStateType
	{
		/// <summary>
		/// 改变攻击力值
		/// </summary>
		AtkNum = 1,
		/// <summary>
		/// 改变血量
		/// </summary>
		HpNum,
		/// <summary>
		/// 改变防御力
		/// </summary>
		DefNum,
		/// <summary>
		/// 改变攻击力倍率
		/// </summary>
		AtkRate,
		/// <summary>
		/// 改变血量倍率
		/// </summary>
		HpRate,
		/// <summary>
		/// 改变防御力倍率
		/// </summary>
		DefRate,
		/// <summary>
		/// 增加恢复率
		/// </summary>
		ReviceAddRate,
		/// <summary>
		/// 增加怒气恢复率
		/// </summary>
		PowerAddRate,
		/// <summary>
		/// 增加暴击率
		/// </summary>
		CritAddRate
	}
}
