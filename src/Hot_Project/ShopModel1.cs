/*
 * Reacts to purchase results by looking up the shop item by product id and acting on its type.
 * Gift-like types report the payment to the SDK, record a special-sale event and open the reward
 * window with the message's drop info. VIP purchases only report and record. The custom gift type
 * builds its payment text from a fixed language key. Free gift claims follow the gift path with an
 * empty transaction id. An unknown product id or an unlisted type does nothing.
 */
using HotMsg;
using msg;
using DDropInfo = msg.DDropInfo;

namespace Hot_Project
{
    public class ShopModel1 : HotSingleton<ShopModel1>
    {

        public void SCRechargeSuccessVipAndGift(msg.SCRechargeSuccessVipAndGift successVipAndGift)
        {
            var productSn = successVipAndGift.productSn;
            var transId = successVipAndGift.transId;
            var dropInfo = successVipAndGift.dropInfo;

            // A null item means the product id is not in the shop table; the handler then does
            // nothing, not even the SDK report.
            var shopItem = ShopModel.Instance.GetShopGemsItem(productSn);
            if (shopItem != null)
            {

                //礼包商品
                if (shopItem.type == (int)global::ShopItemType.ShopGift ||
                    shopItem.type == (int)global::ShopItemType.DaysofSpecialSale ||
                    shopItem.type == (int) ShopItemType.Activity_BF_Sale ||
                    shopItem.type == (int)ShopItemType.FakeDaysofSpecialSale)
                {
                    // The payment text is the localized item name with coinNumber as its argument;
                    // the gift and VIP branches build it the same way.
                    string payExtra = LanguageManager.Instance.GetLanguageText(shopItem.name, shopItem.coinNumber);
                    LogUtil.LogInfo("sdk--------SCRechargeSuccess---payAmount---" + shopItem.showPrice);
                    // Forwards the message's transaction id along with the price and currency
                    // code; the last argument is passed empty.
                    SDKManager.Instance.SubmitData(SDKConstants.EVENT_PAY, shopItem.showPrice, shopItem.currenctCode, payExtra, transId, "");

                    DataCollectionManager.Instance.SpecialSellShowCollection(productSn, 0, 0, 0, 0, 1);

                    //特卖结构关闭
                    WindowManager.HideWindow(2501);

                    // Only this branch hides a window before showing the reward window; the custom
                    // gift branch shows the reward window without hiding anything.
                    WindowManager.ShowWindow(2105, new Window_ChapterBoxGetRewardScript.Param()
                    {
                        //通过其他途径获取的界面类型
                        FromType = FromType.FromType_Shop, DDropInfo = dropInfo
                    });
                }
                else if (shopItem.type == (int) global::ShopItemType.ShopVip)
                {
                    // 购买vip
                    DataCollectionManager.Instance.RechargeVipCollection(100001, productSn);
                    // VIP purchases report the payment but open no reward window here.
                    string payExtra = LanguageManager.Instance.GetLanguageText(shopItem.name, shopItem.coinNumber);
                    LogUtil.LogInfo("sdk--------SCRechargeSuccess---payAmount---" + shopItem.showPrice);
                    SDKManager.Instance.SubmitData(SDKConstants.EVENT_PAY, shopItem.showPrice, shopItem.currenctCode, payExtra, transId, "");
                }
                else if (shopItem.type == (int) global::ShopItemType.ShopGiftFB)
                {
                    //自定义礼包商品
                    string payExtra = LanguageManager.Instance.GetLanguageText("custom_gift_name");
                    SDKManager.Instance.SubmitData(SDKConstants.EVENT_PAY, shopItem.showPrice, shopItem.currenctCode, payExtra, transId, "");

                    DataCollectionManager.Instance.SpecialSellShowCollection(productSn, 0, 0, 0, 0, 1);

                    WindowManager.ShowWindow(2105, new Window_ChapterBoxGetRewardScript.Param()
                    {
                        //通过其他途径获取的界面类型
                        FromType = FromType.FromType_Shop, DDropInfo = dropInfo
                    });
                }

            }
        }

        //不花钱直接领取
        public void OnSCBuyNoRechargeGift(msg.SCBuyNoRechargeGift msg)
        {
            DDropInfo ddropInfo = msg.dropInfo;
            // A false result skips everything, so a failed claim produces no report and no window.
            if (msg.result)
            {
                ShopGemsItem shopItem = ShopModel.Instance.GetShopGemsItem(msg.sn);

                if (shopItem != null)
                {
                    //礼包商品
                    if (shopItem.type == (int)ShopItemType.ShopGift ||
                        shopItem.type == (int)ShopItemType.DaysofSpecialSale || 
                        shopItem.type == (int)ShopItemType.Activity_BF_Sale || 
                        shopItem.type == (int)ShopItemType.FakeDaysofSpecialSale)
                    {
                        string payExtra = LanguageManager.Instance.GetLanguageText(shopItem.name, shopItem.coinNumber);
                        LogUtil.LogInfo("sdk--------SCBuyNoRechargeSuccess---payAmount---" + shopItem.showPrice);
                        // A free claim has no store payment, so the transaction id argument is
                        // empty.
                        SDKManager.Instance.SubmitData(SDKConstants.EVENT_PAY, shopItem.showPrice, shopItem.currenctCode, payExtra, "",
                            "");

                        DataCollectionManager.Instance.SpecialSellShowCollection(msg.sn, 0, 0, 0, 0, 1);

                        WindowManager.ShowWindow(2105, new Window_ChapterBoxGetRewardScript.Param()
                        {
                            //通过其他途径获取的界面类型
                            FromType = FromType.FromType_Shop, DDropInfo = ddropInfo
                        });
                    }
                }
            }
        }
    }
}
