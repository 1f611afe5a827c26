/*
 * Binds the two guide message codes, 5502 and 5504, to their handlers and removes the same pairs
 * in UnRigester.
 */
using Utils;

namespace HotMsg
{
    public class HotSCGuideHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL(5502, OnSCNewPlayerBattle);
            MsgHandler.RegIL(5504, OnSCComleteNewGuide);
        }

        /// <summary>
        /// Keep this list in step with Register.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL(5502, OnSCNewPlayerBattle);
            MsgHandler.UnRegIL(5504, OnSCComleteNewGuide);
        }

        void OnSCNewPlayerBattle(object obj)
        {

        }

        void OnSCComleteNewGuide(object obj)
        {

        }
    }
}
