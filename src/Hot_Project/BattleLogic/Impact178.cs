/*
 * Clears all friendly minions and observers of a unit unless element protection, isProtect or
 * reflection applies, and adds the cleared minion count to the caller's running total; e.g. a
 * total of 2 and 3 minions leave 5. An Impact178AnimParam with the unit's snapshot is returned
 * whether or not anything was cleared.
 */
using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 影响怪物数量
    /// </summary>
    public class Impact178 : ImpactFuncInterface
    {
        private static Impact178 instance;

        public Object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, ref int clearMinionCount)
        {
            if ((!((elementPCount > -1) || isProtect) && (elementReflectBuff <= -1)))
            {
                if (t.getFriendMinionList().Count != 0)
                {
                    clearMinionCount = clearMinionCount + t.getFriendMinionList().Count;
                    t.minionClear(ClearType.Friend);
                }
                if (t.getObserverList().Count > 0)
                {
                    t.observerClear();
                }
                t.RefreshMinionList();
            }
            return new Impact178AnimParam()
            {
                t = BattleUnitSnapshot.Allocate(t),
                ConfImpact = confImpact,
                RefreshMinionListAnimParam = t.RefreshMinionListAnimParam
            };

        }
        public static Impact178 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact178();
            }
            return instance;
        }
    }
}
