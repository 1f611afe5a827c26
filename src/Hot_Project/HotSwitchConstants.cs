/*
 * Declares the string keys of feature switches as constants in one class, with no logic. Each
 * key's own text carries its polarity through suffixes such as _close, _open or _special_control.
 * That text, not the C# identifier, is what a string comparison sees, and several identifiers
 * leave out the suffix or name the feature differently from their key. Because they are const, the
 * strings are copied into calling code at compile time, so a changed value reaches only code that
 * is recompiled.
 */
namespace Hot_Project
{
    /// <summary>
    /// Holds only public const strings; with no access modifier the class is internal, so these
    /// names can be used only inside this assembly.
    /// </summary>
    class HotSwitchConstants
    {
        #region 系统开关 特殊控制
        /// <summary>
        /// 特殊控制
        /// </summary>
        public const string SPECIAL_CONTROL = "special_control";
        #endregion
        /// <summary>
        /// VIP开关
        /// </summary>
        public const string VIP_SWITCH = "vip_func_close";
        /// <summary>
        /// 皮肤商店
        /// </summary>
        public const string AVATAR_SHOP_FUNC_OPEN = "avatar_shop_func_open";
        /// <summary>
        /// 激励视频接口
        /// </summary>
        public const string REWARD_VIDEO_SWITCH = "reward_video_func_close";
        /// <summary>
        /// 活动关卡开启
        /// </summary>
        public const string QUEST_ACTIVITY = "activity_stage_function_close";
        /// <summary>
        /// 月竞赛
        /// </summary>
        public const string QUEST_MONTH_RACE = "month_quest_close";

        /// <summary>
        /// 天赋系统
        /// </summary>
        public const string TALENT_SYSTEM_CLOSE = "talent_system_close";
        /// <summary>
        /// 家族系统
        /// </summary>
        public const string FAMILY_SYSTEM_CLOSE = "family_system_close";
        /// <summary>
        /// 苍塔系统
        /// </summary>
        public const string ACTIVITY_TAROT_FUNCTION_CLOSE = "activity_tarot_function_close";
        /// <summary>
        /// 强更
        /// </summary>
        public const string FORCE_UPDATE_ANDROID = "force_update_version_android";
        /// <summary>
        /// iOS counterpart of FORCE_UPDATE_ANDROID; the two keys differ only in the trailing
        /// platform word.
        /// </summary>
        public const string FORCE_UPDATE_IOS = "force_update_version_ios";
        /// <summary>
        /// Unity广告
        /// </summary>
        public const string UNITY_REWARD_VIDEO_SWITCH = "reward_video_func_unity_close";
        /// <summary>
        /// http请求开关 官方为用http
        /// </summary>
        public const string HTTP_REQUEST_METHOD = "http_request_method_lib";
        /// <summary>
        /// Invite switch key; it ends in _close, like many keys in this class.
        /// </summary>
        public const string INVITE_FUNCTION_CLOSE = "invite_function_close";
        /// <summary>
        /// 对应manifest中的http_request_method_lib_version，用作一个特殊的值，会进行服务器版本号对比，服务器版本号较大的情况下开启http
        /// </summary>
        public const string HTTP_REQUEST_METHOD_LIB_VERSION = "http_request_method_lib_version";
        /// <summary>
        /// Sibling key of HTTP_REQUEST_METHOD_LIB_VERSION, with new inserted before version in the
        /// key text.
        /// </summary>
        public const string HTTP_REQUEST_METHOD_LIB_NEW_VERSION = "http_request_method_lib_new_version";
        /// <summary>
        /// 军团战
        /// </summary>
        public const string LEAGUE_WAR_CLOSE = "league_war_close";
        // 军团战开启版本(大于此版本开启)
        public const string LEAGUE_WAR_NOTICE_VERSION = "league_war_notice_version";
        // 激励视频开关：了望塔采集
        public const string AD_WATCHTOWER_RES_FUNC_CLOSE = "ad_watchtower_res_func_close";
        // 激励视频开关：关卡奖励体力
        public const string AD_REWARD_ENERGY_FUNC_CLOSE = "ad_reward_energy_func_close";
        // 激励视频开关：PVE失败返回
        public const string AD_PVE_FAILURE_ENERGY_FUNC_CLOSE = "ad_pve_failure_energy_func_close";
        // 开启横幅购买商店开关
        public const string BUY_TEAM_SHOP_CLOSE = "buy_team_shop_close";
        // 开启横幅购买横幅开关
        public const string BUY_TEAM_TEAM_CLOSE = "buy_team_team_close";
        // 装备分解重铸开关
        public const string EQUIPMENT_SPECIAL_CONTROL = "equipment_special_control";
        // 建筑转化特殊控制(关闭转化按钮)
        public const string BUILDING_CONVERT_SPECIAL_CONTROL = "building_convert_special_control";
        // 金库开关
        public const string MINEWAR_SPECIAL_CONTROL = "mine_war_special_control";
        // 节日签到活动开关
        public const string REWARD_RECORD_SPECIAL_CONTROL = "reward_record_special_control";
        // 11.13 新手有梦礼包特殊控制
        public const string NEW_PLAYER_GIFT_SPECIAL_CONTROL = "new_player_gift_special_control";
        // 11.13 首冲有惊喜礼包特殊控制
        public const string FIRST_PAY_GIFT_SPECIAL_CONTROL = "first_pay_gift_special_control";
        // 离线金币引导
        public const string OFFLINE_GUIDE_CLOSE = "new_guide_special_control";
        // 国庆英雄池
        public const string YEAR_HERO_SUMMON_CLOSE = "year_hero_summon_close";
        // 金库回调开关
        public const string MINEWAR_CALLBACK_SPECIAL_CONTROL = "mine_war_callback_special_control";
        // 军团聊天在线状态
        public const string LEAGUE_ONLINE_STATE_SPECIAL_CONTROL = "league_online_state_special_control";
        // 军团聊天消息过滤
        public const string CHAT_FILTER_SPECIAL_CONTROL = "chat_filter_special_control";
        // 军团战矿区红点开关
        public const string MINE_WAR_RED_DOT_SPECIAL_CONTROL = "mine_war_red_dot_special_control";
        // 通关奖励 pve奖励续航广告
        public const string PVE_AND_QUEST_AD_SPECIAL_CONTROL = "pve_and_quest_ad_special_control";
        // 关卡奖励续航 开关
        public const string PVE_REWARD_AD_CLOSE = "pve_reward_ad_close";
        // 据点副本限制开关
        public const string STRONGHOLD_LEVEL_LIMIT = "stronghold_level_limit_close";
        // 新建筑[皇家商店]功能开关
        public const string HIDE_EXCHANGE_BY_NEW_BUILDING_SPECIAL_CONTROL = "hide_exchange_by_new_building_special_control";
        // 符咒铺系统开关
        public const string HUNTER_HOUSE_SPECIAL_CONTROL = "hunter_house_special_control";
        // 符咒特殊控制（关闭预览和锻造）
        public const string NEW_BATTLE_ITEM_SPECIAL_CONTROL = "new_battle_item_special_control";
        // 泰坦挑战开启外围掉落特殊控制
        public const string TITAN_EXT_DROP_CLOSE = "titan_ext_drop_close";
        // 世界界面入城特效
        public const string WORLD_ENTER_EFFECT_SPECIAL_CONTROL = "world_enter_effect_special_control";
        // 色盲模式
        public const string COLOR_BLINDNESS_CLOSE = "color_blindness_close";
        // 时空节点
        public const string S3_STAGE_CLOSE = "s3_stage_close";
        // 巴比伦塔
        public const string BABEL_TOWER_CLOSE = "babel_tower_close";
        /// <summary>
        /// 7日签到开关
        /// </summary>
        public const string SEVEN_DAILY_OPEN_SWITCH = "seven_daily_open";
        /// <summary>
        /// 关卡体力上限逻辑开关
        /// </summary>
        public const string MAX_PVEENERGY_CLOSE_SWITCH = "energy_pve_new_logic_open";
        /// <summary>
        /// 审核期间引导是否开启
        /// </summary>
        public const string AUDIT_GUIDE_OPEN = "audit_guide_open";
        /// <summary>
        /// 引导总开关
        /// </summary>
        public const string BEGINNER_GUIDE_SPECIAL_CONTROL = "beginner_guide_special_control";
        /// <summary>
        /// 章节攻略的开关 服务器开关
        /// </summary>
        public const string CHAPTER_SPECIAL_CONTROL = "chapter_special_control";
        /// <summary>
        /// Ends in _open, one of the few keys here with that suffix.
        /// </summary>
        public const string BEGINNER_QUEST_OPEN = "beginner_quest_open";
        /// <summary>
        /// Gift code key in the _special_control form shared by many switches here.
        /// </summary>
        public const string GIFTCODE_FUNC_SPECIAL_CONTROL = "giftcode_func_special_control";
        /// <summary>
        /// The identifier drops the _close suffix that its key carries; the next two keys share the
        /// same hero_evolve_ prefix.
        /// </summary>
        public const string HERO_EVOLUTION = "hero_evolve_close";
        /// <summary>
        /// This key differs from the HERO_FRAME_EFFECT key only by the hero_ placed before
        /// head_effect, so the two are easy to confuse.
        /// </summary>
        public const string HERO_EVOLUTION_EFFECT = "hero_evolve_head_effect_close";
        public const string HERO_FRAME_EFFECT = "hero_evolve_hero_head_effect_close";
        /// <summary>
        /// 英雄秘境
        /// </summary>
        public const string HERO_DISPATCH_CLOSE = "hero_dispatch_close";
        /// <summary>
        /// The identifier says ALCHENY_LAB while the key says smelter, so search by the key text
        /// when tracing where it is read.
        /// </summary>
        public const string ALCHENY_LAB_CONVERSION = "smelter_convert_special_control";
        /// <summary>
        /// Shares the smelter key root with ALCHENY_LAB_CONVERSION, without the convert part.
        /// </summary>
        public const string ALCHENY_LAB_FUNCTION = "smelter_special_control";
        #region 军团竞赛
        //竞赛功能开关
        public const string Tournament_FUNCTION = "raid_contest_function_close";
        /// <summary>
        /// Reward switch paired with Tournament_FUNCTION; both keys start with raid_contest_.
        /// </summary>
        public const string Tournament_REWARD = "raid_contest_reward_close";
        #endregion
        #region 7日签到活动
        /// <summary>
        /// The identifier is lowercase and is spelled exactly like its own key text.
        /// </summary>
        public const string sign_in_gift_special_control = "sign_in_gift_special_control";
        #endregion

        #region 连锁礼包
        /// <summary>
        /// Another _open key; its region holds only this one constant.
        /// </summary>
        public const string GIFT_CHAIN = "gift_chain_open";
        #endregion



        //召唤
        public const string NEW_SUMMON_LOGIC_ENABLE = "summon_old_logic_open";
        //小助手开关
        public const string trigger_guide_close = "trigger_guide_close";
        /// <summary>
        /// The identifier ends in _FUNCTION while the key ends in _close. The same holds for the
        /// _FUNCTION and _Function names below, except BirthdayGift_FUNCTION and
        /// RegressionGift_Function, whose keys end in _open.
        /// </summary>
        public const string WORLDBOSS_FUNCTION = "world_boss_close";

        /// <summary>
        /// Pairs with NEW_PVE_FUNCTION_TIP_OPEN below. The two keys for this feature have opposite
        /// suffixes: _close here and _open there.
        /// </summary>
        public const string NEW_PVE_FUNCTION = "new_pve_function_close";
        public const string NEW_PVE_FUNCTION_TIP_OPEN = "new_pve_tip_open";
        public const string ACTIVITY_NEWBATTLEPASS_FUNCTION_CLOSE = "activity_newbattlepass_function_close";
        public const string Balance_FUNCTION = "race_balance_function_close";
        /// <summary>
        /// The identifier says BattleFeedBack, while the key says battle_report.
        /// </summary>
        public const string BattleFeedBack_FUNCTION = "battle_report_close";
        public const string ChampionLittleBox_FUNCTION = "championship_activity_score_box_close";
        public const string ChampionGlobalRank_FUNCTION = "championship_activity_global_rank_close";
        /// <summary>
        /// The AllianceGve identifier maps to a key with no alliance prefix.
        /// </summary>
        public const string AllianceGve_FUNCTION = "gve_activity_close";
        public const string NewBattlePass_FUNCTION = "new_battle_pass_close"; //历史版本新战力通行证
        public const string BattlePassTwo_FUNCTION = "activity_battlepass_two_function_close"; // 新战力通行证
        public const string CheckVmsUpdate_FUNCTION = "vms_check_update_function_close";
        public const string QUEST_SUPER_ELEMENT = "quest_super_element_function_close";
        public const string QUEST_SPECIAL_GEM = "quest_special_gem_function_close";
        /// <summary>
        /// The key keeps a capital G in calendarGift, unlike the all-lowercase keys around it. C#
        /// string equality is case-sensitive, so the capital matters.
        /// </summary>
        public const string AllianceCalendarGift_FUNCTION = "alliance_calendarGift_close";
        public const string RollingGift_FUNCTION = "rollinggift_close";
        public const string RollingTileGift_FUNCTION = "rollingtilegift_close";
        public const string BirthdayGift_FUNCTION = "birthdaygift_open";
        /// <summary>
        /// The identifier says BlackFriday, while the key names a friday summon switch.
        /// </summary>
        public const string BlackFriday_FUNCTION = "friday_summon_close";
        public const string HarvestSummon_FUNCTION = "harvest_summon_close";
        public const string RegressionGift_Function = "regression_gift_open";
        /// <summary>
        /// The identifier and the key name this feature differently, S2AtlanRegress against
        /// valhalla_regression, so trace it by the key text.
        /// </summary>
        public const string S2AtlanRegressSummon_Function = "valhalla_regression_summon_close";
        public const string HeroExchange_Function = "hero_exchange_close";
        public const string QUEST_LEGEND_EXP_Fuction = "quest_legend_exp_function_close";
        public const string WildernessSummon_FUNCTION = "wilderness_summon_close";
        /// <summary>
        /// The identifier says FAMILY while its key starts with alliance_, unlike the
        /// FAMILY_SYSTEM_CLOSE key above.
        /// </summary>
        public const string FAMILY_QUEST_RACE = "alliance_quest_close";
        public const string AllianceRollingGift_FUNCTION = "alliance_rolling_gift_close";
        public const string AnniversaryQuest_FUNCTION = "anniversary_quest_close";
        public const string AnniversarySummon_FUNCTION = "anniversary_summon_close";

        public const string SummonGems_FUNCTION = "summon_gems_close";
    }
}
