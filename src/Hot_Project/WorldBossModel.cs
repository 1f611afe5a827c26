/*
 * Holds world boss state for the current event taken from QuestMapModel. The CS methods send
 * requests, and the SC handlers store each reply and then refresh or open windows. The main info
 * reply chains into a rank request, and the rank reply refreshes the boss window or opens it.
 * Energy is mirrored into WorldBossEnergy and into the main info message. Count rewards are shown
 * at once or queued when no reward window can take them. Table helpers look up config by the
 * event's NormalLevelId.
 */
using HotMsg;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class WorldBossModel : HotSingleton<WorldBossModel>
    {
        public int mDifficultGrade { get; set; } // 挑战难度等级
        /// <summary>
        /// Recomputed on each read from mDifficultGrade, so it follows the current grade and event.
        /// </summary>
        public HotConfTitanDifficulties TitanDifficultie { get { return GetTitanDifficultie(mDifficultGrade); } }//原 获取【炮塔矿洞】难度数据
        /// <summary>
        /// Grade 1 uses NormalLevelId, 2 uses HardLevelId and 3 uses LegendaryActiveId; any other
        /// value, such as 0 or 4, keeps the NormalLevelId default.
        /// </summary>
        public HotConfTitanDifficulties GetTitanDifficultie(int value)
        {
            //根据难度等级显示Description
            int legendLevelID = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId;
            switch (value)
            {
                case 1:
                    legendLevelID = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId;
                    break;
                case 2:
                    legendLevelID = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.HardLevelId;
                    break;
                case 3:
                    legendLevelID = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.LegendaryActiveId;
                    break;
            }

            return BattleLogicUtils.GetTitanDiffByLevelId(legendLevelID);
        }

        public int WorldBossEnergy { get; set; } // 怪物能量

        public HotMsg.SCWorldBossMainInfo mSCWorldBossMainInfo { get; set; }

        public int totalWorldBossDamage = 0;
        public HotMsg.SCGetWorldBossGlobalDamage mSCGetWorldBossGlobalDamage { get; set; }

        //获取世界boss结算
        public HotMsg.SCWorldBossSettlement mSCWorldBossSettlement { get; set; }

        //挑战boss开始
        public HotMsg.SCWorldBossBattleStart mSCWorldBossBattleStart { get; set; }

        //领取世界boss奖励
        public HotMsg.SCCollectWorldBossReward mSCCollectWorldBossReward { get; set; }

        //排名信息推送
        public HotMsg.SCWorldBossRankInfo mSCWorldBossRankInfo { get; set; }

        /// <summary>
        /// Only SCWorldBossLeagueRankInfo sets this, and only with a non-null message.
        /// </summary>
        public HotMsg.SCWorldBossLeagueRankInfo mSCWorldBossLeagueRankInfo { get; private set; }

        public HotMsg.SCSendWorldBossCountReward worldBossCountReward;

        #region CS

        public void CSWorldBossMainInfo()
        {
            CSWorldBossMainInfo data = new CSWorldBossMainInfo();
            // The main info and rank requests carry the current event's Id; the damage and
            // reward-collect requests carry no fields.
            data.activitySN = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.Id;
            HotNet.Send(data, true);
        }

        public void CSGetWorldBossGlobalDamage()
        {
            CSGetWorldBossGlobalDamage data = new CSGetWorldBossGlobalDamage();
            HotNet.Send(data, true);
        }

        public void CSWorldBossBattleStart(int difficulty)
        {
            var data = new CSWorldBossBattleStart();
            // The ident comes from BattleServerModel's GetGuid and is sent with the event Id and
            // the chosen difficulty.
            data.ident = BattleServerModel.Instance.GetGuid();
            data.activitySN = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.Id;
            data.difficulty = difficulty;
            HotNet.Send(data, true);
        }


        public void CSWorldBossRankInfo()
        {
            var data = new CSWorldBossRankInfo();
            data.activitySN = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.Id;
            HotNet.Send(data, true);
        }

        public void CSCollectWorldBossReward()
        {
            var data = new CSCollectWorldBossReward();
            HotNet.Send(data, true);
        }

        #endregion

        #region SC

        public void SCWorldBossMainInfo(SCWorldBossMainInfo data)
        {
            mSCWorldBossMainInfo = data;
            WorldBossEnergy = mSCWorldBossMainInfo.energy;
            // Receiving main info at once requests rankings; SCWorldBossRankInfo then opens the
            // boss window, or refreshes it if it is already open.
            CSWorldBossRankInfo();
        }

        public void SCGetWorldBossGlobalDamage(SCGetWorldBossGlobalDamage data)
        {
            mSCGetWorldBossGlobalDamage = data;
            // Also writes the total into the stored main info so readers of either object see it;
            // SCWorldBossMainInfo must have run first.
            mSCWorldBossMainInfo.globalDamage = data.bossGlobalDamage;
            NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_WORLDBOSS_DAMAGE", null);
        }

        public void SCWorldBossSettlement(SCWorldBossSettlement data)
        {
            mSCWorldBossSettlement = data;

            // Tips are hidden and the battle screen is closed before the settlement window opens.
            TipManager.HideAllTips();
            ScreenManager.HideScreen(ScreenID.Battle);
            WindowManager.ShowWindow(6005);
        }

        public void SCWorldBossRankInfo(SCWorldBossRankInfo data)
        {
            mSCWorldBossRankInfo = data;

            if (WindowManager.IsOpen(WindowID.WindowID_WorldBoss))
            {
                NotificationManager.Instance.Notify("ApplicationCMD_WORLD_BOSS_REFRESH_UI", null);
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_WorldBoss);
            }
        }

        public void SCSendWorldBossCountReward(SCSendWorldBossCountReward data)
        {
            // Hands the message straight to ShowReward, which can also be called directly.
            ShowReward(data);
        }

        public void ShowReward(SCSendWorldBossCountReward data)
        {
            // The reward shows at once when the reward window is open or window 1111 is active;
            // otherwise it is stored and queued on the main message queue.
            if (WindowManager.IsOpen(WindowID.WindowID_WorldBossReward) ||
                WindowManager.IsActive(1111))
            {
                ShowReewardUI(data);
            }
            else
            {
                worldBossCountReward = data;
                MessageQueueManager.Instance.AddMessage(MessageQueueType.MainMessageWorldBossReward, true, data);
            }
        }

        private void ShowReewardUI(SCSendWorldBossCountReward data)
        {
            WindowManager.ShowWindow(WindowID.WindowID_WorldBossReward,
                new Window_WorldBossGetReward.Param {mWorldBossCountReward = data});
        }

        public void SCCollectWorldBossReward(SCCollectWorldBossReward data)
        {
        }

        public void SCWorldBossEnergyUpdate(SCWorldBossEnergyUpdate data)
        {
            // Without main info, only the property is updated and no refresh notification is sent.
            if (mSCWorldBossMainInfo != null)
            {
                mSCWorldBossMainInfo.energy = data.currEnergy;
                WorldBossEnergy = data.currEnergy;

                // The energy notification goes out only while the team-edit window is open.
                if (WindowManager.IsOpen(WindowID.WindowID_EditTeamWorldBoss))
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_WORLD_BOSS_REFRESH_ENERGY", null);
                }
            }
            else
            {
                WorldBossEnergy = data.currEnergy;
            }
        }

        public void SCWorldBossLeagueRankInfo(SCWorldBossLeagueRankInfo data)
        {
            if (data != null)
            {
                mSCWorldBossLeagueRankInfo = data;

                // Listeners are notified only when the damage list window is both active and open.
                if (WindowManager.IsActive(HotWindowType.Window_WorldBossDamageList) &&
                    WindowManager.IsOpen(HotWindowType.Window_WorldBossDamageList))
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_UpdateDataWorldBossDamageList", null);
                }
            }
            else
            {
                // A null message keeps the previous league rank data.
                LogUtil.LogError("SCWorldBossLeagueRankInfo data is null");
            }
        }

        #endregion


        /******************************** table *********************************************************/

        public HotConfMythicTitanActive GetMyMythicTitanActiveByQuest()
        {
            return HotConfMythicTitanActive.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId);
        }

        public ConfActiveInfo GetActiveInfoByActiveRefreshID()
        {
            // Returns null when there is no current event or no config row for its NormalLevelId.
            if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
            {
                var data = ConfActiveInfo.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId);

                if (data != null)
                {
                    return data;
                }
            }

            return null;
        }

        public ConfActiveInfo GetActiveInfoByActiveRefresh()
        {
            // Gives the same result as GetActiveInfoByActiveRefreshID: the config row, or null.
            if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
            {
                var data =
                    ConfActiveInfo.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId);
                return data;
            }

            return null;
        }

        public int GetTeamIDByActiveInfo()
        {
            int teamSN = 0;

            ConfActiveInfo confActiveInfo = GetActiveInfoByActiveRefresh();
            if (confActiveInfo != null)
            {
                // The team id stays 0 when no active info is found.
                teamSN = confActiveInfo.teamId;
            }

            return teamSN;
        }

        public HotConfMythicTitanActive GetMythicTitanActive()
        {
            return HotConfMythicTitanActive.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.NormalLevelId);
        }


        //获取英雄使用次数，懒惰遍历
        public int GetHeroUseTimes(int heroid)
        {
            // Scans the whole list and keeps the last matching index, so with duplicate hero ids
            // the later entry's count wins; an absent hero gives 0.
            int i = 0;
            if (mSCWorldBossMainInfo != null && mSCWorldBossMainInfo.heroUseCount.Count > 0)
            {
                int index = -1;
                for (int j = 0; j < mSCWorldBossMainInfo.heroUseCount.Count; j++)
                {
                    if (mSCWorldBossMainInfo.heroUseCount[j].heroId == heroid)
                    {
                        index = j;
                    }
                }
                if (index != -1)
                {
                    i = mSCWorldBossMainInfo.heroUseCount[index].count;
                }
            }
            return i;
        }

        //英雄使用次数达到上限
        public bool GetHeroUseMax(int max)
        {
            // True when any hero's count is at or above max; counts 1 and 3 with max 3 give true,
            // while no main info or an empty list gives false.
            if (mSCWorldBossMainInfo != null && mSCWorldBossMainInfo.heroUseCount.Count > 0 &&
                mSCWorldBossMainInfo.heroUseCount.FindIndex(item => item.count >= max) != -1)
            {
                return true;
            }

            return false;
        }
    }
}
