// Stand-in for the main client's tower model; the hot assembly replaces its blessing list.
using System.Collections.Generic;
using wxb;

public partial class BabylonTowerModel : Singleton<BabylonTowerModel> {
    public List<int> GetBlessList() {
        return hotMgr.Fix<List<int>>(typeof(BabylonTowerModel), nameof(GetBlessList), this) ?? new List<int>();
    }
}
