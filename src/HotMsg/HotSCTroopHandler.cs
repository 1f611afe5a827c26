/*
 * Binds the four troop messages (init, update, upgrade and lock) to private handler methods
 * through MsgHandler.RegIL in Register, and detaches the same four pairs in UnRigester.
 */
using Utils;

namespace HotMsg
{
    public class HotSCTroopHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL((int)Msg.SC_TROOP_INIT, OnSCTroopInit);
            MsgHandler.RegIL((int)Msg.SC_TROOP_UPDATE, OnSCTroopUpdate);
            MsgHandler.RegIL((int)Msg.SC_TROOP_UPGRADE, OnSCTroopUpgrade);
            MsgHandler.RegIL((int)Msg.SC_TROOP_LOCK, OnSCTroopLock);
        }

        /// <summary>
        /// Lists the same ids and method groups as Register, so the two methods stay in step when a
        /// troop message is added.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)Msg.SC_TROOP_INIT, OnSCTroopInit);
            MsgHandler.UnRegIL((int)Msg.SC_TROOP_UPDATE, OnSCTroopUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_TROOP_UPGRADE, OnSCTroopUpgrade);
            MsgHandler.UnRegIL((int)Msg.SC_TROOP_LOCK, OnSCTroopLock);
        }

        private void OnSCTroopInit(object obj) { }
        private void OnSCTroopUpdate(object obj) { }
        private void OnSCTroopUpgrade(object obj) { }
        private void OnSCTroopLock(object obj) { }
    }
}
