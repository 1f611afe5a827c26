/*
 * Holds the display data for quest and activity levels: score tracking for monthly levels, monthly
 * reward rows and ranking snapshots copied from server or config records, buff display info, and
 * whether each level is locked, unlocked or passed. QuestLevelInfo wraps one ConfActiveInfo row,
 * which must be set through SetQuestLevelInfo before any of its properties are read. It works out
 * its state against a QuestInfo's pass records and the player's level. QuestSummaryLevelInfo
 * groups several QuestLevelInfo entries, folds their states into one state and sums their scores.
 */
using HotMsg;
using System;
using System.Collections.Generic;
namespace Hot_Project
{
    public class MonthLevelPassScore
    {
        public int LevelId;
        public int CurScore;
        public int TopScore;
        /// <summary>
        /// Reflects only the most recent update: true when that update strictly beat the previous
        /// top score.
        /// </summary>
        private bool m_IsNewScore;
        public bool IsNewScore => m_IsNewScore;

        /// <summary>
        /// TopScore persists across calls and only rises. Example: with TopScore 80, a point of 90
        /// sets IsNewScore true and TopScore 90. A later 85 sets IsNewScore false and leaves
        /// TopScore at 90. A score equal to the top does not count as new.
        /// </summary>
        public void SetMonthLevelPassScore(DStagePoint stagePoint)
        {
            LevelId = stagePoint.levelId;
            CurScore = stagePoint.point;
            m_IsNewScore = CurScore > TopScore;
            if (m_IsNewScore)
                TopScore = CurScore;
        }

        /// <summary>
        /// Applies the same top-score rule as SetMonthLevelPassScore but leaves LevelId unchanged.
        /// </summary>
        public void SetCurScore(int curScore)
        {
            CurScore = curScore;
            m_IsNewScore = CurScore > TopScore;
            if (m_IsNewScore)
                TopScore = CurScore;
        }
    }

    public class MonthRewardInfo
    {
        public int Id;
        public int RewardGroup;
        public int DifficultyType;
        public int RewardType;
        public int RankMax;
        public int RankMin;
        public int DropId;
        public int SpecialStage;

        /// <summary>
        /// Copies one monthly reward row field by field; the row's sn becomes Id.
        /// </summary>
        public void SetMonthRewardInfo(DMonthReward monthReward)
        {
            Id = monthReward.sn;
            RewardGroup = monthReward.rewardGroup;
            DifficultyType = monthReward.difficultyType;
            RewardType = monthReward.rewardType;
            RankMax = monthReward.rankMax;
            RankMin = monthReward.rankMin;
            DropId = monthReward.dropId;
            SpecialStage = monthReward.specialStage;
        }
    }

    public class MonthRankData
    {
        public int QuestId;
        public int Difficult;
        public int MyRank;
        public List<DHumanMonthRankingInfo> HumanMonthRankingInfos = new List<DHumanMonthRankingInfo>();

        /// <summary>
        /// The rankings list reference is assigned rather than copied, replacing the initial empty
        /// list.
        /// </summary>
        public void SetMonthRankData(SCMonthRanking monthRanking)
        {
            QuestId = monthRanking.activitySN;
            Difficult = monthRanking.difficultType;
            MyRank = monthRanking.myrank;
            HumanMonthRankingInfos = monthRanking.rankings;
        }
    }

    public class QuestBuffVO
    {
        /// <summary>
        /// Stays null when the skill has no friendly impact, or when the lookup finds nothing; the
        /// getters then fall back to the skill's own icon and text.
        /// </summary>
        private ConfSkill skill = null;
        private ConfImpact impact = null;
        public QuestBuffVO(ConfSkill skill)
        {
            this.skill = skill;
            // Only the first entry of impactFriend is used for icon and description.
            if (this.skill.impactFriend != null && this.skill.impactFriend.Length > 0)
            {
                impact = ConfImpact.Get(this.skill.impactFriend[0]);
            }
        }
        public int sn { get => skill.sn; }
        public string icon
        {
            get
            {
                if (impact == null)
                {
                    return skill.icon;
                }
                return impact.buffIcon;
            }
        }
        public string name
        {
            get
            {
                return LanguageManager.Instance.GetLanguageText(skill.name);
            }
        }
        public string des
        {
            get
            {
                if (impact != null)
                {
                    if (impact.rate != null && impact.rate.Length > 0)
                    {
                        // buffTip is used as a format string, and the first rate value fills its
                        // {0} placeholder.
                        return string.Format(LanguageManager.Instance.GetLanguageText(impact.buffTip), impact.rate[0]);
                    }
                    return LanguageManager.Instance.GetLanguageText(impact.buffTip);
                }
                return LanguageManager.Instance.GetLanguageText(skill.des);
            }
        }
    }

    public class QuestSummaryLevelInfo
    {
        public int Index;
        /// <summary>
        /// Insertion order matters, because LabelSprite and Energy read the first entry.
        /// </summary>
        List<QuestLevelInfo> questLevelInfoList = new List<QuestLevelInfo>();

        public void AddLevel(QuestLevelInfo questLevelInfo)
        {
            questLevelInfoList.Add(questLevelInfo);
        }

        public List<QuestLevelInfo> QuestLevelInfos => questLevelInfoList;

        /// <summary>
        /// Uses summary rules for each level. The group is Lock only when every level is Lock, and
        /// Pass only when every level is Pass; any mix gives Unlock. Example: Pass, Pass, Lock
        /// gives Unlock. An empty list gives Lock, since lockNum and levelNum are both 0.
        /// </summary>
        public QuestLevelState GetLevelState(QuestInfo questInfo)
        {
            int lockNum = 0;
            int unLockNum = 0;
            int passNum = 0;
            int levelNum = questLevelInfoList.Count;
            foreach (var item in questLevelInfoList)
            {
                switch (item.GetLevelState(questInfo, true))
                {
                    case QuestLevelState.Pass:
                        passNum++;
                        break;
                    case QuestLevelState.Unlock:
                        unLockNum++;
                        break;
                    case QuestLevelState.Lock:
                        lockNum++;
                        break;
                }
            }
            if (lockNum == levelNum)
            {
                return QuestLevelState.Lock;
            }
            else if (passNum == levelNum)
            {
                return QuestLevelState.Pass;
            }
            return QuestLevelState.Unlock;
        }

        /// <summary>
        /// Sums the points of levels that count as Pass under the non-summary rules. Example:
        /// points 100, 200 and 300 with the first two passed gives 300. A passed level that fails
        /// the talent check reads as Lock and adds nothing.
        /// </summary>
        public int GetMonthLevelTopScore(QuestInfo questInfo)
        {
            int topScore = 0;
            for (int i = 0; i < questLevelInfoList.Count; i++)
            {
                if (questLevelInfoList[i].GetLevelState(questInfo, false) == QuestLevelState.Pass)
                {
                    topScore += questLevelInfoList[i].Point;
                }
            }
            return topScore;
        }

        /// <summary>
        /// Sum of all level points regardless of state, i.e. the maximum obtainable score.
        /// </summary>
        public int GetMonthLevelTotalScore(QuestInfo questInfo)
        {
            int totalScore = 0;
            foreach (var item in questLevelInfoList)
            {
                totalScore += item.Point;
            }
            return totalScore;
        }

        /// <summary>
        /// Requires at least one added level, since it indexes the first entry.
        /// </summary>
        public UnityEngine.Sprite LabelSprite => questLevelInfoList[0].LabelSprite;

        public int Energy => questLevelInfoList[0].Energy;
    }

    public class QuestLevelInfo
    {
        /// <summary>
        /// Lazily built cache, per instance, mapping a stageSE to every config row with that
        /// stageSE, so each group's full-table scan runs once.
        /// </summary>
        private Dictionary<int, List<ConfActiveInfo>> activeInfoDic = new Dictionary<int, List<ConfActiveInfo>>();
        private ConfActiveInfo m_ConfActiveInfo = null;

        /// <summary>
        /// These getters dereference m_ConfActiveInfo, so SetQuestLevelInfo must run first.
        /// </summary>
        public int Id => m_ConfActiveInfo.sn;

        public int Index => m_ConfActiveInfo.stage;
        public int Type => m_ConfActiveInfo.activeType;
        public int Difficult => m_ConfActiveInfo.difficult;
        public int Energy => m_ConfActiveInfo.energy;
        public int Power => m_ConfActiveInfo.enemyPower;
        /// <summary>
        /// A nextSn of zero or below marks the final level of the chain.
        /// </summary>
        public bool IsLast => m_ConfActiveInfo.nextSn <= 0;
        public string Name => LanguageManager.Instance.GetLanguageText(m_ConfActiveInfo.name);
        public int StageSE => m_ConfActiveInfo.stageSE;
        public int Point => m_ConfActiveInfo.score;
        /// <summary>
        /// The sprite name is the counterElement value followed by "_1".
        /// </summary>
        public UnityEngine.Sprite LabelSprite => ReplaceAssetManager.LoadSprite(IconType.LevelLabel, string.Format("{0}_1", m_ConfActiveInfo.counterElement));
        /// <summary>
        /// Each read returns a new list, so callers can modify it without touching the config
        /// arrays.
        /// </summary>
        public List<int> ItemTypes => new List<int>(m_ConfActiveInfo.showType);
        public List<int> ItemIds => new List<int>(m_ConfActiveInfo.showID);
        public List<int> ItemNums => new List<int>(m_ConfActiveInfo.showNumber);
        public int BattleSkill => m_ConfActiveInfo.battleSkill;
        public int AssistID => m_ConfActiveInfo.assistID;
        /// <summary>
        /// Rebuilt on every access; choseBuff ids with no matching ConfSkill are skipped.
        /// </summary>
        public List<QuestBuffVO> BuffList
        {
            get
            {
                List<QuestBuffVO> questBuffs = new List<QuestBuffVO>();
                if (m_ConfActiveInfo.choseBuff != null)
                {
                    foreach (var item in m_ConfActiveInfo.choseBuff)
                    {
                        var skill = ConfSkill.Get(item);
                        if (skill != null)
                        {
                            questBuffs.Add(new QuestBuffVO(skill));
                        }
                    }
                }
                return questBuffs;
            }
        }
        public UnityEngine.Sprite LevelSprite
        {
            get
            {
                UnityEngine.Sprite sprite = null;
                // Difficulty values other than 1, 2 and 3 return null.
                switch (Difficult)
                {
                    case 1:
                        sprite = ReplaceAssetManager.LoadSprite(IconType.MythicItem, "Ui_mythic_frame_05");
                        break;
                    case 2:
                        sprite = ReplaceAssetManager.LoadSprite(IconType.MythicItem, "Ui_mythic_frame_06");
                        break;
                    case 3:
                        sprite = ReplaceAssetManager.LoadSprite(IconType.MythicItem, "Ui_mythic_frame_07");
                        break;
                }
                return sprite;
            }
        }
        public string[] IconFrame => m_ConfActiveInfo.extraIcon;
        /// <summary>
        /// Set from outside; newbie quests compare it with the current timestamp to hide levels
        /// that are not yet active.
        /// </summary>
        public long ActiveTime { get; set; }
        public ConfActiveInfo ConfActiveInfo => m_ConfActiveInfo;
        public void SetQuestLevelInfo(ConfActiveInfo confActiveInfo)
        {
            m_ConfActiveInfo = confActiveInfo;
        }

        /// <summary>
        /// A passed level is Pass unless the talent check fails, which turns it into Lock.
        /// Otherwise the state depends on the prerequisite in unlock. Summary mode and normal mode
        /// judge that prerequisite differently, and in normal mode the talent check can override
        /// the result to Lock.
        /// </summary>
        public QuestLevelState GetLevelState(QuestInfo questInfo, bool fromSummary = false)
        {
            QuestLevelState state = QuestLevelState.None;
            if (questInfo.IsPassLevel(Id))
            {
                state = QuestLevelState.Pass;
                if (!isTalentClassQuestLevelCondition(questInfo))
                {
                    state = QuestLevelState.Lock;
                }
            }
            else
            {
                int preLevelId = m_ConfActiveInfo.unlock;
                //摘要界面总关卡状态显示逻辑
                if (fromSummary)
                {
                    if (preLevelId <= 0)
                    {
                        state = QuestLevelState.Unlock;
                    }
                    else
                    {
                        state = QuestLevelState.Lock;
                    }
                    // In summary mode the level opens once any level in the prerequisite's stageSE
                    // group is passed, not just the exact prerequisite. Example: the prerequisite
                    // A shares a stageSE with B; if only B is passed, the result is still Unlock.
                    var preLevel = ConfActiveInfo.Get(preLevelId);
                    if (preLevel != null)
                    {
                        List<ConfActiveInfo> temp;
                        if (!activeInfoDic.ContainsKey(preLevel.stageSE))
                        {
                            var tempActiveList = new List<ConfActiveInfo>();
                            for (int i = 0; i < ConfActiveInfo.array.Count; i++)
                            {
                                if (ConfActiveInfo.array[i].stageSE == preLevel.stageSE)
                                {
                                    tempActiveList.Add(ConfActiveInfo.array[i]);
                                }
                            }
                            activeInfoDic.Add(preLevel.stageSE, tempActiveList);
                        }
                        temp = activeInfoDic[preLevel.stageSE];

                        for (int i = 0; i < temp.Count; i++)
                        {
                            if (questInfo.IsPassLevel(temp[i].sn))
                            {
                                state = QuestLevelState.Unlock;
                                break;
                            }
                        }
                    }
                }
                //关卡状态显示逻辑
                else
                {
                    // Example: unlock 0 gives Unlock, while unlock 1002 gives Lock until level
                    // 1002 is passed.
                    state = preLevelId <= 0 ? QuestLevelState.Unlock : QuestLevelState.Lock;
                    if (questInfo.IsPassLevel(preLevelId))
                    {
                        state = QuestLevelState.Unlock;
                        //新手活动等活动前期 要解锁事件前 不显示相应未解锁的关卡
                        if (questInfo.IsNewbieQuest && this.ActiveTime > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp)
                        {
                            state = QuestLevelState.Lock;
                        }
                    }
                    // Applied after the prerequisite check, so the talent gate wins even when the
                    // prerequisite is passed.
                    if (!isTalentClassQuestLevelCondition(questInfo))
                    {
                        state = QuestLevelState.Lock;
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// Returns false only for ActiveLevel quests at Level 7 whose row requires a higher level
        /// than the player's; in all other cases it returns true.
        /// </summary>
        public bool isTalentClassQuestLevelCondition(QuestInfo questInfo)
        {
            //历练7-1 天赋专精系统判定
            if (questInfo.MainType == QuestMainType.ActiveLevel && questInfo.Level == 7 && m_ConfActiveInfo != null &&
                m_ConfActiveInfo.needLevel > PlayerModel.Instance.Level)
            {
                return false;
            }
            return true;
        }
    }
}
