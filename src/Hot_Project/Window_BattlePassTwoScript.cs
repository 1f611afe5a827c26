/*
 * Drives a two-tab battle pass screen. The challenges tab lists daily and main quests in rows of
 * three, and the rewards tab lists level rewards above a bottom bar that previews a chosen review
 * level. OnInit caches child components and sets up both LoopListView2 lists. OnData casts Param
 * from base.Data and snapshots BattlePassTwoModel values into fields. OnOpen registers button,
 * red-dot, per-frame and server-notification listeners and draws the view, and OnClose removes
 * them again. Server notifications re-read the model and rebuild the lists, and UpdateLevel
 * compares the level and overflow gear snapshotted earlier with current model values to feed
 * SliderProgress_Exp an animated run of bar fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using HotMsg;
using SuperScrollView;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// A UIWindow whose base hooks OnInit, OnData, OnOpen and OnClose drive everything below.
    /// OpenView and UpdateLevel read fields that OpenData fills, so those fields must be set before
    /// the window is drawn.
    /// </summary>
    public class Window_BattlePassTwoScript : UIWindow
    {
        /// <summary>
        /// Chooses which tab panel is visible. UpdateView switches on it, and several notification
        /// handlers check it to decide whether a list needs rebuilding.
        /// </summary>
        public enum MenuType
        {
            /// <summary>
            /// 挑战.
            /// </summary>
            MT_Challengs,
            /// <summary>
            /// 奖励.
            /// </summary>
            MT_Rewards,
        }

        /// <summary>
        /// Passed as the window's data when it is shown. OpenData unboxes base.Data straight to
        /// this struct, so null or data of another type throws there.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// 菜单类型.
            /// </summary>
            public MenuType MenuType;
            /// <summary>
            /// 是否移动面板.
            /// </summary>
            public bool IsMovePanel;
        }

        #region 组件变量

        /// <summary>
        /// Found on the scene object named "SDKManager" in Init and handed to every quest sub-item.
        /// </summary>
        private AdManager m_AdManager;
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;

        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Time;

        private Toggle Toggle_Challengs;
        private GameButton GameButton_Challengs;
        private RedDot RedDot_Challengs;

        private Toggle Toggle_Rewards;
        private GameButton GameButton_Rewards;
        private RedDot RedDot_Rewards;

        private GameObject Rect_Activate;
        private GameButton GameButton_Activate;

        private SliderProgress SliderProgress_Exp;
        private Image Image_Exp;
        private Slider Slider_Exp;
        private GameButton GameButton_Exp;
        private GameButton GameButton_Level_Gift;
        private GameButton GameButton_Level_Gift_Disable;
        private TextMeshProUGUI Text_Exp;
        private TextMeshProUGUI Text_Level;
        private GameButton GameButton_Level;

        /// <summary>
        /// Shares the OnOverExpClick handler with GameButton_Level_Gift. RefreshRewards enables it
        /// only while paid, holding overflow exp and not having bought every gift.
        /// </summary>
        private GameButton GameButton_OverExp;
        private TextMeshProUGUI GameButton_OverExp_Text;
        private Image Image_OverExp_Gift;
        private Image Image_OverExp_Gift_Disable;

        private GameObject Rect_Challengs;
        private LoopListView2 LoopListView_Challengs;

        private GameObject Rect_Rewards;
        private LoopListView2 LoopListView_Rewards;
        private GameButton GameButton_RewardsBottom;
        private Image Image_RewardsBottom;
        private TextMeshProUGUI Text_RewardsBottom;
        /// <summary>
        /// Reset and replayed from OnRewardsSnapNearestChanged each time the previewed review level
        /// changes.
        /// </summary>
        private TweenPosition TweenPosition_RewardsBottom;
        private AwardItemScript1 AwardItemScript1_RewardsBottom;
        private GameObject AwardItemScript1_RewardsBottomEffect;

        /// <summary>
        /// Hidden at the end of OpenView, and 0.25 seconds after PlayLuckEffect runs with the luck
        /// flag set.
        /// </summary>
        private GameObject Rect_RewardsUnlockEffect;
        private GameObject Rect_ModalBlocker;

        #endregion

        #region 临时变量

        private MenuType m_MenuType;
        /// <summary>
        /// Daily quests as returned by the model. UpdateChallengsData groups them three per list
        /// row.
        /// </summary>
        List<BattlepassQuestInfo> m_DailyBattlepassQuestInfos = new List<BattlepassQuestInfo>();
        List<BattlepassQuestInfo> m_MainBattlepassQuestInfos = new List<BattlepassQuestInfo>();

        /// <summary>
        /// One entry per level row in the rewards list. These rows sit after two header rows, so
        /// row index = entry index + 2.
        /// </summary>
        List<BattlepassLevelInfo> m_BattlepassLevelInfos = new List<BattlepassLevelInfo>();
        /// <summary>
        /// Levels whose rewards the bottom bar can preview. Assigned by reference from
        /// m_BattlePassTwoData.ReviewLevels, so it is the same list object.
        /// </summary>
        List<int> m_ReviewLevels = new List<int>();
        private BattlePassTwoData m_BattlePassTwoData;
        /// <summary>
        /// Pay state snapshot taken in OpenData. OnSCActivityBattlepassUpdate compares it with the
        /// model to detect a purchase made while the window is open.
        /// </summary>
        private bool m_IsPayFlag;
        /// <summary>
        /// 1 while the pass is unpaid, so the challenges list gets an extra top row for the
        /// activation item. It is 0 once paid.
        /// </summary>
        private int m_PayFlagCount;
        /// <summary>
        /// Number of three-quest rows needed for the daily quests, rounded up.
        /// </summary>
        private int m_DailyCount;
        private int m_MainCount;

        /// <summary>
        /// Set by a quest claim click together with m_ExpStartValue. The next quest-reward response
        /// uses both to fly exp icons from the clicked sub-item to Image_Exp, then clears the flag.
        /// </summary>
        private bool m_IsExpPlay = false;
        private Vector3 m_ExpStartValue;
        /// <summary>
        /// Level right after the last one the exp bar has animated to. UpdateLevel animates from
        /// here up to the current level and then moves it forward.
        /// </summary>
        private int m_NextLevel;
        /// <summary>
        /// Overflow gear right after the last one animated. It is the overflow-exp counterpart of
        /// m_NextLevel.
        /// </summary>
        private int m_NextOverExpGear;
        /// <summary>
        /// Exp snapshot taken alongside m_NextLevel in OpenData and UpdateLevel.
        /// </summary>
        private int m_CurExp;

        /// <summary>
        /// Position in m_ReviewLevels of the level shown in the bottom bar. Bottom-bar clicks
        /// advance it, and snap changes recompute it.
        /// </summary>
        private int m_ReviewLevelsIndex;
        /// <summary>
        /// Level currently previewed in the bottom bar. A change to it replays
        /// TweenPosition_RewardsBottom.
        /// </summary>
        private int m_CurReviewLevel;

        /// <summary>
        /// Only 0 is assigned to this field in this class. The check in OnRewardsSnapNearestChanged
        /// therefore passes only when the nearest snapped row index is 0 or less.
        /// </summary>
        private int m_NextSnapNearestItemIndex = 0;
        /// <summary>
        /// Passed to every level row when it is built. PlayLuckEffect refreshes the list and clears
        /// this flag when a snap finishes.
        /// </summary>
        private bool m_IsLuckEffect = false;

        /// <summary>
        /// Remembers the reward row whose buy-level button was pressed last. Reset to null on each
        /// open.
        /// </summary>
        private LoopListViewItem2 m_RewardsListViewItem;

        private Param m_Param;
        /// <summary>
        /// Level from the last successful level-reward claim response, passed to every level row.
        /// </summary>
        private int m_ReceivedLevel;
        /// <summary>
        /// True once the event end time has passed. It lets SetEndTime switch to the rewards tab
        /// only once, and it keeps the activation panel hidden.
        /// </summary>
        private bool m_IsFinish = false;
        /// <summary>
        /// Overflow exp earned past the last level, copied from the data in UpdateRewardsData. Any
        /// value above 0 turns on the overflow-gift UI.
        /// </summary>
        private int m_SpillExp = 0;
        private bool m_GiftAllBuy;

        #endregion

        #region 系统函数

        /// <summary>
        /// Init must run first, because InitData uses the toggles, panels and list views that Init
        /// looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Init();
            InitData();
        }

        /// <summary>
        /// Fills the per-open fields from the window data before OnOpen draws anything.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }

        /// <summary>
        /// Listeners are attached before drawing. OpenView refreshes both lists, and UpdateView
        /// then picks the visible tab, the activation panel and the countdown text.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            OpenView();
            UpdateView();
        }

        /// <summary>
        /// Removes exactly what AddListener registered, so handlers and red-dot points do not
        /// outlive the closed window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            OnCloseClearRes();
        }

        #endregion

        #region 数据处理

        /// <summary>
        /// Looks up every widget by its hierarchy path under the window. GameObject.Find returns
        /// null when no active object named "SDKManager" exists, and calling GetComponent on that
        /// null would throw.
        /// </summary>
        private void Init()
        {
            m_AdManager = GameObject.Find("SDKManager").GetComponent<AdManager>();

            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Help = FindChildComponent<GameButton>("Rect_Top/GameButton_Help");

            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");

            Toggle_Challengs = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item1");
            GameButton_Challengs = FindChildComponent<GameButton>("Rect_Top/Toggle_Menu/Content/Item1/Background");
            RedDot_Challengs = FindChildComponent<RedDot>("Rect_Top/Toggle_Menu/Content/Item1/RedDotItem");

            Toggle_Rewards = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item2");
            GameButton_Rewards = FindChildComponent<GameButton>("Rect_Top/Toggle_Menu/Content/Item2/Background");
            RedDot_Rewards = FindChildComponent<RedDot>("Rect_Top/Toggle_Menu/Content/Item2/RedDotItem");

            Rect_Activate = FindChild("Rect_Activate");
            GameButton_Activate = FindChildComponent<GameButton>("Rect_Activate/aniPivot/GameButton_Activate");

            GameButton_OverExp = FindChildComponent<GameButton>("GameButton_OverExp");
            GameButton_OverExp_Text = FindChildComponent<TextMeshProUGUI>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/GameButton_OverExp/Text");
            Image_OverExp_Gift = FindChildComponent<Image>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/GameButton_OverExp/Image");
            Image_OverExp_Gift_Disable = FindChildComponent<Image>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/GameButton_OverExp/Image_1");

            SliderProgress_Exp = FindChildComponent<SliderProgress>("Rect_Top/Rect_Level");
            Image_Exp = FindChildComponent<Image>("Rect_Top/Rect_Level/Image_Icon");
            Slider_Exp = FindChildComponent<Slider>("Rect_Top/Rect_Level/Slider_Exp");
            GameButton_Exp = FindChildComponent<GameButton>("Rect_Top/Rect_Level/GameButton_Exp");
            GameButton_Level_Gift = FindChildComponent<GameButton>("Rect_Top/Rect_Level/GameButton_Level_Gift");
            GameButton_Level_Gift_Disable = FindChildComponent<GameButton>("Rect_Top/Rect_Level/GameButton_Level_Gift_Disable");
            Text_Exp = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Level/Text_Exp");
            Text_Level = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Level/Image_Level/Text_Level");
            GameButton_Level = FindChildComponent<GameButton>("Rect_Top/Rect_Level/Image_Level");

            Rect_Challengs = FindChild("Rect_ListView/Rect_Challengs");
            LoopListView_Challengs = FindChildComponent<LoopListView2>("Rect_ListView/Rect_Challengs/LoopListView");

            Rect_Rewards = FindChild("Rect_ListView/Rect_Rewards");
            LoopListView_Rewards = FindChildComponent<LoopListView2>("Rect_ListView/Rect_Rewards/LoopListView");
            GameButton_RewardsBottom = FindChildComponent<GameButton>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content");
            Image_RewardsBottom = FindChildComponent<Image>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Image_Icon");
            Text_RewardsBottom = FindChildComponent<TextMeshProUGUI>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Text_Value");
            TweenPosition_RewardsBottom = FindChildComponent<TweenPosition>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content");
            AwardItemScript1_RewardsBottom = FindChildComponent<AwardItemScript1>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Item/AwardItem");
            AwardItemScript1_RewardsBottomEffect = FindChild("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Item/effect_itemBG_R");

            Rect_RewardsUnlockEffect = FindChild("effect_UI_unlock_2");
            Rect_ModalBlocker = FindChild("Rect_ModalBlocker");
        }

        /// <summary>
        /// Activates both panels and selects challenges as the default tab. UpdateView later hides
        /// whichever panel is not selected.
        /// </summary>
        private void InitData()
        {
            Toggle_Challengs.isOn = true;
            Toggle_Rewards.isOn = false;
            Rect_Challengs.SetActive(true);
            Rect_Rewards.SetActive(true);

            m_MenuType = MenuType.MT_Challengs;

            // Both lists start with a count of -1. RefreshChallengs and RefreshRewards set the
            // real counts through SetListItemCount.
            InitChallengsData();
            InitRewardsData();
        }

        /// <summary>
        /// Every registration here has a matching removal in RemoveListener, and any new
        /// registration needs one too. GameButton_Level_Gift and GameButton_OverExp both route to
        /// OnOverExpClick.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            RunTimer.Instance.OnLateUpdate += OnLateUpdate;

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);

            GameButton_Challengs.onEnableClick.AddListener(OnChallengsClick);
            GameButton_Rewards.onEnableClick.AddListener(OnRewardsClick);

            // Binds the two tab badges to their red-dot types. UpdateData sets their counts.
            Singleton<RedDotManager>.Instance.AddPoint<RedDot>(HotRedDotType.BattlePassTwo_Challengs, RedDot_Challengs);
            Singleton<RedDotManager>.Instance.AddPoint<RedDot>(HotRedDotType.BattlePassTwo_Rewards, RedDot_Rewards);

            GameButton_Activate.onEnableClick.AddListener(OnActivateClick);
            GameButton_Exp.onEnableClick.AddListener(OnExpClick);
            GameButton_Level_Gift.onEnableClick.AddListener(OnOverExpClick);
            GameButton_Level.onEnableClick.AddListener(OnLevelClick);
            GameButton_OverExp.onEnableClick.AddListener(OnOverExpClick);
            GameButton_RewardsBottom.onEnableClick.AddListener(OnRewardsBottomClick);

            // Server responses arrive as string-named notifications with an object payload. Each
            // handler below re-reads the model or refreshes a list.
            NotificationManager.Instance.Add("ApplicationCMD_SCBattlepassTwoUpdate", OnSCActivityBattlepassUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_SCBattlepassTwoQuestUpdate", OnSCActivityBattlepassQuestUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_SCBattlepassTwoGainQuestReward", OnSCActivityBattlepassGainQuestReward);
            NotificationManager.Instance.Add("ApplicationCMD_SCBattlepassTwoGainLevelReward", OnSCActivityBattlepassGainLevelReward);
            NotificationManager.Instance.Add("ApplicationCMD_SCBattlepassTwoGainStoreExp", OnSCActivityBattlepassGainStoreExp);
            // Fired when a rewarded video starts or finishes. OnAdPlayFinish claims the reward
            // only for the battle-pass level ad type.
            NotificationManager.Instance.Add("ApplicationCMD_START_GET_REWARD_VIDEO", OnAdPlayFinish);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            RunTimer.Instance.OnLateUpdate -= OnLateUpdate;

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);

            GameButton_Challengs.onEnableClick.RemoveListener(OnChallengsClick);
            GameButton_Rewards.onEnableClick.RemoveListener(OnRewardsClick);

            Singleton<RedDotManager>.Instance.RemovePoint<RedDot>(HotRedDotType.BattlePassTwo_Challengs, RedDot_Challengs);
            Singleton<RedDotManager>.Instance.RemovePoint<RedDot>(HotRedDotType.BattlePassTwo_Rewards, RedDot_Rewards);

            GameButton_Activate.onEnableClick.RemoveListener(OnActivateClick);
            GameButton_Level_Gift.onEnableClick.RemoveListener(OnOverExpClick);
            GameButton_Exp.onEnableClick.RemoveListener(OnExpClick);
            GameButton_Level.onEnableClick.RemoveListener(OnLevelClick);
            GameButton_OverExp.onEnableClick.RemoveListener(OnOverExpClick);
            GameButton_RewardsBottom.onEnableClick.RemoveListener(OnRewardsBottomClick);

            NotificationManager.Instance.Remove("ApplicationCMD_SCBattlepassTwoUpdate", OnSCActivityBattlepassUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_SCBattlepassTwoQuestUpdate", OnSCActivityBattlepassQuestUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_SCBattlepassTwoGainQuestReward", OnSCActivityBattlepassGainQuestReward);
            NotificationManager.Instance.Remove("ApplicationCMD_SCBattlepassTwoGainLevelReward", OnSCActivityBattlepassGainLevelReward);
            NotificationManager.Instance.Remove("ApplicationCMD_SCBattlepassTwoGainStoreExp", OnSCActivityBattlepassGainStoreExp);
            NotificationManager.Instance.Remove("ApplicationCMD_START_GET_REWARD_VIDEO", OnAdPlayFinish);
        }

        /// <summary>
        /// Unboxes the Param and reloads model data, then records where the exp bar currently
        /// stands. UpdateLevel later animates from these starting values.
        /// </summary>
        private void OpenData()
        {
            m_Param = (Param)base.Data;
            m_MenuType = m_Param.MenuType;

            UpdateData();

            if (m_BattlePassTwoData != null)
            {
                // The next level and the next overflow gear are stored one above the current ones.
                // UpdateLevel treats them as the first segment to animate.
                m_NextLevel = m_BattlePassTwoData.Level + 1;
                m_NextOverExpGear = HotSingleton<BattlePassTwoModel>.Instance.GetOverExpGiftGear(m_BattlePassTwoData.SpillExp) + 1;
                m_CurExp = m_BattlePassTwoData.Exp;
                m_IsPayFlag = m_BattlePassTwoData.PayFlag == 1;
                // EndTime and CurrentTimestampMiSecond are both in milliseconds. A result of 0 or
                // less marks the event as finished.
                m_IsFinish = m_BattlePassTwoData.EndTime - PlayerInfoModel.Instance.CurrentTimestampMiSecond <= 0;
            }

            // Resets the snap and luck-effect state that a previous open may have left behind.
            m_NextSnapNearestItemIndex = 0;
            m_IsLuckEffect = false;
            m_RewardsListViewItem = null;
        }

        /// <summary>
        /// Sets the title and the exp bar from the current data, offers to convert stored exp, then
        /// rebuilds both lists. When m_BattlePassTwoData is null, only the lists are refreshed.
        /// </summary>
        private void OpenView()
        {
            if (m_BattlePassTwoData != null)
            {
                if (m_BattlePassTwoData.BattlepassTemplate != null)
                {
                    Text_Title.text = LanguageManager.Instance.GetLanguageText(m_BattlePassTwoData.BattlepassTemplate.Name).ToUpper();
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml("#952207");
                }

                int nextLevel = m_BattlePassTwoData.Level + 1;

                BattlepassLevelInfo battlepassLevelInfo = m_BattlePassTwoData.GetBattlepassLevelInfo(nextLevel);

                // If the next level still requires exp, the bar shows progress inside it. For
                // example, Exp 30 with ReqExp 120 shows "30/120" and a slider value of 0.25.
                if (battlepassLevelInfo.ReqExp != 0)
                {
                    Text_Level.text = string.Format("{0}", nextLevel);
                    Text_Exp.text = string.Format("{0}/{1}", m_BattlePassTwoData.Exp, battlepassLevelInfo.ReqExp);
                    Slider_Exp.value = (float)m_BattlePassTwoData.Exp / (float)battlepassLevelInfo.ReqExp;
                }
                else
                {
                    // If ReqExp is 0, the last level has been reached and the bar shows overflow
                    // progress against the cumulative thresholds in OverExpGiftUnlockList. At or
                    // past the last threshold the bar is full. An empty list makes the index -1
                    // and throws.
                    if (m_BattlePassTwoData.SpillExp >= m_BattlePassTwoData.OverExpGiftUnlockList[m_BattlePassTwoData.OverExpGiftUnlockList.Count -1])
                    {
                        Text_Exp.text = LanguageManager.Instance.GetLanguageText("ui_battlepass_expbar_txt_maxlevel");
                        Slider_Exp.value = 1;
                    }
                    else
                    {
                        // When the gear returned is g > 0, progress runs from threshold g-1 to
                        // threshold g. With thresholds [100, 250, 450], SpillExp 180 and g = 1,
                        // this gives 80/150.
                        int level = HotSingleton<BattlePassTwoModel>.Instance.GetOverExpGiftGear(m_BattlePassTwoData.SpillExp);
                        if (level > 0)
                        {
                            int curValue = m_BattlePassTwoData.SpillExp - m_BattlePassTwoData.OverExpGiftUnlockList[level - 1];
                            int maxValue = m_BattlePassTwoData.OverExpGiftUnlockList[level] - m_BattlePassTwoData.OverExpGiftUnlockList[level - 1];
                            Text_Exp.text = string.Format("{0}/{1}", curValue, maxValue);
                            Slider_Exp.value = (float)curValue / (float)maxValue;
                        }
                        else
                        {
                            // At gear 0, progress is measured from zero to the first threshold.
                            // With the thresholds above, SpillExp 60 shows 60/100.
                            Text_Exp.text = string.Format("{0}/{1}", m_BattlePassTwoData.SpillExp, m_BattlePassTwoData.OverExpGiftUnlockList[0]);
                            Slider_Exp.value = (float)m_BattlePassTwoData.SpillExp / (float)m_BattlePassTwoData.OverExpGiftUnlockList[0];
                        }
                    }
                }

                // Positive StoreExp opens a confirm window. Confirming sends
                // CSBattlepassTwoGainStoreExp, and the response reaches
                // OnSCActivityBattlepassGainStoreExp.
                if (m_BattlePassTwoData.StoreExp > 0)
                {
                    WindowManager.ShowWindow(3106, new Window_BattlePassTwiceNotarizeScript.Param()
                    {
                        TitleText = LanguageManager.Instance.GetLanguageText("ui_battlepass_expired_point_title"),
                        DecsText = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_expired_point_content"), m_BattlePassTwoData.StoreExp),
                        Exp = m_BattlePassTwoData.StoreExp,
                        OnNotarize = () =>
                        {
                            HotNet.Send(new CSBattlepassTwoGainStoreExp());
                        },
                    });
                }
            }

            // Stops any bar animation left over from an earlier session so the static values set
            // above stay visible.
            SliderProgress_Exp.Stop();

            // When IsMovePanel is true, both lists scroll to their starting rows. When false, they
            // keep their scroll position.
            bool isMovePanel = m_Param.IsMovePanel;
            RefreshChallengs(isMovePanel);
            RefreshRewards(isMovePanel);

            Rect_ModalBlocker.SetActive(false);
        }

        /// <summary>
        /// Reloads the data reference from the model and updates the three battle-pass red dots.
        /// The overall dot gets the sum of the quest and level-reward counts. Then it rebuilds both
        /// tabs' backing data.
        /// </summary>
        private void UpdateData()
        {
            m_BattlePassTwoData = HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData;

            if (m_BattlePassTwoData != null)
            {
                Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo_Challengs, m_BattlePassTwoData.GetQuestRedPoint());
                Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo_Rewards, m_BattlePassTwoData.GetLevelRewardRedPoint());
                Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo, m_BattlePassTwoData.GetQuestRedPoint() + m_BattlePassTwoData.GetLevelRewardRedPoint());
            }

            UpdateChallengsData();
            UpdateRewardsData();
        }

        /// <summary>
        /// Applies the stored tab, then sets activation-panel visibility and the countdown text.
        /// </summary>
        private void UpdateView()
        {
            UpdateView(m_MenuType);

            UpdateActivate();

            SetEndTime();
        }

        /// <summary>
        /// Shows the activation panel only while the model reports the pass as unpaid. It stays
        /// hidden once m_IsFinish is set.
        /// </summary>
        private void UpdateActivate()
        {
            Rect_Activate.SetActive(!HotSingleton<BattlePassTwoModel>.Instance.IsPayFlag);

            if (m_IsFinish)
            {
                Rect_Activate.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the parallel lists exps, maxs and level for SliderProgress_Exp.Play, with one bar
        /// segment per level or gear crossed since the last snapshot. Then it moves the snapshot up
        /// to the current values.
        /// </summary>
        private void UpdateLevel()
        {
            if (m_BattlePassTwoData != null)
            {
                // The overflow branch wins while overflow exp exists, the snapshot gear is at most
                // one above the current gear, and the snapshot gear is below 6.
                if (m_SpillExp >0 && m_NextOverExpGear <= HotSingleton<BattlePassTwoModel>.Instance.GetOverExpGiftGear(m_BattlePassTwoData.SpillExp) + 1 && m_NextOverExpGear < 6)
                {
                    // count is how many gear boundaries were crossed. If count is 0, only one
                    // partial segment is added, showing the current spill within the gear.
                    int count = HotSingleton<BattlePassTwoModel>.Instance.GetOverExpGiftGear(m_BattlePassTwoData.SpillExp) - (m_NextOverExpGear - 1);
                    List<int> level = new List<int>();
                    List<int> exps = new List<int>();
                    List<int> maxs = new List<int>();

                    if (HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(m_NextOverExpGear) != 0)
                    {
                        if (count > 0)
                        {
                            exps.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(m_NextOverExpGear));
                        }
                        else
                        {
                            exps.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearSpillExp(m_SpillExp));
                        }

                        maxs.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(m_NextOverExpGear));
                    }

                    for (int i = 0; i < count; i++)
                    {
                        // Each further gear crossed adds a full segment. The final one shows only
                        // the spill inside the current gear, and its gear number goes into level.
                        int tempGear = m_NextOverExpGear + (i + 1);
                        if (HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(tempGear) != 0)
                        {
                            if (i == count - 1)
                            {
                                exps.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearSpillExp(m_SpillExp));
                            }
                            else
                            {
                                exps.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(tempGear));
                            }
                            maxs.Add(HotSingleton<BattlePassTwoModel>.Instance.GetNowGearReqExp(tempGear));
                            level.Add(tempGear);
                        }
                    }

                    SliderProgress_Exp.Play(exps, maxs, level);

                    m_NextOverExpGear = HotSingleton<BattlePassTwoModel>.Instance.GetOverExpGiftGear(m_BattlePassTwoData.SpillExp) + 1;
                }
                else if (m_NextLevel <= m_BattlePassTwoData.Level + 1)
                {
                    // Example: m_NextLevel 5 with Level now 6 gives count 2. The segments are
                    // ReqExp(5) full, ReqExp(6) full, and then Exp out of ReqExp(7), with level =
                    // [6, 7].
                    int count = m_BattlePassTwoData.Level - m_NextLevel + 1;
                    List<int> level = new List<int>();
                    List<int> exps = new List<int>();
                    List<int> maxs = new List<int>();

                    BattlepassLevelInfo tempInfo = m_BattlePassTwoData.GetBattlepassLevelInfo(m_NextLevel);
                    if (tempInfo != null && tempInfo.ReqExp != 0)
                    {
                        if (count > 0)
                        {
                            exps.Add(tempInfo.ReqExp);
                        }
                        else
                        {
                            // If no level was crossed, count is 0 and the single segment is the
                            // current Exp out of the next level's ReqExp. level stays empty.
                            exps.Add(m_BattlePassTwoData.Exp);
                        }

                        maxs.Add(tempInfo.ReqExp);
                    }

                    for (int i = 0; i < count; i++)
                    {
                        int tempLevel = m_NextLevel + (i + 1);
                        BattlepassLevelInfo tempBattlepassLevelInfo = m_BattlePassTwoData.GetBattlepassLevelInfo(tempLevel);
                        if (tempBattlepassLevelInfo != null && tempBattlepassLevelInfo.ReqExp != 0)
                        {
                            if (i == count - 1)
                            {
                                exps.Add(m_BattlePassTwoData.Exp);
                            }
                            else
                            {
                                exps.Add(tempBattlepassLevelInfo.ReqExp);
                            }

                            maxs.Add(tempBattlepassLevelInfo.ReqExp);
                            level.Add(tempLevel);
                        }
                    }

                    SliderProgress_Exp.Play(exps, maxs, level);

                    // Moves the snapshot forward so the next server update animates only new
                    // progress.
                    m_NextLevel = m_BattlePassTwoData.Level + 1;
                    m_CurExp = m_BattlePassTwoData.Exp;

                    // Shows the next level while it still needs exp. Otherwise the last level has
                    // been reached, and the current level is shown.
                    if (m_BattlePassTwoData.GetBattlepassLevelInfo(m_NextLevel).ReqExp != 0)
                    {
                        Text_Level.text = string.Format("{0}", m_NextLevel);
                    }
                    else
                    {
                        Text_Level.text = string.Format("{0}", m_BattlePassTwoData.Level);
                    }
                }
            }
        }

        /// <summary>
        /// Flies battle-pass exp icons from the claimed quest's icon position to the exp bar's
        /// icon. It passes 10 and two empty completion callbacks.
        /// </summary>
        private void ClaimExpPlay(Vector3 startValue, Vector3 endValue)
        {
            Singleton<ResourceHarvestManager>.Instance.Play(startValue, endValue, IconType.IT_BPExp, "Ui_battlepass_frame_003", 10, () => { }, () => { });
        }

        #endregion

        #region 数据更新

        /// <summary>
        /// Runs the countdown only on every tenth frame instead of every frame.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            SetEndTime();
        }

        /// <summary>
        /// Refreshes the countdown text. EndTime is in milliseconds and is divided by 1000 to
        /// compare with CurrentTimestamp in seconds. For example, EndTime 5,000,000 ms at time
        /// 4,000 s leaves 1,000 s.
        /// </summary>
        private void SetEndTime()
        {
            if (m_BattlePassTwoData != null)
            {
                int curTime = PlayerInfoModel.Instance.CurrentTimestamp;
                int leftTime = (int)(m_BattlePassTwoData.EndTime / 1000) - curTime;
                if (leftTime > 0)
                {
                    Text_Time.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("event_quest_end_time_001"), TimeHelper.ToTimeText4(leftTime));
                }
                else
                {
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_001");

                    // When time runs out on the challenges tab, it switches to the rewards tab and
                    // scrolls. m_IsFinish makes this happen only once.
                    if (!m_IsFinish)
                    {
                        if (m_MenuType == MenuType.MT_Challengs)
                        {
                            UpdateView(MenuType.MT_Rewards);
                            RefreshRewards(true);
                        }

                        m_IsFinish = true;
                    }

                    Rect_Activate.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs after every frame's LateUpdate so the rewards list's snap data is current before
        /// the next snap check.
        /// </summary>
        private void OnLateUpdate()
        {
            RewardsLateUpdate();
        }

        #region 菜单

        /// <summary>
        /// Hides both panels and shows only the selected one, setting both toggles to match.
        /// Selecting rewards also redraws the bottom bar for m_CurReviewLevel.
        /// </summary>
        private void UpdateView(MenuType menuType)
        {
            m_MenuType = menuType;
            Rect_Challengs.SetActive(false);
            Rect_Rewards.SetActive(false);

            switch (m_MenuType)
            {
                case MenuType.MT_Challengs:
                    {
                        Toggle_Challengs.isOn = true;
                        Toggle_Rewards.isOn = false;
                        Rect_Challengs.SetActive(true);
                    }
                    break;
                case MenuType.MT_Rewards:
                    {
                        Toggle_Challengs.isOn = false;
                        Toggle_Rewards.isOn = true;
                        Rect_Rewards.SetActive(true);

                        UpdateRewardsBottom(m_CurReviewLevel);
                    }
                    break;
            }
        }

        #endregion

        #region 挑战

        /// <summary>
        /// The challenge rows are tall (700 and 540/680 units), so the recycle and creation
        /// distances and the default item size are larger than the rewards list's. Each New
        /// distance is kept below its Recycle distance.
        /// </summary>
        private void InitChallengsData()
        {
            LoopListViewInitParam para = LoopListViewInitParam.CopyDefaultInitParam();

            para.mDistanceForRecycle0 = 800f;
            para.mDistanceForNew0 = 700f;
            para.mDistanceForRecycle1 = 8000f;
            para.mDistanceForNew1 = 7000f;
            para.mItemDefaultWithPaddingSize = 3000f;

            LoopListView_Challengs.InitListView(-1, OnChallengsItemByIndex, para);
        }

        /// <summary>
        /// Rounds each quest count up to whole rows of three. For example, 7 daily quests give 7 /
        /// 3 = 2 plus 1 for the remainder, so 3 rows.
        /// </summary>
        private void UpdateChallengsData()
        {
            m_PayFlagCount = HotSingleton<BattlePassTwoModel>.Instance.IsPayFlag ? 0 : 1;

            m_DailyBattlepassQuestInfos = HotSingleton<BattlePassTwoModel>.Instance.GetBattlepassQuestInfos((int)HotBattlepassQuestType.Daily);
            m_DailyCount = m_DailyBattlepassQuestInfos.Count / 3;
            if (m_DailyBattlepassQuestInfos.Count % 3 > 0)
            {
                m_DailyCount++;
            }

            m_MainBattlepassQuestInfos = HotSingleton<BattlePassTwoModel>.Instance.GetBattlepassQuestInfos((int)HotBattlepassQuestType.Main);
            m_MainCount = m_MainBattlepassQuestInfos.Count / 3;
            if (m_MainBattlepassQuestInfos.Count % 3 > 0)
            {
                m_MainCount++;
            }
        }

        /// <summary>
        /// Row total = activation row + daily rows + main rows. For example, unpaid with 7 daily
        /// and 4 main quests gives 1 + 3 + 2 = 6 rows.
        /// </summary>
        private void RefreshChallengs(bool isMovePanel = false)
        {
            LoopListView_Challengs.SetListItemCount(m_PayFlagCount + m_DailyCount + m_MainCount, true);
            if (isMovePanel)
            {
                LoopListView_Challengs.MovePanelToItemIndex(0, 0);
            }
            LoopListView_Challengs.RefreshAllShownItem();
        }

        /// <summary>
        /// Maps a list index to a row type. Index 0 is the activation item while unpaid. Then come
        /// the daily rows (nIndex), then the main rows (mIndex). Each later branch runs only if no
        /// earlier one produced an item.
        /// </summary>
        private LoopListViewItem2 OnChallengsItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_DailyBattlepassQuestInfos == null || m_MainBattlepassQuestInfos == null)
            {
                return null;
            }

            LoopListViewItem2 item = null;

            // Example with the pass unpaid and 3 daily rows: index 2 gives nIndex 1, the daily
            // quests 3 to 5. Index 4 gives nIndex 3 and mIndex 0, the first main row.
            int nIndex = index - m_PayFlagCount;
            int mIndex = nIndex - m_DailyCount;

            if (!HotSingleton<BattlePassTwoModel>.Instance.IsPayFlag && index == 0)
            {
                item = listView.NewListViewItem("Item1");
                BattlePassTwoChallengsItem1.GetByComponent(item.gameObject).SetData(
                    () =>
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoGift);
                    });
            }

            // When the pass is paid, m_PayFlagCount is 0 and nIndex equals index, so daily rows
            // start at index 0.
            if (item == null && nIndex < m_DailyCount)
            {
                item = listView.NewListViewItem("Item2");
                BattlePassTwoChallengsItem2 battlePassTwoChallengsItem2 = BattlePassTwoChallengsItem2.GetByComponent(item.gameObject);
                battlePassTwoChallengsItem2.SetData(m_BattlePassTwoData);
                battlePassTwoChallengsItem2.SetSizeDelta(new Vector2(1080, 700));

                // Each row has three slots. A slot whose quest index is past the end of the list
                // is hidden, so the last row can show one or two quests.
                for (int i = 0; i < 3; i++)
                {
                    int dataIndex = nIndex * 3 + i;
                    if (dataIndex >= m_DailyBattlepassQuestInfos.Count)
                    {
                        battlePassTwoChallengsItem2.Items[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        BattlePassTwoChallengsSubItem subItem = battlePassTwoChallengsItem2.Items[i];
                        subItem.gameObject.SetActive(true);

                        BattlepassQuestInfo info = m_DailyBattlepassQuestInfos[dataIndex];

                        // The claim callback captures this iteration's info and subItem. It sends
                        // the claim request and records the icon position for the fly animation
                        // played when the response arrives.
                        subItem.SetData(m_AdManager, info, () =>
                        {
                            HotNet.Send(new CSBattlepassTwoGainQuestReward() { questSn = info.Sn });

                            m_ExpStartValue = subItem.GetExpIconPos();
                            m_IsExpPlay = true;
                        });

                    }
                }
            }

            if (item == null && mIndex < m_MainCount)
            {
                item = listView.NewListViewItem("Item3");
                BattlePassTwoChallengsItem3 battlePassTwoChallengsItem3 = BattlePassTwoChallengsItem3.GetByComponent(item.gameObject);
                // The first main row calls SetData(true) and uses a 540 height. Later main rows
                // call SetData(false) and use 680.
                if (mIndex == 0)
                {
                    battlePassTwoChallengsItem3.SetData(true);
                    battlePassTwoChallengsItem3.SetSizeDelta(new Vector2(1080, 540));
                }
                else
                {
                    battlePassTwoChallengsItem3.SetData(false);
                    battlePassTwoChallengsItem3.SetSizeDelta(new Vector2(1080, 680));
                }

                for (int i = 0; i < 3; i++)
                {
                    int dataIndex = mIndex * 3 + i;
                    if (dataIndex >= m_MainBattlepassQuestInfos.Count)
                    {
                        battlePassTwoChallengsItem3.Items[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        BattlePassTwoChallengsSubItem subItem = battlePassTwoChallengsItem3.Items[i];
                        subItem.gameObject.SetActive(true);

                        BattlepassQuestInfo info = m_MainBattlepassQuestInfos[dataIndex];

                        subItem.SetData(m_AdManager, info, () =>
                        {
                            HotNet.Send(new CSBattlepassTwoGainQuestReward() { questSn = info.Sn });

                            m_ExpStartValue = subItem.GetExpIconPos();
                            m_IsExpPlay = true;
                        });

                    }
                }
            }


            // Returns null for an index past all rows, or when a quest list is null.
            return item;
        }

        #endregion

        #region 奖励

        /// <summary>
        /// Snap callbacks are attached before InitListView. The default item size is small (30)
        /// compared with the challenge list's.
        /// </summary>
        private void InitRewardsData()
        {
            LoopListViewInitParam para = LoopListViewInitParam.CopyDefaultInitParam();

            para.mDistanceForRecycle0 = 500f;
            para.mDistanceForNew0 = 400f;
            para.mDistanceForRecycle1 = 5600f;
            para.mDistanceForNew1 = 5500f;
            para.mItemDefaultWithPaddingSize = 30;

            LoopListView_Rewards.mOnSnapNearestChanged = OnRewardsSnapNearestChanged;
            LoopListView_Rewards.mOnSnapItemFinished = OnSnapItemFinished;
            LoopListView_Rewards.InitListView(-1, OnRewardsItemByIndex, para);
        }

        /// <summary>
        /// Copies the level list, the review levels and the overflow state. The preview starts at
        /// the review level that the data maps to the player's current level.
        /// </summary>
        private void UpdateRewardsData()
        {
            m_BattlepassLevelInfos = HotSingleton<BattlePassTwoModel>.Instance.GetBattlepassLevelInfos();
            if (m_BattlePassTwoData != null)
            {
                m_ReviewLevels = m_BattlePassTwoData.ReviewLevels;
                m_ReviewLevelsIndex = m_BattlePassTwoData.GetReviewLevelsIndex(m_BattlePassTwoData.Level);
                m_CurReviewLevel = GetCurReviewLevel(m_ReviewLevelsIndex);

                m_SpillExp = m_BattlePassTwoData.SpillExp;
                m_GiftAllBuy = m_BattlePassTwoData.GiftAllBuy;
            }
        }

        /// <summary>
        /// Calls UpdateData first, so every rewards refresh also reloads model data, red dots and
        /// challenge data.
        /// </summary>
        private void RefreshRewards(bool isMovePanel = false)
        {
            UpdateData();

            int index = 0;
            if (m_BattlePassTwoData != null)
            {
                // At level 4 or higher, the list scrolls to row Level - 1. For example, Level 10
                // scrolls to row 9, which is level entry 7 after the two header rows. Below level
                // 4 it scrolls to the top.
                index = m_BattlePassTwoData.Level >= 4 ? m_BattlePassTwoData.Level - 1 : 0;
            }

            // Sets the overflow button and gift icons for three cases: paid with overflow and
            // gifts left, paid with overflow and all gifts bought, or anything else.
            GameButton_OverExp.SetButtonEnable(false);
            Image_OverExp_Gift.gameObject.SetActive(!m_GiftAllBuy);
            Image_OverExp_Gift_Disable.gameObject.SetActive(m_GiftAllBuy);

            // The paid text set here is overwritten below unless the pass is paid with overflow
            // exp and every gift has been bought.
            if (m_IsPayFlag)
            {
                GameButton_OverExp_Text.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_06");
            }

            if (m_SpillExp > 0 && m_IsPayFlag)
            {
                if (!m_GiftAllBuy)
                {
                    GameButton_Level_Gift.gameObject.SetActive(true);
                    GameButton_Level_Gift_Disable.gameObject.SetActive(false);
                    GameButton_OverExp.SetButtonEnable(true);
                    GameButton_OverExp_Text.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_05");
                }
                else
                {
                    GameButton_Level_Gift.gameObject.SetActive(false);
                    GameButton_Level_Gift_Disable.gameObject.SetActive(true);
                    GameButton_OverExp.SetButtonEnable(false);
                }
            }
            else
            {
                GameButton_Level_Gift.gameObject.SetActive(m_SpillExp > 0);
                GameButton_Level_Gift_Disable.gameObject.SetActive(false);
                GameButton_OverExp.SetButtonEnable(false);
                GameButton_OverExp_Text.text = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_04");
            }

            // Adds two extra rows for the Item0 and Item1 headers that sit above the level rows.
            LoopListView_Rewards.SetListItemCount(m_BattlepassLevelInfos.Count + 2, true);
            if (isMovePanel)
            {
                LoopListView_Rewards.MovePanelToItemIndex(index, 0);
            }
            // Ends any snap still in progress so the list rests where SetListItemCount or
            // MovePanelToItemIndex left it.
            LoopListView_Rewards.FinishSnapImmediately();
            LoopListView_Rewards.RefreshAllShownItem();
        }

        /// <summary>
        /// Returns the review level at index when that index is in range. Otherwise it returns the
        /// first review level, or 0 if the list is empty. For example, with [10, 20, 30], index 1
        /// gives 20 and index 5 gives 10.
        /// </summary>
        private int GetCurReviewLevel(int index)
        {
            int bl = m_ReviewLevels.Count > 0 ? m_ReviewLevels[0] : 0;
            bl = index < m_ReviewLevels.Count ? m_ReviewLevels[index] : bl;
            return bl;
        }

        /// <summary>
        /// Row 0 is Item0, row 1 is the Item1 buy-level header, and row r &gt;= 2 is level entry r
        /// - 2. For row 0, hIndex is -1 and nIndex is -2, but the item already exists, so the level
        /// branch is skipped.
        /// </summary>
        private LoopListViewItem2 OnRewardsItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_BattlepassLevelInfos == null)
            {
                return null;
            }

            LoopListViewItem2 item = null;

            int hIndex = index - 1;
            if (index == 0)
            {
                item = listView.NewListViewItem("Item0");
            }

            int nIndex = hIndex - 1;

            if (hIndex == 0)
            {
                // Its buy button remembers this row and opens the confirm dialog for buying the
                // next level with gems.
                item = listView.NewListViewItem("Item1");
                BattlePassTwoRewardsItem1.GetByComponent(item.gameObject).SetData(m_BattlePassTwoData, () =>
                {
                    m_RewardsListViewItem = item;
                    m_NextSnapNearestItemIndex = 0;
                    Window_TwiceTokenConfirm1();
                });
            }

            if (item == null && nIndex < m_BattlepassLevelInfos.Count)
            {
                item = listView.NewListViewItem("Item2");
                BattlePassTwoRewardsItem2 battlePassTwoRewardsItem2 = BattlePassTwoRewardsItem2.GetByComponent(item.gameObject);
                // The last level row is taller (460) than the others (294).
                if (nIndex == m_BattlepassLevelInfos.Count - 1)
                {
                    battlePassTwoRewardsItem2.SetSizeDelta(new Vector2(1080, 460));
                }
                else
                {
                    battlePassTwoRewardsItem2.SetSizeDelta(new Vector2(1080, 294));
                }

                BattlepassLevelInfo info = m_BattlepassLevelInfos[nIndex];

                // The first callback claims this level's reward. The second opens the same
                // buy-level confirm as the header row.
                battlePassTwoRewardsItem2.SetData(m_BattlePassTwoData, info, m_ReceivedLevel, () =>
                {
                    HotNet.Send(new CSBattlepassTwoGainLevelReward() { level = info.Level });
                }, () =>
                {
                    m_RewardsListViewItem = item;
                    m_NextSnapNearestItemIndex = 0;
                    Window_TwiceTokenConfirm1();
                }, m_IsLuckEffect);
            }
            return item;
        }

        /// <summary>
        /// LoopListView 在每一帧，lateupdate调用之后，会调用这个函数，这样确保每帧第一次获取 itemPos 数据是可靠的。
        /// </summary>
        private void RewardsLateUpdate()
        {
            LoopListView_Rewards.UpdateAllShownItemSnapData();
        }

        /// <summary>
        /// Maps the row nearest the snap point to a review level and redraws the bottom bar. Rows
        /// up to 4 always map to review index 0.
        /// </summary>
        private void OnRewardsSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            int curIndex = listView.CurSnapNearestItemIndex;

            m_ReviewLevelsIndex = 0;

            if (curIndex > 4 && m_BattlePassTwoData !=null && m_BattlepassLevelInfos != null && curIndex < m_BattlepassLevelInfos.Count + 2)
            {
                // Row curIndex holds level entry curIndex - 2. For example, row 7 reads
                // m_BattlepassLevelInfos[5].Level and looks up its review index.
                int lvl = m_BattlepassLevelInfos[curIndex - 2].Level;
                m_ReviewLevelsIndex = m_BattlePassTwoData.GetReviewLevelsIndex(lvl);
            }

            int level = GetCurReviewLevel(m_ReviewLevelsIndex);

            UpdateRewardsBottom(level);

            // Replays the slide-in tween only when the previewed level actually changes, not on
            // every snap change.
            if (m_CurReviewLevel != level)
            {
                m_CurReviewLevel = level;

                TweenPosition_RewardsBottom.Reset();
                TweenPosition_RewardsBottom.Play(true);
            }

            // Forces any running snap to finish after 0.35 seconds.
            if (m_NextSnapNearestItemIndex >= curIndex)
            {
                UnityUtil.SetTimeOut(0.35f, () =>
                {
                    LoopListView_Rewards.FinishSnapImmediately();
                });
            }
        }

        /// <summary>
        /// Runs whenever the rewards list completes a snap.
        /// </summary>
        private void OnSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
        {
            PlayLuckEffect();
        }

        /// <summary>
        /// With the luck flag set, it rebuilds the rewards list, clears the flag, and hides the
        /// modal blocker 0.25 seconds later. The snap index is reset to 0 in every case.
        /// </summary>
        private void PlayLuckEffect()
        {
            if (m_IsLuckEffect)
            {
                RefreshRewards();

                m_IsLuckEffect = false;

                UnityUtil.SetTimeOut(0.25f, () =>
                {
                    Rect_ModalBlocker.SetActive(false);
                });
            }

            m_NextSnapNearestItemIndex = 0;
        }

        /// <summary>
        /// Looks up the reward's name in the config table that matches its item type. Types not
        /// listed here leave itemName as an empty string. Does nothing when there is no data or no
        /// level info for the given level.
        /// </summary>
        private void UpdateRewardsBottom(int level)
        {
            if (m_BattlePassTwoData != null)
            {
                BattlepassLevelInfo info = m_BattlePassTwoData.GetBattlepassLevelInfo(level);
                if (info != null)
                {
                    int awardType = info.BattlePassRewardType;
                    int itemId = info.BattlePassRewardId;
                    string itemName = "";

                    if (awardType == (int)ItemType.ItemType_CURRENCY)
                    {
                        ConfGameResource res = ConfGameResource.Get(itemId);
                        if (res != null)
                        {
                            itemName = res.name;
                        }
                    }
                    else if (awardType == (int)ItemType.ItemTypeMaterial)
                    {
                        ConfItem item = ConfItem.Get(itemId);
                        if (item != null)
                        {
                            itemName = item.name;
                        }
                    }
                    else if (awardType == (int)ItemType.ItemTypeHero)
                    {
                        ConfHero hero = ConfHero.Get(itemId);
                        if (hero != null)
                        {
                            itemName = hero.name;
                        }
                    }
                    else if (awardType == (int)ItemType.ItemTypeSoldier)
                    {
                        ConfTroops troop = ConfTroops.Get(itemId);
                        if (troop != null)
                        {
                            itemName = troop.name;
                        }
                    }
                    else if (awardType == (int)ItemType.ItemTypeAvatar)
                    {
                        ConfHeadPhoto head = ConfHeadPhoto.Get(itemId);
                        if (head != null)
                        {
                            itemName = head.name;
                        }
                    }

                    // Each widget is checked with Unity's object truth test, so an unassigned or
                    // destroyed component is skipped.
                    if (Text_RewardsBottom)
                    {
                        // The localized format receives the level, the localized reward name and
                        // the reward count, in that order.
                        Text_RewardsBottom.text = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_rewards_levelreview"),
                        info.Level, LanguageManager.Instance.GetLanguageText(itemName), info.BattlePassRewardCount);
                    }
                    if (AwardItemScript1_RewardsBottom)
                    {
                        AwardItemScript1_RewardsBottom.SetData(
                        info.BattlePassRewardType, info.BattlePassRewardId, info.BattlePassRewardCount, 0, 1.2f, (int)ItemEffectStyleEnum.Light);
                    }
                    if (AwardItemScript1_RewardsBottomEffect)
                    {
                        // The highlight effect shows only for levels whose BattlePassUIFlag is 1.
                        AwardItemScript1_RewardsBottomEffect.SetActive(info.BattlePassUIFlag == 1);
                    }
                }
            }
        }

        /// <summary>
        /// Offers to buy the exp still missing for the next level. IsFinish is checked first; once
        /// the event has ended it shows its error tip and no dialog opens.
        /// </summary>
        private void Window_TwiceTokenConfirm1()
        {
            if (m_BattlePassTwoData != null && !IsFinish())
            {
                BattlepassLevelInfo info = m_BattlePassTwoData.GetBattlepassLevelInfo(m_BattlePassTwoData.Level + 1);

                string titleText = LanguageManager.Instance.GetLanguageText("pay_confirm_title_001");
                string decsText = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_buylevel_desc"), info.ReqExp - m_BattlePassTwoData.Exp, info.Level);
                // Gems = ceiling of (missing exp × ReqGemsPerExp). For example, ReqExp 120, Exp 30
                // and a rate of 0.25 give 90 × 0.25 = 22.5, which rounds up to 23.
                int needNum = (int)Math.Ceiling((info.ReqExp - m_BattlePassTwoData.Exp) * info.ReqGemsPerExp);
                WindowManager.ShowWindow(3108, new Window_TwiceTokenConfirm1Script.Param()
                {
                    TitleText = titleText,
                    DescText = decsText,
                    NeedGemNum = needNum,
                    Action_Confirm = () =>
                    {
                        // Gems are checked again when the player confirms. The purchase request
                        // goes out through Net rather than HotNet.
                        if (GemIsEnu(needNum))
                        {
                            Net.Send(new msg.CSActivityBattlepassBuyLevelExp());
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns whether the player holds at least costGem gems. If not, it returns false and
        /// shows an insufficient-gems window.
        /// </summary>
        private bool GemIsEnu(int costGem)
        {
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    OK = () =>
                    {
                        // The OK button shows the gem shop and registers this window to reopen on
                        // the rewards tab without scrolling.
                        WindowMemoryManager.ShowWindow(HotWindowType.Window_BattlePassTwo, new Window_BattlePassTwoScript.Param() { MenuType = MenuType.MT_Rewards, IsMovePanel = false }, WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem });
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                    OpenType = OpenTwiceNotarizeType.OT_Gem,
                    OKID = "insufficient_gems_panel_btn_001",
                });

                return false;
            }
        }

        #endregion

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_BattlePassTwo);
        }

        /// <summary>
        /// Returns false while time remains. Otherwise it shows the "ended" error tip and returns
        /// true. With no data, leftTime stays 0, which also counts as finished.
        /// </summary>
        private bool IsFinish()
        {
            long leftTime = 0;
            if (m_BattlePassTwoData != null)
            {
                leftTime = m_BattlePassTwoData.EndTime - PlayerInfoModel.Instance.CurrentTimestampMiSecond;
            }

            if (leftTime > 0)
            {
                return false;
            }

            TipManager.Instance.ShowErrorTip("battlepasstwo_des_15");

            return true;
        }

        #region 按钮响应

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Shows the help tip 3.5 units below the help button.
        /// </summary>
        private void OnHelpClick()
        {
            string title = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_19");
            string desc = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_20");

            TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 3.5f));
        }

        /// <summary>
        /// Acts only when the challenges tab is not already selected. Once the event has ended,
        /// this tab is blocked with a tip, while the rewards tab stays reachable.
        /// </summary>
        private void OnChallengsClick()
        {
            if (!Toggle_Challengs.isOn)
            {
                if (!IsFinish())
                {
                    UpdateView(MenuType.MT_Challengs);
                    RefreshChallengs(true);
                }
            }
        }

        /// <summary>
        /// Switches tabs only from the other tab, rebuilding and scrolling the rewards list to the
        /// current level.
        /// </summary>
        private void OnRewardsClick()
        {
            if (!Toggle_Rewards.isOn)
            {
                UpdateView(MenuType.MT_Rewards);
                RefreshRewards(true);
            }
        }

        /// <summary>
        /// Opens the activation gift window while the event is still running.
        /// </summary>
        private void OnActivateClick()
        {
            if (!IsFinish())
            {
                WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoGift);
            }
        }

        /// <summary>
        /// At or past the last level, it shows the max-level tip. If LastBattlepassTwoLevelInfo is
        /// null, the lifted comparison is false and the remaining-exp tip is used instead.
        /// </summary>
        private void OnExpClick()
        {
            if (m_BattlePassTwoData != null)
            {
                if (m_BattlePassTwoData.Level >= m_BattlePassTwoData.LastBattlepassTwoLevelInfo?.Level)
                {
                    string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_points_title");
                    string desc = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_level_desc_maxlevel");

                    TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Exp.transform.position.x, GameButton_Exp.transform.position.y - 1));
                }
                else
                {
                    BattlepassLevelInfo info = m_BattlePassTwoData.GetBattlepassLevelInfo(m_BattlePassTwoData.Level + 1);
                    if (info != null)
                    {
                        string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_points_title");
                        // Remaining exp never goes below 0. For example, ReqExp 120 with Exp 150
                        // shows 0.
                        int leftNum = info.ReqExp - m_BattlePassTwoData.Exp > 0 ? info.ReqExp - m_BattlePassTwoData.Exp : 0;
                        string desc = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_points_desc"), leftNum);

                        TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Exp.transform.position.x, GameButton_Exp.transform.position.y - 1.5f));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the end time directly from the model and converts milliseconds to seconds. While
        /// time remains, paid players get the overflow gift window and unpaid players get the
        /// activation gift window.
        /// </summary>
        private void OnOverExpClick()
        {
            var leftTime = (int)(HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.EndTime * 0.001 -
                                                 PlayerInfoModel.Instance.CurrentTimestamp);
            if (leftTime > 0)
            {
                if (m_IsPayFlag)
                {
                    WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoOverExpGiftScript, default(Window_BattlePassTwoOverExpGiftScript.Param));
                }
                else
                {
                    WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoGift);
                }
            }
            else
            {
                TipManager.Instance.ShowErrorTip("battlepasstwo_des_15");
            }
        }

        /// <summary>
        /// Same branching as OnExpClick, but with level-specific texts and a different tip offset.
        /// </summary>
        private void OnLevelClick()
        {
            if (m_BattlePassTwoData != null)
            {
                if (m_BattlePassTwoData.Level >= m_BattlePassTwoData.LastBattlepassTwoLevelInfo?.Level)
                {
                    string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_points_desc_maxlevel");
                    string desc = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_level_desc_maxlevel");

                    TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Level.transform.position.x, GameButton_Level.transform.position.y - 1.8f));
                }
                else
                {
                    BattlepassLevelInfo info = m_BattlePassTwoData.GetBattlepassLevelInfo(m_BattlePassTwoData.Level + 1);
                    if (info != null)
                    {
                        string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_level_title");
                        int leftNum = info.ReqExp - m_BattlePassTwoData.Exp > 0 ? info.ReqExp - m_BattlePassTwoData.Exp : 0;
                        string desc = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_tip_level_desc"), leftNum);

                        TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_Level.transform.position.x, GameButton_Level.transform.position.y - 1.3f));
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the rewards list toward the previewed review level, then advances the preview
        /// index. The index stops at the last review level.
        /// </summary>
        private void OnRewardsBottomClick()
        {
            int level = GetCurReviewLevel(m_ReviewLevelsIndex);

            int index = m_ReviewLevels.Count > 0 ? m_ReviewLevels[m_ReviewLevels.Count - 1] : 0;
            // The snap target is level + 3, capped at one past the last review level. For example,
            // with [10, 20, 30], level 10 snaps to row 13 and level 30 snaps to row 31.
            int snapLevel = level + 3 > index ? index + 1 : level + 3;


            LoopListView_Rewards.SetSnapTargetItemIndex(snapLevel);

            UpdateRewardsBottom(level);

            m_ReviewLevelsIndex++;

            if (m_ReviewLevelsIndex >= m_ReviewLevels.Count)
            {
                m_ReviewLevelsIndex = m_ReviewLevels.Count - 1;
            }
        }

        #endregion

        #region 协议反馈

        /// <summary>
        /// Detects a purchase made while the window is open so RefreshRewards uses the paid texts.
        /// The rewards list is rebuilt either way. Challenges are rebuilt only when visible, and
        /// the exp bar then animates from the stored snapshot.
        /// </summary>
        private void OnSCActivityBattlepassUpdate(object value)
        {
            if (!m_IsPayFlag && HotSingleton<BattlePassTwoModel>.Instance.IsPayFlag)
            {
                m_IsPayFlag = HotSingleton<BattlePassTwoModel>.Instance.IsPayFlag;
                RefreshRewards();
            }

            RefreshRewards();

            if (m_MenuType == MenuType.MT_Challengs)
            {
                RefreshChallengs();
            }

            UpdateView();
            UpdateLevel();
        }

        /// <summary>
        /// Quest progress changes only affect the challenges list, so only that list's data is
        /// rebuilt.
        /// </summary>
        private void OnSCActivityBattlepassQuestUpdate(object value)
        {
            UpdateChallengsData();
            RefreshChallengs();
        }

        /// <summary>
        /// Plays the fly animation only if a claim click in this window set m_IsExpPlay.
        /// </summary>
        private void OnSCActivityBattlepassGainQuestReward(object value)
        {
            if (m_IsExpPlay)
            {
                ClaimExpPlay(m_ExpStartValue, Image_Exp.transform.position);
                m_IsExpPlay = false;
            }
        }

        /// <summary>
        /// Handled only on the rewards tab. A success result records the claimed level, and the
        /// list is refreshed whether or not the claim succeeded.
        /// </summary>
        private void OnSCActivityBattlepassGainLevelReward(object value)
        {
            if (m_MenuType == MenuType.MT_Rewards)
            {
                SCBattlepassTwoGainLevelReward data = value as SCBattlepassTwoGainLevelReward;
                if (data != null && data.ret == (int)ErrorCode.OK)
                {
                    m_ReceivedLevel = data.level;

                }

                RefreshRewards();
            }
        }

        /// <summary>
        /// After stored exp is converted, the rewards list is rebuilt and scrolled, but only when
        /// that tab is showing.
        /// </summary>
        private void OnSCActivityBattlepassGainStoreExp(object value)
        {
            if (m_MenuType == MenuType.MT_Rewards)
            {
                RefreshRewards(true);
            }
        }

        /// <summary>
        /// Claims the ad reward only when the current ad type is BP_Level_READ.
        /// </summary>
        private void OnAdPlayFinish(object value)
        {
            LogUtil.LogInfo("OnAdPlayFinish");
            if (Singleton<AdNetManager>.Instance.CurrentAdType == AdType.BP_Level_READ)
            {
                Singleton<AdNetManager>.Instance.GetAdReward();
            }
        }
        #endregion

        #endregion
    }
}
