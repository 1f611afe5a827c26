
/*
 * Empty data holder with only a parameterless constructor.
 */
namespace Hot_Project.BattleLogic.BattleEvent.Output.Event.VanishEvent
{
    class VanishGridFightRoundActionData
    {
        public VanishGridFightRoundActionData()
        {
        }
        
    }
}
