/*
 * Defines a fixed catalogue of random-event descriptors and a formatter for them. Each descriptor
 * pairs an integer reason code with a Chinese label and an ordered list of parameter key names.
 * `builtStr` turns a descriptor plus positional arguments into one line of the form "reason:label
 * [key=value ,key=value]". The descriptors are public static fields, so every caller shares the
 * same instances.
 */
using System.Text;

namespace Hot_Project
{
    /// <summary>
    /// The reason codes run from 1 to 43 in declaration order, with no gaps or repeats. The fields
    /// are not readonly, so any code can replace a descriptor at run time.
    /// </summary>
    public class BattleRandomType
    {
        
        /// <summary>
        /// The key names only label argument positions: a later `builtStr(a, b)` call pairs `a`
        /// with "x" and `b` with "y".
        /// </summary>
        public static BattleRandomClass INIT_JEWEL = new BattleRandomClass(1, "初始化宝石", "x", "y");
        public static BattleRandomClass MOVE_TO_LAST = new BattleRandomClass(2, "移动到队列尾, 并刷新消除块", "x", "y");
        public static BattleRandomClass SELECT_TARGET = new BattleRandomClass(3, "选择目标", "targetType", "allTargetSize", "isTargetNull");
        public static BattleRandomClass SELECT_FRIENDS = new BattleRandomClass(4, "选择友方", "targetType", "allTargetSize", "isMineNull", "onlyDead");
        public static BattleRandomClass RANDOMIZE = new BattleRandomClass(5, "随机数组打乱", "indexA", "arrSize");
        public static BattleRandomClass CHECK_DIE2 = new BattleRandomClass(6, "检测是否卡死", "i");

        public static BattleRandomClass CHECK_DIE2_CONTAIN =
            new BattleRandomClass(7, "检测是否卡死包含", "i", "index");

        /// <summary>
        /// "position" appears twice in this key list. `builtStr` pairs keys with arguments by
        /// index, so both entries are printed, each with its own argument.
        /// </summary>
        public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM = new BattleRandomClass(8, "是否成功, 使用道具对敌人释放技能", "monsterSn",
            "position", "skillSn", "impactEnemy", "targetEnemy", "position");

        public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM = new BattleRandomClass(9, "是否成功, 使用道具对自己释放技能", "monsterSn",
            "position", "skillSn", "impactFriend", "targetFriend", "position");

        public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_ENEMY = new BattleRandomClass(10, "是否成功, 对敌人释放技能", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster");

        public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_FRIEND = new BattleRandomClass(11, "是否成功, 对自己释放技能", "sn", "position",
            "skillSn", "impactFriend", "targetFriend", "position", "isMonseter");

        public static BattleRandomClass IS_HIT_SKILL_EFFECT_ENEMY = new BattleRandomClass(12, "是否命中, 对敌人释放技能", "monsterSn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster", "hit");

        public static BattleRandomClass IS_HIT_GRID = new BattleRandomClass(13, "是否命中, 地块撞击", "type", "x", "y", "monsterSn", "position",
            "totalHit", "amount");

        public static BattleRandomClass GRID_ATTACK = new BattleRandomClass(14, "地块撞击伤害", "type", "x", "y", "monsterSn", "position", "heroSn",
            "position", "atk", "def");

        public static BattleRandomClass SKILL_HURT_TARGET = new BattleRandomClass(15, "技能对敌方伤害", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster");

        public static BattleRandomClass SKILL_HURT_FRIEND = new BattleRandomClass(16, "技能对己方伤害", "sn", "position",
            "skillSn", "impactFriend", "targetFriend", "position", "isMonseter");

        public static BattleRandomClass COMMON_SKILL_HURT_FRIEND = new BattleRandomClass(17, "普通攻击技能对敌方伤害", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position");

        public static BattleRandomClass RANDOM_WEAKPOINT = new BattleRandomClass(18, "随机弱点", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position");

        public static BattleRandomClass RANDOM_COMBO = new BattleRandomClass(19, "combo随机控制", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position");

        public static BattleRandomClass RANDOM_COMBO_MATCH = new BattleRandomClass(20, "combo随机控制生成炸弹", "sn", "position",
            "skillSn", "impactEnemy", "targetEnemy", "position");

        public static BattleRandomClass RANDOM_HIT = new BattleRandomClass(21, "Impact技能随机追击目标", "sn");


        public static BattleRandomClass IS_HIT_COMMONATTACK = new BattleRandomClass(22, "是否命中, 普通攻击", "type", "x", "y", "monsterSn",
            "position", "totalHit", "amount");

        public static BattleRandomClass TALENT_HIT =
            new BattleRandomClass(23, "是否触发天赋技能", "sn", "position", "isMonster", "talentSkillId", "talentSkillLv"
            );

        public static BattleRandomClass IS_DODGE_SKILL_ENEMY = new BattleRandomClass(24, "是否闪避技能", "attackSn", "position",
            "skillSn", "targetSn", "position", "isMonster", "hit");

        public static BattleRandomClass EQUIPMENT_HIT =
            new BattleRandomClass(25, "是否触发神器技能", "sn", "position", "isMonster", "equipmentSkillId"
            );

        public static BattleRandomClass UNHURT_BUFF_HIT =
            new BattleRandomClass(26, "是否触107免伤技能", "sn", "position", "isMonster", "equipmentSkillId"
            );

        /// <summary>
        /// With no keys, `paramKeys` arrives as an empty array rather than null. `builtStr(anyArg)`
        /// then yields "27:label []", and the arguments themselves are dropped.
        /// </summary>
        public static BattleRandomClass CHANGE_MATCHITEM_COLOR = new BattleRandomClass(27, "随机变换消除快颜色");

        public static BattleRandomClass
            SKILL_RANDOM_IMPACT = new BattleRandomClass(28, "技能三选一技能");

        public static BattleRandomClass RANGER_HIT = new BattleRandomClass(29, "是否触发游侠技能", "sn", "position", "isMonster",
            "SkillId");

        public static BattleRandomClass RANDOM_CLEAR_BUFF = new BattleRandomClass(30, "随机清除单个buff", "sn", "SkillId");
        public static BattleRandomClass RANDOM_USE_MANASKILL = new BattleRandomClass(31, "随机使用manalevel技能", "sn");
        /// <summary>
        /// This key name is plain Chinese text; it is printed verbatim before "=" like any other
        /// key.
        /// </summary>
        public static BattleRandomClass RANDOM_BEBOUND = new BattleRandomClass(32, "随机出发反弹", "被击者sn");

        public static BattleRandomClass RANGER_TROOP_HIT = new BattleRandomClass(33, "是否触发士兵游侠技能", "sn", "position", "isMonster");

        public static BattleRandomClass
            RANDOM_SUMMON_MINION = new BattleRandomClass(34, "随机召唤傀儡", "minePos", "targetPos");
        public static BattleRandomClass
            RANDOM_STEAL_BUFF = new BattleRandomClass(35, "随机偷取一个buff", "minePos", "targetPos");
        
        //============================= 随机强化棋子 ================================
        public static BattleRandomClass
            RANDOM_Enhance_Item = new BattleRandomClass(36, "随机强化棋子", "sn");

        public static BattleRandomClass RANDOM_Buff_EXPIRED_USE_SKILL = new BattleRandomClass(37, "buff到期，随机释放一个技能", "sn");
        public static BattleRandomClass RANDOM_BUFF_TRANSFER_FRIEND = new BattleRandomClass(38, "182类型buff持续期被击杀，随机转移给一个友方", "sn");
        
        public static BattleRandomClass RANDOM_CHOOSE_ONE_CELL = new BattleRandomClass(39, "随机选择一个棋子", "reason","impactSn","impactType");
        public static BattleRandomClass IS_SUCCESS_GEN_GEM =
            new BattleRandomClass(40, "随机触发屠龙宝石技能", "mineSn", "isEnemy", "minePos");
        public static BattleRandomClass RANDOM_FRIEND_MINION_TO_COPY =
            new BattleRandomClass(41, "随机一个傀儡，并复制", "mineSn", "isEnemy", "minePos", "totalMinionCount");
        public static BattleRandomClass RANDOM_GEM_SKILL_TARGET =
            new BattleRandomClass(42, "屠龙宝石随机选取一个敌人攻击", "orderX", "orderY", "isEnemy", "skillId");
        public static BattleRandomClass RANDOM_One_Enemy =
            new BattleRandomClass(43, "治疗过量，选取一个敌人造成伤害", "isEnemy", "curedHuman", "overflow");
    }

    /// <summary>
    /// Immutable in practice only by convention: the public fields can be rewritten after
    /// construction, and `builtStr` reads them on every call.
    /// </summary>
    public class BattleRandomClass
    {
        public int reason;
        public string typeName;
        /// <summary>
        /// Ordered parameter names; index i names the i-th argument passed to `builtStr`.
        /// </summary>
        public string[] keys;

        /// <summary>
        /// `params` lets callers list key names inline. If a caller passes an existing `string[]`
        /// instead, that same array becomes `keys`.
        /// </summary>
        public BattleRandomClass(int reason, string typeName, params string[] paramKeys)
        {
            this.reason = reason;
            this.typeName = typeName;
            keys = paramKeys;
        }

        public string getTypeName()
        {
            return typeName;
        }

        /// <summary>
        /// Formats one log line. Example: `RANDOMIZE.builtStr(3, 10)` gives "5:随机数组打乱 [indexA=3
        /// ,arrSize=10]". Arguments past the last key are ignored. Keys past the last argument are
        /// left out.
        /// </summary>
        public string builtStr(params object[] args)
        {
            // A call with no arguments produces an empty string, without even the reason prefix.
            // This holds even for key-less descriptors.
            if (args == null || args.Length == 0) return "";
            
            StringBuilder sb = new StringBuilder("");
            sb.Append(reason);
            sb.Append(":");
            sb.Append(getTypeName());
            sb.Append(" [");
            // A descriptor without keys closes the bracket at once, giving "reason:label []"
            // whenever at least one argument was supplied.
            if (keys == null || keys.Length == 0)
            {
                sb.Append("]");
                return sb.ToString();
            }
            int keySize = keys.Length;
            for (int i = 0; i < keySize; i++)
            {
                string key = keys[i];
                // Only keys that have a matching argument are written. So
                // `SELECT_TARGET.builtStr(1)` prints just "targetType=1".
                if (i < args.Length)
                {
                    string value = args[i].ToString();
                    // The " ," separator goes before every pair except the first. This relies on
                    // argument 0 always being present, which the empty-args check above
                    // guarantees.
                    if (i == 0)
                    {
                        sb = sb.Append(key + "=" + value);
                    }
                    else
                    {
                        sb = sb.Append(" ," + key + "=" + value);
                    }
                }
            }

            sb.Append("]");
            return sb.ToString();
        }

    }
}
