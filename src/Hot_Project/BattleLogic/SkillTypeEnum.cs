/*
 * Seven skill kinds numbered 0 to 6, None first, SkillRotation last.
 */
namespace Hot_Project.BattleLogic
{
	public enum SkillTypeEnum
	{
		None,
		Normal,
		Random,
		PowerLevel,
		Condition,
		FriendFirst,
		/// <summary>
		/// 必须是patternList
		/// </summary>
		SkillRotation
	}
}
