/*
 * Connects twelve server-to-client shop and gift message ids to private handler methods of this
 * class through MsgHandler.RegIL, and detaches the same pairs through MsgHandler.UnRegIL. The ids
 * cover shop purchases and shop info, diamond gift bags, general and avatar gifts, gifts bought
 * without recharge, newly added gifts and the first-payment gift. The class keeps no fields, so
 * the two id lists in Register and UnRigester are its whole contract.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utils;

namespace HotMsg
{
    public class HotSCShopHandler : IMessageHandler
    {
        /// <summary>
        /// Each Msg value is cast to int for RegIL, with one handler per id, so a new message here
        /// needs its own handler method and a matching line in UnRigester.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL((int)Msg.SC_BUY_SHOP_ITEM_RESULT, OnSCBuyShopItemResult);
            MsgHandler.RegIL((int)Msg.SC_USER_SHOP_INFO, OnSCUserShopInfo);
            MsgHandler.RegIL((int)Msg.SC_USER_SHOP_DIAMOND_GIFTBAG_UPDATE, OnSCUserShopDiamondGiftbagUpdate);
            MsgHandler.RegIL((int)Msg.SC_BUY_DIAMOND_GIFTBAG, OnSCBuyDiamondGiftbag);
            //礼包
            MsgHandler.RegIL((int)Msg.SC_GIFT_INIT, OnSCGiftInit);
            MsgHandler.RegIL((int)Msg.SC_GIFT_UPDATE, OnSCGiftUpdate);
            MsgHandler.RegIL((int)Msg.SC_AVATAR_GIFT_UPDATE, OnSCAvatarGiftUpdate);
            MsgHandler.RegIL((int)Msg.SC_BUY_AVATAR_GIFT, OnSCBuyAvatarGift);
            //免费礼包
            MsgHandler.RegIL((int)Msg.SC_BUY_NO_RECHARGE_GIFT, OnSCBuyNoRechargeGift);
            // SC_ADD_NEW_GIFT is routed to OnSCGiftWillOpenInit, whose name does not follow the
            // message name, so trace this message by its enum value.
            MsgHandler.RegIL((int)Msg.SC_ADD_NEW_GIFT, OnSCGiftWillOpenInit);
            //新账号第一次充值礼包
            MsgHandler.RegIL((int)Msg.SC_FIRST_PAY_GIFT_UPDATE, OnSCFirstPayGiftUpdate);
            MsgHandler.RegIL((int)Msg.SC_DRAW_FIRST_PAY_GIFT, OnSCObtainFirstPayGift);
        }

        /// <summary>
        /// Mirrors Register pair for pair with the same method groups; an id left out here is never
        /// passed to UnRegIL.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)Msg.SC_BUY_SHOP_ITEM_RESULT, OnSCBuyShopItemResult);
            MsgHandler.UnRegIL((int)Msg.SC_USER_SHOP_INFO, OnSCUserShopInfo);
            MsgHandler.UnRegIL((int)Msg.SC_USER_SHOP_DIAMOND_GIFTBAG_UPDATE, OnSCUserShopDiamondGiftbagUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_BUY_DIAMOND_GIFTBAG, OnSCBuyDiamondGiftbag);
            MsgHandler.UnRegIL((int)Msg.SC_GIFT_INIT, OnSCGiftInit);
            MsgHandler.UnRegIL((int)Msg.SC_GIFT_UPDATE, OnSCGiftUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_AVATAR_GIFT_UPDATE, OnSCAvatarGiftUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_BUY_AVATAR_GIFT, OnSCBuyAvatarGift);
            MsgHandler.UnRegIL((int)Msg.SC_BUY_NO_RECHARGE_GIFT, OnSCBuyNoRechargeGift);
            MsgHandler.UnRegIL((int)Msg.SC_ADD_NEW_GIFT, OnSCGiftWillOpenInit);
            MsgHandler.UnRegIL((int)Msg.SC_FIRST_PAY_GIFT_UPDATE, OnSCFirstPayGiftUpdate);
            MsgHandler.UnRegIL((int)Msg.SC_DRAW_FIRST_PAY_GIFT, OnSCObtainFirstPayGift);
        }
        private void OnSCBuyShopItemResult(object obj) { }
        private void OnSCUserShopInfo(object obj) { }
        private void OnSCUserShopDiamondGiftbagUpdate(object obj) { }
        private void OnSCBuyDiamondGiftbag(object obj) { }
        private void OnSCGiftInit(object obj) { }
        private void OnSCGiftUpdate(object obj) { }
        private void OnSCAvatarGiftUpdate(object obj) { }
        private void OnSCBuyAvatarGift(object obj) { }
        private void OnSCBuyNoRechargeGift(object obj) { }
        private void OnSCGiftWillOpenInit(object obj) { }
        private void OnSCFirstPayGiftUpdate(object obj) { }
        private void OnSCObtainFirstPayGift(object obj) { }
    }
}
