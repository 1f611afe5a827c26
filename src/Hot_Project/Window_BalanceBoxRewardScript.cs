/*
 * Lists every ConfBalanceRank entry in a LoopListView2 and, while the window is open, periodically
 * tells the shown items to refresh their drop info. OnInit builds the list once; OnOpen resets its
 * count, scrolls to the first entry and subscribes OnUpdateTime to RunTimer, and OnClose
 * unsubscribes. The interval comes from the TOURNAMENT_LOOT_CHANGE_TIME constant, measured against
 * PlayerInfoModel's CurrentTimestamp.
 */
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Hot_Project {
    public class Window_BalanceBoxRewardScript : UIWindow {
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private LoopListView2 rewardScrollView;

        private List<ConfBalanceRank> confBalanceRank;
        /// <summary>
        /// Gets each item script handed out by OnGetItemByIndex; OnUpdateTime skips the inactive
        /// ones.
        /// </summary>
        private List<BalanceBoxRewardItemScript> listItems = new List<BalanceBoxRewardItemScript>();

        private int medalLevel = 0;
        /// <summary>
        /// Timestamp of the last refresh, not a remaining time.
        /// </summary>
        private int timeRemain = 0;
        private bool canRandom;
        private int balanceRandomTime;

        protected override void OnInit() {
            base.OnInit();
            Effect = new ScaleBackEffect();

            InitUIWidget();
            InitUIWidgetEvent();

            confBalanceRank = ConfBalanceRank.array;
            rewardScrollView.InitListView(confBalanceRank.Count, OnGetItemByIndex);
        }

        protected override void OnData() {
            base.OnData();
            // int.Parse throws if the constant's value is not a whole number.
            balanceRandomTime = int.Parse(ConfConstants.Get("TOURNAMENT_LOOT_CHANGE_TIME").value);
            confBalanceRank = ConfBalanceRank.array;
        }

        protected override void OnOpen() {
            base.OnOpen();

            RunTimer.Instance.OnUpdate += OnUpdateTime;

            // Starting the count at open time delays the first refresh by a full interval: opening
            // at 1000 with an interval of 300 refreshes no earlier than 1300.
            timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

            rewardScrollView.SetListItemCount(confBalanceRank.Count, true);
            rewardScrollView.MovePanelToItemIndex(0, 0);

            canRandom = true;
        }

        protected override void OnClose() {
            base.OnClose();

            RunTimer.Instance.OnUpdate -= OnUpdateTime;
            canRandom = false;
        }

        private void OnUpdateTime() {
            // Only every tenth frame is checked, so a refresh can lag its interval by up to nine
            // frames.
            if (Time.frameCount % 10 != 0) return;

            // canRandom keeps a timer tick after close from refreshing; timeRemain becomes the
            // time of this check, so the next interval counts from here.
            if (canRandom && Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - timeRemain >= balanceRandomTime) {
                timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;

                for(int i=0; i < listItems.Count; i++) {
                    // Only active items with randomState set get new drops.
                    if (listItems[i].gameObject.activeSelf && listItems[i].randomState) {
                        listItems[i].RefreshDropsInfo();
                    }
                }
            }
        }

        private void InitUIWidget() {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");

            rewardScrollView = FindChildComponent<LoopListView2>("content/ScrollView");

            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_ok");
        }

        private void InitUIWidgetEvent() {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index) {

            // Out-of-range indices return null, which gives the list view no item for them.
            if (index < 0 || index >= confBalanceRank.Count) {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("BalanceBoxRewardItem");
            ConfBalanceRank data = confBalanceRank[index];
            if (data == null) {
                return null;
            }


            var script = BalanceBoxRewardItemScript.GetByComponent(item.gameObject);
            if (!item.IsInitHandlerCalled) {
                item.IsInitHandlerCalled = true;
            }

            // The script is added each time an item is supplied, so OnUpdateTime reaches every
            // item currently in use.
            listItems.Add(script);

            script.SetItemData(data, index);
           
            return item;
        }

        private void closeUI() {
            WindowManager.HideWindow(HotWindowType.Window_BalanceBoxReward);
        }
    }
}
