// Stand-in for the main client's GM command kinds (CSGmCmd.operateType); members as the code names them.

// CSGmCmd.operateType kinds sent in the editor.
public static partial class GMOperateType
{
    public const int ADD_PLAYER_RECHARGE_ORDER = 1;
    public const int ActionType_GMBUY = 2;
    public const int BUY_DEBUG = 3;
    public const int GMTypeBuySellGift = 4;
    public const int GMWEB_BUY_SHOP_ITME = 5;
    public const int GM_GIFT_BUY = 6;
    public const int GM_OP_TYPE_LINEPAY = 7;
    public const int GmCmdOpt_Other = 8;
    public const int OperateType_Discount = 9;
    public const int Recharge = 10;
    public const int SGM_SHOP_REFRESH = 11;
    public const int addOneRechargeProduct = 12;
    public const int tHoneyExchange = 13;
}
