/*
 * Data-less vanish sub-event tagged VanishSubEventType.Begin.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class VanishBeginEvent: VanishSubEvent
    {
        public VanishBeginEvent():base(VanishSubEventType.Begin)
        {

        }
    }

}
