/*
 * Shows the battle pass window: a list of sub-tasks at the top, and the progress, pay options and
 * reward stages of the selected task below. OnInit finds the UI children and sets up both
 * recycling lists. OnData calls the model's CSNewBattlepassInfos at most once per 10 timestamp
 * units and then runs UpdateTaskItemData. That method also runs on the
 * "ApplicationCMD_UpdateNewBattlePassInfo" notification while the window is open. It sizes the
 * task list and selects a task through OnTaskItemClick, which reloads the selected data, resizes
 * the reward list and redraws the panel. The selected index, task data and config row are shared
 * by the list callbacks and the click handlers.
 */
using System.Collections.Generic;
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewBattlePass : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;
        private TextMeshProUGUI Text_Title;
        
        private TextMeshProUGUI Text_TaskProgress;
        private TextMeshProUGUI Text_TaskDesc;

        private Image Image_GoldActivate;
        private Image Image_DiamondActivate;

        private GameButton GameButton_Go;
        private GameButton GameButton_QuickReceive;
        private GameButton GameButton_GoldActivate;
        private GameButton GameButton_DiamondActivate;

        private GameObject Rect_Bottom;
        private Image Image_BottomPayBg;
        private Image Image_BottomPayIcon;
        private TextMeshProUGUI Text_BottomPayTitle;
        private TextMeshProUGUI Text_BottomPayDesc;
        private GameButton GameButton_BottomActivate;

        private LoopListView2 LoopListView_Tasks;
        private LoopListView2 LoopListView_Rewards;

        /// <summary>
        /// Holds the model's own list instance, assigned (not copied) in UpdateTaskItemData; it
        /// stays null until an update finds at least one task.
        /// </summary>
        private List<DNewBattlepassInfo> subNewBattlePassTaskList = null;
        /// <summary>
        /// Server state of the selected task: score, payStatus and the freeReward, reward1 and
        /// reward2 lists of stage indices already claimed.
        /// </summary>
        private DNewBattlepassInfo CurNewBattlePassTaskData = null;
        /// <summary>
        /// Config row looked up by the selected task's taskSn; its arrays data1, freeReward,
        /// paid1Reward and paid2Reward are indexed by reward stage.
        /// </summary>
        private ConfBattlepassNewQuest CurNewBattlePassTaskInfo = null;
        /// <summary>
        /// Index into subNewBattlePassTaskList; reset to 0 when the task count changes or a delete
        /// payload arrives, so it stays inside the list.
        /// </summary>
        private int CurTaskIndex = 0;
        /// <summary>
        /// Recomputed by every UpdateView; true when a reached stage still has an unclaimed reward
        /// in a tier the player owns, and it gates both the quick receive button and its request.
        /// </summary>
        private bool m_IsHaveReceive = false;

        /// <summary>
        /// Maps a list index to the row component last built for it, so OnTaskItemClick can move
        /// the highlight without asking the list view.
        /// </summary>
        private Dictionary<int, NewBattlePassTaskItem> taskItemDic = new Dictionary<int, NewBattlePassTaskItem>();
        /// <summary>
        /// Starts at -1 so the first update that finds any tasks counts as a change and resets the
        /// selection.
        /// </summary>
        private int m_LastTaskCount = -1;
        private string Title_OutLineColor = "#952207";
        private string BottomGold_OutLineColor = "#D81D1D";
        private string BottomDiamond_OutLineColor = "#6A0E85";
        
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            // Runs after Init because both list setups use the LoopListView2 fields that Init
            // fills.
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            // Throttles server refreshes. With a stored timeStamp of 100, a current time of 111
            // refreshes and stores 111, while 105 skips the refresh. In both cases the view is
            // rebuilt from the data the model already holds.
            if (PlayerInfoModel.Instance.CurrentTimestamp - HotSingleton<NewBattlePassModel>.Instance.timeStamp > 10)
            {
                HotSingleton<NewBattlePassModel>.Instance.timeStamp = PlayerInfoModel.Instance.CurrentTimestamp;
                HotSingleton<NewBattlePassModel>.Instance.CSNewBattlepassInfos();
            }
            UpdateTaskItemData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on every open and removed in OnClose, so the update notification
            // never reaches a closed window.
            AddListener();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            OnCloseClearRes();
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Help = FindChildComponent<GameButton>("Rect_Top/GameButton_Help");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");

            Text_TaskProgress = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_TaskInfo/Text_TaskProgress");
            Text_TaskDesc = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_TaskInfo/Text_TaskDesc");

            Image_GoldActivate = FindChildComponent<Image>("Rect_Top/Rect_Gear/Rect_PayItem/GoldItem/Image_Activate");
            Image_DiamondActivate = FindChildComponent<Image>("Rect_Top/Rect_Gear/Rect_PayItem/DiamondItem/Image_Activate");

            GameButton_Go = FindChildComponent<GameButton>("Rect_Top/Rect_TaskInfo/GameButton_Go");
            GameButton_QuickReceive = FindChildComponent<GameButton>("Rect_Top/Rect_TaskInfo/GameButton_QuickReceive");
            GameButton_GoldActivate = FindChildComponent<GameButton>("Rect_Top/Rect_Gear/Rect_PayItem/GoldItem/GameButton_Activate");
            GameButton_DiamondActivate = FindChildComponent<GameButton>("Rect_Top/Rect_Gear/Rect_PayItem/DiamondItem/GameButton_Activate");
            
            Rect_Bottom = FindChild("Rect_ListView/Rect_Rewards/Rect_Bottom");
            Image_BottomPayBg = FindChildComponent<Image>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Image_PayBg");
            Image_BottomPayIcon = FindChildComponent<Image>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Image_Icon");
            Text_BottomPayTitle = FindChildComponent<TextMeshProUGUI>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Text_Title");
            Text_BottomPayDesc = FindChildComponent<TextMeshProUGUI>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content/Text_Desc");
            // The bottom activate button is the Rect_Content node itself, so a tap anywhere on the
            // bottom banner opens the pay gift, like the gold and diamond buttons.
            GameButton_BottomActivate = FindChildComponent<GameButton>("Rect_ListView/Rect_Rewards/Rect_Bottom/Rect_Content");

            LoopListView_Tasks = FindChildComponent<LoopListView2>("Rect_Top/Toggle_Menu");
            LoopListView_Rewards = FindChildComponent<LoopListView2>("Rect_ListView/Rect_Rewards/LoopListView");

            // The title outline is set once here; the bottom title outline changes with payStatus
            // in UpdateView.
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml(Title_OutLineColor);
        }

        private void InitData()
        {
            // Cleared here so rows cached before a re-init are not highlighted against a fresh
            // list.
            taskItemDic.Clear();
            InitTaskItemData();
            InitRewardsData();
        }

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);
            GameButton_GoldActivate.onEnableClick.AddListener(OnPayActivateClick);
            GameButton_DiamondActivate.onEnableClick.AddListener(OnPayActivateClick);
            GameButton_BottomActivate.onEnableClick.AddListener(OnPayActivateClick);
            GameButton_Go.onEnableClick.AddListener(OnGoClick);
            GameButton_QuickReceive.onEnableClick.AddListener(OnQuickReceiveClick);

            NotificationManager.Instance.Add("ApplicationCMD_UpdateNewBattlePassInfo", UpdateTaskItemData);
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
            GameButton_GoldActivate.onEnableClick.RemoveListener(OnPayActivateClick);
            GameButton_DiamondActivate.onEnableClick.RemoveListener(OnPayActivateClick);
            GameButton_BottomActivate.onEnableClick.RemoveListener(OnPayActivateClick);
            GameButton_Go.onEnableClick.RemoveListener(OnGoClick);
            GameButton_QuickReceive.onEnableClick.RemoveListener(OnQuickReceiveClick);

            NotificationManager.Instance.Remove("ApplicationCMD_UpdateNewBattlePassInfo", UpdateTaskItemData);
        }

        /// <summary>
        /// Redraws the panel for the selected task. It does nothing until UpdateCurTaskData has set
        /// CurNewBattlePassTaskData, and it reads CurNewBattlePassTaskInfo, which that method sets
        /// at the same time.
        /// </summary>
        private void UpdateView()
        {
            if(CurNewBattlePassTaskData!=null)
            {
                m_IsHaveReceive = false;
                // Stage i is reached when score >= data1[i]. payStatus 0 checks only freeReward, 1
                // checks freeReward and reward1, and 2 checks all three claimed lists. Any other
                // payStatus never sets the flag. The first reached stage with a missing claim
                // stops the scan. Example: data1 {10,20,30}, score 25, payStatus 1, freeReward
                // {0,1}, reward1 {0}: stage 0 is fully claimed, and stage 1 lacks reward1, so the
                // flag is true.
                for(int i=0; i<CurNewBattlePassTaskInfo.data1.Length; i++)
                {
                    if(CurNewBattlePassTaskData.score>=CurNewBattlePassTaskInfo.data1[i])
                    {
                        if(CurNewBattlePassTaskData.payStatus==0)
                        {
                            if(CurNewBattlePassTaskData.freeReward.Contains(i)==true)
                            {
                                continue;
                            }
                            else
                            {
                                m_IsHaveReceive = true;
                                break;
                            }
                        }
                        else if(CurNewBattlePassTaskData.payStatus==1)
                        {
                            if(CurNewBattlePassTaskData.freeReward.Contains(i)==true && CurNewBattlePassTaskData.reward1.Contains(i)==true)
                            {
                                continue;
                            }
                            else
                            {
                                m_IsHaveReceive = true;
                                break;
                            }
                        }
                        else if(CurNewBattlePassTaskData.payStatus==2)
                        {
                            if(CurNewBattlePassTaskData.freeReward.Contains(i)==false || CurNewBattlePassTaskData.reward1.Contains(i)==false || CurNewBattlePassTaskData.reward2.Contains(i)==false)
                            {
                                m_IsHaveReceive = true;
                                break;
                            }
                        }
                    }
                }
                GameButton_QuickReceive.gameObject.SetActive(m_IsHaveReceive);

                // The config name is a language key formatted with the current score, so the
                // progress text updates as the score changes.
                Text_TaskProgress.text = LanguageManager.Instance.GetLanguageText(CurNewBattlePassTaskInfo.name, CurNewBattlePassTaskData.score);
                Text_TaskDesc.text = LanguageManager.Instance.GetLanguageText(CurNewBattlePassTaskInfo.desc);

                // The gold activate image and button show for payStatus 0 or below; the diamond
                // ones show only for payStatus 1. At payStatus 2 all four are hidden.
                Image_GoldActivate.gameObject.SetActive(CurNewBattlePassTaskData.payStatus<=0);
                Image_DiamondActivate.gameObject.SetActive(CurNewBattlePassTaskData.payStatus==1 && CurNewBattlePassTaskData.payStatus<2);
                GameButton_GoldActivate.gameObject.SetActive(CurNewBattlePassTaskData.payStatus<=0);
                GameButton_DiamondActivate.gameObject.SetActive(CurNewBattlePassTaskData.payStatus==1 && CurNewBattlePassTaskData.payStatus<2);

                // payStatus 0 shows the gold-themed banner, 1 the diamond-themed banner, and any
                // other value hides the banner.
                if(CurNewBattlePassTaskData.payStatus+1==1)
                {
                    Rect_Bottom.SetActive(true);
                    Image_BottomPayBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_038");
                    // Each sprite load is followed by registering IconType.Activity with
                    // m_needUnload, once per load.
                    m_needUnload.AddUnloadSprite(IconType.Activity);
                    Image_BottomPayIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_044");
                    m_needUnload.AddUnloadSprite(IconType.Activity);
                    Text_BottomPayTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_privilege1");
                    Text_BottomPayDesc.text = LanguageManager.Instance.GetLanguageText("new_battlepass_privilegedesc");
                    Color startColor;
                    ColorUtility.TryParseHtmlString("#fff7e5", out startColor);
                    Color endColor;
                    ColorUtility.TryParseHtmlString("#fbda68", out endColor);
                    // The VertexGradient takes top-left, top-right, bottom-left and bottom-right
                    // colors, so the title fades from startColor at the top to endColor at the
                    // bottom.
                    Text_BottomPayTitle.colorGradient = new VertexGradient(startColor, startColor, endColor, endColor);
                    Text_BottomPayTitle.outlineColor = CommonUtil.GetColorFromHtml(BottomGold_OutLineColor);
                }
                else if(CurNewBattlePassTaskData.payStatus+1==2)
                {
                    Rect_Bottom.SetActive(true);
                    Image_BottomPayBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_039");
                    m_needUnload.AddUnloadSprite(IconType.Activity);
                    Image_BottomPayIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_045");
                    m_needUnload.AddUnloadSprite(IconType.Activity);
                    Text_BottomPayTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_privilege2");
                    Text_BottomPayDesc.text = LanguageManager.Instance.GetLanguageText("new_battlepass_privilegedesc");
                    Color startColor;
                    ColorUtility.TryParseHtmlString("#00f0ff", out startColor);
                    Color endColor;
                    ColorUtility.TryParseHtmlString("#f884ff", out endColor);
                    Text_BottomPayTitle.colorGradient = new VertexGradient(startColor, startColor, endColor, endColor);
                    Text_BottomPayTitle.outlineColor = CommonUtil.GetColorFromHtml(BottomDiamond_OutLineColor);
                }
                else
                {
                    Rect_Bottom.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The list starts with a count of -1. UpdateTaskItemData later sets the real count, and
        /// OnTaskItemByIndex returns null for any index outside the task list.
        /// </summary>
        private void InitTaskItemData()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 500f;
            initParam.mDistanceForNew0 = 400f;
            initParam.mDistanceForRecycle1 = 5600f;
            initParam.mDistanceForNew1 = 5500f;
            initParam.mItemDefaultWithPaddingSize = 30f;
            LoopListView_Tasks.InitListView(-1, OnTaskItemByIndex, initParam);
        }

        /// <summary>
        /// Also the notification handler; any non-null payload sends the selection back to the
        /// first task. A null or empty model list closes the window through HideWindow.
        /// SetListItemCount comes before RefreshAllShownItem so the visible rows are rebuilt for
        /// the new count before the selection is reapplied.
        /// </summary>
        private void UpdateTaskItemData(object isDelete=null)
        {
            if(HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList!=null && HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList.Count>0)
            {
                // Example: the list held 3 tasks with index 2 selected and now holds 2. The cached
                // rows are dropped and the index becomes 0, so UpdateCurTaskData does not read
                // past the end.
                if(m_LastTaskCount!=HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList.Count)
                {
                    taskItemDic.Clear();
                    CurTaskIndex = 0;
                    m_LastTaskCount = HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList.Count;
                }
                subNewBattlePassTaskList = HotSingleton<NewBattlePassModel>.Instance.mNewBattlePassSubTaskList;
                LoopListView_Tasks.SetListItemCount(subNewBattlePassTaskList.Count);
                LoopListView_Tasks.RefreshAllShownItem();
                if(isDelete!=null)
                {
                    CurTaskIndex = 0;
                    OnTaskItemClick(CurTaskIndex);
                }
                else
                {
                    OnTaskItemClick(CurTaskIndex);
                }
            }
            else
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Reads the entry at CurTaskIndex with no bounds check, so callers must keep the index
        /// inside the list; the config row comes from that entry's taskSn.
        /// </summary>
        private void UpdateCurTaskData()
        {
            if(subNewBattlePassTaskList!=null)
            {
                CurNewBattlePassTaskData = subNewBattlePassTaskList[CurTaskIndex];
                CurNewBattlePassTaskInfo = ConfBattlepassNewQuest.Get(subNewBattlePassTaskList[CurTaskIndex].taskSn);
            }
        }

        /// <summary>
        /// Builds a "TaskItem" row and passes OnTaskItemClick so a tap on the row selects it. The
        /// component is stored under its index, replacing any earlier one, because the list view
        /// can build a row for the same index again.
        /// </summary>
        private LoopListViewItem2 OnTaskItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || subNewBattlePassTaskList == null || index >= subNewBattlePassTaskList.Count)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("TaskItem");
            var ItemComponent = NewBattlePassTaskItem.GetByComponent(item.gameObject);
            var ItemScript = subNewBattlePassTaskList[index];

            ItemComponent.SetData(index, ItemScript, OnTaskItemClick);
            if (taskItemDic.ContainsKey(index))
            {
                taskItemDic[index] = ItemComponent;
            }
            else
            {
                taskItemDic.Add(index, ItemComponent);
            }

            return item;
        }

        private void OnTaskItemClick(int index)
        {
            // Only rows that have been created are in taskItemDic, so the keys may have gaps.
            foreach(var taskItem in taskItemDic.Values)
            {
                taskItem.RefreshView(false);
            }
            // The highlight is cleared on every cached row first, so only the chosen index ends up
            // highlighted even when the selection did not change.
            NewBattlePassTaskItem selectedItem;
            if(taskItemDic.TryGetValue(index, out selectedItem))
            {
                selectedItem.RefreshView(true);
            }
            CurTaskIndex = index;
            // Order matters: UpdateRewardData and UpdateView read the fields that
            // UpdateCurTaskData has just set.
            UpdateCurTaskData();
            UpdateRewardData();
            UpdateView();
        }

        /// <summary>
        /// Same recycle distances and default size as the task list; the count is set per task in
        /// UpdateRewardData.
        /// </summary>
        private void InitRewardsData()
        {
            LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
            initParam.mDistanceForRecycle0 = 500f;
            initParam.mDistanceForNew0 = 400f;
            initParam.mDistanceForRecycle1 = 5600f;
            initParam.mDistanceForNew1 = 5500f;
            initParam.mItemDefaultWithPaddingSize = 30f;
            LoopListView_Rewards.InitListView(-1, OnRewardsItemByIndex, initParam);
        }

        /// <summary>
        /// Each stage gets one row, so the row count is freeReward.Length. Refreshing the shown
        /// rows makes them use the newly selected task.
        /// </summary>
        private void UpdateRewardData()
        {
            if(CurNewBattlePassTaskInfo!=null)
            {
                LoopListView_Rewards.SetListItemCount(CurNewBattlePassTaskInfo.freeReward.Length);
                LoopListView_Rewards.RefreshAllShownItem();
            }
        }

        /// <summary>
        /// Uses the same stage index into data1, freeReward, paid1Reward and paid2Reward, so those
        /// arrays must be at least as long as freeReward.
        /// </summary>
        private LoopListViewItem2 OnRewardsItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || CurNewBattlePassTaskInfo == null || index >= CurNewBattlePassTaskInfo.freeReward.Length)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("StageRewardItem");
            var ItemComponent = NewBattlePassStageItem.GetByComponent(item.gameObject);

            // The last stage row is 425 tall instead of 175 unless payStatus is 2. For example,
            // with 5 stages and payStatus 0, index 4 gets the taller size.
            if (index == CurNewBattlePassTaskInfo.freeReward.Length - 1 && CurNewBattlePassTaskData.payStatus != 2)
            {
                ItemComponent.SetSizeDelta(new Vector2(1080, 425));
            }
            else
            {
                ItemComponent.SetSizeDelta(new Vector2(1080, 175));
            }

            int i = index;
            // The stage count is passed along so the row can tell where it sits among all stages.
            ItemComponent.SetData(i, CurNewBattlePassTaskInfo.data1[i], CurNewBattlePassTaskInfo.freeReward[i], CurNewBattlePassTaskInfo.paid1Reward[i], CurNewBattlePassTaskInfo.paid2Reward[i], CurNewBattlePassTaskData, CurNewBattlePassTaskInfo.freeReward.Length);
            return item;
        }

        /// <summary>
        /// Used both by the close button and when no tasks remain; it also asks listeners to update
        /// the battle pass red dot.
        /// </summary>
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_NewBattlePass);
            NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT");
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnHelpClick()
        {
            string Title = LanguageManager.Instance.GetLanguageText("new_battlepass_title");
            string Desc = LanguageManager.Instance.GetLanguageText("new_battlepass_desc1");
            // The tip is placed 1.5 world units below the help button's position.
            TipManager.Instance.ShowCommonTip(Title, Desc, new UnityEngine.Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 1.5f));
        }

        /// <summary>
        /// The gold, diamond and bottom banner buttons all use this handler. It opens the pay gift
        /// window with the selected task data, and a tap does nothing while NewBattlePassSwitch is
        /// off.
        /// </summary>
        private void OnPayActivateClick()
        {
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch == true)
            {
                WindowManager.ShowWindow(HotWindowType.Window_NewBattlePassPayGift, new Window_NewBattlePassPayGift.Param
                {
                    CurTaskData = CurNewBattlePassTaskData
                });
            }
        }

        private void OnQuickReceiveClick()
        {
            // A single request claims everything, with allReward true and level 0, for the current
            // payStatus. It is sent only when the last UpdateView found something to claim.
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch == true && m_IsHaveReceive==true)
            {
                HotNet.Send(new CSNewBattlepassReward
                {
                    activitySn = CurNewBattlePassTaskData.activitySn,
                    level = 0,
                    payStatus = CurNewBattlePassTaskData.payStatus,
                    allReward = true,
                });
            }
        }

        private void OnGoClick()
        {
            // Routes by the config's taskType. Types 1, 3, 4 and 7 first hide all windows when
            // CurrentScreen is 3, or otherwise enter the home screen, and then add their own step.
            // Types 2 and 5 hide all windows every time. Any other type does nothing.
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch == true && CurNewBattlePassTaskData != null && CurNewBattlePassTaskInfo!=null)
            {
                if (CurNewBattlePassTaskInfo.taskType == 1 || CurNewBattlePassTaskInfo.taskType == 6)
                {
                    if(ScreenManager.CurrentScreen==3)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        JumpManager.Instance.EnterHomeScreen();
                    }
                    NotificationManager.Instance.Notify("ApplicationCMD_TaskJumpToMapEvent");
                }
                else if (CurNewBattlePassTaskInfo.taskType == 2)
                {
                    WindowManager.HideAllWindow();
                    WindowManager.ShowWindow(1202);
                }
                else if (CurNewBattlePassTaskInfo.taskType == 3)
                {
                    if(ScreenManager.CurrentScreen==3)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        JumpManager.Instance.EnterHomeScreen();
                    }
                    WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param
                    {
                        IsHomeScreenEnter = true
                    });
                }
                else if (CurNewBattlePassTaskInfo.taskType == 4)
                {
                    if(ScreenManager.CurrentScreen==3)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        JumpManager.Instance.EnterHomeScreen();
                    }
                    // When WatchtowerValid is false, an unlock tip opens instead of raids, and its
                    // button runs jump_999 to open window 1002 through JumpManager.
                    if(Singleton<WatchtowerModel>.Instance.WatchtowerValid==true)
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
                    }
                    else
                    {
                        System.Action jump_999 = () =>
                        {
                            Singleton<JumpManager>.Instance.Jump(eJumpType.OpenWindow, new object[]
                            {
                                1002,
                                false
                            });
                        };
                        WindowManager.ShowWindow(1130, new Window_FunctionOpenTip.Param()
                        {
                            TitleID = "outpost_unlock_title_002",
                            InfoID = "outpost_unlock_desc_002",
                            BtnID = "insufficient_gems_panel_btn_001",
                            IconType = IconType.HomeBtn,
                            Icon = "Ui_main_face_btn_raid",
                            action = jump_999,
                        });
                    }
                }
                else if (CurNewBattlePassTaskInfo.taskType == 5)
                {
                    WindowManager.HideAllWindow();
                    int needLevel = Singleton<AllianceModel>.Instance.GetOpenAllianceNeedLevel();
                    // Example: with a needed level of 10, a player at level 9 gets the unlock
                    // prompt with 10 formatted into the text. At level 10 or above, a player with
                    // HasLeague and a nonzero alliance Id opens the alliance window on Titans;
                    // anyone else opens alliance creation.
                    if (PlayerModel.Instance.Level >= needLevel)
                    {
                        if (Singleton<AllianceModel>.Instance.HasLeague == true && Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_Alliance, new Window_AllianceScript.Param
                            {
                                MenuType = Window_AllianceScript.MenuType.Titans
                            });
                        }
                        else
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_AllianceCreated);
                        }
                    }
                    else
                    {
                        string titleText = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005");
                        string descText = string.Format(LanguageManager.Instance.GetLanguageText("alliance_unlock_panel_desc_001"), needLevel);
                        WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
                        {
                            TitleID = titleText,
                            InfoID = descText,
                            OKID = "UI_Window_HeroLevelUpResult_04",
                            OpenType = OpenAllianceTwiceNotarizeType.CustomerText
                        });
                    }
                }
                else if (CurNewBattlePassTaskInfo.taskType == 7)
                {
                    if(ScreenManager.CurrentScreen==3)
                    {
                        WindowManager.HideAllWindow();
                    }
                    else
                    {
                        JumpManager.Instance.EnterHomeScreen();
                    }
                }
            }
        }
    }
}
