/*
 * Pairs a unit hit by the bounce with the per-unit count that Impact333 multiplies into extra
 * damage.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact333Item
    {
        public AbstractBattleUnit Target;
        public int Count;
    }
}
