/*
 * Popup window that lists championship box rewards. On init it finds the close and OK buttons and
 * a LoopListView2, binds both buttons to hide the window, and builds the list from
 * ChampionshipModel.listChampionshipReward with one ChampionBoxRewardItem per entry. OnData
 * re-reads that list, and OnOpen resets the item count and scrolls toward the entry that matches
 * how many boxes have been taken.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using Object = System.Object;

namespace Hot_Project
{
    public class Window_ChampionShipLittleBoxRewardScript : UIWindow
    {
        GameButton GameButton_Close;
        GameButton GameButton_Ok;
        private List<BalanceLittleBoxRewardItemScript> listItems = new List<BalanceLittleBoxRewardItemScript>();
        
        private LoopListView2 rewardScrollView;
        private List<ConfChampionshipRewardPoint> rewardDataList = new List<ConfChampionshipRewardPoint>();

        private int medalLevel = 0;
            
        protected override void OnInit()
        {
            base.OnInit();

            // Sets the window's open/close effect to a scale effect.
            Effect = new ScaleBackEffect();
            InitUIWidget();
            InitUIWidgetEvent();

            // The list must be assigned before InitListView, because OnGetItemByIndex reads it as
            // soon as items are built.
            rewardDataList = HotSingleton<ChampionshipModel>.Instance.listChampionshipReward;
            rewardScrollView.InitListView(rewardDataList.Count, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            
            rewardDataList = HotSingleton<ChampionshipModel>.Instance.listChampionshipReward;
        }
        
        protected override void OnOpen()
        {
            base.OnOpen();
            // The start index is the number of taken boxes when that count is above one, and 1
            // otherwise. For example, 3 taken boxes scrolls to index 3, while 0 or 1 scrolls to
            // index 1.
            int curMedalId = 1;
            if (HotSingleton<ChampionshipModel>.Instance._ChampionShipTakeBoxs != null && HotSingleton<ChampionshipModel>.Instance._ChampionShipTakeBoxs.Count > 1)
            {
                curMedalId = HotSingleton<ChampionshipModel>.Instance._ChampionShipTakeBoxs.Count;
            }
            // The count is refreshed here because OnData may have replaced the list since init.
            rewardScrollView.SetListItemCount(rewardDataList.Count);
            rewardScrollView.MovePanelToItemIndex(curMedalId, 0);
            
            
        }
        protected override void OnClose()
        {
            base.OnClose();
        }

        private void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            rewardScrollView = FindChildComponent<LoopListView2>("content/ScrollView");
            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_ok");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Out-of-range indices and null entries return null, so the list gets no item at that
            // position.
            if (index < 0 || index >= rewardDataList.Count)
            {
                return null;
            }
            
            var dataIndex = rewardDataList[index];
            if (dataIndex == null)
            {
                return null;
            }
            
            //集体竞技小宝箱 item 
            LoopListViewItem2 item = listView.NewListViewItem("ChampionBoxRewardItem");
            ChampionBoxRewardItem itemScript = ChampionBoxRewardItem.GetByComponent(item.gameObject);
            
            // The flag is only marked on first use; no setup depends on it here, and SetData
            // refreshes the item on every call.
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
     
            //刷新子项参数
            itemScript.SetData(dataIndex);

            return item;
        }



        private void closeUI()
        {
            // Both the close button and the OK button hide the window through this method.
            WindowManager.HideWindow(HotWindowType.Window_ChampionShipLittleBoxReward);
        }
    }
}
