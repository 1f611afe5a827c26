// Stand-in for the main client's main-screen system model; the hot assembly replaces its item lookup.
using UnityEngine;
using wxb;

public partial class MainSysModel : Singleton<MainSysModel> {
    public static RectTransform GetItemRectTransform(int startX, int startY) {
        return hotMgr.Fix<RectTransform>(typeof(MainSysModel), nameof(GetItemRectTransform), startX, startY);
    }
}
