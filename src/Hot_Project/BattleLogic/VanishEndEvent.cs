
/*
 * Data-less vanish sub-event tagged VanishSubEventType.End.
 */
namespace Hot_Project.BattleLogic
{
    public class VanishEndEvent : VanishSubEvent
    {
  
        
        public VanishEndEvent():base(VanishSubEventType.End)
        {
            
        }
    }

}
