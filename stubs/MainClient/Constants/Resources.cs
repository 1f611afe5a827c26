// Stand-in for the main client's item, resource and reward type enums; members as the code names them.

// Bonus kinds as the award cells read them: 1 a currency (its ids are ResourceType), 2 an item, 3
// a hero, 4 a troop, 5 a head, 6 an artifact. material is a ConfItem type and BalanceToken a token
// id.
public enum ItemType
{
    ItemType_CURRENCY = 1,
    ItemTypeMaterial = 2,
    ItemTypeHero = 3,
    ItemTypeSoldier = 4,
    ItemTypeAvatar = 5,
    ItemTypeArtifact = 6,
    BalanceToken = 7,
    material = 8,
}

// Item sns: 4010 the alliance GVE energy item, 4011 the infinite tower energy item.
public enum ItemId
{
    ACTIONPOINT = 4010,
    InfiniteEnergy = 4011,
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

public enum EnumItem
{
    PLAYEREXP = 1,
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

public enum RewardType
{
    Resource = 5,
    GUILD_WARRIORS_CONTRIBUTION_TYPE = 6,
}
