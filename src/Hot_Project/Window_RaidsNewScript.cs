/*
 * Drives the raids window, which switches between a global arena view, a tournament view and a
 * balance match view through three toggles that set _raidsViewType and then call
 * RefreshTournamentView. OnInit looks up every widget by hierarchy path and wires button, toggle
 * and page events. OnData parses config constants, loads the defence TeamData objects and fills
 * the global panel. OnOpen subscribes to server notifications and the per-frame timer, then picks
 * the starting view. ShowTournamentView and ShowBalanceView redraw from the init messages cached
 * in RaidsModel and RaidsBalanceModel; OnUpdate refreshes countdowns every fifteenth frame, and
 * OnClose removes each subscription OnOpen added.
 */
namespace Hot_Project
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine.UI;
    using HotMsg;
    using System.Linq;
    using SuperScrollView;
    using DG.Tweening;
    using System.Text;

    /// <summary>
    /// Full-screen window (IsFullScreen returns true) whose fields form parallel widget sets: the
    /// global arena panel, the single-team tournament under Rect_Tournament, the three-team
    /// tournament under Rect_NewTournament used when the contest model is 3, and the balance match
    /// under Rect_Balance. Most tournament code writes to both tournament sets on every redraw, and
    /// RefreshTournamentView decides which of them is visible.
    /// </summary>
    public class Window_RaidsNewScript : UIWindow
    {
        #region 界面组件

        GameButton GameButton_Close;
        GameButton GameButton_Food;
        GameButton GameButton_RaidEnergy;
        GameButton GameButton_TournamentEnergy;

        GameButton GameButton_EditTeam;
        GameButton GameButton_Find;
        GameButton GameButton_LeaderBoard;

        GameObject Rect_Bottom;
        GameObject Rect_RaidArenaList;
        GameObject Rect_Player;

        RedDot RedDot_Tournament;
        /// <summary>
        /// The three view toggles act only when switched on: each listener sets _raidsViewType
        /// before refreshing, so turning a toggle off does nothing. JumpToView also sets them from
        /// code when the window opens with a requested view.
        /// </summary>
        Toggle Toggle_Global;
        Toggle Toggle_Tournament;
        //首页第二界面
        GameButton GameButton_Join;
        GameButton GameButton_JoinRankTip;
        GameButton GameButton_JoinRankInfoTip;
        GameButton GameButton_Battle;
        GameButton GameButton_EditorTeam;
        GameButton GameButton_Rules;
        GameButton GameButton_LearderBoard;
        GameButton GameButton_Loot;
        GameButton GameButton_TopDescTip;
        GameButton GameButton_BattleRankTip;
        GameButton GameButton_BattleRankInfoTip;
        GameButton GameButton_DefeatsInfoTip;
        GameButton GameButton_Continue;

        /// <summary>
        /// Top-bar counters for the event views: RefreshTournamentView shows Rect_TournamentEnergy
        /// only in the tournament view, Rect_BalanceEnergy only in the balance view, and Rect_Gem
        /// in both, hiding all three in the global view.
        /// </summary>
        GameObject Rect_TournamentEnergy;
        GameObject Rect_Gem;
        GameObject Rect_Tournament;
        GameObject Rect_TopInfo;
        GameObject Rect_Time;

        /// <summary>
        /// Its children Image0 to Image4 become the values of _dicRelations, keyed 1 to 5, when the
        /// contest model is not 3; the matching Rect_NewAtrributeInfo children are used for model
        /// 3.
        /// </summary>
        GameObject Rect_AtrributeInfo;
        GameObject Rect_StarsInfo;
        /// <summary>
        /// Shared parent in three state groups of _dicViewRects (CanJion, MissJion and
        /// TournamemtEnd), so it must be shown whenever any of those keys is chosen and is hidden
        /// by the hide-all pass in ShowTournamentView.
        /// </summary>
        GameObject Rect_TournamentJoin;
        GameObject Rect_JoinRankInfo;
        GameObject Rect_JoinRankDetail;
        GameObject Rect_MissJoinDesc;
        GameObject Rect_TournamentBattle;
        GameObject Rect_BattleEditTeam;
        GameObject Rect_BattleUnEditTeam;
        /// <summary>
        /// Holds Image_bg0 to Image_bg3, whose Image_X children fill _listDefeats and mark lost
        /// lives in the locked battle state.
        /// </summary>
        GameObject Rect_DefeatsDetail;
        //底部阶段
        GameObject Rect_Toggle_Group;
        GameObject Rect_Toggle_Tournament;
        GameObject Rect_Toggle_Balance;


        /// <summary>
        /// Filled from GetTournamentStatusDescContent. Text_StageTimeDesc below takes its label
        /// from GetTournamentTimeDescContent, while Text_StageTime holds the ticking countdown that
        /// SetTournamentTime writes from OnUpdate.
        /// </summary>
        TextMeshProUGUI Text_StageStatusDesc;
        TextMeshProUGUI Text_BattleRewardDesc;
        TextMeshProUGUI Text_SpecialBattleRulesDesc;
        TextMeshProUGUI Text_SpecialBattleRulesDesc2;
        TextMeshProUGUI Text_StageTimeDesc;
        TextMeshProUGUI Text_StageTime;

        TextMeshProUGUI Text_TournamentJoinScore;
        TextMeshProUGUI Text_TournamentJoinRank;

        TextMeshProUGUI Text_TournamentBattleScore;
        TextMeshProUGUI Text_TournamentBattleRank;
        TextMeshProUGUI Text_TournamentBattleTeamPower;

        TextMeshProUGUI Text_TournamentContinueRank;
        TextMeshProUGUI Text_UnJoinDesc;

        /// <summary>
        /// Each layout has two hero strips: the EditorTeam strip is rebuilt in status 1 with items
        /// that open the team editor, and the UnEditorTeam strip in status 2 with items that only
        /// display heroes.
        /// </summary>
        ScrollViewLoop HeroLoopListEditorTeam;
        ScrollViewLoop HeroListUnEditorTeam;

        /// <summary>
        /// Ranking list shown once the contest reaches status 3 or 4; ShowRankInfo sets it up and
        /// OnGetItemByIndex supplies its rows.
        /// </summary>
        LoopListView2 LoopScrollView;

        /// <summary>
        /// Tinted with the frameColor of the active tournament config in ShowTournamentView,
        /// together with Image_NewFrameTop.
        /// </summary>
        Image Image_FrameTop;
        #region 界面组件(阶段三)

        //三队首页第二界面
        GameButton GameButton_NewJoin;
        GameButton GameButton_NewJoinRankTip;
        GameButton GameButton_NewJoinRankInfoTip;
        GameButton GameButton_NewBattle;
        GameButton GameButton_NewEditorTeam_1;
        GameButton GameButton_NewEditorTeam_2;
        GameButton GameButton_NewEditorTeam_3;
        GameButton GameButton_NewRules;
        GameButton GameButton_NewLearderBoard;
        GameButton GameButton_NewLoot;
        GameButton GameButton_NewTopDescTip;
        GameButton GameButton_NewBattleRankTip;
        GameButton GameButton_NewBattleRankInfoTip;
        GameButton GameButton_NewDefeatsInfoTip;
        GameButton GameButton_NewContinue;

        GameObject Rect_NewTournament;
        GameObject Rect_NewTopInfo;
        GameObject Rect_NewTime;

        GameObject Rect_NewAtrributeInfo;
        GameObject Rect_NewStarsInfo;
        GameObject Rect_NewTournamentJoin;
        GameObject Rect_NewJoinRankInfo;
        GameObject Rect_NewJoinRankDetail;
        GameObject Rect_NewMissJoinDesc;
        GameObject Rect_NewTournamentBattle;
        GameObject Rect_NewBattleEditTeam;
        GameObject Rect_NewBattleUnEditTeam;
        GameObject Rect_NewDefeatsDetail;


        TextMeshProUGUI Text_NewStageStatusDesc;
        TextMeshProUGUI Text_NewBattleRewardDesc;
        TextMeshProUGUI Text_NewSpecialBattleRulesDesc;
        TextMeshProUGUI Text_NewSpecialBattleRulesDesc2;
        TextMeshProUGUI Text_NewStageTimeDesc;
        TextMeshProUGUI Text_NewStageTime;

        TextMeshProUGUI Text_NewTournamentJoinScore;
        TextMeshProUGUI Text_NewTournamentJoinRank;

        TextMeshProUGUI Text_NewTournamentBattleScore;
        TextMeshProUGUI Text_NewTournamentBattleRank;
        /// <summary>
        /// Team captions for the three-team layout: ShowTournamentView writes team 1, 2 and 3 into
        /// both the editable copies and the locked copies on every redraw.
        /// </summary>
        TextMeshProUGUI Text_NewTournamentBattleEditorTeamNumber_1;
        TextMeshProUGUI Text_NewTournamentBattleEditorTeamNumber_2;
        TextMeshProUGUI Text_NewTournamentBattleEditorTeamNumber_3;
        TextMeshProUGUI Text_NewTournamentBattleUnEditorTeamNumber_1;
        TextMeshProUGUI Text_NewTournamentBattleUnEditorTeamNumber_2;
        TextMeshProUGUI Text_NewTournamentBattleUnEditorTeamNumber_3;
        TextMeshProUGUI Text_NewTournamentBattleTeamPower_1;
        TextMeshProUGUI Text_NewTournamentBattleTeamPower_2;
        TextMeshProUGUI Text_NewTournamentBattleTeamPower_3;

        TextMeshProUGUI Text_NewTournamentContinueRank;
        TextMeshProUGUI Text_NewUnJoinDesc;

        /// <summary>
        /// One strip per defence team in the three-team layout, each holding five items built by
        /// TournamentEditorHeroList or TournamentUnEditorTeamHeroList at scale 0.6.
        /// </summary>
        ScrollViewLoop NewHeroLoopListEditorTeam_1;
        ScrollViewLoop NewHeroLoopListEditorTeam_2;
        ScrollViewLoop NewHeroLoopListEditorTeam_3;
        ScrollViewLoop NewHeroListUnEditorTeam_1;
        ScrollViewLoop NewHeroListUnEditorTeam_2;
        ScrollViewLoop NewHeroListUnEditorTeam_3;

        /// <summary>
        /// Used in place of LoopScrollView by ShowRankInfo when the contest model is 3; both lists
        /// read the same ranking message.
        /// </summary>
        LoopListView2 NewLoopScrollView;

        Image Image_NewFrameTop;
        #endregion
        #region 界面组件(均衡赛)
        /// <summary>
        /// Balance toggle and its red dot; the toggle's parent Rect_Toggle_Balance follows
        /// BalanceSwitch in OnOpen.
        /// </summary>
        Toggle Toggle_Balance;
        RedDot RedDot_Balance;
        GameButton GameButton_BalanceJoin;
        GameButton GameButton_BalanceJoinRankTip;
        GameButton GameButton_BalanceJoinRankInfoTip;
        GameButton GameButton_BalanceBattle;
        GameButton GameButton_BalanceEditorTeam;
        GameButton GameButton_BalanceRules;
        GameButton GameButton_BalanceLearderBoard;
        GameButton GameButton_BalanceLoot;
        GameButton GameButton_BalanceTopDescTip;
        GameButton GameButton_BalanceBattleRankTip;
        GameButton GameButton_BalanceBattleRankInfoTip;
        GameButton GameButton_BalanceDefeatsInfoTip;
        GameButton GameButton_BalanceContinue;
        //底部阶段

        GameObject Rect_BalanceEnergy;
        GameObject Rect_Balance;
        GameObject Rect_BalanceTopInfo;
        GameObject Rect_BalanceTime;

        GameObject Rect_BalanceAtrributeInfo;
        GameObject Rect_BalanceStarsInfo;
        GameObject Rect_BalanceJoin;
        GameObject Rect_BalanceJoinRankInfo;
        GameObject Rect_BalanceJoinRankDetail;
        GameObject Rect_BalanceMissJoinDesc;
        GameObject Rect_BalanceBattle;
        GameObject Rect_BalanceBattleEditTeam;
        GameObject Rect_BalanceBattleUnEditTeam;
        GameObject Rect_BalanceDefeatsDetail;
        /// <summary>
        /// Score reward box of the balance match, visible only while the balance status is 2 and
        /// the player has signed up; RefreshRewardBox fills it, and ShowBalanceView hides it in
        /// every other case.
        /// </summary>
        GameObject Rect_BalanceRewardBox;
        //奖励宝箱
        public Slider Slider_BalanceBox;
        /// <summary>
        /// Glow over the balance box; RefreshRewardBox turns it on only while boxNum is above zero.
        /// </summary>
        public GameObject box_effect_reward_light;
        /// <summary>
        /// Plays while at least one box can be claimed; RefreshRewardBox disables it first, so the
        /// icon stays still otherwise.
        /// </summary>
        public Animation BalanceBoxIconAnimation;
        public GameButton BalanceBoxClick;
        public TextMeshProUGUI Text_BalanceBoxProgressNums;
        public TextMeshProUGUI Text_BalanceBoxDesc;

        TextMeshProUGUI Text_BalanceStageStatusDesc;
        TextMeshProUGUI Text_BalanceBattleRewardDesc;
        TextMeshProUGUI Text_BalanceSpecialBattleRulesDesc;
        TextMeshProUGUI Text_BalanceSpecialBattleRulesDesc2;
        TextMeshProUGUI Text_BalanceStageTimeDesc;
        TextMeshProUGUI Text_BalanceStageTime;

        TextMeshProUGUI Text_BalanceJoinScore;
        TextMeshProUGUI Text_BalanceJoinRank;

        TextMeshProUGUI Text_BalanceBattleScore;
        TextMeshProUGUI Text_BalanceBattleRank;
        TextMeshProUGUI Text_BalanceBattleTeamPower;

        TextMeshProUGUI Text_BalanceContinueRank;
        TextMeshProUGUI Text_BalanceUnJoinDesc;

        /// <summary>
        /// Shown through the BalancePreStart group in status 5, while Text_BalanceBattleNone is
        /// shown through BalanceBattleNone in status 6; both share Rect_BalanceJoin as their
        /// container.
        /// </summary>
        TextMeshProUGUI Text_BalancePreStart;
        TextMeshProUGUI Text_BalanceBattleNone;

        ScrollViewLoop BalanceHeroLoopListEditorTeam;
        ScrollViewLoop BalanceHeroListUnEditorTeam;

        LoopListView2 BalanceLoopScrollView;

        Image Image_BalanceFrameTop;

        /// <summary>
        /// Hidden only while the balance status is 0; ShowBalanceView shows it for every other
        /// status.
        /// </summary>
        TextMeshProUGUI Text_BalanceRuleTip;
        /// <summary>
        /// Number of score boxes claimable now, taken from GetBalanceCanGetBoxNum in
        /// RefreshRewardBox. OnBox lowers it by one per claim request but never below zero, and the
        /// next RefreshRewardBox recomputes it from the score.
        /// </summary>
        int boxNum = 0;

        TextMeshProUGUI Text_BalanceBoxNum;
        #endregion
        #region 界面组件(均衡赛)
        /// <summary>
        /// Global arena widgets: the defence team strip, the paged rank list and the player card
        /// texts, all filled in InitUIData.
        /// </summary>
        ScrollViewLoop scrollViewLoop_HeroLoopList;
        ScrollViewLoop scrollViewLoop_RaidRankList;
        /// <summary>
        /// Its column count is set to the number of ConfRaidRank rows, so all rank cards sit in a
        /// single row for the page view to step through.
        /// </summary>
        GridLayoutGroup raidRankGridLayoutGroup;
        TextMeshProUGUI teamPowerText;
        TextMeshProUGUI gbRankText;
        TextMeshProUGUI teamNumText;
        TextMeshProUGUI playerNameText;
        TextMeshProUGUI playerAllianceText;
        TextMeshProUGUI playerCupText;
        /// <summary>
        /// ReSize is called right after the cup count text changes so the medal panel fits the new
        /// number.
        /// </summary>
        MedalNumAutoSize medalNumAutoSize;

        /// <summary>
        /// Watchtower food and iron totals, written once in InitUIData from WatchtowerModel.
        /// </summary>
        TextMeshProUGUI watchTowerFood;
        TextMeshProUGUI watchTowerIron;
        /// <summary>
        /// Filled by PvpBox with the INIT_PVP_NUM_REWARD value through the
        /// raids_rank_panel_desc_001 template.
        /// </summary>
        TextMeshProUGUI medalTip;
        /// <summary>
        /// Same node as boxBtn; its sprite comes from the ConfRaidRank row of the player's medal
        /// level in UpdateRewardBox.
        /// </summary>
        Image mRewardBox;
        #endregion

        #endregion
        #region Struct

        /// <summary>
        /// Opening data: RaidsViewType picks the view OnOpen jumps to, and NONE leaves the current
        /// view. OnClose sets it back to NONE because OnData replaces param only when Data is
        /// non-null, so a stale request would otherwise be reused.
        /// </summary>
        public struct Param
        {
            public RaidsViewType RaidsViewType;
        }

        #endregion
        #region 模块变量

        Param param;

        /// <summary>
        /// Glow effect on the arena box, lit only while PvpBox sees status 2.
        /// </summary>
        GameObject mBoxAnimation;
        /// <summary>
        /// Reassigned by UpdateRaidsRank to the Image child whose 1-based name matches the selected
        /// page.
        /// </summary>
        GameObject imageNow;

        /// <summary>
        /// Pager on the rank list; its OnPageChanged event drives onHandleLoopTeam, which rescales
        /// the rank cards.
        /// </summary>
        PageView pageView;

        AvatarItem avatarItem;

        /// <summary>
        /// Defence team of the global arena, read from EditTeamNewModel in OnData; InitUIData and
        /// showEditTeam use it.
        /// </summary>
        int curDefTeamId = 1;
        /// <summary>
        /// Duration in seconds of the DOTween scale applied to rank cards when the page changes.
        /// </summary>
        float scaleTime = 0.1f;
        /// <summary>
        /// Rank level of the player, read in OnData. InitRaidsRankList turns it into the 0-based
        /// page index (level minus 1), and InitRaidsRankItem compares it with the 1-based card
        /// index to pick the highlighted card.
        /// </summary>
        int medalLevel = 1;
        Color32 grayColor = new Color32(155, 155, 156, 255);
        Color whiteColor = new Color(1, 1, 1, 1);
        /// <summary>
        /// Defence TeamData objects loaded in InitUIData: one for the arena, one for the
        /// single-team tournament, three for the three-team layout, and BalanceDefTeamData for the
        /// balance match. ShowTournamentView and ShowBalanceView call TeamHeroIsFull on them.
        /// </summary>
        public TeamData defenseTeamData;
        public TeamData tournamentDefTeamData;
        public TeamData NewtournamentDefTeamData_1;
        public TeamData NewtournamentDefTeamData_2;
        public TeamData NewtournamentDefTeamData_3;
        /// <summary>
        /// Arena box label: progress text in status 1, ready text in status 2, and the countdown
        /// from SetBoxClockTime in status 3.
        /// </summary>
        TextMeshProUGUI boxText;
        Image boxProgressImg;
        Slider boxProgressSlider;
        GameButton boxBtn;
        /// <summary>
        /// Copy of PvpBoxModel.status taken in PvpBox: 1 shows progress, 2 makes the box openable
        /// in onPvpBoxShow, 3 enables the countdown in SetBoxClockTime.
        /// </summary>
        int boxStatus;
        int boxProgress;
        /// <summary>
        /// Divided by 1000 in SetBoxClockTime before it is compared with
        /// PlayerInfoModel.CurrentTimestamp.
        /// </summary>
        long boxTrigerTime;

        /// <summary>
        /// Current view; RefreshTournamentView and OnUpdate switch on it. It is assigned by the
        /// toggle listeners, by JumpToView, and by OnOpen when both event switches are off.
        /// </summary>
        RaidsViewType _raidsViewType = RaidsViewType.VIEW_GLOBAL;
        TimerClock boxTimerClock;
        /// <summary>
        /// Optional energy bar found on Rect_Top; UpdateEnergy does nothing when it is missing.
        /// </summary>
        PlayerEnergyScript mPlayerEnergyScript;

        /// <summary>
        /// Maps attribute ids 1 to 5 to the icons Image0 to Image4; ShowTournamentView shows only
        /// the ids listed in ConfSpecialAttack.par3, or all five when par3 is empty.
        /// </summary>
        Dictionary<int, GameObject> _dicRelations = new Dictionary<int, GameObject>();
        /// <summary>
        /// Five star icons; ShowTournamentView shows the first par1[0] of them and hides the rest.
        /// </summary>
        List<GameObject> _listStars = new List<GameObject>();
        /// <summary>
        /// Four Image_X marks; in the locked battle state the first raidContest.failure of them are
        /// shown.
        /// </summary>
        List<GameObject> _listDefeats = new List<GameObject>();
        /// <summary>
        /// State groups keyed by the strings in listViewRectKeys. ShowTournamentView hides every
        /// object in every group, then shows only the group named by GetViewShowValue.
        /// </summary>
        Dictionary<string, List<GameObject>> _dicViewRects = new Dictionary<string, List<GameObject>>();
        /// <summary>
        /// Order matters: InitUIWidget fills the groups by index, so key i receives case i of its
        /// switch, and ShowTournamentView treats index 4 (BattleDisablEditorTeam) as the locked
        /// battle state that shows lives and the continue button. The spellings must match the
        /// strings GetViewShowValue returns.
        /// </summary>
        List<string> listViewRectKeys = new List<string> { "CanJion", "MissJion", "TournamemtEnd", "BattleEditorTeam", "BattleDisablEditorTeam" };

        /// <summary>
        /// Number of rank rows the list holds, from RANK_TOURNAMENT_SHOW_NUM; OnGetItemByIndex
        /// returns null at and past it, and scrolling turns on only when the rankings reach it.
        /// </summary>
        int tournamentRankShowNum;
        /// <summary>
        /// From TOURNAMENT_LOSSES_TIMES: a failure count at or above this value replaces the battle
        /// button with the continue button or a disabled battle button; the lives tip also quotes
        /// it.
        /// </summary>
        int tournamentDefeatLimitNum;
        /// <summary>
        /// Added to the config startTime to give the end of the status 1 countdown in
        /// SetTournamentTime.
        /// </summary>
        int tournamentPrepareTime;
        int tournamentBattleTime;
        /// <summary>
        /// One revive price per allowed reset, in config order; indexed by
        /// raidContest.buyFailureNum for the price label on the continue button.
        /// </summary>
        List<int> tournamentReliveCost = new List<int>();

        /// <summary>
        /// Key into HotConfTournamentActive. RefreshTournamentView picks sn or nextSn by status,
        /// and ShowTournamentView then sets it from sn whenever the init message exists.
        /// </summary>
        int tournamentActiveSN = 2;
        int tournamentExpiresLimit;
        /// <summary>
        /// Active tournament config row loaded in ShowTournamentView; LastDayInfo,
        /// SetTournamentTime and OnTopDescTipClick read its fields, so they need ShowTournamentView
        /// to have run first.
        /// </summary>
        HotConfTournamentActive conftournamentActive;
        /// <summary>
        /// heroRestrictions of the active config, passed to the tournament team editor as
        /// specialAttackSn.
        /// </summary>
        int specialAttackSnRremain;
        /// <summary>
        /// Count of entries in TOURNAMENT_RELIVE_COST, the bound that buyFailureNum is compared
        /// with before a price is looked up.
        /// </summary>
        int maxResetTimes;
        /// <summary>
        /// Set when a countdown reaches zero so CSRaidContestData is sent once rather than on every
        /// fifteenth frame; OnClose clears it so the next opening can request again.
        /// </summary>
        bool timeOutRannge;
        /// <summary>
        /// Total days of the active tournament, written by LastDayInfo as a side effect; the status
        /// and time labels compare against it right after calling LastDayInfo, so it is current
        /// when read.
        /// </summary>
        int tournamentDaysRemain;
        #endregion
        #region 阶段三模块变量
        public TeamData BalanceDefTeamData;
        Dictionary<int, GameObject> _dicBalanceRelations = new Dictionary<int, GameObject>();
        List<GameObject> _listBalanceStars = new List<GameObject>();
        List<GameObject> _listBalanceDefeats = new List<GameObject>();
        Dictionary<string, List<GameObject>> _dicBalanceViewRects = new Dictionary<string, List<GameObject>>();
        /// <summary>
        /// Seven keys instead of five: indices 5 and 6 cover the preview statuses 5 and 6, and
        /// index 4 is again the locked battle state checked in ShowBalanceView.
        /// </summary>
        List<string> listBalanceViewRectKeys = new List<string> { "BalanceCanJion", "BalanceMissJion", "BalanceEnd", "BalanceBattleEditorTeam", "BalanceBattleDisablEditorTeam", "BalancePreStart", "BalanceBattleNone" };
        int balanceRankShowNum;
        int balanceDefeatLimitNum;
        int balancePrepareTime;
        int balanceBattleTime;
        List<int> balanceReliveCost = new List<int>();
        /// <summary>
        /// Key into ConfBalanceActive, and the balanceSN sent with CSBalanceTakeBox in OnBox.
        /// </summary>
        int balanceActiveSN = 2;
        int balanceExpiresLimit;
        /// <summary>
        /// Loaded in ShowBalanceView; BalanceLastDayInfo, SetBalanceTime and
        /// OnBalanceTopDescTipClick read its fields afterwards.
        /// </summary>
        ConfBalanceActive confbalanceActive;
        int balancespecialAttackSnRremain;
        int balancemaxResetTimes;
        /// <summary>
        /// Once-only guard for CSRaceBalanceData, set when a balance countdown reaches zero.
        /// </summary>
        bool balancetimeOutRannge;
        /// <summary>
        /// Total balance days, written by BalanceLastDayInfo and compared by the balance status and
        /// time labels.
        /// </summary>
        int balanceDaysRemain;
        #endregion
        #region 回调函数

        /// <summary>
        /// Widget lookup has to run before event registration, because InitUIWidgetEvent attaches
        /// listeners to the fields InitUIWidget fills. m_needUnload collects the sprites and
        /// prefabs loaded by this window so they can be released.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // Created only when missing, so an existing unload table is kept rather than replaced.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            this.InitUIWidget();

            // 注册控件事件    
            this.InitUIWidgetEvent();
        }

        /// <summary>
        /// Reads the event constants with int.Parse, which throws on a missing or non-numeric
        /// value, then takes the current defence team id and medal level before InitUIData draws
        /// with them.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // With Data null the previous param stays, which OnClose has reset to NONE.
            if (Data != null)
            {
                param = (Param)Data;
            }
            // RANK_TOURNAMENT_SHOW_NUM bounds the rank list and TOURNAMENT_LOSSES_TIMES the number
            // of lives before continue is offered.
            tournamentRankShowNum = int.Parse(ConfConstants.Get("RANK_TOURNAMENT_SHOW_NUM").value);
            tournamentDefeatLimitNum = int.Parse(ConfConstants.Get("TOURNAMENT_LOSSES_TIMES").value);
            tournamentPrepareTime = int.Parse(ConfConstants.Get("TOURNAMENT_PREPARE_TIME").value);
            tournamentBattleTime = int.Parse(ConfConstants.Get("TOURNAMENT_BATTLE_TIME").value);
            // The revive price list is comma separated and every piece must parse as an integer;
            // e.g. "50,100" gives two entries, prices 50 for the first purchase and 100 for the
            // second.
            string[] costStr = ConfConstants.Get("TOURNAMENT_RELIVE_COST").value.Split(',');
            maxResetTimes = costStr.Length;
            tournamentReliveCost = costStr.Select(item => int.Parse(item)).ToList();
            tournamentExpiresLimit = int.Parse(ConfConstants.Get("TOURNAMENT_EXPIRES_DAYS").value);
            //new
            balanceRankShowNum = int.Parse(ConfConstants.Get("RANK_BALANCE_MATCH_SHOW_NUM").value);
            balanceDefeatLimitNum = int.Parse(ConfConstants.Get("BALANCE_MATCH_LOSSES_TIMES").value);
            balancePrepareTime = int.Parse(ConfConstants.Get("BALANCE_MATCH_PREPARE_TIME").value);
            balanceBattleTime = int.Parse(ConfConstants.Get("BALANCE_MATCH_BATTLE_TIME").value);
            string[] newCostStr = ConfConstants.Get("BALANCE_MATCH_RELIVE_COST").value.Split(',');
            balancemaxResetTimes = newCostStr.Length;
            balanceReliveCost = newCostStr.Select(item => int.Parse(item)).ToList();
            balanceExpiresLimit = int.Parse(ConfConstants.Get("BALANCE_MATCH_EXPIRES_DAYS").value);

            // curDefTeamId and medalLevel must be set here because InitUIData, InitHeroList and
            // InitRaidsRankList read them.
            curDefTeamId = Singleton<EditTeamNewModel>.Instance.DefendTeamId;
            medalLevel = PlayerModel.Instance.MedalLevel;
            this.InitUIData();
        }

        /// <summary>
        /// Each subscription added here is removed in OnClose.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            if (Singleton<EditTeamNewModel>.Instance.LastPvpAttackTeamId >= 701)
            {
                Singleton<EditTeamNewModel>.Instance.LastPvpAttackTeamId = 1;
            }
            // OnUpdate runs through RunTimer on every frame but only does work on every fifteenth
            // one.
            RunTimer.Instance.OnUpdate += OnUpdate;
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_PvpBox, PvpBox);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, UpdateEnergy);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BalanceRefreshRewardBox, RefreshRewardBox);
            #region 阶段三新增推送
            // Tournament updates and item changes both redraw the tournament view; a battle log
            // push only reopens the join rank detail panel.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE, ShowTournamentView);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_TournamentItemChange, ShowTournamentView);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_TournamentBattleLog, ShowBattleLog);
            #endregion
            #region 阶段三新增推送(均衡赛)
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_RAIDS_NEW_BALANCE_UPDATE, ShowBalanceView);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BalanceItemChange, ShowBalanceView);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_BalanceBattleLog, ShowBalanceBattleLog);
            #endregion

            // When the current time has reached the stored lastTime, the cached energy is reset
            // locally to the initial token count, INIT_3V3_TOURNAMENT for model 3 and
            // INIT_TOKEN_TOURNAMENT otherwise, before UpdateEnergy displays it.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp >= HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.lastTime)
                {
                    int initToken = int.Parse(ConfConstants.Get("INIT_3V3_TOURNAMENT").value);
                    HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy = initToken;
                }
            }
            else
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && Singleton<PlayerInfoModel>.Instance.CurrentTimestamp >= HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.lastTime)
                {
                    int initToken = int.Parse(ConfConstants.Get("INIT_TOKEN_TOURNAMENT").value);
                    HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy = initToken;
                }
            }
            // Balance energy gets the same local reset from INIT_TOKEN_BALANCE_MATCH once lastTime
            // has passed.
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp >= HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.lastTime)
                {
                    int initToken = int.Parse(ConfConstants.Get("INIT_TOKEN_BALANCE_MATCH").value);
                    HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy = initToken;
                }
            }
            // The toggle bar appears when either event switch is on, and each event toggle follows
            // its own switch.
            Rect_Toggle_Group.SetActive(Singleton<ApplicationModel>.Instance.TournamentSwitch || HotSingleton<HotApplicationModel>.Instance.BalanceSwitch);
            Rect_Toggle_Tournament.SetActive(Singleton<ApplicationModel>.Instance.TournamentSwitch);
            Rect_Toggle_Balance.SetActive(HotSingleton<HotApplicationModel>.Instance.BalanceSwitch);
            // A requested view is honoured only when at least one event is switched on and the
            // request is not NONE.
            if (Singleton<ApplicationModel>.Instance.TournamentSwitch || HotSingleton<HotApplicationModel>.Instance.BalanceSwitch)
            {
                if (param.RaidsViewType != RaidsViewType.NONE)
                {
                    JumpToView(param.RaidsViewType);
                }
            }
            // With both events off the view falls back to global, whatever the toggles or param
            // held.
            if (Singleton<ApplicationModel>.Instance.TournamentSwitch == false && HotSingleton<HotApplicationModel>.Instance.BalanceSwitch == false)
            {
                _raidsViewType = RaidsViewType.VIEW_GLOBAL;
            }

            // RefreshTournamentView runs here even when JumpToView already refreshed, so the
            // chosen view is drawn at least once per opening.
            UpdateEnergy();
            RefreshTournamentView();
        }

        /// <summary>
        /// The battle log notification reopens the rank detail panel that OnJionRankTipClick hides.
        /// </summary>
        public void ShowBattleLog()
        {
            Rect_JoinRankDetail.SetActive(true);
        }
        public void ShowBalanceBattleLog()
        {
            Rect_BalanceJoinRankDetail.SetActive(true);
        }
        /// <summary>
        /// Called after the listener has set _raidsViewType, so the refresh draws the newly
        /// selected view.
        /// </summary>
        void OnToggleGlobalClick()
        {

            RefreshTournamentView();
        }

        void OnToggleTournamentClick()
        {

            RefreshTournamentView();
        }

        void OnToggleBalanceClick()
        {
            RefreshTournamentView();
        }
        /// <summary>
        /// Also bound to the token refresh notification; does nothing when Rect_Top had no
        /// PlayerEnergyScript.
        /// </summary>
        public void UpdateEnergy()
        {

            if (mPlayerEnergyScript != null)
            {
                mPlayerEnergyScript.UpdateEnergy();
            }
        }
        /// <summary>
        /// 刷新奖励宝箱
        /// </summary>
        public void RefreshRewardBox()
        {
            // Picks one of three states from the balance score. With claimable boxes the slider is
            // full and the icon animates; while the score is at or below the next target, e.g. 150
            // of 200, the slider reads 0.75 and the text 150/200; past the last target the text
            // shows the target twice with the max message.
            Rect_BalanceRewardBox.gameObject.SetActive(true);
            BalanceBoxIconAnimation.enabled = false;
            Slider_BalanceBox.value = 0;
            // Assumes the balance init message is present, since its score is read directly.
            int score = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.score;
            int curSliderValue = HotSingleton<RaidsBalanceModel>.Instance.GetBalanceCurSlider(score);
            boxNum = HotSingleton<RaidsBalanceModel>.Instance.GetBalanceCanGetBoxNum(score);
            // When boxes are waiting, the target shown comes from GetBalanceCurRankScore instead
            // of GetBalanceCurSlider.
            if (boxNum > 0)
            {
                curSliderValue = HotSingleton<RaidsBalanceModel>.Instance.GetBalanceCurRankScore(score);
                Text_BalanceBoxProgressNums.text = string.Format("{0}/{1}", score, curSliderValue);
                Text_BalanceBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_bonus_points"), string.Format("<color=#f9951b>{0}</color>", curSliderValue));
                Slider_BalanceBox.value = 1; ;
                BalanceBoxIconAnimation.enabled = true;
                BalanceBoxIconAnimation.Play(PlayMode.StopAll);
            }
            else if (score <= curSliderValue)
            {
                Text_BalanceBoxProgressNums.text = string.Format("{0}/{1}", score, curSliderValue);
                Text_BalanceBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_bonus_points"), string.Format("<color=#f9951b>{0}</color>", curSliderValue));
                // The float cast keeps the fraction; integer division would give 0 for any score
                // below the target.
                Slider_BalanceBox.value = ((score / (float)curSliderValue));
            }
            else
            {
                Text_BalanceBoxProgressNums.text = string.Format("{0}/{1}", curSliderValue, curSliderValue);
                Text_BalanceBoxDesc.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_bonus_points_max");
                Slider_BalanceBox.value = 1f;
                box_effect_reward_light.SetActive(false);
            }
            // This decides the glow for every branch: on only while a box is claimable.
            box_effect_reward_light.SetActive(boxNum > 0);
            // The count badge appears only for two or more boxes; a single box shows no number.
            if (boxNum > 1)
            {
                Text_BalanceBoxNum.text = string.Format("x{0}", boxNum);
            }
            else
            {
                Text_BalanceBoxNum.text = "";
            }
        }

        /// <summary>
        /// Removes every subscription from OnOpen, including the reward box one, and detaches
        /// OnUpdate so no countdown runs while the window is closed.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_PvpBox, PvpBox);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, UpdateEnergy);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE, ShowTournamentView);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_TournamentItemChange, ShowTournamentView);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_TournamentBattleLog, ShowBattleLog);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RAIDS_NEW_BALANCE_UPDATE, ShowBalanceView);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BalanceItemChange, ShowBalanceView);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BalanceBattleLog, ShowBalanceBattleLog);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_BalanceRefreshRewardBox, RefreshRewardBox);

            RunTimer.Instance.OnUpdate -= OnUpdate;

            this.OnCloseClearRes();
            // Clearing the guard lets a later opening request fresh data again when a countdown
            // expires.
            timeOutRannge = false;
            param.RaidsViewType = RaidsViewType.NONE;
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        /// <summary>
        /// Back navigation hides the window the same way the close button does.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();

            this.closeUI();
        }

        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }
        #endregion
        #region 模块方法

        /// <summary>
        /// Loads every defence TeamData before anything draws it, since ShowTournamentView and
        /// ShowBalanceView call TeamHeroIsFull on these objects. Then fills the player card,
        /// watchtower totals, arena box sprite, hero strip, rank pages and PvP box.
        /// </summary>
        void InitUIData()
        {
            defenseTeamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(curDefTeamId);
            tournamentDefTeamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.DefTeamID);
            NewtournamentDefTeamData_1= Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_1);
            NewtournamentDefTeamData_2 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_2);
            NewtournamentDefTeamData_3 = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.NewDefTeamID_3);
            BalanceDefTeamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID);
            // Power goes through the raids_rank_panel_desc_005 template; the cost output is
            // discarded.
            defenseTeamData.GetTeamCostAndPower(out int _cost, out int _power);
            teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", _power);
            // The global rank number is formatted by CommonUtil.SetGlobalRankFormat before
            // display.
            gbRankText.text = CommonUtil.SetGlobalRankFormat(PlayerModel.Instance.globalRank);
            teamNumText.text = defenseTeamData.TeamName;

            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = PlayerModel.Instance.MedalLevel,
                PlayerLevel = PlayerModel.Instance.Level
            });
            // The name moves to one of two fixed heights depending on whether the alliance line is
            // shown.
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                playerAllianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                playerAllianceText.gameObject.SetActive(true);
                playerNameText.rectTransform.anchoredPosition = new Vector2(playerNameText.rectTransform.anchoredPosition.x, 461);
            }
            else
            {
                playerAllianceText.gameObject.SetActive(false);
                playerNameText.rectTransform.anchoredPosition = new Vector2(playerNameText.rectTransform.anchoredPosition.x, 430);
            }
            playerNameText.text = PlayerModel.Instance.Name;
            playerCupText.text = PlayerModel.Instance.MedalNum.ToString();
            medalNumAutoSize.ReSize();

            watchTowerFood.text = Singleton<WatchtowerModel>.Instance.CurrentCollectFood.ToString();
            watchTowerIron.text = Singleton<WatchtowerModel>.Instance.CurrentCollectIron.ToString();
            // Order matters: InitHeroList needs defenseTeamData from above, and InitRaidsRankList
            // needs medalLevel from OnData.
            UpdateRewardBox();
            InitHeroList();
            InitRaidsRankList();
            // PvpBox fills the arena box from PvpBoxModel; it is also called on every PvpBox
            // notification.
            PvpBox();
        }

        /// <summary>
        /// 初始化界面组件
        /// </summary>
        void InitUIWidget()
        {
            // Looks up all widgets by hierarchy path, then builds the lookup tables for the
            // tournament layout chosen by the contest model and for the balance match. The energy
            // script is initialised here only if Rect_Top carries one.
            mPlayerEnergyScript = this.FindChildComponent<PlayerEnergyScript>("Rect_Top");
            if (mPlayerEnergyScript != null)
            {
                mPlayerEnergyScript.Init();
            }
            GameButton_Close = this.FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
            GameButton_Food = this.FindChildComponent<GameButton>("Rect_Top/Rect_Food");
            GameButton_RaidEnergy = this.FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
            GameButton_TournamentEnergy = this.FindChildComponent<GameButton>("Rect_Top/Rect_TournamentEnergy");

            GameButton_EditTeam = this.FindChildComponent<GameButton>("Rect_Player/edit_team_btn");
            GameButton_LeaderBoard = this.FindChildComponent<GameButton>("Rect_RaidArenaList/gameButton_LeaderBoard");
            GameButton_Find = this.FindChildComponent<GameButton>("Rect_Bottom/gameButton_Find");

            Rect_Bottom = this.FindChild("Rect_Bottom");
            Rect_RaidArenaList = this.FindChild("Rect_RaidArenaList"); ;
            Rect_Player = this.FindChild("Rect_Player");

            // Toggle_Group holds the view toggles; OnOpen shows or hides the group and the two
            // event toggles.
            Rect_Toggle_Group = this.FindChild("Toggle_Group");
            Rect_Toggle_Tournament = this.FindChild("Toggle_Group/Toggle_Tournament");
            Rect_Toggle_Balance = this.FindChild("Toggle_Group/Toggle_Balance");
            Toggle_Global = this.FindChildComponent<Toggle>("Toggle_Group/Toggle_Global");
            Toggle_Tournament = this.FindChildComponent<Toggle>("Toggle_Group/Toggle_Tournament");
            RedDot_Tournament = this.FindChildComponent<RedDot>("Toggle_Group/Toggle_Tournament/RedDotItem");
            // Single-team tournament widgets under Rect_Tournament; the three-team and balance
            // sections below use the same sub-paths under their own roots.
            GameButton_TopDescTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_TopInfo/Image_EmptyButton");
            GameButton_Rules = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_TopInfo/Rect_Buttons/GameButton_Rules");
            GameButton_LearderBoard = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_TopInfo/Rect_Buttons/GameButton_LeaderBoard");
            GameButton_Loot = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_TopInfo/Rect_Buttons/GameButton_Loot");

            GameButton_Join = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Join/GameButton_Join");
            GameButton_JoinRankTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo/GameButton_JoinRankTip");
            GameButton_JoinRankInfoTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo");

            GameButton_Battle = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/GameButton_Battle");
            GameButton_EditorTeam = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/Rect_EditTeam/Gamebutton_EditTeam");
            GameButton_BattleRankInfoTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo");
            GameButton_BattleRankTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/GameButton_BattleRankTip");
            GameButton_Continue = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue");
            GameButton_DefeatsInfoTip = this.FindChildComponent<GameButton>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/EmptyButton");

            Rect_Tournament = this.FindChild("Rect_Tournament");
            Rect_TopInfo = this.FindChild("Rect_Tournament/Rect_TopInfo");
            Image_FrameTop = this.FindChildComponent<Image>("Rect_Tournament/Rect_TopInfo/Image_Frame");
            Rect_Time = this.FindChild("Rect_Tournament/Rect_TopInfo/Rect_Time");
            Rect_AtrributeInfo = this.FindChild("Rect_Tournament/Rect_TopInfo/Rect_Atrribute");
            Rect_StarsInfo = this.FindChild("Rect_Tournament/Rect_TopInfo/Rect_Stars");
            Rect_TournamentEnergy = this.FindChild("Rect_Top/Rect_TournamentEnergy");
            Rect_Gem = this.FindChild("Rect_Top/Rect_Gem");
            Rect_TournamentJoin = this.FindChild("Rect_Tournament/Rect_Join/");
            Rect_JoinRankInfo = this.FindChild("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo");
            Rect_JoinRankDetail = this.FindChild("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail");
            Rect_MissJoinDesc = this.FindChild("Rect_Tournament/Rect_Join/Rect_MissJoinDesc");
            Rect_TournamentBattle = this.FindChild("Rect_Tournament/Rect_Battle");
            Rect_BattleEditTeam = this.FindChild("Rect_Tournament/Rect_Battle/Rect_EditTeam");
            Rect_BattleUnEditTeam = this.FindChild("Rect_Tournament/Rect_Battle/Rect_UnEditTeam");
            Rect_DefeatsDetail = this.FindChild("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/Rect_DefeatsDetail");

            Text_StageStatusDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Text_StageStatusDesc");
            Text_SpecialBattleRulesDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Text_SpecialBattleRulesDesc");
            Text_SpecialBattleRulesDesc2 = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Text_SpecialBattleRulesDesc2");
            Text_StageTimeDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Rect_Time/Text_StageTimeDesc");
            Text_StageTime = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Rect_Time/Item/Text_Time");
            Text_BattleRewardDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_TopInfo/Text_BattleRewardDesc");

            Text_TournamentJoinScore = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo/Rect_Score/Text_ScoreNum");
            Text_TournamentJoinRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo/Text_Rank");
            Text_UnJoinDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Join/Text_UnJoinDesc");

            Text_TournamentBattleScore = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Rect_Score/Text_ScoreNum");
            Text_TournamentBattleRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Text_Rank");
            Text_TournamentBattleTeamPower = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Battle/Rect_EditTeam/Text_TeamPower");

            Text_TournamentContinueRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue/RectRoot/Num");

            HeroLoopListEditorTeam = this.FindChildComponent<ScrollViewLoop>("Rect_Tournament/Rect_Battle/Rect_EditTeam/HeroLoopList");
            HeroListUnEditorTeam = this.FindChildComponent<ScrollViewLoop>("Rect_Tournament/Rect_Battle/Rect_UnEditTeam/HeroLoopList");
            LoopScrollView = this.FindChildComponent<LoopListView2>("Rect_Tournament/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail/Rect_Scroll");

            #region 阶段三
            // Three-team layout widgets: the same structure as the single-team one, with
            // EditTeam_1 to EditTeam_3 children holding per-team captions, power texts and hero
            // strips.
            GameButton_NewTopDescTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_TopInfo/Image_EmptyButton");
            GameButton_NewRules = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_TopInfo/Rect_Buttons/GameButton_Rules");
            GameButton_NewLearderBoard = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_TopInfo/Rect_Buttons/GameButton_LeaderBoard");
            GameButton_NewLoot = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_TopInfo/Rect_Buttons/GameButton_Loot");

            GameButton_NewJoin = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Join/GameButton_Join");
            GameButton_NewJoinRankTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo/GameButton_JoinRankTip");
            GameButton_NewJoinRankInfoTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo");

            GameButton_NewBattle = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/GameButton_Battle");
            GameButton_NewEditorTeam_1 = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_1/Gamebutton_EditTeam");
            GameButton_NewEditorTeam_2 = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_2/Gamebutton_EditTeam");
            GameButton_NewEditorTeam_3 = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_3/Gamebutton_EditTeam");
            GameButton_NewBattleRankInfoTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo");
            GameButton_NewBattleRankTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/GameButton_BattleRankTip");
            GameButton_NewContinue = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue");
            GameButton_NewDefeatsInfoTip = this.FindChildComponent<GameButton>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/EmptyButton");

            Rect_NewTournament = this.FindChild("Rect_NewTournament");
            Rect_NewTopInfo = this.FindChild("Rect_NewTournament/Rect_TopInfo");
            Image_NewFrameTop = this.FindChildComponent<Image>("Rect_NewTournament/Rect_TopInfo/Image_Frame");
            Rect_NewTime = this.FindChild("Rect_NewTournament/Rect_TopInfo/Rect_Time");
            Rect_NewAtrributeInfo = this.FindChild("Rect_NewTournament/Rect_TopInfo/Rect_Atrribute");
            Rect_NewStarsInfo = this.FindChild("Rect_NewTournament/Rect_TopInfo/Rect_Stars");
            Rect_NewTournamentJoin = this.FindChild("Rect_NewTournament/Rect_Join/");
            Rect_NewJoinRankInfo = this.FindChild("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo");
            Rect_NewJoinRankDetail = this.FindChild("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail");
            Rect_NewMissJoinDesc = this.FindChild("Rect_NewTournament/Rect_Join/Rect_MissJoinDesc");
            Rect_NewTournamentBattle = this.FindChild("Rect_NewTournament/Rect_Battle");
            Rect_NewBattleEditTeam = this.FindChild("Rect_NewTournament/Rect_Battle/Rect_EditTeam");
            Rect_NewBattleUnEditTeam = this.FindChild("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam");
            Rect_NewDefeatsDetail = this.FindChild("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/Rect_DefeatsDetail");

            Text_NewStageStatusDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Text_StageStatusDesc");
            Text_NewSpecialBattleRulesDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Text_SpecialBattleRulesDesc");
            Text_NewSpecialBattleRulesDesc2 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Text_SpecialBattleRulesDesc2");
            Text_NewStageTimeDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Rect_Time/Text_StageTimeDesc");
            Text_NewStageTime = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Rect_Time/Item/Text_Time");
            Text_NewBattleRewardDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_TopInfo/Text_BattleRewardDesc");

            Text_NewTournamentJoinScore = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo/Rect_Score/Text_ScoreNum");
            Text_NewTournamentJoinRank = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo/Text_Rank");
            Text_NewUnJoinDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Join/Text_UnJoinDesc");

            Text_NewTournamentBattleScore = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Rect_Score/Text_ScoreNum");
            Text_NewTournamentBattleRank = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Text_Rank");
            Text_NewTournamentBattleEditorTeamNumber_1 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_1/Text_TeamNumber");
            Text_NewTournamentBattleEditorTeamNumber_2 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_2/Text_TeamNumber");
            Text_NewTournamentBattleEditorTeamNumber_3 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_3/Text_TeamNumber");
            Text_NewTournamentBattleUnEditorTeamNumber_1 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_1/Text_TeamNumber");
            Text_NewTournamentBattleUnEditorTeamNumber_2 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_2/Text_TeamNumber");
            Text_NewTournamentBattleUnEditorTeamNumber_3 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_3/Text_TeamNumber");
            Text_NewTournamentBattleTeamPower_1 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_1/Text_TeamPower");
            Text_NewTournamentBattleTeamPower_2 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_2/Text_TeamPower");
            Text_NewTournamentBattleTeamPower_3 = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_3/Text_TeamPower");

            Text_NewTournamentContinueRank = this.FindChildComponent<TextMeshProUGUI>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/GameButton_Continue/RectRoot/Num");

            NewHeroLoopListEditorTeam_1 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_1/HeroLoopList");
            NewHeroLoopListEditorTeam_2 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_2/HeroLoopList");
            NewHeroLoopListEditorTeam_3 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_EditTeam/EditTeam_3/HeroLoopList");

            NewHeroListUnEditorTeam_1 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_1/HeroLoopList");
            NewHeroListUnEditorTeam_2 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_2/HeroLoopList");
            NewHeroListUnEditorTeam_3 = this.FindChildComponent<ScrollViewLoop>("Rect_NewTournament/Rect_Battle/Rect_UnEditTeam/EditTeam_3/HeroLoopList");
            NewLoopScrollView = this.FindChildComponent<LoopListView2>("Rect_NewTournament/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail/Rect_Scroll");

            #endregion
            #region 阶段三(均衡赛)
            // Balance match widgets, including the score reward box and the two preview texts that
            // the tournament layouts lack.
            Toggle_Balance = this.FindChildComponent<Toggle>("Toggle_Group/Toggle_Balance");
            RedDot_Balance = this.FindChildComponent<RedDot>("Toggle_Group/Toggle_Balance/RedDotItem");

            GameButton_BalanceTopDescTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_TopInfo/Image_EmptyButton");
            GameButton_BalanceRules = this.FindChildComponent<GameButton>("Rect_Balance/Rect_TopInfo/Rect_Buttons/GameButton_Rules");
            GameButton_BalanceLearderBoard = this.FindChildComponent<GameButton>("Rect_Balance/Rect_TopInfo/Rect_Buttons/GameButton_LeaderBoard");
            GameButton_BalanceLoot = this.FindChildComponent<GameButton>("Rect_Balance/Rect_TopInfo/Rect_Buttons/GameButton_Loot");

            GameButton_BalanceJoin = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Join/GameButton_Join");
            GameButton_BalanceJoinRankTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo/GameButton_JoinRankTip");
            GameButton_BalanceJoinRankInfoTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo");

            GameButton_BalanceBattle = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/GameButton_Battle");
            GameButton_BalanceEditorTeam = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/Rect_EditTeam/Gamebutton_EditTeam");
            GameButton_BalanceBattleRankInfoTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo");
            GameButton_BalanceBattleRankTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/GameButton_BattleRankTip");
            GameButton_BalanceContinue = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/GameButton_Continue");
            GameButton_BalanceDefeatsInfoTip = this.FindChildComponent<GameButton>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/EmptyButton");

            Rect_Balance = this.FindChild("Rect_Balance");
            Rect_BalanceTopInfo = this.FindChild("Rect_Balance/Rect_TopInfo");
            Image_BalanceFrameTop = this.FindChildComponent<Image>("Rect_Balance/Rect_TopInfo/Image_Frame");
            Rect_BalanceTime = this.FindChild("Rect_Balance/Rect_TopInfo/Rect_Time");
            Rect_BalanceAtrributeInfo = this.FindChild("Rect_Balance/Rect_TopInfo/Rect_Atrribute");
            Rect_BalanceStarsInfo = this.FindChild("Rect_Balance/Rect_TopInfo/Rect_Stars");

            Rect_BalanceEnergy = this.FindChild("Rect_Top/Rect_BalanceEnergy");
            Rect_BalanceJoin = this.FindChild("Rect_Balance/Rect_Join/");
            Rect_BalanceJoinRankInfo = this.FindChild("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo");
            Rect_BalanceJoinRankDetail = this.FindChild("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail");
            Rect_BalanceMissJoinDesc = this.FindChild("Rect_Balance/Rect_Join/Rect_MissJoinDesc");
            Rect_BalanceBattle = this.FindChild("Rect_Balance/Rect_Battle");
            Rect_BalanceBattleEditTeam = this.FindChild("Rect_Balance/Rect_Battle/Rect_EditTeam");
            Rect_BalanceBattleUnEditTeam = this.FindChild("Rect_Balance/Rect_Battle/Rect_UnEditTeam");
            Rect_BalanceDefeatsDetail = this.FindChild("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Rect_DefeatsInfo/Rect_DefeatsDetail");

            Rect_BalanceRewardBox = this.FindChild("Rect_Balance/Rect_RewardBox/");
            Slider_BalanceBox = this.FindChildComponent<Slider>("Rect_Balance/Rect_RewardBox/Rect_Box/Slider_Box");
            box_effect_reward_light = this.FindChild("Rect_Balance/Rect_RewardBox/Rect_Box/box_effect_reward_light");
            BalanceBoxIconAnimation = this.FindChildComponent<Animation>("Rect_Balance/Rect_RewardBox/Rect_Box/BoxIconImage");
            BalanceBoxClick = this.FindChildComponent<GameButton>("Rect_Balance/Rect_RewardBox/Rect_Box/BoxClick");
            Text_BalanceBoxProgressNums = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_RewardBox/Rect_Box/Text_BoxProgressNums");
            Text_BalanceBoxDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_RewardBox/Rect_Box/Text_BoxDesc");
            Text_BalanceBoxNum = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_RewardBox/Text_BalanceBoxNum");

            Text_BalanceStageStatusDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Text_StageStatusDesc");
            Text_BalanceSpecialBattleRulesDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Text_SpecialBattleRulesDesc");
            Text_BalanceSpecialBattleRulesDesc2 = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Text_SpecialBattleRulesDesc2");
            Text_BalanceStageTimeDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Rect_Time/Text_StageTimeDesc");
            Text_BalanceStageTime = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Rect_Time/Item/Text_Time");
            Text_BalanceBattleRewardDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Text_BattleRewardDesc");
            Text_BalanceRuleTip = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_TopInfo/Text_BalanceRuleTip");

            Text_BalanceJoinScore = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo/Rect_Score/Text_ScoreNum");
            Text_BalanceJoinRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo/Text_Rank");
            Text_BalanceUnJoinDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Join/Text_UnJoinDesc");
            Text_BalancePreStart = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Join/Text_PreStart");
            Text_BalanceBattleNone = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Join/Text_BattleNone");
            Text_BalanceBattleScore = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Rect_Score/Text_ScoreNum");
            Text_BalanceBattleRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/Image_BattleRankInfo/Text_Rank");
            Text_BalanceBattleTeamPower = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Battle/Rect_EditTeam/Text_TeamPower");

            Text_BalanceContinueRank = this.FindChildComponent<TextMeshProUGUI>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/GameButton_Continue/RectRoot/Num");

            BalanceHeroLoopListEditorTeam = this.FindChildComponent<ScrollViewLoop>("Rect_Balance/Rect_Battle/Rect_EditTeam/HeroLoopList");
            BalanceHeroListUnEditorTeam = this.FindChildComponent<ScrollViewLoop>("Rect_Balance/Rect_Battle/Rect_UnEditTeam/HeroLoopList");
            BalanceLoopScrollView = this.FindChildComponent<LoopListView2>("Rect_Balance/Rect_Join/Rect_EndJoinRankInfo/Rect_RankInfoDetail/Rect_Scroll");
            #endregion

            // Global arena widgets: the hero strip, the rank pages and the player card.
            scrollViewLoop_HeroLoopList = this.FindChildComponent<ScrollViewLoop>("Rect_Player/scrollViewLoop_HeroLoopList");
            scrollViewLoop_RaidRankList = this.FindChildComponent<ScrollViewLoop>("Rect_RaidArenaList/scrollViewLoop_RaidRankList");
            raidRankGridLayoutGroup = this.FindChildComponent<GridLayoutGroup>("Rect_RaidArenaList/scrollViewLoop_RaidRankList/Viewport/Content");

            teamPowerText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/team_power");
            gbRankText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/global_rank_num");
            teamNumText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/team_num");
            playerNameText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/Name");
            playerAllianceText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/Alliance");
            // Fixed colours for the player card texts are applied once here.
            playerAllianceText.color = UIColor.blue1;
            teamNumText.color = UIColor.blue2;
            TextMeshProUGUI text = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/defense_team");
            TextMeshProUGUI cupText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_sign");
            text.color = UIColor.blue1;
            cupText.color = UIColor.blue1;
            teamPowerText.color = UIColor.blue1;
            medalTip = this.FindChildComponent<TextMeshProUGUI>("Rect_RaidArenaList/tip");
            playerCupText = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_num");
            avatarItem = this.FindChildComponent<AvatarItem>("Rect_Player/IconPanel/AvatarItem");
            medalNumAutoSize = this.FindChildComponent<MedalNumAutoSize>("Rect_Player/IconPanel/medal_panel");

            imageNow = this.FindChild("Rect_RaidArenaList/Image_Now");

            // The page count must equal the number of rank rows so each card is a page;
            // InitRaidsRankList later opens the page of the player's medal level.
            pageView = scrollViewLoop_RaidRankList.GetComponent<PageView>();

            pageView.SetPageViewNum(ConfRaidRank.array.Count);
            boxText = this.FindChildComponent<TextMeshProUGUI>("Rect_RaidArenaList/Image_RaidEnergyBg/Text_RaidEnergy");
            boxProgressSlider = this.FindChildComponent<Slider>("Rect_RaidArenaList/Image_RaidEnergyBg");
            boxBtn = this.FindChildComponent<GameButton>("Rect_RaidArenaList/box");

            watchTowerFood = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/tower_bg/Rect_Food/num");
            watchTowerIron = this.FindChildComponent<TextMeshProUGUI>("Rect_Player/tower_bg/Rect_Iron/num");
            mRewardBox = this.FindChildComponent<Image>("Rect_RaidArenaList/box");
            mBoxAnimation = this.FindChild("Rect_RaidArenaList/raid_effect_winer_light");

            // The contest model decides which layout fills the shared tables: _dicRelations,
            // _listStars, _listDefeats and _dicViewRects point to Rect_NewTournament children for
            // model 3 and to Rect_Tournament children otherwise, and ShowTournamentView drives
            // only that layout through them. Dictionary.Add throws on a repeated key, so this must
            // run once per window.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Key i + 1 makes the attribute ids 1 to 5 line up with ConfSpecialAttack.par3
                    // values; e.g. key 3 is Image2.
                    _dicRelations.Add(i + 1, this.FindChild(string.Format("Image{0}", i), Rect_NewAtrributeInfo));
                    _listStars.Add(this.FindChild(string.Format("Image{0}", i), Rect_NewStarsInfo));
                }

                // Four defeat marks, Image_bg0/Image_X to Image_bg3/Image_X.
                for (int i = 0; i < 4; i++)
                {
                    _listDefeats.Add(this.FindChild(String.Format("Image_bg{0}/Image_X", i), Rect_NewDefeatsDetail));
                }

                // Each group pairs a container with the one child that marks the state, in the
                // order of listViewRectKeys; e.g. index 3 pairs the battle container with the
                // editable team panel.
                for (int i = 0; i < 5; i++)
                {
                    List<GameObject> list = new List<GameObject>();
                    switch (i)
                    {
                        case 0:
                            list.AddRange(new GameObject[] { Rect_NewTournamentJoin, Text_NewUnJoinDesc.gameObject });
                            break;
                        case 1:
                            list.AddRange(new GameObject[] { Rect_NewTournamentJoin, Rect_NewMissJoinDesc.gameObject });
                            break;
                        case 2:
                            list.AddRange(new GameObject[] { Rect_NewTournamentJoin, Rect_NewJoinRankInfo.gameObject });
                            break;
                        case 3:
                            list.AddRange(new GameObject[] { Rect_NewTournamentBattle, Rect_NewBattleEditTeam.gameObject });
                            break;
                        case 4:
                            list.AddRange(new GameObject[] { Rect_NewTournamentBattle, Rect_NewBattleUnEditTeam.gameObject });
                            break;
                    }
                    _dicViewRects[listViewRectKeys[i]] = list;

                }
            }
            else
            {
                // Single-team layout: the same tables built from the Rect_Tournament children.
                for (int i = 0; i < 5; i++)
                {
                    _dicRelations.Add(i + 1, this.FindChild(string.Format("Image{0}", i), Rect_AtrributeInfo));
                }

                for (int i = 0; i < 5; i++)
                {
                    _listStars.Add(this.FindChild(string.Format("Image{0}", i), Rect_StarsInfo));
                }

                for (int i = 0; i < 4; i++)
                {
                    _listDefeats.Add(this.FindChild(String.Format("Image_bg{0}/Image_X", i), Rect_DefeatsDetail));
                }

                for (int i = 0; i < 5; i++)
                {
                    List<GameObject> list = new List<GameObject>();
                    switch (i)
                    {
                        case 0:
                            list.AddRange(new GameObject[] { Rect_TournamentJoin, Text_UnJoinDesc.gameObject });
                            break;
                        case 1:
                            list.AddRange(new GameObject[] { Rect_TournamentJoin, Rect_MissJoinDesc.gameObject });
                            break;
                        case 2:
                            list.AddRange(new GameObject[] { Rect_TournamentJoin, Rect_JoinRankInfo.gameObject });
                            break;
                        case 3:
                            list.AddRange(new GameObject[] { Rect_TournamentBattle, Rect_BattleEditTeam.gameObject });
                            break;
                        case 4:
                            list.AddRange(new GameObject[] { Rect_TournamentBattle, Rect_BattleUnEditTeam.gameObject });
                            break;
                    }
                    _dicViewRects[listViewRectKeys[i]] = list;

                }
            }

            #region 阶段三(均衡赛)
            // Balance tables are filled whatever the contest model is.
            for (int i = 0; i < 5; i++)
            {
                _dicBalanceRelations.Add(i + 1, this.FindChild(string.Format("Image{0}", i), Rect_BalanceAtrributeInfo));
            }

            for (int i = 0; i < 5; i++)
            {
                _listBalanceStars.Add(this.FindChild(string.Format("Image{0}", i), Rect_BalanceStarsInfo));
            }

            for (int i = 0; i < 4; i++)
            {
                _listBalanceDefeats.Add(this.FindChild(String.Format("Image_bg{0}/Image_X", i), Rect_BalanceDefeatsDetail));
            }

            // Seven groups; cases 5 and 6 reuse Rect_BalanceJoin with the preview texts.
            for (int i = 0; i < 7; i++)
            {
                List<GameObject> list = new List<GameObject>();
                switch (i)
                {
                    case 0:
                        list.AddRange(new GameObject[] { Rect_BalanceJoin, Text_BalanceUnJoinDesc.gameObject });
                        break;
                    case 1:
                        list.AddRange(new GameObject[] { Rect_BalanceJoin, Rect_BalanceMissJoinDesc.gameObject });
                        break;
                    case 2:
                        list.AddRange(new GameObject[] { Rect_BalanceJoin, Rect_BalanceJoinRankInfo.gameObject });
                        break;
                    case 3:
                        list.AddRange(new GameObject[] { Rect_BalanceBattle, Rect_BalanceBattleEditTeam.gameObject });
                        break;
                    case 4:
                        list.AddRange(new GameObject[] { Rect_BalanceBattle, Rect_BalanceBattleUnEditTeam.gameObject });
                        break;
                    case 5:
                        list.AddRange(new GameObject[] { Rect_BalanceJoin, Text_BalancePreStart.gameObject });
                        break;
                    case 6:
                        list.AddRange(new GameObject[] { Rect_BalanceJoin, Text_BalanceBattleNone.gameObject });
                        break;
                }
                _dicBalanceViewRects[listBalanceViewRectKeys[i]] = list;

            }
            #endregion
            // One column per rank row so the grid lays all cards in a single row.
            raidRankGridLayoutGroup.constraintCount = ConfRaidRank.array.Count;
        }

        /// <summary>
        /// Registers red dots, button handlers and toggle listeners. Both tournament layouts share
        /// the same handlers, so OnBattleClick and the list builders check the contest model
        /// themselves.
        /// </summary>
        void InitUIWidgetEvent()
        {

            // Red dots are registered with RedDotManager so their state can be updated from
            // outside this window.
            RedDot_Tournament.SetData(HotRedDotType.RaidsTournament);
            Singleton<RedDotManager>.Instance.AddPoint(HotRedDotType.RaidsTournament, RedDot_Tournament);
            #region 阶段三
            RedDot_Balance.SetData(HotRedDotType.RaidsBalance);
            Singleton<RedDotManager>.Instance.AddPoint(HotRedDotType.RaidsBalance, RedDot_Balance);
            #endregion

            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_EditTeam.onEnableClick.AddListener(showEditTeam);
            GameButton_Find.onEnableClick.AddListener(onFind);
            GameButton_LeaderBoard.onEnableClick.AddListener(onLeaderBoard);
            // The arena box button opens the box or its rules depending on boxStatus.
            boxBtn.onEnableClick.AddListener(onPvpBoxShow);

            // Both the rank tip button and the whole rank panel open the tournament history.
            GameButton_Join.onEnableClick.AddListener(OnJionClick);
            GameButton_JoinRankTip.onEnableClick.AddListener(OnJionRankTipClick);
            GameButton_JoinRankInfoTip.onEnableClick.AddListener(OnJionRankTipClick);

            GameButton_Battle.onEnableClick.AddListener(OnBattleClick);
            GameButton_Rules.onEnableClick.AddListener(OnRulesClick);
            GameButton_LearderBoard.onEnableClick.AddListener(onLeaderBoard);
            GameButton_Loot.onEnableClick.AddListener(OnLootClick);
            GameButton_TopDescTip.onEnableClick.AddListener(OnTopDescTipClick);
            GameButton_BattleRankTip.onEnableClick.AddListener(OnBattleRankTipClick);
            GameButton_BattleRankInfoTip.onEnableClick.AddListener(OnBattleRankInfoClick);
            GameButton_EditorTeam.onEnableClick.AddListener(OnEditorTeamClick);
            GameButton_Continue.onEnableClick.AddListener(OnContinueClick);
            GameButton_DefeatsInfoTip.onEnableClick.AddListener(onHandleDefeatsTips);
            #region 阶段三
            GameButton_NewJoin.onEnableClick.AddListener(OnJionClick);
            GameButton_NewJoinRankTip.onEnableClick.AddListener(OnJionRankTipClick);
            GameButton_NewJoinRankInfoTip.onEnableClick.AddListener(OnJionRankTipClick);

            GameButton_NewBattle.onEnableClick.AddListener(OnBattleClick);
            GameButton_NewRules.onEnableClick.AddListener(OnRulesClick);
            GameButton_NewLearderBoard.onEnableClick.AddListener(onLeaderBoard);
            GameButton_NewLoot.onEnableClick.AddListener(OnLootClick);
            GameButton_NewTopDescTip.onEnableClick.AddListener(OnTopDescTipClick);
            GameButton_NewBattleRankTip.onEnableClick.AddListener(OnBattleRankTipClick);
            GameButton_NewBattleRankInfoTip.onEnableClick.AddListener(OnBattleRankInfoClick);
            // Each three-team edit button opens the team editor for its own defence team id.
            GameButton_NewEditorTeam_1.onEnableClick.AddListener(OnEditorTeamClick_1);
            GameButton_NewEditorTeam_2.onEnableClick.AddListener(OnEditorTeamClick_2);
            GameButton_NewEditorTeam_3.onEnableClick.AddListener(OnEditorTeamClick_3);
            GameButton_NewContinue.onEnableClick.AddListener(OnContinueClick);
            GameButton_NewDefeatsInfoTip.onEnableClick.AddListener(onHandleDefeatsTips);
            #endregion
            #region 阶段三(均衡赛)
            GameButton_BalanceJoin.onEnableClick.AddListener(OnBalanceJionClick);
            GameButton_BalanceJoinRankTip.onEnableClick.AddListener(OnBalanceJionRankTipClick);
            GameButton_BalanceJoinRankInfoTip.onEnableClick.AddListener(OnBalanceJionRankTipClick);

            GameButton_BalanceBattle.onEnableClick.AddListener(OnBalanceBattleClick);
            GameButton_BalanceRules.onEnableClick.AddListener(OnBalanceRulesClick);
            GameButton_BalanceLearderBoard.onEnableClick.AddListener(onBalanceLeaderBoard);
            GameButton_BalanceLoot.onEnableClick.AddListener(OnBalanceLootClick);
            GameButton_BalanceTopDescTip.onEnableClick.AddListener(OnBalanceTopDescTipClick);
            GameButton_BalanceBattleRankTip.onEnableClick.AddListener(OnBalanceBattleRankTipClick);
            GameButton_BalanceBattleRankInfoTip.onEnableClick.AddListener(OnBalanceBattleRankInfoClick);
            GameButton_BalanceEditorTeam.onEnableClick.AddListener(OnBalanceEditorTeamClick);
            GameButton_BalanceContinue.onEnableClick.AddListener(OnBalanceContinueClick);
            GameButton_BalanceDefeatsInfoTip.onEnableClick.AddListener(onBalanceHandleDefeatsTips);
            // The balance box button uses AddListener with an object argument, which OnBox
            // receives.
            BalanceBoxClick.AddListener(OnBox);
            #endregion


            // Only the isOn true event acts, so switching a toggle off triggers no refresh.
            Toggle_Global.onValueChanged.AddListener((isOn) =>
            {
                if (isOn == true)
                {
                    _raidsViewType = RaidsViewType.VIEW_GLOBAL;
                    OnToggleGlobalClick();
                }
            });

            Toggle_Tournament.onValueChanged.AddListener((isOn) =>
            {
                if (isOn == true)
                {
                    _raidsViewType = RaidsViewType.VIEW_TOURNAMENT;
                    OnToggleTournamentClick();
                }
            });

            //阶段三均衡赛
            Toggle_Balance.onValueChanged.AddListener((isOn) =>
            {
                if (isOn == true)
                {
                    // Balance view is chosen before OnToggleBalanceClick refreshes.
                    _raidsViewType = RaidsViewType.VIEW_BALANCE;
                    OnToggleBalanceClick();
                }
            });

            // Page changes rescale the rank cards through UpdateRaidsRank.
            pageView.OnPageChanged += onHandleLoopTeam;
        }

        void JumpToView(RaidsViewType raidsViewType)
        {

            // Setting a toggle's isOn fires its listener when the value changes, which already
            // refreshes; the call at the end also covers a toggle that was already on.
            _raidsViewType = raidsViewType;
            if (_raidsViewType == RaidsViewType.VIEW_GLOBAL)
            {
                Toggle_Global.isOn = true;
            }
            else if (_raidsViewType == RaidsViewType.VIEW_TOURNAMENT)
            {
                Toggle_Tournament.isOn = true;
            }
            else if (_raidsViewType == RaidsViewType.VIEW_BALANCE)
            {
                Toggle_Balance.isOn = true;
            }
            RefreshTournamentView();
        }

        void UpdateRewardBox()
        {

            // Box sprite comes from the ConfRaidRank row for the current medal level, and the
            // atlas is recorded in m_needUnload.
            mRewardBox.sprite = ReplaceAssetManager.LoadSprite(IconType.ATLAS_TEXTURE_WINDOWBANNER, ConfRaidRank.Get(PlayerModel.Instance.MedalLevel).boxImage);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.ATLAS_TEXTURE_WINDOWBANNER);
        }

        void onHandleLoopTeam(int id)
        {
            UpdateRaidsRank(id);
        }

        /// <summary>
        /// Tweens the selected card to full size and every other card to 0.8 over scaleTime. With
        /// four ranks and id 1, card 1 grows to 1 while cards 0, 2 and 3 shrink. Expects content to
        /// hold one child per ConfRaidRank row, as InitRaidsRankList builds it.
        /// </summary>
        void UpdateRaidsRank(int id)
        {

            // Image names are 1-based, so page 0 selects Image1.
            imageNow = this.FindChild("Rect_RaidArenaList/Image" + (id + 1));
            (scrollViewLoop_RaidRankList.content.GetChild(id)).DOScale(Vector3.one, scaleTime);
            for (int i = 0; i < ConfRaidRank.array.Count; i++)
            {
                if (i != id)
                {
                    (scrollViewLoop_RaidRankList.content.GetChild(i)).DOScale(new Vector3(0.8f, 0.8f, 0.8f), scaleTime);
                }
            }
        }

        /// <summary>
        /// Rebuilds the arena defence strip from scratch: old children are cleared, then one
        /// HeroItem_New is made for each slot 1 to 5. Clicking an empty slot opens the team editor.
        /// </summary>
        void InitHeroList()
        {

            UnityUtil.ClearChildren(scrollViewLoop_HeroLoopList.content);
            // GetTeamFamiy is given the team's hero list before the items are built; nothing here
            // keeps its result.
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(defenseTeamData.teamId));
            for (int i = 1; i <= 5; i++)
            {
                HeroItem_New item = HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject);
                item.IniUI(defenseTeamData.GetHeroData(i), OpenHeroInfoType.FromeTeam, false, int.MaxValue, null, 0, HeroUseType.NONE);
                item.ClickNoDataAction = showEditTeam;
            }
        }

        /// <summary>
        /// Sets the panel visibility for _raidsViewType and, for the event views, asks the server
        /// for fresh data while drawing the cached data at once.
        /// </summary>
        void RefreshTournamentView()
        {
            switch (_raidsViewType)
            {
                case RaidsViewType.VIEW_GLOBAL:
                    {
                        // Global view: shows the arena and player panels, hides every event panel
                        // and counter, and rebuilds the hero strip.
                        GameButton_Food.gameObject.SetActive(true);
                        GameButton_RaidEnergy.gameObject.SetActive(true);
                        Rect_Bottom.SetActive(true);
                        Rect_RaidArenaList.SetActive(true);
                        Rect_Player.SetActive(true);
                        Rect_TournamentEnergy.SetActive(false);
                        Rect_BalanceEnergy.SetActive(false);
                        Rect_Gem.SetActive(false);

                        Rect_Gem.SetActive(false);
                        Rect_Tournament.SetActive(false);
                        Rect_NewTournament.SetActive(false);
                        Rect_Balance.SetActive(false);

                        InitHeroList();
                    }
                    break;
                case RaidsViewType.VIEW_TOURNAMENT:
                    {
                        // Tournament view: hides the arena and balance panels and shows the
                        // tournament counters and panel.
                        GameButton_Food.gameObject.SetActive(false);
                        GameButton_RaidEnergy.gameObject.SetActive(false);
                        Rect_Bottom.SetActive(false);
                        Rect_RaidArenaList.SetActive(false);
                        Rect_Player.SetActive(false);
                        Rect_BalanceEnergy.SetActive(false);
                        Rect_Balance.SetActive(false);

                        Rect_TournamentEnergy.SetActive(true);
                        Rect_Gem.SetActive(true);
                        Rect_Tournament.SetActive(true);
                        // Model 3 switches to the three-team layout; a null init message keeps the
                        // single-team one.
                        if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
                        {
                            Rect_Tournament.SetActive(false);
                            Rect_NewTournament.SetActive(true);
                        }
                        else
                        {
                            Rect_Tournament.SetActive(true);
                            Rect_NewTournament.SetActive(false);
                        }
                        if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
                        {
                            // Status 3 or above asks for the ranking so the ended view has rows to
                            // show.
                            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus >= 3)
                            {
                                HotSingleton<RaidsModel>.Instance.CSRaidContestRanking();
                            }
                            // Status 4 uses nextSn; statuses 0 to 3 and any other value use sn.
                            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 0)
                            {
                                tournamentActiveSN = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn;
                            }
                            else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 4)
                            {
                                tournamentActiveSN = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.nextSn;
                            }
                            else
                            {
                                tournamentActiveSN = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn;
                            }
                        }
                        // CSRaidContestData is sent only when the tournament switch is on;
                        // ShowTournamentView still draws what is cached.
                        if (Singleton<ApplicationModel>.Instance.TournamentSwitch)
                        {
                            HotSingleton<RaidsModel>.Instance.CSRaidContestData();
                        }
                        ShowTournamentView();
                    }
                    break;
                case RaidsViewType.VIEW_BALANCE:
                    {
                        // Balance view: hides the arena and tournament panels and shows the
                        // balance counters and panel, then follows the same request-and-draw flow
                        // with RaidsBalanceModel.
                        GameButton_Food.gameObject.SetActive(false);
                        GameButton_RaidEnergy.gameObject.SetActive(false);
                        Rect_Bottom.SetActive(false);
                        Rect_RaidArenaList.SetActive(false);
                        Rect_Player.SetActive(false);
                        Rect_TournamentEnergy.SetActive(false);
                        Rect_Tournament.SetActive(false);
                        Rect_NewTournament.SetActive(false);
                        Rect_Gem.SetActive(true);
                        Rect_BalanceEnergy.SetActive(true);
                        Rect_Balance.SetActive(true);

                        if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
                        {
                            // Status 3 or above requests the balance ranking; status 4 picks
                            // nextSn and other statuses pick sn.
                            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus >= 3)
                            {
                                HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceRanking();
                            }
                            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 0)
                            {
                                balanceActiveSN = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn;
                            }
                            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4)
                            {
                                balanceActiveSN = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.nextSn;
                            }
                            else
                            {
                                balanceActiveSN = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn;
                            }
                        }
                        // CSRaceBalanceData is sent only when BalanceSwitch is on.
                        if (HotSingleton<HotApplicationModel>.Instance.BalanceSwitch)
                        {
                            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceData();
                        }
                        ShowBalanceView();
                    }
                    break;
            }
        }

        /// <summary>
        /// Redraws both tournament layouts from the cached init message, writing to the single-team
        /// and three-team widgets alike while only one of them is visible. Beyond the guarded
        /// assignment below it reads mSCRaidContestInit directly, so the message has to be present.
        /// </summary>
        void ShowTournamentView()
        {
            UpdateEnergy();
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
                tournamentActiveSN = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn;

            // Loaded before anything reads conftournamentActive, including LastDayInfo through the
            // status label.
            conftournamentActive = HotConfTournamentActive.Get(tournamentActiveSN);

            // Status 0 clears the second rule text; any other status shows the config skillRule.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 0)
            {
                Text_SpecialBattleRulesDesc2.text = string.Empty;
                Text_NewSpecialBattleRulesDesc2.text = string.Empty;
            }
            else
            {
                Text_SpecialBattleRulesDesc2.text = LanguageManager.Instance.GetLanguageText(conftournamentActive.skillRule);
                Text_NewSpecialBattleRulesDesc2.text = LanguageManager.Instance.GetLanguageText(conftournamentActive.skillRule);
            }
            Text_SpecialBattleRulesDesc.text = LanguageManager.Instance.GetLanguageText(conftournamentActive.skillName);

            // Join is enabled only in status 1.
            GameButton_Join.SetButtonEnable(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1);

            Text_StageStatusDesc.text = GetTournamentStatusDescContent();
            Text_StageTimeDesc.text = GetTournamentTimeDescContent();

            Text_NewSpecialBattleRulesDesc.text = LanguageManager.Instance.GetLanguageText(conftournamentActive.skillName);
            GameButton_NewJoin.SetButtonEnable(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1);

            Text_NewStageStatusDesc.text = GetTournamentStatusDescContent();
            Text_NewStageTimeDesc.text = GetTournamentTimeDescContent();
            // Hide every state group first. Groups share parent objects, e.g. Rect_TournamentJoin
            // is in three of them, so the chosen group must be shown after this pass for its
            // parent to stay on.
            foreach (KeyValuePair<string, List<GameObject>> pair in _dicViewRects)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    pair.Value[i]?.SetActive(false);
                }
            }
            // Kept for the team editor windows opened from this view.
            specialAttackSnRremain = conftournamentActive.heroRestrictions;

            #region 阶段三

            ConfSpecialAttack data = ConfSpecialAttack.Get(conftournamentActive.heroRestrictions);
            // charColor[0] colours the top two vertices and charColor[1] the bottom two, giving a
            // top-to-bottom gradient.
            Text_SpecialBattleRulesDesc.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(conftournamentActive.charColor[0]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[0]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[1]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[1]));
            Image_FrameTop.color = CommonUtil.GetColorFromHtml(conftournamentActive.frameColor);
            Text_NewSpecialBattleRulesDesc.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(conftournamentActive.charColor[0]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[0]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[1]), CommonUtil.GetColorFromHtml(conftournamentActive.charColor[1]));
            Image_NewFrameTop.color = CommonUtil.GetColorFromHtml(conftournamentActive.frameColor);
            // Status 0 hides stars, attributes and timer in both layouts; any other status shows
            // them.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 0)
            {
                Rect_StarsInfo.SetActive(false);
                Rect_AtrributeInfo.SetActive(false);
                Rect_Time.SetActive(false);

                Rect_NewStarsInfo.SetActive(false);
                Rect_NewAtrributeInfo.SetActive(false);
                Rect_NewTime.SetActive(false);
            }
            else
            {
                Rect_StarsInfo.SetActive(true);
                Rect_AtrributeInfo.SetActive(true);
                Rect_Time.SetActive(true);

                Rect_NewStarsInfo.SetActive(true);
                Rect_NewAtrributeInfo.SetActive(true);
                Rect_NewTime.SetActive(true);
            }
            // No ConfSpecialAttack row leaves the stars and attributes as they were.
            if (data != null)
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus != 0)
                {
                    // Shows the first par1[0] stars; e.g. par1[0] = 3 shows Image0 to Image2 and
                    // hides Image3 and Image4.
                    for (int i = 0; i < _listStars.Count; i++)
                    {
                        if (i >= data.par1[0])
                        {
                            _listStars[i].SetActive(false);
                        }
                        else
                        {
                            _listStars[i].SetActive(true);
                        }
                    }
                    // An empty par3 shows all five attribute icons; otherwise only listed keys
                    // show, e.g. par3 {2, 4} shows Image1 and Image3.
                    foreach (KeyValuePair<int, GameObject> pair in _dicRelations)
                    {
                        if (data.par3.Length > 0)
                        {
                            if (data.par3.Contains(pair.Key))
                            {
                                pair.Value.SetActive(true);
                            }
                            else
                            {
                                pair.Value.SetActive(false);
                            }
                        }
                        else
                        {
                            pair.Value.SetActive(true);
                        }

                    }
                }
            }
            #endregion
            // The processing rewards line appears only in status 3.
            Text_BattleRewardDesc.gameObject.SetActive(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 3);
            Text_BattleRewardDesc.text = LanguageManager.Instance.GetLanguageText("raids_tournament_processing_rewards");
            // The score is written to the join and battle panels of both layouts.
            Text_TournamentJoinScore.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score.ToString();
            Text_TournamentBattleScore.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score.ToString();
            Text_NewBattleRewardDesc.gameObject.SetActive(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 3);
            Text_NewBattleRewardDesc.text = LanguageManager.Instance.GetLanguageText("raids_tournament_processing_rewards");
            Text_NewTournamentJoinScore.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score.ToString();
            Text_NewTournamentBattleScore.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score.ToString();

            // Captions are rewritten on every redraw with team numbers 1 to 3.
            Text_NewTournamentBattleEditorTeamNumber_1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 1);
            Text_NewTournamentBattleEditorTeamNumber_2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 2);
            Text_NewTournamentBattleEditorTeamNumber_3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 3);
            Text_NewTournamentBattleUnEditorTeamNumber_1.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 1);
            Text_NewTournamentBattleUnEditorTeamNumber_2.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 2);
            Text_NewTournamentBattleUnEditorTeamNumber_3.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_03", 3);

            // rankRatio is the key into ConfTournamentRank; without a row every rank text reads
            // "--".
            ConfTournamentRank rank = ConfTournamentRank.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.rankRatio);
            if (rank != null)
            {
                Text_TournamentBattleRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
                Text_TournamentJoinRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
                Text_NewTournamentBattleRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
                Text_NewTournamentJoinRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
            }
            else
            {
                Text_TournamentBattleRank.text = "--";
                Text_TournamentJoinRank.text = "--";
                Text_NewTournamentBattleRank.text = "--";
                Text_NewTournamentJoinRank.text = "--";
            }
            // An empty key, from status 0 or a missing init message, matches no group, so every
            // group stays hidden.
            string viewShowValue = GetViewShowValue();

            if (_dicViewRects.ContainsKey(viewShowValue))
            {
                for (int i = 0; i < _dicViewRects[viewShowValue].Count; i++)
                {
                    _dicViewRects[viewShowValue][i]?.SetActive(true);
                }
            }
            // Only the locked battle state shows lives and the continue choice.
            if (viewShowValue.Equals(listViewRectKeys[4]))
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
                {
                    // Marks follow the failure count, e.g. failure 2 shows two of the four marks.
                    for (int i = 0; i < _listDefeats.Count; i++)
                    {
                        if (i < HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.failure)
                        {
                            _listDefeats[i].SetActive(true);
                        }
                        else
                        {
                            _listDefeats[i].SetActive(false);
                        }
                    }
                    // Lives are spent once failure reaches tournamentDefeatLimitNum; below that
                    // the battle button shows and continue is hidden.
                    if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.failure >= tournamentDefeatLimitNum)
                    {

                        // buyFailureNum indexes tournamentReliveCost, whose length is
                        // maxResetTimes. Example: with the cost "10,20,30" there are 3 entries.
                        // Continue is offered while buyFailureNum is 0, 1 or 2, and at 3 only the
                        // disabled battle button shows. This keeps the index below the list
                        // length.
                        if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.buyFailureNum < maxResetTimes)
                        {
                            GameButton_Battle.gameObject.SetActive(false);
                            Text_TournamentContinueRank.text = tournamentReliveCost[HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.buyFailureNum].ToString();
                            GameButton_Continue.gameObject.SetActive(true);

                            GameButton_NewBattle.gameObject.SetActive(false);
                            Text_NewTournamentContinueRank.text = tournamentReliveCost[HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.buyFailureNum].ToString();
                            GameButton_NewContinue.gameObject.SetActive(true);

                        }
                        else
                        {
                            // Resets used up: the battle button stays visible but disabled, and
                            // continue is hidden.
                            GameButton_Battle.gameObject.SetActive(true);
                            GameButton_Battle.SetButtonEnable(false);
                            GameButton_Continue.gameObject.SetActive(false);

                            GameButton_NewBattle.gameObject.SetActive(true);
                            GameButton_NewBattle.SetButtonEnable(false);
                            GameButton_NewContinue.gameObject.SetActive(false);

                        }

                    }
                    else
                    {
                        GameButton_Battle.gameObject.SetActive(true);
                        GameButton_Continue.gameObject.SetActive(false);


                        GameButton_NewBattle.gameObject.SetActive(true);
                        GameButton_NewContinue.gameObject.SetActive(false);
                    }
                }
            }

            // Runs after the branches above, so the enable state set here is the one that stays:
            // battle is allowed only in status 2 with a full defence team, and model 3 needs all
            // three teams full.
            GameButton_Battle.SetButtonEnable(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2 && tournamentDefTeamData.TeamHeroIsFull());
            GameButton_NewBattle.SetButtonEnable(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2 && NewtournamentDefTeamData_1.TeamHeroIsFull() && NewtournamentDefTeamData_2.TeamHeroIsFull() && NewtournamentDefTeamData_3.TeamHeroIsFull());
            // Status 1 after sign-up shows editable strips and team power; status 2 after sign-up
            // shows locked strips; status 3 or 4 shows the ranking list.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1 && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
            {
                TournamentEditorHeroList();
                Text_TournamentBattleTeamPower.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CalculateTeamPower(HotSingleton<RaidsModel>.Instance.DefTeamID));
                Text_NewTournamentBattleTeamPower_1.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CalculateTeamPower(HotSingleton<RaidsModel>.Instance.NewDefTeamID_1));
                Text_NewTournamentBattleTeamPower_2.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CalculateTeamPower(HotSingleton<RaidsModel>.Instance.NewDefTeamID_2));
                Text_NewTournamentBattleTeamPower_3.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CalculateTeamPower(HotSingleton<RaidsModel>.Instance.NewDefTeamID_3));
            }
            else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2 && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
            {
                TournamentUnEditorTeamHeroList();
            }
            else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 3 || HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 4)
            {
                ShowRankInfo();
            }

        }

        /// <summary>
        /// Balance counterpart of ShowTournamentView with a single layout, two extra preview
        /// statuses and the score box. It reads mSCRaceBalanceInit directly after the guarded
        /// assignment, so that message has to be present.
        /// </summary>
        void ShowBalanceView()
        {
            UpdateEnergy();
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
                balanceActiveSN = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn;

            // Loaded before BalanceLastDayInfo reads it through the status label.
            confbalanceActive = ConfBalanceActive.Get(balanceActiveSN);

            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 0)
            {
                Text_BalanceSpecialBattleRulesDesc2.text = string.Empty;
            }
            else
            {
                Text_BalanceSpecialBattleRulesDesc2.text = LanguageManager.Instance.GetLanguageText(confbalanceActive.skillRule);
            }
            Text_BalanceSpecialBattleRulesDesc.text = LanguageManager.Instance.GetLanguageText(confbalanceActive.skillName);

            // Join is enabled only in status 1.
            GameButton_BalanceJoin.SetButtonEnable(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1);

            Text_BalanceStageStatusDesc.text = GetBalanceStatusDescContent();
            Text_BalanceStageTimeDesc.text = GetBalanceTimeDescContent();

            // Hide every balance group before showing the chosen one, for the same shared-parent
            // reason as the tournament view.
            foreach (KeyValuePair<string, List<GameObject>> pair in _dicBalanceViewRects)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    pair.Value[i]?.SetActive(false);
                }
            }
            balancespecialAttackSnRremain = confbalanceActive.heroRestrictions;

            #region 阶段三

            ConfSpecialAttack data = ConfSpecialAttack.Get(confbalanceActive.heroRestrictions);
            Text_BalanceSpecialBattleRulesDesc.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(confbalanceActive.charColor[0]), CommonUtil.GetColorFromHtml(confbalanceActive.charColor[0]), CommonUtil.GetColorFromHtml(confbalanceActive.charColor[1]), CommonUtil.GetColorFromHtml(confbalanceActive.charColor[1]));
            Image_BalanceFrameTop.color = CommonUtil.GetColorFromHtml(confbalanceActive.frameColor);
            // Status 0 hides stars, attributes and timer; 3, 4 and 6 hide only the timer and leave
            // stars and attributes as they were; other statuses show all three and apply the star
            // and attribute rules.
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 0)
            {
                Rect_BalanceStarsInfo.SetActive(false);
                Rect_BalanceAtrributeInfo.SetActive(false);
                Rect_BalanceTime.SetActive(false);

            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3 || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4 || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 6)
            {
                Rect_BalanceTime.SetActive(false);
            }
            else
            {
                Rect_BalanceStarsInfo.SetActive(true);
                Rect_BalanceAtrributeInfo.SetActive(true);
                Rect_BalanceTime.SetActive(true);
                if (data != null)
                {
                    // First par1[0] stars shown, the rest hidden.
                    for (int i = 0; i < _listBalanceStars.Count; i++)
                    {
                        if (i >= data.par1[0])
                        {
                            _listBalanceStars[i].SetActive(false);
                        }
                        else
                        {
                            _listBalanceStars[i].SetActive(true);
                        }
                    }
                    // Empty par3 shows all five icons; otherwise only listed ids.
                    foreach (KeyValuePair<int, GameObject> pair in _dicBalanceRelations)
                    {
                        if (data.par3.Length > 0)
                        {
                            if (data.par3.Contains(pair.Key))
                            {
                                pair.Value.SetActive(true);
                            }
                            else
                            {
                                pair.Value.SetActive(false);
                            }
                        }
                        else
                        {
                            pair.Value.SetActive(true);
                        }

                    }
                }
            }
            #endregion
            // Processing rewards line only in status 3.
            Text_BalanceBattleRewardDesc.gameObject.SetActive(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3);
            Text_BalanceBattleRewardDesc.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_processing_rewards");
            Text_BalanceJoinScore.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.score.ToString();
            Text_BalanceBattleScore.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.score.ToString();
            // rankRatio keys ConfBalanceRank; with no row the rank reads "--".
            ConfBalanceRank rank = ConfBalanceRank.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.rankRatio);
            if (rank != null)
            {
                Text_BalanceBattleRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
                Text_BalanceJoinRank.text = LanguageManager.Instance.GetLanguageText(rank.name);
            }
            else
            {
                Text_BalanceBattleRank.text = "--";
                Text_BalanceJoinRank.text = "--";
            }
            // Empty key matches no group and leaves everything hidden.
            string viewShowValue = GetBalanceViewShowValue();

            if (_dicBalanceViewRects.ContainsKey(viewShowValue))
            {
                for (int i = 0; i < _dicBalanceViewRects[viewShowValue].Count; i++)
                {
                    _dicBalanceViewRects[viewShowValue][i]?.SetActive(true);
                }
            }
            // Lives and the continue choice appear only in the locked battle state.
            if (viewShowValue.Equals(listBalanceViewRectKeys[4]))
            {
                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
                {
                    for (int i = 0; i < _listBalanceDefeats.Count; i++)
                    {
                        if (i < HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.failure)
                        {
                            _listBalanceDefeats[i].SetActive(true);
                        }
                        else
                        {
                            _listBalanceDefeats[i].SetActive(false);
                        }
                    }
                    // Same rule as the tournament: lives spent switches to continue while resets
                    // remain, otherwise to a disabled battle button.
                    if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.failure >= balanceDefeatLimitNum)
                    {

                        if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.buyFailureNum < balancemaxResetTimes)
                        {
                            GameButton_BalanceBattle.gameObject.SetActive(false);
                            // buyFailureNum is below balancemaxResetTimes here, so it stays inside
                            // the price list.
                            Text_BalanceContinueRank.text = balanceReliveCost[HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.buyFailureNum].ToString();
                            GameButton_BalanceContinue.gameObject.SetActive(true);
                        }
                        else
                        {
                            GameButton_BalanceBattle.gameObject.SetActive(true);
                            GameButton_BalanceBattle.SetButtonEnable(false);
                            GameButton_BalanceContinue.gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        GameButton_BalanceBattle.gameObject.SetActive(true);
                        GameButton_BalanceContinue.gameObject.SetActive(false);
                    }
                }
            }

            // Final enable state for battle: status 2 with a full balance defence team.
            GameButton_BalanceBattle.SetButtonEnable(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2 && BalanceDefTeamData.TeamHeroIsFull());
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1 && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
            {
                BalanceEditorHeroList();
                Text_BalanceBattleTeamPower.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CalculateTeamPower(HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID));
            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2 && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
            {
                BalanceUnEditorTeamHeroList();
            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3 || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4)
            {
                ShowBalanceRankInfo();
            }
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 0)
            {
                Text_BalanceRuleTip.gameObject.SetActive(false);
            }
            else
            {
                Text_BalanceRuleTip.gameObject.SetActive(true);
            }

            // The score box shows only in status 2 after sign-up; every other case hides it.
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2 && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
            {
                RefreshRewardBox();
            }
            else
            {
                Rect_BalanceRewardBox.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Balance defence and attack team ids use GetBalanceTeamCostAndPower; every other id uses
        /// the regular GetTeamCostAndPower. Only the power is returned.
        /// </summary>
        int CalculateTeamPower(int teamId)
        {
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(teamId);
            int _cost, _power;
            if (teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID || teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
            {
                teamData.GetBalanceTeamCostAndPower(out _cost, out _power);
            }
            else
            {
                teamData.GetTeamCostAndPower(out _cost, out _power);
            }
            return _power;
        }
        /// <summary>
        /// Status 2 picks a day label from LastDayInfo: day 2 shows day1, days 3 to 8 show day2 to
        /// day7 while at most totalDays minus 2, anything else shows the last-day label. E.g. a
        /// 7-day event with dayIndex 4: 7 - 2 = 5 &gt;= 4 gives raids_tournament_timer_day3;
        /// dayIndex 6 exceeds 5 and gives lastday.
        /// </summary>
        string GetTournamentStatusDescContent()
        {
            //Status: 0,休赛期  1,开赛准备中  2,战斗中该轮次  3,结算中  4,本期最终轮次战斗已结束
            string result = string.Empty;
            // A null init message or a status outside 0 to 4 returns an empty string.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
            {
                switch (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus)
                {
                    case 0:
                        result = string.Empty;
                        break;
                    case 1:
                        result = LanguageManager.Instance.GetLanguageText("alliance_war_preparation_title");
                        break;
                    case 2:
                        int dayIndex = LastDayInfo();
                        if (dayIndex == 2)
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day1");
                        }
                        else if (dayIndex == 3 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day2");
                        }
                        else if (dayIndex == 4 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day3");
                        }
                        else if (dayIndex == 5 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day4");
                        }
                        else if (dayIndex == 6 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day5");
                        }
                        else if (dayIndex == 7 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day6");
                        }
                        else if (dayIndex == 8 && ((tournamentDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_day7");
                        }
                        else
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_lastday");
                        }
                        break;
                    case 3:
                        // Status 3 uses the balance match settlement key.
                        result = LanguageManager.Instance.GetLanguageText("raids_balance_match_settlement");
                        break;
                    case 4:
                        result = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_finished");
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same day rule as the tournament label with balance keys; status 5 shows the notice, and
        /// statuses 4 and 6 share the finished text.
        /// </summary>
        string GetBalanceStatusDescContent()
        {
            //            0-休赛期，
            //1-开赛准备中，
            //2-战斗中，
            //3-结算中-开启等待下期预览-领取奖励，
            //4-本期结束-开启等待下期预览，
            //5-下期预览中，
            //6-下期预览超时-等待开赛
            string result = string.Empty;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                switch (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus)
                {
                    case 0:
                        result = string.Empty;
                        break;
                    case 1:
                        result = LanguageManager.Instance.GetLanguageText("alliance_war_preparation_title");
                        break;
                    case 2:
                        int dayIndex = BalanceLastDayInfo();
                        if (dayIndex == 2)
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day1");
                        }
                        else if (dayIndex == 3 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day2");
                        }
                        else if (dayIndex == 4 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day3");
                        }
                        else if (dayIndex == 5 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day4");
                        }
                        else if (dayIndex == 6 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day5");
                        }
                        else if (dayIndex == 7 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day6");
                        }
                        else if (dayIndex == 8 && ((balanceDaysRemain - 2) >= dayIndex))
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_day7");
                        }
                        else
                        {
                            result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_lastday");
                        }
                        break;
                    case 3:
                        result = LanguageManager.Instance.GetLanguageText("raids_balance_match_settlement");
                        break;
                    case 4:
                        result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_finished");
                        break;
                    case 5:
                        result = LanguageManager.Instance.GetLanguageText("raids_balance_match_notice");
                        break;
                    case 6:
                        result = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_finished");
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Label before the countdown. Status 1 depends on sign-up; status 2 shows the
        /// next-battle-day label while dayIndex is from 2 to totalDays minus 2 and the event-ends
        /// label after that. E.g. with 7 days, days 2 to 5 say next battle day and day 6 on says
        /// event ends. Status 4 and others return empty.
        /// </summary>
        string GetTournamentTimeDescContent()
        {
            string result = string.Empty;
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
            {
                switch (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus)
                {
                    case 0:
                        result = string.Empty;
                        break;
                    case 1:
                        if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
                        {
                            // Formatting with an empty string fills the template's first
                            // placeholder with nothing.
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_timer_registration_open_until"), string.Empty);
                        }
                        else
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_timer_battles_begin"), string.Empty);
                        }
                        break;
                    case 2:
                        int dayIndex = LastDayInfo();
                        if (dayIndex >= 2 && (dayIndex <= (tournamentDaysRemain - 2)))
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_timer_next_battle_day"), string.Empty);
                        }
                        else
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_timer_event_ends"), string.Empty);
                        }
                        break;
                    case 3:
                        result = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_timer_next_registration"), string.Empty);
                        break;

                }
            }
            return result;
        }
        /// <summary>
        /// Balance time label: 3 and 4 use the finished text, 5 the notice, 0 and 6 nothing; status
        /// 1 and 2 follow the tournament rules with balance keys.
        /// </summary>
        string GetBalanceTimeDescContent()
        {
            string result = string.Empty;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                switch (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus)
                {
                    case 0:
                        result = string.Empty;
                        break;
                    case 1:
                        if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_registration_open_until"), string.Empty);
                        }
                        else
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_battles_begin"), string.Empty);
                        }
                        break;
                    case 2:
                        int dayIndex = BalanceLastDayInfo();
                        if (dayIndex >= 2 && (dayIndex <= (balanceDaysRemain - 2)))
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_next_battle_day"), string.Empty);
                        }
                        else
                        {
                            result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_event_ends"), string.Empty);
                        }
                        break;
                    case 3:
                        result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_finished"), string.Empty);
                        break;
                    case 4:
                        result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_finished"), string.Empty);
                        break;
                    case 5:
                        result = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_notice"), string.Empty);
                        break;
                    case 6:
                        result = string.Empty;
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns totalDays minus the whole days left. The event length rounds up and the days
        /// left round down. E.g. an event of 6.5 days gives totalDays 7; with 4.2 days left the
        /// floor is 4 and the result is 3. Requires conftournamentActive to be loaded.
        /// </summary>
        int LastDayInfo()
        {
            // Timestamp differences are cast to int before dividing by the 86400 seconds of a day.
            int totalDays = Mathf.CeilToInt((int)(TimeHelper.StringDataTimeToTimestamp(conftournamentActive.endTime) - TimeHelper.StringDataTimeToTimestamp(conftournamentActive.startTime)) / (float)(3600 * 24)); //进1位取整
            tournamentDaysRemain = totalDays;
            int currentTimestamp = Mathf.FloorToInt((int)(TimeHelper.StringDataTimeToTimestamp(conftournamentActive.endTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) / (float)(3600 * 24)); //退1位取整
            totalDays = totalDays - currentTimestamp;
            return totalDays;
        }
        int BalanceLastDayInfo()
        {
            int totalDays = Mathf.CeilToInt((int)(TimeHelper.StringDataTimeToTimestamp(confbalanceActive.endTime) - TimeHelper.StringDataTimeToTimestamp(confbalanceActive.startTime)) / (float)(3600 * 24)); //进1位取整
            balanceDaysRemain = totalDays;
            int currentTimestamp = Mathf.FloorToInt((int)(TimeHelper.StringDataTimeToTimestamp(confbalanceActive.endTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) / (float)(3600 * 24)); //退1位取整
            totalDays = totalDays - currentTimestamp;
            return totalDays;
        }
        /// <summary>
        /// Status 1 counts down to startTime plus the prepare time. Other statuses show the time
        /// left modulo one day; e.g. 216000 s left (2.5 days) shows 43200 s. A value at or below
        /// zero hides the timer and sends CSRaidContestData once, guarded by timeOutRannge.
        /// </summary>
        void SetTournamentTime()
        {
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1)
            {
                int desTime = (int)(TimeHelper.StringDataTimeToTimestamp(conftournamentActive.startTime) + tournamentPrepareTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (desTime > 0)
                {
                    Text_StageTime.text = TimeHelper.ToTimeText4(desTime);
                    Text_NewStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
                else
                {
                    Rect_Time.SetActive(false);
                    if (!timeOutRannge)
                    {
                        timeOutRannge = true;
                        HotSingleton<RaidsModel>.Instance.CSRaidContestData();
                    }
                }
                return;
            }
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 4)
            {
                // C# % keeps the sign, so once endTime has passed the value is negative and takes
                // the hide-and-request path.
                int desTime = ((int)TimeHelper.StringDataTimeToTimestamp(conftournamentActive.endTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) % (3600 * 24);
                if (desTime > 0)
                {
                    Text_StageTime.text = TimeHelper.ToTimeText4(desTime);
                    Text_NewStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
                else
                {
                    Rect_Time.SetActive(false);
                    if (!timeOutRannge)
                    {
                        timeOutRannge = true;
                        HotSingleton<RaidsModel>.Instance.CSRaidContestData();
                    }
                }
                return;
            }
            else
            {
                int desTime = ((int)TimeHelper.StringDataTimeToTimestamp(conftournamentActive.endTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) % (3600 * 24);
                if (desTime > 0)
                {
                    Text_StageTime.text = TimeHelper.ToTimeText4(desTime);
                    Text_NewStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
                else
                {
                    //刷新本界面 
                    Rect_Time.SetActive(false);
                    if (!timeOutRannge)
                    {
                        timeOutRannge = true;
                        HotSingleton<RaidsModel>.Instance.CSRaidContestData();
                    }
                }
            }



        }
        /// <summary>
        /// Status 1 counts down as for the tournament; 3, 4 and 6 hide the timer; 5 counts down to
        /// startTime but writes text only while 0 to 86400 seconds remain and sends no request; the
        /// rest use the daily modulo with the once-only request.
        /// </summary>
        void SetBalanceTime()
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1)
            {
                int desTime = (int)(TimeHelper.StringDataTimeToTimestamp(confbalanceActive.startTime) + balancePrepareTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (desTime > 0)
                {
                    Text_BalanceStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
                else
                {
                    Rect_BalanceTime.SetActive(false);
                    if (!balancetimeOutRannge)
                    {
                        balancetimeOutRannge = true;
                        HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceData();
                    }
                }
                return;
            }
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3 || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4)
            {
                Rect_BalanceTime.SetActive(false);
                return;
            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 5)
            {
                // Preview status: the countdown targets the config startTime with no prepare time
                // added.
                int desTime = (int)TimeHelper.StringDataTimeToTimestamp(confbalanceActive.startTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (desTime >= 0 && desTime <= (3600 * 24))
                {
                    Text_BalanceStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
            }
            else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 6)
            {
                Rect_BalanceTime.SetActive(false);
                return;
            }
            else
            {
                // Same daily modulo as the tournament timer.
                int desTime = ((int)TimeHelper.StringDataTimeToTimestamp(confbalanceActive.endTime) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) % (3600 * 24);
                if (desTime > 0)
                {
                    Text_BalanceStageTime.text = TimeHelper.ToTimeText4(desTime);
                }
                else
                {
                    //刷新本界面 
                    Rect_BalanceTime.SetActive(false);
                    if (!balancetimeOutRannge)
                    {
                        balancetimeOutRannge = true;
                        HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceData();
                    }
                }
            }



        }
        /// <summary>
        /// The first call creates the list with count -1, which in SuperScrollView means no fixed
        /// length, so items are requested until OnGetItemByIndex returns null; later calls set the
        /// count to tournamentRankShowNum and redraw shown items. Scrolling turns on only when the
        /// rankings fill the list.
        /// </summary>
        void ShowRankInfo()
        {
            int count = 0;
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings != null)
            {
                count = HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings.Count;
            }
            // Model 3 draws into the three-team layout's list; rows come from the same ranking
            // message.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                if (NewLoopScrollView.isListViewInited)
                {
                    NewLoopScrollView.SetListItemCount(tournamentRankShowNum, true);
                    NewLoopScrollView.RefreshAllShownItem();
                }
                else
                {
                    NewLoopScrollView.InitListView(-1, OnGetItemByIndex);
                }
                // E.g. 20 rankings with a show count of 20 scroll; 12 do not.
                if (count >= tournamentRankShowNum)
                {
                    NewLoopScrollView.transform.GetComponent<ScrollRect>().vertical = true;
                }
                else
                {
                    NewLoopScrollView.transform.GetComponent<ScrollRect>().vertical = false;
                }
            }
            else
            {
                if (LoopScrollView.isListViewInited)
                {
                    LoopScrollView.SetListItemCount(tournamentRankShowNum, true);
                    LoopScrollView.RefreshAllShownItem();
                }
                else
                {
                    LoopScrollView.InitListView(-1, OnGetItemByIndex);
                }
                if (count >= tournamentRankShowNum)
                {
                    LoopScrollView.transform.GetComponent<ScrollRect>().vertical = true;
                }
                else
                {
                    LoopScrollView.transform.GetComponent<ScrollRect>().vertical = false;
                }
            }

        }
        /// <summary>
        /// Balance copy of ShowRankInfo using balanceRankShowNum and mSCRaceBalanceRanking.
        /// </summary>
        void ShowBalanceRankInfo()
        {
            int count = 0;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings != null)
            {
                count = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings.Count;
            }
            if (BalanceLoopScrollView.isListViewInited)
            {
                BalanceLoopScrollView.SetListItemCount(balanceRankShowNum, true);
                BalanceLoopScrollView.RefreshAllShownItem();
            }
            else
            {
                BalanceLoopScrollView.InitListView(-1, OnGetItemByIndexBalance);
            }
            if (count >= balanceRankShowNum)
            {
                BalanceLoopScrollView.transform.GetComponent<ScrollRect>().vertical = true;
            }
            else
            {
                BalanceLoopScrollView.transform.GetComponent<ScrollRect>().vertical = false;
            }
        }
        /// <summary>
        /// Returning null at and past tournamentRankShowNum ends the list. Items reuse the
        /// TournamentRankItemScript bound to their MonoSkin, or create one. Indices past the
        /// received rankings, or all of them before any ranking arrives, give hidden items.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= tournamentRankShowNum)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("TournamentRankItem");
            TournamentRankItemScript itemScript = null;
            var monoSkin = item.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is TournamentRankItemScript)
            {
                itemScript = monoSkin.bindData as TournamentRankItemScript;
            }
            else
            {
                itemScript = new TournamentRankItemScript(item.GetComponent<MonoSkin>());
            }

            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null)
            {
                // Assumes rankings is non-null whenever the ranking message is.
                if (index < HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings.Count)
                {
                    itemScript.Inite(HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings[index]);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            else
            {
                item.gameObject.SetActive(false);
            }
            return item;
        }
        /// <summary>
        /// Balance copy that reads mSCRaceBalanceRanking and stops at balanceRankShowNum; it uses
        /// the same TournamentRankItem prefab.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndexBalance(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= balanceRankShowNum)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("TournamentRankItem");
            TournamentRankItemScript itemScript = null;
            var monoSkin = item.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is TournamentRankItemScript)
            {
                itemScript = monoSkin.bindData as TournamentRankItemScript;
            }
            else
            {
                itemScript = new TournamentRankItemScript(item.GetComponent<MonoSkin>());
            }

            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null)
            {

                if (index < HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings.Count)
                {
                    itemScript.Inite(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings[index]);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            else
            {
                item.gameObject.SetActive(false);
            }
            return item;
        }
        /// <summary>
        /// Rebuilds the editable strips for status 1. Model 3 fills three strips at scale 0.6 in
        /// one loop, slot by slot, and each item passes its team number 1 to 3 to
        /// ShowNewTournamentEditor. Otherwise one strip at scale 1 uses ShowTournamentEditor.
        /// </summary>
        void TournamentEditorHeroList()
        {
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                UnityUtil.ClearChildren(NewHeroLoopListEditorTeam_1.content);
                UnityUtil.ClearChildren(NewHeroLoopListEditorTeam_2.content);
                UnityUtil.ClearChildren(NewHeroLoopListEditorTeam_3.content);
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_1.teamId));
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_2.teamId));
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_3.teamId));
                // Slots are 1-based, 1 to 5, as GetHeroData expects here.
                for (int i = 1; i <= 5; i++)
                {
                    RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(NewHeroLoopListEditorTeam_1.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item.IniUI(NewtournamentDefTeamData_1.GetHeroData(i), OpenHeroInfoType.FromeTournament, OpenHeroInfoFrom.NONE, null, ShowNewTournamentEditor, 1);
                    RaidsHeroItemInfoScript item_1 = RaidsHeroItemInfoScript.GetHeroItem(NewHeroLoopListEditorTeam_2.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item_1.IniUI(NewtournamentDefTeamData_2.GetHeroData(i), OpenHeroInfoType.FromeTournament, OpenHeroInfoFrom.NONE, null, ShowNewTournamentEditor, 2);
                    RaidsHeroItemInfoScript item_2 = RaidsHeroItemInfoScript.GetHeroItem(NewHeroLoopListEditorTeam_3.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item_2.IniUI(NewtournamentDefTeamData_3.GetHeroData(i), OpenHeroInfoType.FromeTournament, OpenHeroInfoFrom.NONE, null, ShowNewTournamentEditor, 3);
                }
            }

            else
            {
                UnityUtil.ClearChildren(HeroLoopListEditorTeam.content);
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(tournamentDefTeamData.teamId));
                for (int i = 1; i <= 5; i++)
                {
                    RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(HeroLoopListEditorTeam.content.gameObject, "Hot/Window_Raids/HeroItem", 1f);
                    item.IniUI(tournamentDefTeamData.GetHeroData(i), OpenHeroInfoType.FromeTournament, OpenHeroInfoFrom.NONE, ShowTournamentEditor);

                }
            }
        }
        /// <summary>
        /// Balance editable strip: heroes come from GetBalanceHeroData and each item receives the
        /// balance team id.
        /// </summary>
        void BalanceEditorHeroList()
        {
            UnityUtil.ClearChildren(BalanceHeroLoopListEditorTeam.content);
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(BalanceDefTeamData.teamId));
            for (int i = 1; i <= 5; i++)
            {
                RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(BalanceHeroLoopListEditorTeam.content.gameObject, "Hot/Window_Raids/HeroItem", 1f);
                item.IniUI(BalanceDefTeamData.GetBalanceHeroData(i), OpenHeroInfoType.FromeBalance, OpenHeroInfoFrom.NONE, ShowBalanceEditor, null,0, BalanceDefTeamData.teamId);

            }
        }
        /// <summary>
        /// A full team opens the player info view for that team; otherwise the tournament team
        /// editor opens with the active hero restriction.
        /// </summary>
        void ShowTournamentEditor()
        {
            if (tournamentDefTeamData.TeamHeroIsFull())
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = PlayerModel.Instance.ID,
                    isRobot = false,
                    teamId = HotSingleton<RaidsModel>.Instance.DefTeamID,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournament
                });
            }
            else
            {
                WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
                {
                    teamId = HotSingleton<RaidsModel>.Instance.DefTeamID,
                    specialAttackSn = specialAttackSnRremain,
                    TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
                });
            }

        }

        /// <summary>
        /// Same choice for the balance team, opening the balance editor when the team is not full.
        /// </summary>
        void ShowBalanceEditor()
        {
            if (BalanceDefTeamData.TeamHeroIsFull())
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = PlayerModel.Instance.ID,
                    isRobot = false,
                    teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBalance
                });
            }
            else
            {
                WindowManager.ShowWindow(HotWindowType.Window_EditTeamBalance, new Window_EditTeamBalance.TournamentParam()
                {
                    teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
                    specialAttackSn = balancespecialAttackSnRremain,
                    TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
                });
            }

        }

        /// <summary>
        /// Same choice per team: teamNuber 1 to 3 maps to NewDefTeamID_1 to NewDefTeamID_3, and any
        /// other value, including the default 0, does nothing.
        /// </summary>
        void ShowNewTournamentEditor(int teamNuber = 0)
        {
            switch (teamNuber)
            {
                case 1:
                    if (NewtournamentDefTeamData_1.TeamHeroIsFull())
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                        {
                            targetId = PlayerModel.Instance.ID,
                            isRobot = false,
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournament
                        });
                    }
                    else
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
                        {
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                            specialAttackSn = specialAttackSnRremain,
                            TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
                        });
                    }
                    break;
                case 2:
                    if (NewtournamentDefTeamData_2.TeamHeroIsFull())
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                        {
                            targetId = PlayerModel.Instance.ID,
                            isRobot = false,
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_2,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournament
                        });
                    }
                    else
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
                        {
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_2,
                            specialAttackSn = specialAttackSnRremain,
                            TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
                        });
                    }
                    break;
                case 3:
                    if (NewtournamentDefTeamData_3.TeamHeroIsFull())
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                        {
                            targetId = PlayerModel.Instance.ID,
                            isRobot = false,
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_3,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournament
                        });
                    }
                    else
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
                        {
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_3,
                            specialAttackSn = specialAttackSnRremain,
                            TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
                        });
                    }
                    break;
            }
        }


        /// <summary>
        /// Locked strips for status 2, where items get no click callback. The single strip uses
        /// scale 0.55 and the three-team strips 0.6.
        /// </summary>
        void TournamentUnEditorTeamHeroList()
        {
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                UnityUtil.ClearChildren(NewHeroListUnEditorTeam_1.content);
                UnityUtil.ClearChildren(NewHeroListUnEditorTeam_2.content);
                UnityUtil.ClearChildren(NewHeroListUnEditorTeam_3.content);
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_1.teamId));
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_2.teamId));
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(NewtournamentDefTeamData_3.teamId));
                for (int i = 1; i <= 5; i++)
                {
                    RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(NewHeroListUnEditorTeam_1.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item.IniUI(NewtournamentDefTeamData_1.GetHeroData(i), OpenHeroInfoType.FromeTournamentFight, OpenHeroInfoFrom.NONE);
                    RaidsHeroItemInfoScript item_1 = RaidsHeroItemInfoScript.GetHeroItem(NewHeroListUnEditorTeam_2.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item_1.IniUI(NewtournamentDefTeamData_2.GetHeroData(i), OpenHeroInfoType.FromeTournamentFight, OpenHeroInfoFrom.NONE);
                    RaidsHeroItemInfoScript item_2 = RaidsHeroItemInfoScript.GetHeroItem(NewHeroListUnEditorTeam_3.content.gameObject, "Hot/Window_Raids/HeroItem", 0.6f);
                    item_2.IniUI(NewtournamentDefTeamData_3.GetHeroData(i), OpenHeroInfoType.FromeTournamentFight, OpenHeroInfoFrom.NONE);
                }
            }
            else
            {
                UnityUtil.ClearChildren(HeroListUnEditorTeam.content);
                Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(tournamentDefTeamData.teamId));
                for (int i = 1; i <= 5; i++)
                {
                    RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(HeroListUnEditorTeam.content.gameObject, "Hot/Window_Raids/HeroItem", 0.55f);
                    item.IniUI(tournamentDefTeamData.GetHeroData(i), OpenHeroInfoType.FromeTournamentFight, OpenHeroInfoFrom.NONE);

                }
            }
        }
        /// <summary>
        /// Balance locked strip at scale 0.55, with items given the balance team id and no
        /// callback.
        /// </summary>
        void BalanceUnEditorTeamHeroList()
        {
            UnityUtil.ClearChildren(BalanceHeroListUnEditorTeam.content);
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(BalanceDefTeamData.teamId));
            for (int i = 1; i <= 5; i++)
            {
                RaidsHeroItemInfoScript item = RaidsHeroItemInfoScript.GetHeroItem(BalanceHeroListUnEditorTeam.content.gameObject, "Hot/Window_Raids/HeroItem", 0.55f);
                item.IniUI(BalanceDefTeamData.GetBalanceHeroData(i), OpenHeroInfoType.FromeBalance, OpenHeroInfoFrom.NONE,null,null,0, BalanceDefTeamData.teamId);

            }
        }

        /// <summary>
        /// Destroys old cards and adds one RaidRankItem per ConfRaidRank row with a 1-based index.
        /// Then opens the page of the player's medal level, e.g. level 3 opens page 2, and scales
        /// the cards to match.
        /// </summary>
        void InitRaidsRankList()
        {

            UnityUtil.DestoryAllChild(this.scrollViewLoop_RaidRankList.content);
            List<ConfRaidRank> confRaidRanks = ConfRaidRank.array;
            GameObject prefab = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Window_Raids/RaidRankItem"));
            for (int i = 0; i < confRaidRanks.Count; i++)
            {

                GameObject go = UGUIHelper.AddChild(this.scrollViewLoop_RaidRankList.content.gameObject, prefab, true);
                this.InitRaidsRankItem(i + 1, go, confRaidRanks[i]);
                // Recorded once per card; the same prefab is added each time.
                ReplaceAssetManager.AddUnloadPrefab(m_needUnload, prefab);
            }
            this.pageView.SetIndexByOpen(medalLevel - 1);
            UpdateRaidsRank(medalLevel - 1);
        }

        /// <summary>
        /// Only the card whose 1-based index equals medalLevel is coloured and keeps its
        /// leaderboard button; the rest get the gray material, a fixed gray gradient and a hidden
        /// button. Listeners are added on each call, so the cards must be new, which
        /// InitRaidsRankList ensures by destroying the old ones.
        /// </summary>
        void InitRaidsRankItem(int index, GameObject go, ConfRaidRank confRaidRank)
        {

            Image iconImage = go.FindChildComponent<Image>("rank_icon");
            GameButton tipButton = go.FindChildComponent<GameButton>("rank_icon/tip_btn");
            Image rankIconImage = go.FindChildComponent<Image>("rank_icon/sign");
            TextMeshProUGUI nameText = go.FindChildComponent<TextMeshProUGUI>("rank_icon/top_bg/rank_name");
            TextMeshProUGUI numText = go.FindChildComponent<TextMeshProUGUI>("rank_icon/rect_medal/num");
            Image medalIconImage = go.FindChildComponent<Image>("rank_icon/rect_medal/icon");
            Image topBgImage = go.FindChildComponent<Image>("rank_icon/top_bg");
            GameButton rankButton = go.FindChildComponent<GameButton>("rank_btn");

            nameText.text = LanguageManager.Instance.GetLanguageText(confRaidRank.name);
            numText.text = confRaidRank.min.ToString() + "+";
            iconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.ATLAS_TEXTURE_RAIDSRANK, confRaidRank.bg);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.ATLAS_TEXTURE_RAIDSRANK);

            // The first rank row has no sign icon.
            if (confRaidRank.sn == 1)
            {
                rankIconImage.gameObject.SetActive(false);
            }
            else
            {
                rankIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.ATLAS_TEXTURE_RAIDSRANK, confRaidRank.icon);
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.ATLAS_TEXTURE_RAIDSRANK);
            }


            if (index != medalLevel)
            {
                Material material = AssetItemManager_FirstLoad.Instance.GrayMaterial;
                iconImage.material = material;
                rankIconImage.material = material;
                topBgImage.material = material;
                string key = "raid_rank_name_unlock_00" + confRaidRank.sn;
                nameText.colorGradient = new VertexGradient(new Color32(150, 150, 150, 255), new Color32(150, 150, 150, 255), new Color32(79, 79, 79, 255), new Color32(79, 79, 79, 255));
                rankButton.gameObject.SetActive(false);
            }
            else
            {
                string nameColor1 = "#daf1ff";
                string nameColor2 = "#6d75a2";
                // Colours come from the ConfRaidRank row for index; the fixed pair is used when no
                // row exists.
                if (ConfRaidRank.Get(index) != null)
                {
                    nameColor1 = ConfRaidRank.Get(index).nameColor1;
                    nameColor2 = ConfRaidRank.Get(index).nameColor2;
                }
                nameText.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(nameColor1), CommonUtil.GetColorFromHtml(nameColor1), CommonUtil.GetColorFromHtml(nameColor2), CommonUtil.GetColorFromHtml(nameColor2));
                rankButton.gameObject.SetActive(true);
            }

            tipButton.AddListener(onHandleMedalTips);
            rankButton.onEnableClick.AddListener(onLeaderBoard);

        }

        /// <summary>
        /// Called from onPvpBoxShow only when boxStatus is 2.
        /// </summary>
        void SendOpenPvpBox()
        {

            CSOpenPvpBattleBox temp = new CSOpenPvpBattleBox();
            HotNet.Send(temp, true);
        }

        void closeUI()
        {

            WindowManager.HideWindow(WindowID.WindowID_Window_Raids);
        }

        void onFind()
        {

            WindowManager.ShowWindow(WindowID.WindowID_Window_ReadyToBattle, new Window_RaidReadyToBattleScript.Param()
            {
                OpenRaidReadyToBattleType = OpenRaidReadyToBattleType.FromRaids
            });
        }

        /// <summary>
        /// Opens the global rank through WindowMemoryManager with this window's id and Data; the
        /// arena, tournament and rank card buttons all use it.
        /// </summary>
        void onLeaderBoard()
        {

            WindowMemoryManager.ShowWindow(WindowID.WindowID_Window_Raids, Data, WindowID.WindowID_Window_Rank, new Window_RankScript.Param()
            {
                rankType = RankType.GLOBALRANK
            });
        }
        /// <summary>
        /// The balance leaderboard opens the same global rank type.
        /// </summary>
        void onBalanceLeaderBoard()
        {
            WindowMemoryManager.ShowWindow(WindowID.WindowID_Window_Raids, Data, WindowID.WindowID_Window_Rank, new Window_RankScript.Param()
            {
                rankType = RankType.GLOBALRANK
            });
        }
        /// <summary>
        /// Status 2 opens the box; every other status shows the box rules.
        /// </summary>
        void onPvpBoxShow()
        {

            if (boxStatus == 2)
            {
                SendOpenPvpBox();
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_PvpBoxRule);
            }
        }

        /// <summary>
        /// Opens the team editor for curDefTeamId; empty hero slots from InitHeroList call it too.
        /// </summary>
        void showEditTeam()
        {
            WindowMemoryManager.ShowWindow(this.Id, Data, WindowID.WindowID_EditTeam, new Window_EditTeam.WindowEditTeamParam()
            {
                OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromRaids,
                teamId = curDefTeamId
            });
        }

        /// <summary>
        /// The tip joins three lines: the restriction's team and colour tips, then the skill tip of
        /// the active config. No tip appears when the restriction has no ConfSpecialAttack row.
        /// </summary>
        void OnTopDescTipClick()
        {

            ConfSpecialAttack data = ConfSpecialAttack.Get(conftournamentActive.heroRestrictions);
            if (data != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(data.tipsTeam)).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(data.tipsColor)).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(conftournamentActive.tipsSkill));
                TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText(conftournamentActive.tipsTitle), stringBuilder.ToString(), new Vector2(GameButton_TopDescTip.transform.position.x, GameButton_TopDescTip.transform.position.y - 0.7f));
            }
        }
        /// <summary>
        /// The balance tip adds six fixed rule lines after the same three.
        /// </summary>
        void OnBalanceTopDescTipClick()
        {

            ConfSpecialAttack data = ConfSpecialAttack.Get(confbalanceActive.heroRestrictions);
            if (data != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(data.tipsTeam)).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(data.tipsColor)).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText(confbalanceActive.tipsSkill)).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_ability_rule")).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_hero_level")).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_hero_skill")).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_army_level")).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_artifact_level")).Append("\n");
                stringBuilder.Append(LanguageManager.Instance.GetLanguageText("raids_balance_match_artifact_evolution"));
                TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText(confbalanceActive.tipsTitle), stringBuilder.ToString(), new Vector2(GameButton_BalanceTopDescTip.transform.position.x, GameButton_BalanceTopDescTip.transform.position.y - 590));
            }
        }
        void OnRulesClick()
        {

            WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTRULE);
        }
        void OnBalanceRulesClick()
        {

            WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCERULE);
        }

        void OnLeaderBoardClick()
        {

            WindowMemoryManager.ShowWindow(WindowID.WindowID_Window_Raids, Data, WindowID.WindowID_Window_Rank, new Window_RankScript.Param()
            {
                rankType = RankType.GLOBALRANK
            });
        }

        void OnLootClick()
        {
            WindowManager.ShowWindow(HotWindowType.Window_TournamentBoxReward);
        }
        void OnBalanceLootClick()
        {
            WindowManager.ShowWindow(HotWindowType.Window_BalanceBoxReward);
        }

        /// <summary>
        /// Sends the sign-up request; the view redraws through the update notifications registered
        /// in OnOpen.
        /// </summary>
        void OnJionClick()
        {
            HotSingleton<RaidsModel>.Instance.CSRaidContestSignUp();
        }
        void OnBalanceJionClick()
        {
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceSignUp();
        }
        /// <summary>
        /// Hides the detail panel, which ShowBattleLog reopens on a battle log push, then opens the
        /// history.
        /// </summary>
        void OnJionRankTipClick()
        {
            Rect_JoinRankDetail.SetActive(false);
            WindowManager.ShowWindow(WindowID.WindowID_Window_TournamentHistory);
        }
        void OnBalanceJionRankTipClick()
        {
            Rect_BalanceJoinRankDetail.SetActive(false);
            WindowManager.ShowWindow(WindowID.WindowID_Window_BalanceMatchHistory);
        }
        /// <summary>
        /// With no energy left, the energy purchase window opens instead of battle; model 3 picks
        /// the three-team battle window.
        /// </summary>
        void OnBattleClick()
        {
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy <= 0)
            {

                WindowManager.ShowWindow(WindowID.WindowID_Window_TournamentBuyEnergy);
            }
            else
            {
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
                {
                    WindowManager.ShowWindow(HotWindowType.WINDOW_NEWTOURNAMENTREADYTOBATTLE, new Window_NewTournamentReadyToBattle.Param()
                    {
                        OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                    });
                }
                else
                {
                    WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREADYTOBATTLE, new Window_TournamentReadyToBattle.Param()
                    {
                        OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                    });
                }

            }
        }
        /// <summary>
        /// Same energy check for the balance match before its battle window opens.
        /// </summary>
        void OnBalanceBattleClick()
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy <= 0)
            {

                WindowManager.ShowWindow(WindowID.WindowID_Window_BalanceMatchBuyEnergy);
            }
            else
            {
                WindowManager.ShowWindow(HotWindowType.WINDOW_BALANCEREADYTOBATTLE, new Window_BalanceReadyToBattle.Param()
                {
                    OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromRaids
                });
            }
        }
        void OnBattleRankInfoClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Window_TournamentHistory);
        }
        void OnBalanceBattleRankInfoClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Window_BalanceMatchHistory);
        }
        void OnBattleRankTipClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Window_TournamentHistory);
        }
        void OnBalanceBattleRankTipClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Window_BalanceMatchHistory);
        }

        void OnEditorTeamClick()
        {

            WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
            {
                teamId = HotSingleton<RaidsModel>.Instance.DefTeamID,
                specialAttackSn = specialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
            });
        }

        void OnEditorTeamClick_1()
        {
            WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
            {
                teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                specialAttackSn = specialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
            });
        }
        void OnEditorTeamClick_2()
        {
            WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
            {
                teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_2,
                specialAttackSn = specialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
            });
        }
        void OnEditorTeamClick_3()
        {
            WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament, new Window_EditTeamTournament.TournamentParam()
            {
                teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_3,
                specialAttackSn = specialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
            });
        }
        void OnBalanceEditorTeamClick()
        {

            WindowManager.ShowWindow(HotWindowType.Window_EditTeamBalance, new Window_EditTeamBalance.TournamentParam()
            {
                teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
                specialAttackSn = balancespecialAttackSnRremain,
                TournamentEditTeamType = OpenTournamentEditTeamType.FromRaids
            });
        }

        /// <summary>
        /// Sends the revive purchase with the first price in the list.
        /// </summary>
        void OnContinueClick()
        {
            HotSingleton<RaidsModel>.Instance.CSRaidContestBuyFailure(tournamentReliveCost[0]);
        }
        void OnBalanceContinueClick()
        {
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceBuyFailure(balanceReliveCost[0]);
        }
        /// <summary>
        /// Builds the rank name key from medalLevel, e.g. level 3 gives raid_rank_name_003; the tip
        /// is placed below the pressed button.
        /// </summary>
        void onHandleMedalTips(object obj)
        {

            GameButton tempBtn = obj as GameButton;
            string medalNameKey = "raid_rank_name_00" + medalLevel;
            string medalName = LanguageManager.Instance.GetLanguageText(medalNameKey);
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_RaidArena"), LanguageManager.Instance.GetLanguageText("ui_tips_content_RaidArena", medalName), new Vector2(tempBtn.transform.position.x, tempBtn.transform.position.y - 1.2f));

        }

        /// <summary>
        /// The lives tip fills its message template with tournamentDefeatLimitNum.
        /// </summary>
        void onHandleDefeatsTips()
        {

            string title = LanguageManager.Instance.GetLanguageText("raids_tournament_lives_info_title") + "\n";
            string content = string.Format((LanguageManager.Instance.GetLanguageText("raids_tournament_lives_info_message")), tournamentDefeatLimitNum);
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_DefeatsInfoTip.transform.position.x, GameButton_DefeatsInfoTip.transform.position.y + 1.2f));



        }
        /// <summary>
        /// The balance lives tip fills its template with balanceDefeatLimitNum.
        /// </summary>
        void onBalanceHandleDefeatsTips()
        {

            string title = LanguageManager.Instance.GetLanguageText("raids_balance_match_lives_info_title") + "\n";
            string content = string.Format((LanguageManager.Instance.GetLanguageText("raids_balance_match_lives_info_message")), balanceDefeatLimitNum);
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_DefeatsInfoTip.transform.position.x, GameButton_DefeatsInfoTip.transform.position.y + 1.2f));



        }
        /// <summary>
        /// Copies status, progress and trigger time from PvpBoxModel and draws the arena box.
        /// Status 1 shows progress, e.g. 3 of goal 5 gives 0.6; status 2 shows the ready text and
        /// glow; status 3 empties the bar and leaves the text to SetBoxClockTime.
        /// </summary>
        void PvpBox()
        {
            medalTip.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_001", ConfConstants.Get("INIT_PVP_NUM_REWARD").value);
            boxStatus = Singleton<PvpBoxModel>.Instance.status;
            boxProgress = Singleton<PvpBoxModel>.Instance.progress;
            boxTrigerTime = Singleton<PvpBoxModel>.Instance.trigger;
            // The goal is parsed again from INIT_PVP_NUM_REWARD, the same value shown in medalTip.
            int goal = int.Parse(ConfConstants.Get("INIT_PVP_NUM_REWARD").value);

            if (boxStatus == 1)
            {
                mBoxAnimation.SetActive(false);
                boxProgressSlider.gameObject.SetActive(true);
                boxProgressSlider.value = (float)boxProgress / goal;
                boxText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_002", boxProgress, goal);
            }
            else if (boxStatus == 2)
            {
                mBoxAnimation.SetActive(true);
                boxProgressSlider.gameObject.SetActive(true);
                boxProgressSlider.value = (float)boxProgress / goal;
                boxText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_003");
            }
            else if (boxStatus == 3)
            {
                mBoxAnimation.SetActive(false);
                boxProgressSlider.gameObject.SetActive(true);
                boxProgressSlider.value = 0;
            }


        }

        /// <summary>
        /// Countdown only in status 3; once the trigger time has passed, the text keeps its last
        /// value.
        /// </summary>
        void SetBoxClockTime()
        {
            if (boxStatus != 3)
            {
                return;
            }
            int currentTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            int deltaTime = (int)(boxTrigerTime / 1000) - currentTime;

            if (deltaTime > 0)
            {
                boxText.text = TimeHelper.ToTimeText4(deltaTime);
            }
        }

        /// <summary>
        /// Work runs on frames whose count is a multiple of 15, e.g. four times a second at 60
        /// frames per second.
        /// </summary>
        void OnUpdate()
        {

            if (Time.frameCount % 15 != 0)
            {
                return;
            }
            SetBoxClockTime();

            // Each countdown runs only in its own view and only when its init message exists.
            if (_raidsViewType == RaidsViewType.VIEW_TOURNAMENT && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
            {
                SetTournamentTime();
            }
            if (_raidsViewType == RaidsViewType.VIEW_BALANCE && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                SetBalanceTime();
            }

        }

        /// <summary>
        /// Maps status and sign-up to a key of _dicViewRects: not signed up in 1 gives CanJion, not
        /// signed up in 2 MissJion, 3 or 4 TournamemtEnd, signed up in 1 BattleEditorTeam, signed
        /// up in 2 BattleDisablEditorTeam. Status 0 or a missing init message gives an empty
        /// string.
        /// </summary>
        string GetViewShowValue()
        {
            string result = String.Empty;
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null)
            {
                if (!HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1)
                {
                    result = "CanJion";
                }
                else if (!HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2)
                {
                    result = "MissJion";
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 3 || HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 4)
                {
                    result = "TournamemtEnd";
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 1)
                {
                    result = "BattleEditorTeam";
                }
                else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2)
                {
                    result = "BattleDisablEditorTeam";
                }
            }
            return result;
        }

        /// <summary>
        /// Adds BalancePreStart for 5 and BalanceBattleNone for 6; these are checked after the 3 or
        /// 4 case, which ignores sign-up.
        /// </summary>
        string GetBalanceViewShowValue()
        {
            string result = String.Empty;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                if (!HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1)
                {
                    result = "BalanceCanJion";
                }
                else if (!HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2)
                {
                    result = "BalanceMissJion";
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3 || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4)
                {
                    result = "BalanceEnd";
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1)
                {
                    result = "BalanceBattleEditorTeam";
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2)
                {
                    result = "BalanceBattleDisablEditorTeam";
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 5)
                {
                    result = "BalancePreStart";
                }
                else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 6)
                {
                    result = "BalanceBattleNone";
                }
            }
            return result;
        }
        /// <summary>
        /// An already claimed box logs and stops. Otherwise GetBalanceBonusID picks the box for the
        /// current score, and -1 opens the point source window. A valid id lowers the local boxNum
        /// and sends CSBalanceTakeBox with balanceActiveSN, then records the id for data
        /// collection.
        /// </summary>
        void OnBox(object obj)
        {
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.rewardFlag)
            {
                LogUtil.LogWarning(string.Format("<color=#ff0000>{0}</color>", "积分宝箱已经领取..."));
                return;
            }
            int id = -1;
            if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null)
            {
                id = HotSingleton<RaidsBalanceModel>.Instance.GetBalanceBonusID(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.score);
            }
            if (id != -1)
            {
                if (boxNum > 0)
                {
                    boxNum--;
                }
                HotNet.Send(new CSBalanceTakeBox
                {
                    balanceSN = balanceActiveSN,
                    boxId = id
                }, true);
                Singleton<DataCollectionManager>.Instance.TaskDataCollection(DataCollectionTaskID.Select_Data_ID_18, id.ToString());
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_BalanceMatchSource);
            }
        }
        #endregion

        /// <summary>
        /// Maps 0, 1 and 2 to Green, Purple and Red; any other value gives an empty string.
        /// </summary>
        string GetColorGradientKey(int value)
        {
            string result = string.Empty;
            switch (value)
            {
                case 0:
                    result = "Green";
                    break;
                case 1:
                    result = "Purple";
                    break;
                case 2:
                    result = "Red";
                    break;
            }
            return result;
        }
    }
}
