/*
 * Displays the infinite tower leaderboard as a recycled scrolling list, plus a bottom panel for
 * the local player's own entry. OnInit finds the widgets, copies four rank materials and sets up
 * the list with zero items. OnLaterOpen sizes the list, shows a loading state and requests the
 * ranking from InfiniteTowerModel. When the model posts
 * ApplicationCMD_InfiniteTowerRankingInfoUpdate, HideLoading starts a timer whose completion fills
 * the self panel, sets the list count and hides the loading object. Rows are built on demand by
 * OnGetItemByIndex from the model's list, with a material chosen by ranking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using TMPro;
using SuperScrollView;

namespace Hot_Project
{
    public class Window_InfiniteTowerRankInfoScript : UIWindow
    {
        private UIMask m_UIMask;// 解决ugui面片叠加的问题
        private GameButton m_CloseBtn;

        private LoopListView2 m_RankListView;

        private GameObject mBottomObj;

        private GameObject mMedalRankPanel;
        private TextMeshProUGUI mYourRankText;
        private TextMeshProUGUI mNameText;
        private TextMeshProUGUI mMedalText;
        private AvatarItem avatarItem;

        private GameObject mLoadingObj;
        private GameObject mRankReferenceObj;


        /// <summary>
        /// Copies of the rank font materials: one each for ranks 1, 2 and 3, and one for every
        /// other rank. new Material copies its source, so the loaded assets themselves are not
        /// shared with the rows.
        /// </summary>
        private Material firstMaterial;
        private Material secondMaterial;
        private Material thirdMaterial;
        private Material fourthMaterial;


        protected override void OnInit()
        {
            base.OnInit();
            firstMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            secondMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            thirdMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            fourthMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            InitUIWidget();
            InitUIWidgetEvent();
            // Recycle distances of 800 are larger than create distances of 700 in both sets of
            // settings, leaving a gap between where items are created and where they are recycled.
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 800;
            initParam.mDistanceForNew0 = 700;

            initParam.mDistanceForRecycle1 = 800;
            initParam.mDistanceForNew1 = 700;
            // Starts with zero items; the real count is set only once ranking data arrives.
            m_RankListView.InitListView(0, OnGetItemByIndex, initParam);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Subscribed on open and removed in OnClose, so ranking updates are handled only while
            // the window is open.
            NotificationManager.Instance.Add("ApplicationCMD_InfiniteTowerRankingInfoUpdate", OnInfiniteTowerRankingInfoUpdate);
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // On drift screens the helper component is added only if missing, so later opens reuse
            // it before asking it to update.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftScreenBottom = this.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottom == null)
                {
                    driftScreenBottom = this.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenBottom.UpdateDrift();
            }
            CalculateListHeight();
            InitUIData();
        }
        private void CalculateListHeight()
        {
            // With an enlarged-width layout the list keeps its own height. Otherwise its height is
            // set to the reference object's height, with its width unchanged.
            if (!Singleton<LayerManager>.Instance.UIAspectRatioInfo.IsEnlargeWidth)
            {
                RectTransform refTrans = mRankReferenceObj.GetComponent<RectTransform>();
                RectTransform trans = m_RankListView.GetComponent<RectTransform>();
                trans.sizeDelta = new Vector2(trans.sizeDelta.x, refTrans.rect.height);
            }
        }
        private void InitUIData()
        {
            // The list is hidden and the loading object shown until the ranking update arrives.
            this.SetLoadingState(true);
            HotSingleton<InfiniteTowerModel>.Instance.RequestGetInfiniteTowerRankInfo();

        }

        protected override void OnClose()
        {
            base.OnClose();
            this.mLoadingObj.SetActive(false);
            NotificationManager.Instance.Remove("ApplicationCMD_InfiniteTowerRankingInfoUpdate", OnInfiniteTowerRankingInfoUpdate);
            m_UIMask.ClearRange();
        }


        private void InitUIWidget()
        {
            this.m_CloseBtn = base.FindChildComponent<GameButton>("GameButton_Close");
            this.m_RankListView = base.FindChildComponent<LoopListView2>("ScrollView_Rank");

            this.mMedalRankPanel = base.FindChild("bottom/rank_panel");
            this.mBottomObj = base.FindChild("bottom");

            this.mYourRankText = base.FindChildComponent<TextMeshProUGUI>("rank_panel/your_rank", mBottomObj);
            this.mNameText = base.FindChildComponent<TextMeshProUGUI>("rank_panel/name", mBottomObj);
            this.mMedalText = base.FindChildComponent<TextMeshProUGUI>("rank_panel/Image/cup_num", mBottomObj);
            this.avatarItem = base.FindChildComponent<AvatarItem>("rank_panel/AvatarItem", mBottomObj);

            this.mLoadingObj = base.FindChild("Rect_Loading");
            this.mRankReferenceObj = base.FindChild("rank_Reference");
            this.m_UIMask = base.FindChildComponent<UIMask>("ScrollView_Rank/Viewport");
        }

        private void InitUIWidgetEvent()
        {
            this.m_CloseBtn.onEnableClick.AddListener(OnCloseBtnClick);
        }

        private void SetLoadingState(bool show)
        {
            // Hiding is deferred: a timer is started, and the list is filled in its completion
            // handler rather than immediately.
            if (show == false)
            {
                TimerManager.Add(9, 0.1f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
            }
            else
            {
                m_RankListView.gameObject.SetActive(false);
                this.mLoadingObj.SetActive(true);
            }
        }

        private void OnCompleteTimer_HideLoading()
        {

            OnShowMedalRank();
            List<InfiniteTowerRankingInfo> rankingInfos = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerRankingInfoList();
            m_RankListView.gameObject.SetActive(true);
            // The count comes from the same model list that OnGetItemByIndex reads, so list
            // indexes map directly onto its entries.
            m_RankListView.SetListItemCount(rankingInfos.Count);
            m_RankListView.MovePanelToItemIndex(0, 0);
            m_RankListView.RefreshAllShownItem();
            this.mLoadingObj.SetActive(false);

        }

        void OnShowMedalRank()
        {
            m_RankListView.MovePanelToItemIndex(0, 0);
            this.mBottomObj.SetActive(true);
            this.mMedalRankPanel.gameObject.SetActive(true);
            ShowPlayerRankInfo(HotSingleton<InfiniteTowerModel>.Instance.selfRankingInfo);
        }

        #region Old Rank View
        private void ShowPlayerRankInfo(InfiniteTowerRankingInfo rankingInfo)
        {
            // A null self entry hides the player panel again, undoing the show done in
            // OnShowMedalRank.
            if (rankingInfo == null)
            {
                this.mMedalRankPanel.gameObject.SetActive(false);
                return;
            }
            this.mMedalRankPanel.gameObject.SetActive(true);
            this.mMedalText.text = rankingInfo.score.ToString();

            // A score of 0 shows "-" in place of a rank number.
            if (rankingInfo.score == 0)
            {
                mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_global_desc_001", "-");
            }
            else
            {
                mYourRankText.text = LanguageManager.Instance.GetLanguageText("leaderboard_rank_global_desc_001", rankingInfo.ranking);
            }

            this.mNameText.text = CommonUtil.FilterFontSizeTag(rankingInfo.name, true);
            // The avatar art comes from the local player's avatar data and image id, while the
            // medal level and player level come from the ranking entry.
            avatarItem.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = CommonUtil.CalculateMedalLv(rankingInfo.score),
                PlayerLevel = rankingInfo.level
            });
        }
        #endregion


        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            List<InfiniteTowerRankingInfo> rankingInfos = HotSingleton<InfiniteTowerModel>.Instance.GetInfiniteTowerRankingInfoList();
            // Out-of-range indexes and null entries return null, so the list view receives no item
            // for them.
            if (index < 0 || index >= rankingInfos.Count)
            {
                return null;
            }
            InfiniteTowerRankingInfo rankingInfo = rankingInfos[index];
            if (rankingInfo == null)
            {
                return null;
            }
            // The mask is disabled while the row is set up, then re-enabled with its range
            // refreshed so that the new row is covered.
            this.m_UIMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            InfiniteTowerRankItem itemScript = InfiniteTowerRankItem.GetByComponent(item.gameObject);
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            // Rankings 1 to 3 get their own materials; any other ranking, including 0 or negative
            // values, gets the fourth.
            if (rankingInfo.ranking == 1)
            {
                itemScript.SetItemData(rankingInfo, index, firstMaterial);
            }
            else if (rankingInfo.ranking == 2)
            {
                itemScript.SetItemData(rankingInfo, index, secondMaterial);
            }
            else if (rankingInfo.ranking == 3)
            {
                itemScript.SetItemData(rankingInfo, index, thirdMaterial);
            }
            else
            {
                itemScript.SetItemData(rankingInfo, index, fourthMaterial);
            }
            this.m_UIMask.enabled = true;
            this.m_UIMask.RefreshRange();
            return item;
        }

        #region Click
        private void OnCloseBtnClick()
        {
            WindowMemoryManager.HideWindow(HotWindowType.Window_InfiniteTowerRankInfo);
        }
        #endregion

        #region Net Notify

        private void OnInfiniteTowerRankingInfoUpdate(System.Object value)
        {
            HideLoading();
        }


        private void HideLoading()
        {
            // Acts only while the loading object is active, so an update notification that arrives
            // after the list is shown starts no new timer.
            if (mLoadingObj.activeInHierarchy)
            {
                SetLoadingState(false);
            }

        }


        #endregion

    }
}
