/*
 * Binds message ids 5601 and 5602 to two private callbacks on this instance through
 * Utils.MsgHandler; UnRigester removes the same two pairs and must run on the same instance.
 */
using ProtoBuf;
using Hot_Project;
namespace HotMsg
{
    public class HotSCRechargeExtHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(5601, OnSCDoubleRewardInit);
            Utils.MsgHandler.RegIL(5602, OnSCDoubleRewardUpdate);
        }

        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(5601, OnSCDoubleRewardInit);
            Utils.MsgHandler.UnRegIL(5602, OnSCDoubleRewardUpdate);
        }

        private void OnSCDoubleRewardInit(object obj)
        {
        }

        private void OnSCDoubleRewardUpdate(object obj)
        {
        }
    }
}
