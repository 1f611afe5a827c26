/*
 * Lets the player pick one blessing from a list of ids passed in through Param, then reports the
 * choice to the server. OnData stores the ids, activity and floor, and sizes the scrolling list.
 * The list view then calls OnGetItemByIndex to build each row, and each row's script is recorded
 * in keyValues by index. OnOpen preselects a row. OK reads the selected toggle from keyValues,
 * sends CSBabelSelectBuff and hides the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{

    public class Window_BabylonChooseBlessScript : UIWindow
    {
        GameButton GameButton_Close;
        GameButton GameButton_Help;
        GameButton GameButton_Ok;

        SuperScrollView.LoopListView2 mLoopListView;
        /// <summary>
        /// Maps a list index to the row script last built for it. GetCurSelectBless and OnOpen
        /// search it to find or set the selected row.
        /// </summary>
        Dictionary<int, BabylonChooseBlessItemScript> keyValues = new Dictionary<int, BabylonChooseBlessItemScript>();

        //我的祝福初始数据
        private Param mParam = null;
        private int[] blessArray;
        private int activitySN;
        private int floorId; 
        private int curSelectBless;
        
        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            InitUIWidget();
            InitUIWidgetEvent();
            // Starts with zero rows, so no row is built until OnData supplies blessArray and sets
            // the real count.
            mLoopListView.InitListView(0, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();

            mParam = this.Data as Window_BabylonChooseBlessScript.Param;

            if (mParam != null)
            {
                // Drops row scripts from earlier data, so a stale toggle cannot be read as the
                // current choice.
                keyValues.Clear();

                blessArray = mParam.BlessList;
                activitySN = mParam.activitySN;
                floorId = mParam.floorId;
                // Builds one row per blessing id; the second argument also resets the list's
                // position.
                mLoopListView.SetListItemCount(blessArray.Length, true);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Turns off vertical scrolling on the list's ScrollRect.
            mLoopListView.transform.GetComponent<ScrollRect>().vertical = false;
            mLoopListView.RefreshAllShownItem();

            // Selects a default row, the first entry in keyValues whose canSelected returns true,
            // then stops.
            foreach (var kv in keyValues)
            {
                if (kv.Value.canSelected())
                {
                    kv.Value.SetItemSelected();
                    break;
                }
            }
            
            // Uses guide id 1170001, the same id that OnGetItemByIndex removes before attaching
            // the guide to row 0.
            Singleton<GuideManager>.Instance.SetAccwiz(1170001, null);
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            // Runs a check on the gift-package message queue once the window has closed.
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        #region Init

        private void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            GameButton_Help = FindChildComponent<GameButton>("content/Rect_Top/Image_Help");
            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_OK");
            mLoopListView = FindChildComponent<SuperScrollView.LoopListView2>("content/ScrollView_Block");
        }
        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(OnClickOK);
            GameButton_Help.onEnableClick.AddListener(OnClickHelp);
        }

        private SuperScrollView.LoopListViewItem2 OnGetItemByIndex(SuperScrollView.LoopListView2 listView, int index)
        {
            // An index outside blessArray yields no row.
            if (index < 0 || index >= blessArray.Length)
            {
                return null;
            }

            int blessId = blessArray[index];

            SuperScrollView.LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            BabylonChooseBlessItemScript item_Script = BabylonChooseBlessItemScript.GetByComponent(item.gameObject);
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            item_Script.SetItemData(blessId);
            // A row rebuilt for an index it already had replaces the old script, so each index
            // keeps one entry.
            if (keyValues.ContainsKey(index))
            {
                keyValues[index] = item_Script;
            }
            else
            {
                keyValues.Add(index, item_Script);
            }
            
            // Only the first row carries the guide target.
            if (index == 0)
            {
                Singleton<GuideManager>.Instance.Remove(1170001);
                item_Script?.SetGudieObj();
            }

            return item;
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void OnClickOK()
        {
            // buffId is 0 when no row's toggle is selected.
            msg.CSBabelSelectBuff mCSBabelSelectBuff = new msg.CSBabelSelectBuff()
            {
                buffId = GetCurSelectBless(),
                activitySN = activitySN,
                floorId = floorId
            };
            Functions.Net.Send(mCSBabelSelectBuff, false);
            closeUI();
        }

        /// <summary>
        /// 打开帮助的tips
        /// </summary>
        private void OnClickHelp()
        {
            // Shows the blessing tip when the tower model already holds buffs; otherwise shows a
            // common tip just below the help button.
            if (HotSingleton<BabylonTowerModel>.Instance.curBuffList.Count > 0)
            {
                TipManager.Instance.ShowBTBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"),
                    new Vector2(0f, GameButton_Help.transform.position.y), 0.5f);
            }
            else 
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"), 
                    LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"), new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 0.7f), 0.5f, false);
            }
            
        }
        #endregion

        #region Func

        //获取当前选择的祝福
        public int GetCurSelectBless()
        {
            // With blessArray {11, 22, 33} and the toggle on at key 1, the result is 22; if no
            // toggle is on, it stays 0.
            int selectId = 0;
            foreach (var kv in keyValues)
            {
                // The bound check skips keys that fall outside the current blessArray.
                if (kv.Value.isToggleSelected() && kv.Key < blessArray.Length)
                {
                    selectId = blessArray[kv.Key];
                    break;
                }
            }

            return selectId;
        }
        
        #endregion

        #region EvenListener

        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.WindowID_BabylonChooseBlessScript);
        }

        #endregion

        /// <summary>
        /// Data handed to the window: the blessing ids to show, plus the activity and floor that
        /// are echoed back in the selection message.
        /// </summary>
        public class Param
        {
            public int[] BlessList;
            public int activitySN;
            public int floorId;
        }
    }
}
