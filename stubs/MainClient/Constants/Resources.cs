// Stand-in for the main client's item, resource and reward type enums; members as the code names them.

// Bonus kinds; 1 is a currency, whose ids are ResourceType.
public enum ItemType
{
    ItemType_CURRENCY = 1,
    BalanceToken = 2,
    Item = 3,
    ItemTypeArtifact = 4,
    ItemTypeAvatar = 5,
    ItemTypeHero = 6,
    ItemTypeMaterial = 7,
    ItemTypeSoldier = 8,
    material = 9,
}

public enum EnumAwardType
{
    ITEM_BONUS_TYPE_CURRENCE = 1,
    ITEM_BONUS_TYPE_ITEM = 2,
}

// Item sns: 4010 the alliance GVE energy item, 4011 the infinite tower energy item.
public enum ItemId
{
    ACTIONPOINT = 4010,
    InfiniteEnergy = 4011,
}

public enum FakeAwardItemType
{
    DIAMOND = 1,
}

public enum eHarvestType
{
    FOOD = 1,
    GEM = 2,
    HARVEST_TYPE_TOKEN_MINE = 3,
    LABOUR = 4,
    MINERAL = 5,
}

public enum ItemStarType
{
    StarType_3 = 3,
    StarType_4 = 4,
    StarType_5 = 5,
}

public enum HotBattlepassRewardTypeEnum
{
    GameResource = 1,
    Head = 2,
    Hero = 3,
    Item = 4,
    Troop = 5,
}

public enum GiftVirtualType
{
    Gold = 1,
}

public enum EnumItem
{
    PLAYEREXP = 1,
}

public enum CommonRewardType
{
    COMMON_REWARD_HEAD_FRAME = 1,
    COMMON_REWARD_HERO = 2,
    COMMON_REWARD_ITEM = 3,
    COMMON_REWARD_TROOP = 4,
}

public enum ItemFromWhereType
{
    Other = 1,
}

public enum UseExchangeItemType
{
    RaidReflashToken = 1,
}

public enum ItemEffectStyleEnum
{
    Light = 1,
}

public enum ExchangeFuncType
{
    BARRACKS_HERO_BREAK = 1,
}

public enum EItemType
{
    TowerSweep = 1,
}
