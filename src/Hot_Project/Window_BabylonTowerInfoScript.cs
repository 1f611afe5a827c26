/*
 * Drives a full-screen tower event window with four tabs: a level list, a ranking list, a reward
 * list and a help page. The window hooks run in a fixed order. OnInit finds child objects and sets
 * up three empty scroll lists. OnData loads the current event from QuestMapModel and picks the
 * starting tab. OnOpen subscribes to buttons, a per-frame tick and notifications, then fills the
 * header and the blessing strip; OnClose undoes the subscriptions and destroys the blessing items.
 * Every 30th frame the tick re-reads the event state, may poll rankings, and refreshes countdowns;
 * ranking and reward rows come from lists in BabylonTowerModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_BabylonTowerInfoScript: UIWindow
    {
        public struct Param
        {
            public QuestInfo QuestInfo;
        }

        #region ExpandByScript
        private GameObject mListReferenceObj;
        private GameButton GameButton_Close;
        private GameButton GameButton_PveEnergy;
        private Image Image_PveEnergyIcon;
        private TextMeshProUGUI Text_PveEnergy;
        private TextMeshProUGUI Text_PveEnergyCountDown;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;
        private Image Image_Bg;
        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private Image Image_Time;
        private RectTransform TimeBgRect;
        private RectTransform TimeLayoutRect;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private Toggle Toggle_MenuItem1;
        private GameButton GameButton_MenuItem1;
        private Toggle Toggle_MenuItem2;
        private GameButton GameButton_MenuItem2;
        private Toggle Toggle_MenuItem3;
        private GameButton GameButton_MenuItem3;
        private Toggle Toggle_MenuItem4;
        private GameButton GameButton_MenuItem4;
        private TextMeshProUGUI Text_Floor;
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
        public GameObject BlessItem;
        public GameObject Rect_BlessContent;
        #endregion

        /// <summary>
        /// Selected tab, 1 to 4: 1 levels, 2 ranking, 3 rewards, 4 help. It keeps its value between
        /// openings of the same instance unless OpenData sees a different event id and resets it to
        /// 1.
        /// </summary>
        private int m_MenuIndex = 1;
        /// <summary>
        /// Fallback cap for tower energy; OnData replaces it with CommonUtil.GetMaxBTEnergy()
        /// before anything reads it.
        /// </summary>
        int maxBtEnergy = 10;
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// Last event state read from m_QuestInfo.CurBTState; SetBTRaceState and SetEndTime both
        /// overwrite it, and UpdateMenuState branches on it.
        /// </summary>
        private BabylonTowerState m_BTState;
        private GameButton GameButton_Bless;
        private RectTransform blessBgRect;
        public RectTransform BlessContentRect;
        private List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();
        private UIMask uiMask;
        /// <summary>
        /// Index the level list scrolls to in UpdateLevelData: the first unlocked level minus
        /// three, clamped to 0.
        /// </summary>
        private int curOpenIndex;


        /// <summary>
        /// Locked level rows currently built, keyed by list index, used only to find the first row
        /// with a blessing for guide 1160002. UpdateLevelData clears it before each refresh so
        /// stale rows from recycled items are dropped.
        /// </summary>
        private Dictionary<int, BabylonTowerLevelItemScript> levelDict = new Dictionary<int, BabylonTowerLevelItemScript>();

        #region 排行榜相关
        /// <summary>
        /// Minimum seconds between ranking requests from SendBTRanking; the default 5 is replaced
        /// in OnData by the configured value.
        /// </summary>
        private int btToggleRequestRankInterval = 5;
        /// <summary>
        /// Pool of blessing icons reused by index across SetBlessItems runs; it only grows until
        /// ClearAllBlessItem empties it on close.
        /// </summary>
        private List<BabylonTopBlessItemScript> _cacheBlessItems = new List<BabylonTopBlessItemScript>();
        /// <summary>
        /// Per-rank text materials for ranks 1, 2, 3 and everything else, each a copy made with new
        /// Material in Init.
        /// </summary>
        private Material firstMaterial;
        private Material secondMaterial;
        private Material thirdMaterial;
        private Material fourthMaterial;
        #endregion

        #region 赛事奖励相关
        private RectTransform RectTransform_Level;
        private RectTransform RectTransform_Rank;
        private RectTransform RectTransform_Awards;
        private RectTransform RectTransform_Help;
        /// <summary>
        /// Reference to the model's reward list taken in UpdateAwardData; rows read the model list
        /// directly.
        /// </summary>
        private List<DRankRewardInfo> m_BtRankRewardInfos = new List<DRankRewardInfo>();
        #endregion

        private bool m_RewardDelay = false;

        /// <summary>
        /// Turns on periodic rank polling in RequestBTRanking once the event is within
        /// BTRequestTime of its end; only OpenRankData turns it off.
        /// </summary>
        private bool m_IsRequest = false;
        /// <summary>
        /// Unscaled time of the last periodic rank request; tab 2 selection resets it to now so
        /// polling waits a full interval after switching.
        /// </summary>
        private float m_RequestTime = 0f;
        /// <summary>
        /// Seconds between periodic rank requests, copied from the event in OpenRankData.
        /// </summary>
        private int m_RequestIntervalTime = 0;

        /// <summary>
        /// Runs once per window instance: child lookup must finish in Init before InitData touches
        /// the scroll lists it found.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Init();
            InitData();
        }

        /// <summary>
        /// btToggleRequestRankInterval and m_QuestInfo are set before OpenData because its first
        /// SendBTRanking call reads both.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            btToggleRequestRankInterval = BTToggleRequestIntervalTime;
            m_QuestInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;

            maxBtEnergy = CommonUtil.GetMaxBTEnergy();


            OpenData();
        }

        IEnumerator CalculateListHeight1()
        {
            yield return new WaitForEndOfFrame();
            if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                RectTransform listRect = mListReferenceObj.GetComponent<RectTransform>();
                RectTransform infoListRect = LoopListView_Level.GetComponent<RectTransform>();
                infoListRect.sizeDelta = new Vector2(infoListRect.sizeDelta.x, listRect.rect.height);

                RectTransform rankListRect = LoopListView_Rank.GetComponent<RectTransform>();
                rankListRect.sizeDelta = new Vector2(rankListRect.sizeDelta.x, listRect.rect.height);

                RectTransform awardsListRect = LoopListView_Awards.GetComponent<RectTransform>();
                awardsListRect.sizeDelta = new Vector2(awardsListRect.sizeDelta.x, listRect.rect.height);
            }
          
        }

        /// <summary>
        /// Unless the screen aspect flag IsEnlargeWidth is set, stretches the level, rank and award
        /// lists to the height of the List_Ref object while keeping their widths. It is run from
        /// OnLaterOpen, when List_Ref has its final size.
        /// </summary>
        private void CalculateListHeight()
        {
            if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                RectTransform listRect = mListReferenceObj.GetComponent<RectTransform>();
                RectTransform infoListRect = LoopListView_Level.GetComponent<RectTransform>();
                infoListRect.sizeDelta = new Vector2(infoListRect.sizeDelta.x, listRect.rect.height);

                RectTransform rankListRect = LoopListView_Rank.GetComponent<RectTransform>();
                rankListRect.sizeDelta = new Vector2(rankListRect.sizeDelta.x, listRect.rect.height);

                RectTransform awardsListRect = LoopListView_Awards.GetComponent<RectTransform>();
                awardsListRect.sizeDelta = new Vector2(awardsListRect.sizeDelta.x, listRect.rect.height);
            }
        }

        /// <summary>
        /// Listeners are added before UpdateView so later notifications land on a window that is
        /// already filled. The bless and time layout coroutines are restarted after
        /// StopAllCoroutine, as OnUpdateBtBlessList also does.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();


            StopAllCoroutine();
            StartCoroutine(SetBlessItems());
            StartCoroutine(ResetTimeWidth ());
        }
        /// <summary>
        /// Rebuilds the inner time row first and, a frame later, its background, so the background
        /// is laid out around the already resized text and icon.
        /// </summary>
        private IEnumerator ResetTimeWidth ()
        {
            yield return new WaitForEndOfFrame ();
            LayoutRebuilder.ForceRebuildLayoutImmediate (TimeLayoutRect);
            yield return new WaitForEndOfFrame ();
            LayoutRebuilder.ForceRebuildLayoutImmediate (TimeBgRect);
        }
        /// <summary>
        /// On drift-screen devices the DriftScreenBottomHelper is added only once to the view root
        /// and reused on later opens; then the list heights are fitted.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if(SDKManager.Instance.IsDriftScreen)
            {
                var helper =base.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if(helper==null)
                {
                    helper= base.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }
            CalculateListHeight();
        }

        protected override bool IsFullScreen
        {
            get { return true;}
        }

        /// <summary>
        /// Teardown mirrors OnOpen: subscriptions added in AddListener are removed here, and the
        /// blessing pool is emptied together with its objects.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            OnCloseClearRes();
            ClearAllBlessItem();
            RemoveListener();

            //1160002引导,拉到的当前item會有遮罩會有问题。这里主动重置遮罩
            uiMask.ClearRange();
        }

        /// <summary>
        /// Child paths are fixed; each menu button is the Background child of its toggle, so the
        /// toggle must be found first. The four RectTransform_ fields are read last because they
        /// come from the Rect_ objects found above.
        /// </summary>
        private void Init()
        {
            mListReferenceObj = FindChild("List_Ref");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Image_PveEnergyIcon = FindChildComponent<Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            Text_PveEnergyCountDown = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Text_PveEnergyCountDown");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Image_Bg  = FindChildComponent<Image>("Rect_Top/Image_Bg");
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            TimeBgRect = FindChildComponent<RectTransform> ("Rect_Top/Rect_Time/Image_Bg");
            TimeLayoutRect = FindChildComponent<RectTransform> ("Rect_Top/Rect_Time/Image_Bg/Layout_Time");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            GameButton_MenuItem1 = FindChildComponent<GameButton>("Background", Toggle_MenuItem1.gameObject);
            Toggle_MenuItem2 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item2");
            GameButton_MenuItem2 = FindChildComponent<GameButton>("Background", Toggle_MenuItem2.gameObject);
            Toggle_MenuItem3 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item3");
            GameButton_MenuItem3 = FindChildComponent<GameButton>("Background", Toggle_MenuItem3.gameObject);
            Toggle_MenuItem4 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item4");
            GameButton_MenuItem4 = FindChildComponent<GameButton>("Background", Toggle_MenuItem4.gameObject);
            Text_Floor = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Master/Value");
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
            Text_Help = FindChildComponent<TextMeshProUGUI>("Rect_Help/Text");
            Rect_BlessContent = FindChild("Rect_Level/Image/Rect_Buff/Content");
            BlessItem =FindChild("Rect_Level/Image/Rect_Buff/item");
            GameButton_Bless=FindChildComponent<GameButton>("Rect_Level/Image");
            blessBgRect = FindChildComponent<RectTransform>("Rect_Level/Image");
            BlessContentRect= FindChildComponent<RectTransform>("Rect_Level/Image/Rect_Buff/Content");
            uiMask = FindChildComponent<UIMask>("Rect_Rank/Viewport");

            // Each loaded material is copied with new Material, so the rank rows use these copies
            // rather than the loaded assets.
            firstMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            secondMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            thirdMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            fourthMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));

            RectTransform_Level = Rect_Level.GetComponent<RectTransform>();
            RectTransform_Rank = Rect_Rank.GetComponent<RectTransform>();
            RectTransform_Awards = Rect_Awards.GetComponent<RectTransform>();
            RectTransform_Help = Rect_Help.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Each list starts with zero items and its row builder callback. The isListViewInited
        /// guards keep a list from being set up twice; real counts are set later by the Update*Data
        /// methods.
        /// </summary>
        private void InitData()
        {
            if (!LoopListView_Level.isListViewInited)
            {
                LoopListView_Level.InitListView(0, OnLevelItemByIndex, CommonUtil.GetSuperListViewInitParam());
            }

            if (!LoopListView_Rank.isListViewInited)
            {
                LoopListView_Rank.InitListView(0, OnRankItemByIndex, CommonUtil.GetSuperListViewInitParam());
            }

            if (!LoopListView_Awards.isListViewInited)
            {
                LoopListView_Awards.InitListView(0, OnAwardItemByIndex, CommonUtil.GetSuperListViewInitParam());
            }
        }

        /// <summary>
        /// Must stay paired with RemoveListener: OnUpdate is a C# event, so a second += without a
        /// -= would make the tick run twice per frame. The main UI is notified with false here and
        /// with true on removal.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_Bless.onEnableClick.AddListener(OnBlessListClick);
            GameButton_MenuItem1.onEnableClick.AddListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.AddListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.AddListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.AddListener(OnMenuItemClick4);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateMyBTRank, OnUpdateMyBTRank);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateBTRank, OnUpdateBTRank);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateBTBlessList, OnUpdateBtBlessList);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, false);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_Bless.onEnableClick.RemoveListener(OnBlessListClick);
            GameButton_MenuItem1.onEnableClick.RemoveListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.RemoveListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.RemoveListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.RemoveListener(OnMenuItemClick4);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateMyBTRank, OnUpdateMyBTRank);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateBTRank, OnUpdateBTRank);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateBTBlessList, OnUpdateBtBlessList);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, true);
        }

        #region Opendata after updateData backData 
        /// <summary>
        /// Sends a throttled rank request, then, for a new event id compared with the one saved in
        /// PlayerPrefs, stores that id and resets the tab to 1. It loads the level list and resets
        /// the rank polling state; UpdateData then picks and refreshes the tab. With a null event
        /// only UpdateData runs, and its SetBTRaceState hides the window.
        /// </summary>
        private void OpenData()
        {
            SendBTRanking();

            int curQuestId = PlayerPrefs.GetInt("Window_BabylonTowerInfoScript_OpenData", 0);
            if (m_QuestInfo != null)
            {
                if(curQuestId!=m_QuestInfo.Id)
                {
                    PlayerPrefs.SetInt("Window_BabylonTowerInfoScript_OpenData",m_QuestInfo.Id);
                    m_MenuIndex = 1;
                }

                m_QuestLevelInfos = m_QuestInfo.GetBTQuestLevelInfoList();
                OpenRankData();
            }
            UpdateData();
        }

        /// <summary>
        /// Per-frame tick that only works on frames whose frameCount is a multiple of 30, so at 60
        /// frames per second it runs about twice a second. State is read first because
        /// RequestBTRanking and SetEndTime depend on the flags and state it sets.
        /// </summary>
        private void OnUpdate()
        {
            int count =30;
            if (UnityEngine.Time.frameCount % count != 0)
            {
                return;
            }
            SetBTRaceState();
            RequestBTRanking();
            SetEndTime();
            UpdateBTEnergyCd();
        }

        private void UpdateData()
        {
            SetBTRaceState();
            UpdateMenuState();
        }
       
        /// <summary>
        /// Header refresh: gem count, energy as "current/max", title text and colors, time text,
        /// and the player's floor, rank and score.
        /// </summary>
        private void UpdateView()
        {
            InitTokenUI();
            Text_PveEnergy.text = string.Format("{0}/{1}",PlayerModel.Instance.BTEnergy, maxBtEnergy);
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.BabylonTower)
                {
                    if(m_QuestInfo.ConfMonthShow!=null)
                    {
                        // Top two gradient corners use nameColor1 and bottom two nameColor2,
                        // giving a vertical gradient; nameColor3 becomes the outline.
                        Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                        Text_Title.outlineColor =CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                    }
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            SetEndTime();
            UpdateMyFloor();
            UpdateMyRank();
            UpdateMyScore();
        }

        /// <summary>
        /// Shows the energy refill countdown only while energy is below the cap, otherwise clears
        /// it. Last_BTEnergy_Time is divided by 1000 before subtracting CurrentTimestamp, so
        /// 1,000,300,000 with a timestamp of 1,000,000 gives 300 for ToTimeText4.
        /// </summary>
        public void UpdateBTEnergyCd()
        {
            if (PlayerModel.Instance.BTEnergy < maxBtEnergy)
            {
                int leftTime = (int)(PlayerModel.Instance.Last_BTEnergy_Time / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                Text_PveEnergyCountDown.text = TimeHelper.ToTimeText4(leftTime);
            }
            else
            {
                Text_PveEnergyCountDown.text = "";
            }
        }

        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// During AwardIng and AwardEnd the level tab is disabled and grayed, and if it was
        /// selected the window moves to the ranking tab; the other three tabs are always enabled.
        /// Otherwise the stored tab is reselected, which also refreshes its content.
        /// </summary>
        private void UpdateMenuState()
        {
            GameButton_MenuItem1.SetButtonEnable(m_BTState != BabylonTowerState.AwardEnd && m_BTState != BabylonTowerState.AwardIng);
            ShaderManager.SetEffect(GameButton_MenuItem1.transform, m_BTState != BabylonTowerState.AwardEnd && m_BTState != BabylonTowerState.AwardIng ? ShaderType.Normal : ShaderType.Grayscale);
            GameButton_MenuItem2.SetButtonEnable(true);
            GameButton_MenuItem3.SetButtonEnable(true);
            GameButton_MenuItem4.SetButtonEnable(true);
            if (m_BTState == BabylonTowerState.AwardEnd || m_BTState == BabylonTowerState.AwardIng)
            {
                if (m_MenuIndex == 1)
                {
                    SetMenuState(2);
                    return;
                }
                SetMenuState(m_MenuIndex);
            }
            else
            {
                SetMenuState(m_MenuIndex);
            }
        }

        /// <summary>
        /// Shows one panel by setting its x to 0 and moving the other three to x -2000, all at the
        /// level panel's y. Hidden panels are moved off screen, not deactivated; only the shown one
        /// is set active. An index outside 1 to 4 turns every toggle off and moves nothing.
        /// </summary>
        void SetMenuState(int menuIndex)
        {
            m_MenuIndex = menuIndex;
            Toggle_MenuItem1.isOn = m_MenuIndex == 1;
            Toggle_MenuItem2.isOn = m_MenuIndex == 2;
            Toggle_MenuItem3.isOn = m_MenuIndex == 3;
            Toggle_MenuItem4.isOn = m_MenuIndex == 4;
            switch (m_MenuIndex)
            {
                case 1:
                    RectTransform_Level.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    Rect_Level.SetActive(true);
                    break;
                case 2:
                    RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    Rect_Rank.SetActive(true);
                    break;
                case 3:
                    RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    Rect_Awards.SetActive(true);
                    break;
                case 4:
                    RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    Rect_Help.SetActive(true);
                    break;
            }
            UpdateShowData();
        }

        /// <summary>
        /// Refreshes only the selected tab. Tab 1 also asks for rankings through the throttled
        /// SendBTRanking. Tab 2 stamps m_RequestTime so RequestBTRanking waits a full interval, and
        /// redraws from cached model data. Tab 4 has nothing to refresh.
        /// </summary>
        void UpdateShowData()
        {
            switch (m_MenuIndex)
            {
                case 1:
                    UpdateLevelData();
                    SendBTRanking();

                    break;
                case 2:
                    m_RequestTime = Time.unscaledTime;
                    UpdateRankData();
                    break;
                case 3:
                    UpdateAwardData();
                    break;
                case 4:
                    break;
            }
        }

        /// <summary>
        /// Floor, score and rank texts share one rule: a positive value is shown with "N0"
        /// grouping, for example 12345 as "12,345" under an English culture, and zero or less shows
        /// "-". With no event the text is left unchanged.
        /// </summary>
        private void UpdateMyFloor()
        {
            if (m_QuestInfo != null)
            {
                int floor = HotSingleton<BabylonTowerModel>.Instance.curFloor;
                if (floor > 0)
                {
                    Text_Floor.text = floor.ToString("N0");
                }
                else
                {
                    Text_Floor.text = "-";
                }
            }
        }

        private void UpdateMyScore()
        {
            if (m_QuestInfo != null)
            {
                int score = HotSingleton<BabylonTowerModel>.Instance.curScore;
                if (score > 0)
                {
                    Text_Score.text = score.ToString("N0");
                }
                else
                {
                    Text_Score.text = "-";
                }
            }
        }

        private void UpdateMyRank()
        {
            if (m_QuestInfo != null)
            {
                int rank = HotSingleton<BabylonTowerModel>.Instance.selfRank;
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
        /// Applies the current event state: Ready and AwardEnd show the time row. Open turns on
        /// rank polling once now is at or past EndTime/1000 minus BTRequestTime; with an end of
        /// 10,000 and 600 that is from 9,400. End, or no event at all, hides the window.
        /// </summary>
        private void SetBTRaceState()
        {
            if (m_QuestInfo != null)
            {
                m_BTState = m_QuestInfo.CurBTState;

                int curTimestamp = PlayerInfoModel.Instance.CurrentTimestamp;
                int endTime = (int)(m_QuestInfo.EndTime / 1000);

                if (m_BTState == BabylonTowerState.Ready)
                {
                    Rect_Time.SetActive(true);
                }
                else if (m_BTState == BabylonTowerState.Open)
                {
                    int requestTime = m_QuestInfo.BTRequestTime;
                    if (endTime - requestTime <= curTimestamp)
                    {
                        m_IsRequest = true;
                    }
                }
                else if (m_BTState == BabylonTowerState.AwardIng)
                {
                    m_RewardDelay = true;
                }
                else if (m_BTState == BabylonTowerState.AwardEnd)
                {
                    m_RewardDelay = false;
                    Rect_Time.SetActive(true);
                    // When the awards phase ends while the level tab is still selected,
                    // UpdateMenuState moves the window to the ranking tab.
                    if (m_MenuIndex == 1)
                    {
                        UpdateMenuState();
                    }
                }
                else
                {
                    if (m_BTState == BabylonTowerState.End)
                    {
                        this.Hide();
                    }
                }
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Fills the time row from the event state. While Open it shows the localized prefix plus
        /// the seconds left until EndTime/1000; once that goes negative the last text stays.
        /// AwardIng and AwardEnd hide the clock icon and show a fixed localized status line.
        /// </summary>
        private void SetEndTime()
        {
            if (m_QuestInfo != null)
            {
                m_BTState = m_QuestInfo.CurBTState;
                if (m_BTState == BabylonTowerState.Open)
                {
                    int curTimestamp = PlayerInfoModel.Instance.CurrentTimestamp;
                    int startTime = (int)(m_QuestInfo.StartTime / 1000);
                    int endTime = (int)(m_QuestInfo.EndTime / 1000);
                    int leftTime = endTime - curTimestamp;
                    if (leftTime >= 0)
                    {
                        Image_Time.gameObject.SetActive(true);
                        Text_Time.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("event_quest_end_time_001"), TimeHelper.ToTimeText4(leftTime));
                    }
                }
                else if (m_BTState == BabylonTowerState.AwardIng)
                {
                    Image_Time.gameObject.SetActive(false);
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
                }
                else if (m_BTState == BabylonTowerState.AwardEnd)
                {
                    Image_Time.gameObject.SetActive(false);
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_001");
                }
            }

        }

        /// <summary>
        /// Coroutine that fills the blessing strip. The button is shown only when the model has at
        /// least one buff. Every pooled icon is hidden first, then one is reused or created per
        /// distinct buff, so duplicates in curBuffList appear once and leftover icons stay hidden.
        /// </summary>
        private IEnumerator SetBlessItems()
        {
            if (HotSingleton<BabylonTowerModel>.Instance.curBuffList.Count > 0)
            {
                GameButton_Bless.gameObject.SetActive(true);
            }
            else
            {
                GameButton_Bless.gameObject.SetActive(false);
            }

            foreach (var item in _cacheBlessItems)
            {
                item.gameObject.SetActive(false);
            }
            var inforlist = HotSingleton<BabylonTowerModel>.Instance.curBuffList.Distinct().ToList ();
            for (int i = 0; i < inforlist.Count; i++)
            {
                BabylonTopBlessItemScript itemscript = null;
                if (i >= _cacheBlessItems.Count)
                {
                    itemscript = BabylonTopBlessItemScript.GetByComponent(UGUIHelper.AddChild(Rect_BlessContent, BlessItem).gameObject);
                    itemscript.gameObject.SetActive(true);
                    _cacheBlessItems.Add(itemscript);
                }
                else
                {
                    itemscript = _cacheBlessItems[i];
                    itemscript.gameObject.SetActive(true);
                }
                itemscript.SetItemData(inforlist[i], i,()=>{ OnBlessListClick();});
            }

            // Waits a frame so the content layout has its new width, then makes the background 310
            // wider than the content. A second frame later it rebuilds the background layout.
            yield return new WaitForEndOfFrame();
              blessBgRect.sizeDelta = new Vector2(BlessContentRect.sizeDelta.x+310,blessBgRect.sizeDelta.y);
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(blessBgRect);
        }
        /// <summary>
        /// The pool list is cleared together with destroying the content's children, so the next
        /// SetBlessItems creates fresh icons instead of reusing destroyed ones.
        /// </summary>
        private void ClearAllBlessItem()
        {
            _cacheBlessItems.Clear();
            UnityUtil.DestoryAllChild(Rect_BlessContent.transform);
        }

        /// <summary>
        /// levelDict is cleared before the count is set so that only rows built in this refresh are
        /// in it. For example, if the first unlocked level is at index 7, the list scrolls to 4; at
        /// index 3 or below it scrolls to 0. With no levels CalMoveIndex gives -1, which also maps
        /// to 0. The guide check then runs over the rows the list just built.
        /// </summary>
        private void UpdateLevelData()
        {
            levelDict.Clear();

            LoopListView_Level.SetListItemCount(m_QuestLevelInfos.Count);
            LoopListView_Level.RefreshAllShownItem();

            curOpenIndex = CalMoveIndex();
            curOpenIndex = curOpenIndex < 4 ? 0 : curOpenIndex - 3;
            LoopListView_Level.MovePanelToItemIndex(curOpenIndex, 0f);

            SetGuide1160002();

            GuideManager.Instance.SetAccwiz(1160001, null);
        }

        /// <summary>
        /// Only while guide 1160002 is unfinished: sorts the recorded row indexes ascending and
        /// puts the guide on the first locked row that holds a blessing, stopping there.
        /// </summary>
        private void SetGuide1160002()
        {
            if (!GuideManager.Instance.IsCompleteAccwiz(1160002))
            {
                var keys = new List<int>();
                keys.AddRange(levelDict.Keys);
                keys.Sort();
                foreach (var item in keys)
                {
                    BabylonTowerLevelItemScript itemScript = null;
                    if (levelDict.TryGetValue(item, out itemScript))
                    {
                        if (itemScript.isContainBless())
                        {
                            itemScript.SetGudieObj();
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Row builder for the level list. An index outside the level list returns null. Unlocked
        /// levels use the Item2 template, and clicking one opens team editing with this window's id
        /// and Data. All other states use the Item template with an empty click action and are
        /// recorded in levelDict while guide 1160002 is unfinished.
        /// </summary>
        private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
            {
                return null;
            }

            LoopListViewItem2 item = null;
            QuestLevelInfo levelInfo = m_QuestLevelInfos[index];
            if (HotSingleton<BabylonTowerModel>.Instance.GetLevelState(levelInfo) == QuestLevelState.Unlock)
            {
                item = listView.NewListViewItem("Item2");
                BabylonTowerLevelItemScript2 levelItemScript2 = BabylonTowerLevelItemScript2.GetByComponent (item.gameObject);
                levelItemScript2.SetData(m_QuestInfo, levelInfo, () =>
                {
                    HotSingleton<QuestMapModel>.Instance.WindowEditTeamBabylonTower(WindowID.WindowID_BabylonInfo, Data, m_QuestInfo.Id, levelInfo.Id);
                }, index);

                // The row at index 0, when unlocked, clears guide 1160001 and carries the guide
                // object instead.
                if (index ==0)
                {
                    GuideManager.Instance.Remove (1160001);
                    if (null != levelItemScript2)
                        levelItemScript2.SetGudieObj ();
                }
            }
            else
            {
                item = listView.NewListViewItem("Item");
                BabylonTowerLevelItemScript levelItemScript = BabylonTowerLevelItemScript.GetByComponent(item.gameObject);
                levelItemScript.SetData(m_QuestInfo, levelInfo, () =>
                {
                }, index);

                if (!GuideManager.Instance.IsCompleteAccwiz(1160002))
                {
                    // A recycled index replaces its old entry instead of throwing on a duplicate
                    // key.
                    if (levelDict.ContainsKey(index))
                    {
                        levelDict[index] = levelItemScript;
                    }
                    else
                    { 
                        levelDict.Add(index, levelItemScript);
                    }
                }


            }

            return item;
        }

        /// <summary>
        /// Returns the index of the first unlocked level, or the last index when none is unlocked,
        /// which is -1 for an empty list.
        /// </summary>
        public int CalMoveIndex()
        {
            int moveIndex = -1;
            for (int i = 0; i < m_QuestLevelInfos.Count; i++)
            { 
                if (HotSingleton<BabylonTowerModel>.Instance.GetLevelState(m_QuestLevelInfos[i]) == QuestLevelState.Unlock)
                {
                    moveIndex = i;
                    break;
                }
            }

            if (moveIndex < 0)
            {
                moveIndex = m_QuestLevelInfos.Count - 1;
            }
            return moveIndex;
        }

        /// <summary>
        /// Resets rank polling and throttle timestamps for a freshly opened event. Zeroing
        /// m_SendBTRanking makes the next SendBTRanking compare against the full app run time, so
        /// it sends once unscaledTime reaches the interval.
        /// </summary>
        private void OpenRankData()
        {
            m_RewardDelay = false;
            m_IsRequest = false;
            m_RequestTime = 0;
            m_RequestIntervalTime = m_QuestInfo.BTRequestIntervalTime;
            m_SendBTRankTime = 0;
            m_SendBTRanking = 0;
        }

        /// <summary>
        /// Only redraws while the ranking tab is selected. If the model's row count is unchanged
        /// the visible rows are refreshed in place, otherwise the list is resized to the new count.
        /// </summary>
        private void UpdateRankData()
        {
            if (m_MenuIndex != 2)
            {
                return;
            }
            if (m_QuestInfo != null)
            {
                LoopListView_Rank.ClearSnapData();
                if (LoopListView_Rank.ItemTotalCount == HotSingleton<BabylonTowerModel>.Instance.mBTRankDataList.Count)
                {
                    LoopListView_Rank.RefreshAllShownItem();
                }
                else
                {
                    LoopListView_Rank.SetListItemCount(HotSingleton<BabylonTowerModel>.Instance.mBTRankDataList.Count);
                }
            }
        }

        /// <summary>
        /// Row builder for rankings. The UI mask is disabled while the row is filled, then
        /// re-enabled and told to refresh its range. Ranks 1 to 3 get their own materials and all
        /// other ranks, including 0, share the fourth. Clicking a row opens the player info window
        /// for that entry's id as a non-robot.
        /// </summary>
        private LoopListViewItem2 OnRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<BabylonTowerModel>.Instance.mBTRankDataList.Count)
            {
                return null;
            }
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            BabylonTowerRankItemScript rankItemScript = BabylonTowerRankItemScript.GetByComponent(item.gameObject);
            DHumanBabelRankingInfo btRankingInfo = HotSingleton<BabylonTowerModel>.Instance.mBTRankDataList[index];
            Material m = null;
            switch (btRankingInfo.ranking)
            {
                case 1:
                    m = firstMaterial;
                    break;
                case 2:
                    m = secondMaterial;
                    break;
                case 3:
                    m = thirdMaterial;
                    break;
                default:
                    m = fourthMaterial;
                    break;
            }
            rankItemScript.SetData(m_QuestInfo, btRankingInfo, m, () =>
            {
                LogUtil.LogFormat("#BT# OnRankItemByIndex : {0}", index);
                var param = new Window_RaidPlayerInfo.Param
                {
                    targetId = btRankingInfo.id,
                    isRobot = false,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBabylonTower
                };
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, param);
            });

            uiMask.enabled = true;
            uiMask.RefreshRange();

            return item;
        }


        private float m_SendBTRankTime = 0;
        /// <summary>
        /// Reads the TOWER_QUEST_RANK_INTERVAL constant as whole seconds. A missing entry gives 0,
        /// which lets every SendBTRanking call through; a non-numeric value makes int.Parse throw.
        /// </summary>
        public int BTToggleRequestIntervalTime
        { get{
                ConfConstants conf = ConfConstants.Get("TOWER_QUEST_RANK_INTERVAL");
                if (conf != null)
                {
                    return int.Parse(conf.value);
                }
                return 0;
            } }

        float m_SendBTRanking = 0;
        /// <summary>
        /// Throttled rank request: it needs an event and at least btToggleRequestRankInterval
        /// seconds of unscaled time since the last send. With an interval of 5, a call 3 seconds
        /// after the previous send does nothing.
        /// </summary>
        void SendBTRanking()
        {
            if (m_QuestInfo != null && (Time.unscaledTime - m_SendBTRanking) >= btToggleRequestRankInterval)
            {
                m_SendBTRanking = Time.unscaledTime;
                CSBabelRankInfo info = new CSBabelRankInfo();
                info.activitySN = m_QuestInfo.Id;
                HotNet.Send(info);
            }
        }


        void SendBTRanking2()
        {
            bool sendRequest = false;
            Rect_RankLoading.SetActive(false);
            if ((Time.unscaledTime - m_SendBTRankTime) >= btToggleRequestRankInterval)
            {
                m_SendBTRankTime = Time.unscaledTime;
                sendRequest = true;
            }

            if (HotSingleton<BabylonTowerModel>.Instance.mBTRankDataList.Count <= 0)
            {
                sendRequest = true;
            }
            if (sendRequest)
            {
                Rect_RankLoading.SetActive(true);
                var csInfo = new CSBabelRankInfo();
                csInfo.activitySN = m_QuestInfo.Id;
                HotNet.Send(csInfo);
            }
        }



        /// <summary>
        /// OnUpdateBTRank passes false, which schedules a TimerManager timer whose completion
        /// redraws the rank list and hides the loading object.
        /// </summary>
        private void SetLoadingState(bool show)
        {
            if (!show)
            {
                TimerManager.Add(9, 0.1f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
            }
            else
            {
                Rect_RankLoading.SetActive(false);
            }
        }

        void OnCompleteTimer_HideLoading()
        {
            UpdateRankData();
            Rect_RankLoading.SetActive(false);
        }

        /// <summary>
        /// Periodic polling, checked from the 30-frame tick. It sends only while the ranking tab is
        /// selected and m_IsRequest is set. At least m_RequestIntervalTime seconds of unscaled time
        /// must have passed; with 10, a check at 10.2 seconds sends and restarts the wait.
        /// </summary>
        private void RequestBTRanking()
        {
            if (m_MenuIndex != 2)
            {
                return;
            }
            if (m_IsRequest)
            {
                if ((Time.unscaledTime - m_RequestTime) >= m_RequestIntervalTime)
                {
                    var csInfo = new CSBabelRankInfo();
                    csInfo.activitySN = m_QuestInfo.Id;
                    HotNet.Send(csInfo);
                    m_RequestTime = Time.unscaledTime;
                }
            }

        }

        /// <summary>
        /// Same in-place or resize rule as UpdateRankData, but it runs whatever tab is selected,
        /// and always scrolls back to the first reward.
        /// </summary>
        private void UpdateAwardData()
        {
            m_BtRankRewardInfos = HotSingleton<BabylonTowerModel>.Instance.mBTRankRewardList;
            if (LoopListView_Awards.ItemTotalCount == HotSingleton<BabylonTowerModel>.Instance.mBTRankRewardList.Count)
            {
                LoopListView_Awards.RefreshAllShownItem();
            }
            else
            {
                LoopListView_Awards.SetListItemCount(HotSingleton<BabylonTowerModel>.Instance.mBTRankRewardList.Count);
            }
            LoopListView_Awards.MovePanelToItemIndex(0, 0f);
        }

        /// <summary>
        /// Row builder for rewards. An index outside the model list returns null. Each row gets the
        /// model's reward entry plus the player's own selfRank.
        /// </summary>
        private LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<BabylonTowerModel>.Instance.mBTRankRewardList.Count)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("Item");
            BabylonTowerAwardItemScript awardItemScript = BabylonTowerAwardItemScript.GetByComponent(item.gameObject);
            DRankRewardInfo btRankRewardInfo = HotSingleton<BabylonTowerModel>.Instance.mBTRankRewardList[index];
            awardItemScript.SetData(m_QuestInfo, btRankRewardInfo, HotSingleton<BabylonTowerModel>.Instance.selfRank, () =>
            {
                LogUtil.LogFormat("#BT# OnRankItemByIndex : {0}", index);
            });

            return item;
        }

        /// <summary>
        /// Redraws visible reward rows for rank updates, only while the rewards tab is selected;
        /// the row count is not changed here.
        /// </summary>
        private void UpdateShownAwardData()
        {

            if (m_MenuIndex != 3)
            {
                return;
            }

            LoopListView_Awards.RefreshAllShownItem();
        }

        #endregion

        #region Function

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_BabylonInfo);
        }
        #endregion

        #region ButtonCallBack

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Shows the energy tip 0.7 world units below the energy button.
        /// </summary>
        private void OnPveEnergyClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4005"), LanguageManager.Instance.GetLanguageText("tower_energy_tips_desc"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y-0.7f), 0.5f);
        }

        /// <summary>
        /// The gem tip sits 0.4 left of and 0.7 below the gem button.
        /// </summary>
        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x-0.4f, GameButton_Gem.transform.position.y - 0.7f), 0.5f);
        }
        /// <summary>
        /// Opens the gem shop through WindowMemoryManager, passing this window's id and Data along
        /// with the shop parameters.
        /// </summary>
        private void OnGemAddClick()
        {
            WindowMemoryManager.ShowWindow(WindowID.WindowID_BabylonInfo, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem
            });
        }

        /// <summary>
        /// With buffs, shows the blessing tip horizontally at x 0, level with the button. Without
        /// buffs it shows a general explanation below the button.
        /// </summary>
        private void OnBlessListClick()
        {
            if (HotSingleton<BabylonTowerModel>.Instance.curBuffList.Count > 0)
            {
                TipManager.Instance.ShowBTBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"), new Vector2(0, GameButton_Bless.transform.position.y), 0.5f);
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"), LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"), new Vector2(GameButton_Bless.transform.position.x, GameButton_Bless.transform.position.y - 0.7f), 0.5f);
            }

        }
        /// <summary>
        /// The four tab handlers act only when their toggle is off, so tapping the current tab does
        /// not redo its refresh.
        /// </summary>
        private void OnMenuItemClick1()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick1");
            if (Toggle_MenuItem1.isOn == false)
            {
                SetMenuState(1);
            }
        }

        private void OnMenuItemClick2()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick2");
            if (Toggle_MenuItem2.isOn == false)
            {
                SetMenuState(2);
            }
        }

        private void OnMenuItemClick3()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick3");
            if (Toggle_MenuItem3.isOn == false)
            {
                SetMenuState(3);
            }
        }

        private void OnMenuItemClick4()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick4");
            if (Toggle_MenuItem4.isOn == false)
            {
                SetMenuState(4);
            }
        }

        /// <summary>
        /// Own-rank update: refreshes the header rank and, on the rewards tab, the visible reward
        /// rows.
        /// </summary>
        private void OnUpdateMyBTRank(object value)
        {
            UpdateMyRank();
            UpdateShownAwardData();
        }

        /// <summary>
        /// Full ranking update: redraws the rank list and reward rows and the player's rank. It
        /// then schedules the delayed redraw that hides the loading object.
        /// </summary>
        private void OnUpdateBTRank(object value)
        {
            UpdateRankData();
            UpdateShownAwardData();
            UpdateMyRank();

            SetLoadingState(false);
        }
        /// <summary>
        /// 更新祝福列表
        /// </summary>
        /// <param name="obj"></param>
        private void OnUpdateBtBlessList(object obj)
        {
            // The running blessing coroutine is stopped before a new one starts, the same way
            // OnOpen restarts it.
            StopAllCoroutine();
            StartCoroutine(SetBlessItems());
        }

        #endregion
    }
}
