// Stand-in for the main client's team editing model: teams by id, with the heroes, troops,
// artifacts and items put in their slots; the hot assembly replaces its save-team reply.
using System.Collections.Generic;
using wxb;

public partial class EditTeamNewModel : Singleton<EditTeamNewModel> {
    public static List<int> normalTeamList = new List<int>();
    public List<int> mineWarTeamList = new List<int>();
    public List<int> questChampionEventHeroRecord = new List<int>();
    public Dictionary<int, int> questSuperElementHeroRecord = new Dictionary<int, int>();
    public Dictionary<int, HeroData> BalanceHeroData = new Dictionary<int, HeroData>();
    public int DefendTeamId, TempDefendTeamId, LastPveAttackTeamId, LastPvpAttackTeamId, LastTitanAttackTeamId;
    public int OperateTeamId, OperatePosition, OperateDataId, curMineWarSelectId;
    bool editing;

    readonly Dictionary<int, TeamData> teams = new Dictionary<int, TeamData>();
    readonly Dictionary<int, Dictionary<int, int>> heroes = new Dictionary<int, Dictionary<int, int>>();
    readonly Dictionary<int, Dictionary<int, int>> troops = new Dictionary<int, Dictionary<int, int>>();
    readonly Dictionary<int, Dictionary<int, int>> artifacts = new Dictionary<int, Dictionary<int, int>>();
    readonly Dictionary<int, Dictionary<int, int>> items = new Dictionary<int, Dictionary<int, int>>();

    public void SCSaveTeam(msg.SCSaveTeam msg) {
        if (!hotMgr.TryFix(typeof(EditTeamNewModel), nameof(SCSaveTeam), this, msg))
            editing = false;
    }

    public void SCTeamUpdate(msg.SCTeamUpdate msg) { }

    public void CSSaveTeam(bool isFight = false, int defendTeamId = 0) {
        editing = false;
    }

    public bool IsEditTeam() {
        return editing;
    }

    public void CancelEditTeamOperate() {
        editing = false;
    }

    public void DeleteEditTeamData() {
        editing = false;
    }

    public TeamData GetTeamData(int teamId) {
        if (!teams.TryGetValue(teamId, out var team))
            teams[teamId] = team = new TeamData { teamId = teamId, heroDict = Slots(heroes, teamId), troopDict = Slots(troops, teamId), artifactDict = Slots(artifacts, teamId) };
        return team;
    }

    public TeamData GetDefTeamData(int teamId) {
        return GetTeamData(teamId);
    }

    public TeamData GetShowTeamData(int teamId) {
        return GetTeamData(teamId);
    }

    public TeamData AutoFillHeroAndTroop(int teamId) {
        return GetTeamData(teamId);
    }

    public void CheckTeamInvalidHeroAndTroop(int teamId) { }

    public void FillItem(int teamId, int max) { }

    static Dictionary<int, int> Slots(Dictionary<int, Dictionary<int, int>> all, int teamId) {
        if (!all.TryGetValue(teamId, out var slots))
            all[teamId] = slots = new Dictionary<int, int>();
        return slots;
    }

    static List<int> TeamsWith(Dictionary<int, Dictionary<int, int>> all, int id) {
        var list = new List<int>();
        foreach (var team in all) {
            if (team.Value.ContainsValue(id))
                list.Add(team.Key);
        }
        return list;
    }

    public void SetTeamHeroInfo(int teamId, int position, int heroId, int troopLimitStar) {
        editing = true;
        Slots(heroes, teamId)[position] = heroId;
    }

    public void SetTeamTroopInfo(int teamId, int position, int troopId) {
        editing = true;
        Slots(troops, teamId)[position] = troopId;
    }

    public void SetTeamArtifactInfo(int teamId, int position, int artifactId) {
        editing = true;
        Slots(artifacts, teamId)[position] = artifactId;
    }

    public void SwitchTroopInfo(int teamId, int position, int otherPosition) {
        Switch(Slots(troops, teamId), position, otherPosition);
    }

    public void SwitchArtifactInfo(int teamId, int position, int otherPosition) {
        Switch(Slots(artifacts, teamId), position, otherPosition);
    }

    static void Switch(Dictionary<int, int> slots, int a, int b) {
        slots.TryGetValue(a, out int first);
        slots.TryGetValue(b, out int second);
        slots[a] = second;
        slots[b] = first;
    }

    public void SetTeamItemInfo(int teamId, Dictionary<int, int> itemDict) {
        editing = true;
        items[teamId] = itemDict == null ? new Dictionary<int, int>() : new Dictionary<int, int>(itemDict);
    }

    public void SetTeamName(int teamId, string name) {
        GetTeamData(teamId).TeamName = name;
    }

    /// <summary>The heroes of slots 1 to 5, null where a slot is empty.</summary>
    public List<HeroData> GetTeamHeroList(int teamId) {
        var slots = Slots(heroes, teamId);
        var list = new List<HeroData>();
        for (int position = 1; position <= 5; position++)
            list.Add(slots.TryGetValue(position, out int id) && id > 0 ? HeroModel.Instance.GetDataByKey(id) : null);
        return list;
    }

    /// <summary>The troops of slots 1 to 5, null where a slot is empty.</summary>
    public List<TroopData> GetTeamTroopList(int teamId) {
        var slots = Slots(troops, teamId);
        var list = new List<TroopData>();
        for (int position = 1; position <= 5; position++)
            list.Add(slots.TryGetValue(position, out int id) && id > 0 ? System.Array.Find(TroopModel.Instance.GetAllValues(), troop => troop.ID == id) : null);
        return list;
    }

    public List<ItemData> GetTeamItemList(int teamId) {
        var list = new List<ItemData>();
        foreach (var id in Slots(items, teamId).Keys)
            list.Add(ItemModel.Instance.GetDataByKey(id));
        return list;
    }

    public List<int> GetHeroInTeamList(int heroId, bool withDefend = true) {
        return TeamsWith(heroes, heroId);
    }

    public List<int> GetArtifactInTeamList(int artifactId, bool withDefend = true) {
        return TeamsWith(artifacts, artifactId);
    }

    public List<ArtifactData> GetBalanceSameRelationArtifact(int relation) {
        return new List<ArtifactData>();
    }

    public List<TroopData> GetBalanceSameRelationTroops(int relation) {
        return new List<TroopData>();
    }

    public bool GetTeamCostIsExceed(int teamId, int cost) {
        return false;
    }

    public bool GetBalanceTeamCostIsExceed(int teamId, int cost) {
        return false;
    }

    public void GetTeamFamiy(List<HeroData> heroList) { }

    public string GetAllianceWarTeamName(TeamType teamType) {
        return teamType.ToString();
    }

    bool InTeam(Dictionary<int, Dictionary<int, int>> all, int teamId, int id) {
        return all.TryGetValue(teamId, out var slots) && slots.ContainsValue(id);
    }

    public bool IsHeroInMineWarTeam(int heroId) {
        return mineWarTeamList.Exists(teamId => InTeam(heroes, teamId, heroId));
    }

    public bool IsArtifactInMineWarTeam(int artifactId) {
        return mineWarTeamList.Exists(teamId => InTeam(artifacts, teamId, artifactId));
    }

    public bool IsMineWarOtherTeamUsed(int teamId, int heroId, out int teamIndex) {
        teamIndex = mineWarTeamList.FindIndex(id => id != teamId && InTeam(heroes, id, heroId));
        return teamIndex >= 0;
    }

    public bool IsInAllianceWarDefTeam(int heroId, bool isMultipleSelect = true) {
        return InTeam(heroes, (int)TeamType.DefenceTeamWarFence, heroId);
    }

    public bool IsArtifactInAllianceWarDefTeam(int artifactId, bool isMultipleSelect) {
        return InTeam(artifacts, (int)TeamType.DefenceTeamWarFence, artifactId);
    }

    public bool IsAllianceWarAtkTeamUsed(int heroId) {
        return false;
    }

    public bool IsNewTournamentAtkTeamUsed(int teamId, int heroId, out int serverid) {
        serverid = 0;
        return false;
    }

    public bool IsNewTournamentDefTeamUsed(int teamId, int heroId, out int serverid) {
        serverid = 0;
        return false;
    }

    public bool ArtifactInNewToutnamentAtkTeam(int artifactId) {
        return false;
    }

    public bool ArtifactInNewToutnamentDefTeam(int artifactId) {
        return false;
    }

    public void SetQuestChampionEventTeamUsedHero(List<int> record) {
        questChampionEventHeroRecord = record;
    }

    public bool IsQuestChampionEventTeamUsed(int heroId) {
        return questChampionEventHeroRecord.Contains(heroId);
    }

    public void SetQuestSuperElementTeamUsedHero(Dictionary<int, int> record) {
        questSuperElementHeroRecord = record;
    }

    public int GetQuestSuperElementTeamUsedTimes(int heroId) {
        questSuperElementHeroRecord.TryGetValue(heroId, out int times);
        return times;
    }

    public bool IsQuestSuperElementTeamUsed(int heroId, int maxCount) {
        return GetQuestSuperElementTeamUsedTimes(heroId) >= maxCount;
    }
}
