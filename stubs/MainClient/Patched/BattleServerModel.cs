// Stand-in for the main client's battle server model: the ident of the latest battle request and
// the battle guid counter; the hot assembly replaces its battle replies.
using wxb;

public partial class BattleServerModel : Singleton<BattleServerModel> {
    public int ident;
    int guid;

    // The guid handed out is the ident of the request it goes with.
    public int GetGuid() {
        return ident = ++guid;
    }

    public void SCStageLevelBattle(msg.SCStageLevelBattle msg) {
        hotMgr.TryFix(typeof(BattleServerModel), nameof(SCStageLevelBattle), this, msg);
    }

    public void SCLeagueWarBattle(msg.SCLeagueWarBattle msg) {
        hotMgr.TryFix(typeof(BattleServerModel), nameof(SCLeagueWarBattle), this, msg);
    }

    public void SendBattleDataLocal(string token) {
        hotMgr.TryFix(typeof(BattleServerModel), nameof(SendBattleDataLocal), this, token);
    }
}
