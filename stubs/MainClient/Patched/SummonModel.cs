// Stand-in for the main client's summon model; the hot assembly replaces its window reopen and free count.
using wxb;

public partial class SummonModel : Singleton<SummonModel> {
    public void ReopenCurrentSummonWindow(int? index = null) {
        hotMgr.TryFix(typeof(SummonModel), nameof(ReopenCurrentSummonWindow), this, index);
    }

    public int GetFreeSummonNum() {
        return hotMgr.Fix<int>(typeof(SummonModel), nameof(GetFreeSummonNum), this);
    }
}
