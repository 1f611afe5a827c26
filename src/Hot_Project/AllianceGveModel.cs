/*
 * Keeps the client-side state of an alliance GVE activity in one singleton. Request methods send
 * CS messages through HotNet, and the matching SC handlers store the server replies, copy fields
 * into an AllianceGveInfo and notify open windows through NotificationManager. The first
 * activity-info reply creates that AllianceGveInfo and builds the energy list and the stage reward
 * lists from config, and the handlers that touch _allianceGveInfo depend on that reply having
 * arrived. Derived values such as the achieved stage count, the red dots and the chosen stage
 * boxes are recomputed from the stored reply and config. The chosen stage boxes are also saved in
 * PlayerPrefs under a key made from the player and activity sn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using msg;
using UnityEngine;
using Hot_Project;
using HotMsg;

namespace Hot_Project
{
    //联盟Gve model
    public class AllianceGveModel : HotSingleton<AllianceGveModel>
    {
        /// <summary>
        /// 联盟Gve活动信息
        /// </summary>
        public AllianceGveInfo _allianceGveInfo { get; private set; }
        /// <summary>
        /// 联盟体力列表
        /// </summary> 
        public List<int> _GveEnergyList = new List<int>();
        /// <summary>
        /// 活动阶段信息
        /// </summary>
        public List<ConfAllianceActivitiesStage> _GveStageRewards = new List<ConfAllianceActivitiesStage>();
        /// <summary>
        /// 联盟阶段信息
        /// </summary>
        public Dictionary<int, int> _GveStageRewardNumDic = new Dictionary<int, int>();
        /// <summary>
        /// Maps a stage sn to a chosen drop id. SetGveStageRewardSlected fills it and rewrites the
        /// whole map to PlayerPrefs after each change, and InitGveStageRewardSlected reloads it,
        /// keeping only keys up to CurGveStageRewardAchievedCount.
        /// </summary>
        public Dictionary<int, int> _GveStageRewardSelectedDic = new Dictionary<int, int>();//联盟阶段奖励选择宝箱
        /// <summary>
        /// 拉取的活动信息
        /// </summary>
        public HotMsg.SCGveActivityInfo mSCGveActivityInfo { get; private set; }
        /// <summary>
        /// 拉取的积分排行数据
        /// </summary>
        public HotMsg.SCGevLeagueRankInfo mSCGevLeagueRankInfo { get; private set; }
        /// <summary>
        /// 拉取的联盟积分排行数据
        /// </summary>
        public HotMsg.SCGveGlobalRankInfo mSCGveGlobalRankInfo { get; private set; }
        /// <summary>
        /// 联盟排名奖励数据
        /// </summary>
        public HotMsg.SCLeagueRankReward mSCLeagueRankReward { get; private set; }
        /// <summary>
        /// Set by the first SCGveActivityInfo reply and never cleared here, so only that reply
        /// takes the setup path that creates _allianceGveInfo; every later reply is compared with
        /// the one stored before it.
        /// </summary>
        private bool IsInitGveActivityInfo;
        /// <summary>
        /// Raised when a reply moves from errorCode -2 to status 2, and used up in the same call to
        /// rebuild the stage reward list once the new data has been applied.
        /// </summary>
        private bool IsFirstStartActivity;
        public bool IsInitGveData;//是否初始化gve数据
        public bool IsNotifyAllianceGve;//活动开始前是否通知
        /// <summary>
        /// Written only by SCGveActivityInfo. It is cleared for statuses 2 to 4 and set for status
        /// 5 once the status end time has passed; in any other case it keeps its previous value.
        /// </summary>
        public bool IsAllianceGveEnd;//联盟穿越战活动是否结束
        /// <summary>
        /// Copied from leagueScoreReward on each activity reply and set by a successful stage
        /// reward claim. Under status 5 it decides whether the stage reward red dots light.
        /// </summary>
        public bool IsReceivedStageReward;//是否领取联盟阶段奖励
        /// <summary>
        /// Loaded from PlayerPrefs by UpdateIsCheckRules. While the status is 2 and this is false,
        /// UpdateGveRedPoint lights the entry red dot.
        /// </summary>
        public bool IsCheckGveRules;//是否阅读Gve规则
        public int timeStamp;
        public int timeStatusChangeStamp;
        public int timeStampActivity;
        public int timeStampGetRewardRank;
        public int timeStampGetRank;
        /// <summary>
        /// 当前活动Sn
        /// </summary>
        public int CurGveActivitySn { get; private set; }
        /// <summary>
        /// 当前Gve等级
        /// </summary>
        public int CurGveRankLevel { get; private set; }
        /// <summary>
        ///  当前Gve联盟阶段奖励达成数量
        /// </summary>
        public int CurGveStageRewardAchievedCount { get; private set; }
        /// <summary>
        /// Mirrors humanEnergy from each activity reply and the energy value from each energy
        /// update message.
        /// </summary>
        public int AllianceGveEnergy { get; private set; }
        #region
        //请求Gve活动信息
        public void CSGveActivityInfo()
        {
            // Before any reply has been stored, the request carries -99 as the activity sn.
            if (mSCGveActivityInfo == null)
            {
                HotNet.Send(new CSGveActivityInfo()
                {
                    activitySn = -99
                });
            }
            else if (mSCGveActivityInfo.errorCode != -2)
            {
                // Once a reply exists, asks again for the stored activity sn. When the stored
                // errorCode is -2, no request is sent at all.
                HotNet.Send(new CSGveActivityInfo()
                {
                    activitySn = this.mSCGveActivityInfo.activitySn
                });
            }
        }
        //请求Gve联盟积分排名
        public void CSGveLeagueRankInfo()
        {
            HotNet.Send(new CSGveLeagueRankInfo());
        }
        //Gve联盟积分排名返回处理
        public void SCGevLeagueRankInfo(SCGevLeagueRankInfo data)
        {
            // The message is stored even when it is null, so readers of mSCGevLeagueRankInfo must
            // check it themselves. The checks only log, and both rank notifications go out in
            // every case.
            this.mSCGevLeagueRankInfo = data;
            if (mSCGevLeagueRankInfo == null)
                LogUtil.LogError("mSCGevLeagueRankInfo is null");
            else if (mSCGevLeagueRankInfo.rankInfos == null)
                LogUtil.LogError("mSCGevLeagueRankInfo.rankInfos is null");
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateRankData);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateMyRankData);
        }
        //请求Gve联盟总排名
        public void CSGveGlobalRankInfo()
        {
            HotNet.Send(new CSGveGlobalRankInfo());
        }
        //Gve联盟总排名返回处理
        public void SCGveGlobalRankInfo(SCGveGlobalRankInfo data)
        {
            // Same pattern as the league rank handler: store first, log a null message or null
            // list, then always send both notifications.
            this.mSCGveGlobalRankInfo = data;
            if (mSCGveGlobalRankInfo == null)
                LogUtil.LogError("mSCGveGlobalRankInfo is null");
            else if (mSCGveGlobalRankInfo.rankInfos == null)
                LogUtil.LogError("mSCGveGlobalRankInfo.rankInfos is null");
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateAlliacneRankData);
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateMyAlliacneRankData);
        }
        //请求领取Gve联盟总排名奖励
        public void CSGveGetReward()
        {
            HotNet.Send(new CSGveGetReward());
        }
        //请求Gve活动信息返回处理
        public void SCGveActivityInfo(SCGveActivityInfo data)
        {
            // The first reply runs the setup path. Every later reply runs the comparison path
            // below, which expects _allianceGveInfo to exist already.
            if (!this.IsInitGveActivityInfo)
            {
                this.IsInitGveActivityInfo = true;
                this.mSCGveActivityInfo = data;
                // This is the only place that creates _allianceGveInfo. The later branch and most
                // other handlers use it without a null check.
                _allianceGveInfo = new AllianceGveInfo();
                _allianceGveInfo.SetAllianceGveInfo(this.mSCGveActivityInfo);
                this.AllianceGveEnergy = mSCGveActivityInfo.humanEnergy;
                this.IsReceivedStageReward = mSCGveActivityInfo.leagueScoreReward;
                this.CurGveActivitySn = this.mSCGveActivityInfo.activitySn;
                // The order matters. SetAllianceGveInfo supplies GveLevel to
                // InitGveStageRewardNum, which fills _GveStageRewards.
                // UpdateGveStageRewardAchievedCount counts that list, and the red dot then reads
                // the count.
                InitGveMaxEnergy();
                InitGveStageRewardNum();
                UpdateGveStageRewardAchievedCount();
                UpdateGveRedPoint();

                // The end time is divided by 1000 before it is compared with CurrentTimestamp. For
                // example, statusEndTime 90000 gives 90; with CurrentTimestamp 95 the difference
                // is -5, so status 5 marks the activity as ended. Statuses other than 2 to 5 leave
                // the flag unchanged.
                if ((this.mSCGveActivityInfo.gveStatus == 2) || (this.mSCGveActivityInfo.gveStatus == 3) || (this.mSCGveActivityInfo.gveStatus == 4))
                    this.IsAllianceGveEnd = false;
                else if ((this.mSCGveActivityInfo.gveStatus == 5) && ((int)(this.mSCGveActivityInfo.statusEndTime / 1000L - (long)Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) <= 0))
                    this.IsAllianceGveEnd = true;

                // On the first reply with status 2, tells each activity item and rules window to
                // refresh, but only those that are both open and active.
                if (this.mSCGveActivityInfo.gveStatus == 2)
                {
                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItem);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceCreatedUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceCreatedUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItemByCreated);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateRules) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateRules))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateGveRulesView);
                }
            }
            else
            {
                // These checks compare the previous reply, still held in mSCGveActivityInfo, with
                // the new data. They must run before the assignment below overwrites it.
                if ((this.mSCGveActivityInfo.errorCode == -2) && (data.gveStatus == 2))
                {
                    // A move from errorCode -2 to status 2 is treated as the activity starting.
                    // The flag makes the stage list rebuild after the new GveLevel has been
                    // copied.
                    this.IsFirstStartActivity = true;

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItem);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceCreatedUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceCreatedUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItemByCreated);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateRules) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateRules))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateGveRulesView);
                }

                // A move from status 2 to 3 refreshes only the two activity item windows.
                if ((this.mSCGveActivityInfo.gveStatus == 2) && (data.gveStatus == 3))
                {
                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItem);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceCreatedUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceCreatedUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItemByCreated);
                }

                // Because && binds tighter than ||, this matches a move from 3 to 4 or a move from
                // 4 to 5. Both refresh the main GVE view as well as the item windows.
                if ((this.mSCGveActivityInfo.gveStatus == 3) && (data.gveStatus == 4) || (this.mSCGveActivityInfo.gveStatus == 4) && (data.gveStatus == 5))
                {
                     if(WindowManager.IsOpen(WindowID.WindowID_AllianceGveView)&& WindowManager.IsActive(WindowID.WindowID_AllianceGveView))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGve);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItem);

                    if (WindowManager.IsOpen(WindowID.WindowID_AllianceCreatedUpdateActivityItem) && WindowManager.IsActive(WindowID.WindowID_AllianceCreatedUpdateActivityItem))
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateActivityItemByCreated);
                }

                // From here the new reply replaces the stored one, and the tasks, boxes, scores,
                // energy and level are copied into _allianceGveInfo again.
                this.mSCGveActivityInfo = data;
                _allianceGveInfo.SetAllianceGveInfo(this.mSCGveActivityInfo);
                this.AllianceGveEnergy = mSCGveActivityInfo.humanEnergy;
                this.IsReceivedStageReward = mSCGveActivityInfo.leagueScoreReward;
                this.CurGveActivitySn = this.mSCGveActivityInfo.activitySn;
                // The stage list is rebuilt only on a detected start. Otherwise _GveStageRewards
                // keeps the GveLevel filter from when it was last built, while the achieved count
                // is recounted on every reply.
                if (IsFirstStartActivity)
                {
                    IsFirstStartActivity = false;
                    InitGveStageRewardNum();
                }
                UpdateGveStageRewardAchievedCount();
                UpdateGveRedPoint();
                if ((this.mSCGveActivityInfo.gveStatus == 2) || (this.mSCGveActivityInfo.gveStatus == 3) || (this.mSCGveActivityInfo.gveStatus == 4))
                    this.IsAllianceGveEnd = false;
                else if ((this.mSCGveActivityInfo.gveStatus == 5) && ((int)(this.mSCGveActivityInfo.statusEndTime / 1000L - (long)Singleton<PlayerInfoModel>.Instance.CurrentTimestamp) <= 0))
                    this.IsAllianceGveEnd = true;

                // errorCode 5 shows the delay tip and requests again. Since the stored errorCode
                // is then 5, not -2, the request carries the stored activity sn. The first reply
                // never takes this path.
                if (this.mSCGveActivityInfo.errorCode == 5)
                {
                    TipManager.Instance.ShowErrorTip("alliance_activities_delay");
                    this.CSGveActivityInfo();
                }

                // The main GVE view is refreshed after every later reply, not only on status
                // changes.
                if (WindowManager.IsOpen(WindowID.WindowID_AllianceGveView) && WindowManager.IsActive(WindowID.WindowID_AllianceGveView))
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGve);
            }
        }
        //Gve活动信息更新时，刷新当前任务
        public void SCGveUpdateActivityInfo(SCGveUpdateActivityInfo data)
        {
            if (data != null)
            {
                // A progress update is applied only when it matches the current personal task sn.
                // With no task, or a different sn, the message is ignored.
                if (_allianceGveInfo.mPlayerTask != null)
                {
                    if (data.taskSn == _allianceGveInfo.mPlayerTask.taskSn)
                    {
                        _allianceGveInfo.mPlayerTask.taskCount = data.taskCount;
                        if (WindowManager.IsOpen(WindowID.WindowID_AllianceGveView) && WindowManager.IsActive(WindowID.WindowID_AllianceGveView))
                            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveTaskView);
                    }
                }
            }
        }
        //请求领取个人gve宝箱返回处理
        public void SCGevHumanReward(SCGevHumanReward data)
        {
            // On success this shows the box window, records the box, routes a notification by
            // status and recomputes the red dot. On failure it only logs resultCode.
            if (data.result == true)
            {
                if (data.dropInfo != null && data.dropInfo.bonus.Count > 0)
                {
                    // The reward window opens only when the drop has at least one bonus entry. The
                    // box is still recorded below when the drop is empty.
                    WindowManager.ShowWindow(HotWindowType.Window_AllianceGveBoxGetReward, new Window_AllianceGveBoxGetReward.Param
                    {
                        FromAllianceGveType = FromAllianceGveType.ScoreBoxReward,
                        DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo)
                    });
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveBoxRewardData);
                }

                // The sn is added once, even if the same reply arrives twice. GetGveCanGetBoxNum
                // stops counting a box as soon as its sn is in this list.
                if (!_allianceGveInfo._GveReceivedBoxs.Contains(data.rewardSn))
                    _allianceGveInfo._GveReceivedBoxs.Add(data.rewardSn);

                // Status 3 updates the score box display, and statuses 4 and 5 update the end task
                // data. Other statuses send neither notification.
                if (mSCGveActivityInfo.gveStatus == 3)
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_SetPlayerScoreBox);
                else if (mSCGveActivityInfo.gveStatus == 4 || mSCGveActivityInfo.gveStatus == 5)
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateEndTaskData);

                UpdateGveRedPoint();
            }
            else
            {
                LogUtil.LogError(string.Format("联盟Gve领取积分宝箱错误,errorCode = {0}", data.resultCode));
            }
        }
        //请求领取联盟阶段奖励返回
        public void SCGevLeagueReward(SCGevLeagueReward data)
        {
            if (data.result == true)
            {
                // data.result is true inside this branch, so the flag is always set to true. Under
                // status 5, the red dot check then skips the stage branch and falls through to the
                // box count.
                this.IsReceivedStageReward = data.result;
                if (data.dropInfo != null && data.dropInfo.bonus.Count > 0)
                {
                    WindowManager.ShowWindow(HotWindowType.Window_AllianceGveBoxGetReward, new Window_AllianceGveBoxGetReward.Param
                    {
                        FromAllianceGveType = FromAllianceGveType.StageBoxReward,
                        DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo)
                    });
                }

                UpdateGveRedPoint();
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveStageRewardView);
            }
            else
            {
                LogUtil.LogError(string.Format("联盟Gve领取联盟阶段奖励返回错误,errorCode = {0}", data.resultCode));
            }
        }
        //联盟排名奖励返回
        public void SCLeagueRankReward(SCLeagueRankReward data)
        {
            // Only a drop with bonus entries is handled. Otherwise nothing is stored, shown or
            // queued.
            if (data.dropInfo != null && data.dropInfo.bonus.Count > 0)
            {
                this.mSCLeagueRankReward = data;
                // Unlike the other window checks, either open or active is enough here to show the
                // reward window at once.
                if (WindowManager.IsOpen(WindowID.WindowID_Alliance) || WindowManager.IsActive(WindowID.WindowID_Alliance))
                {
                    WindowManager.ShowWindow(HotWindowType.Window_AllianceGveBoxGetReward, new Window_AllianceGveBoxGetReward.Param
                    {
                        FromAllianceGveType = FromAllianceGveType.AllianceRankReward,
                        DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo)
                    });
                }
                else
                {
                    // When the alliance window is not showing, the reward is queued as a notice
                    // carrying the message. A second reward is not queued while one is already
                    // waiting under that key.
                    if (!Singleton<MessageQueueManager>.Instance.IsContainKey((int)MessageQueueType.AllianceGveNoticeWindow))
                        Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.AllianceGveNoticeWindow, true, new object[] { data });
                }
            }
        }
        //请求删除个人任务返回
        public void SCGevDeleteHumanTask(SCGevDeleteHumanTask data)
        {
            // A successful delete only drops the local personal task, which also refreshes the
            // task view through ClearPlayerTaskData.
            if (data.result == true)
                ClearPlayerTaskData();
            else
                LogUtil.LogError(string.Format("联盟Gve删除个人任务错误,errorCode = {0}", data.resultCode));
        }
        //请求SCGevCommmitHumanTask返回
        public void SCGevCommmitHumanTask(SCGevCommmitHumanTask data)
        {
            if (data.result == true)
            {
                // The server's personal and alliance scores replace the local ones before the
                // achieved stage count is recounted from the new alliance score.
                _allianceGveInfo.HumanScore = data.humanScore;
                _allianceGveInfo.AllianceScore = data.leagueScore;
                UpdateGveStageRewardAchievedCount();
                ClearPlayerTaskData();
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveAllianceScoreSlider);
            }
            else
            {
                LogUtil.LogError(string.Format("联盟Gve提交个人任务错误,errorCode = {0}", data.resultCode));
            }
        }
        //请求SCGveDeleteLeagueTask返回
        public void SCGveDeleteLeagueTask(SCGveDeleteLeagueTask data)
        {
            if (data.result == true)
            {
                // The league task list is replaced as a whole by the one in the reply.
                _allianceGveInfo.mGveLeagueTasks = data.leagueTasks;
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveTaskList, true);
            }
            else
            {
                // resultCode 5 gets the same handling as errorCode 5 in an activity reply: the
                // delay tip and a fresh activity request.
                if (data.resultCode == 5)
                {
                    TipManager.Instance.ShowErrorTip("alliance_activities_delay");
                    this.CSGveActivityInfo();
                }
                else
                    LogUtil.LogError(string.Format("联盟Gve删除联盟任务错误,errorCode = {0}", data.resultCode));
            }
        }
        //请求当前联盟赛区等级返回
        public void SCGveGetReward(SCGveGetReward data)
        {
            if (data != null)
            {
                // Stores the level from the reply, then tells the award view to update.
                CurGveRankLevel = data.currentLevel;
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateAwardData);
            }
            else
            {
                // With no data the level falls back to 5.
                CurGveRankLevel = 5;
                LogUtil.LogError("请求当前联盟赛区等级排名错误,data is null");
            }
        }
        //更新GVE体力
        public void SCGveEnergyUpdate(SCGveEnergyUpdate data)
        {
            if (data != null)
            {
                // Both the AllianceGveInfo copy and AllianceGveEnergy take the new energy before
                // the main view is told to update.
                _allianceGveInfo.HumanEnergy = data.energy;
                this.AllianceGveEnergy = data.energy;
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateMainView);
            }
            else
                LogUtil.LogError("联盟Gve更新体力数据错误,data is null");
        }
        #endregion
        #region
        //Gve通知
        public void ShowGveNotify(SCGveActivityInfo data)
        {
            // Reads the needed level from the "alliance" function config. The main-window notice
            // is queued only for status 2, for a player at or above that level, and only when one
            // is not already waiting.
            var confAlliance = ConfGameFunction.Get("alliance");
            int needLevel = confAlliance.needLevel;
            if (data != null && PlayerModel.Instance.Level >= needLevel && data.gveStatus == 2 && !Singleton<MessageQueueManager>.Instance.IsContainKey((int)MessageQueueType.AllianceGveNoticeMainWindow))
            {
                Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.AllianceGveNoticeMainWindow, true);
            }
        }
        #endregion
        #region
        //清理联盟个人任务数据
        public void ClearPlayerTaskData()
        {
            // Dropping the task makes the next status 3 red dot check use the energy and box
            // branch instead of task progress.
            _allianceGveInfo.mPlayerTask = null;
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveTaskView);
        }
        #endregion
        #region  
        /// <summary>
        /// 获取GveMaxEnergy
        /// </summary>
        public int GetGveMaxEnergy(int stageLevel)
        {
            // Counts stage levels from the end of the list. For [10,20,30], stageLevel 1 gives 30
            // and 3 gives 10. A level of 0, or one above the list length, returns 0.
            int energy = 0;

            if (_GveEnergyList != null && _GveEnergyList.Count > 0 && (stageLevel > 0 && stageLevel <= _GveEnergyList.Count))
            {
                int index = _GveEnergyList.Count;
                energy = _GveEnergyList[index - stageLevel];
            }

            return energy;
        }
        /// <summary>
        /// 初始化 GveEnergyList
        /// </summary>
        void InitGveMaxEnergy()
        {
            // Rebuilt from the comma-separated constant "ALLIANCE_ACTIVITIES_MATCH", so "10,20,30"
            // gives [10,20,30]. A value without a comma after its first character leaves the list
            // empty. A piece that is not an integer makes int.Parse throw.
            _GveEnergyList.Clear();
            var confConstant = ConfConstants.Get("ALLIANCE_ACTIVITIES_MATCH");
            if (confConstant != null && confConstant.value.IndexOf(",") > 0)
            {
                string[] values = confConstant.value.Split(',');
                for (int index = 0; index < values.Length; index++)
                {
                    _GveEnergyList.Add(int.Parse(values[index]));
                }
            }
        }
        /// <summary>
        /// 初始化Gve联盟阶段奖励数量
        /// </summary>
        public void InitGveStageRewardNum()
        {
            // For each level from 1 to 5, counts the stages whose divisionLimit is at least that
            // level. For example, limits 5, 3 and 1 give 3 for level 1, 2 for levels 2 and 3, and
            // 1 for levels 4 and 5.
            _GveStageRewards.Clear();
            _GveStageRewardNumDic.Clear();

            for (int index = 1; index <= 5; index++)
            {
                int stageNum = 0;
                for (int stageIndex = 0; stageIndex < ConfAllianceActivitiesStage.array.Count; stageIndex++)
                {
                    if (ConfAllianceActivitiesStage.array[stageIndex].divisionLimit >= index)
                    {
                        stageNum++;
                    }
                }
                if (!_GveStageRewardNumDic.ContainsKey(index))
                    _GveStageRewardNumDic.Add(index, stageNum);
            }

            // Keeps only the stages open to the alliance's GveLevel, then sorts them by sn.
            // GetNextStageLevelScore and GetNextStageLevelInfo depend on this sn order.
            for (int stageIndex = 0; stageIndex < ConfAllianceActivitiesStage.array.Count; stageIndex++)
            {
                if (ConfAllianceActivitiesStage.array[stageIndex].divisionLimit >= this._allianceGveInfo.GveLevel)
                {
                    _GveStageRewards.Add(ConfAllianceActivitiesStage.array[stageIndex]);
                }
            }
            ListUtil.Sort(_GveStageRewards, (ConfAllianceActivitiesStage a, ConfAllianceActivitiesStage b) => { return a.sn.CompareTo(b.sn); });
        }
        /// <summary>
        /// 初始化Gve联盟阶段奖励选择宝箱
        /// </summary>
        public void InitGveStageRewardSlected()
        {
            // Must run after CurGveActivitySn and CurGveStageRewardAchievedCount are current,
            // because the key uses the sn and the filter uses the count.
            _GveStageRewardSelectedDic.Clear();
            // The key joins the player ID and the activity sn directly, with no separator between
            // them.
            string content = PlayerPrefs.GetString(string.Format("GveStageRewardSelected_{0}{1}", PlayerModel.Instance.ID, this.CurGveActivitySn));
            // The saved text begins with a newline and holds lines like "1,2|". Splitting on '|'
            // gives pieces with surrounding newlines, which int.Parse accepts, plus a trailing
            // piece without a comma that is skipped.
            if (!string.IsNullOrEmpty(content) && content.IndexOf("|") > 0)
            {
                string[] values = content.Split('|');
                // When there are more pieces than achieved stages, only the first
                // CurGveStageRewardAchievedCount pieces are read. For example, a count of 2 with
                // "1,a|2,b|3,c|" reads two pieces, and the saved text is trimmed to what was kept.
                if (values.Length > CurGveStageRewardAchievedCount)
                {
                    for (int index = 0; index < CurGveStageRewardAchievedCount; index++)
                    {
                        if (values[index].IndexOf(",") > 0)
                        {
                            string[] value = values[index].Split(',');
                            if (value.Length > 1 && !_GveStageRewardSelectedDic.ContainsKey(int.Parse(value[0])) && int.Parse(value[0]) <= CurGveStageRewardAchievedCount)
                            {
                                _GveStageRewardSelectedDic.Add(int.Parse(value[0]), int.Parse(value[1]));
                            }
                        }
                        // The saved text is rewritten from the dictionary after each piece, so
                        // after the loop it holds only the entries that passed the filter.
                        StringBuilder builder = new StringBuilder();
                        builder.AppendLine();
                        foreach (var item in _GveStageRewardSelectedDic)
                            builder.AppendLine(string.Format("{0},{1}|", item.Key, item.Value));
                        string diationString = builder.ToString();
                        PlayerPrefs.SetString(string.Format("GveStageRewardSelected_{0}{1}", PlayerModel.Instance.ID, this.CurGveActivitySn), diationString);
                    }
                }
                else
                {
                    // With no more pieces than achieved stages, every piece is read and the saved
                    // text is left as it was.
                    for (int index = 0; index < values.Length; index++)
                    {
                        if (values[index].IndexOf(",") > 0)
                        {
                            string[] value = values[index].Split(',');
                            if (value.Length > 1 && !_GveStageRewardSelectedDic.ContainsKey(int.Parse(value[0])) && int.Parse(value[0]) <= CurGveStageRewardAchievedCount)
                            {
                                _GveStageRewardSelectedDic.Add(int.Parse(value[0]), int.Parse(value[1]));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        ///  设置Gve联盟阶段奖励选择宝箱
        /// </summary>
        public void SetGveStageRewardSlected(int Sn, int DropId)
        {
            // A new sn is added and, under status 5, refreshes the stage reward view. An existing
            // sn has its drop id replaced without a notification.
            if (!_GveStageRewardSelectedDic.ContainsKey(Sn))
            {
                _GveStageRewardSelectedDic.Add(Sn, DropId);
                if (mSCGveActivityInfo.gveStatus == 5)
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RefreshAllianceGveStageRewardView);
            }
            else
            {
                _GveStageRewardSelectedDic[Sn] = DropId;
            }

            // Writes every entry in the same format that InitGveStageRewardSlected reads: a
            // leading newline, then one "sn,dropId|" line per entry.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine();
            foreach (var item in _GveStageRewardSelectedDic)
                builder.AppendLine(string.Format("{0},{1}|", item.Key, item.Value));
            string diationString = builder.ToString();
            PlayerPrefs.SetString(string.Format("GveStageRewardSelected_{0}{1}", PlayerModel.Instance.ID, this.CurGveActivitySn), diationString);
        }

        /// <summary>
        /// 更新Gve联盟阶段奖励达成数量
        /// </summary>
        public void UpdateGveStageRewardAchievedCount()
        {
            // Counts the filtered stages whose alliancePoint the alliance score has reached. For
            // example, points 100, 200 and 300 with a score of 250 give 2. It is zero until
            // InitGveStageRewardNum has filled the list.
            this.CurGveStageRewardAchievedCount = 0;
            for (int index = 0; index < _GveStageRewards.Count; index++)
            {

                if (_allianceGveInfo.AllianceScore >= _GveStageRewards[index].alliancePoint)
                {
                    this.CurGveStageRewardAchievedCount++;
                }
            }
        }
        //获取下一档联盟积分
        public int GetNextStageLevelScore()
        {
            // Returns the first stage in sn order whose points are at or above the score. For
            // points 100, 200 and 300, a score of 250 gives 300 and 200 gives 200. A score past
            // every stage gives the last stage's points, and an empty list gives 0.
            int size = _GveStageRewards.Count;
            for (int index = 0; index < _GveStageRewards.Count; index++)
            {
                if (_allianceGveInfo.AllianceScore <= _GveStageRewards[index].alliancePoint)
                    return _GveStageRewards[index].alliancePoint;
            }
            if (size > 0)
                return _GveStageRewards[size - 1].alliancePoint;
            else
                return 0;
        }
        //获取下一档联盟阶段奖励
        public ConfAllianceActivitiesStage GetNextStageLevelInfo(int nextStageLevel)
        {
            // nextStageLevel counts from 1. With three stages, 1 and 2 return those stages, and 3
            // or more returns the last one. Callers need a non-empty list and a value of at least
            // 1.
            int size = _GveStageRewards.Count;
            if (nextStageLevel < size)
                return _GveStageRewards[nextStageLevel-1];
            else
                return _GveStageRewards[size-1];
        }
        /// <summary>
        /// 获取Gve可领取宝箱数量
        /// </summary>
        public int GetGveCanGetBoxNum(int PlayerScore)
        {
            // Counts the personal reward boxes from config whose personalPoint the score has
            // reached and whose sn is not yet in _GveReceivedBoxs. Before the first activity reply
            // it returns 0.
            int boxNum = 0;
            if (_allianceGveInfo != null)
            {
                for (int index = 0; index < ConfAllianceActivitiesPersonal.array.Count; index++)
                {
                    if (PlayerScore >= ConfAllianceActivitiesPersonal.array[index].personalPoint && !_allianceGveInfo._GveReceivedBoxs.Contains(ConfAllianceActivitiesPersonal.array[index].sn))
                    {
                        boxNum += 1;
                    }
                }
            }
            return boxNum;
        }
        /// <summary>
        /// 更新Gve红点
        /// </summary>
        public void UpdateGveRedPoint()
        {
            // Picks the entry red dot by priority: unread rules at status 2, error codes or no
            // alliance, then per-status checks. No stored reply, or errorCode -2, turns both dots
            // off.
            if (mSCGveActivityInfo != null && (mSCGveActivityInfo.errorCode != -2))
            {
                //第一次开启GVE活动引导使用,玩家没有阅读GVE规则
                if (mSCGveActivityInfo.gveStatus == 2 && !IsCheckGveRules)
                {
                    // Only the entry dot is set here, and the reward button dot keeps its previous
                    // value. The same holds for the error branch and for status 3.
                    RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                }
                //玩家错误情况返回
                else if (mSCGveActivityInfo.errorCode == 5 ||
                    mSCGveActivityInfo.errorCode == 6 || mSCGveActivityInfo.errorCode == 7 || mSCGveActivityInfo.errorCode == 8
                    || AllianceModel.Instance.MyAllianceInfo.Id == 0)
                {
                    // The error codes listed here and an alliance Id of 0 turn the entry dot off.
                    RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                }
                //GVE活动进行中状态
                else if (mSCGveActivityInfo.gveStatus == 3)
                {
                    //没有接取任务
                    if (_allianceGveInfo.mPlayerTask == null)
                    {
                        //GVE体力有剩余             
                        if (mSCGveActivityInfo.humanEnergy > 0)
                        {
                            // The energy check reads humanEnergy from the stored activity reply.
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        }
                        //GVE宝箱有剩余可领取数量
                        else if (GetGveCanGetBoxNum(_allianceGveInfo.HumanScore) > 0)
                        {
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        }
                        else
                        {
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                        }
                    }
                    //已接取任务
                    else if (_allianceGveInfo.mPlayerTask != null)
                    {
                        // Looks up the task config by the current task's sn. Reaching its
                        // taskParam1 counts as finished and lights the dot.
                        ConfAllianceActivitiesTask confGveTask = ConfAllianceActivitiesTask.Get(_allianceGveInfo.mPlayerTask.taskSn);
                        //个人任务进度已完成
                        if (_allianceGveInfo.mPlayerTask.taskCount >= confGveTask.taskParam1)
                        {
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        }
                        //GVE宝箱有剩余可领取数量
                        else if (GetGveCanGetBoxNum(_allianceGveInfo.HumanScore) > 0)
                        {
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        }
                        else
                        {
                            RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                        }
                    }
                }
                //GVE活动结算前状态
                else if (mSCGveActivityInfo.gveStatus == 4)
                {
                    //GVE宝箱有剩余可领取数量
                    if (GetGveCanGetBoxNum(_allianceGveInfo.HumanScore) > 0)
                    {
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                    }
                    else
                    {
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                    }
                    // Before settlement the reward button dot is always off, whatever the box
                    // count is.
                    RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 0, 0);
                }
                //GVE活动完成状态
                else if (mSCGveActivityInfo.gveStatus == 5)
                {
                    //联盟阶段有可领取的奖励
                    if (CurGveStageRewardAchievedCount > 0 && !IsReceivedStageReward)
                    {
                        // Unclaimed stage rewards with at least one achieved stage light both
                        // dots. This branch takes priority over unclaimed personal boxes.
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 1, 0);
                    }
                    //GVE宝箱有剩余可领取数量
                    else if (GetGveCanGetBoxNum(_allianceGveInfo.HumanScore) > 0)
                    {
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 1, 0);
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 0, 0);
                    }
                    else
                    {
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                        RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 0, 0);
                    }
                }
                else
                {
                    RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                    RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 0, 0);
                }
            }
            else
            {
                RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
                RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry_BtnReward, 0, 0);
            }
            // The level gate runs after every branch, so a player below the alliance function's
            // needed level never sees the entry dot.
            var confAlliance = ConfGameFunction.Get("alliance");
            int needLevel = confAlliance.needLevel;
            if (PlayerModel.Instance.Level < needLevel)
                RedDotManager.Instance.SetPoint(RedDotPointDefines.AllianceGve_Main_Entry, 0, 0);
        }
        /// <summary>
        /// 更新是否阅读Gve规则
        /// </summary>
        public void UpdateIsCheckRules()
        {
            //GVE未开始，无活动数据返回
            if (mSCGveActivityInfo == null || mSCGveActivityInfo.errorCode == -2)
            {
                // With no activity data, or errorCode -2, a stored "read" flag is reset to 0.
                // Status 3 resets it too, so the flag keeps its value only in other states.
                if (PlayerPrefs.GetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID)) == 1)
                    PlayerPrefs.SetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID), 0);
            }
            else if (mSCGveActivityInfo != null && mSCGveActivityInfo.errorCode != -2 && mSCGveActivityInfo.gveStatus == 3)
            {
                if (PlayerPrefs.GetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID)) == 1)
                    PlayerPrefs.SetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID), 0);
            }
            // The flag counts as read only when the stored value is exactly 1; a missing key reads
            // as 0.
            IsCheckGveRules = PlayerPrefs.GetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID)) == 1;
        }

        #endregion
    }
    /// <summary>
    /// 联盟Gve信息
    /// </summary>
    public class AllianceGveInfo
    {
        /// <summary>
        /// 拉取的联盟个人任务数据
        /// </summary>
        public DGveActivityInfo mPlayerTask;
        /// <summary>
        /// 联盟任务列表
        /// </summary>
        public List<DGveActivityInfo> mGveLeagueTasks = new List<DGveActivityInfo>();
        /// <summary>
        /// Sns of personal reward boxes already claimed. The reward handler adds to it, and
        /// GetGveCanGetBoxNum excludes these sns.
        /// </summary>
        public List<int> _GveReceivedBoxs = new List<int>();//已领取的Gve宝箱
        /// <summary>
        /// Personal score, updated by activity replies and by task commits. It drives the personal
        /// box counts.
        /// </summary>
        public int HumanScore;
        /// <summary>
        /// Alliance score. It decides how many stage rewards are achieved and what the next stage
        /// target is.
        /// </summary>
        public int AllianceScore;
        /// <summary>
        /// Personal energy, updated by activity replies and energy update messages.
        /// </summary>
        public int HumanEnergy;
        /// <summary>
        /// Taken from lastGveLevel. It filters which stages enter _GveStageRewards.
        /// </summary>
        public int GveLevel;
        //拉取信息返回
        public void SetAllianceGveInfo(HotMsg.SCGveActivityInfo data)
        {
            // Each activity reply replaces every field, so list changes made locally, such as
            // added box sns, last only until the next reply.
            mGveLeagueTasks = data.leagueTasks;
            mPlayerTask = data.humanTask;
            _GveReceivedBoxs = data.humanRewards;
            HumanScore = data.humanScore;
            AllianceScore = data.leagueScore;
            HumanEnergy = data.humanEnergy;
            GveLevel = data.lastGveLevel;
        }
    }
}
