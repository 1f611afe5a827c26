/*
 * Holds an impact type that has no logic of its own.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact434_deprecated : ImpactFuncInterface
	{
	}
}
