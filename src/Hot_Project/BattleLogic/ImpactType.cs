/*
 * Gives a fixed 16-bit number to each named battle effect kind. The numbers rise from HURT at 1 to
 * Impact560_ImproveCursedCoinRate at 560, and no number is used twice, so a value converts back to
 * exactly one name. Nothing here computes with the values: the enum is a table of names and
 * numbers. Any other number cast to it stays a valid but unnamed value. The unnamed numbers inside
 * the range are 19, 111, 112, 140 to 144, 162, 163, 184, 185, 417 and 540, and 0 has no name
 * either.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// With ushort as the underlying type, each value takes two bytes and must lie between 0 and
    /// 65535, so 560 fits easily. An unchecked cast from int wraps modulo 65536, so 70000 becomes
    /// 4464, while a checked cast of the same number throws OverflowException.
    /// </summary>
    public enum ImpactType : ushort
    {
        /// <summary>
        /// Counting starts at 1, so default(ImpactType), and any field never assigned, holds 0,
        /// which names no member. Enum.IsDefined reports false for it and ToString returns the
        /// digits "0".
        /// </summary>
        HURT = 1,
        /// <summary>
        /// Each of the first three kinds has its LAST_ form at the next even value: HURT 1 with
        /// LAST_HURT 2, RECOVER 3 with LAST_RECOVER 4, POWER 5 with LAST_POWER 6.
        /// </summary>
        LAST_HURT = 2,
        RECOVER = 3,
        LAST_RECOVER = 4,
        POWER = 5,
        LAST_POWER = 6,
        /// <summary>
        /// The ATK, DEF, HIT and CRIT buffs take 7 to 10 in that order, straight after the POWER
        /// pair.
        /// </summary>
        ATK_BUFF = 7,
        DEF_BUFF = 8,
        HIT_BUFF = 9,
        CRIT_BUFF = 10,
        CURE_PERCENT = 11,
        POWER_PERCENT = 12,
        HURT_SHARE = 13,
        HURT_REBOUND = 14,
        /// <summary>
        /// CLEAR_DEBUFF 15 and CLEAR_BUFF 16 compare unequal to the similarly named CLEAR_BUFF_HURT
        /// 88, CLEAR_DEBUFF_HURT 102, CLEAR_ALL_DEBUFF 121 and Impact331_ClearDebuff 331. Equality
        /// goes by number, so members whose names share words never match each other.
        /// </summary>
        CLEAR_DEBUFF = 15,
        CLEAR_BUFF = 16,
        SILENCE_BUFF = 17,
        /// <summary>
        /// REVIVE ends at 18 and RED_DEFEND_BUFF starts at 20. Casting 19 to ImpactType does not
        /// throw; it yields an unnamed value that no member equals.
        /// </summary>
        REVIVE = 18,
        /// <summary>
        /// The colour order red, green, blue, purple, gold repeats in the next three groups, with
        /// values stepping by one, so a colour keeps its position in each: purple is 23 here,
        /// PURPLE_ATK is 29, PROTECT_PURPLE is 34 and PROTECT_COUNTER_PURPLE is 39.
        /// SPECIAL_DEFEND_BUFF 25 has no counterpart in the other groups.
        /// </summary>
        RED_DEFEND_BUFF = 20,
        GREEN_DEFEND_BUFF = 21,
        BLUE_DEFEND_BUFF = 22,
        PURPLE_DEFEND_BUFF = 23,
        GOLD_DEFEND_BUFF = 24,
        SPECIAL_DEFEND_BUFF = 25,
        RED_ATK = 26,
        GREEN_ATK = 27,
        BLUE_ATK = 28,
        PURPLE_ATK = 29,
        GOLD_ATK = 30,
        /// <summary>
        /// Lookups by name must use PROTECT_BULE and PROTECT_COUNTER_BULE with exactly this
        /// spelling, because Enum.Parse matches member names as written.
        /// </summary>
        PROTECT_RED = 31,
        PROTECT_GREEN = 32,
        PROTECT_BULE = 33,
        PROTECT_PURPLE = 34,
        PROTECT_GOLD = 35,
        /// <summary>
        /// Each PROTECT_COUNTER value is its plain PROTECT colour plus 5, for example PROTECT_GOLD
        /// 35 against PROTECT_COUNTER_GOLD 40.
        /// </summary>
        PROTECT_COUNTER_RED = 36,
        PROTECT_COUNTER_GREEN = 37,
        PROTECT_COUNTER_BULE = 38,
        PROTECT_COUNTER_PURPLE = 39,
        PROTECT_COUNTER_GOLD = 40,
        DEBUFF_AGAINST = 41,

        NORMAL_ATTACK_RECEIVE = 42,
        LIMIT_POWER = 43,
        DAMAGE_POWER_FULL = 44,//灼烧 or 神力斩 带有DAMAGE_POWER的技能 就会攒满mana 例如冰刃滂沱
        DAMAGE_POWER_PERCENT = 45, //百分比damage产生mana
        /// <summary>
        /// LAST_HURT_ADD 46 is one of several LAST_HURT variants with separate numbers: LAST_HURT
        /// 2, LAST_HURT_PLUS 80, LAST_HURT_ADD_RATE 110 and LAST_HURT_LAYER 169.
        /// </summary>
        LAST_HURT_ADD = 46,
        STEAL_RECEIVE = 47,
        ADD_ATTACK_PROP = 48,
        /// <summary>
        /// SUMMON_MINION 49 differs from SUMMON_MINION_RATE 148, SUMMON_MINION_RESIST 152,
        /// SUMMON_MINION_FOUR 164, ADD_MINION 113 and Impact341_SummonMinion 341; each is its own
        /// value.
        /// </summary>
        SUMMON_MINION = 49,
        ADD_ATTACK_ROUND = 50,
        RESET_MATCH = 51,
        /// <summary>
        /// DAMAGE_RECEIVE 52 and DAMAGE_RECEIVE_NEW 150 are separate values despite the shared
        /// stem.
        /// </summary>
        DAMAGE_RECEIVE = 52,//用于带有火环boss的BUFF
        /// <summary>
        /// The five EXTRA_LASTHURT members follow each other, so EXTRA_LASTHURT_n is 52 plus n;
        /// EXTRA_LASTHURT_3, for example, is 55.
        /// </summary>
        EXTRA_LASTHURT_1 = 53,
        EXTRA_LASTHURT_2 = 54,
        EXTRA_LASTHURT_3 =55,
        EXTRA_LASTHURT_4 = 56,
        EXTRA_LASTHURT_5 = 57,
        DAMAGE_PERCENT = 58,//根据造成伤害百分比恢复血量
        DAMAGE_PERCENT_MAX = 59,//根据造成伤害百分比 最大限制生命值
        HURT_DAMAGE_CHANGE = 60,//伤害增益
        BUFF_ROUND_ONE = 61,//Debuff延时一回合减免
        SKILL_MISS = 62,//技能闪避
        BEHEAD_KILL = 63,//斩杀
        SHITAILONG_ATK = 64,//石塔拦击技能
        DE_ATK_BUFF = 65,//减攻击BUFF
        ADD_ATK_DEAD_FRIEND = 66,//死亡的我方攻击力加成
        DODGE_BUFF = 67,//闪避概率
        HURT_ADD_MANA = 68,//受击增加业力值（接过 'HURT_ADD_MANA' ~ 'IMPACT_NO_EFFECT' 的数值）
        IMPACT_NO_EFFECT = 69,//不生效，占位用
        /// <summary>
        /// The ten TALENTS members fill 70 to 79 without a gap, and the number at the end of each
        /// name equals its value, for example TALENTS_Jinx_78 is 78. No value in that block is
        /// free.
        /// </summary>
        TALENTS_Wound_70 = 70,
        TALENTS_Manashield_71 = 71,
        TALENTS_Companion_72 = 72,
        TALENTS_Protect_73 = 73,
        TALENTS_Resist_74 = 74,
        TALENTS_Revive_75 = 75,
        TALENTS_Pierce_76 = 76,
        TALENTS_Evade_77 = 77,
        TALENTS_Jinx_78 = 78,
        TALENTS_Delay_79 = 79,

        /// <summary>
        /// LAST_HURT_PLUS is 80 while LAST_HURT is 2, but each EXTRA_LASTHURT_n_PLUS below sits
        /// exactly 28 above its base: EXTRA_LASTHURT_1 at 53 becomes 81, and EXTRA_LASTHURT_5 at 57
        /// becomes 85.
        /// </summary>
        LAST_HURT_PLUS = 80,//戮仇的影响范围加一
        EXTRA_LASTHURT_1_PLUS = 81,//戮仇的影响范围加一
        EXTRA_LASTHURT_2_PLUS = 82,//戮仇的影响范围加一
        EXTRA_LASTHURT_3_PLUS = 83,//戮仇的影响范围加一
        EXTRA_LASTHURT_4_PLUS = 84,//戮仇的影响范围加一
        EXTRA_LASTHURT_5_PLUS = 85,//戮仇的影响范围加一

        /// <summary>
        /// REVIVE_BUFF 86 is separate from REVIVE 18, Impact349_ReviveBuff 349 and
        /// Impact350_MinionDeadReviveBuff 350.
        /// </summary>
        REVIVE_BUFF = 86,//复活后附带BUFF
        PROTECT_BUFF = 87,//远古护盾
        CLEAR_BUFF_HURT = 88,//驱散伤害
        DE_DEFEND_BUFF = 89,//破防伤害
        CLEAR_BUFF_DEBUFF = 90,//随机驱散敌我DEBUFF
        /// <summary>
        /// REFLECT_BUFF_SKILL 91 and REFLECT_BUFF_SKILL_NEW 123 are two distinct values.
        /// </summary>
        REFLECT_BUFF_SKILL = 91,//神器反弹
        ADD_POWER_KILL = 92,//击杀额外增加能量
        CONFUSION_BUFF = 93,//混乱BUFF
        BEHEAD_KILL_EXTRA = 94,//转魂增加一业力
        RESIST_DEMANA_SKILL = 95,//魅魔免疫降神力
        HIT_RANDOM_ADDBUFF = 96,//攻击给予Debuff
        GET_TARGET_BUFFS = 97,//获得目标的所有Buff
        RANDOM_ENEMY_POS = 98,//随机敌方位置
        /// <summary>
        /// The 2 in RESIST_DEMANA_SKILL_2 and the 3 in RESIST_SKILL3 belong to the names only.
        /// Their values are 99 and 101, and RESIST_DEMANA_SKILL itself is 95.
        /// </summary>
        RESIST_DEMANA_SKILL_2 = 99,//所有用神力的技能额外减免业力值
        HIT_RANDOM_HAVE_MINION = 100,//给带有衍生物的目标增加debuff
        RESIST_SKILL3 = 101,//技能免疫
        CLEAR_DEBUFF_HURT = 102,//驱散伤害
        TALENT_REFLECT = 103,
        EXTRA_DAMAGE_104 = 104,
        /// <summary>
        /// STEAL_MANA is 105, whereas Impact236_STEAL_MANA, with the same words in its name, is
        /// 236.
        /// </summary>
        STEAL_MANA = 105,//被偷取业力
        TALENT_106=106,
        UNHURT_HP_1 = 107,//至少存活1血量
        TAUNT_BUFF = 108,//嘲讽单体
        RESIST_MINION_EFFECT = 109,//免疫衍生物技能
        LAST_HURT_ADD_RATE = 110,//戮仇伤害倍率
        /// <summary>
        /// After LAST_HURT_ADD_RATE at 110 the list resumes at 113, leaving 111 and 112 without
        /// names.
        /// </summary>
        ADD_MINION = 113,//召唤异时兽
        /// <summary>
        /// COMMONATTACK_MISS 114 is distinct from SKILL_MISS 62 and DODGE_SKILL_NORMAL 156, so a
        /// value equal to one of them never equals the others.
        /// </summary>
        COMMONATTACK_MISS = 114,//技能闪避
        COMMON_ATTACK_ADD = 115,//普通攻击额外加成
        REFLECT_DEBUFF = 116,//反弹debuff
        REFLECT_RATE_BUFF = 117,//反弹概率
        GHOST_BUFF = 118,//缱绻魅影BUFF
        RANDOM_MATCHITEM_COLOR = 119,//乱序概率，非同色不响应
        DAMAGE_MODIFY = 120,//伤害量修改

        CLEAR_ALL_DEBUFF = 121, //直接清除所有Debuff
        CLEAR_BUFF_WITH_GROUP = 122, //失明根据组驱散
        REFLECT_BUFF_SKILL_NEW = 123, //反弹buff
        DEAD_USE_SKILL = 124,


        /// <summary>
        /// The blank lines after DEAD_USE_SKILL 124 change nothing, because this member states 125
        /// itself; explicit values make spacing and placement irrelevant to numbering.
        /// </summary>
        RECOVER_NO_EFFECT = 125,//不受治疗增加
        REVIVE_NO_EFFECT = 126,//不受复活增加
        MANA_FAST = 127,
        /// <summary>
        /// BUFFS_ADD_ATK 128 and BUFF_ADD_ATK 173 differ by one letter and in value.
        /// </summary>
        BUFFS_ADD_ATK = 128,//身上buff加攻击力
        BAN_BUFF_DEBUFF = 129,//无视某些效果
        HURT_WITH_HP_RATE = 130,//受击的生命百分比
        SKILL_CONSUME_HP = 131,//普攻技能消耗生命
        
        LOW_HP_HIGHT_DAMAGE = 132,//血量越低伤害越高

        KILL_UNIT_GET_MANA=133,//击杀单位获得业力

        ADD_MINION_ATK = 134,//衍生物攻击力增加

        RECOVER_PRO = 135, //获得生命增加

        RANGER_DAMAGE = 136,
        UNCLEAR_BUFF_EFFECT = 137, //无视驱散

        ADD_BUFF_LAYER = 138, //施加buff层数，isBuff = 1，可以影响施加buff层数,isBuff = 0 debuff层数
        BAN_ADD_BUFF = 139,
        /// <summary>
        /// BAN_ADD_BUFF ends at 139 and BAN_SUMMON_MINION begins at 145, so 140 to 144 carry no
        /// name.
        /// </summary>
        BAN_SUMMON_MINION = 145, //禁止召唤bug
        /// <summary>
        /// ADD_ATK_TARGET_LESS_HP 146 and ADD_HIT_TARGET_LESS_HP 147 are an adjacent pair, while
        /// ADD_CRIT_RATE_LESS_HP sits apart at 190.
        /// </summary>
        ADD_ATK_TARGET_LESS_HP = 146, //生命值转换攻击力, HP，换弹倍率，攻击力万分比
        ADD_HIT_TARGET_LESS_HP = 147, //生命值转换暴击概率, HP，换弹倍率，暴击万分比

        SUMMON_MINION_RATE = 148,
        ADD_ATK_DEAD_ENEMY = 149, //死亡的敌方攻击力加成

        DAMAGE_RECEIVE_NEW = 150, //伤害增加

        CLEAR_RANDOM_BUFF = 151,//清除随机BUFF 

        SUMMON_MINION_RESIST = 152,//衍生物抗性上升

        CLEAR_MINION_SN = 153,//清除指定衍生物
        MINION_ADD_ATK = 154,//衍生物增加中立角色攻击
        CHANGE_RELATION_FACT = 155,
        DODGE_SKILL_NORMAL = 156,//普通攻击闪避
        /// <summary>
        /// HURT_REBOUND_RATE 157 is neither HURT_REBOUND 14 nor REFLECT_RATE_BUFF 117; each is
        /// matched only by its own number.
        /// </summary>
        HURT_REBOUND_RATE = 157,//反弹概率
        STEAL_RANDOM_BUFF = 158,//偷取随机buff
        CLEAR_RANDOM_MINION = 159,//清除随机衍生物

        /// <summary>
        /// CHANGE_MAX_HP 160 differs from Rise_Max_HP_221 at 221, Impact254_Rise_Max_HP at 254 and
        /// Impact499_ChangeMaxHPBuff at 499.
        /// </summary>
        CHANGE_MAX_HP = 160, //改变HP的上限

        DODGE_SKILL_DAMAGE = 161, //闪避敌方的神力神技

        /// <summary>
        /// DODGE_SKILL_DAMAGE is 161 and this member is 164, leaving 162 and 163 without names.
        /// </summary>
        SUMMON_MINION_FOUR=164,//召唤双目先民

        CHANGE_MATCH_ATK=165,

        CHANGE_SKILL_LEVEL=166,

        GIVE_ENEMY_DEBUFF = 167, //给敌人施加d

        CLEAR_DEBUFF_DAMAGE = 168, //清除DEBUF，并且进行伤害

        /// <summary>
        /// LAST_HURT_LAYER 169 and POWER_PERCENT_LAYER 170 sit side by side, though their stems
        /// match LAST_HURT 2 and POWER_PERCENT 12.
        /// </summary>
        LAST_HURT_LAYER=169,//戮仇的层数限制
        POWER_PERCENT_LAYER=170,//戮仇的层数限制

        ADD_BUFF_KILL = 171,//击杀独立BUFF
        ENHANCE_MATCH_ITEM = 172, //增强宝石
        BUFF_ADD_ATK = 173,
        HIGH_DOT_DAMAGE = 174,//DOT越高额外伤害

        /// <summary>
        /// Enum.Parse is case-sensitive unless told otherwise, so the text CLEAR_ALL_GOOD_BUFF
        /// throws ArgumentException and only CLEAR_All_GOOD_BUFF, as written here, yields 175.
        /// Passing ignoreCase as true accepts either form.
        /// </summary>
        CLEAR_All_GOOD_BUFF=175,//净化驱散所有增益buff
        ADD_SKILL_HURT=176,

        SKILL_HURT_LAYER_ADD=177,//轮回技能强化

        /// <summary>
        /// CLEAR_ALL_MINION 178 is separate from CLEAR_MINION_SN 153, CLEAR_RANDOM_MINION 159 and
        /// Impact366_ClearMinionRecoverHpAndPower 366.
        /// </summary>
        CLEAR_ALL_MINION=178,//清除此人所有傀儡，没有伤害
        SECOND_BUFF_KILL=179,//击杀指定BUFF

        EXTRA_DAMAGE_BY_MATCH_ITEM_COUNT = 180, //根据怒气数量额外增加伤害，无视玄铁甲盾
        EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT = 181, //根据怒气数量减少敌人防御

        BUFF_TRANSFER = 182, //临时技，View表现自身，施放者造成debuff
        SKILL_THORNS = 183,//反弹buff，无视免疫buff

        /// <summary>
        /// SKILL_THORNS ends at 183 and STEAL_MINION begins at 186, so 184 and 185 are unnamed.
        /// </summary>
        STEAL_MINION = 186, //偷取衍生物族
        MINION_CLEAR_DEBUFF = 187,//衍生物驱散
        USE_NEW_SKILL = 188,
        ADD_MINION_ATK_RATE = 189, //衍生物攻击力伤害转换
        ADD_CRIT_RATE_LESS_HP = 190, //衍生物生命百分比转换暴击概率

        ADD_HOLY_RESIST_ON_DEBUFF = 191, //拥有debuff的敌人获得圣属性抗性
        TRIGGER_ONE_DOT = 192,//伤害给敌人随机一个持续伤害
        ADD_DAMAGE_BY_BUFF = 193,//元素共鸣

        CONDITION_SELECT = 194,//条件判断
        SUPER_MANA_COW = 195,

        /// <summary>
        /// From here to the end, each name contains its own value, as in ADD_HP_KILL_196,
        /// Impact_214_Minion_Recover or Impact337_EnchantBuff, so the number in a name can be read
        /// off as the value.
        /// </summary>
        ADD_HP_KILL_196 = 196, //击杀恢复血量

        HURTER_MARK_197 = 197, //击杀恩仇标记，获得攻击力

        ARMOUR_PIERCING_198 = 198, //伤害破除BUFF

        ADDDEBUFFROUND_199 = 199,
        /// <summary>
        /// CreateDragonSlayerGem_200 and CreateDragonSlayerGem_201 share a stem and differ only by
        /// suffix and value.
        /// </summary>
        CreateDragonSlayerGem_200 = 200,
        CreateDragonSlayerGem_201 = 201,

        POWER_PERCENT_BY_CELL_COUNT_202 = 202,//邓不利多技能增加业力

        Strenth_First_Special_Skill_203 = 203,
        Add_One_Round_On_Top_Three_Buff_204 = 204,
        Weaken_Top_Three_Special_Atk_205 = 205,
        Shorten_Top_Three_Debuff_206 = 206,
        Add_Minion_To_Enemy_207 = 207,
        Copy_Minion_To_Max_208 = 208,
        Add_One_Minion_Additional_209 = 209,
        Gain_Enemy_When_His_Minion_Dead_210 = 210,
        Swap_Position_With_The_Center_Gay_211 = 211,
        Hide_State_212 = 212,
        Cure_OverFlow_Make_Damage_213 = 213,
        Impact_214_Minion_Recover = 214,
        One_Buddy_As_Two_Family_Member_215 = 215,
        Ignore_Minion_Shield_216 = 216,
        Reflect_Debuff_To_Random_Target_217 = 217,
        Impact_218_Pumpkin_Bomb = 218,
        Change_Dot_To_Hot_219 = 219,
        Assigned_Colors_220 = 220,
        Rise_Max_HP_221 = 221,
        Enhance_Match_Item_New_222 = 222,
        Dodge_Special_Attack_223 = 223,
        Inc_Gem_Rate_224 = 224,
        Gem_Cure_225 = 225,
        Trigger_Gem_Damage_226=226,
        Infect_Debuff_227=227,
        Generate_N_Gem_228 = 228,
        Add_Power_When_Dodge_229 = 229,
        AddBuffTime_230 = 230, //增加敌人buff时间    
        ReduceDebuffTime_231 = 231,//降低自身debuff时间
        Impact232_Gem_AddDamnage = 232,//普通攻击额外宝石伤害
        Impact233_AddCritDamage = 233,//增加暴击伤害
        Impact_234_Generate_N_GemOnKillEnemy = 234,
        /// <summary>
        /// 增加业力值上限
        /// </summary>
        Impact_235_ChangePowerMax = 235,
        Impact236_STEAL_MANA = 236,//偷取业力值
        Impact237_MinionAddDamage = 237,
        Impact238_TriggleBuffSkill = 238,
        Impact239_SetMinHp=239,
        Impact240_AddAtkByPercentHP = 240,
        Impact241_ConditionSelectSkillNew = 241,

        Impact242_ChgRandom = 242, //随机庄x转n key:转化前颜色  value：转化后颜色
        Impact243_CellCure = 243,
        Impact244_CellPowerAdd = 244,
        Impact245_MinionSkillN = 245,
        Impact246_MinionAddProperty = 246,
        Impact247_MinionDeadSkill = 247,
        /// <summary>
        /// Impact248_ChkDotTotal, Impact250_ChkDotTotal and Impact252_ChkDotTotal share a stem but
        /// hold 248, 250 and 252.
        /// </summary>
        Impact248_ChkDotTotal = 248,
        Impact249_AddDebuff4Dot = 249,
        Impact250_ChkDotTotal = 250,
        Impact251_DotTransferOnDead = 251,
        Impact252_ChkDotTotal = 252,
        Impact253_ZhufuSpecial = 253,
        Impact254_Rise_Max_HP = 254,
        Impact255_RecoverAllMinAdd = 255,
        Impact256_AddPowerGem_Damage = 256,
        Impact257_EXTRA_DAMAGE_BY_GEM_COUNT = 257,
        Impact258_ADD_DAMAGE_BY_MineBUFF = 258,
        Impact259_DamageNearOnKill = 259,
        Impact260_GemDamageCorrection = 260,//包含此buff，block中龙屠宝石额外伤害+10%
        Impact261_GEM_COUNTTriggerSkill = 261,
        Impact262_Dot_Common = 262,
        Impact263_DamageAdd = 263,
        Impact264_Steal_Atk =264,
        Impact265_KillTrigger = 265,
        Impact266_FriendSkillTriger = 266,

        Impact267_AddBuffLevelByParam = 267,
        Impact268_ReflectAddHealth = 268,
        Impact269_TriggerRandomSkill = 269,
        Impact270_ADD_DAMAGE_By_ClearDebuffCount = 270,
        Impact271_ResistTriggerByBuff = 271,
        Impact272_Charm = 272,
        Impact273_GetRandomTimes = 273,
        Impact274_DAMAGE_MODIFYAndDeadTriggerSkill = 274, //伤害转换并且死亡触发技能
        /// <summary>
        /// Impact275 to Impact278 have names made of the number alone and take 275 to 278.
        /// </summary>
        Impact275 = 275,
        Impact276 = 276,
        Impact277 = 277,
        Impact278 = 278,
        Impact279_CreateDreamCell =279,//麦迪文技能多生成1个小偷偷烂头发
        Impact280_CellBuffAdd = 280,
        Impact281_AddRoundLimit = 281, //增加buff全局限制回合
        Impact282_StrengthenMatchItemOnSkill = 282,
        Impact283_OnSkillTrigger = 283,//技能触发impact
        Impact284_VanishOrAtkBuffAdd=284,
        /// <summary>
        /// Impact285_ATK_BUFF and Impact286_DEF_BUFF are 285 and 286, not ATK_BUFF 7 or DEF_BUFF 8.
        /// </summary>
        Impact285_ATK_BUFF = 285,
        Impact286_DEF_BUFF = 286,
        Impact287_GenerateBuffByCount =287,
        Impact288_ChangeSkillTarget = 288,//冥王肉盾
        Impact289_Duel =289,
        Impact290_TriggerSkill_Debuff=290, //小德FINKLE，触发老大介绍debuff
        Impact291_HitRandomTargetByMineBuffCount = 291,

        Impact292_AllCureToDamage=292,//All的治疗量转换成伤害

        Impact293_ReplaceMinion = 293,//似非而是替换衍生物

        Impact294_AdditionalAttackByEffect = 294, //依据某一效果额外攻击
        Impact295_MacroMechanism = 295, //最强王者使用普通攻击，触发随机技能，范围有限制 
        Impact296_SpellBuff = 296, //法术制衡
        Impact297_AdditionalDemon = 297, //援兵
        Impact298_TransferAllBuffAndDoEffect = 298, //转移己方所有BUFF，并且其他impact有效果
        Impact299_CureByTransferBuffCount = 299, //转移BUFF的个数进行治疗 
        Impact300_MinionAtkAdditionalEffect = 300, //衍生物攻击附带效果
        Impact301_SkillInvalidation=301, //每回合技能失效被撞停
        Impact302_AddPowerBySkillInvalid= 302, //自己使用技能时未生效增加业力值，用于法术制衡
        Impact303_SkillRotation=303, //自身获得BUFF时，被减益BUFF顶替1个 targetFilter，如果targetFilter配置则只针对一部分，用于UR John技能
        Impact304_TriggerBySkillRotation = 304, //技能顶替功能，输入impact和targetFilter,可以使得技能替换者获得对应Impact与目标选取，用于UR John技能
        Impact305_ResetBuffEffect=305, //我方/敌方/最低回合BUFF效果重置，reset_type 1、敌方 2、我方 3、最低回合 values 随机彩球种类，留空随机 用于死亡医师，翻牌技能
        Impact306_GetSkillRateByEnemyRelation = 306,//根据敌方元素克制关系获得技能倍率，用于死亡医师，翻牌技能
        Impact307_BeheadingMechanism =307,//UR小李飞刀
        Impact308_GreateDragonGemsByRuneRelation=308, //产怒克制关系屠龙宝石
        Impact309_HitRandomTargetByHpValue=309,//按血量比对敌方位置进行攻击

        Impact310_Sleeping=310, //沉睡  feature_id 为被救醒时候触发的hit_impact
        Impact311_DeepSleeping=311, //熟睡，免疫所有出手动作

        Impact312_DamageToPower=312, //伤害变成业力，已有unit_type用来判断类型 1-只有自己

        Impact313_EmptyBuff =313, //空白buff用于被清除触发Debuff

        Impact314_DeathRestoresHealthToTeammates =314, //原地术士

        Impact315_DiffusiondebufftoEnemy =315,//重生者

        Impact316_InfluencePowerSpeed=316,//改变角色的出手优先级

        Impact317_DotWithAdditionalEffect = 317,

        Impact318_SpecialBuff = 318,//记录战斗数据用的impact
        Impact319_CloneCommonAttack = 319,//克隆敌方或我方英雄的普通攻击技能
        
        Impact320_RewardFamilyMacroMechanism=320, //家族转轮
        Impact321_ForceChangeSkillTarget=321,//强制改变目标
        Impact322_GetDebuffRecoverEnergy=322,//接受debuff时恢复能量
        Impact323_LengthenBUFF_TYPE_BUFFRemainRound=323,//延长buff

        Impact324_DirectDamage =324, //直接伤害
        Impact325_GetSkillDamageSubtractBlood=325,//吸血护盾
        Impact326_ChaseAttackByMineHp=326,//根据己方或己方其他英雄生命值追击普攻
        Impact327_EnhanceDragonSlayer = 327,//屠龙掌中&点石成金
        Impact328_EnhanceDragonSlayerBuff = 328,//屠龙掌中&点石成金 DEBUFF
        Impact329_EnhanceDemonMinion = 329,//深渊动员
        Impact330_DotWithPowerPercent = 330,
        Impact331_ClearDebuff=331,//清除DEBUFF
        Impact332_GetSkillDamageByMinionCount = 332,//免疫技能伤害根据己方衍生物个数添加护盾HP
        Impact333_TransferDebuffAddDamage = 333,//转移Debuff伤害提升

        Impact334_DotDiffusion=334,

        Impact335_DragonSlayerSkillBuff=335,//屠龙技能额外添加BUFF

        Impact336_AddSkillHurtByHit = 336,//被攻击后提升下次主动技能伤害

        /// <summary>
        /// This is the only member without an explicit value, so it takes the previous member's
        /// value plus one: 336 + 1 = 337. Changing Impact336's value, or inserting a member without
        /// a value just before this line, shifts it. If it were pushed to 338 it would collide with
        /// Impact338_ChaseAttackByRandom, and ToString for 338 would then have two candidate names.
        /// </summary>
        Impact337_EnchantBuff,//附魔

        Impact338_ChaseAttackByRandom = 338,//追加攻击一个随机目标

        Impact339_TrueDamage = 339,//真实伤害

        Impact340_ColorDamage=340, //某种颜色伤害傻出，与DamgeImpact类似

        Impact341_SummonMinion = 341, //召唤衍生物概率替换使用一次技能
        Impact342_Debuff=342,//用作存放在group配置BuffLibrary中的buff类型
        Impact343_SpecialDot=343,//某颜色额外追加持续伤害
        Impact344_CurseBuff=344,//诅咒BUFF每回合结束会伤害自己，其他回合伤害技能
        Impact345_ChaseAttackByDeath=345,//追加死亡触发
        Impact346_RemoveSingleItem = 346,//移除固定无法获得的宝石
        Impact347_ClearMinionAddDamage=347,//消除衍生物增加伤害
        Impact348_MinionSuckBlood=348,//衍生物吸血
        Impact349_ReviveBuff=349,//直接复活HP归零

        Impact350_MinionDeadReviveBuff=350,//衍生物死亡复活buff
        Impact351_DizzinessBuff=351,//眩晕被打破
        Impact352_TreatBacklashBuff=352,//治疗反噬
        Impact353_RecoverByPosChange= 353,
        Impact354_RecordDebuff=354,
        Impact355_FireDragonDot=355,
        Impact356_Rebound=356,
        Impact357_DisperseDebuffAddHp=357,
        Impact358_CriticalDamage=358, //暴击伤害固定值

        Impact359_MinionDeadReduceEnemyPower=359,

        Impact360_DirectInjuryDot=360, //直接伤害的持续伤害
        Impact361_RandomClearDebuffByReset=361, //随机回合删除debuff 
        Impact362_StrongAbsorb=362, //帮敌法护盾
        Impact363_RecordHurt=363,//统计伤害
        Impact364_ResistReduceMaxHp=364,//敌方救赎降低抗性与HP

        Impact365_DotWithReduceDef=365,//持续伤害附带削弱目标防御力，存在叠加取最高
        Impact366_ClearMinionRecoverHpAndPower=366,//清除衍生物并且恢复业力生命值

        Impact367_Damage = 367, //通用伤害Impact
        Impact368_HurtByPosChange = 368,//互换位置伤害
        Impact369_Nightmare=369,
        Impact370_Incubus=370,
        Impact371_ReviveByProbability=371,
        Impact372_GenerateResonanceGem=372,//生成共鸣宝石
        Impact373_EnhanceMatchItemRestraint = 373,//宝石克制增强
        Impact374_ClearMinionBeHarmed =374,//清除衍生物背刺
        Impact375_ImmuneBleeding =375,//出血免疫
        Impact376_TriggerAllDotHurt=376,//触发全部dot伤害
        /// <summary>
        /// Impact377_ChaseAttackByTargetColor here and Impact477_ChaseAttackByTargetColor further
        /// down share everything but the number; their values are 377 and 477.
        /// </summary>
        Impact377_ChaseAttackByTargetColor=377,//追加对应颜色的攻击
        Impact378_ResistDemonMinion=378,
        Impact379_IncreaseHurtRateByHpPer=379,
        Impact380_ShelterSelfResist=380,
        Impact381_ReboundSkillHurt=381,
        Impact382_RecoverByReboundSkillHurt=382,
        Impact383_TriggerHurtByBuffCount=383,
        Impact384_ResistDamageReduction=384,
        Impact385_ShieldBlessing=385,
        Impact386_ReplaceMinionWithDamage=386,
        Impact387_DevourBuff=387,
        Impact388_GuardianEnergyResist=388,//因俾斯麦免疫特攻增伤
        Impact389_ImmunityClearDeBuff=389,
        Impact390_SpellResist=390,
        Impact391_AddSkillRateByEnemySpeed=391,//技能伤害根据敌方出手优先级
        Impact392_ReversalBuff = 392,//旁观者效果

        Impact393_RecoverWhenGoldenDemonDead = 393,//金色半身死亡弥补血量
        Impact394_NewRecoverHp = 394,//新的恢复血量

        Impact395_RebirthResist=395,//死迷抗性增强
        Impact396_ManaDemonResist=396,

        Impact397_RealHurtByAddMinion = 397,//新增伤害类型，该伤害类型只受减免
        Impact398_ChangeSkillRate=398,
        Impact399_TransferDemonMinion=399,//次元发动机变身
        Impact400_GetSkillRateByEnemyDebuff=400,//根据敌人debuff增加技能伤害
        Impact401_ResistWithSuckBlood=401,//吸血抗性随减仇
        Impact402_ResistWithRevive = 402,//复活抗就能随减仇

        Impact403_ChaseAttackByBuff = 403,//依据自身BUFF追击

        Impact404_HurtWithDotCount = 404,//依据自身dot个数受到伤害

        Impact405_ResistWithAddDot=405,//回复抗性= dot 个数，最大到最大抗性

        Impact406_DamageResistanceBuff=406,//减伤buff

        Impact407_HurtByHeroCount=407,//根据同色角色的个数造成伤害

        Impact408_TitanSpecialResist=408,//泰坦免疫特攻积累伤害

        Impact409_ReduceEnergyRepeat=409,//减少业力值 可重复

        Impact410_PosChangeAddMinion=410,
        Impact411_UnhurtHpLimit=411,
        Impact412_TrigerSkillByColor=412,//死亡主教
        Impact413_AddDemonMinionRecoverHp=413,

        Impact414_HurtRecoverHp = 414,//受击概率恢复HP

        Impact415 = 415,
        Impact416 = 416,
        /// <summary>
        /// Impact416 is followed by Impact418, so 417 has no name.
        /// </summary>
        Impact418 = 418,
        Impact419 = 419,
        Impact420 = 420,

        Impact421_AddGemLevelMaxMana = 421,

        Impact422_RandomGenSpecialGem = 422,//战灵技能，随机生产1个特殊宝石
        Impact423 = 423,
        Impact424 = 424,
        Impact425 = 425,
        Impact426 = 426,
        Impact427 = 427,//已废弃
        Impact428 = 428,
        Impact429 = 429,
        Impact430_InfiniteSpecialAttack = 430,//共享无尽版--必杀技释放 参数：玩家ID、玩家数量

        Impact431_InfiniteSpecialEnergy = 431,//共享无尽版--回复1格必杀技能量 参数：玩家基因编辑ID、玩家数量

        Impact432_InfiniteSpecialHp = 432,//共享无尽版--回复20%HP  参数：队友伤害数量

        Impact433 = 433,
        Impact434_AddMinionTriggerSkill = 434,//增加自身恶魔衍生触发DOT BUFF 基因编辑 延迟
        Impact435_AddMinionTriggerAddPower = 435,
        Impact436_RedDot = 436,//持续伤害（红）

        Impact437_SpellResistAddPower = 437,//反噬法术增加业力值

        Impact438_HurtByMinion = 438,//根据本方衍生物数量伤害

        Impact439_GrowthDot = 439,//持续伤害，获得生长

        Impact440_DotAddPower = 440,//持续伤害，增加业力值

        Impact441_ChangeMinion = 441,//统帅衍生物消失

        Impact442_ReversalResist = 442,//减抗换抗

        Impact443_AttackKillMinion = 443,//击杀魔灵去除魔灵

        Impact444_TriggerSkillByColor = 444,//基因编辑

        Impact445_DaftnessBuff = 445,//痴呆BUFF

        Impact446_DaftnessKillAddPower = 446,//痴呆击杀增加业力

        Impact447_ProphecyTriggerAddPower = 447,//预言家感应

        Impact448_EnhanceSpecialGem = 448,//增强某颜色特殊宝石概率

        Impact449_UniverseCore = 449,//宇宙之心

        Impact450_UniverseCoreExtraSkill = 450,//宇宙之心额外技能

        Impact451_AddDebuffRoundByCount = 451,

        Impact452_ResistDebuffWithPossibility = 452, //story_2_040 每回合有概率免疫某个BUFF

        Impact453_AddDemonMinionAtkAndHp = 453, 
        Impact454_TriggerSkillDieFromBloodPlague = 454, //因血瘟死亡触发

        Impact455_TriggerSkillWhenGetGemBless=455,//获得特殊宝石重攻击

        Impact456_DisruptionBuff=456,//紊乱DEBUFF

        Impact457_AddPowerDuringDisruptionDeath=457,//紊乱死亡增加能量值

        Impact458_FreezeDot = 458,//持续伤害冰冻目标生产特殊宝石/添加恶魔衍生触发DOT BUFF

        Impact459_MinionPortalDebuff = 459,//小小德Debuff 传送门 去中立灵

        Impact460_AddPowerWhenMinionTransfer = 460,//公会长大转身四周圣堂加能量

        Impact461_MinionDeadAdditionalEffect = 461,//石墓 次元传送 带
        Impact462_ClearMinionAndReduceMaxHp = 462,//魔尊g降低最高生命值
        Impact463_TroppTalentSkill1 = 463,//五星达人 法术反抗增加业力伤害
        Impact464_TroppTalentSkill2 = 464,//五星达人 HP值最低的友方获得防御自身承受的伤害
        Impact465_TroppTalentSkill3 = 465,//五星达人 圣属性伤害增加and无属性伤害获得圣属性抗性
        Impact466_TroppTalentSkill4 = 466,//五星达人 HP值最低率高的敌方免疫圣属性抗性
        Impact467_TroppTalentSkill5 = 467,//五星达人 清除EURUS元素天使的增益BUFF
        Impact468_TroppTalentSkill6 = 468,//五星达人 普通攻击额外增加火，雷，风属性伤害
        Impact469_TroppTalentSkill7 = 469,//五星达人 面板提升5%
        Impact470_FiveStarsTroppSkill = 470,//五星达人 门神技能平衡伤害


        Impact471_CurseOfDragon = 471,//龙的诅咒
        Impact472_ChaseAttackByAtk = 472,//追击敌我英雄攻击
        Impact473_HurtDiffusion=473,//伤害扩散
        Impact474_AddPowerWhenCurseOfDragon=474,//启迪系死亡增加业力值

        Impact475_InfluencePowerSpeedLevel=475,//增减出手优先级 debuff
        Impact476_TriggerSkillByPosition=476,//根据位置触发技能

        Impact477_ChaseAttackByTargetColor=477,//追击不同颜色的目标

        Impact478_TriggerSkillWithProbalilityWhenGetSkillDamage=478,//使用技能后受到伤害概率使用技能

        Impact479_ProtectBuffFromClear=479,//保护BUFF不被清除

        Impact480_GuaranteedHit=480,//必中技能

        Impact481_TransBuffAndRecover=481,//转移玩家BUFF并且恢复bufferID recover_type  以及progress_type

        Impact482_HitRandomTargetByDemonMinion=482,//对拥有恶魔宝石的目标进行多次攻击

        Impact483_TriggerSkillByTeamColorHero=483,

        Impact484_ChangePowerSpeedLevel=484,//改变出手速度

        Impact485_ImprovePowerSpeedLevelAfterKill=485,//击杀后增加出手速度

        Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel=486,//友军获得速度加成使用技能

        Impact487_FireShield=487,//火环，带有层数  达到层数爆炸，伤害基础系数未 atk*系数*（1+被攻击力数量*0.1）

        Impact488_AddPowerResistance=488,//技能不响应时增加业力抗性

        Impact489_ChaseAttackBySpecialGem=489,//追击申明宝石的目标

        Impact490_CriticalDamageTimes=490,//增加暴击伤害 用于BOSS增加暴击增伤
        Impact491_AddPowerByPosChange = 491,//己方位置互相转换时候给对应位置的目标增加一个BUFF，增加指定的动量值

        Impact492_BeheadingMechanismNew =492,//杀戮机制新增

        Impact493_AddPowerWhenBeheadingBeheadingMechanismNew =493, //发动杀戮机制增加业力值

        Impact494_LureDebuff=494,//诱惑

        Impact495_SummonMinionWhenKillEnemyMinion=495,

        Impact496_ChaseAttackByGoodBuff = 496,

        Impact497_AddBuffByTargetColor = 497,

        Impact498_AddPowerForSpellBuffHolder = 498,

        Impact499_ChangeMaxHPBuff=499,//改变HP百分比发BUFF

        Impact500_ChaseAttackByDragonSlayerGemCount = 500,

        Impact501_DamageRecordAndFreeBuff = 501,

        Impact502_TriggerSkillWhenNoSettleDamage = 502,
        Impact503_ChaseAttackByMinionCount = 503,
        Impact504_KillSummon = 504,
        Impact505_MinionAddPropertyNew = 505,
        Impact506_ClearRandomDebuff = 506,
        Impact507_MartyrBuff = 507,
        Impact508_AddSkillRateByMartyrCount = 508,
        Impact509_YangSymbolBuff=509,
        Impact510_YinSymbolBuff=510,
        Impact511_AddPowerWhenYinYang=511,
        Impact512_AddPowerWhenBloodSuckingKill= 512,
        Impact513_ResistTransferBuff=513,
        Impact514_CopyOneDemonMinionToEnemy= 514,

        Impact515_BrightMemoryBuff= 515,
        Impact516_DrangonGemFamily= 516,
        Impact517_AddComboDamage= 517,
        Impact518_GrowthMechanism= 518,
        Impact519_ChaseAttackByNoCondition= 519,
        Impact520_DrangonGemQuest= 520,
        Impact521_AddPowerWhenFriendGetHurt= 521,
        Impact522_RecoverWhenTrigger521= 522,
        Impact523_RecordHurtNew= 523,
        Impact524_ReduceTargetMaxHpWhenDemonMinionDead= 524,
        Impact525_ChaseAttackByTargetHp= 525,//追击敌我英雄的最低/最高生命值 + 根据条件触发HIT 或HURT 参数如下：
                                        //param1:1：追击最低生命值 2：追击最高生命值
                                        //param2:1：追击共有HIT 2：追击敌人HURT
                                        //param3:1：Attack选择的目标 2：敌方随机目标
        Impact526_AddPoweWhenEnemyDead= 526,
        Impact527_BloodSuckingAndRecover= 527,
        Impact528_TriggleBuffSkillWhenDoSkill= 528,
        Impact529_TriggerSkillWhenEnemyRevive = 529,

        Impact530_AddPowerWhenDemonMinionResetDebuff = 530,

        Impact531_BanRecoverAndHurtByRelation=531,
        Impact532_TransferDebuffWithSelectTarget=532, //弗拉迪米尔：转移己方所有debuff给不是自己的另一个己方目标
        Impact533_PoisonBoom=533, //弗拉迪米尔：中毒者死亡爆炸
        Impact534_ChaseAttackBySameTarget=534, //追击技能选择目标
        Impact535_AddPowerWhenChaseAttackSameTarget=535, //追击伤害选择目标同一个目标加能量值
        Impact536_RealHurtWhenGetDebuff=536, //受到Debuff增加真实伤害
        Impact537_AddPowerWhenMaxRealHurt=537, //回合能量值获得，根据回合内目标受到真实伤害总额高低确定能量获得总额
        Impact538_ResetDotRound=538,
        Impact539_AccumulateReducePower=539, //伤害累计一定数量后 增加能量值
        /// <summary>
        /// Impact539 is followed by Impact541, so 540 has no name.
        /// </summary>
        Impact541_HitRandomTargetByDebuff=541, //对拥有Debuff的敌人进行攻击
        Impact542_AddReviveBuffByResetDebuff=542, //刷新debuff回合时候增加复活的Buff
        Impact543_TriggerSkillWhenGenerateSpecialGem=543,//生成特殊宝石触发impact

        Impact544_SuckBloodDebuff=544,//吸血debuff
        Impact545_IncreaseHurtRateByOwnHpPer=545,//根据自己的生命值比例增加受到的伤害
        Impact546_AddPowerWhenTriggleBuffSkill=546,//触发BUFF技能增加能量值
        Impact547_IncreaseHurtRateByGoodBuffNum=547,//根据自己的增益buff个数增加受到的伤害
        Impact548_ReduceBaseDef=548,//减少防御力，基础属性扣除
        Impact549_ReviveByDeadFriendNum=549,//根据死亡队友复活 references = n=死亡队友 ， 暴击，攻击力为基础攻击力
        Impact550_SkillPunishDebuff = 550,//技能惩罚debuff 迪亚波罗诅咒属性克制  死亡给敌人全体1回合debuff，debuff的类型由死亡来源克制
        Impact551_ChaseAttackByFriendAtk=551,//随机追加之一自己英雄的攻击

        Impact552_AddPowerWhenSkillByAtk=552,//无未来二技能增加能量值
        Impact553_DestoryDemonMinonAndTriggerSkill=553,//自主意识恶魔毁灭后触发自动技能
        Impact554_AddPowerWhenDemonMinionGone=554,//翁克顿增加恶魔攻击消失后增加能量
        Impact555_AddDemonMinionAfterDoSkill=555,//临时条状主动技能
        Impact556_AddBuffWhenEnemySummonDemonMinion=556,//敌人召唤恶魔衍生物概率获得增益buff
        Impact557_AddCreateSpecialGemRateBuff=557,//免疫宝石DEBUF

        Impact558_CursedCoinBuff=558, //被诅咒的硬币
        Impact559_AddPowerWhenHitCursedCoin=559,//击败硬币增加业力值
        /// <summary>
        /// 560 is the highest value, and a member appended after it without an explicit value would
        /// take 561. Because the values rise in declaration order, Enum.GetValues, which sorts by
        /// value, returns the members in the order written.
        /// </summary>
        Impact560_ImproveCursedCoinRate=560,//增加硬币主动生成概率
    }
}
