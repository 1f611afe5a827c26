
/*
 * Vanish sub-event of type GoBack that holds the x and y of two grid items.
 */
namespace Hot_Project.BattleLogic
{
    public class VanishGoBackEvent : VanishSubEvent
    {
        public int GridItem1X, GridItem1Y, GridItem2X, GridItem2Y;
        
        public VanishGoBackEvent():base(VanishSubEventType.GoBack)
        {
            
        }
    }

}
