/*
 * Runs the full-screen alliance window, which has a Join tab and a Create tab. The Join tab is
 * handled by an AllianceSearchScript. The Create tab collects a name, a description, a banner
 * background, a symbol, an entry type, a trophy requirement and a language, then spends gems to
 * request a new alliance. OnInit finds the UI parts and builds the list views once. OnData loads
 * limits, icon lists and the language count from the models. OnOpen refreshes alliance GVE
 * activity data, attaches listeners and shows the Join tab. The two icon carousels store each
 * selection as its list item index minus one, because the first and last list items are spacers,
 * and OnCreatedClick reads the chosen entries back with the same offset.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Text.RegularExpressions;

namespace Hot_Project
{
    public class Window_AllianceCreatedScript : UIWindow
    {
        private GameButton GameButton_Close;

        private GameObject Rect_Gem;
        private Image Image_Gem;
        private TextMeshProUGUI Text_GemNum;
        private GameButton GameButton_Gem;

        private Toggle Toggle_Join;
        private Toggle Toggle_Create;

        /// <summary>
        /// Tab selector. SetMenuState stores it, and UpdateView switches on it to decide which
        /// tab's views to redraw.
        /// </summary>
        public enum MenuType
        {
            Join = 1,
            Create = 2,
        }
        private MenuType m_MenuType = MenuType.Join;
        private GameObject Rect_Join;

        /// <summary>
        /// Drives the Join tab. Init creates it over Rect_Join, and the window forwards its init,
        /// data, open, update and close calls to it.
        /// </summary>
        private AllianceSearchScript m_AllianceSearch;

        private GameObject Rect_Create;

        private TMP_InputField InputField_Name;
        private TextMeshProUGUI Text_NameCharactersLeft;
        private ValidateInput ValidateInput_Name;
        /// <summary>
        /// The minimum and maximum come from AllianceModel in InitCreateData. The current length is
        /// not measured from the text here; ValidateInput_Name reports it through
        /// OnNameCharactersLeft, and OnCreatedClick compares it with the minimum.
        /// </summary>
        private int m_InputNameMinLength;
        private int m_InputNameMaxLength;
        private int m_InputNameCurLength;

        private TMP_InputField InputField_Desc;
        private TextMeshProUGUI Text_DescCharactersLeft;
        private ValidateInput ValidateInput_Desc;
        private int m_InputDescMinLength;
        private int m_InputDescMaxLength;
        private int m_InputDescCurLength;

        private Image Image_IconBg;
        private LoopListView2 LoopListView_Pattern;
        private GameButton GameButton_PatternLeft;
        private GameButton GameButton_PatternRight;
        /// <summary>
        /// Selection stored with an offset: the chosen background is list item m_CurPatternIndex +
        /// 1, because item 0 and the last item are spacers. The default 4 therefore selects item 5,
        /// and InitData restores 4 on every close.
        /// </summary>
        private int m_CurPatternIndex = 4;
        /// <summary>
        /// Loaded from AllianceModel in InitPatternData. Its first and last entries are drawn as
        /// spacer items and can never be selected.
        /// </summary>
        private List<ConfAllianceFlag> m_AllianceIconBgList;

        private Image Image_Icon;
        private LoopListView2 LoopListView_Symbol;
        private GameButton GameButton_SymbolLeft;
        private GameButton GameButton_SymbolRight;
        /// <summary>
        /// Uses the same offset form as m_CurPatternIndex, applied to m_AllianceIconList.
        /// </summary>
        private int m_CurSymbolIndex = 4;
        private List<ConfAllianceFlag> m_AllianceIconList;

        private GameButton GameButton_TypeLeft;
        private GameButton GameButton_TypeRight;
        private TextMeshProUGUI Text_Type;
        /// <summary>
        /// InitData does not reset this, so the Open or InviteOnly choice carries over between
        /// openings. InitSetting sets Open only once, at init.
        /// </summary>
        private AllianceType m_AllianceType;

        private GameButton GameButton_RequiredTrophiesLeft;
        private GameButton GameButton_RequiredTrophiesRight;
        private TextMeshProUGUI Text_RequiredTrophies;
        /// <summary>
        /// Stepped by RequiredUnitTrophies and wrapped between RequiredMinTrophies and
        /// RequiredMaxTrophies. InitData resets it to 0.
        /// </summary>
        private int m_RequiredTrophies;

        private GameButton GameButton_LanguageLeft;
        private GameButton GameButton_LanguageRight;
        private Image Image_Language;
        private TextMeshProUGUI Text_Language;
        /// <summary>
        /// m_LanguageIndex indexes ConfAllianceLanguage.array, and m_LanguageCount caches the
        /// array's size. m_LanguageId is the sn of the chosen row, and it is what the create
        /// request sends.
        /// </summary>
        private int m_LanguageId;
        private int m_LanguageIndex;
        private int m_LanguageCount;

        private GameButton GameButton_Create;
        private TextMeshProUGUI Text_NeedGemNum;
        private AdaptiveCostButton1 AdaptiveCostButton1_Create;

        private GameObject Rect_PageView;
        private LoopListView2 LoopListView_PageView;
        /// <summary>
        /// Collects every page item built by OnGetItemByIndex. Only entry 0 is read, to register
        /// and unregister the red dot in AddListener and RemoveListener.
        /// </summary>
        List<AllianceActivityItem> allianceActivityItems = new List<AllianceActivityItem>();
        /// <summary>
        /// Number of pages in the page view. OpenData sets it to 1, and OnGetItemByIndex returns
        /// null for any page at or beyond it.
        /// </summary>
        private int pageViewLength = 1;
        /// <summary>
        /// The order matters. Init finds the input fields and toggles that InitData writes to, and
        /// it also creates m_AllianceSearch, which InitOtherView then initializes. InitData runs
        /// before AddListener, so resetting the toggles here reaches none of this window's
        /// handlers.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
            InitOtherView();
        }

        /// <summary>
        /// Calls OpenData, so limits, icon lists and the language count are reloaded from the
        /// models each time window data is delivered.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Requests GVE activity info from the server in two cases: no reply is cached, or the
            // cached reply has errorCode -1 while AllianceGveSwitch is on. In every other case the
            // cached reply is reused.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo == null || (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == -1 && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch))
            {
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }
            else
            {
                HotSingleton<AllianceGveModel>.Instance.InitGveStageRewardNum();
                // Setting IsInitGveData means the selected-reward setup runs only while the flag
                // is false. It is skipped when the cached reply carries errorCode -2.
                if (!HotSingleton<AllianceGveModel>.Instance.IsInitGveData
                    && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null
                    && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
                {
                    HotSingleton<AllianceGveModel>.Instance.IsInitGveData = true;
                    HotSingleton<AllianceGveModel>.Instance.InitGveStageRewardSlected();
                }
            }
            // Listeners are attached before SetMenuState, so the toggle and notification handlers
            // are live when the first tab is shown.
            AddListener();
            HotSingleton<AllianceGveModel>.Instance.UpdateGveRedPoint();
            OnSearchOpen();
            // Every opening lands on the Join tab, which also sends a league search with an empty
            // string.
            SetMenuState(MenuType.Join);
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // InitData runs while the listeners are still attached. If the Create toggle was on,
            // switching Toggle_Join back on can still reach OnMenuJoinClick before RemoveListener
            // detaches it.
            InitData();
            RemoveListener();
            OnSearchClose();
            // Passes this window's Id to the message queue check once listeners and the search
            // helper have been shut down.
            MessageQueueManager.Instance.CheckMessageQueue(Id);
            OnCloseClearRes();
        }

        /// <summary>
        /// Resolves each UI reference by its hierarchy path. The Create-tab paths are looked up
        /// relative to Rect_Create, so Rect_Create must be found before them.
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            Rect_Gem = FindChild("Rect_Top/Rect_Gem");
            Image_Gem = FindChildComponent<Image>("Rect_Top/Rect_Gem/Image_Gem");
            Text_GemNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Image_GemBg/Text_GemNum");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");

            Toggle_Join = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item1");
            Toggle_Create = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item2");

            Rect_Join = FindChild("Rect_Toggle/Rect_Join");
            // Builds the Join-tab helper rooted at Rect_Join. It must exist before InitOtherView
            // calls OnSearchInit.
            SetSearchRoot(Rect_Join);

            Rect_Create = FindChild("Rect_Toggle/Rect_Create");

            InputField_Name = FindChildComponent<TMP_InputField>("Rect_Name/InputField_Name", Rect_Create);
            Text_NameCharactersLeft = FindChildComponent<TextMeshProUGUI>("Rect_Name/Text_Left", Rect_Create);
            ValidateInput_Name = FindChildComponent<ValidateInput>("Rect_Name/InputField_Name", Rect_Create);

            InputField_Desc = FindChildComponent<TMP_InputField>("Rect_Desc/InputField_Desc", Rect_Create);
            Text_DescCharactersLeft = FindChildComponent<TextMeshProUGUI>("Rect_Desc/Text_Left", Rect_Create);
            ValidateInput_Desc = FindChildComponent<ValidateInput>("Rect_Desc/InputField_Desc", Rect_Create);

            Image_IconBg = FindChildComponent<Image>("Rect_Banner/IconBg", Rect_Create);
            GameButton_PatternLeft = FindChildComponent<GameButton>("Rect_Banner/Pattern/Title/LeftButton", Rect_Create);
            GameButton_PatternRight = FindChildComponent<GameButton>("Rect_Banner/Pattern/Title/RightButton", Rect_Create);
            LoopListView_Pattern = FindChildComponent<LoopListView2>("Rect_Banner/Pattern/Scroll View", Rect_Create);

            Image_Icon = FindChildComponent<Image>("Rect_Banner/IconBg/Icon", Rect_Create);
            GameButton_SymbolLeft = FindChildComponent<GameButton>("Rect_Banner/Symbol/Title/LeftButton", Rect_Create);
            GameButton_SymbolRight = FindChildComponent<GameButton>("Rect_Banner/Symbol/Title/RightButton", Rect_Create);
            LoopListView_Symbol = FindChildComponent<LoopListView2>("Rect_Banner/Symbol/Scroll View", Rect_Create);

            GameButton_TypeLeft = FindChildComponent<GameButton>("Rect_Setting/Item1/LeftButton", Rect_Create);
            GameButton_TypeRight = FindChildComponent<GameButton>("Rect_Setting/Item1/RightButton", Rect_Create);
            Text_Type = FindChildComponent<TextMeshProUGUI>("Rect_Setting/Item1/Image/Text", Rect_Create);

            GameButton_RequiredTrophiesLeft = FindChildComponent<GameButton>("Rect_Setting/Item2/LeftButton", Rect_Create);
            GameButton_RequiredTrophiesRight = FindChildComponent<GameButton>("Rect_Setting/Item2/RightButton", Rect_Create);
            Text_RequiredTrophies = FindChildComponent<TextMeshProUGUI>("Rect_Setting/Item2/Image/Text", Rect_Create);

            GameButton_LanguageLeft = FindChildComponent<GameButton>("Rect_Setting/Item3/LeftButton", Rect_Create);
            GameButton_LanguageRight = FindChildComponent<GameButton>("Rect_Setting/Item3/RightButton", Rect_Create);
            Image_Language = FindChildComponent<Image>("Rect_Setting/Item3/Image/Item/Icon", Rect_Create);
            Text_Language = FindChildComponent<TextMeshProUGUI>("Rect_Setting/Item3/Image/Item/Text", Rect_Create);

            GameButton_Create = FindChildComponent<GameButton>("GameButton_Create", Rect_Create);
            Text_NeedGemNum = FindChildComponent<TextMeshProUGUI>("GameButton_Create/RectRoot/Num", Rect_Create);
            // The cost-button helper sits on the same object as GameButton_Create.
            // UpdateCreateView re-initializes it after rewriting the cost text.
            AdaptiveCostButton1_Create = GameButton_Create.GetComponent<AdaptiveCostButton1>();

            Rect_PageView = FindChild("Rect_PageView");
            LoopListView_PageView = FindChildComponent<LoopListView2>("ScrollView_LeftToRight", Rect_PageView);
            // Cleared before InitListView, because building page items through OnGetItemByIndex
            // appends to this list.
            allianceActivityItems.Clear();
            LoopListViewInitParam initParam = CommonUtil.GetSuperListViewInitParam(300);
            // A very high velocity threshold, so scroll speed does not hold back snapping.
            // OnEndDrag picks the target page itself.
            initParam.mSnapVecThreshold = 99999f;
            // The begin-drag, dragging and snap-changed callbacks are empty. Only the end-drag
            // callback affects paging.
            LoopListView_PageView.mOnBeginDragAction = OnBeginDrag;
            LoopListView_PageView.mOnDragingAction = OnDraging;
            LoopListView_PageView.mOnEndDragAction = OnEndDrag;
            LoopListView_PageView.mOnSnapNearestChanged = OnSnapNearestChanged;
            // Starts with a count of -1. OpenData then sets the real count with
            // SetListItemCount(pageViewLength).
            LoopListView_PageView.InitListView(-1, OnGetItemByIndex, initParam);
            if (SDKManager.Instance.IsDriftScreen)
            {
                // The second '&'-separated field of the safe-area string is parsed as an integer
                // and added to the create button's local y. For example, "0&40" moves the button
                // up 40 units.
                string[] safeAreaData = SDKManager.Instance.SafeArea().Split('&');
                Vector3 pos = GameButton_Create.transform.localPosition;
                pos.y += Convert.ToInt32(safeAreaData[1]);
                GameButton_Create.transform.localPosition = pos;
            }
        }

        /// <summary>
        /// Gives the carousels their item and snap callbacks, but no item count.
        /// UpdatePatternListItem and UpdateSymbolListItem set the counts when the Create tab is
        /// drawn.
        /// </summary>
        private void InitOtherView()
        {
            OnSearchInit();
            InitPatternListView();
            InitSymbolListView();
            InitSetting();
        }

        /// <summary>
        /// Resets both carousels to offset 4, trophies to 0, the language to the first table row
        /// and both inputs to empty text, then selects the Join toggle. The alliance type is left
        /// unchanged.
        /// </summary>
        private void InitData()
        {
            m_CurPatternIndex = 4;
            m_CurSymbolIndex = 4;
            m_RequiredTrophies = 0;
            m_LanguageIndex = 0;
            InputField_Name.text = "";
            InputField_Desc.text = "";
            Toggle_Join.isOn = true;
            Toggle_Create.isOn = false;
        }

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);

            GameButton_Gem.onEnableClick.AddListener(OnGemClick);

            // Each handler acts only when its toggle turns on. The toggle turning off during a
            // switch therefore does not trigger a second tab change.
            Toggle_Join.onValueChanged.AddListener((bool isOn) => { if (isOn) OnMenuJoinClick(); });
            Toggle_Create.onValueChanged.AddListener((bool isOn) => { if (isOn) OnMenuCreateClick(); });

            // The ValidateInput events report lengths while the player types. onEndEdit filters
            // the finished text.
            ValidateInput_Name.OnCharactersLeft += OnNameCharactersLeft;
            ValidateInput_Desc.OnCharactersLeft += OnDescCharactersLeft;
            InputField_Name.onEndEdit.AddListener(OnNameEndEdit);
            InputField_Desc.onEndEdit.AddListener(OnDescEndEdit);

            GameButton_PatternLeft.onEnableClick.AddListener(OnPatternLeftClick);
            GameButton_PatternRight.onEnableClick.AddListener(OnPatternRightClick);

            GameButton_SymbolLeft.onEnableClick.AddListener(OnSymbolLeftClick);
            GameButton_SymbolRight.onEnableClick.AddListener(OnSymbolRightClick);

            GameButton_TypeLeft.onEnableClick.AddListener(OnTypeLeftClick);
            GameButton_TypeRight.onEnableClick.AddListener(OnTypeRightClick);

            GameButton_RequiredTrophiesLeft.onEnableClick.AddListener(OnRequiredTrophiesLeftClick);
            GameButton_RequiredTrophiesRight.onEnableClick.AddListener(OnRequiredTrophiesRightClick);

            GameButton_LanguageLeft.onEnableClick.AddListener(OnLanguageLeftClick);
            GameButton_LanguageRight.onEnableClick.AddListener(OnLanguageRightClick);

            GameButton_Create.onEnableClick.AddListener(OnCreatedClick);

            // Registers the red dot only if at least one page item has been built. The same check
            // guards the removal in RemoveListener.
            if (allianceActivityItems.Count > 0)
            {
                Singleton<RedDotManager>.Instance.AddPoint(605, allianceActivityItems[0].AllianceGveRedDot);
            }

            // The token refresh redraws the gem count. Alliance created and join complete move the
            // player on to other screens. The activity event redraws the page view.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
            NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_CREARED", OnAllianceCreate);
            NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_JOIN_COMPLETE", OnAllianceJoinComplete);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateActivityItemByCreated", UpdateActivityItemByCreated);

            // Sends false to the main UI update event on open. RemoveListener sends true on close.
            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", false);

            // Per-frame carousel scaling runs only between AddListener and RemoveListener.
            RunTimer.Instance.OnLateUpdate += OnLateUpdate;
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);

            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);

            // The toggle handlers were added as anonymous lambdas, which cannot be passed to
            // RemoveListener, so every listener is cleared instead.
            Toggle_Join.onValueChanged.RemoveAllListeners();
            Toggle_Create.onValueChanged.RemoveAllListeners();

            ValidateInput_Name.OnCharactersLeft -= OnNameCharactersLeft;
            ValidateInput_Desc.OnCharactersLeft -= OnDescCharactersLeft;
            InputField_Name.onEndEdit.RemoveListener(OnNameEndEdit);
            InputField_Desc.onEndEdit.RemoveListener(OnDescEndEdit);

            GameButton_PatternLeft.onEnableClick.RemoveListener(OnPatternLeftClick);
            GameButton_PatternRight.onEnableClick.RemoveListener(OnPatternRightClick);

            GameButton_SymbolLeft.onEnableClick.RemoveListener(OnSymbolLeftClick);
            GameButton_SymbolRight.onEnableClick.RemoveListener(OnSymbolRightClick);

            GameButton_TypeLeft.onEnableClick.RemoveListener(OnTypeLeftClick);
            GameButton_TypeRight.onEnableClick.RemoveListener(OnTypeRightClick);

            GameButton_RequiredTrophiesLeft.onEnableClick.RemoveListener(OnRequiredTrophiesLeftClick);
            GameButton_RequiredTrophiesRight.onEnableClick.RemoveListener(OnRequiredTrophiesRightClick);

            GameButton_LanguageLeft.onEnableClick.RemoveListener(OnLanguageLeftClick);
            GameButton_LanguageRight.onEnableClick.RemoveListener(OnLanguageRightClick);

            GameButton_Create.onEnableClick.RemoveListener(OnCreatedClick);

            if (allianceActivityItems.Count > 0)
            {
                Singleton<RedDotManager>.Instance.RemovePoint(605, allianceActivityItems[0].AllianceGveRedDot);
            }

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
            NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_CREARED", OnAllianceCreate);
            NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_JOIN_COMPLETE", OnAllianceJoinComplete);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateActivityItemByCreated", UpdateActivityItemByCreated);

            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", true);

            RunTimer.Instance.OnLateUpdate -= OnLateUpdate;
        }

        /// <summary>
        /// Reloads the per-opening data. UpdateView later reads these icon lists, limits and the
        /// language count when the Create tab is drawn.
        /// </summary>
        private void OpenData()
        {
            MessageQueueManager.Instance.RemoveMessage(MessageQueueType.AllianceTape);
            OnSearchData();
            InitCreateData();
            InitPatternData();
            InitSymbolData();
            InitSettingData();
            // Resets the page view to one page and rebuilds the visible items so they take the new
            // Data.
            pageViewLength = 1;
            LoopListView_PageView.SetListItemCount(pageViewLength);
            LoopListView_PageView.RefreshAllShownItem();
        }

        /// <summary>
        /// Shows one tab's root and hides the other, then redraws. Each switch to Join sends a
        /// fresh league search with an empty string.
        /// </summary>
        private void SetMenuState(MenuType menuType)
        {
            m_MenuType = menuType;
            switch (menuType)
            {
                case MenuType.Join:
                    Rect_Join.SetActive(true);
                    Rect_Create.SetActive(false);
                    AllianceModel.Instance.CSLeagueSearch("");
                    break;
                case MenuType.Create:
                    Rect_Join.SetActive(false);
                    Rect_Create.SetActive(true);
                    break;
            }
            UpdateView();
        }

        /// <summary>
        /// A Create-tab refresh re-applies the length limits and cost, both carousel positions and
        /// every setting label from the stored fields. The gem count is refreshed on either tab.
        /// </summary>
        private void UpdateView()
        {
            switch (m_MenuType)
            {
                case MenuType.Join:
                    OnUpdateSearchView();
                    break;
                case MenuType.Create:
                    UpdateCreateView();
                    UpdatePatternListItem();
                    UpdateSymbolListItem();
                    UpdateSettingView();
                    break;
            }
            UpdateTokenView();
        }

        private void UpdateTokenView()
        {
            Text_GemNum.text = string.Format("{0}", PlayerModel.Instance.Gem);
        }

        /// <summary>
        /// Called by RunTimer each late update while the window is open, so carousel item sizes
        /// follow scrolling frame by frame.
        /// </summary>
        private void OnLateUpdate()
        {
            PatternLateUpdate();
            SymbolLateUpdate();
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_AllianceCreated);
        }

        private void SetSearchRoot(GameObject root)
        {
            m_AllianceSearch = new AllianceSearchScript(root, WindowID.WindowID_AllianceCreated);
        }

        private void OnSearchInit()
        {
            m_AllianceSearch.OnInit();
        }

        private void OnSearchData()
        {
            m_AllianceSearch.OnData(Data);
        }

        private void OnSearchOpen()
        {
            m_AllianceSearch.OnOpen();
        }

        private void OnUpdateSearchView()
        {
            m_AllianceSearch.OnUpdateView();
        }

        private void OnSearchClose()
        {
            m_AllianceSearch.OnClose();
        }

        /// <summary>
        /// Caches the name and description length limits. UpdateCreateView applies the maximums to
        /// the validators, and OnCreatedClick checks the name minimum.
        /// </summary>
        private void InitCreateData()
        {
            m_InputNameMinLength = AllianceModel.Instance.AllianceNameMinLength;
            m_InputNameMaxLength = AllianceModel.Instance.AllianceNameMaxLength;
            m_InputDescMinLength = AllianceModel.Instance.AllianceDescMinLength;
            m_InputDescMaxLength = AllianceModel.Instance.AllianceDescMaxLength;
        }

        private void UpdateCreateView()
        {
            ValidateInput_Name.SetLimitLength(m_InputNameMaxLength);
            ValidateInput_Desc.SetLimitLength(m_InputDescMaxLength);

            string cost = LanguageManager.Instance.GetLanguageText("alliance_recommend_panel_pag_002");
            int gemCost = AllianceModel.Instance.GetAllianceCreateCost();
            // The cost turns red when the player cannot afford it. For example, with 50 gems and a
            // cost of 100, the text becomes "<color=#f65356>100</color>".
            string desc = (PlayerModel.Instance.Gem >= gemCost) ? string.Format("{0}", gemCost) : string.Format("<color=#f65356>{0}</color>", gemCost);
            Text_NeedGemNum.text = desc;
            AdaptiveCostButton1_Create.Init();
        }

        /// <summary>
        /// Stores the reported length for OnCreatedClick. The localized text is used as a format
        /// string that receives the remaining count.
        /// </summary>
        private void OnNameCharactersLeft(int curLength, int remainingLength)
        {
            m_InputNameCurLength = curLength;
            Text_NameCharactersLeft.text = string.Format(LanguageManager.Instance.GetLanguageText("alliance_creat_panel_desc_001"), remainingLength);
        }

        private void OnDescCharactersLeft(int curLength, int remainingLength)
        {
            m_InputDescCurLength = curLength;
            Text_DescCharactersLeft.text = string.Format(LanguageManager.Instance.GetLanguageText("alliance_creat_panel_desc_001"), remainingLength);
        }

        private void OnNameEndEdit(string value)
        {
            // Case-insensitively replaces a run that starts with "<size=" and contains a digit
            // before a later ">" with one space. The result then goes through the sensitive-word
            // check. For example, "<SIZE=40>Foo" becomes " Foo".
            string result = Regex.Replace(value, "<size=(.?)+\\d+(.?)+>", " ", RegexOptions.IgnoreCase);
            InputField_Name.text = CommonUtil.SentiWordsCheck(result);
        }

        private void OnDescEndEdit(string value)
        {
            // The description gets only the sensitive-word check, without the size-tag replacement
            // applied to the name.
            InputField_Desc.text = CommonUtil.SentiWordsCheck(value); ;
        }

        private void InitPatternListView()
        {
            // No init parameter is passed. The snap-changed callback keeps the banner preview and
            // m_CurPatternIndex in step with the carousel.
            LoopListView_Pattern.InitListView(-1, OnPatternItemByIndex, null);
            LoopListView_Pattern.mOnSnapNearestChanged = OnPatternSnapNearestChanged;
        }

        private void InitPatternData()
        {
            m_AllianceIconBgList = AllianceModel.Instance.AllianceIconBgList;
        }

        private void UpdatePatternListItem()
        {
            // The count includes the two spacer entries. The panel moves to item
            // m_CurPatternIndex, the snap finishes without animation, and the shown items are
            // rebuilt with their sprites.
            LoopListView_Pattern.SetListItemCount(m_AllianceIconBgList.Count);
            LoopListView_Pattern.MovePanelToItemIndex(m_CurPatternIndex, 0);
            LoopListView_Pattern.FinishSnapImmediately();
            LoopListView_Pattern.RefreshAllShownItem();
        }

        private LoopListViewItem2 OnPatternItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_AllianceIconBgList == null || index >= m_AllianceIconBgList.Count)
                return null;

            LoopListViewItem2 item = null;
            var iconBgInfo = m_AllianceIconBgList[index];
            // The first and last indexes become "Item2" spacers with no sprite. Only the items in
            // between show a background icon.
            if (index == 0 || index == m_AllianceIconBgList.Count - 1)
            {
                item = listView.NewListViewItem("Item2");
            }
            else
            {
                item = listView.NewListViewItem("Item1");
                AllianceIconItemScript script = item.GetComponent<AllianceIconItemScript>();
                if (script != null)
                {
                    var icon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AllianceFlag, iconBgInfo.image);
                    script.SetImageSprite(icon);
                    // Each sprite fetch registers its icon type with m_needUnload.
                    m_needUnload.AddUnloadSprite(IconType.AllianceFlag);
                }
            }
            return item;
        }

        private void OnPatternSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            int index = listView.CurSnapNearestItemIndex;
            // Reacts only to real entries 1 through Count - 2, storing the index minus one. For
            // example, snapping to item 5 stores 4 and shows item 5's background in Image_IconBg.
            if (index >= 1 && m_AllianceIconBgList != null && index <= m_AllianceIconBgList.Count - 2)
            {
                m_CurPatternIndex = index - 1;
                var iconBgInfo = m_AllianceIconBgList[index];
                Image_IconBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AllianceFlag, iconBgInfo.image);
                m_needUnload.AddUnloadSprite(IconType.AllianceFlag);
            }
        }

        private void PatternLateUpdate()
        {
            // Refreshes each shown item's distance to the snap center before the loop reads it.
            LoopListView_Pattern.UpdateAllShownItemSnapData();

            int totalCount = LoopListView_Pattern.ShownItemCount;
            for (int i = 0; i < totalCount; ++i)
            {
                var item = LoopListView_Pattern.GetShownItemByIndex(i);
                AllianceIconItemScript script = item.GetComponent<AllianceIconItemScript>();
                if (script != null)
                {
                    // Scale shrinks linearly with distance from the snap center. At 0 units the
                    // scale is 1, at 130 units it is 0.5, and at 260 units it is 0. Spacer items
                    // without AllianceIconItemScript are skipped.
                    float scale = 1.0f - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 260;
                    script.SetLocalScale(scale);
                }
            }
        }

        private void OnPatternLeftClick()
        {
            // Clamped at 0, which selects list item 1, the first real entry.
            if (m_CurPatternIndex > 0)
            {
                m_CurPatternIndex -= 1;
            }
            LoopListView_Pattern.MovePanelToItemIndex(m_CurPatternIndex, 0);
            LoopListView_Pattern.FinishSnapImmediately();
        }

        private void OnPatternRightClick()
        {
            // Clamped at Count - 3, which selects item Count - 2, the last real entry. For
            // example, with 10 list items the offset stops at 7 and the selection at item 8.
            if (m_CurPatternIndex < m_AllianceIconBgList.Count - 3)
            {
                m_CurPatternIndex += 1;
            }
            LoopListView_Pattern.MovePanelToItemIndex(m_CurPatternIndex, 0);
            LoopListView_Pattern.FinishSnapImmediately();
        }

        private void InitSymbolListView()
        {
            LoopListView_Symbol.InitListView(-1, OnSymbolItemByIndex, null);
            LoopListView_Symbol.mOnSnapNearestChanged = OnSymbolSnapNearestChanged;
        }

        private void InitSymbolData()
        {
            m_AllianceIconList = AllianceModel.Instance.AllianceIconList;
        }

        private void UpdateSymbolListItem()
        {
            // Works like UpdatePatternListItem, using m_AllianceIconList and m_CurSymbolIndex.
            LoopListView_Symbol.SetListItemCount(m_AllianceIconList.Count);
            LoopListView_Symbol.MovePanelToItemIndex(m_CurSymbolIndex, 0);
            LoopListView_Symbol.FinishSnapImmediately();
            LoopListView_Symbol.RefreshAllShownItem();
        }

        private LoopListViewItem2 OnSymbolItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_AllianceIconList == null || index >= m_AllianceIconList.Count)
                return null;

            LoopListViewItem2 item = null;
            // The ends are "Item2" spacers, as in the pattern list.
            if (index == 0 || index == m_AllianceIconList.Count - 1)
            {
                item = listView.NewListViewItem("Item2");
            }
            else
            {
                item = listView.NewListViewItem("Item1");
                AllianceIconItemScript script = item.GetComponent<AllianceIconItemScript>();
                if (script != null)
                {
                    var info = m_AllianceIconList[index];
                    // Looks for the sprite as an AllianceFlag icon first, then falls back to
                    // TrophyRoadSymbol. Only the type that was used is registered with
                    // m_needUnload.
                    var icon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AllianceFlag, info.image);
                    if(icon == null)
                    {
                        icon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TrophyRoadSymbol, info.image);
                        m_needUnload.AddUnloadSprite(IconType.TrophyRoadSymbol);
                    }
                    else
                    {
                        m_needUnload.AddUnloadSprite(IconType.AllianceFlag);
                    }
                    script.SetImageSprite(icon);
                }
            }
            return item;
        }
        private void OnSymbolSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            int index = listView.CurSnapNearestItemIndex;
            // Accepts real entries 1 through Count - 2, storing the index minus one. Item 1 hides
            // Image_Icon, so the first symbol choice shows no symbol. Items 2 and later load a
            // sprite with the same AllianceFlag-then-TrophyRoadSymbol fallback as
            // OnSymbolItemByIndex.
            if (index >= 1 && m_AllianceIconList != null && index <= m_AllianceIconList.Count - 2)
            {
                m_CurSymbolIndex = index - 1;
                Sprite sprite = null;
                if (index > 1)
                {
                    var info = m_AllianceIconList[index];
                    sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AllianceFlag, info.image);
                    if (sprite == null)
                    {
                        sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TrophyRoadSymbol, info.image);
                        m_needUnload.AddUnloadSprite(IconType.TrophyRoadSymbol);
                    }
                    else
                    {
                        m_needUnload.AddUnloadSprite(IconType.AllianceFlag);
                    }
                    Image_Icon.sprite = sprite;
                }
                Image_Icon.gameObject.SetActive(index > 1);
            }
        }

        private void SymbolLateUpdate()
        {
            LoopListView_Symbol.UpdateAllShownItemSnapData();

            int totalCount = LoopListView_Symbol.ShownItemCount;
            for (int i = 0; i < totalCount; ++i)
            {
                var item = LoopListView_Symbol.GetShownItemByIndex(i);
                AllianceIconItemScript script = item.GetComponent<AllianceIconItemScript>();
                if (script != null)
                {
                    // Uses the same scale rule as PatternLateUpdate: full size at the snap center
                    // and zero at 260 units away.
                    float scale = 1.0f - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 260;
                    script.SetLocalScale(scale);
                }
            }
        }

        private void OnSymbolLeftClick()
        {
            // Clamped at 0, which selects list item 1.
            if (m_CurSymbolIndex > 0)
            {
                m_CurSymbolIndex -= 1;
            }
            LoopListView_Symbol.MovePanelToItemIndex(m_CurSymbolIndex, 0);
            LoopListView_Symbol.FinishSnapImmediately();
        }

        private void OnSymbolRightClick()
        {
            // Clamped at Count - 3, which keeps the selection on the last real symbol, item Count
            // - 2.
            if (m_CurSymbolIndex < m_AllianceIconList.Count - 3)
            {
                m_CurSymbolIndex += 1;
            }
            LoopListView_Symbol.MovePanelToItemIndex(m_CurSymbolIndex, 0);
            LoopListView_Symbol.FinishSnapImmediately();
        }

        /// <summary>
        /// Runs once from OnInit. Later openings keep whatever type the player last chose.
        /// </summary>
        private void InitSetting()
        {
            SetAllianceType(AllianceType.Open);
        }

        private void InitSettingData()
        {
            InitLanguageData();
        }

        /// <summary>
        /// Re-applies the stored type, trophies and language so their labels and icons match the
        /// fields.
        /// </summary>
        private void UpdateSettingView()
        {
            SetAllianceType(m_AllianceType);
            SetRequiredTrophies(m_RequiredTrophies);
            SetLanguage(m_LanguageIndex);
        }

        private void SetAllianceType(AllianceType type)
        {
            m_AllianceType = type;
            // Any type other than InviteOnly is shown with the open label.
            string typeName = LanguageManager.Instance.GetLanguageText("alliance_panel_open_desc_001");
            if (m_AllianceType == AllianceType.InviteOnly)
            {
                typeName = LanguageManager.Instance.GetLanguageText("alliance_panel_invite_only_desc_001");
            }
            Text_Type.text = typeName;
        }

        private void OnTypeLeftClick()
        {
            // With only Open and InviteOnly in use, the left and right buttons both flip between
            // the two.
            if (m_AllianceType == AllianceType.Open)
            {
                m_AllianceType = AllianceType.InviteOnly;
            }
            else
            {
                m_AllianceType = AllianceType.Open;
            }
            SetAllianceType(m_AllianceType);
        }

        private void OnTypeRightClick()
        {
            if (m_AllianceType == AllianceType.Open)
            {
                m_AllianceType = AllianceType.InviteOnly;
            }
            else
            {
                m_AllianceType = AllianceType.Open;
            }
            SetAllianceType(m_AllianceType);
        }

        private void SetRequiredTrophies(int requiredTrophies)
        {
            m_RequiredTrophies = requiredTrophies;
            Text_RequiredTrophies.text = string.Format("{0}", m_RequiredTrophies);
        }

        private void OnRequiredTrophiesLeftClick()
        {
            // Wraps from below the minimum to the maximum. For example, with a minimum of 0, a
            // maximum of 1000 and a step of 100, pressing left at 0 gives -100, which wraps to
            // 1000.
            m_RequiredTrophies -= AllianceModel.Instance.RequiredUnitTrophies;
            if (m_RequiredTrophies < AllianceModel.Instance.RequiredMinTrophies)
            {
                m_RequiredTrophies = AllianceModel.Instance.RequiredMaxTrophies;
            }
            SetRequiredTrophies(m_RequiredTrophies);
        }

        private void OnRequiredTrophiesRightClick()
        {
            // Wraps from above the maximum to the minimum. Under the same example values, pressing
            // right at 1000 gives 1100, which wraps to 0.
            m_RequiredTrophies += AllianceModel.Instance.RequiredUnitTrophies;
            if (m_RequiredTrophies > AllianceModel.Instance.RequiredMaxTrophies)
            {
                m_RequiredTrophies = AllianceModel.Instance.RequiredMinTrophies;
            }
            SetRequiredTrophies(m_RequiredTrophies);
        }

        private void InitLanguageData()
        {
            // Caches the row count. SetLanguage and the arrow handlers use it as their upper
            // bound.
            m_LanguageCount = ConfAllianceLanguage.array.Count;
        }

        private void SetLanguage(int index)
        {
            m_LanguageIndex = index;
            // An index outside the table changes nothing except the stored index. m_LanguageId and
            // the shown flag and text keep their previous values.
            if (m_LanguageIndex >= 0 && m_LanguageIndex < m_LanguageCount)
            {
                ConfAllianceLanguage info = ConfAllianceLanguage.array[m_LanguageIndex];
                m_LanguageId = info.sn;
                Image_Language.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.NewAllianceFlag, info.flag);
                m_needUnload.AddUnloadSprite(IconType.NewAllianceFlag);
                Text_Language.text = LanguageManager.Instance.GetLanguageText(info.language);
            }
        }

        private void OnLanguageLeftClick()
        {
            // Wraps below 0 to the last row. For example, with 5 rows, pressing left at 0 gives 4.
            m_LanguageIndex -= 1;
            if (m_LanguageIndex < 0)
            {
                m_LanguageIndex = m_LanguageCount - 1;
            }
            SetLanguage(m_LanguageIndex);
        }

        private void OnLanguageRightClick()
        {
            // Wraps past the last row back to 0. For example, with 5 rows, pressing right at 4
            // gives 0.
            m_LanguageIndex += 1;
            if (m_LanguageIndex > m_LanguageCount - 1)
            {
                m_LanguageIndex = 0;
            }
            SetLanguage(m_LanguageIndex);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGemClick()
        {
            var type = LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems");
            var describeText = LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems");
            // Places the gem tip 0.7 world units right of and below the gem button's position.
            TipManager.Instance.ShowCommonTip(type, describeText, new Vector2(this.GameButton_Gem.transform.position.x + 0.7f, this.GameButton_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnMenuJoinClick()
        {
            SoundManager.Instance.PlaySound((int)ConstSound.UI_commonCommon);
            SetMenuState(MenuType.Join);
        }

        private void OnMenuCreateClick()
        {
            SoundManager.Instance.PlaySound((int)ConstSound.UI_commonCommon);
            SetMenuState(MenuType.Create);
        }

        private void OnCreatedClick()
        {
            // Uses the length last reported by ValidateInput_Name, not the current text length. A
            // name shorter than the minimum shows the error dialog below instead.
            if (m_InputNameCurLength >= m_InputNameMinLength)
            {
                string name = InputField_Name.text;
                string desc = InputField_Desc.text;
                // These values are kept only when the chosen list slot holds null. Otherwise the
                // entry's sn replaces them.
                int bannerBackgroud = 101;
                // Converts the stored offset back to a list index. For example, offset 4 reads
                // item 5, the entry the carousel centered.
                ConfAllianceFlag iconBgInfo = m_AllianceIconBgList[m_CurPatternIndex + 1];
                if (iconBgInfo != null)
                {
                    bannerBackgroud = iconBgInfo.sn;
                }
                int banner = 214;
                ConfAllianceFlag iconInfo = m_AllianceIconList[m_CurSymbolIndex + 1];
                if (iconInfo != null)
                {
                    banner = iconInfo.sn;
                }
                // Entry requests are needed only for InviteOnly alliances.
                bool needRequest = m_AllianceType == AllianceType.InviteOnly;
                int requiredTrophies = m_RequiredTrophies;
                int language = m_LanguageId;

                // Always sent as an empty list.
                List<int> labelIds = new List<int>();

                int createCost = AllianceModel.Instance.GetAllianceCreateCost();
                // The affordability check uses the cost fetched at click time. When gems suffice,
                // a confirm window shows that cost and sends the create request only if the player
                // confirms.
                if (PlayerModel.Instance.Gem >= createCost)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param()
                    {
                        Action_Confirm = () =>
                        {
                            // The values were copied into locals at click time, so changes made
                            // while the confirm window is open do not alter the request.
                            AllianceModel.Instance.CSCreateLeague(name, desc, bannerBackgroud, banner, needRequest, requiredTrophies, language, labelIds);
                        },
                        NeedGemNum = createCost,
                    });
                }
                else
                {
                    // When gems are short, the dialog's OK button opens the gem shop. Closing the
                    // shop reopens this window.
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                    {
                        OK = () => { WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem, CloseCallBack = () => { WindowManager.ShowWindow(WindowID.WindowID_AllianceCreated); } }); },
                        TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                        InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                        OpenType = OpenTwiceNotarizeType.OpenTwiceNotarizeOneOKAction,
                        OKID = "insufficient_gems_panel_btn_001",
                    });
                }
            }
            else
            {
                //提示：错误的名称
                string titleId = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005");
                string infoId = LanguageManager.Instance.GetLanguageText("alliance_name_erroe_desc_001");
                AllianceNotificationModel.Instance.ShowAllianceTwiceNotarizeOneOK(titleId, infoId, "UI_Window_HeroLevelUpResult_04");
            }
        }

        private void OnRefreshToken()
        {
            UpdateTokenView();
        }

        private void OnAllianceCreate(object value)
        {
            // Requests GVE activity info again only when a cached reply exists, its errorCode is
            // not -2, the activity is not marked ended and gveStatus is above 2.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 &&
                !HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
            {
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }

            // After creation, the alliance window opens on its Members tab, and a completion
            // message is shown on top.
            WindowManager.ShowWindow(WindowID.WindowID_Alliance, new Window_AllianceScript.Param() { MenuType = Window_AllianceScript.MenuType.Members });
            string titleId = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005");
            string infoId = LanguageManager.Instance.GetLanguageText("alliance_create_completion_desc_001");
            AllianceNotificationModel.Instance.ShowAllianceTwiceNotarizeOneOK(titleId, infoId, "UI_Window_HeroLevelUpResult_04");
        }

        private void OnAllianceJoinComplete(object value)
        {
            // Uses the same GVE refresh conditions as OnAllianceCreate, then closes this window.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 &&
                !HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
            {
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }
            HideWindow();
        }

        private void OnBeginDrag()
        {

        }

        private void OnDraging()
        {

        }

        private void OnEndDrag()
        {
            // Speed is the horizontal scroll velocity, and startIndex is the page currently
            // nearest the snap point.
            float speed = LoopListView_PageView.ScrollRect.velocity.x;
            int startIndex = LoopListView_PageView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = LoopListView_PageView.GetShownItemByItemIndex(startIndex);
            // If the nearest page is not shown, snap data is cleared and no target is set.
            if (item == null)
            {
                LoopListView_PageView.ClearSnapData();
                return;
            }

                // A drag slower than 50 in either direction snaps back to the current page.
                if (Mathf.Abs(speed) < 50)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex);
                    return;
                }
            // The sign of the page's left-top corner in the viewport, together with the drag
            // direction, picks the target. For example, a corner at x = -30 with speed -200 moves
            // to startIndex + 1, while the same corner with speed 200 stays on startIndex.
            Vector3 pos = LoopListView_PageView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            if (pos.x > 0)
            {
                if (speed > 0)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex - 1);
                }
                else
                {

                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex);
                }
            }
            else if (pos.x < 0)
            {
                if (speed > 0)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex);
                }
                else
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex + 1);
                }
            }
            else
            {
                // A corner exactly at x = 0 always moves one page in the drag direction. Speed
                // cannot be zero here because the slow-drag check returned earlier.
                if (speed > 0)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex - 1);
                }
                else
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(startIndex + 1);
                }
            }
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            // Returns null for any page outside 0 to pageViewLength - 1, which ends the list.
            if (pageIndex < 0 || pageIndex >= pageViewLength) return null;
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            AllianceActivityItem allianceActivityItem = AllianceActivityItem.GetByComponent(item.gameObject);
            // Each page gets its index, this window's id and the window Data. The new item is then
            // appended to allianceActivityItems.
            allianceActivityItem.SetData(pageIndex, WindowID.WindowID_AllianceCreated, Data);
            allianceActivityItems.Add(allianceActivityItem);
            return item;
        }

         /// <summary>
         /// Handles the UpdateActivityItemByCreated notification by rebuilding the shown pages.
         /// </summary>
         private void UpdateActivityItemByCreated()
         {
             LoopListView_PageView.RefreshAllShownItem();
         }

        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
        }
    }
}
