// Stand-in for small main-client holders: client-side saved settings, text keys, GM command ids,
// number parsing, date and collection helpers, the exchange kinds, alliance war members and
// titans, local files, and the hero upgrade and building timer handlers.
using System.IO;

public partial class ClientData : Singleton<ClientData>
{
    public bool IsEnemyHpLabel;
    /// <summary>Seconds of free summon left, and the timestamp when that was saved.</summary>
    public int summonFreeTime, summonFreeTimeSaved;

    public int GetSummonFreeTime() { return summonFreeTime; }
    public int GetSummonFreeTime2() { return summonFreeTimeSaved; }
}

public static partial class DispatchTaskKey
{
    public const string task_detail_hero_be_dispatched = "task_detail_hero_be_dispatched";
}

public enum GmCommand
{
    komengyunying = 1,
}

public enum DNetCmd
{
    CMD_GM_PAY = 1,
}

public enum ImpactSpecialEffect
{
    SPECIAL = 1,
}

public static partial class GameUtility
{
    /// <summary>The number the text holds, or 0 when it holds none.</summary>
    public static int ParseInt(string text)
    {
        int value;
        return int.TryParse(text, out value) ? value : 0;
    }
}

public static partial class DateUtils
{
    public const int SecondsPerDay = 24 * 60 * 60;
}

public static partial class CollectionUtils
{
    public static bool IsValid(string text) { return !string.IsNullOrEmpty(text); }
    public static bool IsValid<T>(System.Collections.Generic.ICollection<T> list) { return list != null && list.Count > 0; }
}

namespace msg
{
    public partial class DExchangeItem
    {
        public enum OverExchangeType
        {
            Resolvehero = 1,
            ResolveheroBuyFood = 2,
        }
    }
}

public partial class WarMemberInfo
{
    public long PlayerId, TargetId;
    public string Name;
    public bool IsDeath;
    public int Status;
}

public partial class AllianceTitanInfo
{
    public int BossId, Battlefield, LevelId;
    public ConfLevelData ConfLevelData;
}

/// <summary>Files the client keeps under its persistent data folder.</summary>
public static partial class AppPersistentDataPathFileHelper
{
    public static string folder = Path.Combine(Path.GetTempPath(), "persistent");

    /// <summary>The file's bytes, or null when there is no such file.</summary>
    public static byte[] GetLocalFile(string name)
    {
        var path = Path.Combine(folder, name);
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }
}

public static partial class SCHeroHandler
{
    public static msg.DHero lastUpgraded;

    public static void SCHeroUpgradeSuccessful(msg.DHero hero) { lastUpgraded = hero; }
}

/// <summary>Handler of the building timer reply; keeps the last one.</summary>
public static partial class SCBuildingHandler
{
    public static Utils.msg_base lastTimer;

    public static void SCBuildingTimerSucceed(Utils.msg_base timer) { lastTimer = timer; }
}

public partial class Window_RankScriptParam
{
    public int rankType;
}

public partial class Window_RaidReadyToBattleScriptParam
{
    public int OpenRaidReadyToBattleType;
    public int logId;
}
