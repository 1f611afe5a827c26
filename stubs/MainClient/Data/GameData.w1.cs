// Stand-in for the main client's game data: further members the hot windows read.
using System.Collections.Generic;

public partial class AllianceWarInfo
{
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
