// Stand-in for the main client's battle kinds: int constants the code compares with battle types,
// passes to the battle screen as "battleType" and uses as case labels; every spelling it names is one.

public static partial class BattleType
{
    public const int ALLIANCE_BATTLE = 1;
    public const int ALLIANCE_TITAN = 2;
    public const int Active = 3;
    public const int ActiveBabelLevel = 4;
    public const int ActiveBabelNewLevel = 5;
    public const int BALANCE_BATTLE = 6;
    public const int ChampionBattle = 7;
    public const int FAMILY_QUEST = 8;
    public const int FamilyQuest = 9;
    public const int InfiniteTower = 10;
    public const int MINE_BATTLE = 11;
    public const int NEWBIE_BATTLE = 12;
    public const int NEW_PVE_BATTLE = 13;
    public const int NewPVELevel = 14;
    public const int PVE_MAIN_LEVEL = 15;
    public const int PVE_NEWBIE_QUEST = 16;
    public const int PVE_QUEST = 17;
    public const int PVP = 18;
    public const int QUEST_ACTIVITY_LEVEL = 19;
    public const int QUEST_BABYLONTOWER = 20;
    public const int QUEST_BABYLONTOWER_NEW = 21;
    public const int QUEST_INFINITE_TOWER = 22;
    public const int QUEST_MONTH_RACE = 23;
    public const int Raids3V3 = 24;
    public const int STAGE_LEVEL = 25;
    public const int TITAN_BOSS = 26;
    public const int TOURNAMENT_BATTLE = 27;
    public const int TRIAL_MINE_BATTLE = 28;
    public const int WORLDBOSS_BATTLE = 29;
}
