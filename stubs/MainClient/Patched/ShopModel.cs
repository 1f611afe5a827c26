// Stand-in for the main client's shop model: the store items by sell sn; the hot assembly replaces
// its recharge and gift replies.
using System.Collections.Generic;
using wxb;

public partial class ShopModel : Singleton<ShopModel> {
    public Dictionary<int, ShopGemsItem> gemsItems = new Dictionary<int, ShopGemsItem>();

    public void SCRechargeSuccessVipAndGift(msg.SCRechargeSuccessVipAndGift obj) {
        hotMgr.TryFix(typeof(ShopModel), nameof(SCRechargeSuccessVipAndGift), this, obj);
    }

    public void OnSCBuyNoRechargeGift(msg.SCBuyNoRechargeGift obj) {
        hotMgr.TryFix(typeof(ShopModel), nameof(OnSCBuyNoRechargeGift), this, obj);
    }

    public ShopGemsItem GetShopGemsItem(int sn) {
        gemsItems.TryGetValue(sn, out var item);
        return item;
    }

    public void ShowNextGiftWindow() { }
}
