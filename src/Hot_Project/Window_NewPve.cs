/*
 * Runs a full-screen window for one timed PvE quest. It shows a scrolling list of levels, up to
 * eight chest rewards with a score progress bar, energy and gem counters, and a countdown. OnInit
 * looks up the child widgets and sets up the recycled list. OnData stores the QuestInfo passed in
 * Data and fills the level and chest data. OnOpen subscribes to the buttons, the per-frame timer
 * and the token refresh notification, then draws the header; OnClose removes those same
 * subscriptions. Every tenth frame the quest phase and the remaining time are recomputed, and the
 * window hides itself once the quest's end wait period is over.
 */
using ProtoBuf;
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewPve : UIWindow
    {
        #region 脚本工具生成的代码
        /// <summary>
        /// Layout placeholder whose rect height CalculateListHeight copies onto the level list.
        /// </summary>
        private GameObject mListReferenceObj;
        private Image Image_Bg;
        private GameButton GameButton_PveEnergy;
        private TMPro.TextMeshProUGUI Text_PveEnergy;
        private Image Image_PveEnergyIcon;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TMPro.TextMeshProUGUI Text_Gem;
        private GameObject Rect_Time;
        private TMPro.TextMeshProUGUI Text_Time;
        private Image Image_Time;
        private Image Image_Title;
        private TMPro.TextMeshProUGUI Text_Title;
        private GameButton GameButton_Close;
        private GameObject Rect_Level;
        private LoopListView2 LoopListView_Level;
        private TMPro.TextMeshProUGUI Rect_ChestScore;
        private Image Rect_ProgressBar;
        private Transform Rect_Grid;
        #endregion

        #region 模板方法
        /// <summary>
        /// Init must run before InitData, because InitData uses LoopListView_Level, which Init
        /// looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
        }

        protected override bool IsFullScreen => true;

        /// <summary>
        /// UpdateView fills the title, background and time only if OnData has already stored a
        /// quest; otherwise only the energy and gem counters are written.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        /// <summary>
        /// The drift helper is added only if ViewRoot lacks one, so reopening the window reuses it;
        /// the list height is then matched to the reference object.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if(SDKManager.Instance.IsDriftScreen)
            {
                var driftBottomHelper = this.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if(driftBottomHelper == null)
                {
                    driftBottomHelper = this.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftBottomHelper.UpdateDrift();
            }
            CalculateListHeight();   
        }
        #endregion

        #region 初始化
        private void Init()
        {
            mListReferenceObj = FindChild("List_Ref");
            Image_Bg = FindChildComponent<Image>("Rect_Top/Image_Bg");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Text_PveEnergy = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            Image_PveEnergyIcon = FindChildComponent<Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Title/Text");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Rect_Level = FindChild("Rect_Level");
            LoopListView_Level = FindChildComponent<LoopListView2>("Rect_Level");
            Rect_ChestScore = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Chest/Rect_ChestScore");
            Rect_ProgressBar = FindChildComponent<Image>("Rect_Chest/Rect_Progress/Rect_ProgressBar");
            Rect_Grid = FindChildComponent<Transform>("Rect_Chest/Rect_Progress/Rect_Grid");
            // There are exactly eight chest slots, and UpdateChestData fills them in list order,
            // so the quest's chest list can hold at most eight entries.
            chestItems = new Window_NewPveChestItem[8];
            chestItems[0] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox0"));
            chestItems[1] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox1"));
            chestItems[2] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox2"));
            chestItems[3] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox3"));
            chestItems[4] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox4"));
            chestItems[5] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox5"));
            chestItems[6] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox6"));
            chestItems[7] = Window_NewPveChestItem.GetByComponent(FindChild("Rect_Chest/Rect_Progress/Rect_Grid/Rect_ChestBox7"));
        }

        /// <summary>
        /// Each recycle distance sits 100 above its matching creation distance (500/400 and
        /// 5600/5500), and the isListViewInited guard keeps a reused window from initialising
        /// twice. The starting count of -1 is replaced by SetListItemCount in UpdateLevelData.
        /// </summary>
        private void InitData()
        {
            var initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 500;
            initParam.mDistanceForNew0 = 400;

            initParam.mDistanceForRecycle1 = 5600;
            initParam.mDistanceForNew1 = 5500;
            initParam.mItemDefaultWithPaddingSize = 30f;
            if (!LoopListView_Level.isListViewInited)
            {
                LoopListView_Level.InitListView(-1, OnLevelItemByIndex, initParam);
            }
        }

        #endregion

        #region 更新显示
        /// <summary>
        /// Set only by OpenData, and read by every update method; SetMonthRaceState hides the
        /// window while it is null.
        /// </summary>
        private QuestInfo m_QuestInfo = null;
        /// <summary>
        /// Becomes true once RewardDelayTime has passed after the end time, and picks which text
        /// SetEndTime shows after the countdown.
        /// </summary>
        private bool m_RewardDelay;
        /// <summary>
        /// Starts at the enum's default value; each phase's side effect (showing Rect_Time, or
        /// Hide) runs only when the state actually changes.
        /// </summary>
        private MonthRaceState m_MonthRaceState;

        /// <summary>
        /// Data that is not a QuestInfo is ignored, which leaves any earlier quest in place. The
        /// last opened quest Id is saved under a fixed PlayerPrefs key and written only when it
        /// differs.
        /// </summary>
        private void OpenData()
        {
            var questInfo = Data as QuestInfo;
            if (questInfo != null)
            {
                m_QuestInfo = questInfo;
                int id = PlayerPrefs.GetInt("Window_NewPve_OpenData", 0);
                if (id != m_QuestInfo.Id) 
                {
                    PlayerPrefs.SetInt("Window_NewPve_OpenData", m_QuestInfo.Id);
                }
                UpdateData();
            }
        }
        private void UpdateData()
        {
            SetMonthRaceState();
            UpdateLevelData();
            UpdateChestData();
        }
        /// <summary>
        /// The millisecond StartTime and EndTime are divided by 1000 to compare with
        /// CurrentTimestamp. Example with start 1000, end 2000, EndWaitTime 300 and RewardDelayTime
        /// 60: time 900 gives Ready, 1500 gives Open, 2030 gives EndWait without the delay flag,
        /// 2100 gives EndWait with it, and 2400 gives End and hides the window.
        /// </summary>
        private void SetMonthRaceState()
        {
            if(m_QuestInfo != null)
            {
                var time = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                var endtime = (int)(m_QuestInfo.EndTime / 1000);
                // A time exactly equal to end plus EndWaitTime still counts as inside the quest
                // window.
                if (endtime + m_QuestInfo.EndWaitTime >= time)
                {
                    if ((int)(m_QuestInfo.StartTime / 1000) > time)
                    {
                        if (m_MonthRaceState != MonthRaceState.Ready)
                        {
                            m_MonthRaceState = MonthRaceState.Ready;
                            Rect_Time.SetActive(true);
                            return;
                        }
                    }
                    else if (endtime > time)
                    {
                        if (m_MonthRaceState != MonthRaceState.Open)
                        {
                            m_MonthRaceState = MonthRaceState.Open;
                            Rect_Time.SetActive(true);
                            return;
                        }
                    }
                    else
                    {
                        // Unlike Ready and Open, this branch does not return on a repeat state, so
                        // m_RewardDelay is re-evaluated on every tick of the wait period.
                        if (m_MonthRaceState != MonthRaceState.EndWait)
                        {
                            m_MonthRaceState = MonthRaceState.EndWait;
                            Rect_Time.SetActive(true);
                        }
                        if (endtime + m_QuestInfo.RewardDelayTime <= time)
                        {
                            m_RewardDelay = true;
                            return;
                        }
                        else
                        {
                            m_RewardDelay = false;
                            return;
                        }
                    }
                }
                else
                {
                    // Hide runs only on the first tick in End; from then on SetEndTime also stops
                    // updating the text.
                    if (m_MonthRaceState != MonthRaceState.End)
                    {
                        m_MonthRaceState = MonthRaceState.End;
                        Hide();
                        return;
                    }
                }
            }
            else
            {
                // With no quest, Hide is called on every tick.
                Hide();
            }
        }
        /// <summary>
        /// Only the height changes: the list takes the reference rect's height and keeps its own
        /// width, unless the aspect-ratio info says to enlarge the width.
        /// </summary>
        private void CalculateListHeight()
        {
            if(!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                RectTransform rt = mListReferenceObj.GetComponent<RectTransform>();
                RectTransform listrt = LoopListView_Level.GetComponent<RectTransform>();
                listrt.sizeDelta = new Vector2(listrt.sizeDelta.x, rt.rect.height);
            }
        }

        #region 关卡

        List<QuestSummaryLevelInfo> m_QuestSummaryLevelInfos = new List<QuestSummaryLevelInfo>();

        /// <summary>
        /// A first unpassed index below 5 becomes 0, so early progress shows the top of the list. A
        /// positive tempIndex overrides it and is then set to -1, so it applies only once. Example:
        /// index 7 and list height 1000 scroll item 6 to offset 435 (half the height minus 65).
        /// </summary>
        void UpdateLevelData() 
        {
            int firstNotPassIndex = 0;
            m_QuestSummaryLevelInfos = m_QuestInfo.GetQuestSummaryLevelInfoList(out firstNotPassIndex);
            LoopListView_Level.SetListItemCount(m_QuestSummaryLevelInfos.Count, true);
            LoopListView_Level.RefreshAllShownItem();
            firstNotPassIndex = firstNotPassIndex >= 5 ? firstNotPassIndex : 0;
            var listrt = LoopListView_Level.GetComponent<RectTransform>();
            if(m_QuestInfo.tempIndex > 0)
            {
                firstNotPassIndex = m_QuestInfo.tempIndex;
                m_QuestInfo.tempIndex = -1;
            }
            LoopListView_Level.MovePanelToItemIndex(firstNotPassIndex - 1, listrt.rect.height * 0.5f - 65f);
        }

        /// <summary>
        /// Returning null for an out-of-range index tells the list there is no item there. The
        /// click closure captures this index's level info, so each item opens the select-level
        /// window for its own level.
        /// </summary>
        private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_QuestSummaryLevelInfos == null || index >= m_QuestSummaryLevelInfos.Count) return null;
            var item = listView.NewListViewItem("Item");
            var script = QuestNewPveLevelItemScript.GetByComponent(item.gameObject);
            var questLevelInfo = m_QuestSummaryLevelInfos[index];
            script.SetData(m_QuestInfo, questLevelInfo, () =>
            {
                WindowManager.ShowWindow(WindowID.Window_NewPveSelectLevel, new Window_NewPveSelectLevel.Param() { QuestInfo = m_QuestInfo, questSummaryLevelInfo = questLevelInfo });
            });
            return item;
        }

        #endregion

        #region 宝箱

        private Window_NewPveChestItem[] chestItems;
        private int currentChestScore;
        private int totalChestScore;
        /// <summary>
        /// Chest thresholds in ascending score order; UpdateProgressBar stops at the first one not
        /// reached, so the order matters.
        /// </summary>
        private List<HotConfSingleSeasonReward> ChestScoreList;

        void UpdateChestData()
        {
            currentChestScore = m_QuestInfo.GetNewPveChestScore();
            totalChestScore = m_QuestInfo.GetNewPveTotalChestScore();
            ChestScoreList = m_QuestInfo.GetChestScoreList();
            Rect_ChestScore.text = string.Format("{0}/{1}", currentChestScore, totalChestScore);

            UpdateProgressBar();

            // index advances together with i, so chest slot n gets threshold n.
            int index = 0;
            for(int i = 0; i < ChestScoreList.Count; i++)
            {
                chestItems[index].SetData(m_QuestInfo, ChestScoreList[index++]);
            }
        }

        /// <summary>
        /// Each chest owns an equal 1/len share of the bar: the fill is the number of thresholds
        /// reached plus the fraction of the way to the next one. Example with thresholds 10, 20,
        /// 30, 40 and score 25: count is 2, the fraction is (25-20)/(30-20) = 0.5, so the fill is
        /// 0.25 × 2.5 = 0.625.
        /// </summary>
        void UpdateProgressBar()
        {
            int score = currentChestScore;
            int len = ChestScoreList.Count;
            float per = 1 / (float)len;
            int nextScore = 0;
            int preScore = 0;
            int count = 0;
            for(int i = 0; i < len; i++)
            {
                nextScore = ChestScoreList[i].score;
                if (score < nextScore) break;
                count++;
                preScore = nextScore;
            }
            if (score >= totalChestScore)
            {
                Rect_ProgressBar.fillAmount = 1f;
            }
            else
            {
                Rect_ProgressBar.fillAmount = per * (count + (score - preScore) * 1f / (nextScore - preScore));
            }
        }

        #endregion

        #endregion

        #region 监听
        /// <summary>
        /// Must stay matched with RemoveListener, so that closing the window detaches OnUpdate from
        /// RunTimer and the handler from NotificationManager.
        /// </summary>
        private void AddListener()
        {
            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            RunTimer.Instance.OnUpdate += OnUpdate;
            // A token refresh re-reads the gem count into Text_Gem.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
        }

        private void RemoveListener()
        {
            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
        }

        /// <summary>
        /// The tip appears 0.7 world units below the button; the gem tip is also shifted 0.4 to the
        /// left.
        /// </summary>
        private void OnPveEnergyClick() 
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnGemClick() 
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                    LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        /// <summary>
        /// Opens the shop on its gem tab through WindowMemoryManager, passing Window_Task and this
        /// window's current Data along with it.
        /// </summary>
        private void OnGemAddClick() 
        {
            WindowMemoryManager.ShowWindow(WindowID.Window_Task, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem });
        }

        /// <summary>
        /// Closing hides Window_Task rather than this window directly, and broadcasts the
        /// hide-quest-info notification.
        /// </summary>
        private void OnCloseClick() => HideWindow();

        private void OnUpdate()
        {
            // Throttles the state and time checks to every tenth frame.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }
            SetMonthRaceState();
            SetEndTime();
        }
        #endregion

        #region 接口
        private void InitTokenUI() 
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.Window_Task);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_HIDE_QUEST_INFO);
        }
        #endregion

        /// <summary>
        /// The title gradient uses nameColor1 for both top corners and nameColor2 for both bottom
        /// corners, with nameColor3 as the outline. The background image is hidden when the quest
        /// has no sprite.
        /// </summary>
        private void UpdateView()
        {
            InitTokenUI();
            Text_PveEnergy.text = string.Format("{0}/{1}", PlayerModel.Instance.PveEnergy, PlayerModel.Instance.Max_PveEnergy);
            if (m_QuestInfo != null) 
            {
                Image_Bg.sprite = m_QuestInfo.IconBgSprite;
                Image_Bg.gameObject.SetActive(Image_Bg.sprite != null);
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.NewPVE && m_QuestInfo.ConfMonthShow != null)
                {
                    Text_Title.colorGradient = new TMPro.VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            SetEndTime();
        }

        /// <summary>
        /// 设置时间显示
        /// </summary>
        private void SetEndTime()
        {
            // Remaining time is in seconds; zero still shows the countdown. After the end, the
            // icon is hidden and the text depends on whether the reward delay has passed.
            if (m_QuestInfo != null && m_MonthRaceState != MonthRaceState.End)
            {
                var time = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                var endtime = (int)(m_QuestInfo.EndTime / 1000);
                //残り時間の計算
                //剩余时间
                var rest = endtime - time;
                if (rest >= 0)
                {
                    Image_Time.gameObject.SetActive(true);
                    Text_Time.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("event_quest_end_time_001"), TimeHelper.ToTimeText4(rest));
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
}
