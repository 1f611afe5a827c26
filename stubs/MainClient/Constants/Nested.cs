// Stand-in for the main client's constant holders with nested groups, members as the code names them.

public static partial class TagEnum
{
    // Impact kinds of the alliance battle's skills, numbered as ConfImpact types. Revive is 18,
    // the project's ImpactType.REVIVE; the others take numbers no ImpactType member holds.
    public enum ImpactType
    {
        Impact18 = 18,
        Revive = 18,
        CutTime = 9001,
        PassiveCutTime = 9002,
        AddAttackRound = 9003,
        Invincibility = 9004,
        ResetMatching = 9005,
        RoleAddHP = 9006,
        RoleAtk = 9007,
        RoleDef = 9008,
        RoleMp = 9009,
        TimeImpactEnd = 9010,
    }

    public enum BulletType
    {
        Buqi1 = 1,
        Buqi2 = 2,
    }
}

public static partial class Constants
{
    public static class PowerExemptionMaps
    {
        public const int seaMap = 1;
        public const int snowMap = 2;
        public const int flameMap = 3;
        public const int marbleLock = 4;
    }

    public static class BattleConstant
    {
        public const int IDENTIFY_BOSS = 1;
    }
}

public static partial class ItemEnum
{
    public enum UseConsumablesType
    {
        NORMAL = 1,
    }
}

// Hero sns that the guide points at.
public static partial class GuideId
{
    public const int Guide_Hero0 = 1;
    public const int Guide_Hero1 = 2;
    public const int Guide_Hero2 = 3;
    public static readonly int[] Guide_HeroList = { Guide_Hero0, Guide_Hero1, Guide_Hero2 };
}

public static partial class BattleConst
{
    // Name of a talent's particle; {0} is the talent effect's suffix number.
    public const string TALENT_UI_SN_ONE = "TALENT_UI_SN_ONE_{0}";
}
