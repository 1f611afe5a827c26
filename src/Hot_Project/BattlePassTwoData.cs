/*
 * Holds the client-side state of the second battle pass, built from server messages.
 * SCBattlepassTwoInit wipes the state through Reset and rebuilds it, while SCBattlepassTwoUpdate
 * and SCBattlepassTwoQuestUpdate patch it in place. Quests and levels live in dictionaries keyed
 * by quest sn and by level. Each entry is filled from two kinds of message: a conf with the fixed
 * fields, and a progress record with Process or Flag. Either may arrive first. The list getters
 * return new sorted lists, except ReviewLevels, which sorts and returns the stored list itself.
 * Each of the three handlers ends in UpdateRedPoint, which recounts claimable quests and level
 * rewards and pushes the total to the red dot manager.
 */
using System.Collections.Generic;
using System;

namespace Hot_Project
{
    public class BattlePassTwoData
    {
        public int Sn;
        public int Id;
        /// <summary>
        /// Activity window bounds. The red dot checks subtract CurrentTimestampMiSecond from them,
        /// so they share its millisecond units.
        /// </summary>
        public long StartTime;
        public long EndTime;
        /// <summary>
        /// 1 means the paid pass is unlocked. The red dot counts and BattlePassTwoModel.IsPayFlag
        /// test for exactly 1.
        /// </summary>
        public int PayFlag;
        /// <summary>
        /// Current pass level. Level rewards at or below it are candidates for the red dot.
        /// </summary>
        public int Level;
        public int Exp;
        /// <summary>
        /// Sent by the server. BattlePassTwoModel maps it onto the thresholds in
        /// OverExpGiftUnlockList to pick a gift gear.
        /// </summary>
        public int SpillExp;
        public int StoreExp;
        public bool GiftAllBuy;
        public BattlepassTemplate BattlepassTemplate;
        /// <summary>
        /// Each read sorts the backing list ascending in place and returns that same list. Callers
        /// therefore see stored data, and any change they make persists until the next init clears
        /// it.
        /// </summary>
        public List<int> ReviewLevels
        {
            get
            {
                m_ReviewLevels.Sort((int a, int b) =>
                {
                    return a.CompareTo(b);
                });
                return m_ReviewLevels;
            }
        }
        /// <summary>
        /// Experience thresholds from the init message, kept in arrival order with duplicates
        /// skipped. Reset does not clear this list, so a later init only appends values not already
        /// present.
        /// </summary>
        public List<int> OverExpGiftUnlockList = new List<int>(); //溢出礼包参数
        /// <summary>
        /// Set by every level conf, whether it adds the entry or fills one that progress made first,
        /// so it is the last level conf in message order. Reset does not clear it.
        /// </summary>
        BattlepassLevelInfo m_LastBattlepassTwoLevelInfo;//最后注册进来的等级    
        public BattlepassLevelInfo LastBattlepassTwoLevelInfo => m_LastBattlepassTwoLevelInfo;
        #region 服务器返回的数据
        /// <summary>
        /// Keyed by quest sn. An entry may hold only progress or only conf fields until both kinds
        /// of message have arrived.
        /// </summary>
        Dictionary<int, BattlepassQuestInfo> m_BattlepassTwoQuestInfoDict = new Dictionary<int, BattlepassQuestInfo>();
        /// <summary>
        /// Keyed by level. Entries created from reward info carry only Flag until the matching
        /// level conf fills the rest.
        /// </summary>
        Dictionary<int, BattlepassLevelInfo> m_BattlepassTwoLevelInfoDict = new Dictionary<int, BattlepassLevelInfo>();
        /// <summary>
        /// Distinct reviewLevel values gathered from level confs. It is unsorted until read through
        /// ReviewLevels.
        /// </summary>
        List<int> m_ReviewLevels = new List<int>();
        //获取任务列表 type对应CFG_BATTLEPASS_QUEST_TYPE
        public List<BattlepassQuestInfo> GetBattlepassQuestInfos(int type)
        {
            // Filters by Type, then sorts by Sn into a new list. An empty dictionary or no match
            // gives an empty list, never null.
            List<BattlepassQuestInfo> list = new List<BattlepassQuestInfo>();
            foreach (var item in m_BattlepassTwoQuestInfoDict.Values)
            {
                if (item.Type == type)
                {
                    list.Add(item);
                }
            }
            list.Sort((BattlepassQuestInfo a, BattlepassQuestInfo b) =>
            {
                return a.Sn.CompareTo(b.Sn);
            });
            return list;
        }
        //获取所有等级信息
        public List<BattlepassLevelInfo> GetBattlepassLevelInfos()
        {
            // Copies every level entry into a new list sorted by Level, so callers can reorder it
            // without touching the dictionary.
            List<BattlepassLevelInfo> list = new List<BattlepassLevelInfo>();
            foreach (var item in m_BattlepassTwoLevelInfoDict.Values)
            {
                list.Add(item);
            }
            list.Sort((BattlepassLevelInfo a, BattlepassLevelInfo b) =>
            {
                return a.Level.CompareTo(b.Level);
            });
            return list;
        }
        //获取等级信息
        public BattlepassLevelInfo GetBattlepassLevelInfo(int level)
        {
            BattlepassLevelInfo battlepassLevelInfo = null;
            m_BattlepassTwoLevelInfoDict.TryGetValue(level, out battlepassLevelInfo);
            // A missing level yields a fresh default entry that is not stored, with Level 0 and
            // all other fields 0. Callers never get null, but edits to that object are lost.
            if (battlepassLevelInfo == null)
            {
                battlepassLevelInfo = new BattlepassLevelInfo();
            }
            return battlepassLevelInfo;
        }
        public int GetReviewLevelsIndex(int level)
        {
            // Finds the first sorted review level at or above level. With [5, 10, 20], level 12
            // gives 2 and level 10 gives 1. A level above all of them, or an empty list, falls
            // back to 0, the same result as a match at the first entry.
            int returnIndex = 0;
            for (int i = 0; i < ReviewLevels.Count; i++)
            {
                if (ReviewLevels[i] >= level)
                {
                    returnIndex = i;
                    break;
                }
            }
            return returnIndex;
        }
        #endregion
        #region 服务器收到的数据
        //初始化     
        public void SCBattlepassTwoInit(HotMsg.SCBattlepassTwoInit battlepassTwoInit)
        {
            // Reset runs before the null check, so a null message still leaves an empty state and
            // a zero red dot.
            Reset();
            if (battlepassTwoInit != null)
            {
                Sn = battlepassTwoInit.sn;
                StartTime = battlepassTwoInit.startTime;
                EndTime = battlepassTwoInit.endTime; ;
                // Progress goes in before the confs below. The upsert helpers let either side
                // create an entry, so this order only decides which message allocates it.
                SetBattlePassInfo(battlepassTwoInit.battlepass);
                var battlepassConf = battlepassTwoInit.battlepassConf;
                if (battlepassConf != null)
                {
                    Id = battlepassConf.battlepassSn;
                    if (BattlepassTemplate == null) BattlepassTemplate = new BattlepassTemplate();
                    // SetBattlepassTemplate resets its strings first, so a null tempConf leaves
                    // them empty.
                    BattlepassTemplate.SetBattlepassTemplate(battlepassConf.tempConf);
                    var questConfs = battlepassConf.questConfs;
                    if (questConfs != null && questConfs.Count > 0)
                    {
                        foreach (var info in questConfs)
                        {
                            SetBattlepassQuestInfo(info);
                        }
                    }
                    var levelConfs = battlepassConf.levelConfs;
                    if (levelConfs != null && levelConfs.Count > 0)
                    {
                        foreach (var info in levelConfs)
                        {
                            SetBattlepassLevelInfo(info);
                            // Each level conf contributes its reviewLevel once. Several levels
                            // sharing a review level add a single entry.
                            if (!m_ReviewLevels.Contains(info.reviewLevel))
                            {
                                m_ReviewLevels.Add(info.reviewLevel);
                            }
                        }
                    }
                }
                var giftSpillExplist = battlepassTwoInit.giftSpillExp;
                if (giftSpillExplist != null && giftSpillExplist.Count > 0)
                {
                    foreach (var info in giftSpillExplist)
                    {
                        // Contains keeps each threshold once. GetOverExpGiftGear relies on this
                        // when it maps a threshold back to its position with IndexOf.
                        if (!OverExpGiftUnlockList.Contains(info))
                            OverExpGiftUnlockList.Add(info);
                    }
                }
            }
            // Recounts after all entries are in place, because both counts read the dictionaries
            // filled above.
            UpdateRedPoint();

        }
        //更新界面通知
        public void SCBattlepassTwoUpdate(HotMsg.SCBattlepassTwoUpdate battlepassTwoUpdate)
        {
            // Patches without Reset, in this order: pass fields and reward flags via
            // SetBattlePassInfo, then the add and mod lists, then deletions, then quest confs. The
            // add and mod lists share the same upsert. Level confs and review levels are not
            // touched here.
            if (battlepassTwoUpdate != null)
            {
                SetBattlePassInfo(battlepassTwoUpdate.battlepass);
                var addlist = battlepassTwoUpdate.add;
                if (addlist != null && addlist.Count > 0)
                {
                    foreach (var info in addlist)
                    {
                        SetBattlepassQuestInfo(info);
                    }
                }
                var modlist = battlepassTwoUpdate.mod;
                if (modlist != null && modlist.Count > 0)
                {
                    foreach (var info in modlist)
                        SetBattlepassQuestInfo(info);
                }
                var dellist = battlepassTwoUpdate.del;
                if (dellist != null && dellist.Count > 0)
                {
                    foreach (int info in dellist)
                    {
                        // Deletion is by quest sn, and an unknown sn is skipped. A conf for the
                        // same sn later in this message would recreate the entry, because
                        // questConfs are applied after deletions.
                        if (m_BattlepassTwoQuestInfoDict.ContainsKey(info))
                        {
                            m_BattlepassTwoQuestInfoDict.Remove(info);
                        }
                    }
                }
                var questConfs = battlepassTwoUpdate.questConfs;
                if (questConfs != null && questConfs.Count > 0)
                {
                    foreach (var info in questConfs)
                    {
                        SetBattlepassQuestInfo(info);
                    }
                }
            }
            UpdateRedPoint();
        }
        //获取成就更新
        public void SCBattlepassTwoQuestUpdate(HotMsg.SCBattlepassTwoQuestUpdate activityBattlepassQuestUpdate)
        {
            // Only Process changes and Flag stays as it was. A sn not yet known gets a new entry
            // with just Process set.
            SetBattlepassQuestInfo(activityBattlepassQuestUpdate);
            UpdateRedPoint();
        }
        #endregion
        #region 协议涉及的协议更新
        void SetBattlePassInfo(HotMsg.DActivityBattlepass battlepass)
        {
            // Applies only fields whose Specified flag is set, so an update that omits level or
            // exp keeps the old value. giftAllBuy has no such check and is always overwritten,
            // becoming false when it is unset.
            if (battlepass != null)
            {
                if (battlepass.payFlagSpecified)
                    PayFlag = battlepass.payFlag;
                if (battlepass.levelSpecified)
                    Level = battlepass.level;
                if (battlepass.expSpecified)
                    Exp = battlepass.exp;
                if (battlepass.spillExpSpecified)
                    SpillExp = battlepass.spillExp;
                if (battlepass.storeExpSpecified)
                    StoreExp = battlepass.storeExp;
                if (battlepass.giftAllBuy)
                    GiftAllBuy = true;
                else
                    GiftAllBuy = false;
                var rewardInfo = battlepass.rewardInfo;
                if (rewardInfo != null && rewardInfo.Count > 0)
                {
                    foreach (var info in rewardInfo)
                    {
                        // Reward info sets only Flag on a level entry, creating the entry if its
                        // level conf has not arrived.
                        SetBattlepassLevelInfo(info);
                    }
                }
                var questInfo = battlepass.questInfo;
                if (questInfo != null && questInfo.Count > 0)
                {
                    foreach (var info in questInfo)
                    {
                        // Quest progress sets Process and Flag, creating the entry if its conf has
                        // not arrived.
                        SetBattlepassQuestInfo(info);
                    }
                }
            }
        }
        /// <summary>
        /// Upsert by questSn. An existing entry is updated in place, so lists already returned by
        /// GetBattlepassQuestInfos see the new values; otherwise a new entry is added.
        /// </summary>
        void SetBattlepassQuestInfo(HotMsg.DActivityBattlepassQuestInfo activityBattlepassQuestInfo)
        {
            if (activityBattlepassQuestInfo != null)
            {
                if (m_BattlepassTwoQuestInfoDict.ContainsKey(activityBattlepassQuestInfo.questSn))
                {
                    m_BattlepassTwoQuestInfoDict[activityBattlepassQuestInfo.questSn].SetBattlepassQuestInfo(activityBattlepassQuestInfo);
                }
                else
                {
                    BattlepassQuestInfo battlepassQuestInfo = new BattlepassQuestInfo();
                    battlepassQuestInfo.SetBattlepassQuestInfo(activityBattlepassQuestInfo);
                    m_BattlepassTwoQuestInfoDict.Add(activityBattlepassQuestInfo.questSn, battlepassQuestInfo);
                }
            }
        }
        /// <summary>
        /// Same upsert, keyed by the conf's sn. It writes only the fixed conf fields and leaves
        /// Process and Flag untouched.
        /// </summary>
        void SetBattlepassQuestInfo(HotMsg.DActivityBattlepassQuestConf activityBattlepassQuestConf)
        {
            if (activityBattlepassQuestConf != null)
            {
                if (m_BattlepassTwoQuestInfoDict.ContainsKey(activityBattlepassQuestConf.sn))
                {
                    m_BattlepassTwoQuestInfoDict[activityBattlepassQuestConf.sn].SetBattlepassQuestInfo(activityBattlepassQuestConf);
                }
                else
                {
                    BattlepassQuestInfo battlepassQuestInfo = new BattlepassQuestInfo();
                    battlepassQuestInfo.SetBattlepassQuestInfo(activityBattlepassQuestConf);
                    m_BattlepassTwoQuestInfoDict.Add(activityBattlepassQuestConf.sn, battlepassQuestInfo);
                }
            }
        }
        /// <summary>
        /// Upsert keyed by questSn for a single progress push.
        /// </summary>
        void SetBattlepassQuestInfo(HotMsg.SCBattlepassTwoQuestUpdate battlepassTwoQuestUpdate)
        {
            if (battlepassTwoQuestUpdate != null)
            {
                if (m_BattlepassTwoQuestInfoDict.ContainsKey(battlepassTwoQuestUpdate.questSn))
                {
                    m_BattlepassTwoQuestInfoDict[battlepassTwoQuestUpdate.questSn].SetBattlepassQuestInfo(battlepassTwoQuestUpdate);
                }
                else
                {
                    BattlepassQuestInfo battlepassQuestInfo = new BattlepassQuestInfo();
                    battlepassQuestInfo.SetBattlepassQuestInfo(battlepassTwoQuestUpdate);
                    m_BattlepassTwoQuestInfoDict.Add(battlepassTwoQuestUpdate.questSn, battlepassQuestInfo);
                }
            }
        }
        /// <summary>
        /// Upsert by level that writes only Flag. Unlike the level conf path, it does not move
        /// LastBattlepassTwoLevelInfo.
        /// </summary>
        void SetBattlepassLevelInfo(HotMsg.DActivityBattlepassRewardInfo activityBattlepassRewardInfo)
        {
            if (activityBattlepassRewardInfo != null)
            {
                if (m_BattlepassTwoLevelInfoDict.ContainsKey(activityBattlepassRewardInfo.level))
                {
                    m_BattlepassTwoLevelInfoDict[activityBattlepassRewardInfo.level].SetBattlepassLevelInfo(activityBattlepassRewardInfo);
                }
                else
                {
                    BattlepassLevelInfo battlepassLevelInfo = new BattlepassLevelInfo();
                    battlepassLevelInfo.SetBattlepassLevelInfo(activityBattlepassRewardInfo);
                    m_BattlepassTwoLevelInfoDict.Add(activityBattlepassRewardInfo.level, battlepassLevelInfo);
                }
            }
        }
        /// <summary>
        /// Upsert by level that writes the conf fields. Any Flag set earlier by reward info is
        /// kept.
        /// </summary>
        void SetBattlepassLevelInfo(HotMsg.DActivityBattlepassLevelConf activityBattlepassLevelConf)
        {
            if (activityBattlepassLevelConf != null)
            {
                if (m_BattlepassTwoLevelInfoDict.ContainsKey(activityBattlepassLevelConf.level))
                {
                    m_BattlepassTwoLevelInfoDict[activityBattlepassLevelConf.level].SetBattlepassLevelInfo(activityBattlepassLevelConf);
                    m_LastBattlepassTwoLevelInfo = m_BattlepassTwoLevelInfoDict[activityBattlepassLevelConf.level];
                }
                else
                {
                    BattlepassLevelInfo battlepassLevelInfo = new BattlepassLevelInfo();
                    battlepassLevelInfo.SetBattlepassLevelInfo(activityBattlepassLevelConf);
                    m_BattlepassTwoLevelInfoDict.Add(activityBattlepassLevelConf.level, battlepassLevelInfo);
                    m_LastBattlepassTwoLevelInfo = battlepassLevelInfo;
                }
            }
        }
        #endregion
        private void UpdateRedPoint()
        {
            int nQuestCnt = GetQuestRedPoint();
            int nLevelRewardCnt = GetLevelRewardRedPoint();
            // The badge value is the sum of both counts. For example, 2 finished quests and 1
            // claimable level reward give 3.
            Singleton<RedDotManager>.Instance.SetPoint(HotRedDotType.BattlePassTwo, nQuestCnt + nLevelRewardCnt, 0);
        }
        public int GetQuestRedPoint()
        {
            int redCounts = 0;
            // Quest badges use the feature open level, while level rewards below use the icon
            // appear level. A missing constant reads as 0 and lets every player level through.
            int battlePassTwoLevel = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_FEATURE_OPEN_LEVEL;
            long timeToStart = StartTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
            long timeToEnd = EndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
            // Counts only inside the activity window: started (timeToStart <= 0) and not yet ended
            // (timeToEnd > 0).
            if (PlayerModel.Instance.Level >= battlePassTwoLevel && timeToStart <= 0 && timeToEnd > 0)
            {
                foreach (var info in m_BattlepassTwoQuestInfoDict.Values)
                {
                    // A quest counts when Flag is 0 and Process has reached ObjectiveValue, for
                    // example 10 of 10. An entry holding progress but no conf has ObjectiveValue
                    // 0, so it counts as soon as its Flag is 0.
                    if (info.Flag == 0 && info.Process >= info.ObjectiveValue)
                        redCounts += 1;
                }
            }
            return redCounts;
        }
        public int GetLevelRewardRedPoint()
        {
            int redCounts = 0;
            int battlePassTwoLevel = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_ICON_APPEAR_LEVEL;
            long timeToStart = StartTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
            // Unlike the quest count there is no end-time check, so reached rewards stay counted
            // after EndTime.
            if (PlayerModel.Instance.Level >= battlePassTwoLevel && timeToStart <= 0)
            {
                foreach (var info in m_BattlepassTwoLevelInfoDict.Values)
                {
                    // Each reached level adds at most one. With Flag 0, it counts when the free
                    // reward type is non-zero, or when that type is 0 and the paid pass is
                    // unlocked. With Flag 1, it counts only with the paid pass. Other Flag values
                    // add nothing.
                    if (info.Level <= Level)
                    {
                        // Example at Level 3: level 2 with Flag 0 and free reward type 5 adds 1
                        // either way. Level 3 with Flag 1 adds 1 only when PayFlag is 1. That
                        // gives 2 with the paid pass and 1 without.
                        bool bUnlock = PayFlag == 1;
                        if (info.Flag == 0)
                        {
                            if (info.FreePassRewardType == 0)
                            {
                                if (bUnlock) redCounts += 1;
                            }
                            else
                                redCounts += 1;
                        }
                        else if (info.Flag == 1)
                        {
                            if (bUnlock) redCounts += 1;
                        }

                    }
                }
            }
            return redCounts;
        }
        public void Reset()
        {
            Sn = 0;
            Id = 0;
            StartTime = 0;
            EndTime = 0;
            PayFlag = 0;
            Level = 0;
            Exp = 0;
            SpillExp = 0;
            StoreExp = 0;
            GiftAllBuy = false;
            // A new template object replaces the old one, so code still holding the previous
            // template keeps its old strings.
            BattlepassTemplate = new BattlepassTemplate();
            m_BattlepassTwoQuestInfoDict.Clear();
            m_BattlepassTwoLevelInfoDict.Clear();
            m_ReviewLevels.Clear();
        }
    }
    /// <summary>
    /// Display strings for the pass, refilled on each init.
    /// </summary>
    public class BattlepassTemplate
    {
        public string Name;
        public string SubName;
        public string Icon;
        public void SetBattlepassTemplate(HotMsg.DActivityBattlepassTemplateConf battlepassTemplateConf)
        {
            Reset();
            if (battlepassTemplateConf != null)
            {
                Name = battlepassTemplateConf.name;
                SubName = battlepassTemplateConf.subname;
                Icon = battlepassTemplateConf.icon;
            }
        }
        /// <summary>
        /// Uses empty strings rather than null, so readers get non-null values before any conf
        /// arrives.
        /// </summary>
        public void Reset()
        {
            Name = string.Empty;
            SubName = string.Empty;
            Icon = string.Empty;
        }
    }
    /// <summary>
    /// One quest. The conf overload fills the fixed fields from Sn to RewardExpCount, the progress
    /// overload fills Process and Flag, and the single-quest update fills only Process.
    /// </summary>
    public class BattlepassQuestInfo
    {
        public int Sn;
        public string Icon;
        public string Name;
        public string Description;
        public int UiFlag;
        public int Type;
        public int NextQuestId;
        public int ObjectiveType;
        public string ObjectiveParam1;
        public string ObjectiveParam2;
        public int ObjectiveValue;
        public int RewardExpCount;
        /// <summary>
        /// Compared with ObjectiveValue for the red dot. Flag 0 is the only value the quest red dot
        /// counts.
        /// </summary>
        public int Process;
        public int Flag;
        public void SetBattlepassQuestInfo(HotMsg.DActivityBattlepassQuestConf activityBattlepassQuestConf)
        {
            if (activityBattlepassQuestConf != null)
            {
                Sn = activityBattlepassQuestConf.sn;
                Icon = activityBattlepassQuestConf.icon;
                Name = activityBattlepassQuestConf.name;
                Description = activityBattlepassQuestConf.description;
                UiFlag = activityBattlepassQuestConf.uiFlag;
                Type = activityBattlepassQuestConf.type;
                NextQuestId = activityBattlepassQuestConf.nextQuestId;
                ObjectiveType = activityBattlepassQuestConf.objectiveType;
                ObjectiveParam1 = activityBattlepassQuestConf.objectiveParam1;
                ObjectiveParam2 = activityBattlepassQuestConf.objectiveParam2;
                ObjectiveValue = activityBattlepassQuestConf.objectiveValue;
                RewardExpCount = activityBattlepassQuestConf.rewardExpCount;
            }
        }
        public void SetBattlepassQuestInfo(HotMsg.DActivityBattlepassQuestInfo activityBattlepassQuestInfo)
        {
            if (activityBattlepassQuestInfo != null)
            {
                Process = activityBattlepassQuestInfo.process;
                Flag = activityBattlepassQuestInfo.flag;
            }
        }
        public void SetBattlepassQuestInfo(HotMsg.SCBattlepassTwoQuestUpdate battlepassTwoQuestUpdate)
        {
            if (battlepassTwoQuestUpdate != null)
            {
                Process = battlepassTwoQuestUpdate.process;
            }
        }
    }
    /// <summary>
    /// One pass level. The conf overload fills every field except Flag, and reward info fills only
    /// Flag, which the red dot reads as 0 or 1.
    /// </summary>
    public class BattlepassLevelInfo
    {
        public int Level;
        public int ReqExp;
        /// <summary>
        /// A value of 0 makes an unclaimed level count for the red dot only when the paid pass is
        /// unlocked.
        /// </summary>
        public int FreePassRewardType;
        public int FreePassRewardId;
        public int FreePassRewardCount;
        public int FreePassUIFlag;
        public int BattlePassRewardType;
        public int BattlePassRewardId;
        public int BattlePassRewardCount;
        public int BattlePassUIFlag;
        public int ReviewLevel;
        public float ReqGemsPerExp;
        public int Flag;
        public void SetBattlepassLevelInfo(HotMsg.DActivityBattlepassLevelConf activityBattlepassLevelConf)
        {
            if (activityBattlepassLevelConf != null)
            {
                Level = activityBattlepassLevelConf.level;
                ReqExp = activityBattlepassLevelConf.reqExp;
                FreePassRewardType = activityBattlepassLevelConf.freePassRewardType;
                FreePassRewardId = activityBattlepassLevelConf.freePassRewardId;
                FreePassRewardCount = activityBattlepassLevelConf.freePassRewardCount;
                FreePassUIFlag = activityBattlepassLevelConf.freePassUIFlag;
                BattlePassRewardType = activityBattlepassLevelConf.battlePassRewardType;
                BattlePassRewardId = activityBattlepassLevelConf.battlePassRewardId;
                BattlePassRewardCount = activityBattlepassLevelConf.battlePassRewardCount;
                BattlePassUIFlag = activityBattlepassLevelConf.battlePassUIFlag;
                ReviewLevel = activityBattlepassLevelConf.reviewLevel;
                ReqGemsPerExp = activityBattlepassLevelConf.reqGemsPerExp;
            }
        }
        public void SetBattlepassLevelInfo(HotMsg.DActivityBattlepassRewardInfo activityBattlepassRewardInfo)
        {
            if (activityBattlepassRewardInfo != null)
            {
                Flag = activityBattlepassRewardInfo.flag;
            }
        }
    }
}
