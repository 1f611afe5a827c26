/*
 * Drives a full-screen window for a monthly race quest: a header with energy, gems, title and
 * countdown, a three-level difficulty selector, and four tabs for levels, leaderboard, rewards and
 * help. OnInit finds the child widgets and sets up three recycling lists. OnData reads the
 * QuestInfo from Data, restores the saved difficulty and tab, resets the ranking throttles and
 * works out the race phase. OnOpen subscribes to the buttons, a per-frame tick and three
 * notifications, which OnClose removes again. The tab, difficulty and phase fields decide which
 * panel shows, which data fills it and which server requests go out; ranking replies come back as
 * notifications that refresh the lists.
 */
using HotMsg;
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Window_MonthRaceInfoScript
    /// </summary>
    public class Window_MonthRaceInfoScript : UIWindow
    {
        public struct Param
        {
            public QuestInfo QuestInfo;
        }

        private GameButton GameButton_Close;
        private GameButton GameButton_PveEnergy;
        private UnityEngine.UI.Image Image_PveEnergyIcon;
        private TextMeshProUGUI Text_PveEnergy;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;
        private UnityEngine.UI.Image Image_Bg;
        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private UnityEngine.UI.Image Image_Time;
        private TextMeshProUGUI Text_Title;
        private UnityEngine.UI.Image Image_Title;
        private Toggle Toggle_DifficultyMenuItem1;
        private GameButton GameButton_DifficultyMenuItem1;
        private Toggle Toggle_DifficultyMenuItem2;
        private GameButton GameButton_DifficultyMenuItem2;
        private Toggle Toggle_DifficultyMenuItem3;
        private GameButton GameButton_DifficultyMenuItem3;
        private Toggle Toggle_MenuItem1;
        private GameButton GameButton_MenuItem1;
        private Toggle Toggle_MenuItem2;
        private GameButton GameButton_MenuItem2;
        private Toggle Toggle_MenuItem3;
        private GameButton GameButton_MenuItem3;
        private Toggle Toggle_MenuItem4;
        private GameButton GameButton_MenuItem4;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_Ranking;
        private GameObject Rect_Level;
        private LoopListView2 LoopListView_Level;

        private GameObject Rect_Rank;
        private LoopListView2 LoopListView_Rank;
        private GameObject Rect_RankLoading;

        private GameObject Rect_Awards;
        private LoopListView2 LoopListView_Awards;

        private GameObject Rect_Help;
        private TextMeshProUGUI Text_Help;

        /// <summary>
        /// Cast directly from Data in OpenData; most methods below check it for null, but the
        /// level, award and send paths read it without a check.
        /// </summary>
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// Current race phase, derived from timestamps in SetMonthRaceState; transitions into
        /// EndWait lock the menu, and End closes the window.
        /// </summary>
        private MonthRaceState m_MonthRaceState;

        /// <summary>
        /// Selected tab: 1 levels, 2 leaderboard, 3 rewards, 4 help, matching the panels toggled in
        /// SetMenuState. It keeps its value between openings unless OpenData sees a different quest
        /// id.
        /// </summary>
        private int m_MenuIndex = 1;
        /// <summary>
        /// Selected difficulty, 1 to 3, saved to PlayerPrefs per quest id by SetDifficulty and used
        /// as the key for level, rank, score and reward lookups.
        /// </summary>
        private int m_Difficulty = 1;

        // -----------关卡-------------
        private List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();

        // -----------排行-------------
        private UIMask uiMask;
        /// <summary>
        /// Becomes true once the clock passes EndTime plus RewardDelayTime during EndWait;
        /// SetEndTime uses it to pick the text shown after the countdown.
        /// </summary>
        private bool m_RewardDelay;
        /// <summary>
        /// Set once the race is within RequestTime seconds of its end; it enables the periodic
        /// ranking poll in RequestMonthRanking and is cleared only by OpenRankData.
        /// </summary>
        private bool m_IsRequest;
        /// <summary>
        /// Time.unscaledTime of the last periodic poll; entering the leaderboard tab resets it, so
        /// the first poll waits one full interval.
        /// </summary>
        private float m_RequestTime;
        /// <summary>
        /// Seconds between periodic leaderboard polls, copied from the quest in OpenRankData.
        /// </summary>
        private int m_RequestIntervalTime;
        /// <summary>
        /// Unscaled time of the last throttled full-ranking request from SendMonthRanking.
        /// </summary>
        private float m_SendMonthTime;
        /// <summary>
        /// Unscaled time of the last own-rank request from SendMyMonthRanking.
        /// </summary>
        private float m_SendMyMonthRanking;
        /// <summary>
        /// Leaderboard rows for the current difficulty; UpdateRankData may replace it with null,
        /// which OnRankItemByIndex and SendMonthRanking test for.
        /// </summary>
        private MonthRankData m_MonthRankData = new MonthRankData();

        // -----------奖励-------------
        private List<MonthRewardInfo> m_QuestMonthRaceAwardInfos = new List<MonthRewardInfo>();

        protected override void OnInit()
        {
            // Init must run before InitData, because InitData calls into the list views that Init
            // looks up.
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are attached on every open and detached in OnClose, so each open has one
            // matching set of subscriptions.
            AddListener();
            UpdateView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // The helper is added to the view root only the first time and reused on later opens.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }
        }

        protected override bool IsFullScreen { get => true; }

        protected override void OnClose()
        {
            base.OnClose();
            // Clears the leaderboard mask's tracked range so the next open starts from an empty
            // range.
            uiMask.ClearRange();
            RemoveListener();
            // After the window closes, the customized gift-package queue is asked to check for
            // pending messages.
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        private void Init()
        {
            // All widget lookups use fixed hierarchy paths; the toggle buttons are found as the
            // "Background" child of each toggle, so the toggles must be found first.
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Image_PveEnergyIcon = FindChildComponent<UnityEngine.UI.Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Image_Bg = FindChildComponent<UnityEngine.UI.Image>("Rect_Top/Image_Bg");
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<UnityEngine.UI.Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<UnityEngine.UI.Image>("Rect_Top/Title");
            Toggle_DifficultyMenuItem1 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item1");
            GameButton_DifficultyMenuItem1 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem1.gameObject);
            Toggle_DifficultyMenuItem2 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item2");
            GameButton_DifficultyMenuItem2 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem2.gameObject);
            Toggle_DifficultyMenuItem3 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item3");
            GameButton_DifficultyMenuItem3 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem3.gameObject);
            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            GameButton_MenuItem1 = FindChildComponent<GameButton>("Background", Toggle_MenuItem1.gameObject);
            Toggle_MenuItem2 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item2");
            GameButton_MenuItem2 = FindChildComponent<GameButton>("Background", Toggle_MenuItem2.gameObject);
            Toggle_MenuItem3 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item3");
            GameButton_MenuItem3 = FindChildComponent<GameButton>("Background", Toggle_MenuItem3.gameObject);
            Toggle_MenuItem4 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item4");
            GameButton_MenuItem4 = FindChildComponent<GameButton>("Background", Toggle_MenuItem4.gameObject);
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value");

            Rect_Level = FindChild("Rect_Level");
            LoopListView_Level = FindChildComponent<LoopListView2>("Rect_Level");

            Rect_Rank = FindChild("Rect_Rank");
            LoopListView_Rank = FindChildComponent<LoopListView2>("Rect_Rank");
            Rect_RankLoading = FindChild("Rect_Rank/Rect_RankLoading");

            Rect_Awards = FindChild("Rect_Awards");
            LoopListView_Awards = FindChildComponent<LoopListView2>("Rect_Awards");

            Rect_Help = FindChild("Rect_Help");
            Text_Help = FindChildComponent<TextMeshProUGUI>("Rect_Help/Scroll View/Viewport/Content/Text");

            uiMask = FindChildComponent<UIMask>("Rect_Rank/Viewport");
        }

        private void InitData()
        {
            // All three lists share one copy of the default parameters with these recycle and
            // spawn distances.
            LoopListViewInitParam loopListViewInitParam = LoopListViewInitParam.CopyDefaultInitParam();
            loopListViewInitParam.mDistanceForRecycle0 = 500;
            loopListViewInitParam.mDistanceForNew0 = 400;
            loopListViewInitParam.mDistanceForRecycle1 = 5600;
            loopListViewInitParam.mDistanceForNew1 = 5500;
            loopListViewInitParam.mItemDefaultWithPaddingSize = 800;

            // Lists start with a count of -1; the real counts are set later through
            // SetListItemCount when a tab is shown.
            LoopListView_Level.InitListView(-1, OnLevelItemByIndex, loopListViewInitParam);
            LoopListView_Rank.InitListView(-1, OnRankItemByIndex, loopListViewInitParam);
            LoopListView_Awards.InitListView(-1, OnAwardItemByIndex, loopListViewInitParam);
        }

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


            // InitTokenUI refreshes only the gem text; the two ranking notifications carry server
            // replies handled at the end of this class.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(InitTokenUI));
            NotificationManager.Instance.Add("ApplicationCMD_UpdateMyMonthRank", new NotificationManager.MsgCallback(OnUpdateMyMonthRank));
            NotificationManager.Instance.Add("ApplicationCMD_UpdateMonthRank", new NotificationManager.MsgCallback(OnUpdateMonthRank));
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

            // Removal builds new delegates over the same target and method, which compare equal to
            // the ones added in AddListener.
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(InitTokenUI));
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateMyMonthRank", new NotificationManager.MsgCallback(OnUpdateMyMonthRank));
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateMonthRank", new NotificationManager.MsgCallback(OnUpdateMonthRank));
        }

        private void OpenData()
        {
            // The difficulty key holds the quest id, so quest 42 reads
            // "Window_MonthRaceInfoScript_SetDifficulty_42". With no saved value, the difficulty
            // already in the field is kept (1 on first use).
            m_QuestInfo = (QuestInfo)Data;
            m_Difficulty = PlayerPrefs.GetInt($"{nameof(Window_MonthRaceInfoScript)}_{nameof(SetDifficulty)}_{m_QuestInfo.Id}", m_Difficulty);
            // A single key remembers the last opened quest id; opening a different quest resets
            // the tab to levels, and reopening the same quest keeps the previous tab.
            if (PlayerPrefs.GetInt($"{nameof(Window_MonthRaceInfoScript)}_{nameof(OpenData)}", 0) != m_QuestInfo.Id)
            {
                PlayerPrefs.SetInt($"{nameof(Window_MonthRaceInfoScript)}_{nameof(OpenData)}", m_QuestInfo.Id);
                m_MenuIndex = 1;
            }
            // Rank throttles are reset before UpdateData, because UpdateData reaches
            // SetDifficulty, which sends ranking requests that read those timestamps.
            OpenRankData();
            UpdateData();
        }

        private void OnUpdate()
        {
            // Runs the checks on every tenth frame only, about six times a second at 60 fps. The
            // phase is updated first so the poll and countdown see the current phase.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetMonthRaceState();
            RequestMonthRanking();
            SetEndTime();
        }

        private void UpdateData()
        {
            SetMonthRaceState();
            UpdateMenuState();
        }

        private void UpdateView()
        {
            InitTokenUI();
            // Energy is shown as current/max, for example "35/120".
            Text_PveEnergy.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";
            if (m_QuestInfo != null)
            {
                Image_Bg.sprite = m_QuestInfo.IconBgSprite;
                // The background image is hidden when the quest has no background sprite.
                Image_Bg.gameObject.SetActive(Image_Bg.sprite != null);
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_QuestInfo.ConfMonthShow != null)
                {
                    // The title gradient uses nameColor1 for both top corners and nameColor2 for
                    // both bottom corners; nameColor3 sets the outline. This is applied only to
                    // MonthRace quests that have a show config.
                    Text_Title.colorGradient = new VertexGradient(
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            SetEndTime();
        }

        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        private void UpdateMenuState()
        {
            // During EndWait the level, reward and help tabs are disabled and grayed; only the
            // leaderboard tab stays usable.
            GameButton_MenuItem1.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem1.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.None : ShaderType.Gray);
            GameButton_MenuItem2.SetButtonEnable(true);
            GameButton_MenuItem3.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem3.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.None : ShaderType.Gray);
            GameButton_MenuItem4.SetButtonEnable(m_MonthRaceState != MonthRaceState.EndWait);
            ShaderManager.SetEffect(GameButton_MenuItem4.transform, m_MonthRaceState != MonthRaceState.EndWait ? ShaderType.None : ShaderType.Gray);
            // EndWait forces the leaderboard tab and overwrites m_MenuIndex with 2. Otherwise the
            // remembered tab is reapplied.
            if (m_MonthRaceState == MonthRaceState.EndWait)
            {
                SetMenuState(2);
            }
            else
            {
                SetMenuState(m_MenuIndex);
            }

            // Reapplying the difficulty refreshes the tab data a second time and also refreshes
            // score, rank and ranking requests.
            SetDifficulty(m_Difficulty);
        }

        private void SetMenuState(int menuIndex)
        {
            m_MenuIndex = menuIndex;

            // Exactly one toggle and one panel are active for indexes 1 to 4; any other index
            // leaves them all off.
            Toggle_MenuItem1.isOn = m_MenuIndex == 1;
            Toggle_MenuItem2.isOn = m_MenuIndex == 2;
            Toggle_MenuItem3.isOn = m_MenuIndex == 3;
            Toggle_MenuItem4.isOn = m_MenuIndex == 4;

            Rect_Level.SetActive(m_MenuIndex == 1);
            Rect_Rank.SetActive(m_MenuIndex == 2);
            Rect_Awards.SetActive(m_MenuIndex == 3);
            Rect_Help.SetActive(m_MenuIndex == 4);

            UpdateShowData();
        }

        private void SetDifficulty(int difficulty)
        {
            m_Difficulty = difficulty;

            // Saved on every call, including when the difficulty has not changed, under the same
            // key that OpenData reads.
            PlayerPrefs.SetInt($"{nameof(Window_MonthRaceInfoScript)}_{nameof(SetDifficulty)}_{m_QuestInfo.Id}", m_Difficulty);

            Toggle_DifficultyMenuItem1.isOn = m_Difficulty == 1;
            Toggle_DifficultyMenuItem2.isOn = m_Difficulty == 2;
            Toggle_DifficultyMenuItem3.isOn = m_Difficulty == 3;

            // The order is data for the current tab, then the header score and rank, then a
            // throttled request for the full leaderboard.
            UpdateShowData();
            UpdateMyScore();
            UpdateMyRank();
            SendMonthRanking();
        }

        private void UpdateShowData()
        {
            // Only the level, leaderboard and reward tabs load data; the help tab's text is left
            // as it is.
            switch (m_MenuIndex)
            {
                case 1:
                    UpdateLevelData();
                    break;

                case 2:
                    // Restarts the periodic-poll clock so RequestMonthRanking waits a full
                    // interval after the leaderboard is shown.
                    m_RequestTime = Time.unscaledTime;
                    UpdateRankData();
                    break;

                case 3:
                    UpdateAwardData();
                    break;

                case 4:
                    break;
            }
            // Runs for every tab and is throttled to once every 5 seconds.
            SendMyMonthRanking();
        }

        private void UpdateMyScore()
        {
            if (m_QuestInfo != null)
            {
                int totalScore = m_QuestInfo.GetMonthLevelTotalScore(m_Difficulty);
                // "N0" adds group separators with no decimals, so 1234567 shows as "1,234,567"
                // under an English culture; zero or less shows "-". With no quest, the text is
                // left unchanged.
                if (totalScore > 0)
                {
                    Text_Score.text = totalScore.ToString("N0");
                    return;
                }
                Text_Score.text = "-";
            }
        }

        private void UpdateMyRank()
        {
            if (m_QuestInfo != null)
            {
                int ranking = m_QuestInfo.GetDifficultyRank(m_Difficulty);
                // Same formatting rule as the score: a rank of 0 or less is shown as "-".
                if (ranking > 0)
                {
                    Text_Ranking.text = $"{ranking.ToString("N0")}";
                    return;
                }
                Text_Ranking.text = $"-";
            }
        }

        private void SetMonthRaceState()
        {
            if (m_QuestInfo != null)
            {
                // Start and end times are in milliseconds and are divided by 1000 to compare with
                // the second-based current timestamp.
                int currentTimestamp = PlayerInfoModel.Instance.CurrentTimestamp;
                int endTime = (int)(m_QuestInfo.EndTime / 1000);
                // With end=1000, EndWaitTime=300 and start=500: now<500 gives Ready, 500–999 gives
                // Open, 1000–1300 gives EndWait (both ends inclusive), and 1301 or later gives
                // End.
                if (endTime + m_QuestInfo.EndWaitTime >= currentTimestamp)
                {
                    if ((int)(m_QuestInfo.StartTime / 1000) > currentTimestamp)
                    {
                        // Each branch acts only when the phase changes, so the time panel and the
                        // menu are not reset every tick.
                        if (m_MonthRaceState != MonthRaceState.Ready)
                        {
                            m_MonthRaceState = MonthRaceState.Ready;
                            Rect_Time.SetActive(true);
                        }
                    }
                    else if (endTime > currentTimestamp)
                    {
                        if (m_MonthRaceState != MonthRaceState.Open)
                        {
                            m_MonthRaceState = MonthRaceState.Open;
                            Rect_Time.SetActive(true);
                        }

                        int requestTime = m_QuestInfo.RequestTime;
                        // With end=1000 and RequestTime=600, polling is enabled from now=400
                        // onward.
                        if (endTime - requestTime <= currentTimestamp)
                        {
                            m_IsRequest = true;
                        }
                    }
                    else
                    {
                        if (m_MonthRaceState != MonthRaceState.EndWait)
                        {
                            m_MonthRaceState = MonthRaceState.EndWait;
                            Rect_Time.SetActive(true);
                            // Entering EndWait locks the tabs and switches to the leaderboard
                            // straight away instead of waiting for the next open.
                            UpdateMenuState();
                        }

                        // With RewardDelayTime=60 and end=1000, the flag is false from 1000 to
                        // 1059 and true from 1060 on.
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
                        m_MonthRaceState = MonthRaceState.End;
                        // Hide runs only on the first transition into End; after that the phase
                        // stays End and SetEndTime stops updating.
                        Hide();
                    }
                }
            }
            else
            {
                // With no quest data, the window hides itself on every check.
                Hide();
            }
        }

        private void SetEndTime()
        {
            if (m_QuestInfo != null && m_MonthRaceState != MonthRaceState.End)
            {
                int currentTimestamp = PlayerInfoModel.Instance.CurrentTimestamp;
                int endTimeStamp = (int)(m_QuestInfo.EndTime / 1000);
                // Remaining seconds until the end; for end=1000 and now=940 this is 60, formatted
                // by TimeHelper.ToTimeText4 after the localized prefix. At exactly 0 the countdown
                // still shows.
                int endTime = endTimeStamp - currentTimestamp;
                if (endTime >= 0)
                {
                    Image_Time.gameObject.SetActive(true);
                    Text_Time.text = $"{LanguageManager.Instance.GetLanguageText("event_quest_end_time_001")}{TimeHelper.ToTimeText4(endTime)}";
                }
                else
                {
                    // After the end the clock icon is hidden, and the text switches from the
                    // processing message to the ended message once m_RewardDelay becomes true.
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

        private void UpdateLevelData()
        {
            int openLevelId;
            // openLevelId comes back as an out value and is used below as a list index to scroll
            // to.
            Dictionary<int, List<QuestLevelInfo>> levelInfos = m_QuestInfo.GetQuestLevelInfoDict(out openLevelId);
            // TryGetValue writes straight into the field; if the difficulty is missing,
            // m_QuestLevelInfos becomes null, the count is left unchanged, and the item callback
            // returns null for every index.
            if (levelInfos.TryGetValue(m_Difficulty, out m_QuestLevelInfos))
            {
                LoopListView_Level.SetListItemCount(m_QuestLevelInfos.Count, true);
                LoopListView_Level.RefreshAllShownItem();
                // Scrolls only when the open index is 5 or more, so 3 stays at the top (index 0)
                // and 7 scrolls to item 7.
                openLevelId = openLevelId >= 5 ? openLevelId : 0;
                LoopListView_Level.MovePanelToItemIndex(openLevelId, 0);
            }
        }

        private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            // A null return tells the list there is no item at this index, which covers
            // out-of-range indexes and a null list.
            if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            QuestMonthRaceLevelItemScript questMonthRacLevelItemScript = QuestMonthRaceLevelItemScript.GetByComponent(item.gameObject);
            QuestLevelInfo questLevelInfo = m_QuestLevelInfos[index];
            questMonthRacLevelItemScript.SetData(m_QuestInfo, questLevelInfo, () =>
             {
                 // Clicking a level opens team editing for that level through QuestMapModel,
                 // passing this window's id and Data along with the quest and level ids.
                 HotSingleton<QuestMapModel>.Instance.WindowEditTeamByCondition(WindowID.WindowID_MonthRaceInfo, Data, m_QuestInfo.Id, questLevelInfo.Id);
                 LogUtil.LogFormat($"#zero# OnLevelItemByIndex : {index} {questLevelInfo.Id}");
             });
            return item;
        }

        private void OpenRankData()
        {
            // Zeroes the throttle timestamps, so the 5-second throttles pass as soon as
            // Time.unscaledTime reaches 5.
            m_RewardDelay = false;
            m_IsRequest = false;
            m_RequestTime = 0;
            m_RequestIntervalTime = m_QuestInfo.RequestIntervalTime;
            m_SendMonthTime = 0;
            m_SendMyMonthRanking = 0;
        }

        private void UpdateRankData()
        {
            if (m_QuestInfo != null)
            {
                m_MonthRankData = m_QuestInfo.GetMonthRankData(m_Difficulty);
                // Snap data is cleared before the count changes; when the data is null, the count
                // is kept but every item callback returns null.
                LoopListView_Rank.ClearSnapData();
                if (m_MonthRankData != null)
                {
                    LoopListView_Rank.SetListItemCount(m_MonthRankData.HumanMonthRankingInfos.Count, true);
                }
                LoopListView_Rank.RefreshAllShownItem();
            }
        }

        private LoopListViewItem2 OnRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_MonthRankData == null || m_MonthRankData.HumanMonthRankingInfos == null || index >= m_MonthRankData.HumanMonthRankingInfos.Count)
            {
                return null;
            }
            // The mask is turned off while the item is created, then turned back on and its range
            // recalculated so the new item is covered.
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            QuestMonthRaceRankItemScript questMonthRaceRankItemScript = QuestMonthRaceRankItemScript.GetByComponent(item.gameObject);
            DHumanMonthRankingInfo humanMonthRankingInfo = m_MonthRankData.HumanMonthRankingInfos[index];
            questMonthRaceRankItemScript.SetData(m_QuestInfo, humanMonthRankingInfo, () =>
             {
                 LogUtil.LogFormat($"#zero# OnRankItemByIndex : {index}");

                 int targetLevelId = 0;
                 // The profile window gets a team id taken from the level tied to the difficulty
                 // that is selected when the button is clicked: 1 normal, 2 hard, 3 legendary. It
                 // falls back to 0 if that level or its config is missing.
                 if (m_Difficulty == 1)
                 {
                     targetLevelId = m_QuestInfo.NormalLevelId;
                 }
                 else if (m_Difficulty == 2)
                 {
                     targetLevelId = m_QuestInfo.HardLevelId;
                 }
                 else if (m_Difficulty == 3)
                 {
                     targetLevelId = m_QuestInfo.LegendaryActiveId;
                 }
                 int teamId = 0;
                 QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(targetLevelId);
                 if (questLevelInfo != null && questLevelInfo.ConfActiveInfo != null)
                 {
                     teamId = questLevelInfo.ConfActiveInfo.teamId;
                 }
                 // Opens the ranked player's profile, marked as a non-robot opened from the month
                 // race.
                 WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param() { targetId = humanMonthRankingInfo.id, teamId = teamId, isRobot = false, OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeMonthRace });
             });
            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

        private void SendMyMonthRanking()
        {
            // A send at 12.0 s blocks calls at 15.0 s; a call at 17.0 s sends again.
            if (Time.unscaledTime - m_SendMyMonthRanking >= 5f)
            {
                m_SendMyMonthRanking = Time.unscaledTime;
                HotNet.Send(new CSMyMonthRanking() { activitySN = m_QuestInfo.Id }, true);
            }
        }

        private void SendMonthRanking()
        {
            bool request = false;
            // The loading indicator is hidden first and shown again only if a request is actually
            // sent.
            Rect_RankLoading.SetActive(false);
            if (Time.unscaledTime - m_SendMonthTime >= 5f)
            {
                m_SendMonthTime = Time.unscaledTime;
                request = true;
            }
            // An empty or null leaderboard forces a request even inside the 5-second window,
            // without updating m_SendMonthTime.
            if (m_MonthRankData == null || m_MonthRankData.HumanMonthRankingInfos.Count <= 0)
            {
                request = true;
            }
            if (request)
            {
                Rect_RankLoading.SetActive(true);
                HotNet.Send(new CSMonthRanking() { activitySN = m_QuestInfo.Id, difficultType = m_Difficulty }, true);
            }
        }

        private void SetLoadingState(bool show)
        {
            // Hiding is delayed through a TimerManager timer whose completion reloads the
            // leaderboard and then hides the indicator; passing true hides it at once.
            if (!show)
            {
                TimerManager.Add(9, 0.1f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
            }
            else
            {
                Rect_RankLoading.SetActive(false);
            }
        }

        private void OnCompleteTimer_HideLoading()
        {
            // The list is rebuilt from the quest's stored rank data before the loading indicator
            // is hidden.
            UpdateRankData();
            Rect_RankLoading.SetActive(false);
        }

        private void RequestMonthRanking()
        {
            // Polls only on the leaderboard tab, during Open, after m_IsRequest is set. With a
            // 30-second interval and the last poll at 100 s, the next one goes out on the first
            // checked frame at or after 130 s.
            if (m_MenuIndex == 2)
            {
                if (m_MonthRaceState == MonthRaceState.Open)
                {
                    if (m_IsRequest && Time.unscaledTime - m_RequestTime >= m_RequestIntervalTime)
                    {
                        HotNet.Send(new CSMonthRanking() { activitySN = m_QuestInfo.Id, difficultType = m_Difficulty }, true);
                        m_RequestTime = Time.unscaledTime;
                    }
                }
            }
        }

        private void UpdateAwardData()
        {
            // Rewards are reloaded for the current difficulty each time the tab is shown, and the
            // list scrolls back to the first entry.
            m_QuestMonthRaceAwardInfos = m_QuestInfo.GetMonthRewardInfos(m_Difficulty);
            LoopListView_Awards.SetListItemCount(m_QuestMonthRaceAwardInfos.Count, true);
            LoopListView_Awards.RefreshAllShownItem();
            LoopListView_Awards.MovePanelToItemIndex(0, 0);
        }

        private LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_QuestMonthRaceAwardInfos == null || index >= m_QuestMonthRaceAwardInfos.Count)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            QuestMonthRaceAwardItemScript questMonthRaceAwardItemScript = QuestMonthRaceAwardItemScript.GetByComponent(item.gameObject);
            MonthRewardInfo monthRewardInfo = m_QuestMonthRaceAwardInfos[index];
            // Each reward row also gets the player's current rank for the selected difficulty; the
            // click callback only logs.
            questMonthRaceAwardItemScript.SetData(m_QuestInfo, monthRewardInfo, m_QuestInfo.GetDifficultyRank(m_Difficulty), () =>
             {
                 LogUtil.LogFormat($"#zero# OnRankItemByIndex : {index}");
             });
            return item;
        }

        private void HideWindow()
        {
            // Unlike the Hide calls in SetMonthRaceState, this path also broadcasts
            // ApplicationCMD_HIDE_QUEST_INFO after hiding.
            WindowManager.HideWindow(WindowID.WindowID_MonthRaceInfo);
            NotificationManager.Instance.Notify("ApplicationCMD_HIDE_QUEST_INFO");
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnPveEnergyClick()
        {
            // The tip is anchored 0.7 world units below the energy button; the gem tip below also
            // shifts 0.4 units left.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnGemAddClick()
        {
            // Opens the shop on its gem page through WindowMemoryManager, passing this window's id
            // and Data with the request.
            WindowMemoryManager.ShowWindow(WindowID.WindowID_MonthRaceInfo, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem });
        }

        private void OnDifficultyMenuItemClick1()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick1");
            // Acts only when the toggle is not already on, so clicking the current difficulty does
            // not resave it or resend requests.
            if (!Toggle_DifficultyMenuItem1.isOn)
            {
                SetDifficulty(1);
            }
        }

        private void OnDifficultyMenuItemClick2()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick2");
            if (!Toggle_DifficultyMenuItem2.isOn)
            {
                SetDifficulty(2);
            }
        }

        private void OnDifficultyMenuItemClick3()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick3");
            if (!Toggle_DifficultyMenuItem3.isOn)
            {
                SetDifficulty(3);
            }
        }

        private void OnMenuItemClick1()
        {
            LogUtil.LogFormat("#zero# OnMenuItemClick1");
            // Same guard as the difficulty buttons: clicking the tab that is already selected does
            // nothing.
            if (!Toggle_MenuItem1.isOn)
            {
                SetMenuState(1);
            }
        }

        private void OnMenuItemClick2()
        {
            LogUtil.LogFormat("#zero# OnMenuItemClick2");
            if (!Toggle_MenuItem2.isOn)
            {
                SetMenuState(2);
            }
        }

        private void OnMenuItemClick3()
        {
            LogUtil.LogFormat("#zero# OnMenuItemClick3");
            if (!Toggle_MenuItem3.isOn)
            {
                SetMenuState(3);
            }
        }

        private void OnMenuItemClick4()
        {
            LogUtil.LogFormat("#zero# OnMenuItemClick4");
            if (!Toggle_MenuItem4.isOn)
            {
                SetMenuState(4);
            }
        }

        private void OnUpdateMyMonthRank(object value)
        {
            // Refreshes the rank text and the reward rows, which are given the current rank when
            // they are drawn.
            UpdateMyRank();
            LoopListView_Awards.RefreshAllShownItem();
        }

        private void OnUpdateMonthRank(object value)
        {
            // The list is rebuilt only when the reply is an SCMonthRanking for the difficulty
            // being viewed; replies for other difficulties still update the header rank and end
            // the loading state.
            if (value is SCMonthRanking monthRanking && monthRanking.difficultType == m_Difficulty)
            {
                UpdateRankData();
                LoopListView_Awards.RefreshAllShownItem();
            }
            UpdateMyRank();
            // The loading state ends through the delayed timer, whose completion rebuilds the
            // leaderboard again.
            SetLoadingState(false);
        }
    }
}
