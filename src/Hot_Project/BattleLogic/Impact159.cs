
/*
 * Clears the target's most recent minion unless element protection, isProtect or reflection
 * applies, and returns an Impact159AnimParam with the clear animation and a snapshot of the
 * target. The param is returned in every case; it carries no clear animation when the clear was
 * blocked or the target had no minion.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魂葬
    /// </summary>
    public class Impact159 : ImpactFuncInterface
    {
        private static Impact159 instance;

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, BattleLogicModel model)
        {
            Impact159AnimParam aniParam = new Impact159AnimParam() { ConfImpact = confImpact };
            if (!(elementPCount > -1 || isProtect) && elementReflectBuff <= -1)
            {
                if (t.getFriendMinionList().Count != 0)
                {
                    t.ClearLastMinion();
                    aniParam.MClearLastMinionAnimParam = t.MClearLastMinionAnimParam;

                }
            }
            aniParam.t = BattleUnitSnapshot.Allocate(t);
            return aniParam;
        }

        public static Impact159 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact159();
            }
            return instance;
        }
    }
}
