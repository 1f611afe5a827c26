/*
 * Clears t's minions selected by data1 when t has minions and no element reflect, element count or
 * protection applies. It always returns a snapshot with the config, even when nothing was cleared.
 */
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact153 : ImpactFuncInterface
        {
            static Impact153 instance;
            public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t,
                ConfImpact confImpact, int level, BattleLogicModel model)
            {
                // Both element arguments must be below 0, which means none.
                if (elementPCount < 0 && elementReflectBuff < 0 && !isProtect)
                {
                    if (t.getFriendMinionList().Count != 0)
                    {
                        t.minionClearWithId(confImpact.data1);
                    }
                }
                var animParam = new Impact153AnimParam
                {
                    t = BattleUnitSnapshot.Allocate(t),
                    ConfImpact = confImpact
                };
                return animParam;
            }

            public static Impact153 getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact153();
                }
                return instance;
            }
        }
    }
}
