// Stand-in for the main client's open data of the edit-team windows: what a caller passes to
// WindowManager.ShowWindow when it opens the team editor of a mode.
using System;

public partial class EditTeamParamMain
{
    public int OpenEditTeamType, CombatLevelsID, teamId;
    public bool isFillItem;
    public object Data;
}

public partial class EditTeamParamWorldBoss
{
    public int teamId, difficulty;
    public bool isFillItem;
    public object Data;
}

public partial class EditTeamParamMineWar
{
    public int teamId;
}

public partial class EditTeamParamAllianceWar
{
    public long playerId;
    public int teamId;
    public bool clearTeam;
    public Action<TeamData> OnSendFight;
    public Action OnBeforeBattle, OnCloseWindow;
}

// A fight against a level: the team, its limits, the energy cost and the callbacks.
public partial class EditTeamParamBabylonTower
{
    public int CombatLevelsID, teamId, specialAttackSn, needToken, EnemyPowerNum;
    public bool isFillItem;
    public Action OnSendFight, OnBeforeBattle;
}

public partial class EditTeamParamByCondition
{
    public int CombatLevelsID, teamId, specialAttackSn, needToken, EnemyPowerNum;
    public bool isFillItem;
    public Action OnSendFight, OnBeforeBattle;
}

public partial class EditTeamParamByChampion
{
    public int CombatLevelsID, teamId, specialAttackSn, needToken, EnemyPowerNum;
    public bool isFillItem;
    public Action OnSendFight, OnBeforeBattle;
}

public partial class EditTeamParamByTalentItem
{
    public int CombatLevelsID, teamId, specialAttackSn, needToken, EnemyPowerNum;
    public bool isFillItem;
    public Action OnSendFight, OnBeforeBattle;
}

public partial class EditTeamParamTournament
{
    public int CombatLevelsID, teamId, specialAttackSn, needToken, EnemyPowerNum;
    public bool isFillItem;
    public Action OnSendFight, OnBeforeBattle;
    public int TournamentEditTeamType;
}
