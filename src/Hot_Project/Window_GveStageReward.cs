/*
 * Full-screen window that lists the GVE stage reward table and lets the player claim the stage
 * rewards selected in the model. OnInit finds the widgets and sets up the recycling list. OnData
 * loads and sorts the config rows, prepares the model's achieved count and default selections,
 * picks the countdown text and fills the list. OnOpen subscribes handlers and draws the header and
 * claim area, and OnClose removes the same handlers. While the window is open, a RunTimer tick
 * every 30 frames updates the countdown and closes windows once the phase has run out. Claiming
 * turns the model's selection dictionary into a CSGevLeagueReward message and sends it. The view
 * redraws when the refresh notification fires.
 */
using DG.Tweening;
using HotMsg;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class Window_GveStageReward : UIWindow
    {
        private GameObject Rect_PveEnergy;
        private GameButton GameButton_PveEnergy;
        private TextMeshProUGUI Text_PveEnergy;
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;
        private Image Image_Bg;
        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private Image Image_Time;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_ScoreTitle;
        private TextMeshProUGUI Text_ScoreDesc;
        private GameButton GameButton_Close;
        private LoopListView2 LoopListView_StageAwards;
        private GameButton GameButton_Receive;
        private TextMeshProUGUI Text_NoDesc;
        private TextMeshProUGUI Text_HaveGetDesc;
        private TextMeshProUGUI Text_CanNotDesc;

        #region 系统函数
        /// <summary>
        /// Set in OpenData only for status 3 or 5. Otherwise it stays empty, and string.Format on
        /// an empty string leaves Text_Time blank.
        /// </summary>
        private string timeDesc = "";

        /// <summary>
        /// Filled in OnData from the config array and sorted ascending by sn. List position i holds
        /// the row with the (i+1)-th smallest sn, and that row receives i+1 as its displayed
        /// number.
        /// </summary>
        private List<ConfAllianceActivitiesStage> StageRewardDataList = new List<ConfAllianceActivitiesStage>();

        /// <summary>
        /// Init must run before InitData, because InitData uses the list view that Init finds.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        /// <summary>
        /// The model's achieved count and default selections are prepared only when activity info
        /// exists and its error code is not -2. OpenData runs after that, so the list shows the
        /// prepared state.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            StageRewardDataList = ConfAllianceActivitiesStage.array;
            ListUtil.Sort(StageRewardDataList, (ConfAllianceActivitiesStage a, ConfAllianceActivitiesStage b) => { return a.sn.CompareTo(b.sn); });
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
            {
                HotSingleton<AllianceGveModel>.Instance.UpdateGveStageRewardAchievedCount();
                HotSingleton<AllianceGveModel>.Instance.InitGveStageRewardSlected();
            }
            OpenData();
        }

        /// <summary>
        /// Handlers are added before the first draw. UpdateView reads mSCGveActivityInfo and
        /// MyAllianceInfo without null checks.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();

            // The drift-screen helper is added only if it is missing and is updated on every open.
            if (SDKManager.Instance.IsDriftScreen)
            {
                var driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                    
                }
                driftScreenBottomHelper.UpdateDrift();
            }
        }

        protected override bool IsFullScreen { get { return true; } }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
        }
        #endregion

        #region 初始化
        private void Init()
        {
            Rect_PveEnergy = FindChild("Rect_Top/Rect_PveEnergy");
            GameButton_PveEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_PveEnergy");
            Text_PveEnergy = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_PveEnergy/Image_PveEnergyBg/Text_PveEnergyNum");

            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");

            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");

            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Text_ScoreTitle = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Desc/Text_Title");
            Text_ScoreDesc = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Desc/Text_Desc");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            LoopListView_StageAwards = FindChildComponent<LoopListView2>("Rect_StageAwards");

            GameButton_Receive = FindChildComponent<GameButton>("Rect_Receive/GameButton_Receive");
            Text_NoDesc = FindChildComponent<TextMeshProUGUI>("Rect_Receive/Text_NoDesc");
            Text_HaveGetDesc = FindChildComponent<TextMeshProUGUI>("Rect_Receive/Text_HaveGetDesc");
            Text_CanNotDesc = FindChildComponent<TextMeshProUGUI>("Rect_Receive/Text_CanNotDesc");
        }

        private void InitData()
        {
            // The count passed to InitListView here is -1. The real row count is set later by
            // UpdateAwardData through SetListItemCount; the distances below tune when items are
            // recycled or created.
            LoopListViewInitParam param = CommonUtil.GetSuperListViewInitParam(300);
            param.mDistanceForRecycle0 = 500;
            param.mDistanceForNew0 = 400;
            param.mDistanceForRecycle1 = 5600;
            param.mDistanceForNew1 = 5500;
            param.mItemDefaultWithPaddingSize = 800;
            LoopListView_StageAwards.InitListView(-1, (view, index) =>
            {
                return OnStageAwardItemByIndex(view, index);
            }, param);
        }

        /// <summary>
        /// Each handler added here has a matching removal in RemoveListener. OnOpen and OnClose
        /// pair them, so reopening the window does not add duplicates.
        /// </summary>
        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_PveEnergy.onEnableClick.AddListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);

            GameButton_Close.onEnableClick.AddListener(OnCloseClick);

            GameButton_Receive.onEnableClick.AddListener(OnReceiveClick);

            // A token refresh redraws only the gem count; the stage reward notification redraws
            // the whole header and claim area.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_RefreshAllianceGveStageRewardView", UpdateView);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_PveEnergy.onEnableClick.RemoveListener(OnPveEnergyClick);
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);

            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);

            GameButton_Receive.onEnableClick.RemoveListener(OnReceiveClick);

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_RefreshAllianceGveStageRewardView", UpdateView);
        }
        #endregion

        #region UI事件

        /// <summary>
        /// 打开
        /// </summary>
        private void OpenData()
        {
            // Chooses the countdown format from the phase (status 3 or 5 only), then fills the
            // reward list.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
            {
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 3)
                {
                    timeDesc = LanguageManager.Instance.GetLanguageText("alliance_activities_end_time");
                }
                else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 5)
                {
                    timeDesc = LanguageManager.Instance.GetLanguageText("alliance_activities_award_time");
                }
            }
            UpdateAwardData();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void OnUpdate()
        {
            // Runs once every 30 frames through RunTimer's update event.
            if (Time.frameCount % 30 != 0)
                return;
            SetEndTime();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void UpdateView()
        {
            // Energy is hidden for error codes 6, 7 and 8, or when the alliance id is 0. Otherwise
            // it shows the current value over the maximum for the current GVE level.
            InitTokenUI();
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == 6 || HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == 7 || HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode == 8 || Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == 0)
            {
                Rect_PveEnergy.gameObject.SetActive(false);
            }
            else
            {
                Rect_PveEnergy.gameObject.SetActive(true);
                Text_PveEnergy.text = string.Format("{0}/{1}", HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanEnergy, HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy(HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.GveLevel));
            }
            Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_name");

            Text_ScoreTitle.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_require");
            Text_ScoreDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_reward");

            // The claim area changes only in status 5. There, nothing achieved shows the can-not
            // text, an already received reward shows the have-got text, and otherwise the receive
            // button is shown.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 5)
            {
                Text_NoDesc.gameObject.SetActive(false);
                if (HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount <= 0)
                {
                    GameButton_Receive.gameObject.SetActive(false);
                    Text_HaveGetDesc.gameObject.SetActive(false);

                    Text_CanNotDesc.gameObject.SetActive(true);
                    Text_CanNotDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_integral");
                }
                else
                {
                    if (HotSingleton<AllianceGveModel>.Instance.IsReceivedStageReward == true)
                    {
                        GameButton_Receive.gameObject.SetActive(false);
                        Text_CanNotDesc.gameObject.SetActive(false);

                        Text_HaveGetDesc.gameObject.SetActive(true);
                        Text_HaveGetDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_reward_status2");
                    }
                    else
                    {
                        Text_HaveGetDesc.gameObject.SetActive(false);
                        Text_CanNotDesc.gameObject.SetActive(false);
                        GameButton_Receive.gameObject.SetActive(true);

                        // The button is enabled only when every achieved stage has a selection.
                        // Example: 3 stages achieved and 2 selected gives a disabled button;
                        // selecting a third and then firing the refresh notification enables it.
                        if (HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic.Count == HotSingleton<AllianceGveModel>.Instance.CurGveStageRewardAchievedCount)
                        {
                            GameButton_Receive.SetButtonEnable(true);
                        }
                        else
                        {
                            GameButton_Receive.SetButtonEnable(false);
                        }
                    }

                }
            }
            else
            {
                // Any status other than 5 shows only the hint text.
                Text_HaveGetDesc.gameObject.SetActive(false);
                Text_CanNotDesc.gameObject.SetActive(false);
                GameButton_Receive.gameObject.SetActive(false);
                Text_NoDesc.gameObject.SetActive(true);
                Text_NoDesc.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_condition_hint");
            }
        }

        /// <summary>
        /// 设置结束时间
        /// </summary>
        private void SetEndTime()
        {
            // A countdown of 0 or more is shown as remaining time. Once it goes negative with the
            // switch on, status 3 requests fresh info and closes this window, while status 5 marks
            // the activity ended and closes this window and the main GVE window. Any other status,
            // or the switch off, leaves the last shown text as it is. With no info or error -2, it
            // marks the activity ended and closes both windows.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
            {
                int cdTime = (int)(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.statusEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);

                if (cdTime >= 0)
                {
                    Text_Time.text = string.Format(timeDesc, TimeHelper.ToTimeText4(cdTime));
                }
                else
                {
                    if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                    {
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 3)
                        {
                            HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                            WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveStageReward);
                            return;
                        }
                        else if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 5)
                        {
                            HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd = true;
                            WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveStageReward);
                            WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveMain);
                            return;
                        }

                    }
                }
            }
            else
            {
                HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd = true;
                WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveStageReward);
                WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveMain);
            }
        }

        /// <summary>
        /// 刷新代币UI
        /// </summary>
        private void InitTokenUI()
        {
            // Only the gem count is refreshed here; the energy text is set in UpdateView.
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// 刷新奖励
        /// </summary>
        private void UpdateAwardData()
        {
            // If the row count is unchanged, only the visible items are redrawn; otherwise the
            // list count is reset to the number of config rows.
            if (LoopListView_StageAwards.ItemTotalCount == StageRewardDataList.Count)
            {
                LoopListView_StageAwards.RefreshAllShownItem();
            }
            else
            {
                LoopListView_StageAwards.SetListItemCount(StageRewardDataList.Count, true);
            }
        }

        /// <summary>
        /// 创建内容
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private LoopListViewItem2 OnStageAwardItemByIndex(LoopListView2 listView, int index)
        {
            // Returns null for negative indexes, a missing list or indexes past the end, so the
            // list gets no item there.
            if (index < 0 || StageRewardDataList == null)
            {
                return null;
            }
            if (index >= StageRewardDataList.Count)
            {
                return null;
            }
            // Creates an item from the "StageRewardItem" prefab and reuses any wrapper already
            // bound to it, then passes the config row with a 1-based position.
            LoopListViewItem2 item = listView.NewListViewItem("StageRewardItem");
            var stageReward = AllianceGveStageRewardItem.GetByComponent(item.gameObject);
            var data = StageRewardDataList[index];
            stageReward.SetData(data, index+1);
            return item;
        }


        private void HideWindow()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceGveStageReward);
        }

        #endregion
        #region 点击事件        
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnReceiveClick()
        {
            // Works only for a player in an alliance during status 5, if nothing has been received
            // yet and the switch is on. Each dictionary entry becomes one DLeagueRewardInfo, key
            // as rewardLevelSn and value as rewardSn. Example: {101:7, 102:3} sends two entries.
            // An empty selection logs an error, but a message with an empty list is still sent.
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0 && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 5)
            {
                if (HotSingleton<AllianceGveModel>.Instance.IsReceivedStageReward == true)
                {
                    return;
                }
                if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                {
                    List<DLeagueRewardInfo> receiveRewardInfos = new List<DLeagueRewardInfo>();
                    if (HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic != null && HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic.Count > 0)
                    {
                        foreach (var item in HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic)
                        {
                            DLeagueRewardInfo dLeague = new DLeagueRewardInfo();
                            dLeague.rewardLevelSn = item.Key;
                            dLeague.rewardSn = item.Value;
                            receiveRewardInfos.Add(dLeague);
                        }
                    }
                    else
                    {
                        LogUtil.LogError("联盟Gve领取阶段宝箱错误,选取字典为空，_GveStageRewardSelectedDic");
                    }
                    var msg = new HotMsg.CSGevLeagueReward
                    {
                        rewardInfos = receiveRewardInfos
                    };
                    HotNet.Send(msg);
                }
            }
        }

        /// <summary>
        /// Shows the energy tip 0.7 world units below the button's position.
        /// </summary>
        private void OnPveEnergyClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("alliance_activities_physical"), LanguageManager.Instance.GetLanguageText("alliance_activities_physical_desc"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f));
        }
        /// <summary>
        /// Shows the gem tip 0.4 units to the left of the gem button and 0.7 units below it.
        /// </summary>
        private void OnGemClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f));
        }

        /// <summary>
        /// Opens the shop on its gem page, with this window and its Data passed as the window to
        /// come back to.
        /// </summary>
        private void OnGemAddClick()
        {
            ///跳转商店gem界面       
            WindowMemoryManager.ShowWindow(WindowID.WindowID_AllianceGveStageReward, Data, WindowID.WindowID_Shop,
                new Window_ShopScript.Param()
                {
                    OpenShopType = OpenShopType.Gem
                });
        }
        #endregion
    }
}
