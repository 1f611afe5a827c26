/*
 * Binds four recharge message ids, 2502 to 2506, to private callbacks of this instance through
 * Utils.MsgHandler, and UnRigester removes those same four pairs.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    public class HotSCRechargeHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(2502, OnSCRequestOrderId);
            Utils.MsgHandler.RegIL(2504, OnSCRechargePackageList);
            Utils.MsgHandler.RegIL(2505, OnSCRechargeSuccess);
            Utils.MsgHandler.RegIL(2506, OnSCRechargeSuccessVipAndGift);
        }

        /// <summary>
        /// Order matches Register. Each removal uses a delegate built from the same method on this
        /// instance; called on a different handler object, the delegates would not equal the
        /// registered entries.
        /// </summary>
        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(2502, OnSCRequestOrderId);
            Utils.MsgHandler.UnRegIL(2504, OnSCRechargePackageList);
            Utils.MsgHandler.UnRegIL(2505, OnSCRechargeSuccess);
            Utils.MsgHandler.UnRegIL(2506, OnSCRechargeSuccessVipAndGift);
        }

        private void OnSCRequestOrderId(object obj)
        {
        }

        private void OnSCRechargePackageList(object obj)
        {
        }

        private void OnSCRechargeSuccess(object obj)
        {
        }

        private void OnSCRechargeSuccessVipAndGift(object obj)
        {
        }
    }
}
