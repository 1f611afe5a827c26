/*
 * Drives a GM panel that turns typed text and button presses into CSGmCmd messages sent through
 * HotNet, plus a few local debug switches. OnInit resolves every child widget in initUIBinding
 * before attaching handlers, and OnOpen/OnClose pair the per-frame subscription that keeps the
 * server time label current. Typed orders and clicks on the time label both go through ExecuteCmd,
 * which splits a ';'-separated batch into commands whose first comma field is the operation type.
 * Other buttons send fixed operation types, write a per-player PlayerPrefs flag, toggle detail
 * logging or open the battle replay window.
 */
using System;
using Hot_Project.BattleLogic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 该类型是通过UIWindow自动生成脚本Window_GmScript
    /// 规则【Window_+界面名字】命名，业务逻辑写这里。
    /// 该界面的GM页面
    /// </summary>
    public class Window_GmScript : UIWindow
    {
        //主干参数
        private GameButton GameButton_Close;

        // 执行指令
        private GameObject Rect_Order;
        private InputField InputField_Order;
        private GameButton GameButton_Order;
        
        // 获得物品
        private GameObject Rect_Item;
        private InputField InputField_ItemID;
        private InputField InputField_ItemNum;
        private GameButton GameButton_Item;
        
        // 核心变量 
        #region *** 始终界面元素对象
        // 快捷命令
        private GameObject Rect_Energy;
        private GameButton GameButton_WordEnergy;
        private GameButton GameButton_RaidEnergy;
        private GameButton GameButton_TitanEnergy;

        private GameButton GameButton_ClearBag;

        private GameButton GameButton_MapUnlock;
        private GameButton GameButton_MapRecover;

        private TextMeshProUGUI Text_Time;

        private GameButton GameButton_Battle;
        /// <summary>
        /// Switches detailed push logging and the LogUtil level together through OnLogSwitchChg.
        /// </summary>
        Toggle pushBattleDetailLog;
        #endregion


        /*****框架接口 无须修改 开始*****/
        //界面初始化
        protected override void OnInit()
        {
            base.OnInit();
            // initUIBinding must run before the AddListener calls below, since it assigns every
            // button and toggle they use.
            initUIBinding();
            GameButton_Close.onEnableClick.AddListener(onHandleGameButton_Close);
            GameButton_Order.onEnableClick.AddListener(onHandleGameButton_Order);
            GameButton_Item.onEnableClick.AddListener(onHandleGameButton_Item);
            GameButton_WordEnergy.onEnableClick.AddListener(onHandleGameButton_WordEnergy);
            GameButton_RaidEnergy.onEnableClick.AddListener(onHandleGameButton_RaidEnergy);
            GameButton_TitanEnergy.onEnableClick.AddListener(onHandleGameButton_TitanEnergy);
            GameButton_ClearBag.onEnableClick.AddListener(onHandleGameButton_ClearBag);
            GameButton_MapUnlock.onEnableClick.AddListener(onHandleGameButton_MapUnlock);
            GameButton_MapRecover.onEnableClick.AddListener(onHandleGameButton_MapRecover);
            GameButton_Battle.onEnableClick.AddListener(ShowBattleToolsView);
            pushBattleDetailLog.onValueChanged.AddListener(OnLogSwitchChg);
            // Text_Time is optional; when it exists, a click on it copies the timestamp and runs
            // the preset batch.
            if (Text_Time)
            {
                UIEventListener.Get(Text_Time.gameObject).onClick = OnTimeClick;
            }
        }

        private void OnLogSwitchChg(bool ison)
        {
            // Turning detailed push logging on sets LogUtil's level to None, and turning it off
            // restores Log, so the two settings always switch together.
            HotLog.isPushDetailLog = ison;

            if (ison)
            {
                LogUtil.allowedLevel = LogLevel.None;
            }
            else
            {
                LogUtil.allowedLevel = LogLevel.Log;
            }
        }

        private void OnTimeClick(GameObject go)
        {
            // The current timestamp is copied to the clipboard before the fixed command batch is
            // sent.
            GUIUtility.systemCopyBuffer = string.Format("{0}", Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
            // A preset batch in the same "type,arg,...;type,..." format that ExecuteCmd parses.
            string commands
            = "7,12410;6,101,999999999;6,1,9999999;27,5118,80,4,8,4;27,5121,80,4,8,4;27,5122,80,4,8,4;27,5123,80,4,8,4;6,617,999;6,4007,999;6,998,999";

            ExecuteCmd(commands);
        }

        private void ExecuteCmd(string commands)
        {
            // Input is split on ';' and each piece is one command; blank pieces, such as the one
            // after a trailing ';', are skipped.
            foreach (var msg in commands.Trim().Split(';'))
            {
                var msgStr = msg.Trim();
                if (string.IsNullOrEmpty(msgStr))
                {
                    continue;
                }
                var param = msgStr.Split(',');
                // The text before the first comma selects the operation type.
                var operateType = param[0];
                // Type 26 keeps its whole argument text as one parameter. Substring(3) drops the
                // "26," prefix, so "26,a,b" sends the single parameter "a,b" instead of splitting
                // it at the commas.
                if (operateType == "26")
                {
                    var txt = msgStr.Substring(3);
                    var msgcmd = new CSGmCmd() { operateType = int.Parse(operateType) };
                    msgcmd.@params.Add(txt);
                    HotNet.Send(msgcmd, false);
                }
                else if (operateType == "1001")
                {
                    // Same handling as type 26, but the prefix "1001," is five characters long,
                    // hence Substring(5).
                    var txt = msgStr.Substring(5);
                    var msgcmd = new CSGmCmd() { operateType = int.Parse(operateType) };
                    msgcmd.@params.Add(txt);
                    HotNet.Send(msgcmd, false);
                }
                else
                {
                    // All other types send each remaining comma field as its own parameter, in
                    // order: "6,10,5" sends type 6 with parameters "10" and "5".
                    var msgcmd = new CSGmCmd();
                    msgcmd.operateType = int.Parse(param[0]);
                    for (int i = 1; i < param.Length; i++)
                    {
                        msgcmd.@params.Add(param[i]);
                    }

                    HotNet.Send(msgcmd, false);
                }
            }
        }
        
        //获取服务端数据
        protected override void OnData()
        {
            base.OnData();
        }
        
        //打开界面
        protected override void OnOpen()
        {
            base.OnOpen();
            // Subscribed on open and removed on close, so the label only updates while the window
            // is shown and reopening does not add a second handler.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }
        
        //关闭界面
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }
        
        //每帧更新
        private void OnUpdate()
        {
            // The time label may be absent, in which case the per-frame update does nothing.
            if (Text_Time == null)
            {
                return;
            }
            
            // Each frame shows the server time in the "G" format, the raw timestamp and the
            // click-to-copy hint.
            Text_Time.SetText(string.Format("{0} ({1}) 点击复制时间戳",Singleton<PlayerInfoModel>.Instance.ServerTime.ToString("G"), Singleton<PlayerInfoModel>.Instance.CurrentTimestamp));
        }
        
        #region 代码生成   点击窗口绑定脚本自动生成代码
        private void initUIBinding()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Rect_Order = FindChild("Rect_Order");
            // Widgets inside the Rect groups are searched under their group object, while the
            // others use a slash path from the window root.
            InputField_Order = FindChildComponent<InputField>("InputField_Order", Rect_Order);
            GameButton_Order = FindChildComponent<GameButton>("GameButton_Order", Rect_Order);
            Rect_Item = FindChild("Rect_Item");
            InputField_ItemID = FindChildComponent<InputField>("InputField_ItemID", Rect_Item);
            InputField_ItemNum = FindChildComponent<InputField>("InputField_ItemNum", Rect_Item);
            GameButton_Item = FindChildComponent<GameButton>("GameButton_Item", Rect_Item);
            Rect_Energy = FindChild("Rect_Energy");
            GameButton_WordEnergy = FindChildComponent<GameButton>("GameButton_WordEnergy", Rect_Energy);
            GameButton_RaidEnergy = FindChildComponent<GameButton>("GameButton_RaidEnergy", Rect_Energy);
            GameButton_TitanEnergy = FindChildComponent<GameButton>("GameButton_TitanEnergy", Rect_Energy);
            GameButton_ClearBag = FindChildComponent<GameButton>("Rect_Bag/GameButton_ClearBag");
            GameButton_MapUnlock = FindChildComponent<GameButton>("Rect_Map/GameButton_MapUnlock");
            GameButton_MapRecover = FindChildComponent<GameButton>("Rect_Map/GameButton_MapRecover");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Text_Time");
            GameButton_Battle = FindChildComponent<GameButton>("Rect_Battle/GameButton_Battle");
            pushBattleDetailLog = FindChildComponent<Toggle>("Rect_Battle/Toggle");
        }
        // 界面关闭按钮
        private void onHandleGameButton_Close()
        {
            WindowManager.HideWindow(1122); //隐藏改界面
        }
        
        private void onHandleGameButton_Order()
        {
            var text = InputField_Order.text;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            
            // "99,<steps>" is handled locally: the text after the first comma goes to
            // SysModel.SetAutoBattleStep and nothing is sent to the server. Because the check
            // needs firstPos > 0, input that starts with a comma skips this path.
            var firstPos = text.IndexOf(',');
            if (firstPos > 0)
            {
                var firstStr = text.Substring(0, firstPos);
                if (firstStr == "99" )
                {
                    var lastStr = text.Substring(firstPos + 1);
                    LogUtil.LogInfo("#99# " + lastStr);
                    HotSingleton<SysModel>.Instance.SetAutoBattleStep(lastStr);
                    return;
                }
            }
            // Anything else, including several ';'-separated commands, is sent through ExecuteCmd.
            ExecuteCmd(text);
        }

        private void onHandleGameButton_Item()
        {
            // Both fields are required. The ID and count are sent as unparsed text, as the two
            // parameters of type 1.
            if (string.IsNullOrEmpty(InputField_ItemID.text) || string.IsNullOrEmpty(InputField_ItemNum.text))
            {
                return;
            }
            
            var msg = new CSGmCmd() { operateType = 1 };
            msg.@params.Add(InputField_ItemID.text);
            msg.@params.Add(InputField_ItemNum.text);
            HotNet.Send(msg, false);
        }
        private void onHandleGameButton_WordEnergy()
        {
            // The energy and bag buttons send bare commands that carry a type and no parameters.
            var msg = new CSGmCmd() { operateType = 2 };
            HotNet.Send(msg, false);
        }
        private void onHandleGameButton_RaidEnergy()
        {
            var msg = new CSGmCmd() { operateType = 3 };
            HotNet.Send(msg, false);
        }
        private void onHandleGameButton_TitanEnergy()
        {
            var msg = new CSGmCmd() { operateType = 4 };
            HotNet.Send(msg, false);
        }

        private void onHandleGameButton_ClearBag()
        {
            var msg = new CSGmCmd() { operateType = 5 };
            HotNet.Send(msg, false);
        }

        private void onHandleGameButton_MapUnlock()
        {
            // Only a local PlayerPrefs flag keyed by the player ID is written, and MapRecover
            // writes 0 to the same key; neither button sends anything to the server.
            PlayerPrefs.SetInt(string.Format("WorldMapUnlock{0}", PlayerModel.Instance.ID), 1);
        }
        
        private void onHandleGameButton_MapRecover()
        {
            PlayerPrefs.SetInt(string.Format("WorldMapUnlock{0}", PlayerModel.Instance.ID), 0);
        }

        private void ShowBattleToolsView()
        {
            // Opens the battle replay window aligned to the screen, passing no parameters.
            WindowManager.ShowWindow(HotWindowType.Window_BattleReplay, null, null, -1, AlignType.Screen);
        }
        
        
        #endregion
    }
}
