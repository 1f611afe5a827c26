// Stand-in for the main client's reward kinds that a bonus type names, beside CommonRewardType's.

public enum RewardType
{
    Resource = 5,
    GUILD_WARRIORS_CONTRIBUTION_TYPE = 6,
}
