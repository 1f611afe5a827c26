/*
 * Binds six item message codes, 1401, 1402, 1404, 1405, 1407 and 1408, to handler methods through
 * MsgHandler, and removes the same pairs in UnRigester. The class holds no state of its own.
 */
using Utils;

namespace HotMsg
{
    public class HotSCItemHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL( 1401, OnSCItemInit );
            MsgHandler.RegIL( 1402, OnSCItemChange );
            MsgHandler.RegIL( 1404, OnSCItemUse );
            MsgHandler.RegIL( 1405, OnSCTeamItemInit );
            MsgHandler.RegIL( 1407, OnSCTeamItemEdit );
            MsgHandler.RegIL( 1408, OnSCUseItemResChange );
        }

        /// <summary>
        /// Lists the same six pairs in the same order as Register, so each binding made there is
        /// released here.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL( 1401, OnSCItemInit );
            MsgHandler.UnRegIL( 1402, OnSCItemChange );
            MsgHandler.UnRegIL( 1404, OnSCItemUse );
            MsgHandler.UnRegIL( 1405, OnSCTeamItemInit );
            MsgHandler.UnRegIL( 1407, OnSCTeamItemEdit );
            MsgHandler.UnRegIL( 1408, OnSCUseItemResChange );
        }

        /// <summary>
        /// Bound to code 1401.
        /// </summary>
        void OnSCItemInit(object obj)
        {

        }

        void OnSCItemChange(object obj)
        {

        }

        void OnSCItemUse(object obj)
        {

        }

        void OnSCTeamItemInit(object obj)
        {

        }

        void OnSCTeamItemEdit(object obj)
        {

        }

        /// <summary>
        /// Bound to code 1408.
        /// </summary>
        void OnSCUseItemResChange(object obj)
        {

        }
    }
}
