// Stand-in for the main client's battle manager: whether a battle is on, as the hot battle manager sets it.
public partial class BattleManager {
    public bool IsInBattle { get; set; }
}
