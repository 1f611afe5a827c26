/*
 * Singleton facade for the second battle pass. It creates a BattlePassTwoData on the first init or
 * update message, forwards server messages to it, then broadcasts a notification named after each
 * message. Reward replies are broadcast only when ret is 0, and the level reward reply first opens
 * a reward window. Level gates and the early-entry offset come from ConfConstants and are parsed
 * on each read. The overflow gift helpers turn SpillExp into a gear index and per-gear amounts,
 * using the thresholds in the data's OverExpGiftUnlockList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project
{
    public class BattlePassTwoModel : HotSingleton<BattlePassTwoModel>
    {
        private BattlePassTwoData m_BattlePassTwoData;
        public bool isHaveNewGift = false;
        public BattlePassTwoData BattlePassTwoData => m_BattlePassTwoData;

        //第二战令功能开放等级
        public int BATTLEPASSTWO_FEATURE_OPEN_LEVEL
        {
            get
            {
                // Read and parsed on every access. A missing constant yields 0, and a non-numeric
                // value makes int.Parse throw.
                var constant = ConfConstants.Get("BATTLEPASSTWO_FEATURE_OPEN_LEVEL");
                if (constant != null)
                {
                    return int.Parse(constant.value);
                }
                return 0;
            }
        }
        //第二战令图标出现等级
        public int BATTLEPASSTWO_ICON_APPEAR_LEVEL
        {
            get
            {
                var constant = ConfConstants.Get("BATTLEPASSTWO_ICON_APPEAR_LEVEL");
                if (constant != null)
                {
                    return int.Parse(constant.value);
                }
                return 0;
            }
        }
        //战令二活动开启前提前多少秒显示入口
        public int BATTLEPASSTWO_ICON_APPEAR_BEFORE_SECS
        {
            get
            {
                var constant = ConfConstants.Get("BATTLEPASSTWO_ICON_APPEAR_BEFORE_SECS");
                if (constant != null)
                {
                    return int.Parse(constant.value);
                }
                return 0;
            }
        }
        /// <summary>
        /// False while no data exists, since the null-conditional result is null and never equals
        /// 1.
        /// </summary>
        public bool IsPayFlag => m_BattlePassTwoData?.PayFlag == 1;//是否解锁了付费通行证
        #region 通用接口
        //获取某类型的第二战令的任务
        public List<BattlepassQuestInfo> GetBattlepassQuestInfos(int type)
        {
            if (m_BattlePassTwoData != null)
            {
                return m_BattlePassTwoData.GetBattlepassQuestInfos(type);
            }
            // Before any init or update, an empty list is returned rather than null.
            return new List<BattlepassQuestInfo>();
        }
        //获取第二战令的所以等级信息
        public List<BattlepassLevelInfo> GetBattlepassLevelInfos()
        {
            if (m_BattlePassTwoData != null)
            {
                return m_BattlePassTwoData.GetBattlepassLevelInfos();
            }
            return new List<BattlepassLevelInfo>();
        }
        #endregion
        #region 接收服务器Init数据
        //初始化
        public void OnSCBattlepassTwoInit(HotMsg.SCBattlepassTwoInit obj)
        {
            // Created lazily, so the first message of either kind can be stored. Later inits reuse
            // the same object, and its Reset clears it.
            if (m_BattlePassTwoData == null) m_BattlePassTwoData = new BattlePassTwoData();
            m_BattlePassTwoData.SCBattlepassTwoInit(obj);
            NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoInit", obj);
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
            // The handler is added on each init, after the data exists, so
            // ShowBattlePassTwoOverExpGift can dereference m_BattlePassTwoData when it fires.
            NotificationManager.Instance.Add("ApplicationCMD_BATTLEPASSTWO_SHOWOVEREXPGIFT", new NotificationManager.MsgCallbackForVoid(ShowBattlePassTwoOverExpGift));
        }
        //更新界面通知
        public void OnSCBattlepassTwoUpdate(HotMsg.SCBattlepassTwoUpdate obj)
        {
            if (m_BattlePassTwoData == null) m_BattlePassTwoData = new BattlePassTwoData();
            m_BattlePassTwoData.SCBattlepassTwoUpdate(obj);
            NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoUpdate", obj);
        }
        //任务更新
        public void OnSCBattlepassTwoQuestUpdate(HotMsg.SCBattlepassTwoQuestUpdate obj)
        {
            // Without an earlier init or update the quest change is dropped, but the notification
            // still goes out.
            m_BattlePassTwoData?.SCBattlepassTwoQuestUpdate(obj);
            NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoQuestUpdate", obj);
        }
        #endregion
        #region 服务器返回的数据
        //领取任务
        public void OnSCBattlepassTwoGainQuestReward(HotMsg.SCBattlepassTwoGainQuestReward obj)
        {
            // A null message or a non-zero ret produces no notification.
            if (obj != null && obj.ret == 0)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoGainQuestReward", obj);
            }
        }
        //领取经验
        public void OnSCBattlepassTwoGainStoreExp(HotMsg.SCBattlepassTwoGainStoreExp obj)
        {
            if (obj != null && obj.ret == 0)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoGainStoreExp", obj);
            }
        }
        //领取等级奖励
        public void OnSCBattlepassTwoGainLevelReward(HotMsg.SCBattlepassTwoGainLevelReward obj)
        {
            if (obj != null && obj.ret == 0)
            {
                string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_rewards_level_reward_title");
                string subTitle = LanguageManager.Instance.GetLanguageText("ui_battlepass_rewards_level_reward_desc");
                var param = new Window_ChapterBoxGetRewardScript.Param
                {
                    FromType = FromType.SystemGetType,
                    TitleText = title,
                    SubTitleText = subTitle,
                    DDropInfo = HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(obj.dropInfo),
                    Ok = () =>
                    {
                        // Runs only from the reward window's Ok callback, so listeners hear of the
                        // claim after the player confirms.
                        NotificationManager.Instance.Notify("ApplicationCMD_SCBattlepassTwoGainLevelReward", obj);
                    }
                };
                WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, param);
            }
        }
        #endregion
        #region 战令二溢出经验对应奖励
        public void ShowBattlePassTwoOverExpGift()
        {
            var giftInfoList = Singleton<GiftModel>.Instance.GetGiftInfoList(GiftType.GIFTTYPE_BATTLEPASS_TWO);
            // Shows the gift once per player and gear. The pass must be paid, the number of gifts
            // of this type must equal the current gear, and the PlayerPrefs flag for this player
            // id and gear must still be 0.
            if (m_BattlePassTwoData.PayFlag == 1
                && giftInfoList.Count == GetOverExpGiftGear(m_BattlePassTwoData.SpillExp)
                && PlayerPrefs.GetInt(string.Format("BattlePassTwoIsFirstUnlockGift_{0}_{1}", PlayerModel.Instance.ID, GetOverExpGiftGear(m_BattlePassTwoData.SpillExp))) == 0)
            {
                // Nothing is recorded unless the window is open or active, so the same check
                // repeats on later notifications until that holds.
                if (WindowManager.IsOpen(HotWindowType.Window_BattlePassTwoOverExpGiftScript)
                || WindowManager.IsActive(HotWindowType.Window_BattlePassTwoOverExpGiftScript))
                {
                    PlayerPrefs.SetInt(string.Format("BattlePassTwoIsFirstUnlockGift_{0}_{1}", PlayerModel.Instance.ID, GetOverExpGiftGear(m_BattlePassTwoData.SpillExp)), 1);
                    var param = default(Window_BattlePassTwoOverExpGiftScript.Param);
                    WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoOverExpGiftScript, param);
                }

            }
        }
        public int GetOverExpGiftGear(int overExp)//第几轮
        {
            var overExpGiftUnlockList = m_BattlePassTwoData.OverExpGiftUnlockList;
            if (overExpGiftUnlockList != null && overExpGiftUnlockList.Count > 0)
            {
                // Thresholds are walked in stored order and taken as ascending. The gear is the
                // index of the first threshold above overExp, or Count once all are reached. With
                // [100, 300, 600]: 50 gives 0, 100 gives 1, 450 gives 2 and 600 gives 3; an empty
                // list gives 0.
                foreach (var reqExp in overExpGiftUnlockList)
                {
                    if (overExp < reqExp)
                    {
                        return overExpGiftUnlockList.IndexOf(reqExp);
                    }
                }
            }
            return overExpGiftUnlockList.Count;
        }
        public int GetNowGearReqExp(int gear)
        {
            var overExpGiftUnlockList = m_BattlePassTwoData.OverExpGiftUnlockList;
            // Width of a gear's band. Gear 1 or less gives the first threshold, and gear n gives
            // threshold n minus threshold n-1. With [100, 300, 600], gear 2 gives 200, gear 3
            // gives 300 and gear 4 gives 0.
            if (overExpGiftUnlockList != null && gear <= overExpGiftUnlockList.Count)
            {
                if (gear <= 1)
                {
                    return overExpGiftUnlockList[0];
                }
                else
                {
                    return overExpGiftUnlockList[gear - 1] - overExpGiftUnlockList[gear - 2];
                }

            }
            return 0;
        }
        public int GetNowGearSpillExp(int spillExp)
        {
            var overExpGiftUnlockList = m_BattlePassTwoData.OverExpGiftUnlockList;
            // Experience already inside the current band. With [100, 300, 600], 450 is gear 2, so
            // it returns 450 - 300 = 150, and GetNowGearReqExp(3) gives that band's width of 300.
            // A value of 50 is gear 0 and returns 50 as is. A value of 600 or more is gear 3 and
            // returns 0.
            if (GetOverExpGiftGear(spillExp) == overExpGiftUnlockList.Count)
            {
                return 0;
            }
            if (GetOverExpGiftGear(spillExp) < overExpGiftUnlockList.Count && GetOverExpGiftGear(spillExp) > 0)
            {
                return spillExp - overExpGiftUnlockList[GetOverExpGiftGear(spillExp) - 1];
            }
            return spillExp;
        }
        #endregion
    }
}
