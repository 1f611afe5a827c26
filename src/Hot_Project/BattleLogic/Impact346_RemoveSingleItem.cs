/*
 * Removes a single minion or buff from target t as a chance-based impact. Execute looks up the
 * impact config by sn and rolls for success against data2. Then, by data1, it either clears t's
 * last friend minion or clears one randomly chosen unprotected buff. It records animation params
 * for Impact346AnimParam, adds a log entry when logging is on, and snapshots t.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;

    public class Impact346_RemoveSingleItem : ImpactFuncInterface
    {
        private static Impact346_RemoveSingleItem instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model, int impactSn)
        {
            // Null units, an unknown config sn or a failed roll all return null and change
            // nothing.
            if (mine == null || t == null)
            {
                return null;
            }

            ConfImpact confImpact = ConfImpact.Get(impactSn);
            if (confImpact == null)
            {
                return null;
            }
            if (BattleLogicUtils.isSuccess(model, confImpact.data2, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn) == false)
            {
                return null;
            }
            var result = new Impact346AnimParam
            {
                ConfImpact = confImpact
            };
            // data1 is read as a RemoveSingleType. Other values match no case and remove nothing,
            // but they still log and return a result.
            RemoveSingleType type = (RemoveSingleType)confImpact.data1;
            switch (type)
            {
                case RemoveSingleType.RemoveFriendMinion:
                    if (t.getFriendMinionList().Count > 0)
                    {
                        t.ClearLastMinion();
                        result.MClearLastMinionAnimParam = t.MClearLastMinionAnimParam;
                    }

                    break;
                case RemoveSingleType.RemoveBuff:
                    var buffsType1 = t.getBuffsType1List();
                    List<int> myBuffs = new List<int>();
                    // Indices of clearable buffs are collected, not the buffs themselves, so the
                    // random pick can be mapped back to the real list position.
                    for (var i = 0; i < buffsType1.Count; i++)
                    {
                        if (!buffsType1[i].IsProtectFromClear)
                        {
                            myBuffs.Add(i);
                        }
                    }

                    if (myBuffs.Count > 0)
                    {
                        // For example, buffs [protected A, B, C] give myBuffs [1, 2], and a roll
                        // of 0 maps to realIndex 1, which clears B.
                        int index = model.rand.nextInt(model, myBuffs.Count, BattleRandomType.RANDOM_CLEAR_BUFF, t.getConfId(), confImpact.sn);
                        int realIndex = myBuffs[index];
                        t.clearBuffIndex(realIndex);
                        result.clearBuffAnimParam = new AnimParam4Buffs();
                        result.clearBuffAnimParam.Allocate(t, true, false);
                    }
                    break;

            }

            // The log entry is added whenever pushLog is set, whichever branch ran and whether or
            // not anything was removed.
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.RemoveMinion, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, impactSn, t.getConfId(), t.getPosition()
                }));
            }
            
            // The snapshot is taken after the removal, so the animation sees the new state.
            result.t = BattleUnitSnapshot.Allocate(t);
            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact346_RemoveSingleItem getInstance()
        {
            if (instance == null)
            {
                instance = new Impact346_RemoveSingleItem();
            }

            return instance;
        }
    }
}
