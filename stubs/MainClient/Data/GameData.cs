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
    /// <summary>The players asking to join, as the server sent them.</summary>
    public List<AllianceMemberInfo> MemberRequests = new List<AllianceMemberInfo>();
    public int GetMemberRequestCount() { return MemberRequests.Count; }
}

public partial class AllianceWarData
{
    public AllianceWarInfo AllianceWarInfo;
}

public partial class AllianceWarInfo
{
    public AllianceWarStage WarStage;
    public bool IsEndTime;
    public int CurEnergy;
    public int MaxEnergy;
    public WarButtleInfo EnemyWarButtleInfo, MyWarButtleInfo;
}

/// <summary>One side of an alliance war: its members, looked up by player id.</summary>
public partial class WarButtleInfo
{
    public List<WarMemberInfo> Members = new List<WarMemberInfo>();
    public WarMemberInfo GetWarMemberInfo(long playerId) { return Members.Find(m => m.PlayerId == playerId); }
}

public partial class WarMemberInfo
{
    public bool IsMySelf() { return PlayerId == PlayerModel.Instance.ID; }
}

public partial class AllianceTitanData
{
    /// <summary>The last titan hunt result.</summary>
    public msg.SCBattleResult BattleResult;

    public void SetAllianceTitanBattleResult(msg.SCBattleResult result) { BattleResult = result; }

    public List<AllianceTitanInfo> AllianceTitanInfos = new List<AllianceTitanInfo>();
    public AllianceTitanInfo GetAllianceTitanInfo(int bossId) { return AllianceTitanInfos.Find(i => i.BossId == bossId); }
}

public partial class LevelInfo
{
    public ConfLevelInfo ConfLevelInfo;
    public int ChapterId, Id, Index;
}

public partial class ChapterInfo
{
    public LevelInfo CurLevelInfo;
    public int Index, LevelCount;
    /// <summary>True for the place (from 1) of the chapter's last level.</summary>
    public bool IsLastLevel(int index) { return index == LevelCount; }
}

public partial class HeroData
{
    /// <summary>Fills the hero from the server's record.</summary>
    public void InitData(msg.DHero hero)
    {
        Dhero = hero;
        ID = hero.id;
        HeroLevel = hero.level;
        IsLock = hero.locked;
        IsNew = hero.isNew;
        ConfHero = ConfHero.Get(hero.confId);
        if (ConfHero == null)
            return;
        // Level rows are keyed by star, rank, a 0 and the two-digit level: star 5, rank 3, level 7 is 53007.
        ConfHeroUpLevel = ConfHeroUpLevel.Get(ConfHero.star * 10000 + hero.rank * 1000 + hero.level);
        int evolveSn = 1000 * ConfHero.relation + 100 * ConfHero.star + hero.grade;
        ConfHeroEvolve = ConfHeroEvolve.Get(evolveSn);
        ConfHeroEvolveNext = ConfHeroEvolve.Get(evolveSn + 1);
        Attack = Stat(ConfHero.atk, ConfHero.atkUpLv, ConfHero.atkUpgrade, ConfHero.atkBreak, ConfHero.atkUpLvBreak);
        Defence = Stat(ConfHero.defence, ConfHero.defUpLv, ConfHero.defUpgrade, ConfHero.defBreak, ConfHero.defUpLvBreak);
        Hp = Stat(ConfHero.hp, ConfHero.hpUpLv, ConfHero.hpUpgrade, ConfHero.hpBreak, ConfHero.hpUpLvBreak);
        TeamCost = ConfHero.teamCost;
        Name = LanguageManager.Instance.GetLanguageText(ConfHero.name);
    }

    /// <summary>A base stat at the hero's level and rank: per level, per rank, per title level of
    /// each rank passed, per break and per break level.</summary>
    int Stat(int value, int upLv, int upgrade, int breakValue, int upLvBreak)
    {
        int titles = 0;
        for (int i = 0; i < Dhero.rank - 1; i++)
            titles += ConfHero.titleLv[i] * upLv;
        return value + upLv * (Dhero.level - 1) + upgrade * (Dhero.rank - 1) + titles + breakValue * Dhero.breakCount + upLvBreak * Dhero.breakHeroLevel;
    }

    /// <summary>The hero with the troop and the artifact it carries.</summary>
    public void InitData(msg.DHero hero, int troopSn, int troopLevel, int troopGrade, int equipmentSn, int equipmentLevel, int equipmentRank)
    {
        InitData(hero);
        carryTroop = new TroopData { ConfTroops = ConfTroops.Get(troopSn), Level = troopLevel, GradeLevel = troopGrade };
        carryArtifact = new ArtifactData { Sn = equipmentSn, Level = equipmentLevel, Rank = equipmentRank, ConfArtifacts = ConfArtifacts.Get(equipmentSn) };
    }

    /// <summary>A hero made from its config row alone.</summary>
    public void InitDataBySn(int sn, int level) { InitDataBySn(sn, level, 0, 0, 0); }
    public void InitDataBySn(int sn, int level, int grade) { InitDataBySn(sn, level, grade, 0, 0); }

    public void InitDataBySn(int sn, int level, int grade, int breakCount, int skillLevel)
    {
        ConfHero = ConfHero.Get(sn);
        HeroLevel = level;
        Dhero = new msg.DHero { confId = sn, level = level, grade = grade, breakCount = breakCount, skillLevel = skillLevel };
    }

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
    // The balance copy of a hero is made from its record; the balance match's own levels are rows not held here.
    public void CreateBalanceHeroData(HeroData heroData) { InitData(heroData.Dhero); }
    public void InitAllianceWarData(object hero, int troopSn, int troopLevel, int troopGrade, int hp, int equipmentSn, int equipmentLevel, int equipmentRank) { }
    public void InitTalentPro(int value1, List<int> ints, ref int value2, ref int value3, ref int value4) { }
    public static bool IsInTeam(HeroData hero) { return false; }
    public void PreviewEvolveProperty(int value1, out int value2, out int value3, out int value4) { value2 = default; value3 = default; value4 = default; }
    public static int TeamSort(HeroData hero) { return 0; }
}

public partial class TroopData
{
    public ConfTroops ConfTroops;
    public bool IsNew;
    public int GradeLevel, ID, Level, Star, TeamPower;
    public void InitDataByListID(int value) { }
    public void InitDataByListID(int sn, int level) { }
    public static int TeamSort(TroopData troop) { return 0; }
}

public partial class TeamData
{
    public Dictionary<int, int> artifactDict = new Dictionary<int, int>();
    public Dictionary<int, int> heroDict = new Dictionary<int, int>();
    public Dictionary<int, int> troopDict = new Dictionary<int, int>();
    public List<int> itemList = new List<int>();
    public int teamId;
    public string TeamName;
    public void Clear() { }

    /// <summary>The artifact in the slot (1 to 5), null where it is empty.</summary>
    public ArtifactData GetArtifactData(int position)
    {
        artifactDict.TryGetValue(position, out int id);
        return ArtifactModel.Instance.GetDataByKey(id);
    }

    /// <summary>The balance slot's artifact, the team's artifact in the slot.</summary>
    public ArtifactData GetBalanceArtifactData(int position) { return GetArtifactData(position); }

    /// <summary>The balance copy of the slot's hero, null where the slot is empty.</summary>
    public HeroData GetBalanceHeroData(int position)
    {
        heroDict.TryGetValue(position, out int id);
        EditTeamNewModel.Instance.BalanceHeroData.TryGetValue(id, out HeroData hero);
        return hero;
    }

    /// <summary>The balance heroes' cost, and the power of the balance heroes with their troops and artifacts.</summary>
    public void GetBalanceTeamCostAndPower(out int cost, out int power) { CostAndPower(GetBalanceHeroData, out cost, out power); }

    public TroopData GetBalanceTroopData(int position) { return GetTroopData(position); }

    /// <summary>The hero in the slot (1 to 5), null where it is empty.</summary>
    public HeroData GetHeroData(int position)
    {
        heroDict.TryGetValue(position, out int id);
        return HeroModel.Instance.GetDataByKey(id);
    }

    /// <summary>The heroes' cost, and the power of the heroes with their troops and artifacts.</summary>
    public void GetTeamCostAndPower(out int cost, out int power) { CostAndPower(GetHeroData, out cost, out power); }

    // The cost of the slots' heroes (the hero of a slot as heroAt answers it), and their power with the slots' troops and artifacts.
    void CostAndPower(Func<int, HeroData> heroAt, out int cost, out int power)
    {
        cost = power = 0;
        for (int position = 1; position <= 5; position++)
        {
            HeroData hero = heroAt(position);
            TroopData troop = GetTroopData(position);
            ArtifactData artifact = GetArtifactData(position);
            cost += hero == null ? 0 : hero.TeamCost;
            power += (hero == null ? 0 : hero.FightNum) + (troop == null ? 0 : troop.TeamPower) + (artifact == null ? 0 : artifact.Power);
        }
    }

    /// <summary>The troop in the slot (1 to 5), null where it is empty.</summary>
    public TroopData GetTroopData(int position)
    {
        troopDict.TryGetValue(position, out int id);
        return TroopModel.Instance.GetDataByKey(id);
    }

    public bool TeamHeroIsEmpty()
    {
        for (int position = 1; position <= 5; position++)
            if (GetHeroData(position) != null)
                return false;
        return true;
    }

    public bool TeamHeroIsFull()
    {
        for (int position = 1; position <= 5; position++)
            if (GetHeroData(position) == null)
                return false;
        return true;
    }
}

public partial class ItemData
{
    /// <summary>An item of config sn held num times.</summary>
    public void InitDataBySn(int sn, int num)
    {
        ConfItem = ConfItem.Get(sn);
        Num = num;
    }

    public ConfItem ConfItem;
    public bool IsNew;
    public int ID, NewAmount, Num;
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
    /// <summary>Copies the other artifact's state.</summary>
    public void SetArtifactData(ArtifactData artifactData)
    {
        ConfArtifacts = artifactData.ConfArtifacts;
        ConfArtifactsEvolve = artifactData.ConfArtifactsEvolve;
        ConfArtifactsUpLevel = artifactData.ConfArtifactsUpLevel;
        SkillIds = new List<int>(artifactData.SkillIds);
        IconSprite = artifactData.IconSprite;
        ItemIconSprite = artifactData.ItemIconSprite;
        SmallIconSprite = artifactData.SmallIconSprite;
        IsNew = artifactData.IsNew;
        Locked = artifactData.Locked;
        Exp = artifactData.Exp;
        Id = artifactData.Id;
        Level = artifactData.Level;
        Power = artifactData.Power;
        Rank = artifactData.Rank;
        Sn = artifactData.Sn;
    }
    public void SetArtifactData(msg.DEquipment equip)
    {
        Id = equip.id;
        Sn = equip.confId;
        Level = equip.level;
        Exp = equip.exp;
        Locked = equip.locked;
        Rank = equip.rank;
        ConfArtifacts = ConfArtifacts.Get(Sn);
    }
    public void SetArtifactDataBySn(int value) { }
    public void SetArtifactDataBySn(int sn, int level) { }
    public void SetArtifactDataBySn(int sn, int level, int evolve) { }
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
    public int AvatarInfo, IconId, Level, Type;
    public long Id, JoinTime;
    public string Name;
    public bool IsCoLeader() { return false; }
    public bool IsLeader() { return false; }
}

public partial class RewardData
{
    public int rewardCount, rewardId, rewardType;
}

public partial class SpecialSkillInfo : UnityEngine.MonoBehaviour
{
    public void InitSpecialSkillInfo(int value, HeroData heroData, OpenHeroInfoType openHeroInfoType) { }
    public void ResetScrollRectPos() { }
}

public partial class ReqBaseData
{
    public IconType IconType;
    public int ListID, NeedNum;

    public ReqBaseData() { }

    /// <summary>A requirement of count of the resource or item listId, shown with iconType.</summary>
    public ReqBaseData(int listId, int count, IconType iconType)
    {
        ListID = listId;
        NeedNum = count;
        IconType = iconType;
    }

    public int HaveNum;
    public string IconName;
}
