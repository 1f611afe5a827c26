// Stand-in for the main client's models and managers, reached through Singleton<T>.Instance
// or X.Instance: plain state the code reads and sets.
using System;
using System.Collections.Generic;

public partial class RedDotModel : Singleton<RedDotModel>
{
    /// <summary>Red dot ids.</summary>
    public static class RedPointType
    {
        public const int HeroList = 1;
    }
}

/// <summary>A model that keeps the player's records of one kind by id.</summary>
public abstract class DataModel<TModel, TData> : Singleton<TModel> where TModel : class, new() where TData : class
{
    protected readonly Dictionary<int, TData> datas = new Dictionary<int, TData>();

    public void Add(int id, TData data) { datas[id] = data; }
    public void UpdateData(int id, TData data) { datas[id] = data; }
    public void Remove(int id) { datas.Remove(id); }
    public bool ContainsKey(int id) { return datas.ContainsKey(id); }

    public TData GetDataByKey(int id)
    {
        TData data;
        return datas.TryGetValue(id, out data) ? data : null;
    }

    public int[] GetAllKeys() { return new List<int>(datas.Keys).ToArray(); }
    public TData[] GetAllValues() { return new List<TData>(datas.Values).ToArray(); }
    public int Length { get { return datas.Count; } }
}

public partial class TalentModel : Singleton<TalentModel>
{
    public enum StatType
    {
        StatType_ATKAdd, StatType_ATKPer, StatType_CritAdd, StatType_DEFAdd, StatType_DEFPer,
        StatType_HPAdd, StatType_HPPer, StatType_PowerAdd, StatType_Ranger_DamageAdd,
    }

    public bool TalentSwitch;
    public bool CheckTalentAccwiz() { return false; }
    public object GetCollegeBuildingLevel() { return null; }
    public Dictionary<TalentModel.StatType, int> GetTalentAddition(List<int> ints, ref int talentEffect, ref int talentTwoEffect) { return new Dictionary<TalentModel.StatType, int>(); }
    public bool IsOpenTalentTab(int value, OpenHeroInfoType openHeroInfoType) { return false; }
    public bool TalentCloseTip() { return false; }
    public bool TalentLockTip() { return false; }
}

public partial class AllianceNotificationModel : Singleton<AllianceNotificationModel>
{
    public void ShowAllianceTitanHuntResult(int value) { }
    // The alliance confirm window 1810, opened on the queued message's parameters.
    public void ShowAllianceTwiceNotarize(object arg) { WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, arg); }
    public void ShowAllianceTwiceNotarizeOneOK(string title, string info, string okId) { CommonUtil.ShowAllianceTwiceNotarizeOneOK(title, info, okId, null); }
    public void ShowAllianceTwiceNotarizeOneTwoButton(string titleId, string infoId, string notarizeId, string cancelId, System.Action callback)
    {
        WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param {
            TitleID = titleId, InfoID = infoId, NotarizeID = notarizeId, CancelID = cancelId, OpenType = OpenAllianceTwiceNotarizeType.BlueOKandRedCancel, NotarizeAc = callback });
    }
    public void ShowAllianceWindow(object arg) { }
    public void ShowErrorTip(AllianceError allianceError) { TipManager.Instance.ShowErrorTip("alliance_error_" + allianceError); }
}

public partial class HeroBreakThroughModel : Singleton<HeroBreakThroughModel>
{
    public List<msg.DHeroBreakTaskInfo> mHeroBreakTaskInfos = new List<msg.DHeroBreakTaskInfo>();
    public void ClearHeroBreakTaskData() { }
    public bool IsHeroBreak34Open() { return false; }
}

public partial class HeroModel : DataModel<HeroModel, HeroData>
{
    public HeroData m_RemainOldHeroData;
    public System.Action<HeroData> OnUpdate;
    public bool IsAllDataFull, IsAssistantCardEnough, IsItemUseEnough, IsMainCardEnough;
    public void CSHeroGrowUp(int heroId, List<msg.DHeroGrowUpItem> mainItem, List<msg.DHeroGrowUpItem> subItem) { Net.Send(new msg.CSHeroGrowUp { heroId = heroId, mainItem = mainItem, subItem = subItem }); }
    /// <summary>The held hero takes the server's record, so the windows holding it show the change; then the listeners hear of it.</summary>
    public new void UpdateData(int id, HeroData data)
    {
        HeroData held = GetDataByKey(id);
        if (held != null) { held.InitData(data.Dhero); data = held; }
        base.UpdateData(id, data);
        if (OnUpdate != null) OnUpdate(data);
    }
    /// <summary>The ids of the material cards picked in the evolution window.</summary>
    readonly List<int> heroIDs = new List<int>();
    public void ClearHeroIDs() { heroIDs.Clear(); }
    public void ClearNewState() { }
    public string GetEffectName(int value) { return ""; }
    public ConfHeroEvolve GetHeroEvolveInfo(int type, int relation, int grade) { return null; }
    /// <summary>An assistant matches the evolving hero's relation and star, where its next grade asks for assistants; any card where there is no hero or next grade.</summary>
    public bool IsAssistantCard(HeroData heroData)
    {
        HeroData old = m_RemainOldHeroData;
        if (old == null || old.ConfHeroEvolveNext == null)
            return true;
        return old.ConfHeroEvolveNext.otherHeroNum > 0 && heroData.ConfHero.relation == old.ConfHero.relation && heroData.ConfHero.star == old.ConfHero.star;
    }
    /// <summary>A card of the evolving hero's sn; any card where there is no hero.</summary>
    public bool IsSameNameCard(HeroData heroData) { return m_RemainOldHeroData == null || heroData.ConfHero.sn == m_RemainOldHeroData.ConfHero.sn; }
    public bool IsSelectHero(int value) { return heroIDs.Contains(value); }
    public bool IsTrainerCard(HeroData heroData) { return false; }
    /// <summary>Picks the id, or takes it back where it is picked.</summary>
    public void RefreshHeroIDInfo(int value) { if (!heroIDs.Remove(value)) heroIDs.Add(value); }
    public void RemoveHeroIDs(int value) { heroIDs.Remove(value); }
}

public partial class TroopModel : DataModel<TroopModel, TroopData>
{
    public System.Action<TroopData> OnUpdate;

    public bool HasTroopData(int id) { return datas.ContainsKey(id); }

    public void ClearNewState() { }

    /// <summary>The troops whose config has the given relation.</summary>
    public List<TroopData> GetSameRelationTroops(int relation)
    {
        return new List<TroopData>(datas.Values).FindAll(troop => troop.ConfTroops != null && troop.ConfTroops.relation == relation);
    }

}

public partial class PlayerModel : Singleton<PlayerModel>
{
    public System.Action OnTokenChange;
    public bool ColorBlindnessSetting, IsLevelUp, IsPeopleMax, IsVip, facebookReward;
    public double lastVideoAdverTime;
    public int BTEnergy, BTNewEnergy, BossEnergy, BuyHeroBagAmount, Exp, FinishingTitanStrikes,
        Food, Gem, HighestCombo, HighestTitanDamage, HighestTrophies, ImageId, LastLoginDate,
        Last_BTEnergy_Time, Last_BTNewEnergy_Time, Last_BossEnergy_Time, Last_PveEnergy_Time,
        Last_RaidEnergy_Time, Level, LongestRaidWinStreak, MaxExp, MaxHeroBagNum, Max_BossEnergy,
        Max_Food, Max_Mineral, Max_PeopleNum, Max_PveEnergy, Max_RaidEnergy, MedalLevel, MedalNum,
        Mineral, MostPowerfulHero, PveEnergy, RaidEnergy, RaidWins, StrongestTitansDefeated,
        TableFood, TableIron, TitansDefeated, globalRank, inviteCode, mShortCodeTime,
        rewardVideoDailyLimit, rewardVideoIntervalTime, rewardVideoNumDay;
    public long ID, Ore, PeopleNum;
    public string FBName, LanguageSetting, LocaleLanguage, Name, mShortCode, mShortToken;
    /// <summary>The gems that buy the lacking amount, at the host's rate of `table` tokens a gem, rounded up.</summary>
    public int GetLackTokForGem(long lack, int table) { return lack <= 0 || table <= 0 ? 0 : (int)((lack + table - 1) / table); }
    /// <summary>The player's resource field of the given name, e.g. "Food".</summary>
    public int GetTokForString(string text) { return Convert.ToInt32(GetType().GetField(text).GetValue(this)); }
    public string GetTokText(string text) { return ""; }
    public bool IsUseVoucherPay(string text) { return false; }
    public void SetGlobalRank(int value) { }
}

public partial class ItemModel : DataModel<ItemModel, ItemData>
{
    /// <summary>How many of the item sn the player holds.</summary>
    public int GetNumByID(int sn)
    {
        int num = 0;
        foreach (ItemData item in datas.Values)
            if (item.ConfItem != null && item.ConfItem.sn == sn)
                num += item.Num;
        return num;
    }

    public System.Action<ItemData> OnUpdate;
    public void ClearNewState() { }
    public msg.DHumanBuff GetAddItemRes() { return null; }
    public string GetItemEndTime(int value) { return ""; }
    /// <summary>The held items of the config type, of at most the given star.</summary>
    public List<ItemData> GetItemForTypeAndStar(int type, int star)
    {
        return new List<ItemData>(datas.Values).FindAll(item => item.ConfItem != null && item.ConfItem.type == type && item.ConfItem.star <= star);
    }
    public msg.DHumanBuff GetQuestSweepItem() { return null; }
    public bool IsItemBeyondEndTime(int value) { return false; }
}

public partial class AllianceModel : Singleton<AllianceModel>
{
    public AllianceData MyAllianceData;
    // The player's alliance; Id 0 while the player is in none.
    public AllianceInfo MyAllianceInfo = new AllianceInfo(), OtherAllianceInfo;
    public AllianceMemberInfo MyAllianceLeaderInfo, MyAllianceMemberInfo;
    public List<ConfAllianceFlag> AllianceIconBgList = new List<ConfAllianceFlag>();
    public List<ConfAllianceFlag> AllianceIconList = new List<ConfAllianceFlag>();
    public bool HasLeague, IsWarNoticeVersion;
    public int AllianceDescMaxLength, AllianceDescMinLength, AllianceNameMaxLength,
        AllianceNameMinLength, MedalLv, RequiredMaxTrophies,
        RequiredMinTrophies, RequiredUnitTrophies, TitanBackScreenId, WarBackScreenId, WarSkillId;
    public msg.DMatchInfo MatchInfo;
    public WarMemberInfo CurAtkWarMemberInfo;
    public bool AllianceBossShowHarpoonHit() { return false; }
    public void CSCanRequest(int leagueId) { Net.Send(new msg.CSCanRequest { leagueId = leagueId }); }
    // In the order the create window passes them: the banner background before the banner.
    public void CSCreateLeague(string name, string description, int bannerBackgroud, int banner, bool needRequest, int requiredTrophies, int language, List<int> labels)
    {
        Net.Send(new msg.CSCreateLeague { name = name, description = description, banner = banner, needRequest = needRequest,
            requiredTrophies = requiredTrophies, language = language, bannerBackgroud = bannerBackgroud, labels = labels });
    }
    public void CSGetLeagueInfo(long leagueId) { Net.Send(new msg.CSGetLeagueInfo { leagueId = leagueId }); }
    public void CSLeagueChangeRank(long playerId, int rank, int leagueId, AllianceError error) { Net.Send(new msg.CSLeagueChangeRank { humanId = playerId, rank = rank, leagueId = leagueId }); }
    public void CSLeagueDismiss(int leagueId, long playerId) { Net.Send(new msg.CSLeagueDismiss { leagueId = leagueId, leaderId = playerId }); }
    public void CSLeagueKick(long playerId, int leagueId) { Net.Send(new msg.CSLeagueKick { humanId = playerId, leagueId = leagueId }); }
    public void CSLeagueLeave(int leagueId) { Net.Send(new msg.CSLeagueLeave { leagueId = leagueId }); }
    public void CSLeagueRequest(int leagueId, string content) { Net.Send(new msg.CSLeagueRequest { leagueId = leagueId, content = content }); }
    public void CSLeagueSearch(string name) { Net.Send(new msg.CSLeagueSearch { name = name }); }
    /// <summary>The gems an alliance costs to found, as the host sets it.</summary>
    public int AllianceCreateCost;
    public int GetAllianceCreateCost() { return AllianceCreateCost; }
    public int GetOpenAllianceNeedLevel() { return 0; }
    public bool IsOpenAlliance() { return false; }
    public bool ShowAllianceWarTwiceNotarize() { return false; }
    public void UpdateWarRedPoint() { }
    public bool WarCloseTip() { return false; }
}

public partial class MineBattleModel : Singleton<MineBattleModel>
{
    public bool CastleReachLevel, IsMineWarCallBackSwitch, IsMineWarSwitch, IsUnlock;
    public int currentJoinBattleTeamId, mineBattleType, mineListCurPage, newAddLog;
    public msg.DMineActivity mineActivity;
    public msg.DMineBattleLog curClickMineBattleLog;
    public msg.DMineInfo mCurClickMine;
    public msg.DMineMatchInfo mMineMatchInfo;
    public string matchReward;
    public bool CheckMineWar1Accwiz() { return false; }
    public bool CheckMineWar2Accwiz() { return false; }
    public msg.DMineTeamInfo GetDMineTeamInfo(int value) { return null; }
    /// <summary>Mine war energy by team id.</summary>
    public Dictionary<int, int> teamEnergy = new Dictionary<int, int>();
    public int GetEnergyByTeamId(int teamId) { int energy; teamEnergy.TryGetValue(teamId, out energy); return energy; }
    public bool IsMineWarClose() { return false; }
    public void RequestMineInfo(int page) { RequestMineInfo(page, false, false, false); }
    public void RequestMineInfo(int page, bool firstPage, bool flag2) { RequestMineInfo(page, firstPage, flag2, false); }
    /// <summary>Asks for a page of the mine list (the two last flags are the client's own, not sent).</summary>
    public void RequestMineInfo(int page, bool firstPage, bool flag2, bool flag3) { Net.Send(new msg.CSMineInfos { page = page, firstPage = firstPage }); }
}

public partial class ArtifactModel : DataModel<ArtifactModel, ArtifactData>
{
    public bool HasArtifactFurnace, IsArtifactSwitch, IsOpen;
    public void ClearNewState() { }
    public List<ArtifactData> GetArtifactDatas() { return new List<ArtifactData>(datas.Values); }
    /// <summary>The held artifacts but the one of the given id.</summary>
    public List<ArtifactData> GetArtifactDatas(int id) { return new List<ArtifactData>(datas.Values).FindAll(artifact => artifact.Id != id); }
    public string GetEffectName(int value) { return ""; }
    /// <summary>The held artifacts whose config has the given relation.</summary>
    public List<ArtifactData> GetSameRelationArtifact(int relation)
    {
        return new List<ArtifactData>(datas.Values).FindAll(artifact => artifact.ConfArtifacts != null && artifact.ConfArtifacts.relation == relation);
    }
    public bool IsArtifactClose() { return false; }
}

public partial class PlayerInfoModel : Singleton<PlayerInfoModel>
{
    public DateTime NewServerTime, ServerTime;
    public int CurrentTimestamp;
    public long CurrentTimestampMiSecond;
}

public partial class OtherPlayerInfoModel : Singleton<OtherPlayerInfoModel>
{
    public List<HeroData> teamHeros = new List<HeroData>();
    public int avatarInfo, banner, bannerBack, globalRank, imageId, lastActiveTime, leagueId,
        level, rank, teamCost, teamPower;
    public long id, joinTime, medal;
    public string LeagueName, Name;
}

public partial class ApplicationModel : Singleton<ApplicationModel>
{
    public bool BEGINNER_GUIDE_SPECIAL_CONTROL, ChampionShipSwitch, ChapterMissionSwitch,
        ColorBlindnessClose, FamilySwitch, GiftChainSwitch, HeroAscendedByItemSwitch,
        HeroBreakThrough34Switch, HeroBreakThroughSwitch, HeroEvolutionSwitch,
        HeroFrameEffectSwitch, HeroIheritanceOpen, HeroLevelUpByItemSwitch, HeroTalentByItemSwitch,
        OpenNewbieQuest, PowerExemptionSwitch, S3_STAGE_CLOSE, S4_STAGE_Open,
        S5_MAP_SPECIAL_CONTROL, ShopVoucherSwitch, SuperElementSummonSwitch, TournamentSwitch,
        TroopStart5SummonSwitch, WorldBossSwitch, WorldEnterEffectSwitch, YearHeroSummonClose,
        isAdAbTestSeeAd;
    public List<string> GetAbTestParam(string text) { return new List<string>(); }
    public string GetMopubId(AdType adType) { return ""; }
    /// <summary>The game switches the server sent, by key.</summary>
    readonly Dictionary<string, string> switches = new Dictionary<string, string>();
    public string GetSwitch(string key) { string value; return switches.TryGetValue(key, out value) ? value : ""; }
    public bool IsSwitchDataBack() { return false; }
    public void SetSwitch(List<msg.DGameSwitch> dGameSwitchs) { dGameSwitchs.ForEach(s => switches[s.switchKey] = s.switchValue); }
}

public partial class DataCollectionManager : Singleton<DataCollectionManager>
{
    public void AttackEQuestDataCollection(int value1, int value2) { }
    public void AttackMissionCollection(int value1, int value2) { }
    public void AttackQuestCollection(int value1, int value2) { }
    public void EQuestEnterBattleCollection(int value1, int value2) { }
    public void EQuestFirstEnterBattleCollection(int value1, int value2) { }
    public void EQuestFirstKillWaveCollection(int value1, int value2, int value3) { }
    public void EQuestKillWaveCollection(int value1, int value2, int value3) { }
    public void EnterBattleCollection(int value1, int value2) { }
    public void EnterEQuestDataCollection(int value1, int value2) { }
    public void EnterMissionCollection(int value1, int value2) { }
    public void EnterPayDataCollection(long type, string productId, string extra = "") { }
    public void EnterQuestCollection(int value1, int value2) { }
    public void FailedEQuestDataCollection(int value1, int value2, int value3, int value4, int value5) { }
    public void FailedMissionDataCollection(int value1, int value2, int value3) { }
    public void FailedQuestDataCollection(int value1, int value2, int value3) { }
    public void FirstEnterBattleCollection(int value) { }
    public void FirstKillWaveCollection(int value1, int value2) { }
    public void FirstQuestFirstKillWave(int value1, int value2, int value3) { }
    public void KillWaveCollection(int value1, int value2, int value3) { }
    public void LoadInviteCollection(int value1, int value2, string text1, string text2) { }
    public void QuestEnterBattleCollection(int value1, int value2) { }
    public void QuestFirstEnterBattleCollection(int value1, int value2) { }
    public void QuestKillWaveCollection(int value1, int value2, int value3) { }
    public void RaidDataCollection(int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, int value9, int value10) { }
    public void RechargeVipCollection(int value1, int value2) { }
    public void SpecialSellBuyCollection(int value) { }
    public void SpecialSellShowCollection(int value) { }
    public void SpecialSellShowCollection(int value1, int value2) { }
    public void SpecialSellShowCollection(int value1, int value2, int value3, int value4) { }
    public void SpecialSellShowCollection(int value1, int value2, int value3, int value4, int value5) { }
    public void SpecialSellShowCollection(int value1, int value2, int value3, int value4, int value5, int value6) { }
    public void SummonClickDataCollection(int value1, int value2, string text) { }
    public void SummonClickDataCollection(int value1, int value2, string text, int value3, int value4) { }
    public void TaskDataCollection(int value, string text) { }
    public void VictoryEQuestDataCollection(int value1, int value2, int value3, int value4, int value5) { }
    public void VictoryMissionDataCollection(int value1, int value2, int value3) { }
    public void VictoryQuestDataCollection(int value1, int value2, int value3) { }
    public void WinEQuestDataCollection(int value1, int value2, int value3, int value4, int value5) { }
    public void WinMissionDataCollection(int value1, int value2, int value3) { }
    public void WinQuestDataCollection(int value1, int value2, int value3) { }
}

public partial class MessageQueueManager : Singleton<MessageQueueManager>
{
    /// <summary>Queued messages by id, each with its arguments.</summary>
    public Dictionary<int, object[]> messageDataDict = new Dictionary<int, object[]>();

    public Dictionary<int, object[]> GetMsgDataDict() { return messageDataDict; }

    public void AddMessage(int id, bool immediately = false, params object[] args) { messageDataDict[id] = args; }
    public void AddMessage(MessageQueueType type, bool immediately = false, params object[] args) { AddMessage((int)type, immediately, args); }
    public bool IsContainKey(int id) { return messageDataDict.ContainsKey(id); }
    public bool IsContainKey(MessageQueueType type) { return IsContainKey((int)type); }
    public void RemoveMessage(int id) { messageDataDict.Remove(id); }
    public void RemoveMessage(MessageQueueType type) { RemoveMessage((int)type); }

    bool giftListBuilt;

    /// <summary>Shows the next queued message: the hot MessageTip, called by name, gets the queued ones in
    /// turn. One it holds back (false) stays queued, one it takes is removed; the first that opens a
    /// window ends the check, and that window checks again as it closes. The hot gift list is built
    /// before the first message.</summary>
    public void CheckMessageQueue(int id) {
        if (!giftListBuilt) { wxb.hotMgr.appdomain.Invoke("Hot_Project.HotMessageQueueManager", "InitGiftList", null); giftListBuilt = true; }
        foreach (int key in new List<int>(messageDataDict.Keys)) {
            int open = OpenWindows();
            if (!(bool)wxb.hotMgr.appdomain.Invoke("Hot_Project.HotMessageQueueManager", "MessageTip", null, key)) continue;
            messageDataDict.Remove(key);
            if (OpenWindows() > open) return;
        }
    }
    static int OpenWindows() {
        int count = 0;
        foreach (var window in WindowManager.windows.Values) if (window.IsOpen) count++;
        return count;
    }
    public void CheckMessageQueue(MessageQueueType type) { CheckMessageQueue((int)type); }

}

public partial class GuideManager : Singleton<GuideManager>
{
    public bool IsAccwiz, IsChapterMissionGuide, IsForceGuide, IsGuide, IsLocalGuideBattle;
    public int Id;
    public void Add(int value, UnityEngine.RectTransform rectTransform) { }
    public void Add(int value, UnityEngine.RectTransform rectTransform, Action callback) { }
    public bool Contains(int value) { return false; }
    public bool IsCanMove(int orderX, int orderY) { return false; }
    public bool IsCompleteAccwiz(int value) { return false; }
    public bool IsMatchOperate() { return false; }
    public bool IsNextMatchOperate() { return false; }
    public void Next() { }
    public void Remove(int value) { }
    public bool SetAccwiz(int value) { return false; }
    public bool SetAccwiz(int value, Action callback) { return false; }
    public void SetGuideId(int value) { }
    public void StoryResourceDownload(int value) { }
}

public partial class JumpManager : Singleton<JumpManager>
{
    public bool ChangeToScreenIsWorldMap;
    public int ChangeToScreen, WorldMapSeason;
    public void EnterHomeScreen() { ScreenManager.Enter(ScreenID.Home); }
    public void EnterHomeScreen(bool flag) { ScreenManager.Enter(ScreenID.Home); }
    public void EnterHomeScreen(bool flag1, bool flag2) { ScreenManager.Enter(ScreenID.Home); }
    public bool EnterMapS1Screen() { return false; }
    public bool EnterMapS1Screen(bool flag) { return false; }
    public bool EnterMapS1Screen(bool flag1, int value, bool flag2, bool flag3) { return false; }
    public bool EnterMapS2Screen() { return false; }
    public bool EnterMapS3Screen() { return false; }
    public bool EnterMapS4Screen() { return false; }
    public bool EnterMapS5Screen() { return false; }
    public void EnterMapScreen() { ScreenManager.Enter(ScreenID.WorldMap); }
    public void EnterMapScreen(bool flag) { ScreenManager.Enter(ScreenID.WorldMap); }
    public void EnterMapScreen(bool flag1, int value, bool flag2) { ScreenManager.Enter(ScreenID.WorldMap); }
    public void EnterQuestMineBattleScreen(bool flag1, bool flag2, int value) { }
    public void EnterQuestScreen() { ScreenManager.Enter(ScreenID.QuestMap); }
    public void EnterQuestScreen(bool flag) { ScreenManager.Enter(ScreenID.QuestMap); }
    public void EnterQuestScreen(bool flag, int value) { ScreenManager.Enter(ScreenID.QuestMap); }
    public void EnterQuestScreen(bool flag1, int value1, int value2, bool flag2) { ScreenManager.Enter(ScreenID.QuestMap); }
    public void Jump(eJumpType eJumpType, params object[] objects) { }
    public void Jump(eJumpType eJumpType, int value, bool flag) { }
    public void Jump(eJumpType eJumpType, int questId, int missionId, bool flag) { if (eJumpType == eJumpType.Quest) EnterQuestScreen(); }
    public void JumpMapChapter(params object[] args) { EnterMapScreen(); }
    public bool S2ResourceNeedDownLoad() { return false; }
    public bool S3ResourceNeedDownLoad() { return false; }
    public bool S4ResourceNeedDownLoad() { return false; }
    public bool S5ResourceNeedDownLoad() { return false; }
}

public partial class SDKManager : Singleton<SDKManager>
{
    public bool IsDriftScreen;
    public string GetFCMToken() { return ""; }
    public string GetLanguage() { return ""; }
    public void GetShortId(string text) { }
    public void Login() { }
    public string SafeArea() { return ""; }
    public void SubmitData(string eventName, string price, string currency, string extra, string transId, string other) { }
    public void SwitchShortCode(string text) { }
    public void VerifyShortCode(string text) { }
}

public partial class BattleLogModel : Singleton<BattleLogModel>
{
    public void OnSCBattleLogInit(msg.SCBattleLogInit sCBattleLogInit) { }
    public void OnSCBattleLogUpdate(msg.SCBattleLogUpdate sCBattleLogUpdate) { }
    public void OnSCGetBattleLog(msg.SCGetBattleLog sCGetBattleLog) { }
}

public partial class PvpBoxModel : Singleton<PvpBoxModel>
{
    public int progress, status;
    public long trigger;
    public void SCPvpBattleBoxUpdate(msg.SCPvpBattleBoxUpdate sCPvpBattleBoxUpdate) { }
}

public partial class WorldMapModel : Singleton<WorldMapModel>
{
    public LevelInfo CurLevelInfo;
    public List<int> PassNomalLevelIds = new List<int>();
    public bool IsMapSwitch;
    public int CompleteS1LevelId, CompleteS2LevelId, CompleteS3LevelId, CompleteS4LevelId,
        CompleteS5LevelId, CurChapterId, CurLevelId, CurWorldMapState;
    public void CheckStoryResDownload() { }
    /// <summary>A chapter and its levels from the host's level rows; null for a chapter with none.</summary>
    public ChapterInfo GetChapterInfo(int chapter)
    {
        List<ConfLevelInfo> levels = ConfLevelInfo.array.FindAll(level => level.chapter == chapter);
        return levels.Count == 0 ? null : new ChapterInfo { Index = chapter, LevelCount = levels.Count };
    }
    public ChapterInfo GetCurChapterInfo(int chapter) { return null; }
    /// <summary>A level from the host's level rows, with its place (from 1) among its chapter's levels.</summary>
    public LevelInfo GetLevelInfo(int levelId)
    {
        ConfLevelInfo conf = ConfLevelInfo.Get(levelId);
        if (conf == null)
            return null;
        int index = ConfLevelInfo.array.FindAll(level => level.chapter == conf.chapter).IndexOf(conf) + 1;
        return new LevelInfo { ConfLevelInfo = conf, Id = levelId, ChapterId = conf.chapter, Index = index };
    }
    public List<int> GetPassHardLevels(object arg) { return new List<int>(); }
    public List<int> GetPassLegendLevels(object arg) { return new List<int>(); }
    readonly HashSet<int> passLevels = new HashSet<int>();
    public bool IsPassLevel(int levelId) { return passLevels.Contains(levelId); }
    public void RefreshWorldMapPoint() { }
    public void SCObtainChapterBoxReward(msg.SCObtainChapterBoxReward sCObtainChapterBoxReward) { }
    public void SCStageLevelInfoInit(msg.SCStageLevelInfoInit sCStageLevelInfoInit) { }
    public void SetPassLevel(int levelId) { passLevels.Add(levelId); }
}

namespace Hot_Project
{
    /// <summary>How RedDotManager.SetPoint changes a red dot count.</summary>
    public enum REDDOTOPT
    {
        SET = 0, ADD = 1, SUB = 2,
    }
}
