/*
 * Lists the personal alliance activity reward boxes from the ConfAllianceActivitiesPersonal config
 * in a recycling scroll view, in reverse config order. OnInit binds the close and ok buttons,
 * which both hide the window, and sets up the list with OnGetItemByIndex as its item builder. On
 * each open, the window subscribes to a box-reward refresh notification. It then scrolls to the
 * entry named by the last received box. RefreshRewardData repeats that scroll whenever the
 * notification fires, and OnClose unsubscribes.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using System;

namespace Hot_Project
{
    public class Window_AllianceGveBoxReward : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private LoopListView2 rewardScrollView;
        private List<ConfAllianceActivitiesPersonal> confAllianceActivitiesPersonal;
        /// <summary>
        /// Gets one entry appended on every OnGetItemByIndex call that builds an item.
        /// </summary>
        private List<AllianceGveBoxRewardItemScript> listItems = new List<AllianceGveBoxRewardItemScript>();
        /// <summary>
        /// A 1-based position in config order; the scroll target is Count - moveIndex, so the
        /// default of 1 shows the first config entry.
        /// </summary>
        int moveIndex = 0;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            this.InitUIWidget();
            this.InitUIWidgetEvent();
            // Holds the config array itself, so Count always matches the current config.
            this.confAllianceActivitiesPersonal = ConfAllianceActivitiesPersonal.array;

            this.rewardScrollView.InitListView(this.confAllianceActivitiesPersonal.Count, this.OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            // Refreshes the reference before OnOpen uses its Count to size and scroll the list.
            this.confAllianceActivitiesPersonal = ConfAllianceActivitiesPersonal.array;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Subscribed on every open and removed in OnClose, so each open adds exactly one
            // handler.
            this.AddListener();
            moveIndex = 1;
            if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs != null)
            {
                // The last received box is used only when more than one exists; with zero or one,
                // moveIndex stays 1.
                if(HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Count > 1)
                {
                    int index = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Count;
                    moveIndex = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs[index-1];
                }
            }
            this.rewardScrollView.SetListItemCount(confAllianceActivitiesPersonal.Count);
            // With 10 config entries and a last received box value of 4, this scrolls to list
            // index 6. That index maps to config[10-6-1] = config[3], the fourth entry.
            this.rewardScrollView.MovePanelToItemIndex(confAllianceActivitiesPersonal.Count - moveIndex);
        }

        protected override void OnClose()
        {
            base.OnClose();
            this.RemoveListener();
        }

        private void InitUIWidget()
        {
            this.GameButton_Close = this.FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            this.rewardScrollView = this.FindChildComponent<LoopListView2>("content/ScrollView");
            this.GameButton_Ok = this.FindChildComponent<GameButton>("content/gameButton_ok");
        }

        private void InitUIWidgetEvent()
        {
            this.GameButton_Close.onEnableClick.AddListener(this.closeUI);
            this.GameButton_Ok.onEnableClick.AddListener(this.closeUI);
        }
        private void AddListener()
        {
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGveBoxRewardData", RefreshRewardData);
        }
        private void RemoveListener()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGveBoxRewardData", RefreshRewardData);
        }
        private void RefreshRewardData()
        {
            if (confAllianceActivitiesPersonal != null)
            {
                moveIndex = 1;
                if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs != null)
                {
                    if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Count > 1)
                    {
                        int index = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Count;
                        moveIndex = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs[index - 1];
                    }
                }
                this.rewardScrollView.SetListItemCount(confAllianceActivitiesPersonal.Count);
                // Rebinds the items already on screen so they show the new data before the panel
                // moves.
                this.rewardScrollView.RefreshAllShownItem();
                this.rewardScrollView.MovePanelToItemIndex(confAllianceActivitiesPersonal.Count - moveIndex);
            }
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Returns null for any index outside the config list.
            if (index < 0 || index >= this.confAllianceActivitiesPersonal.Count)
            {
                return null;
            }
            LoopListViewItem2 listViewItem = listView.NewListViewItem("AllianceGveScoreBoxRewardItem");
            // Reverses the order: with 10 entries, list index 0 shows config[9] and index 9 shows
            // config[0].
            ConfAllianceActivitiesPersonal data = this.confAllianceActivitiesPersonal[this.confAllianceActivitiesPersonal.Count - index - 1];
            if (data == null)
            {
                return null;
            }

            var scoreItem = AllianceGveBoxRewardItemScript.GetByComponent(listViewItem.gameObject);

            // Only sets the flag; no one-time setup runs here.
            if (listViewItem.IsInitHandlerCalled == false)
            {
                listViewItem.IsInitHandlerCalled = true;
            }
            this.listItems.Add(scoreItem);
            // Receives the list index, not the config index.
            scoreItem.SetItemData(data, index);

            return listViewItem;
        }

        private void closeUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_AllianceGveBoxReward);
        }
    }
}
