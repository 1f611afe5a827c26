/*
 * Two values numbered from 1: AbsorbHp is 1, AbsorbMana is 2.
 */
namespace Hot_Project.BattleLogic
{
	public enum StrongAbsorbType
	{
		AbsorbHp = 1,
		AbsorbMana
	}
}
