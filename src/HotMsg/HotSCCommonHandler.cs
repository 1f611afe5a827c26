/*
 * Binds 21 general session and system message codes between 1101 and 1126 to handler methods, and
 * removes the same pairs on teardown. The codes skip several values, such as 1107, 1109 and 1115,
 * so those messages reach no method of this class. Register and UnRigester list the codes in the
 * same order. The class keeps no fields, so all binding state sits in MsgHandler.
 */
using Utils;

namespace HotMsg
{
    public class HotSCCommonHandler : IMessageHandler
    {

        /// <summary>
        /// Each call hands MsgHandler a new delegate over an instance method. Each such delegate
        /// references this handler object for as long as MsgHandler keeps it.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL(1101, OnSCInform);
            MsgHandler.RegIL(1102, OnSCBonusInfo);
            MsgHandler.RegIL(1103, OnSCKick);
            MsgHandler.RegIL(1104, OnSCSystemError);
            MsgHandler.RegIL(1105, OnSCSessionId);
            MsgHandler.RegIL(1106, OnSCReconnectResult);
            MsgHandler.RegIL(1108, OnSCGameError);
            MsgHandler.RegIL(1110, OnSCPing);
            MsgHandler.RegIL(1111, OnSCInitFinish);
            MsgHandler.RegIL(1112, OnSCNeedPushBattleMsg);
            MsgHandler.RegIL(1113, OnSCGameFunctionClosedMsg);
            MsgHandler.RegIL(1114, OnSCGameSwitchList);
            MsgHandler.RegIL(1116, OnSCInformMsg);
            MsgHandler.RegIL(1118, OnSCClearBossReward);
            MsgHandler.RegIL(1119, OnSCHumanBuffInit);
            MsgHandler.RegIL(1120, OnSCHumanBuffUpdate);
            MsgHandler.RegIL(1122, OnSCHandshake);
            MsgHandler.RegIL(1123, OnSCAbTestInit);
            MsgHandler.RegIL(1124, OnSCMopubAdInit);
            MsgHandler.RegIL(1125, OnSCShow37SdkButton);
            MsgHandler.RegIL(1126, OnSCHeroConfInfo);
        }

        /// <summary>
        /// Removes the 21 pairs Register added. The method groups here build new delegates that
        /// compare equal to the registered ones, because they wrap the same method on the same
        /// instance.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL(1101, OnSCInform);
            MsgHandler.UnRegIL(1102, OnSCBonusInfo);
            MsgHandler.UnRegIL(1103, OnSCKick);
            MsgHandler.UnRegIL(1104, OnSCSystemError);
            MsgHandler.UnRegIL(1105, OnSCSessionId);
            MsgHandler.UnRegIL(1106, OnSCReconnectResult);
            MsgHandler.UnRegIL(1108, OnSCGameError);
            MsgHandler.UnRegIL(1110, OnSCPing);
            MsgHandler.UnRegIL(1111, OnSCInitFinish);
            MsgHandler.UnRegIL(1112, OnSCNeedPushBattleMsg);
            MsgHandler.UnRegIL(1113, OnSCGameFunctionClosedMsg);
            MsgHandler.UnRegIL(1114, OnSCGameSwitchList);
            MsgHandler.UnRegIL(1116, OnSCInformMsg);
            MsgHandler.UnRegIL(1118, OnSCClearBossReward);
            MsgHandler.UnRegIL(1119, OnSCHumanBuffInit);
            MsgHandler.UnRegIL(1120, OnSCHumanBuffUpdate);
            MsgHandler.UnRegIL(1122, OnSCHandshake);
            MsgHandler.UnRegIL(1123, OnSCAbTestInit);
            MsgHandler.UnRegIL(1124, OnSCMopubAdInit);
            MsgHandler.UnRegIL(1125, OnSCShow37SdkButton);
            MsgHandler.UnRegIL(1126, OnSCHeroConfInfo);
        }

        /// <summary>
        /// Bound to code 1101, with the payload passed as object.
        /// </summary>
        void OnSCInform(object obj)
        {

        }

        void OnSCBonusInfo(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1103.
        /// </summary>
        void OnSCKick(object obj)
        {

        }

        void OnSCSystemError(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1105.
        /// </summary>
        void OnSCSessionId(object obj)
        {

        }

        void OnSCReconnectResult(object obj)
        {

        }

        void OnSCGameError(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1110.
        /// </summary>
        void OnSCPing(object obj)
        {
        }

        /// <summary>
        /// Bound to code 1111.
        /// </summary>
        void OnSCInitFinish(object obj)
        {

        }

        void OnSCNeedPushBattleMsg(object obj)
        {
        }

        void OnSCGameFunctionClosedMsg(object obj)
        {

        }

        void OnSCGameSwitchList(object obj)
        {

        }

        void OnSCInformMsg(object obj)
        {

        }

        void OnSCClearBossReward(object obj)
        {

        }

        void OnSCHumanBuffInit(object obj)
        {

        }

        void OnSCHumanBuffUpdate(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1122.
        /// </summary>
        void OnSCHandshake(object obj)
        {

        }

        void OnSCAbTestInit(object obj)
        {

        }

        void OnSCMopubAdInit(object obj)
        {

        }

        void OnSCShow37SdkButton(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1126, the highest code this class binds.
        /// </summary>
        void OnSCHeroConfInfo(object obj)
        {

        }
    }
}
