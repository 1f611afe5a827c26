/*
 * Turns each kind of battle random draw into a text label. The enum names the draw, and a static
 * BattleRandomClass of the same name holds its number, a type name and the names of the values
 * that go with it. BattleRandomTypeInfo.BuildStr finds that instance through a dictionary it
 * builds on its first call and keeps afterwards. It then has BattleRandomClass.builtStr pair those
 * names with the caller's arguments by position, giving text such as "1:name [x=3 ,y=5]". A
 * separate class groups four fixed integer timing values.
 */
namespace Hot_Project.BattleLogic {
   /// <summary>
   /// Each value's number is the code of one reason for a battle random draw. The BattleRandomClass
   /// field of the same name below is built with that same number. A new value therefore needs a
   /// matching field with an equal number, plus an Add line in BuildStr, before it can be formatted
   /// at all.
   /// </summary>
   public enum BattleRandomType {
      /// <summary>
      /// 初始化宝石
      /// </summary>
      INIT_JEWEL = 1,
      /// <summary>
      /// 消除完成后，刷新队列尾部英雄
      /// </summary>
      MOVE_TO_LAST = 2,
      /// <summary>
      /// 选择目标
      /// </summary>
      SELECT_TARGET = 3,
      /// <summary>
      /// 选中友方
      /// </summary>
      SELECT_FRIENDS = 4,
      /// <summary>
      /// 随机数组打乱
      /// </summary>
      RANDOMIZE = 5,
      /// <summary>
      /// 打乱英雄移动过程中是否会卡死
      /// </summary>
      CHECK_DIE2 = 6,
      /// <summary>
      /// 1.打乱英雄移动过程中是否会卡死 2.随机生成宝石时是否包含在卡死范围内
      /// </summary>
      CHECK_DIE2_CONTAIN = 7,
      /// <summary>
      /// 是否成功, 使用道具对敌人释放技能
      /// </summary>
      IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM = 8,
      /// <summary>
      /// 是否成功, 使用道具对自己释放技能
      /// </summary>
      IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM = 9,
      /// <summary>
      /// 是否成功, 对敌人释放技能
      /// </summary>
      IS_SUCCESS_SKILL_EFFECT_ENEMY = 10,
      /// <summary>
      /// 是否成功, 对自己释放技能
      /// </summary>
      IS_SUCCESS_SKILL_EFFECT_FRIEND = 11,
      /// <summary>
      /// 是否命中, 对敌人释放技能
      /// </summary>
      IS_HIT_SKILL_EFFECT_ENEMY = 12,
      /// <summary>
      /// 是否命中, 地砖撞击
      /// </summary>
      IS_HIT_GRID = 13,
      /// <summary>
      /// 地砖撞击伤害计算
      /// </summary>
      GRID_ATTACK = 14,
      /// <summary>
      /// 技能伤害计算 - 敌人
      /// </summary>
      SKILL_HURT_TARGET = 15,
      /// <summary>
      /// 技能伤害计算 - 验证
      /// </summary>
      SKILL_HURT_FRIEND = 16,
      /// <summary>
      /// 普通攻击技能伤害计算
      /// </summary>
      COMMON_SKILL_HURT_FRIEND = 17,
      /// <summary>
      /// 随机暴击点
      /// </summary>
      RANDOM_WEAKPOINT = 18,
      /// <summary>
      /// combo随机暴击点
      /// </summary>
      RANDOM_COMBO = 19,
      /// <summary>
      /// combo随机暴击点时matchnum
      /// </summary>
      RANDOM_COMBO_MATCH = 20,
      /// <summary>
      /// impact-random-hit
      /// </summary>
      RANDOM_HIT = 21,
      /// <summary>
      /// 是否命中, 普通攻击
      /// </summary>
      IS_HIT_COMMONATTACK = 22,
      /// <summary>
      /// 是否触发天赋技能
      /// </summary>
      TALENT_HIT = 23,
      /// <summary>
      /// 是否闪避
      /// </summary>
      IS_DODGE_SKILL_ENEMY = 24,
      /// <summary>
      /// 是否触发装备技能
      /// </summary>
      EQUIPMENT_HIT = 25,
      /// <summary>
      /// 是否触107免伤技能
      /// </summary>
      UNHURT_BUFF_HIT = 26,
      /// <summary>
      /// 随机变换消除快颜色
      /// </summary>
      CHANGE_MATCHITEM_COLOR = 27,
      /// <summary>
      /// 技能三选一技能
      /// </summary>
      SKILL_RANDOM_IMPACT = 28,
      /// <summary>
      /// 是否触发游侠技能
      /// </summary>
      RANGER_HIT = 29,
      /// <summary>
      /// 随机清除单个buff
      /// </summary>
      RANDOM_CLEAR_BUFF = 30,
      /// <summary>
      /// PlayerHero 使用 ManaSkill
      /// </summary>
      RANDOM_USE_MANASKILL = 31,
      /// <summary>
      /// 反弹概率
      /// </summary>
      RANDOM_BEBOUND = 32,
      /// <summary>
      /// 是否触发游侠技能
      /// </summary>
      RANGER_TROOP_HIT = 33,
      /// <summary>
      /// 召唤傀儡
      /// </summary>
      RANDOM_SUMMON_MINION = 34,
      /// <summary>
      /// 从敌方偷取一个buff
      /// </summary>
      RANDOM_STEAL_BUFF = 35,
      /// <summary>
      /// 随机强化棋子
      /// </summary>
      RANDOM_Enhance_Item = 36,
      /// <summary>
      /// buff到期，随机释放一个技能
      /// </summary>
      RANDOM_Buff_EXPIRED_USE_SKILL = 37,
      /// <summary>
      /// 凛冬军团 182 buff的持续者被击杀，随机将180buff转移给一个目标
      /// </summary>
      RANDOM_BUFF_TRANSFER_FRIEND = 38,
      /// <summary>
      /// impact 指定随机一个
      /// </summary>
      RANDOM_CHOOSE_ONE_CELL = 39,
      /// <summary>
      /// 随机触发屠龙宝石技能
      /// </summary>
      IS_SUCCESS_GEN_GEM = 40,
      /// <summary>
      /// 随机一个傀儡，并复制
      /// </summary>
      RANDOM_FRIEND_MINION_TO_COPY = 41,
      /// <summary>
      /// 屠龙宝石随机选取一个敌人攻击
      /// </summary>
      RANDOM_GEM_SKILL_TARGET = 42,
      /// <summary>
      /// 治疗过量，选取一个敌人造成伤害
      /// </summary>
      RANDOM_One_Enemy = 43,
      /// <summary>
      /// 条件选择
      /// </summary>
      ConditionRandom = 44,
      /// <summary>
      /// 技能的impact触发成功率随机
      /// </summary>
      ImpactRandomSuccess = 45,
      /// <summary>
      /// 技能的释放随机
      /// </summary>
      RandomSkillSuccess = 46,
      /// <summary>
      /// 是否技能失效, 对敌人释放技能
      /// </summary>
      IS_SKILL_INVALID = 47,
      /// <summary>
      /// 变换指定消除快颜色
      /// </summary>
      SPECIFY_CHANGE_MATCHITEM_COLOR = 48,
      /// <summary>
      /// 随机选择目标身上一个傀儡
      /// </summary>
      RANDOM_TARGET_ONE_MINION = 49,
      /// <summary>
      /// 随机触发生成特殊棋子技能
      /// </summary>
      IS_SUCCESS_GEN_SPECIAL_GEM = 50,
      /// <summary>
      /// 家族技能随机触发生成特殊棋子技能
      /// </summary>
      IS_SUCCESS_GEN_SPECIAL_GEM_FAMILY_SKILL = 51,
      /// <summary>
      /// 随机生成特殊棋子类型
      /// </summary>
      RANDOM_GEN_SPECIAL_GEM_TYPE = 52,
      /// <summary>
      /// 随机己方getPower()getMaxPower比值最大的数
      /// </summary>
      RANDOM_SELECT_MAX_VALUE = 53
   }

   /// <summary>
   /// Static registry that ties enum values to their descriptors and formats argument lists through
   /// them. Its only state is the shared lookup map.
   /// </summary>
   public class BattleRandomTypeInfo {

      /// <summary>
      /// Null until the first BuildStr call fills it, then reused for as long as the class is
      /// loaded. It keeps whichever instances the public fields below referred to at that moment,
      /// so reassigning a field later does not change what BuildStr prints.
      /// </summary>
      private static System.Collections.Generic.Dictionary<BattleRandomType, BattleRandomClass> infoMap = null;

      /// <summary>
      /// In each constructor, the first argument is the reason code and the second is the type name
      /// printed after it. The rest are the names given, in order, to the values a caller passes to
      /// BuildStr. Callers must pass values in this exact order, because builtStr matches them by
      /// index only. Example: INIT_JEWEL with args {3, 5} formats as "1:", then its type name, then
      /// " [x=3 ,y=5]".
      /// </summary>
      public static BattleRandomClass INIT_JEWEL = new BattleRandomClass(1, "初始化宝石", "x", "y");
      public static BattleRandomClass MOVE_TO_LAST = new BattleRandomClass(2, "移动到队列尾, 并刷新消除块", "x", "y");
      /// <summary>
      /// SELECT_TARGET and SELECT_FRIENDS name a target category, a candidate count and one or two
      /// flags. A call passing only two values prints only "targetType" and "allTargetSize".
      /// </summary>
      public static BattleRandomClass SELECT_TARGET = new BattleRandomClass(3, "选择目标", "targetType", "allTargetSize", "isTargetNull");
      public static BattleRandomClass SELECT_FRIENDS = new BattleRandomClass(4, "选择友方", "targetType", "allTargetSize", "isMineNull", "onlyDead");
      public static BattleRandomClass RANDOMIZE = new BattleRandomClass(5, "随机数组打乱", "indexA", "arrSize");
      public static BattleRandomClass CHECK_DIE2 = new BattleRandomClass(6, "检测是否卡死", "i");
      public static BattleRandomClass CHECK_DIE2_CONTAIN = new BattleRandomClass(7, "检测是否卡死包含", "i", "index");
      /// <summary>
      /// The key "position" appears twice here. builtStr never looks keys up by name, so both print
      /// as "position=", holding the values at index 1 and index 5.
      /// </summary>
      public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM = new BattleRandomClass(8, "是否成功, 使用道具对敌人释放技能", "monsterSn", "position", "skillSn", "impactEnemy", "targetEnemy", "position");
      public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM = new BattleRandomClass(9, "是否成功, 使用道具对自己释放技能", "monsterSn", "position", "skillSn", "impactFriend", "targetFriend", "position");
      public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_ENEMY = new BattleRandomClass(10, "是否成功, 对敌人释放技能", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster");
      public static BattleRandomClass IS_SUCCESS_SKILL_EFFECT_FRIEND = new BattleRandomClass(11, "是否成功, 对自己释放技能", "sn", "position", "skillSn", "impactFriend", "targetFriend", "position", "isMonseter");
      public static BattleRandomClass IS_HIT_SKILL_EFFECT_ENEMY = new BattleRandomClass(12, "是否命中, 对敌人释放技能", "monsterSn", "position", "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster", "hit");
      public static BattleRandomClass IS_HIT_GRID = new BattleRandomClass(13, "是否命中, 地块撞击", "type", "x", "y", "monsterSn", "position", "totalHit", "amount");
      /// <summary>
      /// GRID_ATTACK has nine keys, with "position" once after monsterSn and again after heroSn. A
      /// caller's arguments must follow this list exactly, or the values land under the wrong
      /// names.
      /// </summary>
      public static BattleRandomClass GRID_ATTACK = new BattleRandomClass(14, "地块撞击伤害", "type", "x", "y", "monsterSn", "position", "heroSn", "position", "atk", "def");
      public static BattleRandomClass SKILL_HURT_TARGET = new BattleRandomClass(15, "技能对敌方伤害", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster");
      public static BattleRandomClass SKILL_HURT_FRIEND = new BattleRandomClass(16, "技能对己方伤害", "sn", "position", "skillSn", "impactFriend", "targetFriend", "position", "isMonseter");
      public static BattleRandomClass COMMON_SKILL_HURT_FRIEND = new BattleRandomClass(17, "普通攻击技能对敌方伤害", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position");
      public static BattleRandomClass RANDOM_WEAKPOINT = new BattleRandomClass(18, "随机弱点", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position");
      public static BattleRandomClass RANDOM_COMBO = new BattleRandomClass(19, "combo随机控制", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position");
      public static BattleRandomClass RANDOM_COMBO_MATCH = new BattleRandomClass(20, "combo随机控制生成炸弹", "sn", "position", "skillSn", "impactEnemy", "targetEnemy", "position");
      public static BattleRandomClass RANDOM_HIT = new BattleRandomClass(21, "Impact技能随机追击目标", "sn");
      public static BattleRandomClass IS_HIT_COMMONATTACK = new BattleRandomClass(22, "是否命中, 普通攻击", "type", "x", "y", "monsterSn", "position", "totalHit", "amount");
      public static BattleRandomClass TALENT_HIT = new BattleRandomClass(23, "是否触发天赋技能", "sn", "position", "isMonster", "talentSkillId", "talentSkillLv");
      public static BattleRandomClass IS_DODGE_SKILL_ENEMY = new BattleRandomClass(24, "是否闪避技能", "attackSn", "position", "skillSn", "targetSn", "position", "isMonster", "hit");
      public static BattleRandomClass EQUIPMENT_HIT = new BattleRandomClass(25, "是否触发神器技能", "sn", "position", "isMonster", "equipmentSkillId");
      public static BattleRandomClass UNHURT_BUFF_HIT = new BattleRandomClass(26, "是否触107免伤技能", "sn", "position", "isMonster", "equipmentSkillId");
      /// <summary>
      /// Built with no keys. For any non-empty args, builtStr prints only the number, the type name
      /// and an empty " []", and ignores the argument values.
      /// </summary>
      public static BattleRandomClass CHANGE_MATCHITEM_COLOR = new BattleRandomClass(27, "随机变换消除快颜色");
      public static BattleRandomClass SKILL_RANDOM_IMPACT = new BattleRandomClass(28, "技能三选一技能");
      public static BattleRandomClass RANGER_HIT = new BattleRandomClass(29, "是否触发游侠技能", "sn", "position", "isMonster", "SkillId");
      public static BattleRandomClass RANDOM_CLEAR_BUFF = new BattleRandomClass(30, "随机清除单个buff", "sn", "SkillId");
      public static BattleRandomClass RANDOM_USE_MANASKILL = new BattleRandomClass(31, "随机使用manalevel技能", "sn");
      public static BattleRandomClass RANDOM_BEBOUND = new BattleRandomClass(32, "随机出发反弹", "被击者sn");
      public static BattleRandomClass RANGER_TROOP_HIT = new BattleRandomClass(33, "是否触发士兵游侠技能", "sn", "position", "isMonster");
      public static BattleRandomClass RANDOM_SUMMON_MINION = new BattleRandomClass(34, "随机召唤傀儡", "minePos", "targetPos");
      public static BattleRandomClass RANDOM_STEAL_BUFF = new BattleRandomClass(35, "随机偷取一个buff", "minePos", "targetPos");
      public static BattleRandomClass RANDOM_Enhance_Item = new BattleRandomClass(36, "随机强化棋子", "sn");
      public static BattleRandomClass RANDOM_Buff_EXPIRED_USE_SKILL = new BattleRandomClass(37, "buff到期，随机释放一个技能", "sn");
      public static BattleRandomClass RANDOM_BUFF_TRANSFER_FRIEND = new BattleRandomClass(38, "182类型buff持续期被击杀，随机转移给一个友方", "sn");
      public static BattleRandomClass RANDOM_CHOOSE_ONE_CELL = new BattleRandomClass(39, "随机选择一个棋子", "reason", "impactSn", "impactType");
      public static BattleRandomClass IS_SUCCESS_GEN_GEM = new BattleRandomClass(40, "随机触发屠龙宝石技能", "mineSn", "isEnemy", "minePos", "rate");
      public static BattleRandomClass RANDOM_FRIEND_MINION_TO_COPY = new BattleRandomClass(41, "随机一个傀儡，并复制", "mineSn", "isEnemy", "minePos", "totalMinionCount");
      public static BattleRandomClass RANDOM_GEM_SKILL_TARGET = new BattleRandomClass(42, "屠龙宝石随机选取一个敌人攻击", "orderX", "orderY", "isEnemy", "skillId");
      public static BattleRandomClass RANDOM_One_Enemy = new BattleRandomClass(43, "治疗过量，选取一个敌人造成伤害", "isEnemy", "curedHuman", "overflow");
      public static BattleRandomClass ConditionRandom = new BattleRandomClass(44, "条件选择,释放不同技能");
      public static BattleRandomClass ImpactRandomSuccess = new BattleRandomClass(45, "技能的impact触发成功率随机", "impactSn");
      public static BattleRandomClass RandomSkillSuccess = new BattleRandomClass(46, "随机触发技能释放", "impactSn");
      public static BattleRandomClass IS_SKILL_INVALID = new BattleRandomClass(47, "是否技能失效, 对敌人释放技能", "monsterSn", "position", "skillSn", "impactEnemy", "targetEnemy", "position", "isMonster", "hit");
      public static BattleRandomClass SPECIFY_CHANGE_MATCHITEM_COLOR = new BattleRandomClass(48, "变换指定消除快颜色");
      public static BattleRandomClass RANDOM_TARGET_ONE_MINION = new BattleRandomClass(49, "随机选择目标身上一个傀儡", "targetSn", "isEnemy", "targetPos", "totalMinionCount");
      public static BattleRandomClass IS_SUCCESS_GEN_SPECIAL_GEM = new BattleRandomClass(50, "随机触发生成特殊棋子技能", "rate");
      public static BattleRandomClass IS_SUCCESS_GEN_SPECIAL_GEM_FAMILY_SKILL = new BattleRandomClass(51, "家族技能随机触发生成特殊棋子技能", "rate");
      public static BattleRandomClass RANDOM_GEN_SPECIAL_GEM_TYPE = new BattleRandomClass(52, "随机生成特殊棋子类型", "type");
      public static BattleRandomClass RANDOM_SELECT_MAX_VALUE = new BattleRandomClass(53, "随机己方getPower()getMaxPower比值最大的数", "type");

      /// <summary>
      /// Returns the formatted label for a draw. When randomType has no entry in the map, the
      /// result is null. When args is null or empty, it is the empty string. Otherwise it is
      /// "reason:typeName [k=v ...]". args is handed on as the params array itself, not wrapped, so
      /// its elements line up one to one with the descriptor's keys.
      /// </summary>
      public static string BuildStr(BattleRandomType randomType, object[] args) {
         // The map is filled only on the first call. Dictionary.Add throws ArgumentException on a
         // repeated key, so each enum value may be added only once in this block.
         if (infoMap == null) {
            infoMap = new System.Collections.Generic.Dictionary<BattleRandomType, BattleRandomClass>();
            infoMap.Add(BattleRandomType.INIT_JEWEL, INIT_JEWEL);
            infoMap.Add(BattleRandomType.MOVE_TO_LAST, MOVE_TO_LAST);
            infoMap.Add(BattleRandomType.SELECT_TARGET, SELECT_TARGET);
            infoMap.Add(BattleRandomType.SELECT_FRIENDS, SELECT_FRIENDS);
            infoMap.Add(BattleRandomType.RANDOMIZE, RANDOMIZE);
            infoMap.Add(BattleRandomType.CHECK_DIE2, CHECK_DIE2);
            infoMap.Add(BattleRandomType.CHECK_DIE2_CONTAIN, CHECK_DIE2_CONTAIN);
            infoMap.Add(BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM, IS_SUCCESS_SKILL_EFFECT_ENEMY_ITEM);
            infoMap.Add(BattleRandomType.IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM, IS_SUCCESS_SKILL_EFFECT_FRIEND_ITEM);
            infoMap.Add(BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY, IS_SUCCESS_SKILL_EFFECT_ENEMY);
            infoMap.Add(BattleRandomType.IS_SUCCESS_SKILL_EFFECT_FRIEND, IS_SUCCESS_SKILL_EFFECT_FRIEND);
            infoMap.Add(BattleRandomType.IS_HIT_SKILL_EFFECT_ENEMY, IS_HIT_SKILL_EFFECT_ENEMY);
            infoMap.Add(BattleRandomType.IS_HIT_GRID, IS_HIT_GRID);
            infoMap.Add(BattleRandomType.GRID_ATTACK, GRID_ATTACK);
            infoMap.Add(BattleRandomType.SKILL_HURT_TARGET, SKILL_HURT_TARGET);
            infoMap.Add(BattleRandomType.SKILL_HURT_FRIEND, SKILL_HURT_FRIEND);
            infoMap.Add(BattleRandomType.COMMON_SKILL_HURT_FRIEND, COMMON_SKILL_HURT_FRIEND);
            infoMap.Add(BattleRandomType.RANDOM_WEAKPOINT, RANDOM_WEAKPOINT);
            infoMap.Add(BattleRandomType.RANDOM_COMBO, RANDOM_COMBO);
            infoMap.Add(BattleRandomType.RANDOM_COMBO_MATCH, RANDOM_COMBO_MATCH);
            infoMap.Add(BattleRandomType.RANDOM_HIT, RANDOM_HIT);
            infoMap.Add(BattleRandomType.IS_HIT_COMMONATTACK, IS_HIT_COMMONATTACK);
            infoMap.Add(BattleRandomType.TALENT_HIT, TALENT_HIT);
            infoMap.Add(BattleRandomType.IS_DODGE_SKILL_ENEMY, IS_DODGE_SKILL_ENEMY);
            infoMap.Add(BattleRandomType.EQUIPMENT_HIT, EQUIPMENT_HIT);
            infoMap.Add(BattleRandomType.UNHURT_BUFF_HIT, UNHURT_BUFF_HIT);
            infoMap.Add(BattleRandomType.CHANGE_MATCHITEM_COLOR, CHANGE_MATCHITEM_COLOR);
            infoMap.Add(BattleRandomType.SKILL_RANDOM_IMPACT, SKILL_RANDOM_IMPACT);
            infoMap.Add(BattleRandomType.RANGER_HIT, RANGER_HIT);
            infoMap.Add(BattleRandomType.RANDOM_CLEAR_BUFF, RANDOM_CLEAR_BUFF);
            infoMap.Add(BattleRandomType.RANDOM_USE_MANASKILL, RANDOM_USE_MANASKILL);
            infoMap.Add(BattleRandomType.RANDOM_BEBOUND, RANDOM_BEBOUND);
            infoMap.Add(BattleRandomType.RANGER_TROOP_HIT, RANGER_TROOP_HIT);
            infoMap.Add(BattleRandomType.RANDOM_SUMMON_MINION, RANDOM_SUMMON_MINION);
            infoMap.Add(BattleRandomType.RANDOM_STEAL_BUFF, RANDOM_STEAL_BUFF);
            infoMap.Add(BattleRandomType.RANDOM_Enhance_Item, RANDOM_Enhance_Item);
            infoMap.Add(BattleRandomType.RANDOM_Buff_EXPIRED_USE_SKILL, RANDOM_Buff_EXPIRED_USE_SKILL);
            infoMap.Add(BattleRandomType.RANDOM_CHOOSE_ONE_CELL, RANDOM_CHOOSE_ONE_CELL);
            infoMap.Add(BattleRandomType.IS_SUCCESS_GEN_GEM, IS_SUCCESS_GEN_GEM);
            infoMap.Add(BattleRandomType.RANDOM_FRIEND_MINION_TO_COPY, RANDOM_FRIEND_MINION_TO_COPY);
            infoMap.Add(BattleRandomType.RANDOM_GEM_SKILL_TARGET, RANDOM_GEM_SKILL_TARGET);
            infoMap.Add(BattleRandomType.RANDOM_One_Enemy, RANDOM_One_Enemy);
            infoMap.Add(BattleRandomType.ConditionRandom, ConditionRandom);
            infoMap.Add(BattleRandomType.ImpactRandomSuccess, ImpactRandomSuccess);
            infoMap.Add(BattleRandomType.RandomSkillSuccess, RandomSkillSuccess);
            infoMap.Add(BattleRandomType.IS_SKILL_INVALID, IS_SKILL_INVALID);
            infoMap.Add(BattleRandomType.SPECIFY_CHANGE_MATCHITEM_COLOR, SPECIFY_CHANGE_MATCHITEM_COLOR);
            infoMap.Add(BattleRandomType.RANDOM_TARGET_ONE_MINION, RANDOM_TARGET_ONE_MINION);
            infoMap.Add(BattleRandomType.IS_SUCCESS_GEN_SPECIAL_GEM, IS_SUCCESS_GEN_SPECIAL_GEM);
            infoMap.Add(BattleRandomType.IS_SUCCESS_GEN_SPECIAL_GEM_FAMILY_SKILL, IS_SUCCESS_GEN_SPECIAL_GEM_FAMILY_SKILL);
            infoMap.Add(BattleRandomType.RANDOM_GEN_SPECIAL_GEM_TYPE, RANDOM_GEN_SPECIAL_GEM_TYPE);
            infoMap.Add(BattleRandomType.RANDOM_SELECT_MAX_VALUE, RANDOM_SELECT_MAX_VALUE);
         }

         BattleRandomClass bClass;
         // TryGetValue is used instead of the indexer, so an enum value that was never added
         // produces null below rather than a KeyNotFoundException.
         if (infoMap.TryGetValue(randomType, out bClass)) {
            return bClass.builtStr(args);
         }
         return null;
      }
   }
   /// <summary>
   /// Describes one random-draw reason: its numeric code, a display name and the ordered names of
   /// the values logged with it. Instances are created as static fields of BattleRandomTypeInfo and
   /// shared by every BuildStr call.
   /// </summary>
   public class BattleRandomClass {
      public int reason;
      public string typeName;
      public string[] keys;
      /// <summary>
      /// paramKeys is stored without copying. Calling with no key arguments gives an empty array;
      /// passing a null literal as the only key argument stores null, which builtStr treats the
      /// same as empty.
      /// </summary>
      public BattleRandomClass(int reason, string typeName, params string[] paramKeys) {
         this.reason = reason;
         this.typeName = typeName;
         this.keys = paramKeys;
      }
      public string getTypeName() {
         return this.typeName;
      }
      /// <summary>
      /// Builds "reason:typeName [k0=v0 ,k1=v1 ...]" by walking the keys and pairing key i with
      /// args[i]. Keys past the end of args are skipped, and args past the last key are dropped.
      /// With keys {x, y} and args {7}, the text ends " [x=7]". With args {7, 8, 9}, it ends " [x=7
      /// ,y=8]".
      /// </summary>
      public string builtStr(params object[] args) {
         // With no arguments there is nothing to report. The empty string is returned, without
         // even the reason or the name.
         if (args == null || args.Length == 0) {
            return "";
         }
         // The reason is appended as the decimal text of the int, followed by a colon, the name,
         // and an opening bracket with a space before it.
         System.Text.StringBuilder sb = new System.Text.StringBuilder("");
         sb.Append(this.reason);
         sb.Append(":");
         sb.Append(this.getTypeName());
         sb.Append(" [");
         // A null or empty key list still closes the bracket. The label then ends with " []"
         // however many arguments were passed.
         if (this.keys == null || keys.Length == 0) {
            sb.Append("]");
            return sb.ToString();
         }
         int size = keys.Length;
         // The loop is bounded by the key count, not by args.Length. The check inside keeps it
         // from indexing past the end of a shorter args array.
         for (int i = 0; i < size; i++) {
            string key = this.keys[i];
            if (i < args.Length) {
               // Every element that gets used must be non-null, because calling ToString on a null
               // element throws NullReferenceException. Elements past the key count are never
               // touched.
               string value = args[i].ToString();
               // The first pair gets no separator. Each later pair is preceded by " ," (space
               // before the comma), and that is the exact spacing in the output.
               if (i == 0)
               {
                  sb = sb.Append(key + "=" + value);
               }
               else
                  sb = sb.Append(" ," + key + "=" + value);
               
            }
         }
         // Reached only when both keys and args are non-empty, so index 0 always matches. The
         // brackets therefore always enclose at least the first pair.
         sb.Append("]");
         return sb.ToString();
      }
   }

   /// <summary>
   /// Four fixed integer timing values grouped by name. They are static readonly rather than const,
   /// so code using them reads them at run time instead of having the numbers copied in at compile
   /// time.
   /// </summary>
   public class BattleValidateTimeConst {
      public static readonly int START_TIME = 900;
      public static readonly int MOVE_TIME = 1100;
      public static readonly int WAVE_TIME = 700;
      public static readonly int MONSTER_ATTACK_INTERVAL = 200;
   }
}
