/*
 * Binds five equipment message codes, 5401, 5402, 5404, 5406 and 5408, to handler methods, and
 * removes the same pairs again in UnRigester.
 */
using Utils;

namespace HotMsg
{
    public class HotSCEquipHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL( 5401, OnSCEquipmentInit );
            MsgHandler.RegIL( 5402, OnSCEquipmentUpdate );
            MsgHandler.RegIL( 5404, OnSCEquipmentLevelUp );
            MsgHandler.RegIL( 5406, OnSCEquipmentUpgrade );
            MsgHandler.RegIL( 5408, OnSCEquipmentLock );
        }

        /// <summary>
        /// Must keep the same five code and method pairs as Register, so that each binding is
        /// released.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL( 5401, OnSCEquipmentInit );
            MsgHandler.UnRegIL( 5402, OnSCEquipmentUpdate );
            MsgHandler.UnRegIL( 5404, OnSCEquipmentLevelUp );
            MsgHandler.UnRegIL( 5406, OnSCEquipmentUpgrade );
            MsgHandler.UnRegIL( 5408, OnSCEquipmentLock );
        }

        /// <summary>
        /// Bound to code 5401.
        /// </summary>
        void OnSCEquipmentInit(object obj)
        {

        }

        void OnSCEquipmentUpdate(object obj)
        {

        }

        void OnSCEquipmentLevelUp(object obj)
        {

        }

        void OnSCEquipmentUpgrade(object obj)
        {

        }

        /// <summary>
        /// Bound to code 5408.
        /// </summary>
        void OnSCEquipmentLock(object obj)
        {

        }
    }
}
