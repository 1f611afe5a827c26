namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 2-12-1 杨戬战子事件
	/// </summary>
	public enum VanishSubEventType
	{
		/// <summary>
		/// 开战，播放尸体音效
		/// </summary>
		Begin,
		/// <summary>
		/// 播放死亡音效
		/// </summary>
		End,
		/// <summary>
		/// 入场结束
		/// </summary>
		EntryEnd,
		/// <summary>
		/// 炸弹爆炸
		/// </summary>
		Boom,
		/// <summary>
		/// 杨戬消失
		/// </summary>
		Vanish,
		/// <summary>
		/// 和玩家战斗
		/// </summary>
		GridFight,
		/// <summary>
		/// 开战后自动检查
		/// </summary>
		AutoCheck,
		/// <summary>
		/// 缩回去
		/// </summary>
		GoBack,
		/// <summary>
		/// 重新匹配
		/// </summary>
		ResetMatch
	}
}
