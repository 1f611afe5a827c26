/// <summary>
/// Marks where a reward came from: box (1) or global (2).
/// </summary>
public enum FromRewardType {
    FromBoxReward = 1,
    FromGlobalReward = 2,
}
