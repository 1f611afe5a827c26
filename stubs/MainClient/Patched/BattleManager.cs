// Stand-in for the main client's battle manager; the hot assembly replaces its enemy skill rate.
using wxb;

public partial class BattleManager {
    public static void SetEnemySkillRate(double rate) {
        hotMgr.TryFix(typeof(BattleManager), nameof(SetEnemySkillRate), rate);
    }
}
