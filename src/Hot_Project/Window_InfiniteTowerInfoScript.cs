/*
 * Drives a full-screen tower info window with four tabs: a level list, a reward list, an assist
 * list with a five-seat team row, and a help panel. A header shows the gem count, energy, current
 * floor and rank. Widget references are found once in Init, and InitData sets up the three
 * LoopListView2 lists with no items. Each OnData reads the optional Param and calls OpenData,
 * which selects the remembered tab through SetMenuState; OnOpen then subscribes to buttons and
 * notifications and fills the header in UpdateView. SetMenuState updates the toggles, moves panels
 * on or off screen and calls UpdateShowData, which rebuilds the chosen tab's list from
 * InfiniteTowerModel. Notification handlers refresh only the affected part, and OnClose removes
 * each listener AddListener added.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_InfiniteTowerInfoScript : UIWindow
    {
        #region 系统函数
        /// <summary>
        /// Reference rectangle whose rendered height CalculateListHeight copies onto the three list
        /// views.
        /// </summary>
        private GameObject mListReferenceObj;

        private GameButton GameButton_Tip;
        private GameButton GameButton_Close;
        private GameButton GameButton_Rank;

        private GameObject Rect_InfoPanel;
        private GameButton GameButton_PveEnergy;
        private TextMeshProUGUI Text_PveEnergy;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;
        private TextMeshProUGUI Text_Title;

        private Toggle Toggle_MenuItem1;
        private GameButton GameButton_MenuItem1;
        private Toggle Toggle_MenuItem2;
        private GameButton GameButton_MenuItem2;
        private Toggle Toggle_MenuItem3;
        private GameButton GameButton_MenuItem3;
        private Toggle Toggle_MenuItem4;
        private GameButton GameButton_MenuItem4;

        private TextMeshProUGUI Text_Floor;
        private TextMeshProUGUI Text_Ranking;

        private GameObject Rect_Level;
        private LoopListView2 LoopListView_Level;
        private GameObject Rect_Awards;
        private LoopListView2 LoopListView_Awards;
        /// <summary>
        /// Red dot inside the second menu item's background, shown when the model reports claimable
        /// rewards; UpdateView and the reward notification handler both recompute it.
        /// </summary>
        private GameObject Rect_AwardRedDot;
        private GameObject Rect_Assist;
        private LoopListView2 LoopListView_Assist;
        private GameObject Rect_AssistMainSeat;
        private GameObject Rect_Help;

        /// <summary>
        /// Floor requested by JumpToAssistMenu, where 0 means no request. CalAssistMoveIndex
        /// scrolls to the assist row with this floor, and the value is reset to 0 after each
        /// relocation so a later visit uses the default position.
        /// </summary>
        private int m_JumpToAssistFloor = 0;
        private RectTransform RectTransform_Level;
        private RectTransform RectTransform_Rank;
        private RectTransform RectTransform_Awards;
        private RectTransform RectTransform_Help;

        /// <summary>
        /// Runs the one-time lookup and list setup. SetMenuState and the update methods dereference
        /// these fields, so Init must have run before OnData or OnOpen code uses them.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }


        public struct Param
        {
            public OpenInfiniteTowerInfoType OpenInfiniteTowerInfoType;

            public HeroData HeroData; //仅OpenInfiniteTowerInfoType == openInfiniteTowerInfoType.HeroList时候用
        }

        /// <summary>
        /// Last parameters received in OnData; UpdateView reads them to decide whether to jump to a
        /// hero's assist floor.
        /// </summary>
        private Param param;

        protected override void OnData()
        {
            base.OnData();

            // Data is cast without a type check, so when it is not null it must be a boxed Param
            // or the cast throws. A null Data falls back to the None type, which makes UpdateView
            // skip the hero jump.
            if (null != this.Data)
            {
                param = (Param)this.Data;
            }
            else
            {
                param = new Param()
                {
                    HeroData = null,
                    OpenInfiniteTowerInfoType = OpenInfiniteTowerInfoType.None,
                };
            }
            
            // OpenData selects the tab, which needs the toggles and panels found in Init.
            OpenData();
        }

        //ipad等强制扩宽屏幕的机型界面超出屏幕范围解决方案，强制修改List底图的高度
        private void CalculateListHeight()
        {
            // Only runs when the aspect info does not report an enlarged width. Each list keeps
            // its width and takes the reference object's rendered height, e.g. a reference 900
            // units tall gives all three lists a height of 900.
            if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                var referenceObjSizeDelta = mListReferenceObj.GetComponent<RectTransform>();

                var levelScrollView = LoopListView_Level.GetComponent<RectTransform>();
                levelScrollView.sizeDelta = new Vector2(levelScrollView.sizeDelta.x, referenceObjSizeDelta.rect.height);

                var awardScrollView = LoopListView_Awards.GetComponent<RectTransform>();
                awardScrollView.sizeDelta = new Vector2(awardScrollView.sizeDelta.x, referenceObjSizeDelta.rect.height);

                var assistScrollView = LoopListView_Assist.GetComponent<RectTransform>();
                assistScrollView.sizeDelta = new Vector2(assistScrollView.sizeDelta.x, referenceObjSizeDelta.rect.height);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();

            UpdateView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On drift-screen devices a DriftScreenBottomHelper is fetched, or added once, on the
            // view root and then asked to update, so repeated opens reuse the same component.
            if (SDKManager.Instance.IsDriftScreen)
            {
                var driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenBottomHelper.UpdateDrift();
            }

            // List heights are recalculated on every later open, after the drift helper has
            // updated.
            CalculateListHeight();
        }

        protected override bool IsFullScreen { get { return true; } }

        protected override void OnClose()
        {
            base.OnClose();
            // Removes exactly the handlers AddListener registered, so each open and close cycle
            // leaves no extra subscriptions behind.
            RemoveListener();
        }
        #endregion

        #region 初始化
        private void Init()
        {
            // Every path is relative to the window root. The menu GameButtons are looked up under
            // each toggle's Background child, so each toggle must be found before its button.
            mListReferenceObj = FindChild("List_Ref");


            Rect_InfoPanel = FindChild("Rect_Top/Rect_InfoPanel");
            GameButton_Tip = FindChildComponent<GameButton>("Rect_Top/GameButton_Tip");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Rank = FindChildComponent<GameButton>("Rect_Top/Rect_InfoPanel/Rect_Score/GameButton_Rank");

            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");

            Toggle_MenuItem1 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item1");
            GameButton_MenuItem1 = FindChildComponent<GameButton>("Background", Toggle_MenuItem1.gameObject);
            Toggle_MenuItem2 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item2");
            GameButton_MenuItem2 = FindChildComponent<GameButton>("Background", Toggle_MenuItem2.gameObject);
            Toggle_MenuItem3 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item3");
            GameButton_MenuItem3 = FindChildComponent<GameButton>("Background", Toggle_MenuItem3.gameObject);
            Toggle_MenuItem4 = FindChildComponent<Toggle>("Rect_MenuItems/Toggle_Menu/Content/Item4");
            GameButton_MenuItem4 = FindChildComponent<GameButton>("Background", Toggle_MenuItem4.gameObject);


            Text_Floor = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_InfoPanel/Rect_Score/Master/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_InfoPanel/Rect_Score/Ranking/Value");

            Rect_Level = FindChild("Rect_Level");
            // The panel object and its LoopListView2 share one path, so each list component sits
            // on the panel itself.
            LoopListView_Level = FindChildComponent<LoopListView2>("Rect_Level");
            Rect_Awards = FindChild("Rect_Awards");
            LoopListView_Awards = FindChildComponent<LoopListView2>("Rect_Awards");
            Rect_AwardRedDot = FindChild("Rect_MenuItems/Toggle_Menu/Content/Item2/Background/RedDot");
            Rect_Assist = FindChild("Rect_Assist");
            LoopListView_Assist = FindChildComponent<LoopListView2>("Rect_Assist");

            Rect_AssistMainSeat = FindChild("Rect_Assist/Rect_Hero/Rect_AssistMainSeat");


            //menu
            Rect_Help = FindChild("Rect_Help");
            // Cached transforms for SetMenuState's horizontal panel switching. RectTransform_Rank
            // comes from Rect_Awards, and RectTransform_Awards comes from Rect_Assist.
            RectTransform_Level = Rect_Level.GetComponent<RectTransform>();
            RectTransform_Rank = Rect_Awards.GetComponent<RectTransform>();
            RectTransform_Awards = Rect_Assist.GetComponent<RectTransform>();
            RectTransform_Help = Rect_Help.GetComponent<RectTransform>();
        }

        private void InitData()
        {
            // All three lists share one copy of the default parameters, with wider recycle and
            // spawn distances and a 30-unit default item size.
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 500;
            initParam.mDistanceForNew0 = 400;
            initParam.mDistanceForRecycle1 = 600;
            initParam.mDistanceForNew1 = 500;
            initParam.mItemDefaultWithPaddingSize = 30;
            // Lists start with zero items, and the guard keeps a list from being initialized
            // twice. The Update*Data methods set the real counts later.
            if (!LoopListView_Level.isListViewInited)
            {
                LoopListView_Level.InitListView(0, OnLevelItemByIndex, initParam);
            }
            if (!LoopListView_Awards.isListViewInited)
            {
                LoopListView_Awards.InitListView(0, OnAwardItemByIndex, initParam);
            }
            if (!LoopListView_Assist.isListViewInited)
            {
                LoopListView_Assist.InitListView(0, OnAssistItemByIndex, initParam);
            }
        }

        private void AddListener()
        {
            GameButton_Tip.onEnableClick.AddListener(OnTipClick);
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Rank.onEnableClick.AddListener(OnRankBtnClick);

            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_MenuItem1.onEnableClick.AddListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.AddListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.AddListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.AddListener(OnMenuItemClick4);

            // InitTokenUI refreshes the gem text on this notification; the other four keep the
            // rank, assist, reward and energy views in step with the model.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);

            NotificationManager.Instance.Add("ApplicationCMD_InfiniteTowerRankingInfoUpdate", OnInfiniteTowerRankingInfoUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_UpdateInfiniteTowerAssistHero", OnUpdateInfiniteTowerAssistHero);
            NotificationManager.Instance.Add("ApplicationCMD_InfiniteTowerRewardInfoUpdate", OnInfiniteTowerRewardClaimed);
            NotificationManager.Instance.Add("ApplicationCMD_InfiniteTowerEnergyUpdate", OnInfiniteTowerEnergyUpdate);

        }

        private void RemoveListener()
        {
            GameButton_Tip.onEnableClick.RemoveListener(OnTipClick);
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Rank.onEnableClick.RemoveListener(OnRankBtnClick);

            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);

            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_MenuItem1.onEnableClick.RemoveListener(OnMenuItemClick1);
            GameButton_MenuItem2.onEnableClick.RemoveListener(OnMenuItemClick2);
            GameButton_MenuItem3.onEnableClick.RemoveListener(OnMenuItemClick3);
            GameButton_MenuItem4.onEnableClick.RemoveListener(OnMenuItemClick4);

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);

            NotificationManager.Instance.Remove("ApplicationCMD_InfiniteTowerRankingInfoUpdate", OnInfiniteTowerRankingInfoUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateInfiniteTowerAssistHero", OnUpdateInfiniteTowerAssistHero);
            NotificationManager.Instance.Remove("ApplicationCMD_InfiniteTowerRewardInfoUpdate", OnInfiniteTowerRewardClaimed);
            NotificationManager.Instance.Remove("ApplicationCMD_InfiniteTowerEnergyUpdate", OnInfiniteTowerEnergyUpdate);
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// Current tab: 1 level, 2 awards, 3 assist, 4 help. OpenData does not reset it, so
        /// reopening the same window instance returns to the last tab.
        /// </summary>
        private int m_MenuIndex = 1;
        private List<QuestLevelInfo> m_QuestLevelInfos = new List<QuestLevelInfo>();
        Dictionary<int, BabylonTowerNewLevelItemScript> levelDict = new Dictionary<int, BabylonTowerNewLevelItemScript>();

        private void OpenData()
        {
            // Resets the one-time award scroll for this data set and asks the model for the
            // player's rank. UpdateMyRank shows whatever selfRank holds now, and
            // OnInfiniteTowerRankingInfoUpdate redraws it when the ranking notification arrives.
            isFirstOpenAward = true;
            m_QuestLevelInfos = HotSingleton<InfiniteTowerModel>.Instance.levelInfoList;
            HotSingleton<InfiniteTowerModel>.Instance.RequestGetMyInfiniteTowerRank();
            SetMenuState(m_MenuIndex);
        }

        private void UpdateView()
        {
            InitTokenUI();
            UpdateEnergyText();
            Text_Title.text = HotSingleton<InfiniteTowerModel>.Instance.GetName();

            Rect_AwardRedDot.SetActive(HotSingleton<InfiniteTowerModel>.Instance.HaveInfiniteTowerRewardsCanClaim());
            UpdateMyFloor();
            UpdateMyRank();
            UpdateMyTeam();
            // Only when the window is opened from the hero list with a hero in an assist slot:
            // switch to the assist tab and scroll to that hero's floor. A floor of -1 from the
            // model skips the jump. The row is floor / 5 - 1, clamped to 0; e.g. floor 15 gives
            // row 2 and floor 3 gives row 0.
            if (param.OpenInfiniteTowerInfoType == OpenInfiniteTowerInfoType.HeroList)
            {
                if (null != param.HeroData)
                {
                    if (HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(param.HeroData.ID))
                    {
                        int floor = HotSingleton<InfiniteTowerModel>.Instance.GetAssistHeroFloor(param.HeroData.ID);
                        if (floor != -1)
                        {
                            // JumpToAssistMenu only switches tabs when tab 3 is not already on.
                            // The explicit move and reset below run either way, so the scroll
                            // lands on the hero's row even when the tab was already open.
                            JumpToAssistMenu(floor);
                            int targetIdx = Math.Max(floor / 5 - 1, 0);
                            LoopListView_Assist.MovePanelToItemIndex(targetIdx, 0);
                            m_JumpToAssistFloor = 0;
                        }
                    }
                }
            }
        }

        private void OnInfiniteTowerEnergyUpdate(object value)
        {
            UpdateEnergyText();
        }
        private void UpdateEnergyText()
        {
            int currentEnergy = HotSingleton<InfiniteTowerModel>.Instance.energy;
            int maxEnergy = HotCommonUtil.GetMaxInfiniteEnergy();
            // Energy above the cap is shown as the cap, e.g. 120 with a max of 100 reads 100/100.
            Text_PveEnergy.text = $"{Math.Min(currentEnergy, maxEnergy)}/{maxEnergy}";
        }

        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        private void SetMenuState(int menuIndex)
        {
            m_MenuIndex = menuIndex;
            // Exactly one toggle is on after this, and the click handlers use that state to ignore
            // clicks on the current tab.
            Toggle_MenuItem1.isOn = m_MenuIndex == 1;
            Toggle_MenuItem2.isOn = m_MenuIndex == 2;
            Toggle_MenuItem3.isOn = m_MenuIndex == 3;
            Toggle_MenuItem4.isOn = m_MenuIndex == 4;

            // The header info panel is hidden only on the assist tab.
            Rect_InfoPanel.SetActive(m_MenuIndex != 3);
            // Panels are switched by moving them: the chosen one goes to x 0 and the others to x
            // -2000, all at the Level panel's current y. Panels are activated here but not
            // deactivated, so off-screen ones stay active.
            switch (m_MenuIndex)
            {
                case 1:
                    RectTransform_Level.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    Rect_Level.SetActive(true);
                    break;
                case 2:
                    RectTransform_Level.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    Rect_Awards.SetActive(true);
                    break;
                case 3:
                    RectTransform_Level.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    Rect_Assist.SetActive(true);
                    break;
                case 4:
                    RectTransform_Level.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Rank.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Awards.localPosition = new Vector3(-2000f, RectTransform_Level.localPosition.y, 0);
                    RectTransform_Help.localPosition = new Vector3(0, RectTransform_Level.localPosition.y, 0);
                    // The help panel keeps its own width and takes the level panel's height.
                    RectTransform_Help.sizeDelta = Vector2.right * RectTransform_Help.sizeDelta.x + Vector2.up * RectTransform_Level.sizeDelta.y;
                    Rect_Help.SetActive(true);
                    break;
                default:
                    break;
            }


            // Tab 4 has no list, so UpdateShowData does nothing for it.
            UpdateShowData();
        }

        private void UpdateShowData()
        {
            switch (m_MenuIndex)
            {
                case 1:
                    UpdateLevelData();
                    break;
                case 2:
                    UpdateAwardData();
                    break;
                case 3:
                    UpdateAssistData();
                    break;
                default:
                    break;
            }

        }

        private void UpdateMyFloor()
        {
            var curFloor = HotSingleton<InfiniteTowerModel>.Instance.curFloor;
            if (curFloor > 0)
            {
                // N0 adds culture group separators and no decimals, e.g. 1234 reads 1,234 under an
                // English culture. A floor of zero or less shows a dash.
                Text_Floor.text = curFloor.ToString("N0");
            }
            else
            {
                Text_Floor.text = "-";
            }
        }

        private void UpdateMyRank()
        {
            var selfRank = HotSingleton<InfiniteTowerModel>.Instance.selfRank;
            // A rank of zero or less shows a dash instead of a number.
            if (selfRank <= 0)
            {
                Text_Ranking.text = "-";
            }
            else
            {
                Text_Ranking.text = selfRank.ToString("N0");
            }
        }

        private void UpdateMyTeam()
        {
            // Rebuilds the main assist seats from the first five children of Rect_AssistMainSeat,
            // giving them indexes 1 to 5. With fewer than five children, GetChild throws.
            for (int i = 0; i < 5; i++)
            {
                int index = i + 1;
                var seatItem = InfiniteTowerAssistMainSeatItem.GetByComponent(Rect_AssistMainSeat.transform.GetChild(i).gameObject);
                seatItem.Init(index);
            }
        }

        private void UpdateLevelData()
        {
            levelDict.Clear();
            // LoopListView_Level
            int levelCount = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenLevelCount();
            // The count is the model's currently open level count, so m_QuestLevelInfos must hold
            // at least that many entries for OnLevelItemByIndex to index safely.
            LoopListView_Level.SetListItemCount(levelCount);
            LoopListView_Level.RefreshAllShownItem();
            // Redraws the visible rows so their state matches the model after the count is set.
            int movingIndex = CalLevelMoveIndex();
            //设置List位置
            LoopListView_Level.MovePanelToItemIndex(movingIndex, 0);
            //加入指引
            SetInfiniteTowerGuide1();
            // Both guide checks run on every level-tab refresh, and each calls SetAccwiz only when
            // its floor condition holds.
            SetInfiniteTowerGuide2();
        }

        private void SetInfiniteTowerGuide1()
        {
            // Applies only while curFloor is exactly 0.
            if (HotSingleton<InfiniteTowerModel>.Instance.curFloor != 0) 
            {
                return;
            }
            Singleton<GuideManager>.Instance.SetAccwiz(1260001);
        }

        private void SetInfiniteTowerGuide2()
        {
            var firstAssistFloor = HotSingleton<InfiniteTowerModel>.Instance.GetFirstAssistFloor();
            // Applies only when curFloor equals the model's first assist floor.
            if (HotSingleton<InfiniteTowerModel>.Instance.curFloor != firstAssistFloor)
            {
                return;
            }
            Singleton<GuideManager>.Instance.SetAccwiz(1270001);
        }

        LoopListViewItem2 OnLevelItemByIndex(LoopListView2 listView, int index)
        {
            // Indexes outside the open level count yield no item.
            if (index < 0 || index >= HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenLevelCount())
                return null;
            LoopListViewItem2 lItem = null;
            var info = m_QuestLevelInfos[index];
            // Unlocked levels use the Item2 prefab, with a callback that opens team editing for
            // the level id. Other states use Item with no callback. Both kinds receive
            // JumpToAssistMenu, so a row can switch to the assist tab at a floor.
            if (HotSingleton<InfiniteTowerModel>.Instance.GetLevelState(info) == QuestLevelState.Unlock)
            {
                lItem = listView.NewListViewItem("Item2");
                var lItemScript = InfiniteTowerLevelItemScript2.GetByComponent(lItem.gameObject);
                lItemScript.SetData(info, () => { HotSingleton<QuestMapModel>.Instance.WindowEditTeamInfiniteTower(HotWindowType.Window_InfiniteTowerInfo, Data, info.Id, info.Id); }, JumpToAssistMenu, index); // LvItemCallback
                // Rows are recycled as the list scrolls, so a guide id is removed and rebound
                // whenever the row for its index is built. 1260001 goes on row 0 when it is
                // unlocked, and 1270001 goes on the row for the first assist floor, e.g. first
                // assist floor 5 gives row 4.
                if (index == 0)
                {
                    Singleton<GuideManager>.Instance.Remove(1260001);
                    if (lItemScript != null)
                        lItemScript.SetGudieObj(1260001);
                }
            }
            else
            {
                lItem = listView.NewListViewItem("Item");
                var lItemScript = InfiniteTowerLevelItemScript.GetByComponent(lItem.gameObject);
                lItemScript.SetData(info, null, JumpToAssistMenu, index);
                var firstAssistFloor = HotSingleton<InfiniteTowerModel>.Instance.GetFirstAssistFloor();
                if (index == firstAssistFloor - 1)
                {
                    Singleton<GuideManager>.Instance.Remove(1270001);
                    if (lItemScript != null)
                        lItemScript.SetGudieObj(1270001);
                }
            }

            return lItem;
        }

        /// <summary>
        /// Places the current floor three rows below the top. curFloor is clamped to 0..count-1,
        /// then 3 is subtracted, floored at 0. E.g. curFloor 10 of 50 gives 7, curFloor 60 of 50
        /// clamps to 49 and gives 46, and curFloor 2 gives 0.
        /// </summary>
        public int CalLevelMoveIndex()
        {
            var curFloor = HotSingleton<InfiniteTowerModel>.Instance.curFloor;
            var maxFloorNum = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenLevelCount();
            if (curFloor < 0)
            {
                curFloor = 0;
            }
            if (curFloor >= maxFloorNum)
            {
                curFloor = maxFloorNum - 1;
            }
            return Math.Max(curFloor - 3, 0);
        }

        /// <summary>
        /// Set true by OpenData so the award list scrolls only on its first show per data set;
        /// later refreshes keep the user's scroll position.
        /// </summary>
        bool isFirstOpenAward = true;
        private void UpdateAwardData()
        {
            // LoopListView_Awards
            if (LoopListView_Awards.ItemTotalCount == HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenRewardCount())
            {
                LoopListView_Awards.RefreshAllShownItem();
            }
            else
            {
                LoopListView_Awards.SetListItemCount(HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenRewardCount());
            }

            if (isFirstOpenAward)
            {
                isFirstOpenAward = false;
                int movingIndex = CalAwardsMoveIndex();
                //设置List位置
                LoopListView_Awards.MovePanelToItemIndex(movingIndex, 0);
            }

        }

        /// <summary>
        /// Returns the first reward, in list order, whose floor is above curFloor or which can be
        /// claimed; if there is none, it returns the last index. E.g. curFloor 12 with floors 5, 10
        /// and 15 where only 10 is claimable gives 1; with nothing claimable it gives 2. rewardList
        /// must hold at least rewardCount entries.
        /// </summary>
        private int CalAwardsMoveIndex()
        {
            var rewardList = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerRewardInfoList();
            var rewardCount = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenRewardCount();
            //优先定位到第1个不可领取项的位置
            for (int i = 0; i < rewardCount; i++)
            {
                var item = rewardList[i];
                if (HotSingleton<InfiniteTowerModel>.Instance.curFloor < item.floor)
                {
                    return i;
                }
                if (item.canClaim)
                {
                    return i;
                }
            }
            return rewardCount - 1;
        }

        LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenRewardCount())
                return null;

            // Each row is filled from GetInfiniteTowerRewardInfo for its index, and the index is
            // passed along to the item script.
            LoopListViewItem2 lItem = listView.NewListViewItem("Item");
            var lItemScript = InfiniteTowerAwardItemScript.GetByComponent(lItem.gameObject);
            var info = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerRewardInfo(index);
            lItemScript.SetData(index, info);

            return lItem;
        }

        /// <summary>
        /// Reward notifications redraw visible rows only while the awards tab is current; other
        /// tabs pick up the change when SetMenuState next rebuilds them.
        /// </summary>
        private void UpdateShownAwardData()
        {
            if (m_MenuIndex != 2)
            {
                return;
            }
            LoopListView_Awards.RefreshAllShownItem();
        }

        /// <summary>
        /// With relocation false the current scroll is kept, which is how assist-hero notifications
        /// refresh without jumping. With true it scrolls to CalAssistMoveIndex's row and clears
        /// m_JumpToAssistFloor.
        /// </summary>
        private void UpdateAssistData(bool relocation = true)
        {
            // Returns early off the assist tab, so neither the list nor the seat row is refreshed
            // then.
            if (m_MenuIndex != 3)
            {
                return;
            }

            // LoopListView_Assist
            LoopListView_Assist.ClearSnapData();
            // An unchanged count only redraws the visible rows, and a changed count resets the
            // list length; snap data is cleared first in both cases.
            if (LoopListView_Assist.ItemTotalCount == HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenAssistCount())
            {
                LoopListView_Assist.RefreshAllShownItem();
            }
            else
            {
                LoopListView_Assist.SetListItemCount(HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenAssistCount());
            }
            if (relocation)
            {
                int movingIndex = CalAssistMoveIndex();

                //设置List位置
                LoopListView_Assist.MovePanelToItemIndex(movingIndex, 0);
                m_JumpToAssistFloor = 0;
            }

            UpdateMyTeam();
            // Guide 1270005 is attached only while IsCompleteAccwiz(1270005) and IsAccwiz are both
            // false and the model reports a floor and index. Only currently shown rows are
            // searched, so when that floor is out of view no row gets the guide object, but
            // SetAccwiz is still called.
            if (Singleton<GuideManager>.Instance.IsCompleteAccwiz(1270005) == false && Singleton<GuideManager>.Instance.IsAccwiz == false)
            {
                if (HotSingleton<InfiniteTowerModel>.Instance.TryGetHasHeroDataFloorAndIndex(out var floor, out var index))
                {
                    Singleton<GuideManager>.Instance.Remove(1270005);
                    for (int i = 0; i < LoopListView_Assist.ShownItemCount; i++)
                    {
                        var childItem = LoopListView_Assist.GetShownItemByIndex(i);
                        if (childItem != null)
                        {
                            var script = InfiniteTowerAssistItem.GetByComponent(childItem.gameObject);
                            if (script != null && script.Floor == floor)
                            {
                                script.SetGudieObj(1270005, index);
                                break;
                            }
                        }
                    }
                    Singleton<GuideManager>.Instance.SetAccwiz(1270005);
                }
            }
        }

        /// <summary>
        /// A pending jump floor comes first: its row is found by matching floor in assistDataList,
        /// and with no match the code falls through to the default. The default is the first
        /// non-full assist floor as floor / 5 - 1, clamped to 0, e.g. floor 20 gives 3 and floor 0
        /// gives 0.
        /// </summary>
        private int CalAssistMoveIndex()
        {
            var assistList = HotSingleton<InfiniteTowerModel>.Instance.assistDataList;
            var assistCount = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenAssistCount();
            if (m_JumpToAssistFloor != 0)
            {
                for (int i = 0; i < assistCount; i++)
                {
                    var item = assistList[i];
                    if (item.floor == m_JumpToAssistFloor)
                    {
                        return i;
                    }
                }
            }

            //优先寻找第1个不属于自己的(人数不够的)的关卡
            int targetIndex = Math.Max(HotSingleton<InfiniteTowerModel>.Instance.GetFirstNoFullAssistFloor() / 5 - 1, 0);
            return targetIndex;
        }

        /// <summary>
        /// Binds the model's assist entry at this index. Row 0 gets guide id 1270002, rebound each
        /// time that row is built.
        /// </summary>
        LoopListViewItem2 OnAssistItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerCurrentMaxOpenAssistCount())
                return null;

            LoopListViewItem2 lItem = listView.NewListViewItem("AssistItem");
            var lItemScript = InfiniteTowerAssistItem.GetByComponent(lItem.gameObject);
            lItemScript.SetData(HotSingleton<InfiniteTowerModel>.Instance.assistDataList[index]);
            if (index == 0)
            {
                Singleton<GuideManager>.Instance.Remove(1270002);
                if (lItemScript != null)
                    lItemScript.SetGudieObj(1270002);
            }

            return lItem;
        }
        #endregion

        #region 事件函数
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerInfo);
        }


        private void OnRankBtnClick()
        {
            // The rank window opens through WindowMemoryManager, with this window's type and null
            // data passed alongside it.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo, null, HotWindowType.Window_InfiniteTowerRankInfo, null);
        }

        private void OnTipClick()
        {
            // The tip is placed at the button's world position plus a fixed offset; the energy and
            // gem tips follow the same pattern with their own offsets.
            TipManager.Instance.
                ShowCommonTip(LanguageManager.Instance.GetLanguageText("infinite_tower_title_txt"),
                LanguageManager.Instance.GetLanguageText("infinite_tower_desc_txt"),
                new Vector2(GameButton_Tip.transform.position.x + 0.2f, GameButton_Tip.transform.position.y - 1.6f),
                0.5f);
        }

        private void OnCloseClick()
        {
            // The main UI is told to update before this window hides; OnBack sends the same
            // notification on the back path.
            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", new object[] { true });
            HideWindow();
        }

        public override void OnBack()
        {
            base.OnBack();
            NotificationManager.Instance.Notify("ApplicationCMD_NotifyMainUIUpdateEvent", new object[] { true });
        }

        private void OnPveEnergyClick()
        {
            TipManager.Instance.
                ShowCommonTip(LanguageManager.Instance.GetLanguageText("item_name_4011"),
                LanguageManager.Instance.GetLanguageText("infinite_tower_energy_tips_desc"),
                new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f),
                0.5f);
        }

        private void OnGemClick()
        {
            TipManager.Instance.
                ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f),
                0.5f);
        }

        private void OnGemAddClick()
        {
            // Passes this window's current Data together with a shop Param that asks for the gem
            // page.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo, Data,
                WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem });
        }

        /// <summary>
        /// Records the target floor before switching, because SetMenuState(3) leads to
        /// CalAssistMoveIndex, which reads it.
        /// </summary>
        private void JumpToAssistMenu(int floor)
        {
            m_JumpToAssistFloor = floor;
            OnMenuItemClick3();
        }

        private void OnMenuItemClick1()
        {
            LogUtil.LogFormat("#IT# OnMenuItemClick1");
            // The click is ignored when this tab's toggle is already on, so tapping the current
            // tab again does not rebuild its list.
            if (!Toggle_MenuItem1.isOn)
                SetMenuState(1);
        }
        private void OnMenuItemClick2()
        {
            LogUtil.LogFormat("#IT# OnMenuItemClick2");
            if (!Toggle_MenuItem2.isOn)
                SetMenuState(2);
        }

        private void OnMenuItemClick3()
        {
            LogUtil.LogFormat("#IT# OnMenuItemClick3");
            if (!Toggle_MenuItem3.isOn)
                SetMenuState(3); //怪兽支援
        }

        private void OnMenuItemClick4()
        {
            LogUtil.LogFormat("#IT# OnMenuItemClick4");
            if (!Toggle_MenuItem4.isOn)
                SetMenuState(4);
        }

        private void OnInfiniteTowerRankingInfoUpdate(object value)
        {
            UpdateMyRank();
        }

        private void OnUpdateInfiniteTowerAssistHero(object value)
        {
            // Passing false keeps the scroll position while the rows and seats refresh.
            UpdateAssistData(false);
        }

        private void OnInfiniteTowerRewardClaimed(object value)
        {
            // The red dot is recomputed from the model on every reward notification, even when
            // another tab is showing.
            Rect_AwardRedDot.SetActive(HotSingleton<InfiniteTowerModel>.Instance.HaveInfiniteTowerRewardsCanClaim());
            UpdateShownAwardData();
        }
        #endregion
    }
}
