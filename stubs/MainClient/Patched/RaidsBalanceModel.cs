// Stand-in for the main client's balance tournament model; the hot assembly replaces its team reads.
using wxb;

public partial class RaidsBalanceModel : Singleton<RaidsBalanceModel> {
    public msg.SCRaceBalanceInit mSCRaceBalanceInit => hotMgr.Fix<msg.SCRaceBalanceInit>(typeof(RaidsBalanceModel), "get_mSCRaceBalanceInit", this);
    public int BanDefTeamID => hotMgr.Fix<int>(typeof(RaidsBalanceModel), "get_BanDefTeamID", this);
    public int BanAtkTeamID => hotMgr.Fix<int>(typeof(RaidsBalanceModel), "get_BanAtkTeamID", this);

    public bool HeroInBalanceTeam(int heroID) {
        return hotMgr.Fix<bool>(typeof(RaidsBalanceModel), nameof(HeroInBalanceTeam), this, heroID);
    }

    public bool TroopInBalanceTeam(int troopID) {
        return hotMgr.Fix<bool>(typeof(RaidsBalanceModel), nameof(TroopInBalanceTeam), this, troopID);
    }

    public bool ArtifactInBalanceTeam(int artifactID) {
        return hotMgr.Fix<bool>(typeof(RaidsBalanceModel), nameof(ArtifactInBalanceTeam), this, artifactID);
    }

    public int GetBalanceTeamID(int heroID) {
        return hotMgr.Fix<int>(typeof(RaidsBalanceModel), nameof(GetBalanceTeamID), this, heroID);
    }
}
