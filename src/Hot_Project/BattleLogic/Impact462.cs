/*
 * Clears all friendly minions and observers from the target unless an element or protection
 * condition blocks it. When data2 is 1 it also lowers the target's current max HP for each minion
 * cleared, down to a floor of data3 percent of its real max HP; a target holding the Impact364
 * resist buff gets a resist animation instead. The battle state changes here, and everything the
 * view needs goes into an Impact462AnimParam, with any reduction or resist entry nested in
 * SameTimeShow.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact462 : ImpactFuncInterface
    {
        private static Impact462 instance;

        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, ref int clearMinionCount)
        {
            Impact462AnimParam mBattleImpact462AnimParam = new Impact462AnimParam();
            // The clearing runs only when elementPCount and elementReflectBuff are both -1 or less
            // and isProtect is false. Otherwise the returned param carries only the snapshot, the
            // config and the minion refresh data.
            if (elementPCount <= -1 && !isProtect && elementReflectBuff <= -1)
            {
                int minionCount = 0;
                if (t.getFriendMinionList().Count != 0)
                {
                    minionCount = t.getFriendMinionList().Count;
                    // clearMinionCount is a running total owned by the caller and is increased
                    // here, while minionCount holds only this call's count.
                    clearMinionCount += minionCount;
                    t.minionClear(ClearType.Friend);
                }
                if (t.getObserverList().Count > 0)
                {
                    t.observerClear();
                }
                t.RefreshMinionList();
                if (confImpact.data2 == 1)
                {
                    if (t.getBuffWithType((int)ImpactType.Impact364_ResistReduceMaxHp) != null)
                    {
                        AnimParam4Resist parameters = new AnimParam4Resist
                        {
                            target = BattleUnitPos.Allocate(t)
                        };
                        if (mBattleImpact462AnimParam.SameTimeShow == null)
                        {
                            mBattleImpact462AnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                        }
                        mBattleImpact462AnimParam.SameTimeShow.Add(parameters);
                    }
                    else if (clearMinionCount > 0)
                    {
                        // Example: real max 1000, current max 800, data1 100 and three minions
                        // give 500, which is 50 percent. With data3 60 the floor applies and max
                        // HP becomes 600.
                        int newMaxHp = t.getCurMaxHp() - confImpact.data1 * minionCount;
                        float maxHpShare = (float)newMaxHp / (float)t.getRealMaxHp() * 100f;
                        if (maxHpShare < confImpact.data3)
                        {
                            maxHpShare = confImpact.data3 / 100f;
                            newMaxHp = (int)((float)t.getRealMaxHp() * maxHpShare);
                        }
                        int curMaxHp = t.getCurMaxHp();
                        t.setCurMaxHp(newMaxHp);
                        if (t.Hp > newMaxHp)
                        {
                            t.setCurHp(newMaxHp);
                        }
                        // The lost amount is computed from the value read back after setCurMaxHp,
                        // so CutCurHp matches what the unit stored.
                        curMaxHp -= t.getCurMaxHp();
                        ImpactReduceMaxHpAnimParam parameters2 = new ImpactReduceMaxHpAnimParam
                        {
                            t = BattleUnitSnapshot.Allocate(t),
                            ConfImpact = confImpact,
                            Level = 1,
                            CutCurHp = curMaxHp
                        };
                        if (mBattleImpact462AnimParam.SameTimeShow == null)
                        {
                            mBattleImpact462AnimParam.SameTimeShow = new AnimParam4SameTimeShow();
                        }
                        mBattleImpact462AnimParam.SameTimeShow.Add(parameters2);
                    }
                }
            }
            mBattleImpact462AnimParam.t = BattleUnitSnapshot.Allocate(t);
            mBattleImpact462AnimParam.ConfImpact = confImpact;
            mBattleImpact462AnimParam.RefreshMinionListAnimParam = t.RefreshMinionListAnimParam;
            return mBattleImpact462AnimParam;
        }

        public static Impact462 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact462();
            }
            return instance;
        }
    }
}
