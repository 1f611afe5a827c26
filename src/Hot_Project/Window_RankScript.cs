/*
 * Shows a leaderboard window with two top tabs: a player list with global, local, loot-tournament
 * and balance-match sub-tabs, and an alliance list. Rows come from singleton models; the first
 * visit to the global, local or alliance list sends a network request and shows a loading object
 * until a matching notification arrives and a timer rebuilds the view. The fields curRankType and
 * curRankList carry the current selection into the virtualised list callbacks, the bottom "your
 * rank" panel and the per-frame description update. Open and close must stay paired, because
 * OnOpen subscribes the update and notification handlers that OnClose removes.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project
{
	/// <summary>
	/// Window built on UIWindow: OnInit runs before the first open, OnOpen and OnLaterOpen run on
	/// each open, and OnClose undoes the subscriptions that OnOpen makes.
	/// </summary>
	public class Window_RankScript:UIWindow
	{
        /// <summary>
        /// Carries a RankType for the window; the selection logic shown here reads curRankType.
        /// </summary>
        public struct Param
        {
            public RankType rankType;
        }
        #region UI脚本属性
        private GameButton mCloseBtn;

		/// <summary>
		/// Virtualised list that shares the OnGetItemByIndex callback with every player sub-tab;
		/// only its item count and curRankList change between tabs.
		/// </summary>
		private LoopListView2 mMedalListView;

		/// <summary>
		/// Virtualised alliance list whose rows are read straight from RankModel.allianceRankList
		/// rather than from curRankList.
		/// </summary>
		private LoopListView2 mAllianceListView;


		private Toggle mMedalRankToggle;

		private Toggle mAllianceToggle;

		private ToggleGroup mSubToggleGroup;

		private Toggle mGlobalToggle;

		private Toggle mLocalToggle;

		private Toggle mLootToggle;

		private Toggle mBalanceToggle;

        private TextMeshProUGUI mLocalToggleText;
        private TextMeshProUGUI mLocalToggleText1;
        private TextMeshProUGUI mLootToggleText;
        private TextMeshProUGUI mLootToggleText1;
        private TextMeshProUGUI mBalanceToggleText;
        private TextMeshProUGUI mBalanceToggleText1;

		/// <summary>
		/// Refers to the same child object as mAllianceToggle; its click listener gives feedback
		/// while the alliance tab is locked by level.
		/// </summary>
		private GameButton mAllianceBtn;

		private GameObject mBottomObj;

		private GameObject mMedalRankPanel;

		private GameObject mAllianceRankPanel;

		private GameObject mRewardCup;

		private GameObject mRewardMedal;

		private TextMeshProUGUI mYourRankText;

		private TextMeshProUGUI mNameText;

		private TextMeshProUGUI mAllianceText;

		private TextMeshProUGUI mMedalText;

        private AvatarItem avatarItem;

        /// <summary>
        /// Shown while a request is pending; HideLoading checks its activeInHierarchy to decide
        /// whether a response should schedule the rebuild.
        /// </summary>
        private GameObject mLoadingObj;

		private TextMeshProUGUI mNoBlockText;


		private TextMeshProUGUI mYourAllianceRankText;

		private TextMeshProUGUI mAllianceNameText;

		private TextMeshProUGUI mAllianceScoreText;

		private TextMeshProUGUI Text_TopDesc;

		private GameObject rect_BgDesc;

		private GameButton mAllianceViewBtn;

		private Image mAllianceIcon;

		private Image mAllianceIconBg;


		/// <summary>
		/// The three reference objects are layout guides only; CalculateListHeight copies their
		/// rect heights onto the list views.
		/// </summary>
		private GameObject mRankReferenceObj;

		private GameObject mAllianceReferenceObj;

		private GameObject mAllianceReferenceAllObj;

		/// <summary>
		/// Filled by ShowPlayerRankInfo just before ShowLootRankInfo or ShowBalanceRankInfo reads
		/// it, so those two methods depend on that call order.
		/// </summary>
		private DHumanRankingInfo SelfrankingInfo;
        /// <summary>
        /// Mask on the medal list viewport; OnGetItemByIndex turns it off while a row is built and
        /// then refreshes its range, and OnClose clears the range.
        /// </summary>
        private UIMask uiMask;
        private int timeStamp;

        protected override void OnInit()
        {
            // m_needUnload is created before base.OnInit so that it exists when
            // ShowAllianceRankInfo later records alliance icon sprites in it.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            base.OnInit();
            // new Material(source) makes a copy, so these four materials belong to this window and
            // loaded assets are not shared with it; the rows for ranks 1, 2 and 3 and all other
            // ranks use them in that order.
            firstMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1",".mat"));
            secondMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2",".mat"));
            thirdMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3",".mat"));
            fourthMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2",".mat"));
			// Widgets must be found before InitUIWidgetEvent attaches listeners to them, and
			// before the list views below are initialised.
			InitUIWidget();
			InitUIWidgetEvent();

			// Both lists share one parameter set with a recycle distance of 800 and a create
			// distance of 700; each list starts with zero items and gets its real count later from
			// SetListItemCount.
			LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
			param.mDistanceForRecycle0 = 800;
			param.mDistanceForNew0 = 700;
			param.mDistanceForRecycle1 = 800;
			param.mDistanceForNew1 = 700;
			mMedalListView.InitListView(0, OnGetItemByIndex, param);
			mAllianceListView.InitListView(0, OnGetAllianceItemByIndex, param);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			// The loot and balance sub-tabs are shown only when their feature switches are on, and
			// this is checked again on every open.
			mLootToggle.gameObject.SetActive(Singleton<ApplicationModel>.Instance.TournamentSwitch);
			mBalanceToggle.gameObject.SetActive(HotSingleton<HotApplicationModel>.Instance.BalanceSwitch);
			// Every Add here has a matching Remove in OnClose; if a handler outlives the window,
			// it calls HideLoading against a closed view.
			RunTimer.Instance.OnUpdate += OnUpdate;
            NotificationManager.Instance.Add("ApplicationCMD_RANK_GLOBAL_LIST", OnGetGlobalList);
            NotificationManager.Instance.Add("ApplicationCMD_RANK_LOCAL_LIST", OnGetLocalList);
            NotificationManager.Instance.Add("ApplicationCMD_RANK_ALLIANCE_LIST", OnGetAllianceList);
        }

		protected override void OnLaterOpen()
		{
			base.OnLaterOpen();
			// On drift-screen devices the bottom helper is added only once and then updated on
			// every open.
			if (SDKManager.Instance.IsDriftScreen)
		    {
		        var component = ViewRoot.GetComponent<DriftScreenBottomHelper>();
		        if (component == null)
		        {
		            component = ViewRoot.AddComponent<DriftScreenBottomHelper>();
		        }
		        component.UpdateDrift();
		    }
			// Heights are set before InitUIData, so the first SetListItemCount works against the
			// final viewport size.
			CalculateListHeight();
			InitUIData();
		}

        /// <summary>
        /// Matches the list heights to reference rectangles. The medal list is resized only when
        /// the UI is not in the enlarged-width aspect mode. The alliance list follows
        /// alliance_Reference when the player is in a league and alliance_Reference1 otherwise.
        /// </summary>
        void CalculateListHeight()
        {
            if (!(Singleton<LayerManager>.Instance.UIAspectRatioInfo.IsEnlargeWidth))
            {
                var medalRankReferenceObjRectRT = mRankReferenceObj.GetComponent<RectTransform>();
                var medalRankListRectRT = mMedalListView.GetComponent<RectTransform>();
                medalRankListRectRT.sizeDelta = new Vector2(medalRankListRectRT.sizeDelta.x, medalRankReferenceObjRectRT.rect.height);
            }

            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                var allianceReferenceObjRectRT = mAllianceReferenceObj.GetComponent<RectTransform>();
                var allianceListRectRT = mAllianceListView.GetComponent<RectTransform>();
                allianceListRectRT.sizeDelta = new Vector2(allianceListRectRT.sizeDelta.x, allianceReferenceObjRectRT.rect.height);
            }
            else
            {
                var allianceReferenceObjRectRT = mAllianceReferenceAllObj.GetComponent<RectTransform>();
                var allianceListRectRT = mAllianceListView.GetComponent<RectTransform>();
                allianceListRectRT.sizeDelta = new Vector2(allianceListRectRT.sizeDelta.x, allianceReferenceObjRectRT.rect.height);
            }
        }

		protected override void OnClose()
		{
			base.OnClose();
			RunTimer.Instance.OnUpdate -= OnUpdate;
			// Hides the loading object so that a reopen does not start with it on; this matters
			// because HideLoading checks whether it is active.
			mLoadingObj.SetActive(false);
            NotificationManager.Instance.Remove("ApplicationCMD_RANK_GLOBAL_LIST", OnGetGlobalList);
            NotificationManager.Instance.Remove("ApplicationCMD_RANK_LOCAL_LIST", OnGetLocalList);
            NotificationManager.Instance.Remove("ApplicationCMD_RANK_ALLIANCE_LIST", OnGetAllianceList);
            // Clears the mask range and the recorded assets after the handlers are removed, so no
            // late notification can rebuild rows during clean-up.
            uiMask.ClearRange();
            OnCloseClearRes();
		}

        protected override bool IsFullScreen {
			get
			{
				return true;
			}
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}
		#endregion

		#region 数据刷新
		/// <summary>
		/// Restores the view for curRankType on each open. curRankType is not reset in OnOpen or
		/// OnClose, so the last tab chosen is shown again. Global and alliance data are requested
		/// only on the first visit, and later visits reuse what RankModel already holds. Loot and
		/// balance data are always read from their raid models.
		/// </summary>
		void InitUIData()
		{
            mLocalToggleText.text = LanguageManager.Instance.GetLanguageText("leaderboard_pag_txt_004", PlayerModel.Instance.LocaleLanguage);
            mLocalToggleText1.text = LanguageManager.Instance.GetLanguageText("leaderboard_pag_txt_004", PlayerModel.Instance.LocaleLanguage);

            // Below the alliance unlock level the toggle cannot be used, and clicking the same
            // object shows the unlock tip instead. Listeners are cleared first so that repeated
            // opens never stack OnAllianceClick.
            if (PlayerModel.Instance.Level < Singleton<AllianceModel>.Instance.GetOpenAllianceNeedLevel())
            {
                mAllianceToggle.interactable = false;
                mAllianceBtn.onEnableClick.RemoveAllListeners();
                mAllianceBtn.onEnableClick.AddListener(OnAllianceClick);
            }
            else
            {
                mAllianceBtn.onEnableClick.RemoveAllListeners();
                mAllianceToggle.interactable = true;
            }

			if (curRankType == RankType.ALLIANCERANK)
            {
                // Setting isOn raises onValueChanged only when the value changes, so
                // OnTopToggleValueChanged may already have run, sent the request and cleared
                // isFirstAlliance before the check below.
                mAllianceToggle.isOn = true;
                if (HotSingleton<RankModel>.Instance.isFirstAlliance)
                {
                    // The isFirst flag is cleared right after the request, so any later visit
                    // takes the cached branch even if the response has not arrived yet.
                    SetLoadingState(true);
                    RankNetManager.Instance.RequestAllianceRankData();
                    HotSingleton<RankModel>.Instance.isFirstAlliance = false;
                }
                else
                {
					curRankType = RankType.ALLIANCERANK;
                    mAllianceListView.SetListItemCount(HotSingleton<RankModel>.Instance.allianceRankList.Count, true);
                    mAllianceListView.RefreshAllShownItem();
                    ShowAllianceRankInfo(HotSingleton<RankModel>.Instance.curAllianceRank);
                }
            }
            else if (curRankType == RankType.LOOTRANK)
            {
                curRankType = RankType.LOOTRANK;
	            mMedalRankToggle.isOn = true;
	            mLootToggle.isOn = true;
				// When there is no tournament ranking, curRankList keeps its previous contents and
				// the self panel is hidden.
				if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null)
				{
					curRankList = HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings;
					ShowPlayerRankInfo(HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank);
				}else
				{
					ShowPlayerRankInfo(null);
				}
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.RefreshAllShownItem();
            }
            else if (curRankType == RankType.BALANCERANK)
            {
	            curRankType = RankType.BALANCERANK;
	            mMedalRankToggle.isOn = true;
	            mBalanceToggle.isOn = true;
				if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null){
	                curRankList = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings;
	                ShowPlayerRankInfo(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank);
                }else{
                    ShowPlayerRankInfo(null);
                }
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.RefreshAllShownItem();
            }
            else
            {
                mMedalRankToggle.isOn = true;
                mGlobalToggle.isOn = true;
                if (HotSingleton<RankModel>.Instance.isFirstGlobal)
                {
                    SetLoadingState(true);
                    RankNetManager.Instance.RequestGlobalRankData();
                    HotSingleton<RankModel>.Instance.isFirstGlobal = false;
                }
                else
                {
					curRankType = RankType.GLOBALRANK;
                    curRankList = HotSingleton<RankModel>.Instance.globalRankList;
                    mMedalListView.SetListItemCount(HotSingleton<RankModel>.Instance.globalRankList.Count, true);
                    mMedalListView.RefreshAllShownItem();
                    ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.curGlobalRank);
                }
            }
		}

        /// <summary>
        /// Shared by every player sub-tab and read by OnGetItemByIndex. It is assigned the model's
        /// own list objects, so it reflects their contents at refresh time, and it is replaced with
        /// a new empty list when a tournament has no ranking.
        /// </summary>
        private List<DHumanRankingInfo> curRankList = new List<DHumanRankingInfo>();

        /// <summary>
        /// Runs on frames whose count is a multiple of 15, for example frames 15, 30 and 45. It
        /// keeps the top description strip visible and updated only for the loot and balance tabs,
        /// and it toggles the strip only when its state differs.
        /// </summary>
        void OnUpdate()
        {
            if (Time.frameCount % 15 != 0) // 1/4秒走一次
            {
                return;
            }
            if (curRankType == RankType.LOOTRANK)
            {
                if (rect_BgDesc.activeSelf == false)
                {
                    rect_BgDesc.SetActive(true);
                }
                GetDescInfo();
            }
            else if (curRankType == RankType.BALANCERANK)
            {
                if (rect_BgDesc.activeSelf == false)
                {
                    rect_BgDesc.SetActive(true);
                }
                GetBalanceDescInfo();
            }
            else
            {
                if (rect_BgDesc.activeSelf == true)
                {
                    rect_BgDesc.SetActive(false);
                }
            }
        }
		#endregion

		#region UI事件

        /// <summary>
        /// Central selection state, written by the toggle handlers and read by the list callback,
        /// the self panel and the loading completion.
        /// </summary>
        private RankType curRankType = RankType.GLOBALRANK;
        private Material firstMaterial;
        private Material secondMaterial;
        private Material thirdMaterial;
        private Material fourthMaterial;

        /// <summary>
        /// Paths are relative to the window root, or to mBottomObj where it is passed. A child that
        /// is missing here leaves a null field that later calls use.
        /// </summary>
        private void InitUIWidget()
		{
			mCloseBtn = FindChildComponent<GameButton>("GameButton_Close");
			mMedalListView = FindChildComponent<LoopListView2>("ScrollView_Rank");
			mAllianceListView = FindChildComponent<LoopListView2>("ScrollView_Alliance");
			
			mMedalRankToggle = FindChildComponent<Toggle>("Toggle_Group_Top/Toggle_Rank");
			mAllianceToggle = FindChildComponent<Toggle>("Toggle_Group_Top/Toggle_Alliance");
			mAllianceBtn = FindChildComponent<GameButton>("Toggle_Group_Top/Toggle_Alliance");
			
			mSubToggleGroup = FindChildComponent<ToggleGroup>("Toggle_Group_Sub");
			mGlobalToggle = FindChildComponent<Toggle>("Toggle_Group_Sub/Toggle_Global");
			mLocalToggle = FindChildComponent<Toggle>("Toggle_Group_Sub/Toggle_Local");
			mLootToggle = FindChildComponent<Toggle>("Toggle_Group_Sub/Toggle_Loot");
			mBalanceToggle = FindChildComponent<Toggle>("Toggle_Group_Sub/Toggle_Balance");

            mBottomObj = FindChild("bottom");
			mMedalRankPanel = FindChild("bottom/rank_panel");
			mAllianceRankPanel = FindChild("bottom/alliance_panel");
			
			mYourRankText = FindChildComponent<TextMeshProUGUI>("rank_panel/your_rank",mBottomObj);
			mNameText = FindChildComponent<TextMeshProUGUI>("rank_panel/name",mBottomObj);
            mAllianceText = FindChildComponent<TextMeshProUGUI>("rank_panel/alliance",mBottomObj);
            mMedalText = FindChildComponent<TextMeshProUGUI>("rank_panel/medal_panel/cup_num",mBottomObj);
            
            Text_TopDesc = FindChildComponent<TextMeshProUGUI>("Image_BgDesc/Text_Desc");
            rect_BgDesc = FindChild("Image_BgDesc");
            
            mRewardCup = FindChild("rank_panel/medal_panel/cup",mBottomObj);
            mRewardMedal = FindChild("rank_panel/medal_panel/Medal", mBottomObj);
            avatarItem = FindChildComponent<AvatarItem>("rank_panel/AvatarItem", mBottomObj);
			mNoBlockText = FindChildComponent<TextMeshProUGUI>("text_NoBlock");
			mLoadingObj = FindChild("Rect_Loading");
			
			mYourAllianceRankText = FindChildComponent<TextMeshProUGUI>("alliance_panel/your_rank",mBottomObj);
			mAllianceNameText = FindChildComponent<TextMeshProUGUI>("alliance_panel/name",mBottomObj);
			mAllianceScoreText = FindChildComponent<TextMeshProUGUI>("alliance_panel/alliance",mBottomObj);
			mAllianceViewBtn = FindChildComponent<GameButton>("alliance_panel/view",mBottomObj);
			mAllianceIcon = FindChildComponent<Image>("alliance_panel/icon",mBottomObj);
			mAllianceIconBg = FindChildComponent<Image>("alliance_panel/icon_bg",mBottomObj);
            // The toggle labels are looked up under their own toggle object, so mLocalToggle must
            // be found first.
            mLocalToggleText = FindChildComponent<TextMeshProUGUI>("Label", mLocalToggle.gameObject);
            mLocalToggleText1 = FindChildComponent<TextMeshProUGUI>("Label1", mLocalToggle.gameObject);

            mLootToggleText = FindChildComponent<TextMeshProUGUI>("Label", mLootToggle.gameObject);
            mLootToggleText1 = FindChildComponent<TextMeshProUGUI>("Label", mLootToggle.gameObject);

            mBalanceToggleText = FindChildComponent<TextMeshProUGUI>("Label", mBalanceToggle.gameObject);
            mBalanceToggleText1 = FindChildComponent<TextMeshProUGUI>("Label", mBalanceToggle.gameObject);

            mRankReferenceObj = FindChild("rank_Reference");
			mAllianceReferenceObj = FindChild("alliance_Reference");
			mAllianceReferenceAllObj = FindChild("alliance_Reference1");
            uiMask = FindChildComponent<UIMask>("ScrollView_Rank/Viewport");
        }

		private void InitUIWidgetEvent()
		{
			mCloseBtn.onEnableClick.AddListener(OnCloseUI);
			mAllianceBtn.onEnableClick.AddListener(OnAllianceClick);
			// The lambdas pass the sending toggle, so a single handler per group can tell which
			// toggle changed by comparing references.
			mMedalRankToggle.onValueChanged.AddListener((isOn) =>
			{
				OnTopToggleValueChanged(mMedalRankToggle, isOn);
			});
			mAllianceToggle.onValueChanged.AddListener((isOn) =>
			{
				OnTopToggleValueChanged(mAllianceToggle, isOn);
			});
			mGlobalToggle.onValueChanged.AddListener((isOn) =>
			{
				OnSubToggleValueChanged(mGlobalToggle, isOn);
			});
			mLocalToggle.onValueChanged.AddListener((isOn) =>
			{
				OnSubToggleValueChanged(mLocalToggle, isOn);
			});
			mLootToggle.onValueChanged.AddListener((isOn) =>
			{
				OnSubToggleValueChanged(mLootToggle, isOn);
			});
			mBalanceToggle.onValueChanged.AddListener((isOn) =>
			{
				OnSubToggleValueChanged(mBalanceToggle, isOn);
			});
		}

		/// <summary>
		/// Swaps the Label and Label1 children so that the selected look follows isOn. All other
		/// work happens only for the toggle that turned on. The medal tab picks global or local by
		/// reading mGlobalToggle, because the sub-tab state persists while the top tab changes.
		/// </summary>
		void OnTopToggleValueChanged(Toggle obj, bool isOn)
		{
			FindChild("Label", obj.gameObject).SetActive(!isOn);
			FindChild("Label1", obj.gameObject).SetActive(isOn);
			if (isOn)
			{
				SoundManager.Instance.PlaySound(2002);
				if (obj == mMedalRankToggle)
				{
                    mNoBlockText.gameObject.SetActive(false);
                    if (mGlobalToggle.isOn)
					{
						curRankType = RankType.GLOBALRANK;
					}
					else
					{
						curRankType = RankType.LOCALRANK;
					}
					OnShowMedalRank(true);
				}
				else if (obj == mAllianceToggle)
				{
					curRankType = RankType.ALLIANCERANK;
					// The first visit to the alliance tab requests data and shows loading; later
					// visits redraw from RankModel straight away. OnShowMedalRank(false) then
					// switches the panels in both cases.
					if (HotSingleton<RankModel>.Instance.isFirstAlliance)
                    {
                        SetLoadingState(true);
                        RankNetManager.Instance.RequestAllianceRankData();
                        HotSingleton<RankModel>.Instance.isFirstAlliance = false;
                    }
                    else
                    {
                        ShowAllianceRankList();
                    }
                    OnShowMedalRank(false);
				}
			}
		}

		/// <summary>
		/// Handles each sub-tab. A newly selected tab updates curRankType and curRankList and then
		/// the self panel; the local tab fetches its data on the first visit only. Loot and balance
		/// with no ranking fall back to an empty list and a hidden self panel.
		/// </summary>
		void OnSubToggleValueChanged(Toggle obj, bool isOn)
		{
			FindChild("Label", obj.gameObject).SetActive(!isOn);
			FindChild("Label1", obj.gameObject).SetActive(isOn);
			if (isOn)
			{
                SoundManager.Instance.PlaySound(2002);               
				if (obj == mGlobalToggle)
				{
					curRankType = RankType.GLOBALRANK;
					curRankList = HotSingleton<RankModel>.Instance.globalRankList;
                    ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.curGlobalRank);
				}
				else if (obj == mLocalToggle)
				{
					curRankType = RankType.LOCALRANK;
					if (HotSingleton<RankModel>.Instance.isFirstLocal)
                    {
                        // curRankList is left as it was here; OnCompleteTimer_HideLoading installs
                        // the local list once the response arrives.
                        SetLoadingState(true);
                        RankNetManager.Instance.RequestLocalRankData();
                        HotSingleton<RankModel>.Instance.isFirstLocal = false;
                    }
                    else
                    {
                        curRankList = HotSingleton<RankModel>.Instance.localRankList;
                        ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.curLocalRank);
                    }
				}
				else if (obj == mLootToggle)
				{
					curRankType = RankType.LOOTRANK;
					if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null)
					{
						curRankList = HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings;
						ShowPlayerRankInfo(HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank);
						OnShowMedalRank(true);
					}
					else
					{
						curRankList = new List<DHumanRankingInfo>();
						ShowPlayerRankInfo(null);
					}
				}
				else if (obj == mBalanceToggle)
				{
					curRankType = RankType.BALANCERANK;
					if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null)
					{
						curRankList = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings;
						ShowPlayerRankInfo(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank);
						OnShowMedalRank(true);
					}
					else
					{
						curRankList = new List<DHumanRankingInfo>();
						ShowPlayerRankInfo(null);
					}
				}
			}
            // Runs whether the toggle turned on or off, so the list is resized and scrolled to the
            // top against whatever curRankList holds at that moment.
            mMedalListView.SetListItemCount(curRankList.Count, true);
            mMedalListView.MovePanelToItemIndex(0, 0);
			mMedalListView.RefreshAllShownItem();
		}

		/// <summary>
		/// Switches between the player view and the alliance view. With show true, it enables the
		/// sub-tabs, the medal list and the medal bottom panel, then fills the self panel for
		/// curRankType; loot and balance with no ranking leave it unchanged. With show false, it
		/// shows the alliance list and panel only when the list has entries.
		/// </summary>
		void OnShowMedalRank(bool show)
		{
			mSubToggleGroup.gameObject.SetActive(show);
            mMedalListView.gameObject.SetActive(show);
            if (show)
			{
				mMedalListView.MovePanelToItemIndex(0, 0);
                mBottomObj.SetActive(true);
				mAllianceListView.gameObject.SetActive(false);
				mMedalRankPanel.gameObject.SetActive(true);
				mAllianceRankPanel.gameObject.SetActive(false);
				
				if (curRankType == RankType.GLOBALRANK)
				{
					ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.curGlobalRank);
				}
				else if (curRankType == RankType.LOCALRANK)
				{
					ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.curLocalRank);
				}
				else if (curRankType == RankType.LOOTRANK)
				{
					if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null)
					{
						ShowPlayerRankInfo(HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank);
					}
				}
				else if (curRankType == RankType.BALANCERANK)
				{
					if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null)
					{
						ShowPlayerRankInfo(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.myRank);
					}
				}
			}
			else
			{
				mMedalRankPanel.gameObject.SetActive(false);
                if (HotSingleton<RankModel>.Instance.allianceRankList.Count != 0)
                {                    
                    mAllianceRankPanel.gameObject.SetActive(true);
                    mAllianceListView.gameObject.SetActive(true);
                    mAllianceListView.MovePanelToItemIndex(0, 0);
                }
                else
                {
                    mAllianceListView.gameObject.SetActive(false);
                }
				// A null curAllianceRank makes ShowAllianceRankInfo hide the whole bottom object.
				ShowAllianceRankInfo(HotSingleton<RankModel>.Instance.curAllianceRank);
			}
		}

		/// <summary>
		/// Fills the bottom "your rank" panel for player tabs. A null entry hides the panel. A
		/// score of 0 shows "-" instead of a rank on the global and local tabs. The loot and
		/// balance tabs show a medal instead of a cup and hand the rank text to their own
		/// status-aware methods.
		/// </summary>
		void ShowPlayerRankInfo(DHumanRankingInfo rankingInfo)
		{
			if (rankingInfo == null)
			{
				mMedalRankPanel.gameObject.SetActive(false);
				return;
			}
			mMedalRankPanel.gameObject.SetActive(true);
			mMedalText.text = rankingInfo.score.ToString();
			
			mRewardCup.SetActive(curRankType != RankType.LOOTRANK && curRankType != RankType.BALANCERANK);
			mRewardMedal.SetActive(curRankType == RankType.LOOTRANK || curRankType == RankType.BALANCERANK);
			
			if (curRankType == RankType.GLOBALRANK)
			{
				if (rankingInfo.score == 0)
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_global_desc_001", "-");
				else 
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_global_desc_001", rankingInfo.ranking);
			}
			else if (curRankType == RankType.LOCALRANK)
			{
				if (rankingInfo.score == 0)
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_local_desc_001",  "-");
				else
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_local_desc_001", rankingInfo.ranking);
			}
			else if (curRankType == RankType.LOOTRANK)
			{
				SelfrankingInfo = rankingInfo;
				ShowLootRankInfo();
			}
			else if (curRankType == RankType.BALANCERANK)
			{
				SelfrankingInfo = rankingInfo;
				ShowBalanceRankInfo();
			}
			
			if (string.IsNullOrEmpty(rankingInfo.leagueName))
            {
                //没有联盟的话 名字在中间
                mNameText.rectTransform.anchoredPosition = new Vector2(mNameText.rectTransform.anchoredPosition.x, -18f);
            }
            else
            {
                mNameText.rectTransform.anchoredPosition = new Vector2(mNameText.rectTransform.anchoredPosition.x, 0);
            }
			
			mNameText.text = CommonUtil.FilterFontSizeTag(rankingInfo.name, true);
			mAllianceText.text = CommonUtil.FilterFontSizeTag(rankingInfo.leagueName, true);

			// The avatar art comes from the local player's models, but the medal level and player
			// level come from the ranking entry; the medal level is derived from its score.
			avatarItem.SetItemData(new AvatarItem.Param
			{
                AvatarInfo          = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId         = PlayerModel.Instance.ImageId,
                MedalLevel      = CommonUtil.CalculateMedalLv(rankingInfo.score),
                PlayerLevel     = (int) rankingInfo.level,
			});
		}

		/// <summary>
		/// Chooses the loot tab's rank text from the contest status. Status 2 shows "not
		/// registered" when the player has not signed up, otherwise the rank or "-" when the rank
		/// is not positive. Statuses 3 and 4 work the same way but use a different not-signed-up
		/// text. Any other status shows a countdown when ranking is -1, otherwise the rank.
		/// </summary>
		void ShowLootRankInfo()
		{
			if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 2)
			{
				if (!HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament_notregistered");
					return;
				}
				if (SelfrankingInfo.ranking > 0)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament",SelfrankingInfo.ranking);
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament", "-");
				}
			}
			else if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 3
			         || HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus == 4)
			{
				if (!HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_preparing_for_the_next");
					return;
				}
				if (SelfrankingInfo.ranking > 0)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament",SelfrankingInfo.ranking);
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament", "-");
				}
			}
			else
			{
				if (SelfrankingInfo.ranking == -1)
				{
					// The countdown is the start time plus the configured prepare seconds minus
					// now; for example a start of 1000, a prepare time of 600 and now at 1300
					// gives 300 seconds. int.Parse throws if the config value is not an integer.
					int prepareTime = int.Parse(ConfConstants.Get("TOURNAMENT_PREPARE_TIME").value);
					var qualifyingActivity_Tournament = HotConfTournamentActive.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn);
					var currentTime = (int)(TimeHelper.StringDataTimeToTimestamp(qualifyingActivity_Tournament.startTime) + prepareTime) -
					PlayerInfoModel.Instance.CurrentTimestamp;
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_timer_next_event_in",
						TimeHelper.ToTimeText4(currentTime));
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_tournament", SelfrankingInfo.ranking);
				}
				
			}
		}
		
		/// <summary>
		/// Same branching as ShowLootRankInfo, driven by the balance-match status, sign-up flag and
		/// config instead of the tournament ones.
		/// </summary>
		void ShowBalanceRankInfo()
		{
			if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2)
			{
				if (!HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match_notregistered");
					return;
				}
				if (SelfrankingInfo.ranking > 0)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match",SelfrankingInfo.ranking);
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match", "-");
				}
			}
			else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 3
			         || HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 4)
			{
				if (!HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_preparing_for_the_next");
					return;
				}
				if (SelfrankingInfo.ranking > 0)
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match",SelfrankingInfo.ranking);
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match", "-");
				}
			}
			else
			{
				if (SelfrankingInfo.ranking == -1)
				{
					int prepareTime = int.Parse(ConfConstants.Get("BALANCE_MATCH_PREPARE_TIME").value);
					var qualifyingActivity_Balance = ConfBalanceActive.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn);
					var currentTime = (int)(TimeHelper.StringDataTimeToTimestamp(qualifyingActivity_Balance.startTime) + prepareTime) -
					PlayerInfoModel.Instance.CurrentTimestamp;
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_timer_next_event_in",
						TimeHelper.ToTimeText4(currentTime));
				}
				else
				{
					mYourRankText.text = LanguageManager.Instance.GetLanguageText("raids_rankplayer_balance_match", SelfrankingInfo.ranking);
				}
				
			}
		}
		
		
		
		/// <summary>
		/// Fills the alliance bottom panel, or hides the bottom object on null. The view button's
		/// listeners are cleared before the new one is added, so a click opens only the alliance
		/// captured in this call.
		/// </summary>
		void ShowAllianceRankInfo(DLeagueRankingInfo rankingInfo)
		{
			if (rankingInfo == null)
			{
				mBottomObj.gameObject.SetActive(false);
				return;
			}
			mYourAllianceRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_alliance_desc_001", rankingInfo.ranking);
            mAllianceNameText.text = CommonUtil.FilterFontSizeTag(rankingInfo.name, true);
			mAllianceScoreText.text = LanguageManager.Instance.GetLanguageText("alliance_score_number_001",rankingInfo.score.ToString());
			mAllianceViewBtn.onEnableClick.RemoveAllListeners();
			mAllianceViewBtn.onEnableClick.AddListener(()=>{
				WindowManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param
                {
                    AllianceId = rankingInfo.id,
                    AllianceInfoType = AllianceInfoType.None
				});
			});
            mBottomObj.gameObject.SetActive(true);
			
			// Both sprites are recorded in m_needUnload so that the resources tracked for this
			// window include them.
			IconType iconType = CommonUtil.SetAllianceIcon(mAllianceIcon, rankingInfo.banner);
			ReplaceAssetManager.AddUnloadSprite(m_needUnload, iconType);
			
            CommonUtil.SetAllianceIconBg(mAllianceIconBg, rankingInfo.bannerBackgroud);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.AllianceEmblem);
		}

		void OnShowAllianceRank()
		{
			mSubToggleGroup.gameObject.SetActive(false);
		}
		#endregion
                        
        #region 循环列表实现
        /// <summary>
        /// Builds the medal-list row at index from curRankList and returns null for an index out of
        /// range or a null entry. Rankings 1, 2 and 3 get their own materials and every other
        /// ranking gets fourthMaterial; the row type follows curRankType.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= curRankList.Count)
            {
                return null;
            }
            DHumanRankingInfo itemData = curRankList[index];
            if (itemData == null)
            {
                return null;
            }

            // The mask is turned off while the row is populated, then turned back on and its range
            // refreshed so that the new row is included.
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            var itemScript = MedalRankItem.GetByComponent(item.gameObject);
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }

            RankItemType itemType = RankItemType.Normal;
            if (curRankType == RankType.LOOTRANK)
            {
                itemType = RankItemType.Loot;
            }
            else if (curRankType == RankType.BALANCERANK)
            {
                itemType = RankItemType.Balance;
            }
            else
            {
                itemType = RankItemType.Normal;
            }

            if (itemData.ranking == 1)
            {
                itemScript.SetItemData(itemData, index, firstMaterial, itemType);
            }
            else if (itemData.ranking == 2)
            {
                itemScript.SetItemData(itemData, index, secondMaterial, itemType);
            }
            else if (itemData.ranking == 3)
            {
                itemScript.SetItemData(itemData, index, thirdMaterial, itemType);
            }
            else
            {
                itemScript.SetItemData(itemData, index, fourthMaterial, itemType);
            }
            uiMask.enabled = true;
            uiMask.RefreshRange();
            return item;
        }

		/// <summary>
		/// Builds the alliance row from RankModel.allianceRankList, using the same rule of ranks 1
		/// to 3 and then everything else for the materials; the alliance rows take no row type.
		/// </summary>
		LoopListViewItem2 OnGetAllianceItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= HotSingleton<RankModel>.Instance.allianceRankList.Count)
            {
                return null;
            }
            DLeagueRankingInfo itemData = HotSingleton<RankModel>.Instance.allianceRankList[index];
            if (itemData == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
			var itemScript = AllianceRankItem.GetByComponent(item.gameObject);
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            if (itemData.ranking == 1)
            {
                itemScript.SetItemData(itemData, index, firstMaterial);
            }
            else if (itemData.ranking == 2)
            {
                itemScript.SetItemData(itemData, index, secondMaterial);
            }
            else if (itemData.ranking == 3)
            {
                itemScript.SetItemData(itemData, index, thirdMaterial);
            }
            else
            {
                itemScript.SetItemData(itemData, index, fourthMaterial);
            }
            return item;
        }


        #endregion

        #region ButtonClick
        void OnCloseUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_Window_Rank);

        }
        /// <summary>
        /// Shown while the alliance tab is locked; the message is filled with the level that
        /// AllianceModel requires.
        /// </summary>
        void OnAllianceClick()
        {
	        string tip1 = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005");
	        string tip2 = string.Format(LanguageManager.Instance.GetLanguageText("alliance_unlock_panel_desc_001"), Singleton<AllianceModel>.Instance.GetOpenAllianceNeedLevel());
	        CommonUtil.ShowAllianceTwiceNotarizeOneOK(tip1, tip2, "UI_Window_HeroLevelUpResult_04", null);
        }
		#endregion


        /// <summary>
        /// Turning loading on hides both lists immediately and shows the loading object. Turning it
        /// off does not hide anything yet: it schedules a timer task whose completion runs
        /// OnCompleteTimer_HideLoading, and each call adds a new task.
        /// </summary>
        void SetLoadingState(bool show)
        {
            if (!show)
            {
                var task = TimerManager.Add(9, 0.1f, 0.3f, 1, 1000);
                task.OnComplete += OnCompleteTimer_HideLoading;
            }
			else
            {
                mMedalListView.gameObject.SetActive(false);
				mAllianceListView.gameObject.SetActive(false);
                mLoadingObj.SetActive(true);
            }
        }

        /// <summary>
        /// Rebuilds the view for curRankType once a response has arrived, installing the fresh
        /// model list, resetting the count and scrolling to the top; the loading object is hidden
        /// last. Because curRankType is read at this point, the view follows the tab selected when
        /// the timer finishes, not when the request was sent.
        /// </summary>
        void OnCompleteTimer_HideLoading()
        {
            if (curRankType == RankType.GLOBALRANK)
            {
                // OnShowMedalRank runs before the list is explicitly activated, and the fresh
                // count is set after both.
                OnShowMedalRank(true);
                mMedalListView.gameObject.SetActive(true);
				mAllianceListView.gameObject.SetActive(false);
                curRankList = HotSingleton<RankModel>.Instance.globalRankList;
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.MovePanelToItemIndex(0, 0);
                mMedalListView.RefreshAllShownItem();
            }
            else if (curRankType == RankType.LOCALRANK)
            {
                OnShowMedalRank(true);
				mMedalListView.gameObject.SetActive(true);
				mAllianceListView.gameObject.SetActive(false);
                curRankList = HotSingleton<RankModel>.Instance.localRankList;
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.MovePanelToItemIndex(0, 0);
                mMedalListView.RefreshAllShownItem();
            }
            else if (curRankType == RankType.ALLIANCERANK)
            {
                OnShowMedalRank(false);
                mMedalListView.gameObject.SetActive(false);
				mAllianceListView.gameObject.SetActive(true);
                ShowAllianceRankList();
            }
            else if (curRankType == RankType.LOOTRANK)
            {
                // Resets to an empty list first so that a missing ranking shows no rows rather
                // than the previous tab's rows.
                curRankList = new List<DHumanRankingInfo>();
                
                OnShowMedalRank(true);
                mMedalListView.gameObject.SetActive(true);
                mAllianceListView.gameObject.SetActive(false);
                if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null)
	                curRankList = HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.rankings;
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.MovePanelToItemIndex(0, 0);
                mMedalListView.RefreshAllShownItem();
            }
            else if (curRankType == RankType.BALANCERANK)
            {
                curRankList = new List<DHumanRankingInfo>();
                
                OnShowMedalRank(true);
                mMedalListView.gameObject.SetActive(true);
                mAllianceListView.gameObject.SetActive(false);
                if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking != null)
	                curRankList = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceRanking.rankings;
                mMedalListView.SetListItemCount(curRankList.Count, true);
                mMedalListView.MovePanelToItemIndex(0, 0);
                mMedalListView.RefreshAllShownItem();
            }
            mLoadingObj.SetActive(false);
        }

        /// <summary>
        /// An empty alliance list hides the list view and shows the no-data text instead, and
        /// returns before any count is set.
        /// </summary>
        void ShowAllianceRankList()
        {
            if (HotSingleton<RankModel>.Instance.allianceRankList.Count == 0)
            {
                mAllianceListView.gameObject.SetActive(false);
                mNoBlockText.gameObject.SetActive(true);
				return;
            }
			mAllianceListView.SetListItemCount(HotSingleton<RankModel>.Instance.allianceRankList.Count, true);
			mAllianceListView.MovePanelToItemIndex(0, 0);
			mAllianceListView.RefreshAllShownItem();
        }

		void OnGetGlobalList()
		{
			HideLoading();
		}

		void OnGetLocalList()
		{
			HideLoading();
		}

		void OnGetAllianceList()
		{
			HideLoading();
		}

		/// <summary>
		/// Acts only while the loading object is active, so a response that arrives with no visible
		/// loading schedules no rebuild.
		/// </summary>
		void HideLoading()
		{
			if (mLoadingObj.activeInHierarchy)
			{
				SetLoadingState(false);
			}
		}

		/// <summary>
		/// Applies only when the canvas scaler matches on width (matchWidthOrHeight 0). It sets the
		/// medal list height to the reference resolution height plus the reference object's
		/// sizeDelta.y; for example 1920 plus -400 gives 1520. The canvas is located by name.
		/// </summary>
		void CalculateMedalRankListHeight()
		{ 
			CanvasScaler canvasScalerTemp = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
			if (canvasScalerTemp.matchWidthOrHeight == 0)
			{
				var medalRankReferenceObjRectRT = mRankReferenceObj.GetComponent<RectTransform>();
				var medalRankListRect = canvasScalerTemp.referenceResolution.y + medalRankReferenceObjRectRT.sizeDelta.y;
				var medalRankListRectRT = mMedalListView.GetComponent<RectTransform>();
				medalRankListRectRT.sizeDelta = new Vector2(medalRankListRectRT.sizeDelta.x, medalRankListRect);
			}
		}

		/// <summary>
		/// Same sum for the alliance list, but it always applies and picks the reference object by
		/// league membership, as CalculateListHeight does.
		/// </summary>
		void CalculateAllianceListHeight()
		{ 
			CanvasScaler canvasScalerTemp = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
			var allianceListHeight = 0f;
			if (Singleton<AllianceModel>.Instance.HasLeague)
			{
				allianceListHeight = canvasScalerTemp.referenceResolution.y + mAllianceReferenceObj.GetComponent<RectTransform>().sizeDelta.y;
			}
			else
			{
				allianceListHeight = canvasScalerTemp.referenceResolution.y + mAllianceReferenceAllObj.GetComponent<RectTransform>().sizeDelta.y;
			}
			var allianceListRectRT = mAllianceListView.GetComponent<RectTransform>();
			allianceListRectRT.sizeDelta = new Vector2(allianceListRectRT.sizeDelta.x, allianceListHeight);
		}

		/// <summary>
		/// Writes the tournament description strip from the contest status. Nothing changes when
		/// the config entry or raidContest is null, or when the status is not between 0 and 4.
		/// Status 0 clears the strip, status 1 counts down to the start plus the prepare time, and
		/// status 2 shows the event name and the "ongoing" text.
		/// </summary>
		void GetDescInfo()
        {
            var prepareTime = int.Parse(ConfConstants.Get("TOURNAMENT_PREPARE_TIME").value);
            var tactive = HotConfTournamentActive.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn);
            if (tactive != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest != null)
            {
                switch (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.raidContestStatus)
                {
                    case 0:
                        {
                            Text_TopDesc.text = string.Empty;
                            break;
                        }
                    case 1:
                        {
                            var interval = (int)(TimeHelper.StringDataTimeToTimestamp(tactive.startTime) + prepareTime) - PlayerInfoModel.Instance.CurrentTimestamp;
                            var unitName = string.Format(LanguageManager.Instance.GetLanguageText("common_time_started"), TimeHelper.ToTimeText4((int)interval));
                            Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), unitName);
                            break;
                        }
                    case 2:
                        {
                            //进行中
                            Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("common_time_ongoing"));
                            break;
                        }
                    case 3:
                    case 4:
                        {
                            // The interval counts to the end time plus the prepare time, and its
                            // unit follows its size: 7200 gives 7200/3600 = 2 hours, 100000 gives
                            // 1 day, and 120 gives 2 minutes.
                            var interval = (int)(TimeHelper.StringDataTimeToTimestamp(tactive.endTime) + prepareTime) - PlayerInfoModel.Instance.CurrentTimestamp;
                            string time = string.Empty;
                            if (interval >= 24 * 3600)
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_daysago"), interval / (3600 * 24));
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }
                            else if (interval >= 3600)
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_hoursago"), interval / (3600));
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }                           
                            else
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_minutesago"), interval / 60);
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }
                            
                            // When the interval is positive, the text built above is shown unless
                            // it spans more than one whole day; for example 200000/86400 = 2 shows
                            // the "now" text, while 100000/86400 = 1 shows the days text. When the
                            // interval is zero or negative, the "now" text is shown.
                            if (interval > 0)
                            {
                                if ((int)(interval / 86400) > 1)
                                {
                                    Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("time_now"));
                                }
                                else Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), time);
                            }
                            else Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("time_now"));
                            break;
                        }
                    default: break;
                }
            }
        }

		/// <summary>
		/// Mirrors GetDescInfo for the balance match, using its own prepare-time constant, config
		/// table and status; the same interval rules and worked numbers apply.
		/// </summary>
		void GetBalanceDescInfo()
        {
            var prepareTime = int.Parse(ConfConstants.Get("BALANCE_MATCH_PREPARE_TIME").value);
            var tactive = ConfBalanceActive.Get(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.sn);
            if (tactive != null && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance != null)
            {
                switch (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus)
                {
                    case 0:
                        {
                            Text_TopDesc.text = string.Empty;
                            break;
                        }
                    case 1:
                        {
                            var interval = (int)(TimeHelper.StringDataTimeToTimestamp(tactive.startTime) + prepareTime) - PlayerInfoModel.Instance.CurrentTimestamp;
                            var unitName = string.Format(LanguageManager.Instance.GetLanguageText("common_time_started"), TimeHelper.ToTimeText4((int)interval));
                            Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), unitName);
                            break;
                        }
                    case 2:
                        {
                            //进行中
                            Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("common_time_ongoing"));
                            break;
                        }
                    case 3:
                    case 4:
                        {
                            var interval = (int)(TimeHelper.StringDataTimeToTimestamp(tactive.endTime) + prepareTime) - PlayerInfoModel.Instance.CurrentTimestamp;
                            string time = string.Empty;
                            if (interval >= 24 * 3600)
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_daysago"), interval / (3600 * 24));
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }
                            else if (interval >= 3600)
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_hoursago"), interval / (3600));
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }                           
                            else
                            {
                                var unitName = string.Format(LanguageManager.Instance.GetLanguageText("time_minutesago"), interval / 60);
                                time = string.Format(LanguageManager.Instance.GetLanguageText("common_time_ended"), unitName);
                            }
                            
                            if (interval > 0)
                            {
                                if ((int)(interval / 86400) > 1)
                                {
                                    Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("time_now"));
                                }
                                else Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), time);
                            }
                            else Text_TopDesc.text = string.Format("{0}-{1}", LanguageManager.Instance.GetLanguageText(tactive.skillName), LanguageManager.Instance.GetLanguageText("time_now"));
                            break;
                        }
                    default: break;
                }
            }
        }
    }
}
