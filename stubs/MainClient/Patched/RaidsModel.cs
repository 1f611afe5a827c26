// Stand-in for the main client's tournament model; the hot assembly replaces its team and state reads.
using wxb;

public partial class RaidsModel : Singleton<RaidsModel> {
    public bool IsRankLootCheckPlayerInfo => hotMgr.Fix<bool>(typeof(RaidsModel), "get_IsRankLootCheckPlayerInfo", this);
    public bool IsTournamentLogCheckPlayerInfo => hotMgr.Fix<bool>(typeof(RaidsModel), "get_IsTournamentLogCheckPlayerInfo", this);
    public bool IsTournamentReadyCheckPlayerInfo => hotMgr.Fix<bool>(typeof(RaidsModel), "get_IsTournamentReadyCheckPlayerInfo", this);
    public int DefTeamID => hotMgr.Fix<int>(typeof(RaidsModel), "get_DefTeamID", this);
    public int ATTTeamID => hotMgr.Fix<int>(typeof(RaidsModel), "get_ATTTeamID", this);
    public bool result => hotMgr.Fix<bool>(typeof(RaidsModel), "get_result", this);
    public int errorCode => hotMgr.Fix<int>(typeof(RaidsModel), "get_errorCode", this);
    public msg.DMatchInfo dMatchInfo => hotMgr.Fix<msg.DMatchInfo>(typeof(RaidsModel), "get_dMatchInfo", this);
    public msg.SCRaidContestInit mSCRaidContestInit => hotMgr.Fix<msg.SCRaidContestInit>(typeof(RaidsModel), "get_mSCRaidContestInit", this);

    public bool HeroInToutnamentTeam(int heroID) {
        return hotMgr.Fix<bool>(typeof(RaidsModel), nameof(HeroInToutnamentTeam), this, heroID);
    }

    public int GetToutnamentTeamID(int heroID) {
        return hotMgr.Fix<int>(typeof(RaidsModel), nameof(GetToutnamentTeamID), this, heroID);
    }

    public bool TroopInToutnamentTeam(int heroID) {
        return hotMgr.Fix<bool>(typeof(RaidsModel), nameof(TroopInToutnamentTeam), this, heroID);
    }

    public bool ArtifactInToutnamentTeam(int heroID) {
        return hotMgr.Fix<bool>(typeof(RaidsModel), nameof(ArtifactInToutnamentTeam), this, heroID);
    }
}
