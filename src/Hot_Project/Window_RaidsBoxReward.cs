/*
 * Shows raid rank rewards in a recycling scroll list. OnInit finds the widgets, wires both buttons
 * to close the window and caches ConfRaidRank.array. OnOpen then sizes the list from that array
 * and scrolls toward the player's medal level. OnGetItemByIndex builds each visible row on demand,
 * reading the array from its end.
 */
using DG.Tweening;
using SuperScrollView;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project
{
    [Window(UILayer.UI, location = "UI/UIWindows/Window_RaidsBoxReward", isAsync = true)]
    public class Window_RaidsBoxReward : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private LoopListView2 rewardScrollView;

        private List<ConfRaidRank> confRaidRankArray;

        private int medalLevel;

        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            InitUIWidget();
            InitUIWidgetEvent();
            confRaidRankArray = ConfRaidRank.array;
            // The count of -1 here is replaced in OnOpen by SetListItemCount, so rows are
            // requested once the window opens.
            rewardScrollView.InitListView(-1, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            confRaidRankArray = ConfRaidRank.array;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            rewardScrollView.SetListItemCount(confRaidRankArray.Count, true);
            // With 10 ranks and MedalLevel 3 the list jumps to row 7, which OnGetItemByIndex maps
            // to array element 2.
            rewardScrollView.MovePanelToItemIndex(confRaidRankArray.Count - PlayerModel.Instance.MedalLevel, 0);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void InitUIWidget()
        {
            GameButton_Close = this.FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            rewardScrollView = this.FindChildComponent<LoopListView2>("content/ScrollView");
            GameButton_Ok = this.FindChildComponent<GameButton>("content/gameButton_ok");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Out-of-range rows and null entries return null, so no row is built for them.
            if (index < 0 || index >= confRaidRankArray.Count)
            {
                return null;
            }
            // Rows run in reverse: with 5 entries, row 0 shows element 4 and row 4 shows element
            // 0.
            ConfRaidRank data = confRaidRankArray[confRaidRankArray.Count - index - 1];
            if (data == null)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("RaidBoxRewardItem");
            RaidBoxRewardItem rewardItem = item.GetComponent<RaidBoxRewardItem>();
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            rewardItem.SetItemData(data, index);
            return item;
        }

        private void closeUI()
        {
            WindowManager.HideWindow(1906);
        }
    }
}
