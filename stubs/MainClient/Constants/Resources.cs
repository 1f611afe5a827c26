// Stand-in for the main client's item, resource and reward type enums; members as the code names them.

public enum ItemType
{
    BalanceToken = 1,
    Exp = 2,
    Item = 3,
    ItemTypeArtifact = 4,
    ItemTypeAvatar = 5,
    ItemTypeHero = 6,
    ItemTypeMaterial = 7,
    ItemTypeSoldier = 8,
    ItemType_CURRENCY = 9,
    material = 10,
}

public enum SummonResultType
{
    Artifact = 1,
    Hero = 2,
    Troop = 3,
}

public enum EnumAwardType
{
    ITEM_BONUS_TYPE_CURRENCE = 1,
    ITEM_BONUS_TYPE_ITEM = 2,
}

public enum EnumAwardCurrencyType
{
    ITEM_BONUS_CURRENCE_CASH = 1,
    ITEM_BONUS_CURRENCE_FARM = 2,
    ITEM_BONUS_CURRENCE_FOOD = 3,
    ITEM_BONUS_CURRENCE_IRON = 4,
}

public enum AccountType
{
    RES_EXP = 1,
    RES_FARMER = 2,
    RES_FOOD = 3,
    RES_GEM = 4,
    RES_IRON = 5,
}

public enum ItemId
{
    ACTIONPOINT = 1,
    DIAMOND = 2,
    FOOD = 3,
    Farmer = 4,
    IRON = 5,
    InfiniteEnergy = 6,
    MINE = 7,
    PLAYEREXP = 8,
}

public enum BonusType
{
    Diamond = 1,
    Exp = 2,
    Farmer = 3,
    Food = 4,
    HERO = 5,
    ITEM = 6,
    Iron = 7,
}

public enum ConstantTokenType
{
    ConstantTokenBread = 1,
    ConstantTokenDiamond = 2,
    ConstantTokenPPanauFruit = 3,
    ConstantTokenPlayerExp = 4,
    ConstantTokenPopulation = 5,
    ConstantTokenSteel = 6,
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

public enum eResourcceType
{
    RES_TYPE_COIN = 1,
    RES_TYPE_DIAMOND = 2,
    RES_TYPE_EXP = 3,
    RES_TYPE_FOOD = 4,
    RES_TYPE_STONE = 5,
}

public enum ItemStarType
{
    StarType_3 = 3,
    StarType_4 = 4,
    StarType_5 = 5,
}

public enum ItemIdDefine
{
    iExp = 1,
    iFarmer = 2,
    iFood = 3,
    iGem = 4,
    iIron = 5,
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

public enum ExchangeType
{
    Diamond = 1,
    FarmerOrEnergy = 2,
    Grain = 3,
    HeroOrPlayerExp = 4,
    Iron = 5,
}

public enum CurrencyType
{
    CurrencyType_EXP = 1,
    CurrencyType_FARMER = 2,
    CurrencyType_FOOD = 3,
    CurrencyType_GEM = 4,
    CurrencyType_WOOD = 5,
}

public enum AwardItemType
{
    Diamond = 1,
    Exp = 2,
    Farmer = 3,
    Food = 4,
    Steel = 5,
}

public enum MaterielType
{
    DIAMOND = 1,
    FARMER = 2,
    FOOD = 3,
    IRON = 4,
}

public enum InternalVirtualType
{
    Exp = 1,
    Farmer = 2,
    Food = 3,
    Iron = 4,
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

public enum ResourceTypeEnum
{
    Artifact = 1,
    Troop = 2,
}

public enum RESTYPE
{
    RES_FOOD = 1,
    RES_IRON = 2,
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

public enum ItemDefine
{
    ItemType_Hero = 1,
}

public enum ExchangeFuncType
{
    BARRACKS_HERO_BREAK = 1,
}

public enum EItemType
{
    TowerSweep = 1,
}
