/*
 * Window where the player picks one blessing for a tower floor. OnData takes a Param holding the
 * candidate bless ids, activitySN and floorId, resets the index-to-row map and sizes the loop
 * list. OnGetItemByIndex then fills each requested row and records it in keyValues by index.
 * OnOpen turns off vertical scrolling, refreshes the rows and preselects the first one whose
 * canSelected returns true. Confirming sends the selected bless id with activitySN and floorId to
 * the server, then hides the window.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using msg;
using Utils;
#pragma warning disable
namespace Hot_Project
{
    public class Window_BabylonNewChooseBlessScript : UIWindow
    {
        public class Param
        {
            public int[] BlessList;
            public int activitySN;
            public int floorId;
        }

        /// <summary>
        /// Maps list index to the row logic last returned for that index; OnOpen and
        /// GetCurSelectBless read selection state from it, so OnData clears it whenever a new list
        /// arrives.
        /// </summary>
        private Dictionary<int, BabylonNewChooseBlessItemScript> keyValues = new Dictionary<int, BabylonNewChooseBlessItemScript>();
        #region 模板类自动生成
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;
        private GameButton GameButton_Ok;
        private LoopListView2 mLoopListView;
        private Param mParam;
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
            // Starts with zero rows; OnData sets the real count once the Param is known.
            mLoopListView.InitListView(0, OnGetItemByIndex, null);
        }

        protected override void OnData()
        {
            base.OnData();
            mParam = Data as Param;
            // Data that is not a Param leaves the previous list, fields and row map untouched.
            if (mParam != null)
            {
                keyValues.Clear();
                blessArray = mParam.BlessList;
                activitySN = mParam.activitySN;
                floorId = mParam.floorId;
                mLoopListView.SetListItemCount(blessArray.Length, true);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            mLoopListView.transform.GetComponent<ScrollRect>().vertical = false;
            // Refreshing first makes OnGetItemByIndex fill keyValues for the shown rows, which the
            // preselect loop below depends on.
            mLoopListView.RefreshAllShownItem();
            foreach (var item in keyValues)
            {
                // Only the first selectable entry met during enumeration is selected; if no entry
                // can be selected, nothing is preselected.
                if (item.Value.canSelected())
                {
                    item.Value.SetItemSelected();
                    break;

                }
            }

            Singleton<GuideManager>.Instance.SetAccwiz(1170001);
        }

        protected override void OnClose()
        {
            base.OnClose();
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        private void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            GameButton_Help = FindChildComponent<GameButton>("content/Rect_Top/Image_Help");
            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_OK");
            mLoopListView = FindChildComponent<LoopListView2>("content/ScrollView_Block");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(OnClickOK);
            GameButton_Help.onEnableClick.AddListener(OnClickHelp);
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            // Indexes outside blessArray yield no item.
            if (index < 0 || index >= blessArray.Length)
            {
                return null;
            }
            int cfgid = blessArray[index];
            LoopListViewItem2 item = listView.NewListViewItem("ItemPrefab1");
            BabylonNewChooseBlessItemScript logic = BabylonNewChooseBlessItemScript.GetByComponent(item.gameObject);
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            logic.SetItemData(cfgid);
            // A refreshed row for an index replaces the earlier entry, so each index holds the
            // most recent logic object.
            if (keyValues.ContainsKey(index))
            {
                keyValues[index] = logic;
            }
            else
            {
                keyValues.Add(index, logic);
            }
            // Only the first row removes guide entry 1170001 and then calls SetGudieObj on its
            // logic.
            if (index == 0)
            {
                Singleton<GuideManager>.Instance.Remove(1170001);
                if (logic != null)
                {
                    logic.SetGudieObj();
                }
            }
            return item;
        }

        private void OnClickOK()
        {
            // GetCurSelectBless returns 0 when no row is toggled, and that 0 is sent as buffId
            // unchanged.
            HotNet.Send(new HotMsg.CSNewBabelSelectBuff() {buffId = GetCurSelectBless(), activitySN = activitySN, floorId = floorId }, false);
            closeUI();
        }

        private void OnClickHelp()
        {
            // With at least one current buff, the bless tip opens at x 0 and at the Help button's
            // height; otherwise a common tip opens 0.7 units below the button.
            if (HotSingleton<BabylonTowerNewModel>.Instance.curBuffList.Count > 0)
            {
                HotTipManager.Instance.ShowBTNewBlessTip(LanguageManager.Instance.GetLanguageText("choose_blessing_tips_titel"), new Vector2(0, GameButton_Help.transform.position.y), 0.5f);
            }
            else 
            {
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("your_blessings_tips_title"),
                    LanguageManager.Instance.GetLanguageText("your_blessings_tips_desc"),
                    new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 0.7f), 0.5f, false);
            }
        }

        public int GetCurSelectBless()
        {
            int buffId = 0;
            // Takes the first toggled entry met; the Key check skips indexes outside blessArray.
            // Example: keys 0, 1 and 2 with row 1 toggled over the array [11, 22, 33] return 22.
            foreach (var item in keyValues)
            {
                if (item.Value.isToggleSelected() && item.Key < blessArray.Length)
                {
                    buffId = blessArray[item.Key];
                    break;
                }
            }
            return buffId; 
        }

        private void closeUI()
        {
            // Both the Close button and a confirmed choice come through here, and OnClose then
            // runs the message queue check.
            WindowManager.HideWindow(HotWindowType.Window_BabylonNewChooseBless);
        }
#endregion
    }

}
