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
    /// <summary>The teams edited since the last save.</summary>
    readonly HashSet<int> edited = new HashSet<int>();
    /// <summary>The teams as the server last sent them (2609) or took them (2611), and the teams sent and not yet answered.</summary>
    readonly Dictionary<int, TeamData> saved = new Dictionary<int, TeamData>();
    readonly List<TeamData> sent = new List<TeamData>();

    readonly Dictionary<int, TeamData> teams = new Dictionary<int, TeamData>();
    readonly Dictionary<int, Dictionary<int, int>> heroes = new Dictionary<int, Dictionary<int, int>>();
    readonly Dictionary<int, Dictionary<int, int>> troops = new Dictionary<int, Dictionary<int, int>>();
    readonly Dictionary<int, Dictionary<int, int>> artifacts = new Dictionary<int, Dictionary<int, int>>();

    public void SCSaveTeam(msg.SCSaveTeam msg) {
        if (msg.result)
            sent.ForEach(team => saved[team.teamId] = team);
        sent.Clear();
        if (!hotMgr.TryFix(typeof(EditTeamNewModel), nameof(SCSaveTeam), this, msg))
            edited.Clear();
    }

    /// <summary>The server's teams take their slots, items and name.</summary>
    public void SCTeamUpdate(msg.SCTeamUpdate msg) {
        foreach (var team in msg.teams) {
            TeamData data = GetTeamData(team.teamType);
            data.heroDict.Clear();
            data.troopDict.Clear();
            data.artifactDict.Clear();
            foreach (var item in team.items) {
                data.heroDict[item.positionId] = item.heroId;
                data.troopDict[item.positionId] = item.troopId;
                data.artifactDict[item.positionId] = item.equipmentId;
            }
            data.itemList = new List<int>(team.itemSns);
            data.TeamName = team.teamName;
            saved[team.teamType] = Copy(data, new TeamData { teamId = team.teamType });
        }
    }

    /// <summary>Sends the edited teams, each with its filled slots and items, and the defence team.</summary>
    public void CSSaveTeam(bool isFight = false, int defendTeamId = 0) {
        var save = new msg.CSSaveTeam { defendTeam = defendTeamId };
        foreach (int teamId in edited) {
            TeamData data = GetTeamData(teamId);
            var team = new msg.DTeam { teamType = teamId, itemSns = new List<int>(data.itemList), teamName = data.TeamName };
            for (int position = 1; position <= 5; position++) {
                if (data.heroDict.TryGetValue(position, out int heroId) && heroId > 0) {
                    data.troopDict.TryGetValue(position, out int troopId);
                    data.artifactDict.TryGetValue(position, out int artifactId);
                    team.items.Add(new msg.DTeamItem { positionId = position, heroId = heroId, troopId = troopId, equipmentId = artifactId });
                }
            }
            save.teams.Add(team);
            sent.Add(Copy(data, new TeamData { teamId = teamId }));
        }
        if (defendTeamId > 0)
            DefendTeamId = defendTeamId;
        edited.Clear();
        Net.Send(save);
    }

    public bool IsEditTeam() {
        return edited.Count > 0;
    }

    /// <summary>Ends the slot operation; the team's edits stay until saved or deleted.</summary>
    public void CancelEditTeamOperate() {
        OperateTeamId = OperatePosition = OperateDataId = 0;
    }

    /// <summary>The edited teams take back the slots, items and name the server last sent.</summary>
    public void DeleteEditTeamData() {
        foreach (int teamId in edited)
            Copy(saved.TryGetValue(teamId, out var team) ? team : new TeamData(), GetTeamData(teamId));
        edited.Clear();
    }

    // Gives `to` the slots, items and name of `from`.
    static TeamData Copy(TeamData from, TeamData to) {
        foreach (var (source, target) in new[] { (from.heroDict, to.heroDict), (from.troopDict, to.troopDict), (from.artifactDict, to.artifactDict) }) {
            target.Clear();
            foreach (var slot in source)
                target[slot.Key] = slot.Value;
        }
        to.itemList = new List<int>(from.itemList);
        to.TeamName = from.TeamName;
        return to;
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

    // Marks the team edited and has the open team windows redraw it.
    void Edited(int teamId) {
        edited.Add(teamId);
        NotificationManager.Instance.Notify("ApplicationCMD_REFRESH_EDIT_TEAM");
    }

    /// <summary>Puts the hero in the slot with a held troop of its relation, of at most troopLimitStar
    /// and in no other slot of the team; hero 0 empties the slot.</summary>
    public void SetTeamHeroInfo(int teamId, int position, int heroId, int troopLimitStar) {
        var troopSlots = Slots(troops, teamId);
        troopSlots.Remove(position);
        HeroData hero = HeroModel.Instance.GetDataByKey(heroId);
        if (hero == null) {
            Slots(heroes, teamId).Remove(position);
            Slots(artifacts, teamId).Remove(position);
        } else {
            Slots(heroes, teamId)[position] = heroId;
            TroopData troop = TroopModel.Instance.GetSameRelationTroops(hero.ConfHero.relation).Find(t => t.ConfTroops.star <= troopLimitStar && !troopSlots.ContainsValue(t.ID));
            if (troop != null)
                troopSlots[position] = troop.ID;
        }
        Edited(teamId);
    }

    public void SetTeamTroopInfo(int teamId, int position, int troopId) {
        Slots(troops, teamId)[position] = troopId;
        Edited(teamId);
    }

    public void SetTeamArtifactInfo(int teamId, int position, int artifactId) {
        Slots(artifacts, teamId)[position] = artifactId;
        Edited(teamId);
    }

    public void SwitchTroopInfo(int teamId, int position, int otherPosition) {
        Switch(Slots(troops, teamId), position, otherPosition);
        Edited(teamId);
    }

    public void SwitchArtifactInfo(int teamId, int position, int otherPosition) {
        Switch(Slots(artifacts, teamId), position, otherPosition);
        Edited(teamId);
    }

    static void Switch(Dictionary<int, int> slots, int a, int b) {
        slots.TryGetValue(a, out int first);
        slots.TryGetValue(b, out int second);
        slots[a] = second;
        slots[b] = first;
    }

    /// <summary>The team's items are the filled slots 1 to 4 of the given slots, in order.</summary>
    public void SetTeamItemInfo(int teamId, Dictionary<int, int> itemDict) {
        List<int> list = GetTeamData(teamId).itemList;
        list.Clear();
        for (int position = 1; itemDict != null && position <= 4; position++)
            if (itemDict.TryGetValue(position, out int id) && id > 0)
                list.Add(id);
        Edited(teamId);
    }

    public void SetTeamName(int teamId, string name) {
        GetTeamData(teamId).TeamName = name;
        Edited(teamId);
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
        return GetTeamData(teamId).itemList.ConvertAll(ItemModel.Instance.GetDataByKey);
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
