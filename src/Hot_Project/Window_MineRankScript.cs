/*
 * Shows the mine leaderboard. On open it fills a recycled scroll list from the rank model's cached
 * mine rank list and shows the player's own rank, name, alliance and avatar in a bottom panel. It
 * then asks the rank network manager for fresh data, and when the "ApplicationCMD_RANK_MINE_LIST"
 * notification fires it rebuilds the list from the model and hides the loading object. A per-frame
 * update hook, added on open and removed on close, rewrites the refresh countdown every 30 frames.
 * Every later handler relies on the widget fields that OnInit looks up.
 */
using msg;
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Hot_Project
{
    public class Window_MineRankScript : UIWindow
    {
        private GameButton mCloseBtn;
        private LoopListView2 mMedalListView;


        private GameObject mBottomObj;
        private GameObject mMedalRankPanel;


        private TMPro.TextMeshProUGUI mYourRankText;
        private TMPro.TextMeshProUGUI mNameText;
        private TMPro.TextMeshProUGUI mAllianceText;
        private TMPro.TextMeshProUGUI mMedalText;

        private AvatarItem avatarItem;


        private GameObject mLoadingObj;

        private TMPro.TextMeshProUGUI mNoBlockText;
        private TMPro.TextMeshProUGUI mCdText;
        private GameObject mRankReferenceObj;
        private UIMask uiMask;

        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
            // OnGetItemByIndex supplies each row the list view shows. The real row count is set
            // later by SetListItemCount in InitUIData and OnGetGlobalList.
            mMedalListView.InitListView(-1, OnGetItemByIndex, CommonUtil.GetSuperListViewInitParam(300));

        }
        protected override void OnData()
        {
            base.OnData();
            // Resizes the list to the current canvas before it is shown.
            CalculateMedalRankListHeight();
        }

        /// <summary>
        /// Replaced on open and on each list notification. OnGetItemByIndex indexes into it, so its
        /// count must match the count last given to the list view.
        /// </summary>
        private List<DRankingInfo> curRankList = new List<DRankingInfo>();

        protected override void OnOpen()
        {
            base.OnOpen();
            // Both subscriptions are undone in OnClose. Without that removal, the countdown and
            // list refresh would keep running against a closed window.
            RunTimer.Instance.OnUpdate += OnUpdate;
            NotificationManager.Instance.Add("ApplicationCMD_RANK_MINE_LIST", OnGetGlobalList);
            InitUIData();
        }


        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                // The helper is added only once and is reused on later opens.
                var component = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (component == null)
                {
                    component = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                component.UpdateDrift();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            mLoadingObj.SetActive(false);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            NotificationManager.Instance.Remove("ApplicationCMD_RANK_MINE_LIST", OnGetGlobalList);
            uiMask.ClearRange();
        }


        protected override void OnDispose()
        {
            base.OnDispose();
        }


        private void InitUIData()
        {
            // Cached model data is shown at once. Fresh data is requested afterwards and arrives
            // through OnGetGlobalList.
            curRankList = HotSingleton<RankModel>.Instance.mineRankList;
            mMedalListView.SetListItemCount(curRankList.Count);
            mMedalListView.RefreshAllShownItem();
            ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.ownMineRank);
            Singleton<RankNetManager>.Instance.RequestMineRankData();
        }

        private void InitUIWidget()
        {
            mCloseBtn = FindChildComponent<GameButton>("GameButton_Close");
            mMedalListView = FindChildComponent<LoopListView2>("ScrollView_Rank");
            mBottomObj = FindChild("bottom");
            mMedalRankPanel = FindChild("bottom/rank_panel");
            mYourRankText = FindChildComponent<TMPro.TextMeshProUGUI>("rank_panel/your_rank", mBottomObj);
            mNameText = FindChildComponent<TMPro.TextMeshProUGUI>("rank_panel/name", mBottomObj);
            mAllianceText = FindChildComponent<TMPro.TextMeshProUGUI>("rank_panel/alliance", mBottomObj);
            mMedalText = FindChildComponent<TMPro.TextMeshProUGUI>("rank_panel/medal_panel/cup_num", mBottomObj);
            avatarItem = FindChildComponent<AvatarItem>("rank_panel/AvatarItem", mBottomObj);
            mNoBlockText = FindChildComponent<TMPro.TextMeshProUGUI>("text_NoBlock");
            mLoadingObj = FindChild("Rect_Loading");
            mRankReferenceObj = FindChild("rank_Reference");
            mCdText = FindChildComponent<TMPro.TextMeshProUGUI>("cd_bg/Panel/cdtext");
            uiMask = FindChildComponent<UIMask>("ScrollView_Rank/Viewport");

        }

        private void InitUIWidgetEvent()
        {
            mCloseBtn.onEnableClick.AddListener(OnCloseUI);
        }

        private void OnShowMedalRank(bool show)
        {
            // Scrolls the list back to the first item before showing the bottom panel and the
            // player's own rank.
            mMedalListView.MovePanelToItemIndex(0, 0);
            mBottomObj.SetActive(true);
            mMedalRankPanel.gameObject.SetActive(true);
            ShowPlayerRankInfo(HotSingleton<RankModel>.Instance.ownMineRank);
        }

        private void ShowPlayerRankInfo(int rank)
        {
            mMedalRankPanel.gameObject.SetActive(true);
            mMedalText.text = NumHelper.ToNumberString(HotSingleton<RankModel>.Instance.collectAmount);

            // A rank of 0 shows "-" in the rank text in place of a number.
            if (rank == 0)
            {
                mYourRankText.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_Leaderboard_your_rank", "-");
            }
            else
            {
                mYourRankText.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_Leaderboard_your_rank", rank);
            }
            // With an alliance, the name sits at y 0 and the alliance line is shown. Without one,
            // the name moves to y -18 and the alliance line is hidden.
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                mNameText.rectTransform.anchoredPosition = new Vector2(mNameText.rectTransform.anchoredPosition.x, 0);
                mAllianceText.gameObject.SetActive(true);
                mAllianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
            }
            else
            {
                mNameText.rectTransform.anchoredPosition = new Vector2(mNameText.rectTransform.anchoredPosition.x, -18);
                mAllianceText.gameObject.SetActive(false);
            }
            mNameText.text = PlayerModel.Instance.Name;
            avatarItem.SetItemData(new AvatarItem.Param (){
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = PlayerModel.Instance.MedalLevel,
                PlayerLevel = PlayerModel.Instance.Level,
            });
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Returns null for any index outside the current list and for null entries.
            if (index < 0 || index >= curRankList.Count) { return null; };
            // The mask is turned off while the row is bound, then turned back on. RefreshRange
            // then runs so the mask covers the newly bound item.
            uiMask.enabled = false;
            DRankingInfo itemdata = curRankList[index];
            if (itemdata == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            var itemScript = item.GetComponent<MineRankItem>();
            // The flag is only marked here; no one-time setup runs for new rows.
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            // The index is passed on together with the data, so the row can show its position.
            itemScript.SetItemData(itemdata, index);
            uiMask.enabled = true;
            uiMask?.RefreshRange();
            return item;
        }



        private void OnCloseUI()
        {
            // Hides the window through the window memory manager by its numeric id. The close
            // button and OnBack both end here.
            WindowMemoryManager.HideWindow(4107);
        }

        private void OnGetGlobalList()
        {
            mMedalListView.gameObject.SetActive(true);
            curRankList = HotSingleton<RankModel>.Instance.mineRankList;
            mMedalListView.SetListItemCount(curRankList.Count);
            mMedalListView.RefreshAllShownItem();
            mLoadingObj.SetActive(false);
        }

        private void CalculateMedalRankListHeight()
        {
            CanvasScaler canvasScale = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
            // Only when the canvas matches width is the list height changed. It becomes the
            // reference height plus the reference object's height; for example, 1920 plus a
            // sizeDelta.y of -400 gives 1520.
            if (canvasScale.matchWidthOrHeight == 0)
            {
                float baseHeight = canvasScale.referenceResolution.y + mRankReferenceObj.GetComponent<RectTransform>().sizeDelta.y;
                RectTransform rect = mMedalListView.GetComponent<RectTransform>();

                rect.sizeDelta = new Vector2(rect.sizeDelta.x, baseHeight);
            }

        }

        private void OnUpdate()
        {
            // Runs the countdown on every 30th frame only. At 60 frames per second that is twice a
            // second.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }
            UpdateCdInfo();
        }

        private void UpdateCdInfo()
        {
            // Both values are in milliseconds, so the difference is the remaining time in
            // milliseconds.
            float timeDiff = HotSingleton<RankModel>.Instance.nextRefreshTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
            if (timeDiff > 0)
            {
                // The cast applies before the division, so 125999.0 becomes 125999 and then 125
                // whole seconds.
                mCdText.text = string.Format(LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_Leaderboard_refresh"), TimeHelper.ToTimeText4((int)timeDiff / 1000));
            }
            else
            {
                // Once the refresh time has passed, or if it is equal to the current time, "-" is
                // shown in place of a countdown.
                mCdText.text = string.Format(LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_Leaderboard_refresh"), "-");
            }

        }


        public override void OnBack()
        {
            base.OnBack();
            // The back action closes the window the same way as the close button.
            OnCloseUI();
        }

    }



}
