/*
 * Attaches five mail message ids, 2302 to 2309, to private callbacks on this instance through
 * Utils.MsgHandler, and UnRigester detaches the same five pairs, so both lists must change
 * together.
 */
using ProtoBuf;
using Hot_Project;
namespace HotMsg
{
    public class HotSCMailHandler : IMessageHandler
    {
        /// <summary>
        /// Each method group becomes a delegate bound to this instance, so unregistration has to
        /// run on the same object for the pairs to compare equal.
        /// </summary>
        public void Register()
        {
            Utils.MsgHandler.RegIL(2302, OnSCGainMailMessage);
            Utils.MsgHandler.RegIL(2304, OnSCModifyMailStateMessage);
            Utils.MsgHandler.RegIL(2306, OnSCReceivingAwardsMessage);
            Utils.MsgHandler.RegIL(2307, OnSCNewMailNotifyMessage);
            Utils.MsgHandler.RegIL(2309, OnSCGainOperatorMailMessage);
        }

        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(2302, OnSCGainMailMessage);
            Utils.MsgHandler.UnRegIL(2304, OnSCModifyMailStateMessage);
            Utils.MsgHandler.UnRegIL(2306, OnSCReceivingAwardsMessage);
            Utils.MsgHandler.UnRegIL(2307, OnSCNewMailNotifyMessage);
            Utils.MsgHandler.UnRegIL(2309, OnSCGainOperatorMailMessage);
        }

        private void OnSCGainMailMessage(object obj)
        {
        }

        private void OnSCModifyMailStateMessage(object obj)
        {
        }

        private void OnSCReceivingAwardsMessage(object obj)
        {
        }

        private void OnSCNewMailNotifyMessage(object obj)
        {
        }

        private void OnSCGainOperatorMailMessage(object obj)
        {
        }
    }
}
