/*
 * Lists every row of ConfTournamentRank in a recycled SuperScrollView list, each shown by
 * TournamentBoxRewardItemScript. While the window is open, a per-update hook checks every 10th
 * frame whether TOURNAMENT_LOOT_CHANGE_TIME has passed since the last refresh. If so, it refreshes
 * drops on active rows whose randomState is set. OnOpen subscribes the hook and OnClose removes it
 * and clears canRandom.
 */
using System.Collections.Generic;
using SuperScrollView;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class Window_TournamentBoxRewardScript : UIWindow
    {
      
        GameButton GameButton_Close;
        GameButton GameButton_Ok;

        /// <summary>
        ///滚动
        /// </summary>
        LoopListView2 rewardScrollView;
        
        /// <summary>
        /// An item is appended on every item request and never cleared here. The refresh loop acts
        /// only on rows that are active.
        /// </summary>
        List<TournamentBoxRewardItemScript> listItems = new List<TournamentBoxRewardItemScript>();
        
        
        List<ConfTournamentRank> confTournamentRank;

        int medalLevel;
        /// <summary>
        /// Holds the timestamp of the last refresh, set on open and after each refresh.
        /// </summary>
        int timeRemain;
        bool canRandom;
        private int tournamentRandomTime;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitUIWidget();
            InitUIWidgetEvent();
            confTournamentRank = ConfTournamentRank.array;
            rewardScrollView.InitListView(confTournamentRank.Count, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            // int.Parse throws if the constant is missing a numeric value.
            tournamentRandomTime = int.Parse(ConfConstants.Get("TOURNAMENT_LOOT_CHANGE_TIME").value);
            confTournamentRank = ConfTournamentRank.array;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            RunTimer.Instance.OnUpdate += OnUpdateTime;
            timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            
            // Resets the count and scrolls to the first row on each open.
            rewardScrollView.SetListItemCount(confTournamentRank.Count);
            rewardScrollView.MovePanelToItemIndex(0, 0);

            canRandom = true;
        }
      
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdateTime;
            canRandom = false;
        }
        
        void OnUpdateTime()
        {
            //每帧执行日志量太大
            if (Time.frameCount % 10 != 0) return;
            // For example, with an interval of 60 and a last refresh at 1000, the refresh runs
            // once the timestamp reaches 1060 and then restarts from that time.
            if (canRandom && Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - timeRemain >= tournamentRandomTime)
            {
                timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                for (int i = 0; i < listItems.Count; i++)
                {
                    if (listItems[i].gameObject.activeSelf && listItems[i].randomState)
                    {
                        listItems[i].RefreshDropsInfo();
                    }
                }
            }
        }

        #region 界面显示

        void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            rewardScrollView = FindChildComponent<LoopListView2>("content/ScrollView");
            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_ok");
        }
        void InitUIWidgetEvent()
        {  
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Requests outside the config range yield no item.
            if (index < 0 || index >= confTournamentRank.Count)
                return null;
            
            LoopListViewItem2 item = listView.NewListViewItem("TournamentBoxRewardItem");

            ConfTournamentRank data = confTournamentRank[index];
        
            if (data == null)
                return null;

            TournamentBoxRewardItemScript itemScript = item.GetComponent<TournamentBoxRewardItemScript>();

            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            // The script is recorded before it is filled, so the timer can later refresh its
            // drops.
            listItems.Add(itemScript);
            itemScript.SetItemData(data,index); 
            return item;
        }

        void closeUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_TournamentBoxReward);
        }
        #endregion
    }
}
