// Stand-in for the main client's ranking model; the hot assembly replaces its mine ranking members.
using wxb;

public partial class RankModel : Singleton<RankModel> {
    public void SCMineRanking(msg.SCMineRanking obj) {
        hotMgr.TryFix(typeof(RankModel), nameof(SCMineRanking), this, obj);
    }

    public void SetMineCollectNumber(long num) {
        hotMgr.TryFix(typeof(RankModel), nameof(SetMineCollectNumber), this, num);
    }
}
