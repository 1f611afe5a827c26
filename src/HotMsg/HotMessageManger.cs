/*
 * Builds one fixed set of message handler objects and switches them on or off together. Init calls
 * Register on each entry in list order, and Dispose calls UnRigester on each in the same order.
 * Both walk the same static list, so the instances that subscribed are the ones that unsubscribe.
 */
using Hot_Project;
using System.Collections.Generic;

namespace HotMsg
{
    /// <summary>
    /// 协议管理器
    /// </summary>
    public class HotMessageManger
    {
        /// <summary>
        /// Created once, on first use of the class. Adding a handler to this list is enough for
        /// Init and Dispose to include it.
        /// </summary>
        private static readonly List<IMessageHandler> RegersterList = new List<IMessageHandler>()
        {
            new HotSCRaidContestHandler(),
            new HotSCBattleHandler(),
            new HotSCActivitybarrierHandler(),
            new HotSCRankingHandler(),
            new HotSCSlotHandler(),
            new HotSCNewbabeltowerHandler(),
            new HotSCActivityHandler(),
            new HotSCActivity2Handler(),
            new HotSCMineHandler(),
            new HotSCAccountHandler(),
            new HotSCHeroHandler(),
            new HotSCSummonHandler(),
            new HotSCGameFuncHandler(),
        };

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            HotLogUtil.Log("#HotFix_Project# MessageManger Init");
            for (int i = 0; i < RegersterList.Count; i++)
            {
                RegersterList[i].Register();
            }
        }

        public static void Dispose()
        {
            HotLogUtil.Log("#HotFix_Project# MessageManger Dispose");
            for (int i = 0; i < RegersterList.Count; i++)
            {
                RegersterList[i].UnRigester();
            }
        }
    }
}
