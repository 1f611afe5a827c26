// Stand-in for the main client's models: plain state that the server's messages fill and the
// windows read; requests go to the network layer.
using System;
using System.Collections.Generic;
using msg;
using UnityEngine;

public partial class ActivityModel : Singleton<ActivityModel>
{
    public class CalendarGiftTime { public long calendarGiftEndTime; }

    public Dictionary<int, DDailyGrid> todayCalendarGiftDic = new Dictionary<int, DDailyGrid>();
    public Dictionary<int, List<DDailyGrid>> calendarGiftDic = new Dictionary<int, List<DDailyGrid>>();
    public Dictionary<int, CalendarGiftTime> calendarGiftEndTimeDic = new Dictionary<int, CalendarGiftTime>();
    public Dictionary<int, GiftType> giftTypes = new Dictionary<int, GiftType>();
    public long tarotEndTime;
    public bool TarotSwitch, tarotCanAd, tarotCanFlop, tarotOpened;

    public GiftType GetGiftType(int type)
    {
        giftTypes.TryGetValue(type, out var giftType);
        return giftType;
    }

    public bool TarotCanAd() { return tarotCanAd; }
    public bool TarotCanFlop() { return tarotCanFlop; }
    public void OpenTarot() { tarotOpened = true; }
}

// The current battle pass season: times in milliseconds, experience not yet spent.
public partial class BattlePassData
{
    public int Id, StoreExp;
    public long StartTime, EndTime;
}

public partial class BattlePassModel : Singleton<BattlePassModel>
{
    public BattlePassData BattlePassData;
    public int BATTLEPASS_ICON_APPEAR_BEFORE_SECS, BATTLEPASS_ICON_APPEAR_LEVEL, BATTLEPASS_FEATURE_OPEN_LEVEL;
}

public partial class PlayerAvatarModel : Singleton<PlayerAvatarModel>
{
    public long AvatarInfo;
}

// Content newer than the client or icons missing from its resources.
public partial class VersionCompatibilityModel : Singleton<VersionCompatibilityModel>
{
    /// <summary>The client's dotted version; unset, no content counts as newer.</summary>
    public string ClientVersion;
    public HashSet<string> MissingIcons = new HashSet<string>();

    /// <summary>True when the content needs a newer client than this one.</summary>
    public bool VersionCompare(string version)
    {
        if (string.IsNullOrEmpty(version) || ClientVersion == null)
            return false;
        string[] need = version.Split('.'), have = ClientVersion.Split('.');
        for (int i = 0; i < Math.Max(need.Length, have.Length); i++)
        {
            int n = 0, h = 0;
            if (i < need.Length) int.TryParse(need[i], out n);
            if (i < have.Length) int.TryParse(have[i], out h);
            if (h != n)
                return n > h;
        }
        return false;
    }

    public bool NoHaveItemIconResources(string name) { return MissingIcons.Contains(name); }
    public bool NoHaveHeroIconResources(string name) { return MissingIcons.Contains(name); }
    public bool NoHaveMonsterIconResources(string name) { return MissingIcons.Contains(name); }
}

public partial class HomeModel : Singleton<HomeModel>
{
    public int StrongholdLevel;
    public bool ConvertAccwiz, TroopConvertAccwiz;
    public Dictionary<int, ConfBuilding> buildings = new Dictionary<int, ConfBuilding>();
    public HashSet<KeyValuePair<eBuildingType, eBuildingGrid>> upgradable = new HashSet<KeyValuePair<eBuildingType, eBuildingGrid>>();

    public void CSExchangeFunc(int funcType, List<long> param, List<DItemUse> useItems)
    {
        NetRequest.Send(2001, o =>
        {
            NetRequest.WriteInt(o, 8, funcType);
            o.WriteTag(18);
            o.WriteRepeated(w => param.ForEach(w.WriteInt64));
            foreach (var item in useItems)
            {
                o.WriteTag(26);
                o.WriteMessage(w =>
                {
                    NetRequest.WriteInt(w, 8, item.sn);
                    NetRequest.WriteInt(w, 16, item.count);
                });
            }
        });
    }

    public ConfBuilding GetBuildingByBId(int bid)
    {
        buildings.TryGetValue(bid, out var building);
        return building;
    }

    public bool CheckJumpUpgradableBuildingOrGrid(eBuildingType type, eBuildingGrid grid)
    {
        return upgradable.Contains(new KeyValuePair<eBuildingType, eBuildingGrid>(type, grid));
    }

    // Moving the city view to a building is the scene's work.
    public void JumpUpgradableBuildingOrGrid(eBuildingType type, eBuildingGrid grid) { }
    public void SkipToConvertFoge() { }
    public bool CheckConvertAccwiz() { return ConvertAccwiz; }
    public bool CheckTroopConvertAccwiz() { return TroopConvertAccwiz; }
}

public partial class NewChatModel : Singleton<NewChatModel>
{
    public ChatType roomType;
    public DZChatRoomInfo roomInfo;
    public bool isChatLoginResult, isNeedRequest;
    public List<DZChatMessageInfo> allianceChatList = new List<DZChatMessageInfo>();
    public List<DZChatMessageInfo> allianceOriChatList = new List<DZChatMessageInfo>();
    public List<DZChatMessageInfo> mainUIChatMsgList = new List<DZChatMessageInfo>();
}

public partial class CustomizedGiftPackageMessageQueue : Singleton<CustomizedGiftPackageMessageQueue>
{
    /// <summary>Gift package windows waiting to show: window id and its data.</summary>
    public Queue<KeyValuePair<int, object>> messages = new Queue<KeyValuePair<int, object>>();

    public void CheckMessageQueue()
    {
        while (messages.Count > 0)
        {
            var message = messages.Dequeue();
            WindowManager.ShowWindow(message.Key, message.Value);
        }
    }
}

public partial class CustomizedGiftPackageModel : Singleton<CustomizedGiftPackageModel>
{
    public List<object> packages = new List<object>();

    public bool ContainCustomizedGiftPackage() { return packages.Count > 0; }
}

// Seven-day gift: the sign-in days of one gift and whether it was bought.
public partial class SevenDayGiftModel : Singleton<SevenDayGiftModel>
{
    /// <summary>Status of a day whose reward waits to be fetched.</summary>
    public const int CanFetch = 1;

    public int GiftSn;
    public bool HaveBuyed;
    public long EndTime;
    public List<DSevenDailyInfo> SevenDailyInfos = new List<DSevenDailyInfo>();

    public DSevenDailyInfo GetCanFetchInfo() { return SevenDailyInfos.Find(i => i.status == CanFetch); }
    public bool GetCanFetchDailyInfo() { return GetCanFetchInfo() != null; }
    public bool CanSign() { return SevenDailyInfos.Count > 0; }
    public int GetLastTime() { return Math.Max(0, (int)(EndTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp); }
}

public partial class SignInModel : Singleton<SignInModel>
{
    public List<DSevenDailyInfo> DailyInfos = new List<DSevenDailyInfo>();

    public DSevenDailyInfo GetCanFetchDailyInfo() { return DailyInfos.Find(i => i.status == SevenDayGiftModel.CanFetch); }
    public bool CanSign() { return DailyInfos.Count > 0; }
}

public partial class WatchtowerModel : Singleton<WatchtowerModel>
{
    public bool WatchtowerValid;
    public int CurrentCollectFood, CurrentCollectIron;
}

// Flying resource icons: the flight is drawing only, so it lands at once.
public partial class ResourceHarvestManager : Singleton<ResourceHarvestManager>
{
    public GameObject FoodTarget, MineralTarget, RecruitTarget, GemTarget, PuzzleTarget;

    public void SetMainUITarget(GameObject food, GameObject mineral, GameObject recruit)
    {
        FoodTarget = food;
        MineralTarget = mineral;
        RecruitTarget = recruit;
    }

    public void SetGemTarget(GameObject gem) { GemTarget = gem; }
    public void SetPuzzleTarget(GameObject puzzle) { PuzzleTarget = puzzle; }

    public void Play(Vector3 start, Vector3 end, IconType icon, string sprite, int count, Action onArrive, Action onComplete)
    {
        onArrive?.Invoke();
        onComplete?.Invoke();
    }
}

public partial class HeroInheritanceModel : Singleton<HeroInheritanceModel>
{
    public HeroData InheritanceHeroData;
    public List<HeroData> datas = new List<HeroData>();

    public void AddData(HeroData data) { datas.Add(data); }
    public bool GetContainState(HeroData data) { return datas.Contains(data); }

    /// <summary>A hero takes the inheritance only at the grade of the one giving it.</summary>
    public bool CompareRemainData(HeroData data)
    {
        return InheritanceHeroData == null || InheritanceHeroData.Dhero.grade == data.Dhero.grade;
    }
}

public partial class ChapterMissionModel : Singleton<ChapterMissionModel>
{
    public SCSyncChapterInfo ChapterInfo;

    public int CompleteMissionNum
    {
        get { return ChapterInfo == null ? 0 : ChapterInfo.chapterTaskInfos.FindAll(t => t.canAward || t.isAward).Count; }
    }

    public void CSViewHeroTalent() { Net.Send(new CSSelectHeroTalent()); }
}

public partial class MissionModel : Singleton<MissionModel>
{
    public Dictionary<int, DBoxMission> boxMissonDic = new Dictionary<int, DBoxMission>();
    public long NextAddTime;
    public int RefreshAmount;
}

public partial class AlchemyLabModel : Singleton<AlchemyLabModel>
{
    public Dictionary<int, SCBuildingSmelter> labs = new Dictionary<int, SCBuildingSmelter>();
    public Dictionary<KeyValuePair<int, int>, List<ConfCraftFormula>> formulas = new Dictionary<KeyValuePair<int, int>, List<ConfCraftFormula>>();

    public SCBuildingSmelter GetBuildingAlchemyLab(int buildingId)
    {
        labs.TryGetValue(buildingId, out var lab);
        return lab;
    }

    public List<ConfCraftFormula> GetConfCraftFormulas(int buildingLevel, int buildingClass)
    {
        formulas.TryGetValue(new KeyValuePair<int, int>(buildingLevel, buildingClass), out var list);
        return list;
    }

    public void CSSmlterAlkashardsComp() { NetRequest.Send(5074, o => { }); }
}

public partial class CraftModel : Singleton<CraftModel>
{
    public Dictionary<int, int> craftMaxLevels = new Dictionary<int, int>();

    public int GetCraftMaxLevel(int buildingClass)
    {
        craftMaxLevels.TryGetValue(buildingClass, out var level);
        return level;
    }
}

public partial class TrainModel : Singleton<TrainModel>
{
    public void CSTrainResearch(int buildingId, int trainSn)
    {
        NetRequest.Send(5030, o => { NetRequest.WriteInt(o, 8, buildingId); NetRequest.WriteInt(o, 16, trainSn); });
    }

    public void CSTrainTrainHero(int buildingId, int trainSn)
    {
        NetRequest.Send(5035, o => { NetRequest.WriteInt(o, 8, buildingId); NetRequest.WriteInt(o, 16, trainSn); });
    }
}

public partial class RewardRecordModel : Singleton<RewardRecordModel>
{
    public List<DRewardRecord> rewardRecords = new List<DRewardRecord>();

    public void CSRewardRecord() { NetRequest.Send(191, o => { }); }
    public List<DRewardRecord> GetRewardRecords() { return rewardRecords; }
}

public partial class InviteModel : Singleton<InviteModel>
{
    public string introducerName;
    public bool inviteAccwiz;

    public bool IsInviteAccwiz() { return inviteAccwiz; }
}

public partial class DispatchModel : Singleton<DispatchModel>
{
    // The heroes the open dispatch window has chosen.
    public class DispatchUIModel
    {
        public List<HeroData> heroes = new List<HeroData>();

        public bool HasSameHeroDisplay(HeroData data) { return heroes.Exists(h => h.ID == data.ID); }
    }

    public DispatchUIModel UIModel = new DispatchUIModel();
    public HashSet<int> heroesInTasks = new HashSet<int>();

    public bool IsUseInOtherTask(int heroId) { return heroesInTasks.Contains(heroId); }
}

public partial class CustomGiftModel : Singleton<CustomGiftModel>
{
    public class CustomActivityData
    {
        public long RemainTime;

        public bool IsOpen() { return RemainTime > 0; }
    }

    public Dictionary<GiftType, CustomActivityData> activities = new Dictionary<GiftType, CustomActivityData>();

    public bool GetCustomActivityData(GiftType type, out CustomActivityData data)
    {
        return activities.TryGetValue(type, out data);
    }
}

public partial class AdModel : Singleton<AdModel>
{
    /// <summary>Ads watched today, by ad type.</summary>
    public Dictionary<int, int> adDic = new Dictionary<int, int>();
}

public partial class MainUIModel : Singleton<MainUIModel>
{
    public int FirstEnterTime;

    /// <summary>True once the given seconds have passed since the player first entered.</summary>
    public bool IsMapEffectOverTime(int seconds)
    {
        return PlayerInfoModel.Instance.CurrentTimestamp - FirstEnterTime >= seconds;
    }
}

public partial class HeroDataModel : Singleton<HeroDataModel>
{
    public bool Inited;

    public void InitHeroData() { Inited = true; }
}

public partial class EmailModel : Singleton<EmailModel>
{
    public bool IsGet;
}

public partial class DownloadManager : Singleton<DownloadManager>
{
    /// <summary>Bytes done and total by file name.</summary>
    public Dictionary<string, KeyValuePair<long, long>> progress = new Dictionary<string, KeyValuePair<long, long>>();

    /// <summary>Share of the pending files' bytes already downloaded.</summary>
    public float GetDownloadProgress<T>(IDictionary<string, T> files)
    {
        long done = 0, total = 0;
        foreach (var file in files.Keys)
        {
            if (progress.TryGetValue(file, out var p))
            {
                done += p.Key;
                total += p.Value;
            }
        }
        return total == 0 ? 0f : done / (float)total;
    }
}

public partial class BuildQueueModel : Singleton<BuildQueueModel>
{
    // The build queue's sound is the audio system's work.
    public void SetBuildQueueSound() { }
}

public enum TournamentModel
{
    TripleConsecutiveBattle = 3,
}

public enum RaidsContestModel
{
    C = 3,
}
