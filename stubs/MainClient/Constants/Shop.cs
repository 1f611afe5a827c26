// Stand-in for the main client's shop, gift and payment type constants; members as the code names them.

// Sell types (ConfSell.type) of the main screen's gift buttons.
public static partial class FunctionConst
{
    public const int GIFT_ARTIFACT = 1;
    public const int GIFT_ASCENSION = 2;
    public const int GIFT_BABYLON_TOWER = 3;
    public const int GIFT_CHALLENGE = 4;
    public const int GIFT_DIAMOND_1 = 5;
    public const int GIFT_DIAMOND_2 = 6;
    public const int GIFT_DIAMOND_3 = 7;
    public const int GIFT_DIAMOND_4 = 8;
    public const int GIFT_DUPLEX = 9;
    public const int GIFT_EXCHANGE_ARTIFACT = 10;
    public const int GIFT_FIRST_PAY = 11;
    public const int GIFT_FORCE_CARD_EXP = 12;
    public const int GIFT_GEM = 13;
    public const int GIFT_MILITARY_PRECEPTS = 14;
    public const int GIFT_MONTHLY_RACE = 15;
    public const int GIFT_MONTH_CARD = 16;
    public const int GIFT_MYSTERIOUS = 17;
    public const int GIFT_NEW_BABYLON_TOWER = 18;
    public const int GIFT_ORACLE = 19;
    public const int GIFT_POWER_PACK = 20;
    public const int GIFT_PUB_CARD_POINT = 21;
    public const int GIFT_RESOURCE = 22;
    public const int GIFT_RESOURCE_FOOD = 23;
    public const int GIFT_RESOURCE_IRON = 24;
    public const int GIFT_RESOURCE_ORE = 25;
    public const int GIFT_S2_CHALLENGE = 26;
    public const int GIFT_S3_CHALLENGE = 27;
    public const int GIFT_SALE_RANDOM_CARD = 28;
    public const int GIFT_TALENT = 29;
    public const int GIFT_TAVERN_CHALLENGE = 30;
    public const int GIFT_TRAIN_EQUIP = 31;
    public const int GIFT_TRAIN_EXP = 32;
    public const int GIFT_TRANS_CULTIVATION_4 = 33;
    public const int GIFT_VALHALL_1 = 34;
    public const int GIFT_VALHALL_2 = 35;
    public const int GIFT_VIP = 36;
    public const int GIFT_WEEK_PACK = 37;
    public const int GiftBlackFriday = 38;
}

// Shop item sell types, as the rolling gift rows read them: 1 paid (a voucher may pay), 2 priced
// in gems, 3 free.
public static partial class SellType
{
    public const int Normal = 1;
    public const int Gems = 2;
    public const int ClaimFreeGift = 3;
    public const int SELL_TYPE_ROLLED = 4;
}

public static partial class MessageSubType
{
    public const int MESSAGE_SHOW_1201 = 1201;
    public const int MESSAGE_10100 = 10100;
    public const int MESSAGE_10200 = 10200;
    public const int MESSAGE_10300 = 10300;
    public const int MESSAGE_10400 = 10400;
    public const int MESSAGE_10600 = 10600;
    public const int MESSAGE_10700 = 10700;
    public const int MESSAGE_10800 = 10800;
    public const int MESSAGE_10900 = 10900;
}

public static partial class ActivityType
{
    public const int AllianceCalendarGift = 1;
    public const int CalendarGift = 2;
    public const int CalendarGiftAnniversary = 3;
    public const int TYPE_WEEKLY_GIFT = 4;
    public const int XMASGIFT = 5;
}

public static partial class ShopItemType
{
    public const int Activity_BF_Sale = 1;
    public const int DaysofSpecialSale = 2;
    public const int FakeDaysofSpecialSale = 3;
    public const int ShopGift = 4;
    public const int ShopGiftFB = 5;
    public const int ShopVip = 6;
}

// Weights of a packed message type: type = main type x 100 + (config id x 100 + subtype). The main
// type is a multiple of 100, so the bracket is the remainder modulo OneTimeGiftSnWeight; types up
// to OneMesaageTypeWeigth are plain.
public static partial class MessageTypeConst
{
    public const int OneGiftConfigIdWeight = 100;
    public const int OneTimeGiftSnWeight = 10000;
    public const int OneMesaageTypeWeigth = 100000;
}

// ConfSell.limitType: 1 a common limit, 12 a pack chained to the one its value3 names.
public enum LimitTypeEnum
{
    LTCommonLimit = 1,
    LTBindId = 12,
}

public enum SpecialSellShowType
{
    Refresh = 1,
}

public enum SellNewType
{
    dailySignFreeGiftButton = 1,
}

public enum RechargeGiftType
{
    GemPackage = 1,
}

public enum PaymentType
{
    Paypal = 1,
}

public enum PayUserType
{
    PayUserHome_Special_Sell = 1,
}

public enum PayDataBuryingType
{
    Shop = 1,
}
