/*
 * Decides whether a buff condition holds among a group of living units. data1 picks the group: all
 * opponents or all friends of startHuman. data2 picks the test: 0 compares buff type and 1
 * compares buff sn, each against data3. The first match returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 根据任意阵营存在状态触发
    /// </summary>
    public class Impact271_ResistTriggerByBuff : ImpactFuncInterface
    {
        private static Impact271_ResistTriggerByBuff instance;
        public bool IsExpired(BattleLogicModel model, AbstractBattleUnit startHuman, ConfImpact impact)
        {
            List<AbstractBattleUnit> targetList = null;
            TargetType type = (TargetType)impact.data1;
            switch(type)
            {
                case TargetType.OppAll:
                    targetList = model.GetAliveOpponent(startHuman);
                    break;
                case TargetType.FriendAll:
                    targetList = model.GetAliveFriend(startHuman);
                    break;
                default:
                    // An unsupported group leaves the list null, so the result is false.
                    HotLog.Error("目标类型:{0}没有写相应的代码注意了", type);
                    break;
            }
            if (targetList != null)
            {
                for(int i = 0; i < targetList.Count; i++)
                {
                    List<BattleBuff> buffs = targetList[i].getBuffs();
                    for(int j = 0; j < buffs.Count; j++)
                    {
                        BattleBuff buff = buffs[j];
                        //类型
                        if (impact.data2 == 0)
                        {
                            if (buff.getConf().type == impact.data3)
                            {
                                return true;
                            }
                        }
                        //sn
                        else if (impact.data2 == 1)
                        {
                            if (buff.getConf().sn == impact.data3)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // An unsupported test ends the search with false at the first buff
                            // seen.
                            HotLog.Error("最终的buff条件:{0}没有写相应的代码", impact.data2);
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        public static Impact271_ResistTriggerByBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact271_ResistTriggerByBuff();
            }
            return instance;
        }

        /// <summary>
        /// data1 is cast straight to this enum, so 0 means opponents and 1 means friends.
        /// </summary>
        public enum TargetType : int
        {
            OppAll = 0,   //所有敌人
            FriendAll,    //我下场所有队友
        }
    }
}
