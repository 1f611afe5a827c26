
/*
 * Vanish sub-event of type AutoCheck that carries an AutoCheckAnimParam.
 */
namespace Hot_Project.BattleLogic
{
    public class VanishAutoCheckEvent: VanishSubEvent
    {
        public AutoCheckAnimParam param;
    
        public VanishAutoCheckEvent():base(VanishSubEventType.AutoCheck)
        {

        }
    }

}
