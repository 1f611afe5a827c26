// Stand-in for the main client's global settings and constant holders: client version, update
// address, number format, asset flags set at start, PlayerPrefs keys and a few shared values.
using System.Globalization;
using UnityEngine;

public static partial class GlobalConstants
{
    public static string ClientVersion = "1.0.0";
    public static int ExcelDataVersion;
    /// <summary>Base address of the version service; a setting, pointed at this machine.</summary>
    public static string UpdateUrl = "http://localhost/version";
    public static float HttpTimeOut = 10f;
    public static string GameStoreUrl = "";
    public static bool PlatformStatus;
    public static int inviteType;

    public static NumberStyles styleF = NumberStyles.Float;
    public static CultureInfo cultureF = CultureInfo.InvariantCulture;

    public static bool GiftAddExist, HeroBreakThroughAddExist, HeroIconAddExist, HeroPhotoAddExist,
        HeroSkillIconAddExist, isBeforLoadGuideBattle;

    // PlayerPrefs keys.
    public const string SUMMON_TOKEN_TEN = "SUMMON_TOKEN_TEN";
    public const string SHOW_FIRST_PAY = "SHOW_FIRST_PAY";
    public const string SHOW_FIRST_PAY_GET_REWARD = "SHOW_FIRST_PAY_GET_REWARD";
    public const string CurrentRewardVideoType = "CurrentRewardVideoType";

    public const int Num_30 = 30;

    public static Camera UICamera;
    public static ScreenMoveCtl ScreenMoveCtl;
    public static Vector3 MainGemPos;

    public static string GetUpdateUrl() { return UpdateUrl; }
    public static float GetHttpTimeOut() { return HttpTimeOut; }
}

public static partial class HotConstValue
{
    /// <summary>Item slots of an edit-team window.</summary>
    public const int TEAM_TAG_COUNT = 4;
}

public enum SellCollectionData
{
    SpecialSell_SellShow = 1,
}
