// Stand-in for the main client's shop model; the hot assembly replaces its recharge and gift replies.
using wxb;

public partial class ShopModel : Singleton<ShopModel> {
    public void SCRechargeSuccessVipAndGift(msg.SCRechargeSuccessVipAndGift obj) {
        hotMgr.TryFix(typeof(ShopModel), nameof(SCRechargeSuccessVipAndGift), this, obj);
    }

    public void OnSCBuyNoRechargeGift(msg.SCBuyNoRechargeGift obj) {
        hotMgr.TryFix(typeof(ShopModel), nameof(OnSCBuyNoRechargeGift), this, obj);
    }
}
