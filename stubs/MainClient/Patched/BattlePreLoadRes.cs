// Stand-in for the main client's battle resource preloader; the hot assembly replaces its loads.
using System;
using wxb;

public partial class BattlePreLoadRes {
    public static void preLoadRes4Pvp(int teamId, msg.DMatchInfo matchInfo, Action<float, int> _onProgress, Action<int, int> downloadProgress, Action<bool> _onFinish, bool isAllianceWar) {
        if (!hotMgr.TryFix(typeof(BattlePreLoadRes), nameof(preLoadRes4Pvp), teamId, matchInfo, _onProgress, downloadProgress, _onFinish, isAllianceWar))
            _onFinish?.Invoke(true);
    }

    public static void preLoadRes4Mine(int teamId, msg.DMineMatchInfo matchInfo, Action<float, int> _onProgress, Action<int, int> downloadProgress, Action<bool> _onFinish, bool isAllianceWar) {
        if (!hotMgr.TryFix(typeof(BattlePreLoadRes), nameof(preLoadRes4Mine), teamId, matchInfo, _onProgress, downloadProgress, _onFinish, isAllianceWar))
            _onFinish?.Invoke(true);
    }

    public static void preLoadRes(int teamId, int levelId, Action<float, int> _onProgress, Action<int, int> downloadProgress, Action<bool> _onFinish, bool checkAsset = false) {
        if (!hotMgr.TryFix(typeof(BattlePreLoadRes), nameof(preLoadRes), teamId, levelId, _onProgress, downloadProgress, _onFinish, checkAsset))
            _onFinish?.Invoke(true);
    }

    public static void StopLoad() {
        hotMgr.TryFix(typeof(BattlePreLoadRes), nameof(StopLoad));
    }
}
