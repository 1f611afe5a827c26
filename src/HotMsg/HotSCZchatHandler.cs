/*
 * Binds six chat messages to private handlers through MsgHandler.RegIL: message receipt, send
 * result, black list, room list, login result and room change. UnRigester detaches the same six
 * pairs, so the registrations are complete only between the two calls.
 */
using Utils;

namespace HotMsg
{
    public class HotSCZchatHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_GAIN_MESSAGE, OnSCZChatGainMessage);
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_SEND_MESSAGE, OnSCZChatSendMessage);
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_BLACK_LIST, OnSCZChatBlackList);
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_GAIN_ROOM_LIST_MESSAGE, OnSCZChatGainRoomListMessage);
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_LOGIN_RESULT, OnSCZChatLoginResult);
            MsgHandler.RegIL((int)Msg.SC_ZCHAT_CHANGE_CHAT_ROOM, OnSCZChatChangeChatRoom);
        }

        /// <summary>
        /// Each UnRegIL line repeats a RegIL line with the same id and method group, so a new chat
        /// message needs a line in both methods.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_GAIN_MESSAGE, OnSCZChatGainMessage);
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_SEND_MESSAGE, OnSCZChatSendMessage);
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_BLACK_LIST, OnSCZChatBlackList);
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_GAIN_ROOM_LIST_MESSAGE, OnSCZChatGainRoomListMessage);
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_LOGIN_RESULT, OnSCZChatLoginResult);
            MsgHandler.UnRegIL((int)Msg.SC_ZCHAT_CHANGE_CHAT_ROOM, OnSCZChatChangeChatRoom);
        }

        private void OnSCZChatGainMessage(object obj) { }
        private void OnSCZChatSendMessage(object obj) { }
        private void OnSCZChatBlackList(object obj) { }
        private void OnSCZChatGainRoomListMessage(object obj) { }
        private void OnSCZChatLoginResult(object obj) { }
        private void OnSCZChatChangeChatRoom(object obj) { }
    }
}
