/*
 * Keeps the client copy of the new battle pass activities and keeps open windows and red dots in
 * step with server replies. The first SCNewBattlepassInfos call also checks whether a start notice
 * should be queued. Every info reply replaces mSCNewBattlepassInfos and points
 * mNewBattlePassSubTaskList at its entry list. Buy-step, reward and end-reward replies then edit
 * that list in place by activitySn, and refresh the battle pass window only when it is both active
 * and open. Reward drops either open the reward window at once or go into the message queue, and
 * GetTaskRedDotStatus scans the list against quest config to decide the red dot.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 新BattlePass相关数据处理类
    /// </summary>
    public class NewBattlePassModel : HotSingleton<NewBattlePassModel>
    {
        /// <summary>
        /// 获取任务列表数据
        /// </summary>
        public SCNewBattlepassInfos mSCNewBattlepassInfos { get; private set; }
        /// <summary>
        /// 新BattlePass领取任务奖励返回数据 SCNewBattlepassReward
        /// </summary>
        public SCNewBattlepassReward mSCNewBattlepassReward { get; private set; } = null;
        /// <summary>
        /// 新BattlePass活动关闭 SCNewBattlepassEndReward
        /// </summary>
        public SCNewBattlepassEndReward mSCNewBattlepassEndReward { get; private set; }
        /// <summary>
        /// 新BattlePass二级界面支线任务数据（前端需要其它特殊逻辑，这里对原有数据进行了特殊处理）
        /// </summary>
        public List<DNewBattlepassInfo> mNewBattlePassSubTaskList { get; private set; }

        /// <summary>
        /// Separates the first info reply after start from later ones. It is set before the null
        /// check, so a null first reply still uses up the first-time path.
        /// </summary>
        private bool IsInitNewBattlePassInfo = false;
        public int timeStamp;                           // 进入活动界面服务器通知zBattlePass总开关时间(数据类TimeDataHelper,和GM查询获取的活动一样)
                                                        /// <summary>
                                                        /// 获取任务列表返回数据 SCNewBattlepassInfos
                                                        /// </summary>
                                                        /// <param name="data"></param>

        public void SCNewBattlepassInfos(SCNewBattlepassInfos data)
        {
            // First reply: stores the data, shares its entry list and runs the open-notify check.
            // It then returns early, so the later-reply logic below does not also run.
            if (!IsInitNewBattlePassInfo)
            {
                IsInitNewBattlePassInfo = true;
                mSCNewBattlepassInfos = data;
                if (mSCNewBattlepassInfos != null)
                {
                    // The sub task list is the same list object as the info's newBattlepassInfo,
                    // not a copy, so edits made through either are visible in both.
                    mNewBattlePassSubTaskList = mSCNewBattlepassInfos.newBattlepassInfo;
                    CheckNewBattlePassOpenNotify();//挂机界面消息提示，首次进入游戏当前活动开启通过消息系统弹出FunctionWindow(1099).
                }
                else
                {
                    LogUtil.LogError("Init mSCNewBattlepassInfos is null");
                    return;
                }
                // The red dot refresh is sent only when the activity window is active or open, or
                // when the home screen is current.
                if (WindowManager.IsActive(WindowID.ACTIVITY_WIN) ||
                    WindowManager.IsOpen(WindowID.ACTIVITY_WIN) ||
                    ScreenManager.CurrentScreen == ScreenID.Home) 
                {
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT, null); // 红点状况就依赖于主界面消息提示系统
                }
                return;
            }
            // Later replies replace the info unconditionally. A null reply is stored too, but it
            // leaves the previous sub task list in place and only logs.
            mSCNewBattlepassInfos = data; // 再次进入
            if (mSCNewBattlepassInfos != null)
            {
                mNewBattlePassSubTaskList = mSCNewBattlepassInfos.newBattlepassInfo;
                // The battle pass list is refreshed only when its window is both active and open.
                if (WindowManager.IsActive(HotWindowType.Window_NewBattlePass) && WindowManager.IsOpen(HotWindowType.Window_NewBattlePass))
                {
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateNewBattlePassInfo, null); // 更新刷新列表信息
                }
            }
            else
            {
                LogUtil.LogError("mSCNewBattlepassInfos is null");
            }
            if (WindowManager.IsActive(WindowID.ACTIVITY_WIN) ||
                WindowManager.IsOpen(WindowID.ACTIVITY_WIN) ||
                ScreenManager.CurrentScreen == ScreenID.Home) {
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT, null); // 红点状况就依赖于主界面消息提示系统
            }
        }

        /// <summary>
        /// 新BattlePass购买付费档位返回 SCNewBattlepassBuyStep
        /// </summary>
        /// <param name="data"></param>
        public void SCNewBattlepassBuyStep(SCNewBattlepassBuyStep data)
        {
            if (data != null)
            {
                // 200 marks success; any other code is only logged, and local data stays
                // unchanged.
                if (data.errorCode == 200)
                {
                    // Every entry with the matching activitySn gets the new payStatus, since the
                    // loop does not stop at the first match. Expects mNewBattlePassSubTaskList to
                    // have been set by an earlier info reply.
                    for (int i = 0; i < mNewBattlePassSubTaskList.Count; i++)
                    {
                        if (data.activitySn == mNewBattlePassSubTaskList[i].activitySn)
                        {
                            mNewBattlePassSubTaskList[i].payStatus = data.payStatus;
                        }
                    }
                    if (WindowManager.IsActive(HotWindowType.Window_NewBattlePass) && WindowManager.IsOpen(HotWindowType.Window_NewBattlePass))
                    {
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateNewBattlePassInfo, null); // 更新刷新列表信息
                    }
                }
                else {
                    LogUtil.LogError("新BattlePass购买付费档位返回错误 errorCode: " + data.errorCode.ToString());
                }
            }
        }

        /// <summary>
        /// 新BattlePass领取任务奖励返回
        /// </summary>
        /// <param name="data"></param>
        public void SCNewBattlepassReward(SCNewBattlepassReward data)
        {
            if (data != null)
            {
                if (data.errorCode == 200)
                {
                    // Kept so the first-level view can read finishState and score from the latest
                    // reward reply.
                    mSCNewBattlepassReward = data; // 1级界面也需要用finishState、dNewBattlepassInfo.score，来更新本地数据
                    if (data.dDropInfo == null)
                    {
                        LogUtil.LogError("新BattlePass领取任务奖励返回 奖励为空!");
                    }
                    // If the reward window is already active or open, the reply goes to the
                    // message queue to be shown later rather than opening the window again.
                    if (!WindowManager.IsActive(WindowID.Window_ChapterBoxGetRewardScript) && !WindowManager.IsOpen(WindowID.Window_ChapterBoxGetRewardScript))
                    {
                        WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param { FromType = FromType.NEW_BATTLEPASS, DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(data.dDropInfo) });
                    }
                    else
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.NEW_BATTLE_PASS, false, data);
                    }
                    // Replaces the first entry with the same activitySn by the server's entry, so
                    // score and claimed-tier lists come from the reply.
                    for (int i = 0; i < mNewBattlePassSubTaskList.Count; i++)
                    {
                        if (data.dNewBattlepassInfo.activitySn == mNewBattlePassSubTaskList[i].activitySn)
                        {
                            mNewBattlePassSubTaskList[i] = data.dNewBattlepassInfo;
                            break;
                        }
                    }
                    if (WindowManager.IsActive(HotWindowType.Window_NewBattlePass) && WindowManager.IsOpen(HotWindowType.Window_NewBattlePass))
                    {
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateNewBattlePassInfo, null); // 更新刷新列表信息
                    }
                }
                else {
                    LogUtil.LogError("新BattlePass领取任务奖励返回错误 errorCode: " + data.errorCode.ToString());
                }
            }
        }

        /// <summary>
        /// 新BattlePass活动关闭 显示奖励
        /// </summary>
        public void SCNewBattlepassEndReward(SCNewBattlepassEndReward data)
        {
            if (data != null)
            {
                mSCNewBattlepassEndReward = data;
                // Each closed activitySn is looked up and removed. Sns that are not in the list
                // give -1 and are skipped. The index is looked up again for each sn, so earlier
                // removals do not leave a stale index.
                if (data.closeActivitySn != null && data.closeActivitySn.Count > 0)
                {
                    int removeIndex = -1;
                    for (int i = 0; i < data.closeActivitySn.Count; i++)
                    {
                        removeIndex = GetRemoveIndex(data.closeActivitySn[i]);
                        if (removeIndex >= 0 && mNewBattlePassSubTaskList.Count > 0)
                        {
                            mNewBattlePassSubTaskList.RemoveAt(removeIndex);
                        }
                    }
                    if (WindowManager.IsActive(HotWindowType.Window_NewBattlePass) && WindowManager.IsOpen(HotWindowType.Window_NewBattlePass))
                    {
                        // This refresh passes true, where the other refresh calls pass null.
                        NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UpdateNewBattlePassInfo, true); // 更新刷新列表信息
                    }
                }
                // Drops are shown at once only when the battle pass window is active and open.
                // Otherwise they are queued as a close message.
                if (data.dDropInfo != null && data.dDropInfo.bonus.Count > 0)
                {
                    if (WindowManager.IsActive(HotWindowType.Window_NewBattlePass) && WindowManager.IsOpen(HotWindowType.Window_NewBattlePass))
                    {
                        WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param { FromType = FromType.NEW_BATTLEPASS_CLOSE, DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(data.dDropInfo) });
                    }
                    else
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.NEW_BATTLE_PASS_CLOSE, false, data);
                    }
                }
                // Same red dot rule as for info replies: activity window active or open, or home
                // screen current.
                if (WindowManager.IsOpen(WindowID.ACTIVITY_WIN) || WindowManager.IsActive(WindowID.ACTIVITY_WIN) ||
                    ScreenManager.CurrentScreen == ScreenID.Home)
                {
                    NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_UPDATE_NEWBATTLEPASS_REDDOT, null); // 红点状况就依赖于主界面消息提示系统
                }
            }
        }

        /// <summary>
        /// Returns the index of the first entry with the given activitySn, or -1 when none matches
        /// or the list is empty.
        /// </summary>
        private int GetRemoveIndex(int removeSn)
        {
            int removeInde = -1; 
            for (int i = 0; i < mNewBattlePassSubTaskList.Count; i++)
            {
               if (mNewBattlePassSubTaskList[i].activitySn == removeSn)
               {
                    removeInde = i;
                    break;
               }
            }
            return removeInde;
        }

        /// <summary>
        /// 获取任务列表
        /// </summary>
        public void CSNewBattlepassInfos()
        {
            // Requests the activity list; the reply is handled by SCNewBattlepassInfos.
            HotNet.Send(new CSNewBattlepassInfos());
        }

        /// <summary>
        /// 获取子级BattlePass系统是否开启
        /// </summary>
        private void CheckNewBattlePassOpenNotify()
        {
            // Runs only when the feature switch is on and the list is non-empty.
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch && mSCNewBattlepassInfos != null && mNewBattlePassSubTaskList != null && mNewBattlePassSubTaskList.Count > 0)
            {
                int offsetTime = 0;
                // The offset in seconds comes from the NEW_BATTLEPASS_TIME constant. A missing row
                // or a value that fails to parse leaves it at 0.
                if (ConfConstants.Get("NEW_BATTLEPASS_TIME") != null)
                {
                    int.TryParse(ConfConstants.Get("NEW_BATTLEPASS_TIME").value, out offsetTime);
                }
                // Only the first entry with show set is checked; the loop breaks there either way.
                for (int i = 0; i < mNewBattlePassSubTaskList.Count; i++)
                {
                    if (mNewBattlePassSubTaskList[i].show)
                    {
                        // Queues the notice only while startTime (milliseconds, cut to seconds)
                        // plus the offset is still after now. Example: start 1000 s, now 900 s and
                        // offset 50 give 1000 - 900 + 50 = 150, so the notice is queued. At now
                        // 1100 the value is -50, and nothing is queued.
                        if ((int)(mNewBattlePassSubTaskList[i].startTime / (long)1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp + offsetTime <= 0)
                        {
                            break;
                        }
                        Singleton<MessageQueueManager>.Instance.AddMessage((int)MessageQueueType.NEW_BATTLE_PASS_SYSTEM_NOTIFY, false, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 检查任务是否有可领取状态，并更新红点
        /// </summary>
        public bool GetTaskRedDotStatus() {
            // Returns true if any entry has a reached tier with an unclaimed reward on a track its
            // payStatus grants. Each inner break leaves only the tier loop, but result stays true
            // for the rest of the scan.
            bool result = false;
            if (mSCNewBattlepassInfos != null && mNewBattlePassSubTaskList != null && mNewBattlePassSubTaskList.Count > 0)
            {
                for (int i = 0; i < mNewBattlePassSubTaskList.Count; i++)
                {
                    DNewBattlepassInfo dNewBattlepassInfo = mNewBattlePassSubTaskList[i];
                    // Each entry's quest row is looked up by taskSn; data1 holds the score needed
                    // for each tier index j.
                    ConfBattlepassNewQuest confBattlepassNewQuestKVResultInfo = ConfBattlepassNewQuest.Get(dNewBattlepassInfo.taskSn);
                    // A payStatus outside the three cases adds nothing to the result.
                    switch (dNewBattlepassInfo.payStatus)
                    {
                        // Free entries check only freeReward.
                        case (int)NewBattlePassPayType.FreeType:
                            for (int j = 0; j < confBattlepassNewQuestKVResultInfo.data1.Length; j++)
                            {
                                if (dNewBattlepassInfo.score >= confBattlepassNewQuestKVResultInfo.data1[j] && !dNewBattlepassInfo.freeReward.Contains(j))
                                {
                                    result = true;
                                    break;
                                }
                            }
                            break;
                        // Gold entries also count an unclaimed reward1 tier. Example: data1 {10,
                        // 20, 30}, score 25, freeReward {0, 1} and reward1 {0}. Tier 1 is reached
                        // and its free reward is claimed, but reward1 lacks 1, so the result is
                        // true.
                        case (int)NewBattlePassPayType.GoldType://金票场景
                            for (int j = 0; j < confBattlepassNewQuestKVResultInfo.data1.Length; j++)
                            {
                                if (dNewBattlepassInfo.score >= confBattlepassNewQuestKVResultInfo.data1[j])
                                {
                                    if (!dNewBattlepassInfo.freeReward.Contains(j))
                                    {
                                        result = true;
                                        break;
                                    }
                                    else if (!dNewBattlepassInfo.reward1.Contains(j))
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        // Diamond entries check freeReward, then reward1, then reward2 for each
                        // reached tier.
                        case (int)NewBattlePassPayType.DiamondType://绿票场景
                            for (int j = 0; j < confBattlepassNewQuestKVResultInfo.data1.Length; j++)
                            {
                                if (dNewBattlepassInfo.score >= confBattlepassNewQuestKVResultInfo.data1[j])
                                {
                                    if (!dNewBattlepassInfo.freeReward.Contains(j))
                                    {
                                        result = true;
                                        break;
                                    }
                                    else if (!dNewBattlepassInfo.reward1.Contains(j))
                                    {
                                        result = true;
                                        break;
                                    }
                                    else if (!dNewBattlepassInfo.reward2.Contains(j))
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return result;
        }
    }
}
