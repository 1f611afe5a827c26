// Stand-in for the main client's game data: heroes, troops, teams, items, artifacts, shop
// and alliance entries, with the members the code reads.
using System;
using System.Collections.Generic;

public partial class AllianceData
{
    public AllianceInfo AllianceInfo;
    public AllianceMemberInfo AllianceSelfInfo;
    public AllianceTitanData AllianceTitanData;
    public AllianceWarData AllinaceWarData;
    public List<AllianceMemberInfo> GetAllianceMemberInfos() { return new List<AllianceMemberInfo>(); }
    public int GetMemberRequestCount() { return 0; }
}

public partial class AllianceWarData
{
    public AllianceWarInfo AllianceWarInfo;
}

public partial class AllianceWarInfo
{
    public AllianceWarStage WarStage;
    public bool IsEndTime;
    public int CurEnergy, EnemyWarButtleInfo, MyWarButtleInfo;
}

public partial class AllianceTitanData
{
    /// <summary>The last titan hunt result.</summary>
    public msg.SCBattleResult BattleResult;

    public void SetAllianceTitanBattleResult(msg.SCBattleResult result) { BattleResult = result; }

    public void GetAllianceTitanInfo(int p0) { }
}

public partial class LevelInfo
{
    public ConfLevelInfo ConfLevelInfo;
    public int ChapterId, Id, Index;
}

public partial class ChapterInfo
{
    public LevelInfo CurLevelInfo;
    public int Index;
    public bool IsLastLevel(int p0) { return false; }
}

public partial class HeroData
{
    public ArtifactData carryArtifact;
    public ConfClass ConfClass;
    public ConfHero ConfHero;
    public ConfHeroEvolve ConfHeroEvolve, ConfHeroEvolveNext;
    public ConfHeroUpLevel ConfHeroUpLevel;
    public List<int> AssistSkillList = new List<int>();
    public TroopData carryTroop;
    public bool IsHaveFamily, IsLock, IsNew;
    public int AssistAtk, AssistDef, AssistHp, Attack, CurHp, Defence, FightNum, HeroLevel,
        HeroMaxEvolveLevel, Hp, ID, SuperElementMaxUseCount, TeamCost;
    public msg.DHero Dhero;
    public string Name;
    public void CreateBalanceHeroData(HeroData p0) { }
    public void InitAllianceWarData(object p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7) { }
    public void InitData(msg.DHero p0) { }
    public void InitData(msg.DHero p0, int p1, int p2, int p3, int p4, int p5, int p6) { }
    public void InitDataBySn(int p0, int p1) { }
    public void InitDataBySn(int p0, int p1, int p2) { }
    public void InitDataBySn(int p0, int p1, int p2, int p3, int p4) { }
    public void InitTalentPro(int p0, List<int> p1, ref int p2, ref int p3, ref int p4) { }
    public static bool IsInTeam(HeroData hero) { return false; }
    public void PreviewEvolveProperty(int p0, out int p1, out int p2, out int p3) { p1 = default; p2 = default; p3 = default; }
    public static int TeamSort(HeroData hero) { return 0; }
}

public partial class TroopData
{
    public ConfTroops ConfTroops;
    public bool IsNew;
    public int GradeLevel, ID, Level, Star, TeamPower;
    public void InitDataByListID(int p0) { }
    public void InitDataByListID(int p0, int p1) { }
    public static int TeamSort(TroopData troop) { return 0; }
}

public partial class TeamData
{
    public Dictionary<int, int> heroDict = new Dictionary<int, int>();
    public List<int> itemList = new List<int>();
    public int artifactDict, teamId;
    public int[] troopDict;
    public string TeamName;
    public void Clear() { }
    public ArtifactData GetArtifactData(int p0) { return default(ArtifactData); }
    public ArtifactData GetBalanceArtifactData(int p0) { return default(ArtifactData); }
    public HeroData GetBalanceHeroData(int p0) { return default(HeroData); }
    public void GetBalanceTeamCostAndPower(out int p0, out int p1) { p0 = default; p1 = default; }
    public TroopData GetBalanceTroopData(int p0) { return default(TroopData); }
    public HeroData GetHeroData(int p0) { return default(HeroData); }
    public void GetTeamCostAndPower(out int p0, out int p1) { p0 = default; p1 = default; }
    public TroopData GetTroopData(int p0) { return default(TroopData); }
    public bool TeamHeroIsEmpty() { return false; }
    public bool TeamHeroIsFull() { return false; }
}

public partial class ItemData
{
    public ConfItem ConfItem;
    public bool IsNew;
    public int ID, NewAmount, Num;
    public void InitDataBySn(int p0, int p1) { }
}

public partial class ArtifactData
{
    public ConfArtifacts ConfArtifacts;
    public ConfArtifactsEvolve ConfArtifactsEvolve;
    public ConfArtifactsUpLevel ConfArtifactsUpLevel;
    public List<int> SkillIds = new List<int>();
    public UnityEngine.Sprite IconSprite, ItemIconSprite, SmallIconSprite;
    public bool IsNew, Locked;
    public int Exp, Id, Level, Power, Rank, Sn;
    public void SetArtifactData(ArtifactData p0) { }
    public void SetArtifactDataBySn(int p0) { }
    public void SetArtifactDataBySn(int p0, int p1) { }
    public void SetArtifactDataBySn(int p0, int p1, int p2) { }
    public static int TeamSort(ArtifactData artifact) { return 0; }
}

public partial class ShopGemsItem
{
    public int coinNumber, sellType, sn, type;
    public string currenctCode, name, priceId, productId, showPrice, uiPrice, voucherPrice;
}

public partial class AllianceInfo
{
    public AllianceType Type;
    public bool IsCanAppointCoLeader;
    public int CurMemberNum, GveLevel, IconBgId, IconId, Id, MaxMemberNum, RequiredTrophies;
    public string Name;
}

public partial class AllianceMemberInfo
{
    public int AvatarInfo, Level, Type;
    public long JoinTime;
    public string IconId, Name;
    public bool IsCoLeader() { return false; }
    public bool IsLeader() { return false; }
}

public partial class RewardData
{
    public int rewardCount, rewardId, rewardType;
}

public partial class SpecialSkillInfo : UnityEngine.MonoBehaviour
{
    public void InitSpecialSkillInfo(int p0, HeroData p1, OpenHeroInfoType p2) { }
    public void ResetScrollRectPos() { }
}

public partial class ReqBaseData
{
    public int IconType, ListID, NeedNum;

    public ReqBaseData() { }

    /// <summary>A requirement of count of the resource or item listId, shown with iconType.</summary>
    public ReqBaseData(int listId, int count, int iconType)
    {
        ListID = listId;
        NeedNum = count;
        IconType = iconType;
    }

    public int HaveNum;
    public string IconName;
}
