/*
 * Registers eight mission ids, 1701 to 1712, against private callbacks of this instance via
 * Utils.MsgHandler and removes the same eight in UnRigester. The first four ids go to the plain
 * mission callbacks and the last four to the box mission ones, and both lists keep that order.
 */
using ProtoBuf;
using Hot_Project;
namespace HotMsg
{
    public class HotSCMissionHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(1701, OnSCMissionInit);
            Utils.MsgHandler.RegIL(1702, OnSCMissionActive);
            Utils.MsgHandler.RegIL(1703, OnSCMissionUpdate);
            Utils.MsgHandler.RegIL(1705, OnSCMissionComplete);
            Utils.MsgHandler.RegIL(1706, OnSCBoxMissionInit);
            Utils.MsgHandler.RegIL(1708, OnSCBoxMissionUpdate);
            Utils.MsgHandler.RegIL(1710, OnSCBoxMissionComplete);
            Utils.MsgHandler.RegIL(1712, OnSCBoxMissionRefreshNow);
        }

        /// <summary>
        /// Must mirror Register exactly and run on the same instance, because each delegate's
        /// equality depends on both the method and this target object.
        /// </summary>
        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(1701, OnSCMissionInit);
            Utils.MsgHandler.UnRegIL(1702, OnSCMissionActive);
            Utils.MsgHandler.UnRegIL(1703, OnSCMissionUpdate);
            Utils.MsgHandler.UnRegIL(1705, OnSCMissionComplete);
            Utils.MsgHandler.UnRegIL(1706, OnSCBoxMissionInit);
            Utils.MsgHandler.UnRegIL(1708, OnSCBoxMissionUpdate);
            Utils.MsgHandler.UnRegIL(1710, OnSCBoxMissionComplete);
            Utils.MsgHandler.UnRegIL(1712, OnSCBoxMissionRefreshNow);
        }

        /// <summary>
        /// Called with the payload for id 1701, typed as object.
        /// </summary>
        private void OnSCMissionInit(object obj)
        {
        }

        private void OnSCMissionActive(object obj)
        {
        }

        private void OnSCMissionUpdate(object obj)
        {
        }

        private void OnSCMissionComplete(object obj)
        {
        }

        private void OnSCBoxMissionInit(object obj)
        {
        }

        private void OnSCBoxMissionUpdate(object obj)
        {
        }

        private void OnSCBoxMissionComplete(object obj)
        {
        }

        private void OnSCBoxMissionRefreshNow(object obj)
        {
        }
    }
}
