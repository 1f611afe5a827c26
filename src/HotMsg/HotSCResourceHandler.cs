/*
 * Binds ids 2002 and 2004 to two private callbacks on this instance via Utils.MsgHandler;
 * UnRigester unbinds the identical pairs, so both methods must list the same ids.
 */
using ProtoBuf;
using Hot_Project;
namespace HotMsg
{
    public class HotSCResourceHandler : IMessageHandler
    {
        public void Register()
        {
            Utils.MsgHandler.RegIL(2002, OnSCExchangeResourcesResult);
            Utils.MsgHandler.RegIL(2004, OnSCFuncNeedResource);
        }

        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(2002, OnSCExchangeResourcesResult);
            Utils.MsgHandler.UnRegIL(2004, OnSCFuncNeedResource);
        }

        private void OnSCExchangeResourcesResult(object obj)
        {
        }

        private void OnSCFuncNeedResource(object obj)
        {
        }
    }
}
