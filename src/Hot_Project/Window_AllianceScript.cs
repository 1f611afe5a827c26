/*
 * Runs a full-screen alliance window with four tabs (members, titans, war and alliance search).
 * Each panel is handled by its own sub-view object, which is created in Init and then driven
 * through the same Init, Data, Open, UpdateView and Close steps as this window. OnInit finds the
 * UI children, builds the sub-views and sets up the activity page list. OnData reads the window's
 * Data to choose a tab and reloads alliance and chat data. OnOpen requests or prepares the GVE
 * activity state, attaches listeners, opens every sub-view and applies the chosen tab. Toggle
 * changes and notifications then route through SetMenuState, UpdateView and the chat and token
 * refresh methods until OnClose detaches everything in the same order.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using msg;

namespace Hot_Project
{
    public class Window_AllianceScript : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_BossEnergy;
        private TextMeshProUGUI Text_BossEnergy;
        /// <summary>
        /// The button sits on the Rect_BossEnergy container, so a click anywhere on the energy
        /// display opens the tip from OnBossEnergyClick.
        /// </summary>
        private GameButton GameButton_BossEnergy;
        /// <summary>
        /// The four tab toggles decide which panel is visible. Only their switch-on events are
        /// handled, in AddListener.
        /// </summary>
        private Toggle Toggle_Members;
        private Toggle Toggle_Titans;
        private Toggle Toggle_War;
        private Toggle Toggle_Alliances;
        /// <summary>
        /// These buttons are found on the same Item1 to Item4 objects as the toggles. Their clicks
        /// go through OnMenu*ButtonClick, which can refuse to switch the toggle, as the War tab
        /// does.
        /// </summary>
        private GameButton GameButton_MenuMembers;
        private GameButton GameButton_MenuTitans;
        private GameButton GameButton_MenuWar;
        private GameButton GameButton_MenuAlliances;
        /// <summary>
        /// This red dot is registered under key 604 while the window is open and removed again in
        /// RemoveListener.
        /// </summary>
        private RedDot AllianceWarRedDot;

        private GameObject Rect_Info;
        private GameButton GameButton_Option;
        /// <summary>
        /// The request badge is shown only when the pending join-request count from
        /// UpdateButtonView is above zero.
        /// </summary>
        private GameObject Rect_RequestNum;
        private TextMeshProUGUI Text_RequestNum;
        private GameButton GameButton_Levave;

        private GameObject Rect_Members;
        private GameObject Rect_Titans;
        private GameObject Rect_War;
        private GameObject Rect_Chat;
        private GameButton GameButton_Chat;
        /// <summary>
        /// Both scroll axes of the chat preview are turned off in InitChatListView, so only
        /// UpdateChatItemList positions it.
        /// </summary>
        private LoopListView2 LoopListView_Chat;
        private RedDot RedDot_Chat;
        private GameObject Rect_Alliances;
        private GameButton GameButton_LeaderboardButton;

        /// <summary>
        /// InitChatData swaps this for the list held by NewChatModel. The empty starting list means
        /// OnChatItemByIndex returns null for every index before chat data is loaded.
        /// </summary>
        private List<DZChatMessageInfo> m_AllianceChatList = new List<DZChatMessageInfo>();

        // Sub views
        private AllianceInfoScript m_AllianceInfoScript;
        private AllianceMemberListScript m_AllianceMemberListScript;
        private AllianceTitansScript m_AllianceTitansScript;
        private AllianceWarsScript m_AllianceWarsScript;
        private AllianceSearchScript m_AllianceSearch;

        /// <summary>
        /// Filled by UpdateData from AllianceModel. The leave flow reads its Name, CurMemberNum and
        /// Id, so it must be set, as OpenData does, before the leave button is used.
        /// </summary>
        private AllianceInfo m_AllianceInfo = null;

        // Param
        private Param param = new Param();
        /// <summary>
        /// The values start at 1, so a default MenuType of 0 matches no case in SetMenuState or
        /// UpdateView.
        /// </summary>
        public enum MenuType
        {
            Members = 1,
            Titans,
            War,
            Alliances,
        }
        /// <summary>
        /// Holds the current tab. InitData resets it to Members, OpenData may change it to Titans,
        /// and SetMenuState overwrites it on each switch.
        /// </summary>
        private MenuType m_MenuType = MenuType.Members;

        /// <summary>
        /// Carries the tab requested by whoever opens the window. OpenData also accepts the global
        /// Window_AllianceScript.Param type and converts its MenuType by casting.
        /// </summary>
        public struct Param
        {
            public MenuType MenuType;
        }

        /// <summary>
        /// Items are appended in OnGetItemByIndex each time the page list builds an item, and the
        /// list is cleared only in Init. AddListener and RemoveListener use the first entry's GVE
        /// red dot when at least one item exists.
        /// </summary>
        private List<AllianceActivityItem> allianceActivityItems = new List<AllianceActivityItem>();
        private GameObject Rect_PageView;
        private LoopListView2 LoopListView_PageView;
        /// <summary>
        /// The number of activity pages. OpenData sets it back to 1, and OnGetItemByIndex returns
        /// null for any page index outside 0 to pageViewLength-1.
        /// </summary>
        private int pageViewLength = 1;

        /// <summary>
        /// Init must run first because it finds every component and creates the sub-views that the
        /// other steps use. Listeners are only attached in OnOpen, so the toggle changes in
        /// InitData fire no callbacks here. InitView turns on every panel root before the
        /// sub-views' OnInit runs.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();

            InitData();
            InitView();
            InitOtherView();
        }

        /// <summary>
        /// All data loading is done in OpenData.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // The GVE activity info is requested when none has been received yet, or when it holds
            // errorCode -1 while the GVE switch is on. The UI for that case is built once the
            // response arrives.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo == null ||
                ((HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == -1)
                 && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch
                )
            )
            {
                // 当做请求, 对返回数据进行 UI 初始化
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }
            else
            {
                // Activity info is already present, so the reward counts are recomputed right
                // away.
                HotSingleton<AllianceGveModel>.Instance.InitGveStageRewardNum();
                // UI 初始化时候需要判断是否有数据, 有的话进行判断 init
                if (!HotSingleton<AllianceGveModel>.Instance.IsInitGveData &&
                    HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null &&
                    HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
                {
                    // The flag is set before the reward selection is initialized, so that setup
                    // runs only once while IsInitGveData stays true. Info with errorCode -2 never
                    // triggers it.
                    HotSingleton<AllianceGveModel>.Instance.IsInitGveData = true;
                    HotSingleton<AllianceGveModel>.Instance.InitGveStageRewardSlected();
                }
            }

            // Listeners are attached before the sub-views open, and SetMenuState comes last, so
            // the first view refresh runs with all sub-views open and the toggle callbacks active.
            AddListener();

            // The GVE red point is refreshed on both paths above, after any request or local
            // setup.
            HotSingleton<AllianceGveModel>.Instance.UpdateGveRedPoint();
            OnInfoOpen();
            OnMemberListOpen();
            OnTitansOpen();
            OnWarsOpen();
            OnSearchOpen();

            // This applies the tab chosen by InitData or OpenData, which set m_MenuType without
            // calling SetMenuState.
            SetMenuState(m_MenuType);
        }

        /// <summary>
        /// On drift-screen devices a DriftScreenBottomHelper is reused if the root already has one,
        /// or added once otherwise, and then told to update.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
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
        /// Closing mirrors opening: listeners come off first, then each sub-view closes. The
        /// message queue is checked for this window's Id, and resource clearing runs last.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
            OnInfoClose();
            OnMemberListClose();
            OnTitansClose();
            OnWarsClose();
            OnSearchClose();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            base.OnCloseClearRes();
        }

        /// <summary>
        /// Looks up every UI element by path under the window, or under Rect_Info and Rect_PageView
        /// where a parent is given. Each sub-view is created right after its root is found. The
        /// chat red dot and the activity page list are also set up here.
        /// </summary>
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Image_BossEnergy = FindChildComponent<Image>("Rect_Top/Rect_BossEnergy/Image_BossEnergy");
            Text_BossEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_BossEnergy/Image_BossEnergyBg/Text_BossEnergyNum");
            GameButton_BossEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_BossEnergy");

            // Item1 to Item4 map in order to Members, Titans, War and Alliances. The same paths
            // are used again below for the matching buttons.
            Toggle_Members = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item1");
            Toggle_Titans = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item2");
            Toggle_War = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item3");
            Toggle_Alliances = FindChildComponent<Toggle>("Rect_Toggle/Toggle_Menu/Content/Item4");
            GameButton_MenuMembers = FindChildComponent<GameButton>("Rect_Toggle/Toggle_Menu/Content/Item1");
            GameButton_MenuTitans = FindChildComponent<GameButton>("Rect_Toggle/Toggle_Menu/Content/Item2");
            GameButton_MenuWar = FindChildComponent<GameButton>("Rect_Toggle/Toggle_Menu/Content/Item3");
            GameButton_MenuAlliances = FindChildComponent<GameButton>("Rect_Toggle/Toggle_Menu/Content/Item4");
            AllianceWarRedDot = FindChildComponent<RedDot>("Rect_Toggle/Toggle_Menu/Content/Item3/RedDotItem");

            Rect_Info = FindChild("Rect_Info");
            // The info sub-view must be created here, before InitOtherView calls its OnInit.
            SetInfoRoot(Rect_Info);
            // These lookups are relative to Rect_Info, not to the window root.
            GameButton_Option = FindChildComponent<GameButton>("Image_Bg2/OptionButton", Rect_Info);
            Rect_RequestNum = FindChild("Image_Bg2/OptionButton/Num", Rect_Info);
            Text_RequestNum = FindChildComponent<TextMeshProUGUI>("Image_Bg2/OptionButton/Num/Text", Rect_Info);
            GameButton_Levave = FindChildComponent<GameButton>("Image_Bg2/LeaveButton", Rect_Info);

            Rect_Members = FindChild("Rect_Members");
            SetMemberListRoot(Rect_Members);
            Rect_Titans = FindChild("Rect_Titans");
            SetTitansRoot(Rect_Titans);
            Rect_War = FindChild("Rect_War");
            SetWarsRoot(Rect_War);
            Rect_Chat = FindChild("Rect_Chat");
            // The chat button is the Rect_Chat object itself, so the whole chat preview acts as
            // one button.
            GameButton_Chat = FindChildComponent<GameButton>("Rect_Chat");
            LoopListView_Chat = FindChildComponent<LoopListView2>("Rect_Chat/Scroll View");
            RedDot_Chat = FindChildComponent<RedDot>("Rect_Chat/RedDotItem");
            Rect_Alliances = FindChild("Rect_Alliances");
            SetSearchRoot(Rect_Alliances);
            GameButton_LeaderboardButton = FindChildComponent<GameButton>("Rect_Alliances/Image/LeaderboardButton");

            // The chat red dot is registered under key 602 here, once per init, not in
            // AddListener. UpdateChatView reads the same key.
            Singleton<RedDotManager>.Instance.AddPoint(602, RedDot_Chat);

            // Activity items from earlier list builds are dropped before the page list is
            // initialized.
            allianceActivityItems.Clear();
            Rect_PageView = FindChild("Rect_PageView");
            LoopListView_PageView = FindChildComponent<LoopListView2>("ScrollView_LeftToRight", Rect_PageView);
            // The page list gets the shared init settings with 300 passed in. The snap velocity
            // threshold is raised to 99999, so the release speed is practically always below it,
            // and OnEndDrag picks the snap target itself.
            LoopListViewInitParam param = CommonUtil.GetSuperListViewInitParam(300);
            param.mSnapVecThreshold = 99999f;
            LoopListView_PageView.mOnBeginDragAction = OnBeginDrag;
            LoopListView_PageView.mOnDragingAction = OnDraging;
            LoopListView_PageView.mOnEndDragAction = OnEndDrag;
            LoopListView_PageView.mOnSnapNearestChanged = OnSnapNearestChanged;
            // The list is created with a count of -1. OpenData later sets the count to
            // pageViewLength.
            LoopListView_PageView.InitListView(-1, OnGetItemByIndex, param);
        }

        /// <summary>
        /// Every panel root is switched on so that each is active when its sub-view initializes.
        /// SetMenuState later hides the ones the current tab does not use.
        /// </summary>
        private void InitView()
        {
            Rect_Info.SetActive(true);
            Rect_Members.SetActive(true);
            Rect_Titans.SetActive(true);
            Rect_War.SetActive(true);
            Rect_Chat.SetActive(true);
            Rect_Alliances.SetActive(true);
        }

        /// <summary>
        /// Runs each sub-view's OnInit and sets up the chat list, in the same order as the roots
        /// were created in Init.
        /// </summary>
        private void InitOtherView()
        {
            OnInfoInit();
            OnMemberListInit();
            OnTitansInit();
            OnWarsInit();
            InitChatListView();
            OnSearchInit();
        }

        /// <summary>
        /// Resets the tabs to Members. It is also called from HideWindow while the listeners are
        /// still attached. If Members was off at that point, turning it on runs OnMenuMembersClick
        /// and SetMenuState before the window hides.
        /// </summary>
        private void InitData()
        {
            Toggle_Members.isOn = true;
            Toggle_Titans.isOn = false;
            Toggle_War.isOn = false;
            Toggle_Alliances.isOn = false;
            m_MenuType = MenuType.Members;
        }

        /// <summary>
        /// Attaches button handlers, toggle callbacks, red dots and notification handlers, then
        /// tells the main UI update event false. RemoveListener undoes each of these and sends
        /// true.
        /// </summary>
        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_BossEnergy.onEnableClick.AddListener(OnBossEnergyClick);
            GameButton_MenuMembers.onEnableClick.AddListener(OnMenuMembersButtonClick);
            GameButton_MenuTitans.onEnableClick.AddListener(OnMenuTitansButtonClick);
            GameButton_MenuWar.onEnableClick.AddListener(OnMenuWarButtonClick);
            GameButton_MenuAlliances.onEnableClick.AddListener(OnMenuAlliancesButtonClick);

            // Each toggle reacts only when switched on. The event for the toggle being switched
            // off is ignored, so one tab change runs SetMenuState once.
            Toggle_Members.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    OnMenuMembersClick();
                }
            });
            Toggle_Titans.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    OnMenuTitansClick();
                }
            });
            Toggle_War.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    OnMenuWarClick();
                }
            });
            Toggle_Alliances.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    OnMenuAlliancesClick();
                }
            });
            GameButton_Option.onEnableClick.AddListener(OnOptionClick);
            GameButton_Levave.onEnableClick.AddListener(OnLevaveClick);
            GameButton_Chat.onEnableClick.AddListener(OnChatClick);

            Singleton<RedDotManager>.Instance.AddPoint(604, AllianceWarRedDot);
            // The GVE red dot is registered only if the page list has already built an activity
            // item. With an empty list, key 605 gets no dot from this window.
            if (allianceActivityItems.Count > 0)
            {
                Singleton<RedDotManager>.Instance.AddPoint(605,
                    allianceActivityItems[0].AllianceGveRedDot);
            }

            GameButton_LeaderboardButton.onEnableClick.AddListener(OnLeaderboardButtonClick);

            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
            NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_LEAVE", OnAllianceLeave);
            NotificationManager.Instance.Add("ApplicationCMD_ALLIANCE_UPDATE", OnAllianceUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_CHAT_ROOM_ALLIANCE_GAIN_MESSAGE_LIST",
                OnGetAllianceAllRoomMsgInfo);
            NotificationManager.Instance.Add("ApplicationCMD_CHAT_ROOM_ALLIANCE_ADD_MESSAGE",
                OnAddAllianceRoomMsgInfo);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateActivityItem",
                UpdateActivityItem);

            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", false);
        }

        /// <summary>
        /// The toggle callbacks are anonymous lambdas, so they are cleared with RemoveAllListeners
        /// rather than removed one by one like the buttons and notifications.
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_BossEnergy.onEnableClick.RemoveListener(OnBossEnergyClick);
            GameButton_MenuMembers.onEnableClick.RemoveListener(OnMenuMembersButtonClick);
            GameButton_MenuTitans.onEnableClick.RemoveListener(OnMenuTitansButtonClick);
            GameButton_MenuWar.onEnableClick.RemoveListener(OnMenuWarButtonClick);
            GameButton_MenuAlliances.onEnableClick.RemoveListener(OnMenuAlliancesButtonClick);

            Toggle_Members.onValueChanged.RemoveAllListeners();
            Toggle_Titans.onValueChanged.RemoveAllListeners();
            Toggle_War.onValueChanged.RemoveAllListeners();
            Toggle_Alliances.onValueChanged.RemoveAllListeners();
            GameButton_Option.onEnableClick.RemoveListener(OnOptionClick);
            GameButton_Levave.onEnableClick.RemoveListener(OnLevaveClick);
            GameButton_Chat.onEnableClick.RemoveListener(OnChatClick);

            Singleton<RedDotManager>.Instance.RemovePoint(604, AllianceWarRedDot);
            if (allianceActivityItems.Count > 0)
            {
                Singleton<RedDotManager>.Instance.RemovePoint(605,
                    allianceActivityItems[0].AllianceGveRedDot);
            }

            GameButton_LeaderboardButton.onEnableClick.RemoveListener(OnLeaderboardButtonClick);

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
            NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_LEAVE", OnAllianceLeave);
            NotificationManager.Instance.Remove("ApplicationCMD_ALLIANCE_UPDATE", OnAllianceUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_CHAT_ROOM_ALLIANCE_GAIN_MESSAGE_LIST",
                OnGetAllianceAllRoomMsgInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_CHAT_ROOM_ALLIANCE_ADD_MESSAGE",
                OnAddAllianceRoomMsgInfo);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateActivityItem",
                UpdateActivityItem);

            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", true);
        }

        /// <summary>
        /// Stores the tab, shows its panels and refreshes them. The three alliance tabs show Info
        /// and Chat plus their own panel; for example, War shows Info, War and Chat. Alliances
        /// shows only the search panel.
        /// </summary>
        private void SetMenuState(MenuType menuType)
        {
            m_MenuType = menuType;

            switch (menuType)
            {
                case MenuType.Members:
                    Rect_Info.SetActive(true);
                    Rect_Members.SetActive(true);
                    Rect_Titans.SetActive(false);
                    Rect_War.SetActive(false);
                    Rect_Chat.SetActive(true);
                    Rect_Alliances.SetActive(false);
                    break;
                case MenuType.Titans:
                    Rect_Info.SetActive(true);
                    Rect_Members.SetActive(false);
                    Rect_Titans.SetActive(true);
                    Rect_War.SetActive(false);
                    Rect_Chat.SetActive(true);
                    Rect_Alliances.SetActive(false);
                    break;
                case MenuType.War:
                    Rect_Info.SetActive(true);
                    Rect_Members.SetActive(false);
                    Rect_Titans.SetActive(false);
                    Rect_War.SetActive(true);
                    Rect_Chat.SetActive(true);
                    Rect_Alliances.SetActive(false);
                    break;
                case MenuType.Alliances:
                    Rect_Info.SetActive(false);
                    Rect_Members.SetActive(false);
                    Rect_Titans.SetActive(false);
                    Rect_War.SetActive(false);
                    Rect_Chat.SetActive(false);
                    Rect_Alliances.SetActive(true);
                    break;
            }

            // UpdateView runs after the visibility change, so only the newly shown panels are
            // refreshed.
            UpdateView();
        }

        /// <summary>
        /// Checks the alliance message queue, then reads Data into param. Only a Titans request
        /// changes m_MenuType; Members, War or Alliances in Data leave the current tab, which is
        /// Members after InitData. The toggles are synced only when Data is present.
        /// </summary>
        private void OpenData()
        {
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.Alliance);
            if (Data != null)
            {
                if (Data is global::Window_AllianceScript.Param)
                {
                    global::Window_AllianceScript.Param oldParam = (global::Window_AllianceScript.Param)Data;
                    // The old Param type is converted by casting its MenuType, so its numeric
                    // value carries over unchanged.
                    param = new Param { MenuType = (MenuType)oldParam.MenuType };
                }
                else
                {
                    // Any non-null Data must be one of the two Param types, because an unboxing
                    // cast to another type throws InvalidCastException.
                    param = (Param)Data;
                }

                if (param.MenuType == MenuType.Titans)
                {
                    m_MenuType = param.MenuType;
                }

                SetMenuToggle();
            }

            // Resets the page list to one page and rebuilds the shown items, so the activity item
            // receives the current Data through OnGetItemByIndex.
            pageViewLength = 1;
            LoopListView_PageView.SetListItemCount(pageViewLength);
            LoopListView_PageView.RefreshAllShownItem();

            // The alliance info is loaded before the sub-views receive Data, because the leave and
            // button views depend on it.
            UpdateData();
            OnInfoData();
            OnMemberListData();
            OnTitansData();
            OnWarsData();
            InitChatData();
            OnSearchData();
        }

        /// <summary>
        /// Makes exactly one toggle match m_MenuType. Whether this triggers callbacks depends on
        /// whether AddListener has run yet.
        /// </summary>
        private void SetMenuToggle()
        {
            Toggle_Members.isOn = m_MenuType == MenuType.Members;
            Toggle_Titans.isOn = m_MenuType == MenuType.Titans;
            Toggle_War.isOn = m_MenuType == MenuType.War;
            Toggle_Alliances.isOn = m_MenuType == MenuType.Alliances;
        }

        private void UpdateData()
        {
            m_AllianceInfo = Singleton<AllianceModel>.Instance.MyAllianceInfo;
        }

        /// <summary>
        /// Refreshes the shared info header, buttons and chat along with the panel for the current
        /// tab. The Alliances tab refreshes only the search view. The energy display is updated for
        /// every tab.
        /// </summary>
        private void UpdateView()
        {
            switch (m_MenuType)
            {
                case MenuType.Members:
                    OnUpdateInfoView();
                    UpdateButtonView();
                    OnUpdateMemberListView();
                    UpdateChatView();
                    UpdateChatItemList();
                    break;
                case MenuType.Titans:
                    OnUpdateInfoView();
                    UpdateButtonView();
                    OnUpdateTitansView();
                    UpdateChatView();
                    UpdateChatItemList();
                    break;
                case MenuType.War:
                    OnUpdateInfoView();
                    UpdateButtonView();
                    OnUpdateWarsView();
                    UpdateChatView();
                    UpdateChatItemList();
                    break;
                case MenuType.Alliances:
                    OnUpdateSearchView();
                    break;
            }

            UpdateTokenView();
        }

        /// <summary>
        /// The War tab shows alliance war energy from the wars sub-view and falls back to "0/0"
        /// when that sub-view or its war data is missing. Every other tab shows the player's boss
        /// energy as current/max. Both branches register the UI icon sprite type for unloading.
        /// </summary>
        private void UpdateTokenView()
        {
            if (m_MenuType == MenuType.War)
            {
                Image_BossEnergy.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_UIBoxRes, "Ui_alliance war_frame_018");
                this.m_needUnload.AddUnloadSprite(IconType.IconType_UIBoxRes);

                int curEnergy = 0;
                int maxEnergy = 0;
                if (m_AllianceWarsScript != null && m_AllianceWarsScript.AllianceWarData != null)
                {
                    curEnergy = m_AllianceWarsScript.AllianceWarData.AllianceWarInfo.CurEnergy;
                    maxEnergy = m_AllianceWarsScript.AllianceWarData.AllianceWarInfo.MaxEnergy;
                }

                Text_BossEnergy.text = string.Format("{0}/{1}", curEnergy, maxEnergy);
            }
            else
            {
                Image_BossEnergy.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_UIBoxRes, "icon_token_alliance_boss");
                this.m_needUnload.AddUnloadSprite(IconType.IconType_UIBoxRes);

                Text_BossEnergy.text = string.Format("{0}/{1}", PlayerModel.Instance.BossEnergy, PlayerModel.Instance.Max_BossEnergy);
            }
        }

        /// <summary>
        /// The option button is hidden for common members and shown for any other member type. The
        /// join-request badge shows the count; for example, 3 requests gives a visible "3", while 0
        /// hides the badge.
        /// </summary>
        private void UpdateButtonView()
        {
            AllianceMemberInfo myAllianceMemberInfo = Singleton<AllianceModel>.Instance.MyAllianceMemberInfo;
            GameButton_Option.gameObject.SetActive(myAllianceMemberInfo.Type != AllianceMemberType.AllianceType_Common);
            int requestCount = Singleton<AllianceModel>.Instance.MyAllianceData.GetMemberRequestCount();
            Rect_RequestNum.SetActive(requestCount > 0);
            Text_RequestNum.text = string.Format("{0}", requestCount);
        }

        /// <summary>
        /// The tabs are reset before hiding, so the next open starts on Members unless Data
        /// requests Titans.
        /// </summary>
        private void HideWindow()
        {
            InitData();
            WindowManager.HideWindow(WindowID.WindowID_Alliance);
        }

        /// <summary>
        /// Each sub-view is created with its panel root and this window's id. The small wrappers
        /// below forward the window's lifecycle steps to it.
        /// </summary>
        private void SetInfoRoot(GameObject root)
        {
            m_AllianceInfoScript = new AllianceInfoScript(root, WindowID.WindowID_Alliance);
        }

        private void OnInfoInit()
        {
            m_AllianceInfoScript.OnInit();
        }

        /// <summary>
        /// The sub-views receive the raw Data object, not the converted param.
        /// </summary>
        private void OnInfoData()
        {
            m_AllianceInfoScript.OnData(Data);
        }

        private void OnInfoOpen()
        {
            m_AllianceInfoScript.OnOpen();
        }

        private void OnUpdateInfoView()
        {
            m_AllianceInfoScript.OnUpdateView();
        }

        private void OnInfoClose()
        {
            m_AllianceInfoScript.OnClose();

        }
        /// <summary>
        /// The member list sub-view follows the same create-then-forward pattern as the info
        /// sub-view.
        /// </summary>
        private void SetMemberListRoot(GameObject root)
        {
            m_AllianceMemberListScript = new AllianceMemberListScript(root, WindowID.WindowID_Alliance);
        }

        private void OnMemberListInit()
        {
            m_AllianceMemberListScript.OnInit();
        }

        private void OnMemberListData()
        {
            m_AllianceMemberListScript.OnData(Data);
        }

        private void OnMemberListOpen()
        {
            m_AllianceMemberListScript.OnOpen();
        }

        private void OnUpdateMemberListView()
        {
            m_AllianceMemberListScript.OnUpdateView();
        }

        private void OnMemberListClose()
        {
            m_AllianceMemberListScript.OnClose();
        }
        /// <summary>
        /// The titans sub-view is built the same way and is bound to Rect_Titans.
        /// </summary>
        private void SetTitansRoot(GameObject root)
        {
            m_AllianceTitansScript = new AllianceTitansScript(root, WindowID.WindowID_Alliance);
        }

        private void OnTitansInit()
        {
            m_AllianceTitansScript.OnInit();
        }

        private void OnTitansData()
        {
            m_AllianceTitansScript.OnData(Data);
        }

        private void OnTitansOpen()
        {
            this.m_AllianceTitansScript.OnOpen();
        }

        private void OnUpdateTitansView()
        {
            this.m_AllianceTitansScript.OnUpdateView();
        }

        private void OnTitansClose()
        {
            m_AllianceTitansScript.OnClose();
        }
        /// <summary>
        /// The wars sub-view is kept in a field because UpdateTokenView reads its AllianceWarData
        /// directly.
        /// </summary>
        private void SetWarsRoot(GameObject root)
        {
            m_AllianceWarsScript = new AllianceWarsScript(root, WindowID.WindowID_Alliance);
        }

        private void OnWarsInit()
        {
            m_AllianceWarsScript.OnInit();
        }

        private void OnWarsData()
        {
            m_AllianceWarsScript.OnData(Data);
        }

        private void OnWarsOpen()
        {
            m_AllianceWarsScript.OnOpen();
        }

        private void OnUpdateWarsView()
        {
            m_AllianceWarsScript.OnUpdateView();
        }

        private void OnWarsClose()
        {
            m_AllianceWarsScript.OnClose();
        }
        /// <summary>
        /// The chat preview starts with a count of -1 and has scrolling disabled, so users cannot
        /// drag it. UpdateChatItemList sets its real count and position.
        /// </summary>
        private void InitChatListView()
        {
            LoopListView_Chat.InitListView(-1, OnChatItemByIndex);
            LoopListView_Chat.ScrollRect.vertical = false;
            LoopListView_Chat.ScrollRect.horizontal = false;
        }

        /// <summary>
        /// Takes the reference to NewChatModel's alliance chat list, so later changes to that list
        /// are seen here without copying.
        /// </summary>
        private void InitChatData()
        {
            m_AllianceChatList = Singleton<NewChatModel>.Instance.allianceChatList;
        }

        /// <summary>
        /// Refreshes the chat red dot from the shared point under key 602.
        /// </summary>
        private void UpdateChatView()
        {
            RedDot_Chat.RefreshPoint(Singleton<RedDotManager>.Instance.GetPoint(602));
        }

        /// <summary>
        /// Sets the item count without resetting the position, then asks to move to index Count,
        /// one past the last message. For example, with 12 messages it moves to index 12 while the
        /// last one is 11. The snap is finished immediately so the newest messages appear at once.
        /// </summary>
        private void UpdateChatItemList()
        {
            LoopListView_Chat.SetListItemCount(m_AllianceChatList.Count, false);
            LoopListView_Chat.MovePanelToItemIndex(m_AllianceChatList.Count, 0);
            LoopListView_Chat.FinishSnapImmediately();
        }

        /// <summary>
        /// Returns null for negative or out-of-range indexes and for null entries. Otherwise it
        /// builds an "Item" row and passes it the message and its index.
        /// </summary>
        private LoopListViewItem2 OnChatItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || m_AllianceChatList == null || index >= m_AllianceChatList.Count)
            {
                return null;
            }

            DZChatMessageInfo chatMessageInfo = m_AllianceChatList[index];
            if (chatMessageInfo == null)
            {
                return null;
            }

            LoopListViewItem2 loopListViewItem2 = listView.NewListViewItem("Item");
            loopListViewItem2.GetComponent<AllianceChatItem>().SetItemData(chatMessageInfo, index);
            return loopListViewItem2;
        }
        /// <summary>
        /// The search sub-view is bound to Rect_Alliances and is the only panel refreshed on the
        /// Alliances tab.
        /// </summary>
        private void SetSearchRoot(GameObject root)
        {
            m_AllianceSearch = new AllianceSearchScript(root, WindowID.WindowID_Alliance);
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

        #region click
        private void OnCloseClick()
        {
            HideWindow();
        }
        /// <summary>
        /// The tip text depends on the tab, and the War tip is placed 1.1 units below the button
        /// instead of 0.7.
        /// </summary>
        private void OnBossEnergyClick()
        {
            if (m_MenuType != MenuType.War)
            {
                string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_TitanEnergy");
                string desc = LanguageManager.Instance.GetLanguageText("ui_tips_content_TitanEnergy");
                TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_BossEnergy.transform.position.x + 0.7f, GameButton_BossEnergy.transform.position.y - 0.7f), 0.5f);
            }
            else
            {
                string title = LanguageManager.Instance.GetLanguageText("alliance_war_energy_title");
                string desc = LanguageManager.Instance.GetLanguageText("alliance_war_energy_desc");
                TipManager.Instance.ShowCommonTip(title, desc, new Vector2(GameButton_BossEnergy.transform.position.x + 0.7f, GameButton_BossEnergy.transform.position.y - 1.1f), 0.5f);
            }
        }
        /// <summary>
        /// Button clicks only turn a toggle on, and only if it is off. The toggle callback then
        /// performs the actual tab switch.
        /// </summary>
        private void OnMenuMembersButtonClick()
        {
            if (!Toggle_Members.isOn)
            {
                Toggle_Members.isOn = true;
            }
        }
        private void OnMenuTitansButtonClick()
        {
            if (!Toggle_Titans.isOn)
            {
                Toggle_Titans.isOn = true;
            }
        }
        /// <summary>
        /// When the war notice flag is set, the War tab stays locked and a tip is shown instead.
        /// Otherwise the toggle is switched only if ShowAllianceWarTwiceNotarize returns false.
        /// </summary>
        private void OnMenuWarButtonClick()
        {
            if (!Toggle_War.isOn)
            {
                if (Singleton<AllianceModel>.Instance.IsWarNoticeVersion)
                {
                    var name = LanguageManager.Instance.GetLanguageText("alliance_main_panel_pag_003");
                    var text = LanguageManager.Instance.GetLanguageText("alliance_war_not_open_tips_001");
                    TipManager.Instance.ShowCommonTip(name, text, new Vector2(GameButton_MenuWar.transform.position.x, GameButton_MenuWar.transform.position.y - 0.7f), 0.5f);
                    return;
                }

                if (!Singleton<AllianceModel>.Instance.ShowAllianceWarTwiceNotarize())
                {
                    Toggle_War.isOn = true;
                }

            }
        }
        private void OnMenuAlliancesButtonClick()
        {
            if (!Toggle_Alliances.isOn)
            {
                Toggle_Alliances.isOn = true;
            }
        }
        private void OnMenuMembersClick()
        {
            SetMenuState(MenuType.Members);
        }
        private void OnMenuTitansClick()
        {
            SetMenuState(MenuType.Titans);
        }
        private void OnMenuWarClick()
        {
            SetMenuState(MenuType.War);
        }
        /// <summary>
        /// A search with an empty string is sent before the search panel is shown.
        /// </summary>
        private void OnMenuAlliancesClick()
        {
            Singleton<AllianceModel>.Instance.CSLeagueSearch("");
            //显示搜索下的联盟列表
            SetMenuState(MenuType.Alliances);
        }
        private void OnOptionClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_AllianceApprove);
        }

        /// <summary>
        /// Shows the family-quest warning at most once per device. It is stored in PlayerPrefs and
        /// only applies while the current family quest has familyQuestJoinAlliance false.
        /// </summary>
        public void ShowQuitAllianceWarn()
        {
            QuestInfo curQuestInfo = HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo;
            if (null != curQuestInfo
                && false == curQuestInfo.familyQuestJoinAlliance
                && PlayerPrefs.GetInt("Window_FamilyQuestInfoScript_QuitWarn", 0) == 0)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("WildQuest11"),
                    OpenType = OpenTwiceNotarizeType.OpenTwiceNotarizeType_TipOnly,
                    OKID = "UI_Window_HeroLevelUpResult_04"
                });
                PlayerPrefs.SetInt("Window_FamilyQuestInfoScript_QuitWarn", 1);
            }
        }

        /// <summary>
        /// On the first leave click while the family-quest warning is pending, the click only shows
        /// that warning and sets its PlayerPrefs flag. A chairman with more than one member gets a
        /// single-OK dialog with no leave action. A chairman alone (CurMemberNum 1) or any other
        /// member gets a two-button dialog whose confirm calls CSLeagueLeave.
        /// </summary>
        private void OnLevaveClick()
        {
            QuestInfo curQuestInfo = HotSingleton<QuestMapModel>.Instance.CurFamilyQuestInfo;
            if (null != curQuestInfo
                && false == curQuestInfo.familyQuestJoinAlliance
                && PlayerPrefs.GetInt("Window_FamilyQuestInfoScript_QuitWarn", 0) == 0)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("WildQuest23"),
                    InfoID = LanguageManager.Instance.GetLanguageText("WildQuest11"),
                    OpenType = OpenTwiceNotarizeType.OpenTwiceNotarizeType_TipOnly,
                    OKID = "UI_Window_HeroLevelUpResult_04"
                });
                PlayerPrefs.SetInt("Window_FamilyQuestInfoScript_QuitWarn", 1);
                return;
            }
            var title = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005");
            if (Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.Type == AllianceMemberType.AllianceType_Chairman)
            {
                if (m_AllianceInfo.CurMemberNum > 1)
                {
                    var message = String.Format(LanguageManager.Instance.GetLanguageText("alliance_leave_panel_desc_003"), m_AllianceInfo.Name);

                    Singleton<AllianceNotificationModel>.Instance.ShowAllianceTwiceNotarizeOneOK(
                        title, message, "UI_Window_HeroLevelUpResult_04");

                }
                else
                {
                    var message = String.Format(LanguageManager.Instance.GetLanguageText("alliance_leave_panel_desc_002"), m_AllianceInfo.Name);

                    Singleton<AllianceNotificationModel>.Instance.ShowAllianceTwiceNotarizeOneTwoButton(
                        title, message, "alliance_main_panel_btn_002",
                        "UI_Window_TwiceNotarize_04", () => { CSLeagueLeave(); });
                }
            }
            else
            {
                var message = String.Format(LanguageManager.Instance.GetLanguageText("alliance_leave_panel_desc_001"), m_AllianceInfo.Name);
                Singleton<AllianceNotificationModel>.Instance.ShowAllianceTwiceNotarizeOneTwoButton(title, message, "alliance_main_panel_btn_002", "UI_Window_TwiceNotarize_04", () => { CSLeagueLeave(); });
            }

        }
        /// <summary>
        /// The leave request uses the alliance Id captured in m_AllianceInfo by UpdateData.
        /// </summary>
        private void CSLeagueLeave()
        {
            Singleton<AllianceModel>.Instance.CSLeagueLeave(m_AllianceInfo.Id);
        }

        /// <summary>
        /// The chat window opens only once a chat room exists. The room type is set to Alliance
        /// first, and this window plus its Data is remembered so it can be returned to.
        /// </summary>
        private void OnChatClick()
        {
            if (Singleton<NewChatModel>.Instance.roomInfo == null)
            {
                return;
            }

            Singleton<NewChatModel>.Instance.roomType = ChatType.Alliance;
            WindowMemoryManager.ShowWindow(WindowID.WindowID_Alliance, Data, WindowID.WindowID_Chat);
        }
        /// <summary>
        /// Opens the alliance ranking while remembering this window and its Data.
        /// </summary>
        private void OnLeaderboardButtonClick()
        {
            WindowMemoryManager.ShowWindow(WindowID.WindowID_Alliance, Data, WindowID.WindowID_Window_Rank, new Window_RankScriptParam()
            {
                rankType = (int)RankType.ALLIANCERANK,
            });
        }
        #endregion

        #region
        private void OnRefreshToken()
        {
            UpdateTokenView();
        }

        /// <summary>
        /// Before hiding, the GVE info is requested again when it exists with no -2 error, the
        /// activity has not ended and gveStatus is above 2.
        /// </summary>
        private void OnAllianceLeave(object value)
        {
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 &&
                !HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd &&
                HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
            {
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }
            HideWindow();
        }
        /// <summary>
        /// An alliance update reloads the cached info and only the buttons and request badge, not
        /// the sub-views.
        /// </summary>
        private void OnAllianceUpdate(object value)
        {
            UpdateData();
            UpdateButtonView();
        }

        /// <summary>
        /// New chat messages and the full message list are handled the same way: the model list is
        /// re-read and the preview is moved to its end.
        /// </summary>
        private void OnAddAllianceRoomMsgInfo()
        {
            InitChatData();
            UpdateChatItemList();
        }

        private void OnGetAllianceAllRoomMsgInfo()
        {
            InitChatData();
            UpdateChatItemList();
        }
        #endregion

        #region alliance activity

        /// <summary>
        /// 开始拖拽回调
        /// </summary>
        private void OnBeginDrag()
        {
        }

        /// <summary>
        /// 正在拖拽回调
        /// </summary>
        private void OnDraging()
        {
        }

        /// <summary>
        /// 结束拖拽回调
        /// </summary>
        private void OnEndDrag()
        {
            // Chooses the page to snap to from the horizontal release speed and where the nearest
            // item's left-top corner sits in the viewport. If that item is not shown, the snap
            // data is cleared instead.
            float speed = LoopListView_PageView.ScrollRect.velocity.x;
            int index = LoopListView_PageView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = LoopListView_PageView.GetShownItemByItemIndex(index);
            if (item == null)
            {
                LoopListView_PageView.ClearSnapData();
                return;
            }
            // Under 50 units per second the drag counts as a slow release and snaps back to the
            // nearest item.
            if (Mathf.Abs(speed) < 50)
            {
                //速度比较小，那么强制选择最近的位置
                LoopListView_PageView.SetSnapTargetItemIndex(index);
                return;
            }
            Vector3 pos = LoopListView_PageView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            // With the corner right of 0, a positive speed such as 120 targets index-1, while a
            // negative speed such as -120 keeps index.
            if (pos.x > 0)
            {
                if (speed > 0)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(index);
                }
                return;
            }
            // With the corner left of 0, a positive speed keeps index and a negative speed targets
            // index+1.
            if (pos.x < 0)
            {
                if (speed > 0)
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(index);
                }
                else
                {
                    LoopListView_PageView.SetSnapTargetItemIndex(index + 1);
                }
                return;
            }
            // Only a corner exactly at 0 reaches here, and then the direction alone picks the
            // previous or next page.
            if (speed > 0)
            {
                LoopListView_PageView.SetSnapTargetItemIndex(index - 1);
            }
            else
            {
                LoopListView_PageView.SetSnapTargetItemIndex(index + 1);
            }
        }

        /// <summary>
        /// Builds one "ItemPrefab1" page for each index from 0 to pageViewLength-1 and passes it
        /// its index, this window's id and Data. Each built item is appended to
        /// allianceActivityItems.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= pageViewLength)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            AllianceActivityItem allianceActivityItem = AllianceActivityItem.GetByComponent(item.gameObject);
            allianceActivityItem.SetData(pageIndex, WindowID.WindowID_Alliance, Data);
            allianceActivityItems.Add(allianceActivityItem);
            return item;
        }

        /// <summary>
        /// Fired by the ApplicationCMD_UpdateActivityItem notification. It rebuilds the shown
        /// activity pages through OnGetItemByIndex.
        /// </summary>
        private void UpdateActivityItem()
        {
            LoopListView_PageView.RefreshAllShownItem();
        }

        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
        }
        #endregion

    }
}
