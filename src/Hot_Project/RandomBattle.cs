/*
 * Battle randomness runs through one shared generator, with integer codes for target selection
 * rules. InitRandomSeed must run before any draw, since every draw method uses the generator it
 * creates. Counted draws number themselves through a shared counter. The overload that takes a
 * randomType also records its reason, the seed and that number in the battle result log, and can
 * print them to the error log.
 */
using System;
namespace Hot_Project
{
    public class RandomBattle
    {
        /// <summary>
        /// Counts draws made through GetRandomValueRun and the logged overload since the last
        /// InitRandomSeed. The unbounded and min/max overloads do not advance it.
        /// </summary>
        static int randomNum;
        static XRandom recordRandom;

        /// <summary>
        /// Kept so the logged overload can report it. It is cast to int there, so only the low 32
        /// bits of a larger seed are recorded.
        /// </summary>
        public static long RandomSeed;

        static string log;

        public static void InitRandomSeed(long seed = 0)
        {
            // Resetting the counter together with the generator restarts the numbering at 1 for
            // each new seed.
            randomNum = 0;
            RandomSeed = seed;
            recordRandom = new XRandom(RandomSeed);
        }

        public static int GetRandomValue()
        {
            return recordRandom.nextInt();
        }

        public static int GetRandomValueRun(int maxValue)
        {
            // Advances the shared counter like the logged overload, but writes nothing to either
            // log.
            randomNum++;
            return recordRandom.nextInt(maxValue);
        }

        public static int GetRandomValue(int maxValue, BattleLogic.BattleRandomClass randomType, params object[] msgParam)
        {
            randomNum++;
            int result = recordRandom.nextInt(maxValue);
            // The message is formatted only when fight logging is on, and it is kept in the static
            // log field.
            if (GameConfigManager.Instance.IsFightingMsgLog)
            {
                log = string.Format ("使用随机==========> {0}. randResult:{1}, range:[{2}, {3}], info: {4}", randomNum, result, 0, maxValue, randomType.builtStr(msgParam));
                Log.Error (log);
            }

            // Written whether or not the flag is on. For example, the third counted draw after
            // seed 7 records {reason, 7, 3}.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultLog(BattleLogType.Random, new int[]{randomType.reason, (int)RandomSeed, randomNum});
            return result;
        }

        public static int GetRandomValue(int minValue, int maxValue)
        {
            // Shifts a zero-based draw by minValue: with min 5 and max 10, this returns nextInt(5)
            // + 5.
            return recordRandom.nextInt(maxValue - minValue) + minValue;
        }
    }

    /// <summary>
    /// Integer codes for target selection. No constant uses 19.
    /// </summary>
    public class SelectTargetType
    {
        public const int SELECT_ENEMY_ONE = 1; //随机选择一个敌方，每次选择都重新随机，可以选择已选择过的敌人
        public const int SELECT_ENEMY_NEAR_HALF = 2; //随机选择半数近敌，设定范围：战士15格，弓手30格，辅助30格，距离根据不同范围选择最近的目标，目标数为向上取整的半数

        public const int SELECT_ENEMY_ALL = 3; //选择所有敌方
        public const int SELECT_MINE_ONE = 4; //随机选择一个友方
        public const int SELECT_MINE_NEAR = 5; //选择最近的一个友方
        public const int SELECT_MINE_ALL = 6; //选择所有友方

        public const int SELECT_ENEMY_NEAR_ONE = 7; //选择最近的一个敌方
        public const int SELECT_HP_HIGH = 8; //选择生命值高（绝对值）敌人
        public const int SELECT_HP_LOW = 9; //选择生命值低（绝对值）敌人
        public const int SELECT_POW_HIGH = 10; //选择战力高的敌人
        public const int SELECT_POW_LOW = 11; //选择战力低的敌人

        public const int SELECT_RED = 12; //对红色角色释放技能
        public const int SELECT_GREEN = 13; //对绿色角色释放技能
        public const int SELECT_BLUE = 14; //对蓝色角色释放技能
        public const int SELECT_PURPLE = 15; //对紫色角色释放技能
        public const int SELECT_GOLD = 16; //对金色角色释放技能

        public const int MATCH3 = 17;
        public const int RANDOM_HIT = 18;
        public const int RANDOM_HIT_ADDBUFF = 20;
        public const int RANDOM_HIT_HAVE_MINION = 21;

        public const int TWO_SIDE_HIT = 22;//两侧战斗小弟
        public const int STUNED_HIT = 23;//眩晕战斗小弟

        public const int ALL_FRIEND = 24;//全体小弟

        public const int HAVE_BUFF_GROUP139 = 25;//选中任意一个带有bufffamily为139buff的角色

        /// <summary>
        /// 敌方语意目标随机技能（非safetarget)
        /// </summary>
        public const int RANDOM_OTHER_TARGET = 26;


        /// <summary>
        /// 敌方生命低于50%的随机角色
        /// </summary>
        public const int LESS_50P_HP = 27;

        public const int RANDOM_SELECT_FIVE = 28;

        public const int RANDOM_SELECT_Three = 29; //对敌方随机选择三个
        public const int RANDOM_ALIVE_FRIEND = 30;
        public const int MAX_ATK_FRIEND = 31;
        public const int RANDOM_ALIVE_ENEMY = 32;

        public const int SELECT_ONE_FRIEND = 33;//选择一个友方可以包括自己

        /// <summary>
        /// 选择所有patronId等于自身instanceId的小弟
        /// </summary>
        public const int SELECT_MINION_GODFATHER = 34;

        /// <summary>
        /// 选择被小弟克制的敌人
        /// </summary>
        public const int SELECT_ENEMIES_HAVE_MINION = 35;
    }
}
