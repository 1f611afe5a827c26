// Stand-in for the main client's screen ids.
public static partial class ScreenID {
    public const int Login = 1, Battle = 2, Home = 3, WorldMap = 4, QuestMap = 6, AllianceWarMap = 11;
}
