// Stand-in for the main client's game data: heroes, troops, teams, items, artifacts, shop
// and alliance entries, with the members the code reads.
using System;
using System.Collections.Generic;

public partial class AllianceData
{
}

public partial class LevelInfo
{
}

public partial class ChapterInfo
{
}

public partial class HeroData
{
    public ArtifactData carryArtifact;
    public ConfClass ConfClass;
    public ConfHero ConfHero;
    public ConfHeroEvolve ConfHeroEvolve;
    public ConfHeroUpLevel ConfHeroUpLevel;
    public List<int> AssistSkillList = new List<int>();
    public TroopData carryTroop;
    public bool IsHaveFamily, IsLock, IsNew;
    public int AssistAtk, AssistDef, AssistHp, Attack, CurHp, Defence, Dhero, FightNum, HeroLevel,
        HeroMaxEvolveLevel, Hp, ID, SuperElementMaxUseCount, TeamCost;
    public string Name;
    public void CreateBalanceHeroData(HeroData p0) { }
    public void InitAllianceWarData(object p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7) { }
    public void InitData(msg.DHero p0) { }
    public void InitData(msg.DHero p0, int p1, int p2, int p3, int p4, int p5, int p6) { }
    public void InitDataBySn(int p0, int p1) { }
    public void InitDataBySn(int p0, int p1, int p2) { }
    public void InitDataBySn(int p0, int p1, int p2, int p3, int p4) { }
    public static void IsInTeam(HeroData p0) { }
    public static object TeamSort(HeroData p0) { return default(object); }
}

public partial class TroopData
{
    public ConfTroops ConfTroops;
    public int GradeLevel, ID, Level, Star, TeamPower;
    public void InitDataByListID(int p0) { }
    public void InitDataByListID(int p0, int p1) { }
    public static void TeamSort(TroopData p0) { }
}

public partial class TeamData
{
    public List<int> itemList = new List<int>();
    public int artifactDict, heroDict, teamId;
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
    public void SetArtifactDataBySn(int p0, object p1, object p2) { }
    public static void TeamSort(ArtifactData p0) { }
}

public partial class ShopGemsItem
{
    public int coinNumber, currenctCode, productId, sellType, sn, type;
    public string name, priceId, showPrice, uiPrice, voucherPrice;
}

public partial class AllianceInfo
{
    public AllianceType Type;
    public bool IsCanAppointCoLeader;
    public int CurMemberNum, GveLevel, IconBgId, IconId, Id, MaxMemberNum, RequiredTrophies;
    public object Name;
}

public partial class AllianceMemberInfo
{
    public int AvatarInfo, Level, Type;
    public long JoinTime;
    public string IconId, Name;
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
public ReqBaseData() { }

public ReqBaseData(int type, int count, int iconType)
{
    this.type = type;
    this.count = count;
    this.iconType = iconType;
}

    public bool NeedNum;
    public int HaveNum, ListID;
    public string IconName;
}

public partial class TalentModel
{
public enum StatType
{
    StatType_ATKAdd, StatType_ATKPer, StatType_CritAdd, StatType_DEFAdd, StatType_DEFPer,
    StatType_HPAdd, StatType_HPPer, StatType_PowerAdd, StatType_Ranger_DamageAdd,
}

    public static int Instance;
    public bool TalentSwitch;
    public bool CheckTalentAccwiz() { return false; }
    public Dictionary<TalentModel.StatType, int> GetTalentAddition(List<int> p0, ref int p1, ref int p2) { return new Dictionary<TalentModel.StatType, int>(); }
    public bool TalentLockTip() { return false; }
}
