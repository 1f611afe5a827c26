/*
 * Shows the result screen after a floor of the tower activity: the floor number, four bonus
 * values, the saved score and the reward drops. OnData takes a Param struct holding the quest,
 * level id, drops and bonuses, and looks up the level info in QuestMapModel. OnOpen then wires the
 * buttons and fills the view. Rewards either reveal through a coroutine, which the effect button
 * can cut short, or appear at once. Leaving by the next button or by back may first show a
 * level-up window, then plays the level's end plot and moves on to the tower window, where a bless
 * choice can open as well.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;

namespace Hot_Project
{
    //活动结算界面
    public class Window_BabylonTowerResultScript : UIWindow
    {
        #region 脚本工具生成的代码

        private TextMeshProUGUI Text_Title = null;
        private Image Image_Title = null;
        private TextMeshProUGUI Text_Name = null;
        private TextMeshProUGUI Text_EnemiesDefeated = null;
        private TextMeshProUGUI Text_TimeBonus = null;
        private TextMeshProUGUI Text_MatchBonus = null;
        private TextMeshProUGUI Text_HealthBonus = null;
        private TextMeshProUGUI Text_TotalScore = null;
        private GameObject Rect_IsNewScore = null;
        private GameObject Rect_RewardsContent = null;
        private BoxRewardScript RewardScript = null;
        private GameButton GameButton_EffectBg = null;
        private GameObject Rect_NoReward = null;
        private GameButton GameButton_Next = null;
        private GameButton GameButton_FeedBack = null;

        private Param m_Param;
        private QuestInfo m_QuestInfo;
        private QuestLevelInfo m_QuestLevelInfo;
        private msg.DDropInfo m_DropInfo;

        private int floor = 1;

        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            // A curFloor of 0 or less leaves floor as it was, which is 1 on the first open or else
            // the last floor shown.
            if (HotSingleton<BabylonTowerModel>.Instance.curFloor > 0)
                floor = HotSingleton<BabylonTowerModel>.Instance.curFloor;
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
            // Param is a struct, so Data must hold a boxed Param; null or any other type makes the
            // unboxing throw.
            m_Param = (Param)Data;
            m_QuestInfo = m_Param.QuestInfo;
            // The level info may be null. That skips the score lookup, the end plot and the bless
            // choice.
            m_QuestLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(m_Param.LevelId);
            m_DropInfo = m_Param.DropInfo;
            UpdateData();
        }

        private void UpdateData()
        {

        }

        private void UpdateView()
        {
            // The switch shows or hides the feedback button's parent object, not the button
            // itself.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            else
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);

            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;

                // The gradient applies here only to MonthRace quests with a ConfMonthShow entry;
                // other quests keep their text colours and get only the background colour.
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
            // N0 gives whole numbers with group separators under the current culture, so 12345
            // shows as 12,345 in en-US; the Format wrapper adds nothing around it.
            Text_EnemiesDefeated.text = string.Format("{0}", m_Param.enemyDefeated.ToString("N0"));
            Text_TimeBonus.text = string.Format("{0}", m_Param.timeBonus.ToString("N0"));
            Text_MatchBonus.text = string.Format("{0}", m_Param.matchBonus.ToString("N0"));
            Text_HealthBonus.text = string.Format("{0}", m_Param.healthBonus.ToString("N0"));
            
            int score = 0;
            bool isNewScore = false;
            
            if (m_QuestInfo != null && m_QuestLevelInfo != null)
            {
                // The total comes from the pass score saved for this level, not from Param. It
                // stays 0 when the quest, the level info or the saved score is missing.
                MonthLevelPassScore m_PassScore = HotSingleton<BabylonTowerModel>.Instance.GetBTLevelPassScore(m_QuestLevelInfo.Id);
                if (m_PassScore != null)
                {
                    score = m_PassScore.CurScore;
                    isNewScore = m_PassScore.IsNewScore;
                }
            }

            // A negative saved score shows as 0.
            score = score <= 0 ? 0 : score;
            Text_TotalScore.text = string.Format("{0}", score.ToString("N0"));
            Rect_IsNewScore.SetActive(isNewScore);

            RefreshRewardContent();
        }

        #endregion

        private void RefreshRewardContent()
        {
            // NoReward shows only when there is no drop info at all.
            Rect_NoReward.SetActive(m_DropInfo == null);
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            // The else pairs with the IsEffect check, so a null drop skips both branches.
            if (m_DropInfo != null)
                if (m_Param.IsEffect)
                {
                    GameButton_EffectBg.gameObject.SetActive(true);
                    // The coroutine reveals the rewards over time, and the visible effect button
                    // lets a tap jump to the full list through OnAwardEffectClick.
                    StartCoroutine(RewardScript.RefreshAllContent(m_DropInfo));
                }
                else
                {
                    GameButton_EffectBg.gameObject.SetActive(false);
                    // Any running reveal is stopped before the full list is shown.
                    StopAllCoroutine();
                    RewardScript.OnClickButtonEffectBg(m_DropInfo);
                }
        }

        private void HideWindow()
        {
            // The quest screen is entered each time this window closes through here, including on
            // the way to the next floor.
            Singleton<JumpManager>.Instance.EnterQuestScreen(false);
            WindowManager.HideWindow(WindowID.WindowID_BabylonTowerResultScript);
        }

        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(WindowID.WindowID_FeedBackGiftBoxTipScript);
        }

        private void OnAwardEffectClick()
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();

            if (m_DropInfo != null)
                RewardScript.OnClickButtonEffectBg(m_DropInfo);
        }

        private void OnNextClick()
        {
            // A pending level-up is cleared so that it shows only once. The level-up window gets
            // DoNext as its follow-up, so moving on waits for that window.
            if (PlayerModel.Instance.IsLevelUp)
            {
                PlayerModel.Instance.IsLevelUp = false;
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, new Window_PlayerLevelUpScript.Param() { DoNext = DoNext });
            }
            else
                DoNext();
        }

        /// <summary>
        /// A null m_QuestInfo means nothing happens, and the window stays open. A null
        /// m_QuestLevelInfo skips the end plot and goes straight to the next floor.
        /// </summary>
        private void DoNext()
        {
            if (m_QuestInfo != null && m_QuestLevelInfo == null)
                WindowMonthRaceInfo();
            else if (m_QuestInfo != null)
                m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () =>
                {
                    WindowMonthRaceInfo();
                });
        }

        public override void OnBack()
        {
            base.OnBack();
            // Back behaves like the next button, including the level-up window and the end plot.
            OnNextClick();
        }

        //  进入下一层
        private void WindowMonthRaceInfo()
        {
            // HideWindow also enters the quest screen before the tower window opens.
            HideWindow();
            WindowManager.ShowWindow(WindowID.WindowID_BabylonTowerScript);
            // The bless choice opens only when the level has at least one choseBuff entry and the
            // model reports the level as passed.
            if (m_QuestLevelInfo != null && m_QuestLevelInfo.ConfActiveInfo.choseBuff.Length > 0 && HotSingleton<BabylonTowerModel>.Instance.IsBTPassLevel(m_QuestLevelInfo.Id))
            {
                WindowManager.ShowWindow(WindowID.WindowID_BabylonChooseBlessScript, new Window_BabylonChooseBlessScript.Param() { BlessList = m_QuestLevelInfo.ConfActiveInfo.choseBuff, activitySN = m_QuestInfo.Id, floorId = m_QuestLevelInfo.Id });
            }
        }

        #region 外部参数
        /// <summary>
        /// Arguments the caller passes as Data. IsEffect chooses between the animated reward reveal
        /// and the full list at once.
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
        #endregion
    }
}
