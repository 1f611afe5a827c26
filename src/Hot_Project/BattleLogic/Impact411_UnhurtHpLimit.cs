/*
 * Caps damage while an unhurt-HP-limit buff is active: realHurt becomes currentHurt limited to the
 * buff's data1; e.g. 5000 against data1 = 1000 gives 1000.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact411_UnhurtHpLimit : ImpactFuncInterface
    {
        static Impact411_UnhurtHpLimit instance = null;
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, bool isSpecialSkill, int currentHurt, out int realHurt)
        {
            // Without the buff, realHurt stays 0 rather than currentHurt, and Execute always
            // returns null.
            realHurt = 0;
            var buff = mine.getBuffWithType((int)ImpactType.Impact411_UnhurtHpLimit, 0, false);
            if (buff != null && buff.getConf() != null)
            {
                realHurt = currentHurt > buff.getConf().data1 ? buff.getConf().data1 : currentHurt;
            }
            return null;
        }
        
        public static Impact411_UnhurtHpLimit getInstance()
        {
            if (instance == null)
            {
                instance = new Impact411_UnhurtHpLimit();
            }

            return instance;
        }   
    }
}
