// Stand-in for the main client's window, guide, alliance and activity constants; members as the code names them.

// GVE error codes 6, 7 and 8, for which the stage reward window hides the energy.
public enum CondCheckResultType
{
    NotEnoughLevel = 6,
    NotInActivityTime = 7,
    AllianceNotIncludeMaster = 8,
}

// Alliance GVE phases: 3 the fight, 4 the settlement, 5 the award stage.
public enum GveStatus
{
    InGveProcess = 3,
    GveSettlementPending = 4,
    GveAwardStage = 5,
}

public enum Season
{
    SEASON_ONE = 1,
    SEASON_TWO = 2,
    SEASON_THREE = 3,
    SEASON_FOUR = 4,
    SEASON_FIVE = 5,
}

public enum ALLIANCE_ERROR_CODE
{
    LEAGUE_BOSS_COND_DIS_MATCH = 1,
    LEAGUE_BOSS_NOT_FIND = 2,
    LEAGUE_BOSS_NOT_OPEN = 3,
    LEAGUE_BOSS_TIME_OUT = 4,
}

// Red point counts of the raid contest: 1 sign up, 2 rewards, 0 nothing; a full team 0, a missing
// one 1.
public enum RaidsRedNoteType
{
    Normal = 0,
    Null = 0,
    Register = 1,
    TeamNull = 1,
    Prize = 2,
}

public static partial class MineTwiceNotarizeType
{
    public const int FormBackBtn = 1;
    public const int OneButton = 2;
    public const int OneType = 3;
    public const int OnlySure = 4;
    public const int Tower = 5;
    public const int Type_Middle = 6;
}

// Contest phases: sign-up and matching, then the task phase.
public static partial class MileagesActivityState
{
    public const int BeingActive = 1;
    public const int DoingTask = 2;
}

public static partial class GuideType
{
    public const int FormalityStronger = 1;
    public const int GuideTypePrimaryOpen = 2;
    public const int GuideTypePrimarySummon = 3;
}

public enum ChatType
{
    Alliance = 1,
    Monster = 2,
}

public enum eBuildingType
{
    Building_Forge = 1,
    Hospital = 2,
    House = 3,
    Workshop = 4,
}

public enum eProfileTpye
{
    HeadFrame = 1,
    HeadPhoto = 2,
    Title = 3,
}

public static partial class AllianceMemberType
{
    public const int AllianceType_Chairman = 1;
    public const int AllianceType_Common = 2;
}

public enum eBuildingGrid
{
    Second = 1,
}

public enum Race_Balance_State
{
    ReadyToBattle = 1,
    WaitEditTeam = 2,
}

public enum OperateType
{
    Pin = 1,
}

public enum MineWarType
{
    DontKnowMine = 1,
    KnowPesonInfoAndMineActive = 2,
}

public enum HotBattlepassQuestType
{
    Daily = 1,
    Main = 2,
}

public enum GuideUIEffectEnum
{
    WindowBabylonTowerNew = 1,
}

public static partial class GuideEnum
{
    public const int GUIDE_1220001 = 1220001;
}

public enum GetRewardFrameType
{
    Diamond = 1,
    Normal = 2,
}

public enum DataCollectionType
{
    ShopBuyEvent = 1,
}

public enum CaseType
{
    EnterWindowComplete = 1,
}

// 5005 is the loot tickets item, as the loot tickets window reads it.
public static partial class AppConst
{
    public const int LootTickets = 5005;
}

// Quest sub types; 100 is the newbie quest, as QuestInfo.IsNewbieQuest shows.
public enum ActivitySubType
{
    BossNormal = 1,
    NewBie = 100,
}

public static partial class WorldMapState
{
    public const int WorldMap = 1;
}

public static partial class TwiceNotarizeType
{
    public const int TN_MIDDLE = 1;
}

public static partial class QuestState
{
    public const int QUEST_TAKE_REWARD = 1;
}

public enum LEAGUE_WAR_ERROR_CODE
{
    LEAGUE_WAR_ATK_MEMBER_VERSION = 1,
}

public static partial class DataCollectionTaskID
{
    public const int Select_Data_ID_18 = 18;
}

public enum ActivityStatus
{
    CollectStatus = 1,
}
