// Stand-in for the main client's shop, gift and payment type constants; members as the code names them.

// Sell types (ConfSell.type) of the main screen's gift buttons: each key is the GiftType whose
// window its button's tap opens; a key no tap names has a type of its own, past GiftType's. The first
// pay key is also the side of the right-hand buttons (2), as the caller hands it.
public static partial class FunctionConst
{
    public const int GIFT_ARTIFACT = 168;
    public const int GIFT_ASCENSION = (int)GiftType.OldForNewGift;
    public const int GIFT_BABYLON_TOWER = 169;
    public const int GIFT_CHALLENGE = 170;
    public const int GIFT_DIAMOND_1 = (int)GiftType.DiamondFirst;
    public const int GIFT_DIAMOND_2 = (int)GiftType.DiamondSecond;
    public const int GIFT_DIAMOND_3 = (int)GiftType.DiamondThird;
    public const int GIFT_DIAMOND_4 = (int)GiftType.DiamondFourth;
    public const int GIFT_DUPLEX = 171;
    public const int GIFT_EXCHANGE_ARTIFACT = 172;
    public const int GIFT_FIRST_PAY = (int)GiftType.ThreeSilkBag;
    public const int GIFT_FORCE_CARD_EXP = (int)GiftType.TouchGift;
    public const int GIFT_GEM = 173;
    public const int GIFT_MILITARY_PRECEPTS = (int)GiftType.MilitaryExp;
    public const int GIFT_MONTHLY_RACE = 174;
    public const int GIFT_MONTH_CARD = (int)GiftType.Month;
    public const int GIFT_MYSTERIOUS = 175;
    public const int GIFT_NEW_BABYLON_TOWER = 176;
    public const int GIFT_ORACLE = (int)GiftType.MythologyGift;
    public const int GIFT_POWER_PACK = 177;
    public const int GIFT_PUB_CARD_POINT = 178;
    public const int GIFT_RESOURCE = 179;
    public const int GIFT_RESOURCE_FOOD = 180;
    public const int GIFT_RESOURCE_IRON = 181;
    public const int GIFT_RESOURCE_ORE = 182;
    public const int GIFT_S2_CHALLENGE = 183;
    public const int GIFT_S3_CHALLENGE = 184;
    public const int GIFT_SALE_RANDOM_CARD = 185;
    public const int GIFT_TALENT = (int)GiftType.TalentGift;
    public const int GIFT_TAVERN_CHALLENGE = 186;
    public const int GIFT_TRAIN_EQUIP = (int)GiftType.NewGift;
    public const int GIFT_TRAIN_EXP = (int)GiftType.HeroTechup;
    public const int GIFT_TRANS_CULTIVATION_4 = (int)GiftType.HeroUltimateTrain;
    public const int GIFT_VALHALL_1 = 187;
    public const int GIFT_VALHALL_2 = 188;
    public const int GIFT_VIP = (int)GiftType.VipGift;
    public const int GIFT_WEEK_PACK = (int)GiftType.FantasticOpening;
    public const int GiftBlackFriday = 189;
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
