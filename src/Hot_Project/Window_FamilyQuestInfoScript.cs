/*
 * Drives a full-screen window for one timed quest event, with four tabs (levels, rankings,
 * rewards, help), a difficulty selector and a ranking/award subgroup selector. Opening runs in a
 * fixed order: OnInit finds child widgets and binds six scrolling lists to their item callbacks,
 * OnData takes the QuestInfo from Data and restores the saved difficulty and tab, and OnOpen
 * subscribes to buttons, the per-frame timer and notifications, which OnClose removes again. Every
 * tenth frame the event phase is recomputed from server time, which can lock tabs, poll rankings
 * or hide the window. Rankings and scores arrive later through notifications after HotNet
 * requests, and their handlers reload lists from QuestInfo and refresh the views.
 */
using DG.Tweening;
using HotMsg;
using Hot_Project;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 家族远征详情界面
    /// </summary>
    public class Window_FamilyQuestInfoScript : UIWindow
    {
        /// <summary>
        /// 菜单页签
        /// </summary>
        int m_MenuIndex = 1;
        /// <summary>
        /// Selected difficulty, 1 to 3; it is stored per quest id in PlayerPrefs and picks both the
        /// level list and the level id used when opening a ranked player's info.
        /// </summary>
        int m_Difficulty = 1;
        int m_RankMenuIndex = 1;

        /// <summary>
        /// Selected subgroup on the ranking and reward tabs: 1 shows alliance data, 2 player data,
        /// 3 alliance member data (ranking tab only). SetMenuState resets it to 1 on every tab
        /// change.
        /// </summary>
        int m_orgType = 1;

        /// <summary>
        /// Reloaded from QuestInfo by UpdateQuestAllianceRankData and UpdateQuestPlayerRankData;
        /// the item callbacks index into these lists, so each list count must match the count last
        /// given to its LoopListView.
        /// </summary>
        public List<HotMsg.DAllianceQuestLeague> familyQuestLeagueRankList = new List<HotMsg.DAllianceQuestLeague>();//联盟排行
        public List<HotMsg.DAllianceQuestHuman> familyQuestPlayerRankList = new List<HotMsg.DAllianceQuestHuman>();//个人排行

        /// <summary>
        /// Filled only by the UpdateFamilyQuestAllianceMemberRank notification handler, which casts
        /// the notification payload to this list type.
        /// </summary>
        public List<HotMsg.DMemberScore> familyQuestAllianceMemberScores = new List<HotMsg.DMemberScore>();//联盟成员排行

        /// <summary>
        /// Passed as the second argument of GetFamilyQuestRewardInfos in UpdateAwardData; alliance
        /// rewards use 4 and player rewards (below) use 5.
        /// </summary>
        public int allianceRewardType = 4;

        public int playerRewardType = 5;


        #region UI_Object

        //顶部栏---------------------------------------------
        private GameButton GameButton_Close;
        private GameButton GameButton_PveEnergy;
        private Image Image_PveEnergyIcon;
        private TextMeshProUGUI Text_PveEnergy;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;
        private Image Image_Bg;
        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private Image Image_Time;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;

        //难度
        private Toggle Toggle_DifficultyMenuItem1;
        /// <summary>
        /// Each option is a Toggle whose child "Background" carries the GameButton that receives
        /// the click; SetDifficulty writes isOn on all three so only the option matching
        /// m_Difficulty is on.
        /// </summary>
        private GameButton GameButton_DifficultyMenuItem1;
        private Toggle Toggle_DifficultyMenuItem2;
        private GameButton GameButton_DifficultyMenuItem2;
        private Toggle Toggle_DifficultyMenuItem3;
        private GameButton GameButton_DifficultyMenuItem3;

        //关卡界面-------------------------------------------
        public GameObject Toggle_Menu_Group;
        /// <summary>
        /// Toggle_Menu holds the difficulty options and Toggle_Menu_Group the
        /// alliance/player/member options; SetMenuState makes exactly one of them visible depending
        /// on the tab.
        /// </summary>
        public GameObject Toggle_Menu;

        //菜单
        private Toggle Toggle_AllianceMenuItem;
        /// <summary>
        /// The three subgroup buttons map to org types 1, 2 and 3 through OnRankMenuItemClick1 to
        /// OnRankMenuItemClick3.
        /// </summary>
        private GameButton GameButton_AllianceMenuItem;

        private Toggle Toggle_PlayMenuItem;
        private GameButton GameButton_PlayMenuItem;

        private Toggle Toggle_AllianceMemberMenuItem;
        private GameButton GameButton_AllianceMemberMenuItem;

        /// <summary>
        /// Main tabs: item 1 shows Rect_Level, 2 Rect_Rank, 3 Rect_Awards and 4 Rect_Help, as
        /// switched in SetMenuState.
        /// </summary>
        private Toggle Toggle_MenuItem1;
        private GameButton GameButton_MenuItem1;
        private Toggle Toggle_MenuItem2;
        private GameButton GameButton_MenuItem2;
        private Toggle Toggle_MenuItem3;
        private GameButton GameButton_MenuItem3;
        private Toggle Toggle_MenuItem4;
        private GameButton GameButton_MenuItem4;

        //顶部
        private TextMeshProUGUI Text_Score;
        /// <summary>
        /// Which values and titles appear in Text_Score and Text_Ranking depends on the tab and org
        /// type; SetTopScore chooses between the four score writers below.
        /// </summary>
        private TextMeshProUGUI Text_Ranking;
        private TextMeshProUGUI Text_Score_Title;
        private TextMeshProUGUI Text_Ranking_Title;

        //关卡
        private GameObject Rect_Level;//关卡
        private LoopListView2 LoopListView_Level;

        //---------------------------------------------------

        //排名
        private GameObject Rect_Rank; 
        private GameObject Rect_Rank_Player;//个人排行
        private GameObject Rect_Rank_Alliance;//联盟排行
        private GameObject Rect_Rank_AllianceMember;//联盟成员排行

        private LoopListView2 LoopListView_RankPlayer;//个人排行
        private LoopListView2 LoopListView_RankAlliance;//家族排行
        private LoopListView2 LoopListView_RankAllianceMember;//联盟成员排行

        /// <summary>
        /// Overlay over the rank panels; SendMonthRanking shows it when it sends requests and
        /// OnCompleteTimer_HideLoading hides it once rank data has been applied.
        /// </summary>
        private GameObject Rect_RankLoading;//排名加载
        //---------------------------------------------------

        //奖励
        private GameObject Rect_Awards;//奖励
        private GameObject Rect_Awards_Player;//个人奖励
        private GameObject Rect_Awards_Alliance;//联盟奖励

        private LoopListView2 LoopListView_Awards_Alliance;
        private LoopListView2 LoopListView_Awards_Player;
        //---------------------------------------------------
        //帮助
        private GameObject Rect_Help;//帮助内容
        private TextMeshProUGUI Text_Help;
        #endregion

        #region 系统函数
        /// <summary>
        /// Init must run before InitData because InitData calls InitListView on the LoopListView2
        /// components that Init looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Each rank material is a new Material built from the loaded asset;
            // OnAllianceRankItemByIndex gives ranks 1, 2 and 3 their own material and every other
            // rank the fourth.
            firstMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            secondMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            thirdMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            fourthMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            Init();
            InitData();
        }

        /// <summary>
        /// OnData runs before OnOpen, so m_QuestInfo and m_MonthRaceState are already set when
        /// OnOpen's UpdateView reads them.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        /// <summary>
        /// Listeners are attached here and detached in OnClose, so every open/close pair adds and
        /// removes each handler once.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            UpdateView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // The bottom helper component is added to ViewRoot only the first time it is missing;
            // later opens reuse it and just call UpdateDrift.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }

                driftScreenBottomHelper.UpdateDrift();
            }
        }

        protected override bool IsFullScreen => true;

        /// <summary>
        /// ClearRange resets the rank list mask before listeners go away; the gift-package queue is
        /// checked only after this window has closed.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            uiMask.ClearRange();
            RemoveListener();
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }
        #endregion

        #region 初始化
        UIMask uiMask;

        /// <summary>
        /// Child paths are relative to the window root; each "Background" lookup uses the
        /// gameObject of the Toggle found just before it, so a missing toggle path throws at that
        /// next line.
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Image_PveEnergyIcon = FindChildComponent<Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");

            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Image_Bg = FindChildComponent<Image>("Rect_Top/Image_Bg");
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Toggle_Menu = FindChild("Rect_Top/Toggle_Menu");
            Toggle_DifficultyMenuItem1 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item1");
            GameButton_DifficultyMenuItem1 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem1.gameObject);
            Toggle_DifficultyMenuItem2 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item2");
            GameButton_DifficultyMenuItem2 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem2.gameObject);
            Toggle_DifficultyMenuItem3 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item3");
            GameButton_DifficultyMenuItem3 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem3.gameObject);

            Toggle_Menu_Group = FindChild("Rect_Top/Toggle_Menu_Group");
            Toggle_AllianceMenuItem = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu_Group/Content/Item1");
            GameButton_AllianceMenuItem = FindChildComponent<GameButton>("Background", Toggle_AllianceMenuItem.gameObject);

            Toggle_PlayMenuItem = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu_Group/Content/Item2");
            GameButton_PlayMenuItem = FindChildComponent<GameButton>("Background", Toggle_PlayMenuItem.gameObject);

            // Unlike the two subgroup items above, this toggle is looked up directly under
            // Toggle_Menu_Group rather than under its Content child.
            Toggle_AllianceMemberMenuItem = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu_Group/Item3");
            GameButton_AllianceMemberMenuItem = FindChildComponent<GameButton>("Background", Toggle_AllianceMemberMenuItem.gameObject);

            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            GameButton_MenuItem1 = FindChildComponent<GameButton>("Background", Toggle_MenuItem1.gameObject);
            Toggle_MenuItem2 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item2");
            GameButton_MenuItem2 = FindChildComponent<GameButton>("Background", Toggle_MenuItem2.gameObject);
            Toggle_MenuItem3 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item3");
            GameButton_MenuItem3 = FindChildComponent<GameButton>("Background", Toggle_MenuItem3.gameObject);
            Toggle_MenuItem4 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item4");
            GameButton_MenuItem4 = FindChildComponent<GameButton>("Background", Toggle_MenuItem4.gameObject);


            //得分排名
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value");
            Text_Score_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Title");
            Text_Ranking_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Title");

            //关卡---------------------------------------------------
            Rect_Level = FindChild("Rect_Level");
            LoopListView_Level = FindChildComponent<LoopListView2>("Rect_Level");

            //排名---------------------------------------------------
            Rect_Rank = FindChild("Rect_Rank");
            Rect_Rank_Player = FindChild("Rect_Rank/Rect_Rank_Player");//个人排行
            Rect_Rank_Alliance = FindChild("Rect_Rank/Rect_Rank_Alliance");//联盟排行
            Rect_Rank_AllianceMember = FindChild("Rect_Rank/Rect_Rank_AllianceMember");//联盟成员排行

            LoopListView_RankPlayer = FindChildComponent<LoopListView2>("Rect_Rank/Rect_Rank_Player");//个人排行
            LoopListView_RankAlliance = FindChildComponent<LoopListView2>("Rect_Rank/Rect_Rank_Alliance");//联盟排行
            LoopListView_RankAllianceMember = FindChildComponent<LoopListView2>("Rect_Rank/Rect_Rank_AllianceMember");//联盟成员排行

            Rect_RankLoading = FindChild("Rect_Rank/Rect_RankLoading");//排名加载
            //------------------------------------------------------
            //奖励---------------------------------------------------
            Rect_Awards = FindChild("Rect_Awards");
            Rect_Awards_Player = FindChild("Rect_Awards/Rect_Awards_Player");//个人奖励
            Rect_Awards_Alliance = FindChild("Rect_Awards/Rect_Awards_Alliance");//联盟奖励

            LoopListView_Awards_Alliance = FindChildComponent<LoopListView2>("Rect_Awards/Rect_Awards_Alliance");
            LoopListView_Awards_Player = FindChildComponent<LoopListView2>("Rect_Awards/Rect_Awards_Player");
            //------------------------------------------------------
            //帮助---------------------------------------------------
            Rect_Help = FindChild("Rect_Help");
            Text_Help = FindChildComponent<TextMeshProUGUI>("Rect_Help/Scroll View/Viewport/Content/Text");
            //------------------------------------------------------
            uiMask = FindChildComponent<UIMask>("Rect_Rank/Rect_Rank_Player/Viewport");
        }

        private void InitData()
        {
            // One parameter set is shared by all six lists: items are recycled beyond 500 units
            // and created within 400 units on one side, 5600 and 5500 on the other, with 800 as
            // the default item size including padding.
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 500;
            initParam.mDistanceForNew0 = 400;

            initParam.mDistanceForRecycle1 = 5600;
            initParam.mDistanceForNew1 = 5500;
            initParam.mItemDefaultWithPaddingSize = 800;
            // Lists start with a count of -1; the real counts are set later by SetListItemCount in
            // the Update* methods once data is loaded.
            LoopListView_Level.InitListView(-1, OnLevelItemByIndex, initParam);//item关卡
            LoopListView_RankPlayer.InitListView(-1, OnRankItemByIndex, initParam);
            LoopListView_RankAlliance.InitListView(-1, OnAllianceRankItemByIndex, initParam);
            LoopListView_RankAllianceMember.InitListView(-1, OnRankAllianceMemberItemByIndex, initParam);
            LoopListView_Awards_Alliance.InitListView(-1, OnAllianceAwardItemByIndex, initParam);
            LoopListView_Awards_Player.InitListView(-1, OnPlayerAwardItemByIndex, initParam);

        }

        /// <summary>
        /// Every subscription here has a matching removal in RemoveListener; subscribing twice
        /// without removing would call each handler twice, since delegates and UnityEvents accept
        /// duplicates.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_DifficultyMenuItem1.onEnableClick.AddListener(OnDifficultyMenuItemClick1);
            GameButton_DifficultyMenuItem2.onEnableClick.AddListener(OnDifficultyMenuItemClick2);
            GameButton_DifficultyMenuItem3.onEnableClick.AddListener(OnDifficultyMenuItemClick3);
            GameButton_MenuItem1.onEnableClick.AddListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.AddListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.AddListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.AddListener(OnMenuItemClick4);

            //排行
            GameButton_AllianceMenuItem.onEnableClick.AddListener(OnRankMenuItemClick1);//家族马拉松
            GameButton_PlayMenuItem.onEnableClick.AddListener(OnRankMenuItemClick2);//玩家马拉松
            GameButton_AllianceMemberMenuItem.onEnableClick.AddListener(OnRankMenuItemClick3);//联盟成员

            // Registers the help tab button's RectTransform under guide id 1290001, which
            // UpdateView starts and OnMenuItemClick4 advances.
            Singleton<GuideManager>.Instance.Add(1290001, GameButton_MenuItem4.GetComponent<RectTransform>());

            // Notification handlers: a token refresh redraws the gem count, the alliance score
            // updates the top bar and may show the one-time warning, and the three rank
            // notifications reload the alliance, player and member lists.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateFamilyQuestAllianceScore", OnUpdateMyAllianceScore);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateFamilyQuestRank", UpdateQuestAllianceRankData);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateFamilyPlayerQuestRank", UpdateQuestPlayerRankData);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateFamilyQuestAllianceMemberRank", UpdateFamilyQuestAllianceMemberRank);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_DifficultyMenuItem1.onEnableClick.RemoveListener(OnDifficultyMenuItemClick1);
            GameButton_DifficultyMenuItem2.onEnableClick.RemoveListener(OnDifficultyMenuItemClick2);
            GameButton_DifficultyMenuItem3.onEnableClick.RemoveListener(OnDifficultyMenuItemClick3);
            GameButton_MenuItem1.onEnableClick.RemoveListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.RemoveListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.RemoveListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.RemoveListener(OnMenuItemClick4);

            //排行
            GameButton_AllianceMenuItem.onEnableClick.RemoveListener(OnRankMenuItemClick1);//家族马拉松
            GameButton_PlayMenuItem.onEnableClick.RemoveListener(OnRankMenuItemClick2);//玩家马拉松
            GameButton_AllianceMemberMenuItem.onEnableClick.RemoveListener(OnRankMenuItemClick3);//联盟成员

            Singleton<GuideManager>.Instance.Remove(1290001);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateFamilyQuestAllianceScore", OnUpdateMyAllianceScore);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateFamilyQuestRank", UpdateQuestAllianceRankData);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateFamilyPlayerQuestRank", UpdateQuestPlayerRankData);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateFamilyQuestAllianceMemberRank", UpdateFamilyQuestAllianceMemberRank);
        }
        #endregion

        #region 打开数据
        QuestInfo m_QuestInfo;
        MonthRaceState m_MonthRaceState;

        /// <summary>
        /// Data is cast straight to QuestInfo, so the caller must pass a QuestInfo as the window
        /// data; a different type throws here.
        /// </summary>
        private void OpenData()
        {

            m_QuestInfo = (QuestInfo)Data;
            // The saved difficulty key includes the quest id, e.g. quest 7 uses
            // "..._SetDifficulty_7", so each quest remembers its own difficulty; without a saved
            // value the current field value is kept.
            m_Difficulty = PlayerPrefs.GetInt(string.Format("Window_FamilyQuestInfoScript_SetDifficulty_{0}", m_QuestInfo.Id), m_Difficulty);
            // The tab resets to 1 only when a different quest id is opened than last time;
            // reopening the same quest keeps whatever m_MenuIndex this window instance already
            // holds.
            if (PlayerPrefs.GetInt("Window_FamilyQuestInfoScript_OpenData", 0) != m_QuestInfo.Id)
            {
                PlayerPrefs.SetInt("Window_FamilyQuestInfoScript_OpenData", m_QuestInfo.Id);
                m_MenuIndex = 1;
            }
            // OpenRankData must come first: UpdateData reaches SetDifficulty and SendMonthRanking,
            // which read the send timestamps it resets.
            OpenRankData();
            UpdateData();
        }

        /// <summary>
        /// Runs from RunTimer's update event while the window is open; the phase is computed first
        /// so the ranking poll and the countdown see the current phase.
        /// </summary>
        void OnUpdate()
        {
            // Only frames whose frameCount is a multiple of 10 do work, e.g. frames 10, 20 and 30;
            // at 60 frames per second that is about six checks per second.
            if (Time.frameCount % 10 != 0)
                return;
            SetMonthRaceState();
            RequestFamilyQuestRanking();
            SetEndTime();
        }

        /// <summary>
        /// Phase first, then menus: UpdateMenuState locks tabs and picks the starting tab based on
        /// m_MonthRaceState.
        /// </summary>
        private void UpdateData()
        {
            SetMonthRaceState();
            UpdateMenuState();
        }

        /// <summary>
        /// Draws the gem and PvE energy counters, the quest background, title and countdown; this
        /// runs on open only, while the countdown is also refreshed from OnUpdate.
        /// </summary>
        private void UpdateView()
        {
            InitTokenUI();
            Text_PveEnergy.text = string.Format("{0}/{1}", PlayerModel.Instance.PveEnergy, PlayerModel.Instance.Max_PveEnergy);

            if (m_QuestInfo != null)
            {
                Image_Bg.sprite = m_QuestInfo.IconBgSprite;
                // The background image is hidden when the quest provides no sprite instead of
                // showing an empty image.
                Image_Bg.gameObject.SetActive(Image_Bg.sprite != null);

                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.FamilyQuest && m_QuestInfo.ConfMonthShow != null)
                {
                    // VertexGradient takes corners top-left, top-right, bottom-left, bottom-right,
                    // so nameColor1 colours the top edge, nameColor2 the bottom, and nameColor3
                    // becomes the outline.
                    Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }

                Image_Title.color = m_QuestInfo.TitleBackColor;

                // The help-tab guide is started in every phase except EndWait, when tab 4 is
                // disabled.
                if (m_MonthRaceState != MonthRaceState.EndWait)
                {
                    Singleton<GuideManager>.Instance.SetAccwiz(1290001);
                }
            }

            SetEndTime();
        }

        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// During EndWait, tabs 1, 3 and 4 are disabled and grayed and the window is forced onto
        /// the ranking tab; tab 2 stays enabled in every phase.
        /// </summary>
        private void UpdateMenuState()
        {
            GameButton_MenuItem1.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem1.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.Normal : ShaderType.Gray);
            GameButton_MenuItem2.SetButtonEnable(true);
            GameButton_MenuItem3.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem3.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.Normal : ShaderType.Gray);
            GameButton_MenuItem4.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem4.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.Normal : ShaderType.Gray);
            if (m_MonthRaceState == MonthRaceState.EndWait)
            {
                SetMenuState(2);
            }
            else
            {
                // Outside EndWait the tab chosen before (or reset to 1 by OpenData) is restored.
                SetMenuState(m_MenuIndex);
            }
            // Always re-applied after the tab so toggles, saved difficulty and ranking requests
            // match m_Difficulty, even if it did not change.
            SetDifficulty(m_Difficulty);
        }

        /// <summary>
        /// Sets the tab, syncs the four toggles and four content panels, chooses which selector bar
        /// is visible, resets the subgroup to 1 and reloads the tab's data.
        /// </summary>
        private void SetMenuState(int menuIndex)
        {
            m_MenuIndex = menuIndex;
            Toggle_MenuItem1.isOn = (m_MenuIndex == 1);
            Toggle_MenuItem2.isOn = (m_MenuIndex == 2);
            Toggle_MenuItem3.isOn = (m_MenuIndex == 3);
            Toggle_MenuItem4.isOn = (m_MenuIndex == 4);
            Rect_Level.SetActive(m_MenuIndex == 1);
            Rect_Rank.SetActive(m_MenuIndex == 2);
            Rect_Awards.SetActive(m_MenuIndex == 3);
            Rect_Help.SetActive(m_MenuIndex == 4);

            // Levels and help show the difficulty bar; rankings and rewards show the subgroup bar.
            if (m_MenuIndex == 1 || m_MenuIndex == 4)
            {
                Toggle_Menu.SetActive(true);
                Toggle_Menu_Group.SetActive(false);
            }
            else
            {
                Toggle_Menu.SetActive(false);
                Toggle_Menu_Group.SetActive(true);
            }

            // Resetting the subgroup also rewrites the top score texts through SetTopScore before
            // UpdateShowData loads the tab's lists.
            SetOrgType(1, m_MenuIndex);
            UpdateShowData();
        }

        /// <summary>
        /// Saves the difficulty for this quest, syncs the toggles, reloads the current tab and asks
        /// the server for rankings; the request itself is throttled inside SendMonthRanking.
        /// </summary>
        private void SetDifficulty(int difficulty)
        {
            m_Difficulty = difficulty;
            PlayerPrefs.SetInt(string.Format("Window_FamilyQuestInfoScript_SetDifficulty_{0}", m_QuestInfo.Id), m_Difficulty);

            Toggle_DifficultyMenuItem1.isOn = (m_Difficulty == 1);
            Toggle_DifficultyMenuItem2.isOn = (m_Difficulty == 2);
            Toggle_DifficultyMenuItem3.isOn = (m_Difficulty == 3);
            UpdateShowData();
            SendMonthRanking();
        }

        /// <summary>
        /// Syncs the three subgroup toggles, shows the matching panel on tab 2 or 3 and updates the
        /// top score; on tabs 1 and 4 only the toggles and scores change.
        /// </summary>
        private void SetOrgType(int type, int menuIndex)
        {
            m_orgType = type;

            Toggle_AllianceMenuItem.isOn = (m_orgType == 1);
            Toggle_PlayMenuItem.isOn = (m_orgType == 2);
            Toggle_AllianceMemberMenuItem.isOn = (m_orgType == 3);

            if (menuIndex == 2)
            {
                // Exactly one of the three ranking panels is active, matching m_orgType 1, 2 or 3.
                Rect_Rank_Alliance.SetActive(m_orgType == 1);
                Rect_Rank_Player.SetActive(m_orgType == 2);
                Rect_Rank_AllianceMember.SetActive(m_orgType == 3);
                Toggle_AllianceMemberMenuItem.gameObject.SetActive(true);

            }
            else if (menuIndex == 3)
            {
                // Rewards have only alliance and player panels, so the member toggle is hidden on
                // this tab and shown again when tab 2 is selected.
                Rect_Awards_Alliance.SetActive(m_orgType == 1);
                Rect_Awards_Player.SetActive(m_orgType == 2);

                Rect_Rank_AllianceMember.SetActive(false);
                Toggle_AllianceMemberMenuItem.gameObject.SetActive(false);
            }

            SetTopScore(menuIndex, m_orgType);
        }

        /// <summary>
        /// On levels and help both numbers are the player's own; on rankings and rewards, org types
        /// 1 and 3 show the alliance score and rank and type 2 the player's total score and rank.
        /// </summary>
        private void SetTopScore(int menuIndex, int orgType)
        {
            // The first check reads the field and the second the argument; SetMenuState and the
            // subgroup handlers always pass m_MenuIndex, so both hold the same tab here.
            if (m_MenuIndex == 1 || menuIndex == 4)
            {
                Text_Score_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest02");
                Text_Ranking_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest03");
                UpdateMyScore();
                UpdateMyAllianceScore();
            }
            else
            {
                if (orgType == 1 || orgType == 3)
                {
                    Text_Score_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest02");
                    Text_Ranking_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest07");
                    UpdateTopAllianceRankScore();
                }
                else
                {
                    Text_Score_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest03");
                    Text_Ranking_Title.text = LanguageManager.Instance.GetLanguageText("WildQuest08");
                    UpdateTopAlliancePlayerScore();
                }
            }
        }

        /// <summary>
        /// Loads only the visible tab's data, then asks for the alliance score whatever the tab;
        /// help (tab 4) has no list to load.
        /// </summary>
        private void UpdateShowData()
        {
            switch (m_MenuIndex)
            {
                case 1:
                    UpdateLevelData();
                    break;
                case 2:
                    // Stamping the request time here makes the periodic poll in
                    // RequestFamilyQuestRanking wait a full interval after the ranking tab is
                    // shown.
                    m_RequestTime = Time.unscaledTime;
                    UpdateRankData();
                    break;
                case 3:
                    UpdateAwardData();
                    break;
                case 4:
                    break;
            }
            SendGetAllianceScore();
        }

        /// <summary>
        /// 获取个人得分
        /// </summary>
        /// <returns></returns>
        private int GetPlayerTotalScore()
        {
            // Sums the three difficulty totals, e.g. 1200 + 800 + 0 = 2000, which the score
            // writers show as "2,000" with "N0" under a culture that groups by commas; a total of
            // 0 shows "-".
            int normalScore = m_QuestInfo.GetMonthLevelTotalScore(1);
            int hardScore = m_QuestInfo.GetMonthLevelTotalScore(2);
            int theHellScore = m_QuestInfo.GetMonthLevelTotalScore(3);
            return normalScore + hardScore + theHellScore;
        }
        #endregion


        #region 分数排名
        /// <summary>
        /// 更新我的分数
        /// </summary>
        private void UpdateMyScore()
        {
            // Writes the player's total into Text_Ranking, the field that SetTopScore titles with
            // "WildQuest03" on tabs 1 and 4.
            if (m_QuestInfo != null)
            {
                int score = GetPlayerTotalScore();
                if (score > 0)
                {
                    Text_Ranking.text = score.ToString("N0");
                }
                else
                {
                    Text_Ranking.text = "-";
                }
            }
        }

        /// <summary>
        /// 更新家族分数
        /// </summary>
        private void UpdateMyAllianceScore()
        {
            if (m_QuestInfo != null)
            {
                // The score notification can arrive on any tab; this guard keeps it from
                // overwriting Text_Score while the ranking or reward tabs show other values there.
                if (m_MenuIndex == 1 || m_MenuIndex == 4)
                {
                    long me = m_QuestInfo.familyQuestAllianceScore;
                    if (me > 0)
                    {
                        Text_Score.text = me.ToString("N0");
                    }
                    else
                    {
                        Text_Score.text = "-";
                    }
                }
            }
        }

        /// <summary>
        /// Used for alliance and member subgroups; score and rank each fall back to "-" when not
        /// above zero, e.g. rank 0 before the server has sent one.
        /// </summary>
        private void UpdateTopAllianceRankScore()
        {
            if (m_QuestInfo != null)
            {
                long me = m_QuestInfo.familyQuestAllianceScore;
                if (me > 0)
                {
                    Text_Score.text = me.ToString("N0");
                }
                else
                {
                    Text_Score.text = "-";
                }
                int rank = m_QuestInfo.familyQuestAllianceRank;
                if (rank > 0)
                {
                    Text_Ranking.text = rank.ToString("N0");
                }
                else
                {
                    Text_Ranking.text = "-";
                }
            }
        }

        /// <summary>
        /// Used for the player subgroup; the score comes from the local difficulty totals, the rank
        /// from the value QuestInfo holds.
        /// </summary>
        private void UpdateTopAlliancePlayerScore()
        {
            if (m_QuestInfo != null)
            {
                long score = GetPlayerTotalScore();
                if (score > 0)
                {
                    Text_Score.text = score.ToString("N0");
                }
                else
                {
                    Text_Score.text = "-";
                }
                int rank = m_QuestInfo.familyQuestPlayerRank;
                if (rank > 0)
                {
                    Text_Ranking.text = rank.ToString("N0");
                }
                else
                {
                    Text_Ranking.text = "-";
                }
            }
        }
        #endregion

        #region 活动状态
        /// <summary>
        /// Picks the phase from server time in seconds: Ready before start, Open until end, EndWait
        /// until end plus EndWaitTime, then End. E.g. end 5000 s with EndWaitTime 600: time 4900 is
        /// Open, 5300 is EndWait, 5700 is End.
        /// </summary>
        private void SetMonthRaceState()
        {
            if (m_QuestInfo != null)
            {
                int currentTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

                // StartTime and EndTime are divided by 1000 to compare with CurrentTimestamp, so
                // they are treated as milliseconds and the timestamp as seconds.
                int startTime = (int)(m_QuestInfo.StartTime / 1000);
                int endTime = (int)(m_QuestInfo.EndTime / 1000);

                // The comparison includes equality, so at exactly end plus EndWaitTime the window
                // is still in EndWait.
                if (endTime + m_QuestInfo.EndWaitTime >= currentTimestamp) //活动结束等待时间
                {
                    if (startTime > currentTimestamp)  // 活动准备
                    {
                        if (m_MonthRaceState != MonthRaceState.Ready)
                        {
                            m_MonthRaceState = MonthRaceState.Ready;
                            Rect_Time.SetActive(true);
                        }
                    }
                    else if (endTime > currentTimestamp)  //活动开启
                    {
                        if (m_MonthRaceState != MonthRaceState.Open)
                        {
                            m_MonthRaceState = MonthRaceState.Open;
                            Rect_Time.SetActive(true);
                        }

                        // Ranking polling is armed only within RequestTime seconds of the end,
                        // e.g. end 5000 and RequestTime 300 arm it from 4700; nothing here clears
                        // the flag again, only OpenRankData does.
                        int requestTime = m_QuestInfo.RequestTime;
                        if (endTime - requestTime <= currentTimestamp)
                        {
                            m_IsRequest = true;
                        }
                    }

                    else//活动结束
                    {

                        if (m_MonthRaceState != MonthRaceState.EndWait)
                        {
                            // Menus are re-locked only on the transition into EndWait, since the
                            // state check stops this block from repeating every tick.
                            m_MonthRaceState = MonthRaceState.EndWait;
                            Rect_Time.SetActive(true);
                            UpdateMenuState();
                        }

                        // m_RewardDelay is true once RewardDelayTime seconds have passed since the
                        // end; SetEndTime uses it to choose between the ended and processing
                        // texts.
                        if (endTime + m_QuestInfo.RewardDelayTime <= currentTimestamp)
                        {
                            m_RewardDelay = true;
                        }
                        else
                        {
                            m_RewardDelay = false;
                        }
                    }
                }
                else
                {
                    if (m_MonthRaceState != MonthRaceState.End)
                    {
                        // Hide runs once on entering End; without a QuestInfo the window hides on
                        // every call.
                        m_MonthRaceState = MonthRaceState.End;
                        Hide();
                    }
                }
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Shows "end time" plus a countdown while time remains, e.g. end 5000 s at time 4400 s
        /// gives 600 s for ToTimeText4; after the end the icon is hidden and a status text appears
        /// instead.
        /// </summary>
        private void SetEndTime()
        {
            if (m_QuestInfo != null)
            {
                if (m_MonthRaceState != MonthRaceState.End)
                {
                    int currentTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    int startTime = (int)(m_QuestInfo.StartTime / 1000);
                    int endTime = (int)(m_QuestInfo.EndTime / 1000);
                    int time = endTime - currentTimestamp;
                    if (time >= 0)
                    {
                        Image_Time.gameObject.SetActive(true);
                        Text_Time.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("event_quest_end_time_001"), TimeHelper.ToTimeText4(time));
                    }
                    else
                    {
                        Image_Time.gameObject.SetActive(false);
                        if (m_RewardDelay)
                        {
                            Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_001");
                        }
                        else
                        {
                            Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
                        }
                    }
                }
            }
        }
        #endregion

        #region 更新关卡
        /// <summary>
        /// Holds the list taken from the level dictionary for the current difficulty; it is set to
        /// null when that difficulty has no entry.
        /// </summary>
        List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();
        /// <summary>
        /// Appends one placeholder entry to the end of a non-empty list; an empty list gets no
        /// placeholder. The list is the one stored in the dictionary, so the same list object
        /// receives the entry.
        /// </summary>
        public void AddLevelBox()
        {
            QuestLevelInfo questLevelInfo = new QuestLevelInfo();
            questLevelInfo.SetQuestLevelInfo(null);
            if (m_QuestLevelInfos.Count != 0)
            {
                m_QuestLevelInfos.Add(questLevelInfo);
            }
        }

        private void UpdateLevelData()
        {
            int family = 0;
            Dictionary<int, List<QuestLevelInfo>> resultQuestLevel = m_QuestInfo.GetQuestLevelInfoDict(out family);
            // TryGetValue writes null to m_QuestLevelInfos when the difficulty is missing, and the
            // list view is then left as it was.
            if (resultQuestLevel.TryGetValue(m_Difficulty, out m_QuestLevelInfos))
            {
                AddLevelBox();
                LoopListView_Level.SetListItemCount(m_QuestLevelInfos.Count);
                LoopListView_Level.RefreshAllShownItem();
            }
        }

        /// <summary>
        /// 刷新Item
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            // Returning null for indexes outside the list tells the list view there is no item
            // there, and also covers a null level list.
            if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
                return null;
            LoopListViewItem2 item = null;

            var questLevelInfo = m_QuestLevelInfos[index];
            // Entries without ConfActiveInfo use the "ItemBox" prefab; the box item receives the
            // first list entry rather than its own.
            if (questLevelInfo.ConfActiveInfo == null) //纯活动显示的盲盒
            {

                item = listView.NewListViewItem("ItemBox");
                var script = FamilyQuestLevelBoxItemScript.GetByComponent(item.gameObject);
                questLevelInfo = m_QuestLevelInfos[0];
                script.SetData(m_QuestInfo, questLevelInfo);
            }
            else
            {
                item = listView.NewListViewItem("Item");
                var script = QuestMonthRaceLevelItemScript.GetByComponent(item.gameObject);
                // Clicking a level asks QuestMapModel to open team editing for this quest and
                // level, passing this window's type and Data along.
                script.SetData(m_QuestInfo, questLevelInfo, () =>
                {
                    HotSingleton<QuestMapModel>.Instance.WindowEditTeamFamilyQuest(HotWindowType.Window_FamilyQuestInfo, Data, m_QuestInfo.Id, questLevelInfo.Id);
                    LogUtil.LogFormat("#Alex# OnLevelItemByIndex : {0} {1}", index, questLevelInfo.Id);

                });

            }

            return item;
        }


        #endregion

        #region 排名
        /// <summary>
        /// True once the reward delay has passed after the end; set by SetMonthRaceState and read
        /// by SetEndTime.
        /// </summary>
        bool m_RewardDelay;
        /// <summary>
        /// Set by SetMonthRaceState near the end of the Open phase; gates the periodic ranking
        /// poll.
        /// </summary>
        bool m_IsRequest;
        /// <summary>
        /// Unscaled time of the last ranking poll; reset when the ranking tab is shown and after
        /// each poll.
        /// </summary>
        float m_RequestTime;
        /// <summary>
        /// Seconds between ranking polls, copied from QuestInfo when the window opens.
        /// </summary>
        int m_RequestIntervalTime;
        /// <summary>
        /// Unscaled time of the last SendMonthRanking send, used for its five-second throttle.
        /// </summary>
        float m_SendMonthTime;
        /// <summary>
        /// Unscaled time of the last alliance score request, used for the five-second throttle in
        /// SendGetAllianceScore.
        /// </summary>
        float m_SendMyMonthRanking;
        /// <summary>
        /// Runs on each OnData, so throttles and flags start fresh for every opening, and the
        /// polling interval is read again from the current QuestInfo.
        /// </summary>
        private void OpenRankData()
        {
            m_RewardDelay = false;
            m_IsRequest = false;
            m_RequestTime = 0f;
            m_RequestIntervalTime = m_QuestInfo.RequestIntervalTime;
            m_SendMonthTime = 0f;
            m_SendMyMonthRanking = 0f;
        }

        /// <summary>
        /// Reloads both the alliance and the player ranking lists from what QuestInfo currently
        /// holds.
        /// </summary>
        private void UpdateRankData()
        {
            UpdateQuestAllianceRankData();
            UpdateQuestPlayerRankData();
        }

        private void UpdateQuestAllianceRankData()
        {
            if (m_QuestInfo != null)
            {
                familyQuestLeagueRankList = m_QuestInfo.GetFamilyQuestLeagueRankList();
                // Snap data is cleared before the new count is set; a null list keeps the previous
                // count, and RefreshAllShownItem still redraws.
                LoopListView_RankAlliance.ClearSnapData();
                if (familyQuestLeagueRankList != null)
                {
                    LoopListView_RankAlliance.SetListItemCount(familyQuestLeagueRankList.Count);
                }

                LoopListView_RankAlliance.RefreshAllShownItem();
                // Hiding the loading state starts a timer that hides the overlay and redraws the
                // rank lists once.
                SetLoadingState(false);
            }
        }

        private void UpdateQuestPlayerRankData()
        {
            if (m_QuestInfo != null)
            {
                familyQuestPlayerRankList = m_QuestInfo.GetFamilyQuestPlayerRankList();
                LoopListView_RankPlayer.ClearSnapData();
                if (familyQuestPlayerRankList != null)
                {
                    LoopListView_RankPlayer.SetListItemCount(familyQuestPlayerRankList.Count);
                }
                LoopListView_RankPlayer.RefreshAllShownItem();
                SetLoadingState(false);
            }
        }

        /// <summary>
        /// 刷新排行Item
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private LoopListViewItem2 OnRankItemByIndex(LoopListView2 listView, int index)
        {


            // The bounds check uses the current player list, which the notification handler may
            // have replaced since the count was set.
            if (index < 0 || index >= familyQuestPlayerRankList.Count)
                return null;
            // The mask is turned off while the item is created and filled, then turned back on
            // with RefreshRange so it covers the new item.
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var script = FamilyQuestHumanRankItemScript.GetByComponent(item.gameObject);

            HotMsg.DAllianceQuestHuman humanMonthRankingInfo = familyQuestPlayerRankList[index];
            script.SetData(m_QuestInfo, humanMonthRankingInfo, () =>
            {
                LogUtil.LogFormat("#Alex# OnRankItemByIndex : {0}", index);

                int teamId = 0;

                // The level whose team is shown follows the selected difficulty: normal, hard or
                // the legendary id; any other difficulty leaves 0.
                int levelId = 0;
                if (m_Difficulty == 1)
                {
                    levelId = m_QuestInfo.NormalLevelId;
                }
                else if (m_Difficulty == 2)
                {
                    levelId = m_QuestInfo.HardLevelId;
                }
                else if (m_Difficulty == 3)
                {
                    levelId = m_QuestInfo.LegendaryActiveId;
                }
                QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(levelId);
                // teamId stays 0 when the level or its config is missing, and the info window
                // still opens.
                if (questLevelInfo != null && questLevelInfo.ConfActiveInfo != null)
                {
                    teamId = questLevelInfo.ConfActiveInfo.teamId;
                }

   

                // Opens the ranked player's info window for the clicked entry's id, marked as a
                // real player opened from this event ranking.
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = humanMonthRankingInfo.id,
                    teamId = teamId,
                    isRobot = false,
                    OpenRaidPlayerInfoType= OpenRaidPlayerInfoType.FromeMonthRace
                });
            });


            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

        /// <summary>
        /// 刷新联盟成员排名
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private LoopListViewItem2 OnRankAllianceMemberItemByIndex(LoopListView2 listView, int index)
        {
            // Same flow as the player rank items, except the item also receives its index and the
            // info window is opened with team id 0.
            if (index < 0 || index >= familyQuestAllianceMemberScores.Count)
                return null;
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var script = FamilyQuestLeagueMemberRankItemScript.GetByComponent(item.gameObject);

            HotMsg.DMemberScore humanMonthRankingInfo = familyQuestAllianceMemberScores[index];
            script.SetData(m_QuestInfo, humanMonthRankingInfo, index, () =>
            {
                LogUtil.LogFormat("#Alex# OnRankAllianceMemberItemByIndex : {0}", index);

                int teamId = 0;

                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = humanMonthRankingInfo.id,
                    teamId = teamId,
                    isRobot = false,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeMonthRace
                });
            });


            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

        /// <summary>
        /// At most one alliance score request per five seconds of unscaled time. The stamp starts
        /// at 0, so a call before five seconds of unscaled time have passed sends nothing.
        /// </summary>
        private void SendGetAllianceScore()
        {
            if (Time.unscaledTime - m_SendMyMonthRanking >= 5)
            {
                m_SendMyMonthRanking = Time.unscaledTime;
                HotMsg.CSGetAllianceScore req = new HotMsg.CSGetAllianceScore();
                req.activitySN = m_QuestInfo.Id;
                HotNet.Send(req, true);
            }
        }

        /// <summary>
        /// Sends the player, alliance and member ranking requests when five seconds have passed
        /// since the last send or when no player ranking has been received yet; the loading overlay
        /// is visible only when a send happens.
        /// </summary>
        private void SendMonthRanking()
        {
            bool isSend = false;
            Rect_RankLoading.SetActive(false);
            if (Time.unscaledTime - m_SendMonthTime >= 5)
            {
                m_SendMonthTime = Time.unscaledTime;
                isSend = true;
            }
            // An empty player list bypasses the throttle, e.g. a second call one second after the
            // first still sends if nothing has arrived.
            if (familyQuestPlayerRankList.Count <= 0)
            {
                isSend = true;
            }
            if (isSend)
            {
                Rect_RankLoading.SetActive(true);

                HotMsg.CSAllianceQuestRanking reqLeaguePlayers = new HotMsg.CSAllianceQuestRanking();
                reqLeaguePlayers.activitySN = m_QuestInfo.Id;
                // Type 1 and type 2 split the ranking request; the answers come back through the
                // UpdateFamilyPlayerQuestRank and UpdateFamilyQuestRank notifications.
                reqLeaguePlayers.type = 1;
                HotNet.Send(reqLeaguePlayers, true);

                HotMsg.CSAllianceQuestRanking reqAlliances = new HotMsg.CSAllianceQuestRanking();
                reqAlliances.activitySN = m_QuestInfo.Id;
                reqAlliances.type = 2;
                HotNet.Send(reqAlliances, true);

                //联盟成员排名
                HotMsg.CSSelfLeagueRank reqLeagueRank = new HotMsg.CSSelfLeagueRank();
                // The member ranking answer reaches UpdateFamilyQuestAllianceMemberRank through
                // its own notification.
                reqLeagueRank.activitySN = m_QuestInfo.Id;
                HotNet.Send(reqLeagueRank, true);
            }
        }

        private void SetLoadingState(bool show)
        {
            if (show == false)
            {
                TimerManager.Add(9, 0.1F, 0.3F, 1, 1000).OnComplete += new System.Action(OnCompleteTimer_HideLoading);
            }
            else
            {
                Rect_RankLoading.SetActive(false);
            }
        }

        /// <summary>
        /// Redraws only the alliance and player lists; the member list is refreshed by its own
        /// notification handler.
        /// </summary>
        private void OnCompleteTimer_HideLoading()
        {
            LoopListView_RankAlliance.RefreshAllShownItem();
            LoopListView_RankPlayer.RefreshAllShownItem();
            Rect_RankLoading.SetActive(false);
        }

        /// <summary>
        /// Polls only while the ranking tab is shown, the event is Open, polling is armed and the
        /// interval has passed; unlike SendMonthRanking it skips the member request and the loading
        /// overlay.
        /// </summary>
        private void RequestFamilyQuestRanking()
        {
            if (m_MenuIndex == 2 && m_MonthRaceState == MonthRaceState.Open && m_IsRequest && Time.unscaledTime - m_RequestTime >= m_RequestIntervalTime)
            {
                HotMsg.CSAllianceQuestRanking reqLeaguePlayers = new HotMsg.CSAllianceQuestRanking();
                reqLeaguePlayers.activitySN = m_QuestInfo.Id;
                reqLeaguePlayers.type = 1;
                HotNet.Send(reqLeaguePlayers, true);

                HotMsg.CSAllianceQuestRanking reqAlliances = new HotMsg.CSAllianceQuestRanking();
                reqAlliances.activitySN = m_QuestInfo.Id;
                reqAlliances.type = 2;
                HotNet.Send(reqAlliances, true);

                m_RequestTime = Time.unscaledTime;
            }
        }

        /// <summary>
        /// Created in OnInit; see OnAllianceRankItemByIndex for how they are chosen.
        /// </summary>
        Material firstMaterial;
        Material secondMaterial;
        Material thirdMaterial;
        Material fourthMaterial;

        /// <summary>
        /// Returns null both for indexes out of range and for null entries in the alliance list, so
        /// the list view shows no item there.
        /// </summary>
        private LoopListViewItem2 OnAllianceRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= familyQuestLeagueRankList.Count)
                return null;
            HotMsg.DAllianceQuestLeague humanMonthRankingInfo = familyQuestLeagueRankList[index];
            if (humanMonthRankingInfo == null)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");

            var script = FamilyQuestLeagueRankItemScript.GetByComponent(item.gameObject);
            // The flag is set on the first use of each pooled item and kept on reuse.
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }

            // The material follows the entry's ranking field rather than its list index, e.g. an
            // entry at index 0 with ranking 4 gets the fourth material.
            if (humanMonthRankingInfo.ranking == 1)
            {
                script.SetItemData(humanMonthRankingInfo, index, firstMaterial);
            }
            else if (humanMonthRankingInfo.ranking == 2)
            {
                script.SetItemData(humanMonthRankingInfo, index, secondMaterial);
            }
            else if (humanMonthRankingInfo.ranking == 3)
            {
                script.SetItemData(humanMonthRankingInfo, index, thirdMaterial);
            }
            else
            {
                script.SetItemData(humanMonthRankingInfo, index, fourthMaterial);
            }


            return item;
        }
        #endregion

        #region 奖励
        /// <summary>
        /// Replaced each time the reward tab is loaded; the award item callbacks index into them.
        /// </summary>
        List<MonthRewardInfo> m_FamilyQuestAllianceAwardInfos = new List<MonthRewardInfo>();
        List<MonthRewardInfo> m_FamilyQuestPlayerAwardInfos = new List<MonthRewardInfo>();
        /// <summary>
        /// Both reward lists are loaded with first argument 1 and their reward type, then each view
        /// is scrolled back to its first item, so the reward tab always opens at the top.
        /// </summary>
        private void UpdateAwardData()
        {
            m_FamilyQuestAllianceAwardInfos = m_QuestInfo.GetFamilyQuestRewardInfos(1, allianceRewardType);
            LoopListView_Awards_Alliance.SetListItemCount(m_FamilyQuestAllianceAwardInfos.Count);
            LoopListView_Awards_Alliance.RefreshAllShownItem();
            LoopListView_Awards_Alliance.MovePanelToItemIndex(0, 0);

            m_FamilyQuestPlayerAwardInfos = m_QuestInfo.GetFamilyQuestRewardInfos(1, playerRewardType);
            LoopListView_Awards_Player.SetListItemCount(m_FamilyQuestPlayerAwardInfos.Count);
            LoopListView_Awards_Player.RefreshAllShownItem();
            LoopListView_Awards_Player.MovePanelToItemIndex(0, 0);
        }

        private LoopListViewItem2 OnPlayerAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_FamilyQuestPlayerAwardInfos == null || index >= m_FamilyQuestPlayerAwardInfos.Count)
                return null;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var script = QuestMonthRaceAwardItemScript.GetByComponent(item.gameObject);

            MonthRewardInfo rewardInfo = m_FamilyQuestPlayerAwardInfos[index];
            // Each reward item receives the player's current rank; the alliance items below
            // receive the alliance rank instead.
            script.SetData(m_QuestInfo, rewardInfo, m_QuestInfo.familyQuestPlayerRank, () =>
            {

                LogUtil.LogFormat("#Alex# OnRankItemByIndex : {0}", index);
            }
            );
            return item;
        }

        private LoopListViewItem2 OnAllianceAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_FamilyQuestAllianceAwardInfos == null || index >= m_FamilyQuestAllianceAwardInfos.Count)
                return null;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            var script = QuestMonthRaceAwardItemScript.GetByComponent(item.gameObject);

            MonthRewardInfo rewardInfo = m_FamilyQuestAllianceAwardInfos[index];
            script.SetData(m_QuestInfo, rewardInfo, m_QuestInfo.familyQuestAllianceRank, () =>
            {

                LogUtil.LogFormat("#Alex# OnRankItemByIndex : {0}", index);
            }
            );
            return item;
        }
        #endregion

        #region 点击
        /// <summary>
        /// Besides hiding the window, broadcasts "ApplicationCMD_HIDE_QUEST_INFO" so other
        /// listeners learn the quest info window closed.
        /// </summary>
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestInfo);
            NotificationManager.Instance.Notify("ApplicationCMD_HIDE_QUEST_INFO");
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnPveEnergyClick()
        {
            // The tip is placed 0.7 units below the energy button; the gem tip below also shifts
            // 0.4 units left.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                                               LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
                                               new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f),
                                               0.5f);
        }

        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                                               LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                                               new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f),
                                               0.5f);
        }

        private void OnGemAddClick()
        {
            // Opens the shop on the gem page through WindowMemoryManager, passing this window's
            // type and Data along with the shop parameters.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_FamilyQuestInfo, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem });
        }

        private void OnDifficultyMenuItemClick1()
        {
            LogUtil.LogFormat("#Alex# OnDifficultyMenuItemClick1");
            // Clicking the option that is already on does nothing, so no reload and no ranking
            // request are triggered.
            if (!Toggle_DifficultyMenuItem1.isOn)
            {
                SetDifficulty(1);
            }
        }

        private void OnDifficultyMenuItemClick2()
        {
            LogUtil.LogFormat("#Alex# OnDifficultyMenuItemClick2");
            if (!Toggle_DifficultyMenuItem2.isOn)
            {
                SetDifficulty(2);
            }
        }

        private void OnDifficultyMenuItemClick3()
        {
            LogUtil.LogFormat("#Alex# OnDifficultyMenuItemClick3");
            if (!Toggle_DifficultyMenuItem3.isOn)
            {
                SetDifficulty(3);
            }
        }

        private void OnMenuItemClick1()
        {
            LogUtil.LogFormat("#Alex# OnMenuItemClick1");
            // Selecting the active tab again is ignored; otherwise SetMenuState reloads the tab's
            // data.
            if (!Toggle_MenuItem1.isOn)
            {
                SetMenuState(1);
            }
        }

        private void OnMenuItemClick2()
        {
            LogUtil.LogFormat("#Alex# OnMenuItemClick2");
            if (!Toggle_MenuItem2.isOn)
            {
                SetMenuState(2);
            }
        }

        private void OnMenuItemClick3()
        {
            LogUtil.LogFormat("#Alex# OnMenuItemClick3");
            if (!Toggle_MenuItem3.isOn)
            {
                SetMenuState(3);
            }
        }

        /// <summary>
        /// Switching to help also advances an active guide and, once guide 1290001 is complete, may
        /// show the not-joined warning.
        /// </summary>
        private void OnMenuItemClick4()
        {
            LogUtil.LogFormat("#Alex# OnMenuItemClick4");
            if (!Toggle_MenuItem4.isOn)
            {
                SetMenuState(4);
                if (Singleton<GuideManager>.Instance.IsAccwiz)
                {
                    Singleton<GuideManager>.Instance.Next();
                }
                // The warning shows only if the player has not joined an alliance and the "Warn"
                // flag in PlayerPrefs is still 0; setting it to 1 keeps it from showing again on
                // this device.
                if (Singleton<GuideManager>.Instance.IsCompleteAccwiz(1290001) && !m_QuestInfo.familyQuestJoinAlliance && PlayerPrefs.GetInt("Window_FamilyQuestInfoScript_Warn", 0) == 0)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("WildQuest23"),
                        InfoID = LanguageManager.Instance.GetLanguageText("WildQuest10"),
                        OpenType = OpenTwiceNotarizeType.JustHint,
                        OKID = "UI_Window_HeroLevelUpResult_04"
                    });
                    PlayerPrefs.SetInt("Window_FamilyQuestInfoScript_Warn", 1);
                }
            }
        }

        private void OnRankMenuItemClick1()
        {
            LogUtil.LogFormat("#Alex# OnRankMenuItemClick1");
            if (!Toggle_AllianceMenuItem.isOn)
            {
                // Passing m_MenuIndex shows the chosen panel on the ranking or reward tab that is
                // currently open.
                SetOrgType(1, m_MenuIndex);
            }
        }

        private void OnRankMenuItemClick2()
        {
            LogUtil.LogFormat("#Alex# OnRankMenuItemClick2");
            if (!Toggle_PlayMenuItem.isOn)
            {
                SetOrgType(2, m_MenuIndex);
            }
        }

        private void OnRankMenuItemClick3()
        {
            LogUtil.LogFormat("#Alex# OnRankMenuItemClick3");
            if (!Toggle_AllianceMemberMenuItem.isOn)
            {
                SetOrgType(3, m_MenuIndex);
            }
        }


        /// <summary>
        /// 点击联盟成员
        /// </summary>
        public void OnAllianceMemberClick()
        {
            if (m_QuestInfo != null)
            {
                bool isMyAlliance = m_QuestInfo.familyQuestJoinAlliance;
            }
        }

        private void SetRankMenuState(int menuIndex)
        {
            m_RankMenuIndex = menuIndex;

            if (m_MenuIndex == 1 || m_MenuIndex == 4)
            {
                Toggle_Menu.SetActive(true);
                Toggle_Menu_Group.SetActive(false);
            }
            else
            {
                Toggle_Menu.SetActive(false);
                Toggle_Menu_Group.SetActive(true);
            }

            UpdateShowData();
        }

        /// <summary>
        /// 更新我的分数
        /// </summary>
        /// <param name="value"></param>
        private void OnUpdateMyAllianceScore(object value)
        {
            UpdateMyAllianceScore();
            // While a guide is running, the score is updated but the warning is held back until a
            // later score notification.
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                return;
            }
            // Uses the same PlayerPrefs flag as OnMenuItemClick4, so whichever path shows the
            // warning first also suppresses the other.
            if (!m_QuestInfo.familyQuestJoinAlliance && PlayerPrefs.GetInt("Window_FamilyQuestInfoScript_Warn", 0) == 0)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("WildQuest23"),
                    InfoID = LanguageManager.Instance.GetLanguageText("WildQuest10"),
                    OpenType = OpenTwiceNotarizeType.JustHint,
                    OKID = "UI_Window_HeroLevelUpResult_04"
                });
                PlayerPrefs.SetInt("Window_FamilyQuestInfoScript_Warn", 1);
            }
        }



        public void UpdateFamilyQuestAllianceMemberRank(object value)
        {
            // The notification value must be a List<DMemberScore>; a null payload keeps the
            // previous count while the list is still redrawn.
            familyQuestAllianceMemberScores = (List<DMemberScore>)value;
            LoopListView_RankAllianceMember.ClearSnapData();
            if (familyQuestAllianceMemberScores != null)
            {
                LoopListView_RankAllianceMember.SetListItemCount(familyQuestAllianceMemberScores.Count);
            }
            LoopListView_RankAllianceMember.RefreshAllShownItem();
        }

        #endregion

        /// <summary>
        /// 活动参数
        /// </summary>
        public struct Param
        {
            public QuestInfo QuestInfo;
        }
    }
}
