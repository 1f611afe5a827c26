// Stand-in for small enums of the main client: a zero for comparisons, edit-team ids, gem levels
// on the board, buff groups and data-collection event ids.
public enum UseforMath
{
    hzro = 0,
}

public static partial class FunctionUnLock
{
    /// <summary>Team ids of the edit-team windows.</summary>
    public enum ETeamType
    {
        ET_Arena = 1,
        ET_RaidFive3v3Team = 2,
        BattleRoyaleAtk_1 = 3,
        BattleRoyaleAtk_2 = 4,
        BattleRoyaleAtk_3 = 5,
        BattleRoyaleDef_1 = 6,
        BattleRoyaleDef_2 = 7,
        BattleRoyaleDef_3 = 8,
    }
}

/// <summary>Level of a board gem: plain, area blast, colour blast.</summary>
public enum BoardCellLevel
{
    NORMAL_BOMB = 1,
    PACKAGE_BOMB = 2,
    MAGIC_BOMB = 3,
}

public enum BuffGroup
{
    buffGroup_updown = 1,
    OwnerUpDownAtk = 2,
    OwnerUpDownDef = 3,
}

public static partial class DCEvent
{
    public const int Summon_ClickSummonWildernessPipes = 1;
}

/// <summary>Level of a board cell as the dragon-gem quest reads it: a plain gem, or a dragon gem.</summary>
public enum ItemLevel
{
    NORMAL = 1,
    DRAGON_GEM = 4,
}
