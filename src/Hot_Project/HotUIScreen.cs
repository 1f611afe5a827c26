/*
 * Defines a window subclass that lays out its root rect on Show, plus several constant tables:
 * event names built from one shared prefix, resource paths under Hot/, icon keys and numeric
 * red-dot ids. Only HotUIScreen has behavior. Its Show runs the base Show first and then resizes
 * the root. Window id 2 gets a centred box scaled from the current resolution, and every other id
 * is stretched to fill its parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hot_Project
{
    /// <summary>
    /// Screen window whose root layout depends on Id. IsAutoClose is fixed to false, and OnInit,
    /// OnOpen and OnBack only forward to the base class.
    /// </summary>
    internal class HotUIScreen : UIWindow, IScreen
    {
        protected override void OnInit()
        {
            base.OnInit();
        }

        public override void Show(Transform parent)
        {
            base.Show(parent);
            // The layout is applied only when FindComponent returns a RectTransform; otherwise
            // Show leaves the root as the base call left it.
            var root = FindComponent<RectTransform>();
            if (null != root)
            {
                // Id 2 collapses both anchors to the middle and zeroes the position, so the root
                // is centred on its parent and sized only by sizeDelta.
                if (Id == 2)
                {
                    root.anchorMin = new Vector2(0.5f, 0.5f);
                    root.anchorMax = new Vector2(0.5f, 0.5f);
                    root.anchoredPosition3D = Vector3.zero;
                    var width = LayerManager.Instance.UIAspectRatioInfo.NowResolution.x;
                    var height = LayerManager.Instance.UIAspectRatioInfo.NowResolution.y;
                    // When the aspect ratio value is below 0.52, the height is replaced by the
                    // standard resolution's width divided by 0.52. Example: a standard width of
                    // 720 gives 720/0.52 ≈ 1384.6, and 1384.6 × 0.592 ≈ 819.7 as the final height.
                    if (LayerManager.Instance.UIAspectRatioInfo.NowAspectRatioValue < 0.52f)
                    {
                        height = LayerManager.Instance.UIAspectRatioInfo.StandardResolution.x/0.52f;
                    }
                    // Both axes use the same 0.592 factor; for example, a current width of 1080
                    // gives 1080 × 0.592 = 639.36.
                    root.sizeDelta = new Vector2(width * 0.592f, height * 0.592f);
                }
                else
                {
                    // Any other Id stretches the root over the whole parent: the anchors span 0 to
                    // 1, and zero offsets leave no inset on any side.
                    root.anchorMin = new Vector2(0, 0);
                    root.anchorMax = new Vector2(1, 1);
                    root.offsetMin = new Vector2(0, 0);
                    root.offsetMax = new Vector2(0, 0);
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        public override bool IsAutoClose
        {
            get { return false; }
        }

        public override void OnBack()
        {
            base.OnBack();
        }
    }


    /// <summary>
    /// Event names share the private BASE prefix, so each value reads ApplicationCMD_ followed by
    /// its suffix. For example, RAIDS_NEW_TOURNAMENT_UPDATE is the string
    /// ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE. The concatenation joins constants only, so it is
    /// done at compile time and each result is itself a const.
    /// </summary>
    public class HotApplicationCMD
    {
        /// <summary>
        /// Private, so callers see only the full names. Changing it changes every event string in
        /// this class at once.
        /// </summary>
        const string BASE = "ApplicationCMD_";
        public const string RAIDS_NEW_TOURNAMENT_UPDATE = BASE + "RAIDS_NEW_TOURNAMENT_UPDATE";
        public const string TournamentMatch = BASE + "TournamentMatch";

        public const string RAIDS_NEW_BALANCE_UPDATE = BASE + "RAIDS_NEW_BALANCE_UPDATE";
        public const string BalanceMatch = BASE + "BalanceMatch";
        public const string BalanceBattleLog = BASE + "BalanceBattleLog";
        public const string BalanceItemChange = BASE + "BalanceItemChange";
        public const string BalanceRefreshRewardBox = BASE + "BalanceRefreshRewardBox";
        public const string NewGetOtherPlayerInfo = BASE + "NewGetOtherPlayerInfo";

        public const string UpdateNewBTBlessList = BASE + "UpdateNewBTBlessList";
        public const string UpdateNewBTBlessBox = BASE + "UpdateNewBTBlessBox";
        public const string UpdateNewBTRank = BASE + "UpdateNewBTRank";

        public const string UpdateMyInfiniteTowerRank = BASE + "UpdateMyInfiniteTowerRank";
        public const string UpdateInfiniteTowerRank = BASE + "UpdateInfiniteTowerRank";
        public const string UpdateInfiniteTowerAssistHero = BASE + "UpdateInfiniteTowerAssistHero";
        public const string InfiniteTowerEnergyUpdate = BASE + "InfiniteTowerEnergyUpdate";
        public const string InfiniteTowerRewardInfoUpdate = BASE + "InfiniteTowerRewardInfoUpdate";
        public const string InfiniteTowerRankingInfoUpdate = BASE + "InfiniteTowerRankingInfoUpdate";


        public const string ChampionShipRefreshRewardBox = BASE + "ChampionShipRefreshRewardBox";
        public const string ChampionShipRefreshGlobalRankings = BASE + "ChampionShipRefreshGlobalRankings";

        public const string RefreshAllianceGveBoxRewardData = BASE + "RefreshAllianceGveBoxRewardData";
        public const string RefreshAllianceGveTaskView = BASE + "RefreshAllianceGveTaskView";
        public const string RefreshAllianceGveStageRewardView = BASE + "RefreshAllianceGveStageRewardView";
        public const string RefreshAllianceGveTaskList = BASE + "RefreshAllianceGveTaskList";
        public const string RefreshAllianceGveAllianceScoreSlider = BASE + "RefreshAllianceGveAllianceScoreSlider";
        public const string RefreshAllianceGve = BASE + "RefreshAllianceGve";
        public const string UpdateMainView = BASE + "UpdateMainView";
        public const string SetPlayerScoreBox = BASE + "SetPlayerScoreBox";

        public const string UpdateEndTaskData = BASE + "UpdateEndTaskData";
        public const string UpdateActivityItem = BASE + "UpdateActivityItem";
        public const string UpdateActivityItemByCreated = BASE + "UpdateActivityItemByCreated";

        public const string UpdateDataWorldBossDamageList = BASE + "UpdateDataWorldBossDamageList";

        public const string UpdateRankData = BASE + "UpdateRankData";
        /// <summary>
        /// The spelling Alliacne is part of the string value as well as the identifier, here and in
        /// UpdateMyAlliacneRankData.
        /// </summary>
        public const string UpdateAlliacneRankData = BASE + "UpdateAlliacneRankData";
        public const string UpdateMyRankData = BASE + "UpdateMyRankData";
        public const string UpdateMyAlliacneRankData = BASE + "UpdateMyAlliacneRankData";
        public const string UpdateAwardData = BASE + "UpdateAwardData";
        public const string UpdateGveRulesView = BASE + "UpdateGveRulesView";

        public const string UpdateViewNewTournamentBattleTransition = BASE + "UpdateViewNewTournamentBattleTransition";
        public const string UpdateDataNewTournamentBattleTransition = BASE + "UpdateDataNewTournamentBattleTransition";
        public const string NotifyMainUIUpdateEvent = BASE + "NotifyMainUIUpdateEvent";

        /// <summary>
        /// The only event in this class whose suffix differs from its identifier: the value ends in
        /// UPDATE_ROUND_TIME.
        /// </summary>
        public const string UpdateRoundTime = BASE + "UPDATE_ROUND_TIME";

        public const string UpdateNewBattlePassInfo = BASE + "UpdateNewBattlePassInfo"; //从服务器拿到的数据
        public const string UPDATE_NEWBATTLEPASS_REDDOT = BASE + "UPDATE_NEWBATTLEPASS_REDDOT";

        public const string TaskJumpToMapEvent = BASE + "TaskJumpToMapEvent";
        public const string SCBattlepassTwoInit = BASE + "SCBattlepassTwoInit"; // 第2版BP初始化时广播
        public const string SCBattlepassTwoUpdate = BASE + "SCBattlepassTwoUpdate"; // 第2版BP数据更新时广播 - 这里面主要传了 goodsId 和 levelLib
        public const string SCBattlepassTwoQuestUpdate = BASE + "SCBattlepassTwoQuestUpdate"; // 各个任务进度更新时调用
        public const string SCBattlepassTwoGainQuestReward = BASE + "SCBattlepassTwoGainQuestReward"; // 领取任务奖励之后调用
        public const string SCBattlepassTwoGainStoreExp = BASE + "SCBattlepassTwoGainStoreExp"; // 领取超出经验后调用
        public const string SCBattlepassTwoGainLevelReward = BASE + "SCBattlepassTwoGainLevelReward"; // 领取等级奖励时调用

        public const string SHOW_BATTLE_LEVEL_SKILL_NAME = BASE + "SHOW_BATTLE_LEVEL_SKILL_NAME";

        public const string CHANGE_BIRTHDAY = BASE + "CHANGE_BIRTHDAY";
        public const string UPDATE_HERO_EXCHANGE_DATA = BASE + "UPDATE_HERO_EXCHANGE_DATA";

        public const string UpdateFamilyQuestRank = BASE + "UpdateFamilyQuestRank";
        public const string UpdateFamilyPlayerQuestRank = BASE + "UpdateFamilyPlayerQuestRank";
        public const string UpdateFamilyQuestAllianceScore = BASE + "UpdateFamilyQuestAllianceScore";
        public const string UpdateFamilyQuestAllianceMemberRank = BASE + "UpdateFamilyQuestAllianceMemberRank";
        public const string UpdateFamilyQuestBoxReward = BASE + "UpdateFamilyQuestBoxReward";
        public const string UPDATE_SUMMON_GEMS_PROGRESS_DATA = BASE + "UPDATE_SUMMON_GEMS_PROGRESS_DATA";
    }

    /// <summary>
    /// Resource paths, relative and slash-separated, each made of Hot/, then a Window_ folder, then
    /// an item name.
    /// </summary>
    public class HotGameUINames
    {

        public const string RaidsHeroItem = "Hot/Window_Raids/HeroItem";
        public const string HeroItem_New = "Hot/Window_EditTeam/HeroItem_New";
        public const string TroopsItem_New = "Hot/Window_EditTeam/TroopsItem_New";
        public const string HeroAndSoldierItem_New = "Hot/Window_EditTeam/HeroAndSoldierItem_New";
        public const string ItemForEditTeam_New = "Hot/Window_EditTeam/ItemForEditTeam_New";
        public const string EditTeamTroopsItem = "Hot/Window_EditTeam/EditTeamTroopsItem";
        public const string EditTeamArtifactItem = "Hot/Window_EditTeam/EditTeamArtifactItem";
        public const string ArtifactItem2 = "Hot/Window_EditTeam/ArtifactItem2";
        public const string RaidsPlayerInfoHeroTroopItem = "Hot/Window_Raids/PlayerInfoHeroTroopItem";

        /// <summary>
        /// Shares the leaf name HeroItem with RaidsHeroItem; only the Window_Summon folder tells
        /// the two paths apart.
        /// </summary>
        public const string HeroItem_SummonReincarnation = "Hot/Window_Summon/HeroItem";

        public const string AwardItem_SummonGems = "Hot/Window_SummonGems/ItemForSummonGems";
    }

    /// <summary>
    /// Icon keys, most of them lowercase, while ILSample keeps its capitals as written.
    /// </summary>
    public class HotIconType
    {
        public const string ILSample = "ILSample";
        public const string MythicTitanOpenBG = "mythictitanopenbg";
        public const string HeroEvolutionIcon = "";
        public const string Box = "box";
    }

    /// <summary>
    /// Red-dot ids come in two kinds. The first group are public static int fields, so they can be
    /// reassigned at run time and cannot serve as switch case labels or attribute arguments. The
    /// rest are const and fixed at compile time.
    /// </summary>
    public class HotRedDotType
    {
        public static int ChapterMission = 1001;

        public static int RaidsTournament = 1101;
        public static int RaidsTournamentMainUI = 1102;

        public static int RaidsBalance = 1103;
        public static int RaidsBalanceMainUI = 1104;
        public static int BalanceIconMainUI = 1105;
        public static int BattlePassTwo = 1107;
        public static int BattlePassTwo_Challengs = 1108;
        public static int BattlePassTwo_Rewards = 1109;

        public const int Task = 101;
        /// <summary>
        /// 背包
        /// </summary>
        public const int Bag = 201;

        /// <summary>
        /// 兵种
        /// </summary>
        public const int Troops = 202;

        /// <summary>
        /// 战斗道具
        /// </summary>
        public const int BattleItem = 203;

        /// <summary>
        /// [材料]
        /// </summary>
        public const int Materials = 204;

        public const int Ascension = 2041;

        /// <summary>
        /// [锻造] 
        /// </summary>
        public const int Crafting = 2042;

        /// <summary>
        /// [通用卡]
        /// </summary>
        public const int General = 205;

        /// <summary>
        /// [功能卡]
        /// </summary>
        public const int Utility = 206;

        /// <summary>
        /// 图章
        /// </summary>
        public const int Emblems = 207;

        /// <summary>
        /// 头像
        /// </summary>
        public const int HeadAvatars = 208;

        /// <summary>
        /// 头像框
        /// </summary>
        public const int HeadBackgrounds = 209;

        /// <summary>
        /// 气泡
        /// </summary>
        public const int HeadPins = 210;

        /// <summary>
        /// 进阶药水
        /// </summary>
        public const int Advance = 211;

        /// <summary>
        /// 神器
        /// </summary>
        public const int Artifacts = 212;

        public const int Hero = 301;

        public const int Email = 401;

        public const int Summon = 501;

        /// <summary>
        /// 联盟
        /// </summary>
        public const int Alliance = 601;

        /// <summary>
        /// 联盟聊天
        /// </summary>
        public const int AllianceChat = 602;

          
        /// <summary>
        /// 留言
        /// </summary>
        public const int AllianceMeeageChat = 603;

        /// <summary>
        /// 攻城
        /// </summary>
        public const int AllianceWar = 604;

        public const int ShopGiftBag = 701;
        public const int ShopGiftBagButton = 702;

        /// <summary>
        /// 任务
        /// </summary>
        public const int Quests = 801;
        /// <summary>
        /// Derived from Quests, giving 802, 803 and 804, so changing Quests moves all three.
        /// </summary>
        public const int QuestsMineWar = Quests + 1;
        public const int QuestsMineLog = Quests + 2;
        public const int QuestsMapMineWar = Quests + 3;

        /// <summary>
        /// 战斗通行证
        /// </summary>
        public const int BattlePass = 901;

        /// <summary>
        /// 战斗通行证 - 任务
        /// </summary>
        public const int BattlePass_Challengs = 902;

        /// <summary>
        /// 战斗通行证 - 奖励
        /// </summary>
        public const int BattlePass_Rewards = 903;


        /// <summary>
        /// The NewBattlePass ids 904 to 906 continue straight after the BattlePass ids 901 to 903.
        /// </summary>
        public const int NewBattlePass = 904;
        public const int NewBattlePass_Challengs = 905;
        public const int NewBattlePass_Rewards = 906;
    }


    class HotScreenType
    {
    }
}
