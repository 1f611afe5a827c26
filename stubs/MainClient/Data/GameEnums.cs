// Stand-in for the main client's game data enums, with the members the code names.

public enum OpenHeroInfoType
{
    ActiveTourneyRaids = 0, AllianceRaids = 1, ArmonPut = 2, AssistList = OpenAssistChange, BabylonTowerPut = 4,
    Balance = 5, BalanceReward = 6, BalanceTeam = 7, Battle = 8, BreakUpHero = HeroInfosTotalAffinity,
    ChoiceSummon6HeroInfo = 10, EncounterBoss = 11, EquipmentInfo = 12, FROM_BARRACKS_LEVEL_UP = HeroInfosInfoType,
    FamilyMain = 14, FetterInfo = 15, FetterPreview = 16, FriendHelpTeam = 17, FromAngelPk = 18,
    FromItemRewardPreview = 19, FromPreview = 20, FromView = 21, FromeBalance = 22, FromeTeam = 23,
    FromeTournament = 24, FromeTournamentFight = 25, HERO_DETAIL = 26, HERO_EVOLUTION_PUSH = 27,
    HERO_EVOLUTION_UNUSE = HeroLevelUpInfoType, HeroBreakInfoType = 29, HeroDepot = 30, HeroDepotLvUp = 31,
    HeroDepotPresent = 32, HeroExchangeReward = 33, HeroInfosInfoType = 34,
    HeroInfosTotalAffinity = 35, HeroLevelUpInfoType = 36, HeroList = OpenHeroInfoType, HeroPreview = 38,
    Hero_Dismantle = HeroBreakInfoType, IdleView = 40, InfiniteTowerRank = 41, InfiniteTowerTeam = 42,
    MedalSelfOppenent = 43, NewRaidEditTeam = 44, NewTournamentBeforeReadyToBattle = 45,
    OHIT_Appoint = OpenHeroInfoType, OPENTYPE_SHOW_ALL = 47, OpenAssistChange = 48, OpenHeroEvolution = 49,
    OpenHeroInfoType = 50, OpenHeroInheritance = 51, OpenHeroStarInfoType = 52,
    OpenHeroUpInfoType = 53, OpenType_Summon = 54, OpenType_Summon600 = 55,
    Open_HEROINFO_TYPE_NORMAL = 56, OtherPlayerHeroInfo = 57, Preview = 58,
    PreviewTournamentReport = 59, PvpEnemyHeroInfo = 60, QuestHeroList = 61, ROLESTORE = 62,
    RaidChallengePut = 63, RaidGodPut = 64, RankInfo = 65, ResurgenceBalance = 66,
    RewardActivity = 67, SelfBalanceLoadTeam = 68, SkyLaddderBattleReport = 69,
    SkyLaddderModifierInfo = 70, SkyLaddderPlayerTeam = 71, SummonAnniversary = 72,
    SummonAnniversaryNoSuperChance = 73, SummonFeature500View = 74, SummonFeature600View = 75,
    SummonGemVeinHeroInfo = 76, SummonGems = 77, SummonHeroInfo = 78, SummonHeroList = 79,
    SummonInfoHeroList = 80, SummonResultLemuria = 81, SummonResultSwirl = 82,
    SummonerWarInfoList = 83, SummonerWarPut = 84, SummonerWarYearInfoList = 85, TeamSelect = 86,
    TemporaryHeroType = 87, TowerFloorEnemy = 88, TowerMapInfoList = 89, TowerWin = 90,
    TroopInfo = 91, UnionMatchPut = 92, battle = 93, changeTeamHeroListInfo = OpenHeroInfoType,
}

public enum OpenHeroInfoFrom
{
    None = 0, BalanceReadyToBattle = 1, FromNone = 2, FromPlayerTeam = 3, FromPvpTeamInfo = 4,
    FromSpecialTower = 5, NONE = 6, NewTournamentBeforeReadyToBattle = 7, OtherPlayer = 8,
    OwnPlayer = 9, Tavern = 10, UI_Hot_Hero_Evolution = 11, Undefined = 12,
    hero_edit_team_view = 13,
}

/// <summary>Sell types (ConfSell.type) of the gifts. Where the code names a type's number (a window's
/// list, a queued gift's message, a button's key) the member has it; a window that a MessageTip case
/// opens reads its gift by the case's type, so the two members are one, and so is a main screen
/// button's tap type with the type its window reads its gift by (talent, hero ultimate training).
/// The first pay gift is 2, its button's key, which the caller also hands as the right side.</summary>
public enum GiftType
{
    ACCESSORY_GIFT = 1, ALLIANCE_CALENDAR_GIFT = 1903, ALLIANCE_GIFT = 3, AUGMENT_HERO_GIFT = 2201,
    ActivityGiftPack1 = 5, AllianceBannerGift = 6, AllianceCalendarGift = 1903, ArmorGift = 8,
    ArmorMazeGift = 9, BASE_SHOW_GIFT = 1209, BATTLE_PASS_GIFT = 11, BATTLE_PASS_GIFT_1207 = 1207,
    BATTLE_PASS_TWO_GIFT = 1503, BIRTHDAY_GIFT = 14, BIRTHDAY_NEW_VERSION = 4501, BossAscendGift = 16,
    BossEvoqueGift = 17, BpHelp = 1501, BpLite = 19, BpTwo = 1503, BpTwoExpGift = 1504,
    CALENDAR_GIFT = 22, CARNIVAL_GIFT = 23, CHRISTMAS_GIFT = 24, CITY_ADVANCE_GIFT = 25,
    CLIMB_GIFT = 2201, CUSTOM_ACTIVITY_1 = 27, CaravanGift = 2601, CardAscendGift = 29, CardEvoque = 30,
    CardEvoqueGift = 31, CardSSRUpGiftBag = 32, CardUpGiftBag = 33, CardUpGradeGift = 34,
    Card_DJ = 35, Card_HMD = 36, Card_NewPiggyBank = 37, CarnivalGiftBoxType = TIME_LIMIT_THREE_GIFT,
    Certain_Hero_growth_pack = 39, ConstellationAstral = 40, ConstellationGift = 41,
    ConstellationGiftS = 42, ConstellationResonance = 43, Cyl10UpGift = 44, DIAMOND_1_GIFT = 45,
    DIAMOND_2_GIFT = 46, DIAMOND_3_GIFT = 47, DIAMOND_4_GIFT = 48, DIAMOND_5_GIFT = 49,
    DiamondFirst = 50, DiamondFourth = 51, DiamondSecond = 52, DiamondThird = 53, DoubleSeal = SOULSTONE_GIFT,
    ENERGY_GIFT = 55, EQUIP_UPGRADE_GIFT = 56, Elemental = TIME_LIMIT_ONE_GIFT, FANTASTIC_LEVEL_GIFT = 58,
    FIRST_PAY_GIFT = 59, FantasticOpening = 60, FundGift = 61, GIFTTYPE_BATTLEPASS_TWO = 1504,
    GIFT_1204 = 1204, GIFT_1206 = 1206,
    GIFT_TYPE_CHALLENGE = 1203, GIFT_TYPE_SPECIAL_BALANCE_1 = 1208,
    GROWTH_GIFT_1 = 70, GROWTH_GIFT_2 = 71, GROWTH_GIFT_3 = 72, GROWTH_GIFT_4 = 73,
    GiftTypeResFoodMax = GROWTH_GIFT_2, GiftTypeResource = 75, Gift_1209 = 1209, GrowthFund = 77,
    GrowthPage = 78, HERO_ASCEND_GIFT = 79, HERO_COPY_TIPS = 1202, HERO_GIFT_1 = 81,
    HERO_TRAIN_GIFT = 82, HERO_ULTIMATE_TRAIN_GIFT = 83, HeroCatchup = 84, HeroChangeGiftBag = 85,
    HeroTechup = 86, HeroUltimateTrain = HERO_ULTIMATE_TRAIN_GIFT, HeroUltimateTrainBag = HERO_ULTIMATE_TRAIN_GIFT, HeroUpGiftBag = 89,
    InviteNewFriendGift = 90, LEVELUP_GIFT_1 = 91, LEVELUP_GIFT_2 = 92, LEVELUP_GIFT_3 = 93,
    LEVELUP_GIFT_4 = 94, LEVEL_GIFT_1 = 95, LEVEL_GIFT_2 = 1902, LevelGift = 97, MAGIC_BOOK_GIFT = 1205,
    MILITARY_RANK_GIFT = 99, MONTH_DIAMOND_GIFT = 100, MOP_1_YUAN_GIFT = 1208, MOP_ITEM_GIFT = ACCESSORY_GIFT,
    MYTH_BIG = 103, MYTH_SMALL = 104, MilitaryExp = 105, Month = 106, MythologyGift = 107,
    NEWMONTHLYRACEGIFT = 1210, NEWYEAR_GIFT = 109, NEW_ALLIANCE_GIFT = 1902,
    NEW_CUSTOM_ACTIVITY = 111, NewComerProduct = 112, NewDrawCardExtraGift = 113,
    NewDrawCardGift = 114, NewGift = 115, NewMembershipSystem = 116, NewPageSignGift = 4601,
    NewTrainGift = 117, OldForNewGift = 118, OneStepNewGift = 2401, OneYearGift = LEVELUP_GIFT_3,
    PageSignGift = 2501, PatchGift = 120, ProGiftBag = 121, REGRESSION = 5001, RESOURCESIRON = GROWTH_GIFT_3,
    RESOURCESORE = GROWTH_GIFT_4, RecruitGift = 125, RegressionGift = 5001, RollingGift = 3001,
    RollingTileGift = 3501, S2ChallengeGift = 1205, SELECT_GIFT = 127, SOULSTONE_GIFT = 128,
    SPECIAL_COLLECTION_1 = LEVELUP_GIFT_1, SPRING_FESTIVAL_GIFT = 130, SUMMER_LEVEL_GIFT_1 = 1201,
    SUMMER_LEVEL_GIFT_10 = 1210, SUMMER_LEVEL_GIFT_11 = 1211, SUMMER_LEVEL_GIFT_2 = 1202,
    SUMMER_LEVEL_GIFT_3 = 1203, SUMMER_LEVEL_GIFT_4 = 1204, SUMMER_LEVEL_GIFT_7 = 1207,
    SUMMER_LEVEL_GIFT_8 = 1208, SUMMON5_CHALLENGE = 1211, SUMMON_GIFT_TEN = 140,
    SUMMON_GIFT_WEAPON = 141, SUMMON_RANDOM_GIFT = 142, SevenGearDownGift = 2301,
    SmallGiftMonth = 144, SpWarBpGift = 145, SpecialDaily2 = 1902, SpecialMonth = 147, TAROT = 148,
    TIME_LIMIT_2022yx_1 = 149, TIME_LIMIT_2022yx_2 = 150, TIME_LIMIT_2022yx_3 = 151,
    TIME_LIMIT_2022yx_4 = 152, TIME_LIMIT_FOUR_GIFT = 153, TIME_LIMIT_ONE_GIFT = 154,
    TIME_LIMIT_THREE_GIFT = 155, TIME_LIMIT_TWO_GIFT = 156, TalentGift = MONTH_DIAMOND_GIFT, TarotRecruit = 158,
    ThreeSilkBag = 2, TouchGift = 160, UnlockMonopolyMapGift = 161, UpPageGift = 162,
    VIP_GIFT = 163, VIRPLODE_NEWBIE_Day3 = 164, VipGift = 165, WarPassRollGift = 5501,
    YEAR_FESTIVAL_GIFT = 167, kAllianceBirthday = LEVEL_GIFT_1,
}

public enum TroopListSortType
{
    Element = 0, Rarity = 1,
}

public enum ArtifactSortType
{
    Element = 0, Name = 1, Power = 2,
}

public enum FromType
{
    FamilyQuest = 0, FromArenaPersonalReward = 1, FromNewBattlepass = 2, FromNewBattlepassEnd = 3,
    FromQuestTierReward = 4, FromType_Shop = 5, InfiniteTowerRewards = 6, NEW_BATTLEPASS = 7,
    NEW_BATTLEPASS_CLOSE = 8, PUZZLE_BACK = 9, PvpBox = 10, RogueActiveLevel = 11,
    SystemGetType = 12,
}

public enum OpenTroopItemType
{
    FromShow = 0, OTIT_Artifact = 1, OTIT_Data = 2, OpenTeamTroop = 3, OpenType_Info = 4,
    OpenType_None = 5, OpenType_Point = 6,
}

public enum AllianceType
{
    Both = 0, InviteOnly = 1, Open = 2,
}

public enum AllianceError
{
    BossCondNotMatch = 0, BossNotFind = 1, BossNotOpen = 2, BossTimeOut = 3, String_ID_20 = 4,
    String_ID_21 = 5, String_ID_24 = 6, String_ID_25 = 7,
}

public enum AllianceWarStage
{
    WarStageFight = 0, WarStageFinish = 1, WarStageNone = 2, WarStagePrepare = 3,
}

public enum TeamType
{
    AllianceWarAtkTeam = 0, AllianceWarBattleStart = 1, AllianceWarOffense = 2,
    AttackTeamWarFence = 3, BalanceAtkTeam = 4, BalanceDefTeam = 5, Battle_Normal1 = 6,
    Battle_Normal4 = 7, Battle_Normal_MAX = 8, Battle_Relation1 = 9, Battle_Relation_MAX = 10,
    Battle_Story1 = 11, DefenceTeamWarFence = 12, DragonForce = 13, InfiniteTowerBattleTeamS1 = 14,
    MineEventTeamEnd = 15, MineEventTeamStart = 16, MythicTitanTeam = 17,
    PVE_SPACE_TIME_RIFT_ATTACH = 18, QuestChampionAtkTeam = 19, QuestSignalBoundPVPFirst = 20,
    RaidsBalanceTeamAtk = 21, RaidsBalanceTeamDef = 22, SuperElement_Battle = 23,
    TournamentAtk2Team = 24, TournamentAtk3Team = 25, TournamentAtkTeam = 26,
    TournamentDef2Team = 27, TournamentDef3Team = 28, TournamnetDefTeam = 29, TournamnetTeam = 30,
    TournamnetTeam_2 = 31, WarCraftTeam = 32, WorldBossTeam = 33, World_Boss_Hero = 34,
}

public enum GeneralType
{
    Emblems = 0, NONE = 1, Utility = 2,
}

public enum ConsumeType
{
    produce = 0, research = 1,
}

public enum MaterialsType
{
    Ascension = 0, Crafting = 1,
}

public enum AdvanceType
{
    Artifact = 0, Troop = 1,
}

public enum ArtifactInfoType
{
    None = 0, AIT_EditTeam = 1, ArtifactInfo = 2, ArtifactMax = 3, ArtifactPreview = 4, Bag = 5,
    BuildList = 6, IN_ArtifactReward = 7, MERGE = 8, Normal = 9, Star = 10, Team = 11,
}

public enum MineBattleType
{
    attackQuest = 0, finder = 1,
}

/// <summary>Ids of queued messages. A member that the hot MessageTip handles has the value of the case
/// that handles what is queued (the model it reads, the window it opens), and a member that a gift
/// window removes as it closes the value of the case that opens that window; the others, which the
/// main client shows, are numbered from 2001, where no case is.</summary>
public enum MessageQueueType
{
    None = 0, ActivityEntry = 2001, ActivityPetPigMonkeyPack = 1020, Alliance = 2003,
    AllianceTape = 2004, AncientMoreCardPack = 2005, AnniversaryGift = 30, ArenaShow = 2007,
    AskTalentInfo = 2008, BabylonTowerOpen = 790, BatMasterGiftPop = 2010, BattleLevelPass = 2011,
    BattlePassPopup = 210, BattlePassTwoPopup = 222, CHAMPION_DAY_REWARD = 1090,
    CHAMPION_NEW_ACT = 1091, CHAMPION_SLIDER_ADD_SCORE = 1092, Christmas = 1040, GIFT_1204 = 58,
    GIFT_1206 = 2019, GrowthFundPack = 2020, HeroSkinGiftPack = 2021, HeroTowerReadyPack = 1021,
    HerosSelShowFoePopUp = 2023, HotBraveFoot = 2024, HotClimbTowerCombatGiftPack = 2025,
    HotClimbTowerInfiniteEnergyGiftPack = 2026, HotClimbTowerRebateGiftPack = 2027,
    HotClimbTowerStepFragmentGiftPack = 2028, HotCrystalGift = 2029, HotEquipDrawCoupon = 2030,
    HotGiftPop = 2031, HotHeroBreakoutContract = 2032, HotHeroCriticalContract = 2033,
    HotHeroGrowthContract = 2034, HotHeroMarry = 2035, HotHeroSkillContract = 2036,
    HotHeroStrengthContract = 2037, HotHeroUpdateContract = 2038, HotItemGift = 2039,
    HotLogin = 2040, HotLoveLetter = 2041, HotMoneyGift = 2042, HotPetAdmission = 2043,
    HotPetSkeletonChestMadness = 58, HotPetSkeletonHoldHimback = 55, HotPetSkeletonMonkeyKing = 56,
    HotPromoteEquipItemGift = 2047, HotPromoteItemGift = 2048, HotPromoteRuneItemGift = 2049,
    HotPromoteSkillGift = 2050, HotRegularMonthVipMonth = 2051, HotRegularMonthVipSemiAnnual = 2052,
    HotUpdateNotifyWindow_MysteriousGift = 1082, INVITEATION_NEWFRIENDUI = 3,
    InvadeShowPackage = 215, Invite = 3, LimitSkinGiftPop = 2057, MESSAGEQUEUE_NEW_2022_GIFT = 1084,
    MainMessageWorldBossReward = 1071, MergeBuild = 2060, MonthQuestRacePass = 2061,
    MonthQuestRaceStartPlot = 2062, MonthRaceOpen = 800, MonthRaceRank = 2064,
    MonthRaceReward = 2065, MysteryBookTypeChestAward = 2066, MysteryBookTypeGift = 2067,
    MysteryBookTypeMusic = 2068, MysteryBookTypePiggyBank = 2069, NEW_BATTLE_PASS = 1104,
    NEW_BATTLE_PASS_CLOSE = 1105, NEW_BATTLE_PASS_SYSTEM_NOTIFY = 1106, NEW_SHOW_SPECIAL_GIFT = 55,
    NewHeroGiftPack = 2074, NewPetSkillGiftPack = 2075, NewPromoteGiftPack = 2076,
    OfferRewardPopUp = 2077, POP_MAIL_OPENED = 10, PetSkinGiftPack = 2079, Puzzle_GIft = 2080,
    S2ChallengeGift = 1020, SCSendSettlementUI_BT = 795, SCSendSettlementUI_NEW_BT = 799,
    SHOW_CHAMPION_TIP_WINDOW = 1093, SPECIAL_SELL = 1081, Sell_Gift_Window = 822,
    TipOpenEntry = 2087, Train_Reward = 1082, UltimateHeroBreakPopup = 1202,
    UnlockSwordDemandPopUp = 822, VersionTips_ONE_SAY = 2091, WEEK_CARD_BOX_TIP = 57,
    WindowGiftBegin = 2093, WndGift1202 = 56, kAllPassCoustomReward = 820, kJourneyResult = 810,
    kSpecialPassCoustomReward = 821, AllianceGveNoticeMainWindow = 2,
    AllianceGveNoticeWindow = 1103, MSG_CLIENT_BALANCE_REWARD = 1101,
    RaidsTournamentGetReward = 1060,
}

public enum HeroListSortType
{
    Name, Element, Power, Class, AssistSort, nameDown, elementDown, powerDown, classDown,
}
/// <summary>The page the shop window opens on.</summary>
public enum OpenShopType
{
    Normal = 0, Gem = 1, Token = 2, BattleItems = 3,
}
/// <summary>ConfMonster.boss values.</summary>
public enum ConfBoss
{
    None = 0, BigBoss = 1, WorldBoss = 2,
}

/// <summary>ConfItem.type values.</summary>
public enum ConfItemType
{
    DIAMOND = 1,
}

/// <summary>Kinds of the diamond item type.</summary>
public enum ConfDiamondType
{
    DIAMOND_BOUND = 1, FOOD = 2, IRON = 3, EXP = 4, COUNTRYSIDER = 5,
}

/// <summary>Result codes the server puts in a message's errorCode.</summary>
public enum ErrorCode
{
    OK = 0, ERR_UNKNOW = 1, ERR_NO_FOOD = 2, ERR_BATTLE_FAILED = 3,
}

/// <summary>Where JumpManager.Jump goes.</summary>
public enum eJumpType
{
    Battle, Build, Building, EliteChapter, JumpToMap, OpenWindow, Quest, WindowID_BackPack, gameFunction,
}

/// <summary>Names of the events SDKManager reports.</summary>
public static class SDKConstants
{
    public const string EVENT_PAY = "pay";
    public const string EVENT_COMPLETE_SEASON = "complete_season";
}
