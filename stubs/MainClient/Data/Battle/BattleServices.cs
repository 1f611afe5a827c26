// Stand-in for the main client's battle services: battle constants read from the constants
// table, the battle logger, and the battle enums the battle logic names.
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>Battle constants; Init reads them from ConfConstants by name.</summary>
    public static class GameConstants
    {
        public static List<int> powerAddSpeed = new List<int>();
        public static List<int> IMPACT_HURT_LIST = new List<int>();
        public static List<int> TipsAddList = new List<int>();
        public static List<int> DotBuffType = new List<int>();
        public static List<int> TROOP_TALENT_SKILL = new List<int>();
        public static List<int> GEM_BLESS = new List<int>();
        public static List<int> DRAGON_FAMILY_LIST = new List<int>();
        public static List<int> DisableSelectTarget = new List<int>();
        public static List<int> IMPACT167_LIST = new List<int>();
        public static List<int> IMPACT_TAKE_EFFECT = new List<int>();
        public static List<int> POWER_MAX_BUFF_LIST = new List<int>();
        public static List<int> DRAGONSLAYER_GEM_MONSTER = new List<int>();
        public static List<int> DRAGONSLAYER_GEM_SKILL_AVG_RATE = new List<int>();
        public static List<int> DRAGONSLAYER_GEM_SKILL_FAST_RATE = new List<int>();
        public static List<int> DRAGONSLAYER_GEM_SKILL_SLOW_RATE = new List<int>();
        public static List<int> DRAGONSLAYER_GEM_SKILL_VFAST_RATE = new List<int>();
        public static int INIT_PVP_BUFF_ROUND_NUM;
        public static int INIT_3V3_BUFF_ROUND_NUM;
        public static float INIT_PVP_BUFF_VALUE;
        public static int MYTH_TITAN_DIFFICULT_HERO_IMPACT_SN;
        public static int MYTH_TITAN_USE_HERO_IMPACT_SN_ATK;
        public static int MYTH_TITAN_USE_HERO_IMPACT_SN_MANARCOVER;

        public static void Init()
        {
            foreach (var field in typeof(GameConstants).GetFields())
            {
                ConfConstants row = ConfConstants.Get(field.Name);
                if (row == null || string.IsNullOrEmpty(row.value))
                    continue;
                if (field.FieldType == typeof(List<int>))
                    field.SetValue(null, new List<int>(System.Array.ConvertAll(row.value.Split(','), int.Parse)));
                else
                    field.SetValue(null, System.Convert.ChangeType(row.value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>The battle logger; debug lines are written only while debugEnabled is set.</summary>
    public class BattleLogger
    {
        public bool debugEnabled;

        public bool isDebugEnabled() { return debugEnabled; }

        public void debug(string format, params object[] args)
        {
            if (debugEnabled)
                HotLog.Write("DEBUG", format, args);
        }

        public void info(string format, params object[] args) { HotLog.Write("INFO", format, args); }
        public void error(string format, params object[] args) { HotLog.Write("ERROR", format, args); }
    }

    public static class Loggers
    {
        public static readonly BattleLogger battleLogger = new BattleLogger();
    }

    /// <summary>Battle modes as the server numbers them in battleType.</summary>
    public enum PlayMode
    {
        PVE = 1,
        PVP = 2,
        SAINT_BOSS = 3,
        QUEST = 4,
        MONTH_CARD_RACE = 5,
        LEAGUE_WAR = 6,
        MINE_WAR = 7,
        BABEL_TOWER = 8,
        BEGINNERQUEST = 9,
        RAIDS = 10,
        WORLD_BOSS = 11,
        NEW_PVE = 12,
        BALANCE = 13,
        BABEL_TOWER_NEW = 14,
        INFINITE_TOWER = 15,
        FAMILY_QUEST = 16,
    }

    /// <summary>Battle type numbers compared with BattleLogicModel's int battle type.</summary>
    public static class BattleTypeEnum
    {
        public const int Normal = 1;
        public const int QualifyingArena = 2;
        public const int WorldBoss = 11;
        public const int worldboss = WorldBoss;
        public const int BattleTypeRune = 125;
        public const int BattleType126 = 126;
    }

    /// <summary>Detail log kinds of skills, sent with the battle result.</summary>
    public enum SkillLog
    {
        EFFECT_4 = 104,
        SUMMON_MINION = 149,
    }

    /// <summary>The gem colours; a hero's relation is one of them.</summary>
    public enum ElementType
    {
        ET_RED = 1,
        ET_GREEN = 2,
        ET_BLUE = 3,
        ET_PURPLE = 4,
        ET_YELLOW = 5,
        Max = 5,
    }

    public static class StaticConstants
    {
        public const int RANDOM_TEN = 10;
        public const int IntValue_30 = 30;
    }

    /// <summary>A board cell.</summary>
    public class EPoint
    {
        public int x;
        public int y;

        public EPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>Steps between two cells along the board's rows and columns.</summary>
        public static int distance(EPoint a, EPoint b)
        {
            return System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y);
        }
    }
}

namespace Hot_Project
{
    /// <summary>Replay recording switch of the main client.</summary>
    public static class MainBattleReplayManager
    {
        public static bool Open;
    }
}
