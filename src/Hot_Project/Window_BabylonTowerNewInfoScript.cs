/*
 * Drives a full-screen tower event window with four tabs: a scrolling list of levels, a ranking
 * list, a reward list and a help page. A header shows gems, tower energy with its refill
 * countdown, the player's floor, score and rank, and the event's remaining time. Quest data comes
 * from QuestMapModel when data is set, while levels, ranks, rewards and blessings are read from
 * the BabylonTowerNewModel singleton; each list pulls its rows through a LoopListView2 callback.
 * Rank requests go to the server through HotNet, throttled by config and quest intervals, and the
 * replies come back as notifications that refresh the lists. A RunTimer update hook, added on open
 * and removed on close, re-checks event state, time text and energy every 30 frames, and can
 * switch tabs or hide the window as the event moves between states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hot_Project.BattleLogic;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace Hot_Project
{
    public class Window_BabylonTowerNewInfoScript : UIWindow
    {
        /// <summary>
        /// Empty object whose height is copied onto the three scrolling lists by
        /// CalculateListHeight.
        /// </summary>
        private GameObject mListReferenceObj;
        private GameButton GameButton_Close;
        private GameButton GameButton_PveEnergy;
        private Image Image_PveEnergyIcon;
        private TextMeshProUGUI Text_PveEnergy;
        private TextMeshProUGUI Text_PveEnergyCountDown;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;

        private GameObject Rect_Top;
        private Image Image_Bg;
        /// <summary>
        /// Runtime copy of the "Rect_Top/Image" object, made in Init and placed behind the other
        /// header children.
        /// </summary>
        private GameObject TempBgObj;
        private Image Image_TempBg;

        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private Image Image_Time;
        private RectTransform TimeBgRect;
        private RectTransform TimeLayoutRect;

        private TextMeshProUGUI Text_Title;
        private Image Image_Title;

        /// <summary>
        /// Selected tab: 1 is levels, 2 is ranks, 3 is rewards and 4 is help, as mapped in
        /// SetMenuState and UpdateShowData. It is an instance field, so it keeps its value between
        /// opens unless OpenData resets it.
        /// </summary>
        private int m_MenuIndex = 1;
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
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// Last event state read from the quest; both SetBTRaceState and SetEndTime overwrite it.
        /// </summary>
        private BabylonTowerState m_BTState;
        /// <summary>
        /// Levels in list order; OnLevelItemByIndex and CalMoveIndex index into this list, so it
        /// must be set before the level list is sized.
        /// </summary>
        private List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();

        /// <summary>
        /// Locked level rows keyed by list index, filled by OnLevelItemByIndex only while the
        /// window guide is incomplete, and read by SetGuide1160002.
        /// </summary>
        Dictionary<int, BabylonTowerNewLevelItemScript> levelDict = new Dictionary<int, BabylonTowerNewLevelItemScript>();

        GameButton GameButton_Bless;
        /// <summary>
        /// Starts at 10 but is replaced in OnData by CommonUtil.GetMaxBTEnergy before it is shown.
        /// </summary>
        int maxBtEnergy = 10;
        private RectTransform blessBgRect;
        public RectTransform BlessContentRect;
        private UIMask uiMask;

        /// <summary>
        /// Row the level list scrolls to, derived in UpdateLevelData from CalMoveIndex.
        /// </summary>
        int curOpenIndex = 0;
        /// <summary>
        /// Minimum seconds between rank requests sent by SendBTRanking; the default 5 is replaced
        /// in OnData by the config value.
        /// </summary>
        int btToggleRequestRankInterval = 5;

        /// <summary>
        /// Window parameter that carries the quest to show.
        /// </summary>
        public struct Param
        {
            public QuestInfo QuestInfo;
        }

        /// <summary>
        /// Bless item views created once and reused by position in SetBlessItems, then dropped in
        /// ClearAllBlessItem when the window closes.
        /// </summary>
        private List<BabylonNewTopBlessItemScript> _cacheBlessItems = new List<BabylonNewTopBlessItemScript>();
        private List<DNewRankRewardInfo> m_BtRankRewardInfos = new List<DNewRankRewardInfo>();

        /// <summary>
        /// Per-window copies of the rank text materials: the first three are used for rankings 1 to
        /// 3, and the fourth is used for every other ranking.
        /// </summary>
        private Material firstMaterial;
        private Material secondMaterial;
        private Material thirdMaterial;
        private Material fourthMaterial;

        private RectTransform RectTransform_Level;
        private RectTransform RectTransform_Rank;
        private RectTransform RectTransform_Awards;
        private RectTransform RectTransform_Help;

        /// <summary>
        /// Set to true while the event is in AwardIng and reset to false in AwardEnd and in
        /// OpenRankData.
        /// </summary>
        private bool m_RewardDelay;
        /// <summary>
        /// Turns on the periodic rank polling in RequestBTRanking once the open event is within the
        /// quest's request window before its end.
        /// </summary>
        private bool m_IsRequest;
        /// <summary>
        /// Unscaled time of the last polled rank request. Entering the rank tab resets it, so
        /// polling waits one full interval after the tab opens.
        /// </summary>
        private float m_RequestTime;
        private int m_RequestIntervalTime;
        /// <summary>
        /// Unscaled time of the last request sent by SendBTRanking2.
        /// </summary>
        private float m_SendBTRankTime;
        /// <summary>
        /// Unscaled time of the last request sent by SendBTRanking, used for its throttle.
        /// OpenRankData sets it to 0.
        /// </summary>
        private float m_SendBTRanking;

        /// <summary>
        /// Init must run before InitData, because InitData uses the list views that Init looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        /// <summary>
        /// Reads the throttle interval, the current quest and the energy cap, then loads the
        /// quest's level data and picks the tab through OpenData.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            btToggleRequestRankInterval = BTToggleRequestIntervalTime;
            m_QuestInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
            maxBtEnergy = CommonUtil.GetMaxBTEnergy();
            OpenData();
        }

        /// <summary>
        /// On layouts that are not widened, each of the three lists keeps its own width and takes
        /// its height from the reference object, so all of them fit the area between the header and
        /// the tab bar.
        /// </summary>
        private void CalculateListHeight()
        { 
            if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                var referenceRectTrans = this.mListReferenceObj.GetComponent<RectTransform>();

                RectTransform rect = LoopListView_Level.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, referenceRectTrans.rect.height);

                RectTransform rankListRect = LoopListView_Rank.GetComponent<RectTransform>();
                rankListRect.sizeDelta = new Vector2(rankListRect.sizeDelta.x, referenceRectTrans.rect.height);

                RectTransform awardListRect = LoopListView_Awards.GetComponent<RectTransform>();
                awardListRect.sizeDelta = new Vector2(awardListRect.sizeDelta.x, referenceRectTrans.rect.height);
            }
        }

        /// <summary>
        /// Listeners are added here and removed in OnClose, so every open has exactly one set.
        /// Coroutines are stopped before the bless refresh starts, so a run left from an earlier
        /// refresh cannot rebuild the same items at the same time.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
            StopAllCoroutine();
            StartCoroutine(SetBlessItems());
            
            StartCoroutine(ResetTimeWidth());
            // Sends false to the main UI here; closing with the button or with back sends true.
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, false);
        }

        /// <summary>
        /// Waits until the frame's text is set, then rebuilds the inner time layout first and the
        /// background second, so the background is sized to the new width of the inner layout.
        /// </summary>
        IEnumerator ResetTimeWidth()
        {
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(TimeLayoutRect);
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(TimeBgRect);

        }

        /// <summary>
        /// Runs after opening, so the reference object's rect is already laid out when the list
        /// heights copy it.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }

            CalculateListHeight();
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        /// <summary>
        /// Destroys the bless item views so the next open builds them again, and removes the
        /// listeners that OnOpen added.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            OnCloseClearRes();
            ClearAllBlessItem();
            RemoveListener();
            uiMask.ClearRange();
        }

        /// <summary>
        /// Looks up every child widget by its path under the window root; a renamed child in the
        /// prefab leaves the matching field null.
        /// </summary>
        private void Init()
        {
            mListReferenceObj = FindChild("List_Ref");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Image_Bg = FindChildComponent<Image>("Rect_Top/Image_Bg");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Image_PveEnergyIcon = FindChildComponent<Image>("Rect_Top/Rect_PveEnergy/Image_PveEnergyIcon");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            Text_PveEnergyCountDown = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Text_PveEnergyCountDown");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");

            Rect_Top = FindChild("Rect_Top");
            GameObject tempObj = FindChild("Rect_Top/Image");
            // Clones the header image into Rect_Top, moves the clone first among its siblings so
            // it renders behind them, and sets its height to 630 while keeping its width.
            TempBgObj = GameObject.Instantiate(tempObj, this.Rect_Top.transform, false);
            if (TempBgObj != null)
            {
                TempBgObj.name = @"Image_TempBg";
                TempBgObj.transform.SetAsFirstSibling();
                Image_TempBg = FindChildComponent<Image>("Rect_Top/Image_TempBg");
                if (Image_TempBg != null)
                {
                    RectTransform rTransform = Image_TempBg.GetComponent<RectTransform>();
                    rTransform.sizeDelta = new Vector2(rTransform.sizeDelta.x, 630);
                }
            }

            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");
            TimeBgRect = FindChildComponent<RectTransform>("Rect_Top/Rect_Time/Image_Bg");
            TimeLayoutRect = FindChildComponent<RectTransform>("Rect_Top/Rect_Time/Image_Bg/Layout_Time");

            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");

            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            // Each tab's click is handled by the GameButton on the toggle's "Background" child,
            // not by the toggle's own value change.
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
            BlessItem = FindChild("Rect_Level/Image/Rect_Buff/item");
            GameButton_Bless = FindChildComponent<GameButton>("Rect_Level/Image");
            blessBgRect = FindChildComponent<RectTransform>("Rect_Level/Image");
            BlessContentRect = FindChildComponent<RectTransform>("Rect_Level/Image/Rect_Buff/Content");
            uiMask = FindChildComponent<UIMask>("Rect_Rank/Viewport");

            // new Material makes a copy of each loaded material, so changes to these copies do not
            // reach the shared assets.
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
        /// Shared recycle and creation distances for all three lists. Each list is initialised once
        /// with zero rows, and rows are added later by SetListItemCount.
        /// </summary>
        private void InitData()
        {
            LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
            param.mDistanceForRecycle0 = 500f;
            param.mDistanceForNew0 = 400f;
            param.mDistanceForRecycle1 = 5600f;
            param.mDistanceForNew1 = 5500f;
            param.mItemDefaultWithPaddingSize = 30;
            if (!LoopListView_Level.isListViewInited)
                LoopListView_Level.InitListView(0, OnLevelItemByIndex, param);
            if (!LoopListView_Rank.isListViewInited)
                LoopListView_Rank.InitListView(0, OnRankItemByIndex, param);
            if (!LoopListView_Awards.isListViewInited)
                LoopListView_Awards.InitListView(0, OnAwardItemByIndex, param);
        }

        /// <summary>
        /// Every handler added here has a matching removal in RemoveListener; anything added here
        /// without one would run twice after the next open.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += this.OnUpdate;
            GameButton_Close.onEnableClick.AddListener(this.OnCloseClick);
            GameButton_PveEnergy.onEnableClick.AddListener(this.OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(this.OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(this.OnGemAddClick);
            GameButton_Bless.onEnableClick.AddListener(this.OnBlessListClick);
            GameButton_MenuItem1.onEnableClick.AddListener(this.OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.AddListener(this.OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.AddListener(this.OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.AddListener(this.OnMenuItemClick4);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateMyBTRank, OnUpdateMyBTRank);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateNewBTRank, OnUpdateBTRank);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateNewBTBlessList, OnUpdateBtBlessList);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= this.OnUpdate;
            GameButton_Close.onEnableClick.RemoveListener(this.OnCloseClick);
            GameButton_PveEnergy.onEnableClick.RemoveListener(this.OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(this.OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(this.OnGemAddClick);
            GameButton_Bless.onEnableClick.RemoveListener(this.OnBlessListClick);
            GameButton_MenuItem1.onEnableClick.RemoveListener(this.OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.RemoveListener(this.OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.RemoveListener(this.OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.RemoveListener(this.OnMenuItemClick4);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateMyBTRank, OnUpdateMyBTRank);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateNewBTRank, OnUpdateBTRank);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateNewBTBlessList, OnUpdateBtBlessList);
        }

        /// <summary>
        /// PlayerPrefs keeps the last quest id shown. A new quest id switches the window to the
        /// level tab and stores the new id; the same id keeps the tab from before. SendBTRanking
        /// runs before OpenRankData resets the throttle and polling fields.
        /// </summary>
        private void OpenData()
        {
            SendBTRanking();

            int btNewId = PlayerPrefs.GetInt("Window_BabylonTowerNewInfoScript_OpenData", 0);
            if (m_QuestInfo != null)
            {
                if (btNewId != m_QuestInfo.Id)
                {
                    PlayerPrefs.SetInt("Window_BabylonTowerNewInfoScript_OpenData", m_QuestInfo.Id);
                    m_MenuIndex = 1;
                }
                m_QuestLevelInfos = m_QuestInfo.GetBTQuestLevelInfoList();
                OpenRankData();
            }
            UpdateData();
        }

        /// <summary>
        /// Runs once every 30 frames, which is twice a second at 60 fps, to keep the state, time
        /// and energy text current and to poll ranks.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 30 != 0)
                return;
            SetBTRaceState();
            RequestBTRanking();
            SetEndTime();
            UpdateBTEnergyCd();
        }

        /// <summary>
        /// State must be read before the menu is set, because UpdateMenuState disables the level
        /// tab from m_BTState.
        /// </summary>
        private void UpdateData()
        {
            SetBTRaceState();
            UpdateMenuState();
        }

        private void UpdateView()
        {
            InitTokenUI();
            // Shows current and maximum energy, for example "3/10".
            Text_PveEnergy.text = string.Format("{0}/{1}", PlayerModel.Instance.BTNewEnergy, maxBtEnergy);
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.BabylonTowerNew && m_QuestInfo.ConfMonthShow != null)
                {
                    // The VertexGradient corners run top left, top right, bottom left, bottom
                    // right, so nameColor1 colours the top of the title and nameColor2 the bottom.
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            SetEndTime();
            UpdateMyFloor();
            UpdateMyRank();
            UpdateMyScore();
        }


        /// <summary>
        /// Below the cap, the countdown is the seconds until the next refill. For example,
        /// Last_BTNewEnergy_Time 5,000,000 becomes 5,000; at timestamp 4,880 this shows 120 seconds
        /// through ToTimeText4. At or above the cap the countdown text is cleared.
        /// </summary>
        public void UpdateBTEnergyCd()
        {
            if (PlayerModel.Instance.BTNewEnergy < maxBtEnergy)
            {
                var btNewEnd_time = (int)(PlayerModel.Instance.Last_BTNewEnergy_Time / 1000);
                var btNewCdTime = btNewEnd_time - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                Text_PveEnergyCountDown.text = TimeHelper.ToTimeText4(btNewCdTime);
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
        /// During AwardIng and AwardEnd the level tab is disabled and greyed, and a window on that
        /// tab is moved to the rank tab. In every other state the current tab is reapplied, which
        /// also reloads its data.
        /// </summary>
        private void UpdateMenuState()
        {
            GameButton_MenuItem1.SetButtonEnable(this.m_BTState != BabylonTowerState.AwardEnd && this.m_BTState != BabylonTowerState.AwardIng);
            ShaderManager.SetEffect(GameButton_MenuItem1.transform, m_BTState == BabylonTowerState.AwardEnd || m_BTState == BabylonTowerState.AwardIng ? ShaderType.UI_Gray : ShaderType.NONE);
            GameButton_MenuItem2.SetButtonEnable(true);
            GameButton_MenuItem3.SetButtonEnable(true);
            GameButton_MenuItem4.SetButtonEnable(true);

            if (m_BTState == BabylonTowerState.AwardEnd || m_BTState == BabylonTowerState.AwardIng)
            {
                if (m_MenuIndex == 1)
                    SetMenuState(2);
                else
                    this.SetMenuState(m_MenuIndex);
            }
            else
            {
                this.SetMenuState(m_MenuIndex);
            }
        }

        /// <summary>
        /// Panels are hidden by moving them to x = -2000 instead of deactivating them, and every
        /// panel takes the level panel's y. Only the chosen panel is activated here; the others are
        /// not deactivated.
        /// </summary>
        private void SetMenuState(int menuIndex)
        {
            this.m_MenuIndex = menuIndex;
            Toggle_MenuItem1.isOn = m_MenuIndex == 1;
            Toggle_MenuItem2.isOn = m_MenuIndex == 2;
            Toggle_MenuItem3.isOn = m_MenuIndex == 3;
            Toggle_MenuItem4.isOn = m_MenuIndex == 4;
            switch (m_MenuIndex)
            {
                case 1:
                    {
                        RectTransform_Level.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);

                        Rect_Level.SetActive(true);
                    }
                    break;
                case 2:
                    {
                        RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Rank.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);

                        Rect_Rank.SetActive(true);
                    }
                    break;
                case 3:
                    {
                        RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Awards.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Help.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);

                        Rect_Awards.SetActive(true);
                    }
                    break;
                case 4:
                    {
                        RectTransform_Level.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Rank.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Awards.localPosition = new Vector3(-2000, RectTransform_Level.localPosition.y, 0);
                        RectTransform_Help.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);

                        Rect_Help.SetActive(true);
                    }
                    break;
            }
            UpdateShowData();
        }

        /// <summary>
        /// Level tab: reloads levels and asks for ranks, subject to the throttle. Rank tab: resets
        /// the poll timer and redraws from model data. Reward tab: redraws rewards. Help tab: has
        /// static text and needs no refresh.
        /// </summary>
        private void UpdateShowData()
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
        /// Any value of 0 or less shows "-"; positive values use "N0" grouping, so 12345 shows as
        /// "12,345" in cultures that group with commas. UpdateMyScore and UpdateMyRank follow the
        /// same rule.
        /// </summary>
        private void UpdateMyFloor()
        {
            if (m_QuestInfo != null)
            {
                int BtFloorNum = HotSingleton<BabylonTowerNewModel>.Instance.curFloor;
                if (BtFloorNum > 0)
                {
                    Text_Floor.text = (BtFloorNum).ToString("N0");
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
                int BtScoreNum = HotSingleton<BabylonTowerNewModel>.Instance.curScore;
                if (BtScoreNum > 0)
                {
                    Text_Score.text = (BtScoreNum).ToString("N0");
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
                int BtRankNum = HotSingleton<BabylonTowerNewModel>.Instance.selfRank;
                if (BtRankNum > 0)
                {
                    Text_Ranking.text = (BtRankNum).ToString("N0");
                }
                else
                {
                    Text_Ranking.text = "-";
                }
            }
        }
        /// <summary>
        /// Reacts to the quest state. Ready shows the time row. Open enables polling near the end.
        /// AwardIng marks the reward delay. AwardEnd shows the time row and moves a window on the
        /// level tab to the rank tab. End hides the window, and so does a missing quest.
        /// </summary>
        private void SetBTRaceState()
        {
            if (m_QuestInfo != null)
            {
                this.m_BTState = m_QuestInfo.CurBTState;
                var currTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // EndTime is divided by 1000 so it is on the same scale as CurrentTimestamp.
                var endTime = (int)(m_QuestInfo.EndTime / 1000);
                if (this.m_BTState == BabylonTowerState.Ready)
                {
                    Rect_Time.SetActive(true);
                }
                else if (this.m_BTState == BabylonTowerState.Open)
                {
                    var btNewRequestTime = m_QuestInfo.BTRequestTime;
                    // Polling starts once the time left is at most BTRequestTime. For example,
                    // with end 100,000 and request time 3,600, polling starts at timestamp 96,400.
                    if (endTime - btNewRequestTime <= currTimestamp)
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
                    if (m_MenuIndex == 1)
                        UpdateMenuState();
                }
                else if (m_BTState == BabylonTowerState.End)
                {
                    this.Hide();
                    return;
                }
            }
            else
            {
                this.Hide();
            }

        }
        /// <summary>
        /// In Open the remaining time is shown only while it is not negative; otherwise the text
        /// set before stays. AwardIng and AwardEnd hide the clock icon and show a fixed localized
        /// message.
        /// </summary>
        private void SetEndTime()
        {
            if (m_QuestInfo != null)
            {
                this.m_BTState = m_QuestInfo.CurBTState;
                if (this.m_BTState == BabylonTowerState.Open)
                {
                    var currTimestamp = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    var endTime = (int)(m_QuestInfo.EndTime / 1000) - currTimestamp;
                    if (endTime >= 0)
                    {
                        Image_Time.gameObject.SetActive(true);
                        Text_Time.text = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText("event_quest_end_time_001"), TimeHelper.ToTimeText4(endTime));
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
        /// The bless button appears only when the model has buffs. Cached items are hidden first
        /// and then reused in order, and new ones are created only when the list has grown. For
        /// example, two cached items and three buffs reuse two items and create one.
        /// </summary>
        private IEnumerator SetBlessItems()
        {
            if(HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Count > 0)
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

            // Duplicate buff ids are shown once, so [5, 5, 7] becomes [5, 7].
            List<int> blessData = HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Distinct().ToList();

            for (int i = 0; i < blessData.Count; i++)
            {
                BabylonNewTopBlessItemScript blessItem = null;
                if (i >= _cacheBlessItems.Count)
                {
                    blessItem = BabylonNewTopBlessItemScript.GetByComponent(UGUIHelper.AddChild(Rect_BlessContent, BlessItem, true).gameObject);
                    blessItem.gameObject.SetActive(true);
                    _cacheBlessItems.Add(blessItem);
                }
                else
                {
                    blessItem = _cacheBlessItems[i];
                    blessItem.gameObject.SetActive(true);
                }
                blessItem.SetItemData(blessData[i], i, () =>
                {
                    this.OnBlessListClick();
                });
            }

            // After one frame the content has its final width. The background then becomes that
            // width plus 310, and the next frame rebuilds its layout.
            yield return new WaitForEndOfFrame();
            blessBgRect.sizeDelta = new Vector2(BlessContentRect.sizeDelta.x + 310, blessBgRect.sizeDelta.y);
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.ForceRebuildLayoutImmediate(blessBgRect);
        }

        /// <summary>
        /// The cache is cleared together with the children it points to, so SetBlessItems never
        /// reuses a destroyed item.
        /// </summary>
        private void ClearAllBlessItem()
        {
            _cacheBlessItems.Clear();
            UnityUtil.DestoryAllChild(Rect_BlessContent.transform);
        }

        /// <summary>
        /// levelDict is cleared before the list is resized, so the row callbacks refill it only
        /// with the rows that exist now. The guide then reads it.
        /// </summary>
        private void UpdateLevelData()
        {
            levelDict.Clear();
            { 
                this.LoopListView_Level.SetListItemCount(m_QuestLevelInfos.Count, true);
                this.LoopListView_Level.RefreshAllShownItem();

                curOpenIndex = this.CalMoveIndex();
                // Scrolls so up to three rows appear above the first unlocked level. For example,
                // index 6 gives 3, while index 2 gives 0. An empty list gives -1 from
                // CalMoveIndex, which also ends at 0.
                curOpenIndex = curOpenIndex >= 4 ? curOpenIndex-3 : 0;
                this.LoopListView_Level.MovePanelToItemIndex(curOpenIndex, 0);
                SetGuide1160002();
                Singleton<GuideManager>.Instance.SetAccwiz((int)CaseType.EnterWindowComplete, null);

            }
        }

        /// <summary>
        /// While the window guide is incomplete, the guide marker goes on the lowest-index stored
        /// locked row that contains a blessing, and the loop stops at that row.
        /// </summary>
        private void SetGuide1160002()
        {
            if (!Singleton<GuideManager>.Instance.IsCompleteAccwiz((int)GuideUIEffectEnum.WindowBabylonTowerNew))
            {
                List<int> keys = new List<int>();
                keys.AddRange(levelDict.Keys);
                keys.Sort();

                foreach (var key in keys)
                {
                    BabylonTowerNewLevelItemScript itemScript = null;
                    if (levelDict.TryGetValue(key, out itemScript) && itemScript.isContainBless())
                    {
                        itemScript.SetGudieObj();
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Unlocked levels use the "Item2" prefab and open team editing with this window's type,
        /// Data and the quest and level ids. Every other state uses "Item" with an empty click
        /// handler, and those rows are recorded for the guide. Out-of-range indexes return null.
        /// </summary>
        private LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_QuestLevelInfos == null || index >= m_QuestLevelInfos.Count)
            {
                return null;
            }

            LoopListViewItem2 item = null;
            {
                QuestLevelInfo questLevelInfo = m_QuestLevelInfos[index];
                if (HotSingleton<BabylonTowerNewModel>.Instance.GetLevelState(questLevelInfo) == QuestLevelState.Unlock)
                {
                    item = listView.NewListViewItem("Item2");
                    var itemScript = BabylonTowerNewLevelItemScript2.GetByComponent(item.gameObject);
                    itemScript.SetData(m_QuestInfo, questLevelInfo, () =>
                    {
                        HotSingleton<QuestMapModel>.Instance.WindowEditTeamBabylonTowerNew(HotWindowType.Window_BabylonTowerNewInfo, Data, m_QuestInfo.Id, questLevelInfo.Id);
                    }, index);
                    // The first unlocked row removes the EnterWindowComplete guide case and takes
                    // the guide marker itself.
                    if (index == 0)
                    {
                        Singleton<GuideManager>.Instance.Remove((int)CaseType.EnterWindowComplete);

                        if(itemScript != null)
                        {
                            itemScript.SetGudieObj();
                        }
                        
                    }
                }
                else
                {
                    item = listView.NewListViewItem("Item");
                    var itemScript = BabylonTowerNewLevelItemScript.GetByComponent(item.gameObject);
                    itemScript.SetData(m_QuestInfo, questLevelInfo, () =>
                    {

                    }, index);

                    if (!Singleton<GuideManager>.Instance.IsCompleteAccwiz((int)GuideUIEffectEnum.WindowBabylonTowerNew))
                    {
                        if (levelDict.ContainsKey(index))
                        {
                            levelDict[index] = itemScript;
                        }
                        else
                        {
                            levelDict.Add(index, itemScript);
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Returns the index of the first unlocked level. If no level is unlocked it returns the
        /// last index, which is -1 for an empty list.
        /// </summary>
        public int CalMoveIndex()
        {
            int index = -1;
            for (int i = 0; i < m_QuestLevelInfos.Count; i++)
            {
                if (HotSingleton<BabylonTowerNewModel>.Instance.GetLevelState(m_QuestLevelInfos[i]) == QuestLevelState.Unlock)
                {
                    index = i;
                    break;
                }
            }
            if (index < 0)
            {
                index = m_QuestLevelInfos.Count - 1;
            }
            return index;
        }

        /// <summary>
        /// Resets the polling and throttle fields for a newly loaded quest and takes the poll
        /// interval from the quest.
        /// </summary>
        private void OpenRankData()
        {
            this.m_RewardDelay = false;
            this.m_IsRequest = false;
            this.m_RequestTime = 0;
            this.m_RequestIntervalTime = m_QuestInfo.BTRequestIntervalTime;
            this.m_SendBTRankTime = 0f;
            this.m_SendBTRanking = 0f;
        }

        /// <summary>
        /// Works only on the rank tab. When the row count is unchanged the visible rows are redrawn
        /// in place; otherwise the list is resized to the model's rank count.
        /// </summary>
        private void UpdateRankData()
        {
            if (m_MenuIndex != 2)
                return;
            if (m_QuestInfo != null)
            {
                LoopListView_Rank.ClearSnapData();
                if (LoopListView_Rank.ItemTotalCount == HotSingleton<BabylonTowerNewModel>.Instance.mBTRankDataList.Count)
                {
                    LoopListView_Rank.RefreshAllShownItem();
                }
                else
                {
                    this.LoopListView_Rank.SetListItemCount(HotSingleton<BabylonTowerNewModel>.Instance.mBTRankDataList.Count, true);
                }
            }

        }

        /// <summary>
        /// The mask is turned off while the row is built, then turned back on and its range
        /// refreshed, so the new row is included in the masked area.
        /// </summary>
        private LoopListViewItem2 OnRankItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<BabylonTowerNewModel>.Instance.mBTRankDataList.Count)
            {
                return null;
            }
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            BabylonTowerNewRankItemScript rankScriptItem = BabylonTowerNewRankItemScript.GetByComponent(item.gameObject);
            DNewHumanBabelRankingInfo rankInfo = HotSingleton<BabylonTowerNewModel>.Instance.mBTRankDataList[index];


            UnityEngine.Material mat = null;
            var ranking = rankInfo.ranking;
            // Rankings 1, 2 and 3 each get their own material; every other ranking uses the
            // fourth.
            if (ranking == 1)
            {
                mat = firstMaterial;
            }
            else if (ranking == 2)
            {
                mat = secondMaterial;
            }
            else if (ranking == 3)
            {
                mat = thirdMaterial;
            }
            else
            {
                mat = fourthMaterial;
            }

            // Clicking a row opens the player info window for that entry's id, cast to uint,
            // aligned to the right.
            rankScriptItem.SetData(m_QuestInfo, rankInfo, mat, () =>
            {
                HotLog.Info("#BT# OnRankItemByIndex : {0}", index);
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
                {
                    targetId = (uint)rankInfo.id,
                    isRobot = false,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBabylonTowerNew
                }, null, -1, AlignType.Right);
            });
            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

        /// <summary>
        /// Sends at most one request per btToggleRequestRankInterval seconds of unscaled time. With
        /// an interval of 0, every call sends.
        /// </summary>
        private void SendBTRanking()
        {
            if (m_QuestInfo != null && Time.unscaledTime - m_SendBTRanking >= btToggleRequestRankInterval)
            {
                m_SendBTRanking = Time.unscaledTime;
                HotNet.Send(new CSNewBabelRankInfo { activitySN = m_QuestInfo.Id }, false);
            }
        }

        /// <summary>
        /// Reads TOWER_QUEST_RANK_INTERVAL from the config constants and returns 0 when the line is
        /// missing. int.Parse throws if the value is not an integer.
        /// </summary>
        public int BTToggleRequestIntervalTime
        {
            get
            {
                var confLine = ConfConstants.Get("TOWER_QUEST_RANK_INTERVAL");
                if (confLine != null)
                {
                    return int.Parse(confLine.value);
                }
                return 0;
            }
        }

        /// <summary>
        /// Shows the loading view and sends a request when the throttle interval has passed or when
        /// the model has no rank rows yet.
        /// </summary>
        private void SendBTRanking2()
        {
            var isSend = false;
            Rect_RankLoading.SetActive(false);
            if (Time.unscaledTime - m_SendBTRankTime >= btToggleRequestRankInterval)
            {
                m_SendBTRankTime = Time.unscaledTime;
                isSend = true;
            }
            else if (HotSingleton<BabylonTowerNewModel>.Instance.mBTRankDataList.Count <= 0)
            {
                isSend = true;
            }

            if (isSend)
            {
                Rect_RankLoading.SetActive(true);
                HotNet.Send(new CSNewBabelRankInfo { activitySN = m_QuestInfo.Id }, false);
            }
        }

        private void SetLoadingState(bool show)
        {
            if (!show)
            {
                // Hiding is delayed through a timer whose completion handler redraws the rank list
                // and then hides the loading view.
                TimerManager.Add(9, 0.1f, 0.3f, 1, 1000)
                    .OnComplete += OnCompleteTimer_HideLoading;
            }
            else
            {
                Rect_RankLoading.SetActive(false);
            }
        }

        private void OnCompleteTimer_HideLoading()
        {
            UpdateRankData();
            Rect_RankLoading.SetActive(false);
        }

        /// <summary>
        /// Polls only on the rank tab, only after SetBTRaceState has enabled polling, and no more
        /// than once per quest request interval.
        /// </summary>
        private void RequestBTRanking()
        {
            if (m_MenuIndex == 2 && m_IsRequest && Time.unscaledTime - m_RequestTime >= m_RequestIntervalTime)
            {
                HotNet.Send(new CSNewBabelRankInfo { activitySN = m_QuestInfo.Id }, false);
                m_RequestTime = Time.unscaledTime;
            }
        }

        /// <summary>
        /// Uses the same resize-or-redraw rule as the rank list, then always scrolls back to the
        /// first reward.
        /// </summary>
        private void UpdateAwardData()
        {
            this.m_BtRankRewardInfos = HotSingleton<BabylonTowerNewModel>.Instance.mBTRankRewardList;

            if (LoopListView_Awards.ItemTotalCount == HotSingleton<BabylonTowerNewModel>.Instance.mBTRankRewardList.Count)
            {
                LoopListView_Awards.RefreshAllShownItem();
            }
            else
            {
                this.LoopListView_Awards.SetListItemCount(HotSingleton<BabylonTowerNewModel>.Instance.mBTRankRewardList.Count, true);
            }
            LoopListView_Awards.MovePanelToItemIndex(0, 0);
        }

        private LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<BabylonTowerNewModel>.Instance.mBTRankRewardList.Count)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            BabylonTowerNewAwardItemScript awardScriptItem = BabylonTowerNewAwardItemScript.GetByComponent(item.gameObject);
            DNewRankRewardInfo awardInfo = HotSingleton<BabylonTowerNewModel>.Instance.mBTRankRewardList[index];
            // The player's own rank is passed with each reward row.
            awardScriptItem.SetData(m_QuestInfo, awardInfo, HotSingleton<BabylonTowerNewModel>.Instance.selfRank, () =>
            {
                LogUtil.LogFormat("#BT# OnRankItemByIndex : {0}", index);

            });
            return item;
        }

        /// <summary>
        /// Redraws the visible reward rows only while the reward tab is shown.
        /// </summary>
        private void UpdateShownAwardData()
        {
            if (m_MenuIndex != 3)
                return;
            LoopListView_Awards.RefreshAllShownItem();
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_BabylonTowerNewInfo);
        }

        #region click event
        /// <summary>
        /// Tells the main UI to update before the window hides.
        /// </summary>
        private void OnCloseClick()
        {
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, true);

            HideWindow();
        }

        public override void OnBack()
        {
            base.OnBack();
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, true);
        }

        private void OnPveEnergyClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4009"), LanguageManager.Instance.GetLanguageText("new_tower_energy_tips_desc"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f));
        }

        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f));
        }

        /// <summary>
        /// Opens the shop on its gem tab and passes this window's type and Data along with it.
        /// </summary>
        private void OnGemAddClick()
        {
            WindowMemoryManager.ShowWindow(HotWindowType.Window_BabylonTowerNewInfo, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param { OpenShopType = OpenShopType.Gem });
        }
        /// <summary>
        /// With buffs, shows the blessing tip at the button's height. Without buffs, shows a plain
        /// text tip below the button.
        /// </summary>
        private void OnBlessListClick()
        {
            if(HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Count > 0)
            {
                HotTipManager.Instance.ShowBTNewBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"), new Vector2(0, GameButton_Bless.transform.position.y));
            }
            else
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"), LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"), new Vector2(GameButton_Bless.transform.position.x, GameButton_Bless.transform.position.y - 0.7f));
            }

        }
        /// <summary>
        /// A click on the tab that is already on does nothing, so its data is not reloaded. The
        /// other three tab handlers follow the same rule.
        /// </summary>
        private void OnMenuItemClick1()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick1");
            if (!Toggle_MenuItem1.isOn)
            {
                this.SetMenuState(1);
            }
        }

        private void OnMenuItemClick2()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick2");
            if (!Toggle_MenuItem2.isOn)
            {
                this.SetMenuState(2);
            }
        }

        private void OnMenuItemClick3()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick3");
            if (!Toggle_MenuItem3.isOn)
            {
                this.SetMenuState(3);
            }
        }

        private void OnMenuItemClick4()
        {
            LogUtil.LogFormat("#BT# OnMenuItemClick4");
            if (!Toggle_MenuItem4.isOn)
            {
                this.SetMenuState(4);
            }
        }

        private void OnUpdateMyBTRank(object value)
        {
            UpdateMyRank();
            UpdateShownAwardData();
        }

        /// <summary>
        /// Called when rank data arrives. It redraws the rank and reward lists and the player's
        /// rank, then schedules the delayed refresh that hides the loading view.
        /// </summary>
        private void OnUpdateBTRank(object value)
        {
            UpdateRankData();
            UpdateShownAwardData();
            UpdateMyRank();
            SetLoadingState(false);
        }

        /// <summary>
        /// Stops any running coroutine before rebuilding the blessings, so two SetBlessItems runs
        /// never overlap.
        /// </summary>
        private void OnUpdateBtBlessList(object value)
        {
            StopAllCoroutine();
            StartCoroutine(SetBlessItems());
        }
        #endregion
    }
}
