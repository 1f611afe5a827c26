/*
 * Shows a tower floor's battle result from a Param passed as Data: score parts, total score,
 * new-record flag and drop rewards. The floor number comes from BabylonTowerNewModel when that
 * value is set. The total and the record flag come from the model's pass record for the level, not
 * from Param. Rewards are either played as an animation that can be skipped or laid out at once.
 * Next and Back show a pending level-up window first, then play the quest's end plot. After that
 * they open the tower info window and, for a passed level with buff choices, the bless-choice
 * window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using HotMsg;
using TMPro;
using msg;
namespace Hot_Project
{
    public class Window_BabylonTowerNewResultScript : UIWindow
    {
        #region 脚本工具生成的代码
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Name;
        private TextMeshProUGUI Text_EnemiesDefeated;
        private TextMeshProUGUI Text_TimeBonus;
        private TextMeshProUGUI Text_MatchBonus;
        private TextMeshProUGUI Text_HealthBonus;
        private TextMeshProUGUI Text_TotalScore;
        private GameObject Rect_IsNewScore;
        private GameObject Rect_RewardsContent;
        private BoxRewardScript RewardScript;
        private GameButton GameButton_EffectBg;
        private GameObject Rect_NoReward;
        private GameButton GameButton_Next;
        private GameButton GameButton_FeedBack;
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }
        protected override void OnData()
        {
            base.OnData();
            // A positive floor4battle overrides floor. Otherwise floor keeps its value: 1 on the
            // first open, or the floor shown by an earlier open, since the field is never reset.
            if (BabylonTowerNewModel.Instance.floor4battle > 0)
            {
                floor = BabylonTowerNewModel.Instance.floor4battle;
            }
            OpenData();
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();

            // Once the result is closed, the gift-package queue is asked to check for pending
            // messages.
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }
        private void Init()
        {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Name/Text");
            Text_EnemiesDefeated = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item1/Value");
            Text_TimeBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item2/Value");
            Text_MatchBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item3/Value");
            Text_HealthBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item4/Value");
            Text_TotalScore = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Value");
            Rect_IsNewScore = FindChild("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Title");
            Rect_RewardsContent = FindChild("Rect_Rewards/Content/Scroll View/Viewport/Content");
            RewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Scroll View");
            GameButton_EffectBg = FindChildComponent<GameButton>("Rect_Rewards/Content/GameButton_EffectBg");
            Rect_NoReward = FindChild("Rect_Rewards/Content/NoReward");
            GameButton_Next = FindChildComponent<GameButton>("GameButton_Next");
        }
        #endregion

        #region 模块私有方法
        int floor = 1;
        Window_BabylonTowerNewResultScript.Param m_Param;
        QuestInfo m_QuestInfo;
        QuestLevelInfo m_QuestLevelInfo;
        msg.DDropInfo m_DropInfo;
        private void InitData()
        {
        }
        private void AddListener()
        {
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_EffectBg.onEnableClick.AddListener(OnAwardEffectClick);
            GameButton_Next.onEnableClick.AddListener(OnNextClick);
        }
        private void RemoveListener()
        {
            GameButton_FeedBack.onEnableClick.RemoveListener(OnClickFeedBack);
            GameButton_EffectBg.onEnableClick.RemoveListener(OnAwardEffectClick);
            GameButton_Next.onEnableClick.RemoveListener(OnNextClick);
        }
        private void OpenData()
        {

            // Param is a struct, so this unboxes it, and a null Data throws
            // NullReferenceException.
            m_Param = (Window_BabylonTowerNewResultScript.Param)Data;

            m_QuestInfo = m_Param.QuestInfo;
            // May return null. DoNext then skips the end plot, and WindowMonthRaceInfo skips the
            // bless choice.
            m_QuestLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(m_Param.LevelId);
            m_DropInfo = m_Param.DropInfo;
            UpdateData();
        }
        private void UpdateData()
        {

        }
        private void UpdateView()
        {
            // The feedback button's parent container is shown or hidden to match the server
            // switch.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                // The gradient title here is applied only to MonthRace quests; other types keep
                // the default colours but still get the name and background colour.
                if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_QuestInfo.ConfMonthShow != null)
                {
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            Text_Name.text = LanguageManager.Instance.GetLanguageText("babylon_tower_floor_txt", floor);
            // N0 adds digit grouping with no decimals, so 12345 shows as "12,345" under a
            // comma-grouping culture.
            Text_EnemiesDefeated.text = string.Format("{0}", m_Param.enemyDefeated.ToString("N0"));
            Text_TimeBonus.text = string.Format("{0}", m_Param.timeBonus.ToString("N0"));
            Text_MatchBonus.text = string.Format("{0}", m_Param.matchBonus.ToString("N0"));
            Text_HealthBonus.text = string.Format("{0}", m_Param.healthBonus.ToString("N0"));
            int curScore = 0;
            bool isNewScore = false;
            // The total stays 0 and the flag false unless the quest, the level and the model's
            // pass record all exist.
            if (m_QuestInfo != null && m_QuestLevelInfo != null)
            {
                var passInfo = HotSingleton<BabylonTowerNewModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
                if (passInfo != null)
                {
                    curScore = passInfo.CurScore;
                    isNewScore = passInfo.IsNewScore;
                }
            }
            // Clamps negative totals, so -5 displays as 0.
            curScore = curScore <= 0 ? 0 : curScore;
            Text_TotalScore.text = string.Format("{0}", curScore.ToString("N0"));
            Rect_IsNewScore.SetActive(isNewScore);

            RefreshRewardContent();
        }
        private void RefreshRewardContent()
        {
            Rect_NoReward.SetActive(m_DropInfo == null);
            // Clears earlier reward rows first so a reopen does not stack items.
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            if (m_DropInfo != null)
            {
                // With IsEffect, the effect background acts as a skip button while the coroutine
                // animates the rewards. Without it, any running animation is stopped and the full
                // list is shown at once.
                if (m_Param.IsEffect)
                {
                    GameButton_EffectBg.gameObject.SetActive(true);
                    StartCoroutine(RewardScript.RefreshAllContent(m_DropInfo));
                }
                else
                {
                    GameButton_EffectBg.gameObject.SetActive(false);
                    StopAllCoroutine();
                    RewardScript.OnClickButtonEffectBg(m_DropInfo);
                }
            }
        }
        private void HideWindow()
        {
            JumpManager.Instance.EnterQuestScreen(false);
            WindowManager.HideWindow(HotWindowType.Window_BabylonTowerNewResult);
        }
        /// <summary>
        /// Skips the reward animation: it hides the skip layer, stops the coroutines and lays out
        /// every reward.
        /// </summary>
        private void OnAwardEffectClick()
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (m_DropInfo != null)
            {
                RewardScript.OnClickButtonEffectBg(m_DropInfo);
            }
        }
        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(WindowID.Window_BattleSurvey);
        }
        private void OnNextClick()
        {
            // The flag is cleared before the level-up window opens so it appears only once; DoNext
            // is passed as the continuation to run after it.
            if (PlayerModel.Instance.IsLevelUp)
            {
                PlayerModel.Instance.IsLevelUp = false;
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp,
                    new Window_PlayerLevelUpScript.Param()
                    {
                        DoNext = DoNext,
                    });
                return;
            }
            DoNext();
        }
        void DoNext()
        {
            // Does nothing when the quest info is missing.
            if (m_QuestInfo != null && m_QuestLevelInfo == null)
            {
                // Without level info the end plot is skipped.
                WindowMonthRaceInfo();
            }
            else if (m_QuestInfo != null)
            {
                // Plays the end plot for this level's difficulty and opens the info windows only
                // after the plot finishes.
                m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () =>
                {
                    WindowMonthRaceInfo();
                });
            }
        }
        /// <summary>
        /// Back follows the same path as Next, level-up check included.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            OnNextClick();
        }
        /// <summary>
        /// HideWindow also enters the quest screen before the info window opens. The bless-choice
        /// window appears on top only when the level config lists buffs and the model reports the
        /// level passed. It receives the buff list, the quest id as activity SN and the level id as
        /// floor id.
        /// </summary>
        private void WindowMonthRaceInfo()
        {
            HideWindow();
            WindowManager.ShowWindow(HotWindowType.Window_BabylonTowerNewInfo);
            if (m_QuestLevelInfo != null && m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0)
            {
                if (HotSingleton<BabylonTowerNewModel>.Instance.IsBTPassLevel(m_QuestLevelInfo.Id))
                {
                    WindowManager.ShowWindow(HotWindowType.Window_BabylonNewChooseBless,
                    new Window_BabylonNewChooseBlessScript.Param()
                    {
                        BlessList = m_QuestLevelInfo.ConfActiveInfo.choseBuff,
                        activitySN = m_QuestInfo.Id,
                        floorId = m_QuestLevelInfo.Id,
                    });
                }

            }
        }
        #endregion

        /// <summary>
        /// Passed as Data. LevelId is used to look up the level info, the four bonus ints are shown
        /// as given, and IsEffect picks the animated reward display.
        /// </summary>
        public struct Param
        {
            public QuestInfo QuestInfo;
            public int LevelId;
            public msg.DDropInfo DropInfo;
            public int enemyDefeated;
            public int timeBonus;
            public int matchBonus;
            public int healthBonus;
            public bool IsEffect;
        }
    }
}
