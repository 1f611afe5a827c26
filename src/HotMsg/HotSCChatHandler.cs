/*
 * Binds four chat message codes, 2202, 2204, 2207 and 2210, to handler methods through MsgHandler,
 * and UnRigester releases the same code and method pairs.
 */
using Hot_Project;
using Utils;

namespace HotMsg
{
    public class HotSCChatHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL(2202, OnSCGainChatMessage);
            MsgHandler.RegIL(2204, OnSCSendChatMessage);
            MsgHandler.RegIL(2207, OnSCBlackList);
            MsgHandler.RegIL(2210, OnSCGainRoomListMessage);
        }

        /// <summary>
        /// Mirrors Register entry for entry, so a code changed in one list must change in the
        /// other.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL(2202, OnSCGainChatMessage);
            MsgHandler.UnRegIL(2204, OnSCSendChatMessage);
            MsgHandler.UnRegIL(2207, OnSCBlackList);
            MsgHandler.UnRegIL(2210, OnSCGainRoomListMessage);
        }

        void OnSCGainChatMessage(object obj)
        {  
            
        }

        void OnSCSendChatMessage(object obj)
        {
 
        }

        void OnSCBlackList(object obj)
        {
 
        }

        void OnSCGainRoomListMessage(object obj)
        {

        }
    }
}
