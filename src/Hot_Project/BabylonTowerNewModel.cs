/*
 * Keeps the state of the second tower mode from its SCNew* server messages and answers UI queries
 * about it, in the same way as BabylonTowerModel. It uses its own ranking and blessing
 * notification names, its own settlement queue type, and
 * BattleServerModel.SCNewBabylonTowerBattle. Main info fills the floor, score, rank, blessing,
 * box, passed stage and per-level score state and rebuilds skillCountDic. Blessing selection
 * replaces curBuffList and rebuilds the counts. Other differences are the floor4battle snapshot
 * taken by SetFloor4Battle, an error log for GameFreeze, GetImpactDesc shared by GetSkillTip, and
 * a select tip that also shows a gain when the current value is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hot_Project;
using UnityEngine;

namespace Hot_Project
{
    public class BabylonTowerNewModel : HotSingleton<BabylonTowerNewModel>
    {
        public List<int> curBuffList = new List<int>(); //所有的祝福Id
        public List<int> openedBoxList = new List<int>(); //所有已打开过的祝福宝箱
        public List<int> everyFloorScoreList = new List<int>(); //按关卡的顺序保存每层的分数 比如第一层为0，第二层为900
        public int selfRank;
        public int curFloor;
        /// <summary>
        /// Set only by SetFloor4Battle, which copies curFloor, so it keeps the floor as it stood at
        /// that call while curFloor moves on with later main info.
        /// </summary>
        public int floor4battle;
        public int curScore;

        private Dictionary<int, MonthLevelPassScore> m_BTLevelPassScoreDict =
            new Dictionary<int, MonthLevelPassScore>();

        private List<int> m_IsPassLevelIds = new List<int>();

        /// <summary>
        /// Returns 0 for an empty list or an index past the end; with [0, 900], index 1 gives 900.
        /// </summary>
        public int GetBTLevelScore(int index)
        {
            int score = 0;
            if (everyFloorScoreList.Count > 0)
            {
                if (index <= everyFloorScoreList.Count - 1)
                {
                    score = everyFloorScoreList[index];
                }
                else
                {
                    score = 0;
                }
            }
            else
            {
                score = 0;
            }

            return score;
        }

        public List<int> GetBlessList()
        {
            return curBuffList.Distinct().ToList();
        }

        public bool IsBTPassLevel(int id)
        {
            return m_IsPassLevelIds.Contains(id);
        }

        /// <summary>
        /// Pass wins first; otherwise an unlock id of 0 or less gives Unlock, and a positive one
        /// gives Lock unless that prerequisite level is in the passed list.
        /// </summary>
        public QuestLevelState GetLevelState(QuestLevelInfo questLevelInfo)
        {
            QuestLevelState state = QuestLevelState.None;
            if (IsBTPassLevel(questLevelInfo.Id))
            {
                state = QuestLevelState.Pass;
            }
            else
            {
                int lastId = questLevelInfo.ConfActiveInfo.unlock;
                state = (lastId <= 0) ? QuestLevelState.Unlock : QuestLevelState.Lock;
                if (IsBTPassLevel(lastId))
                {
                    state = QuestLevelState.Unlock;
                }
            }

            return state;
        }

        public int GetBTLevelTopScore(int levelId)
        {
            MonthLevelPassScore monthLevelPassScore = GetBTLevelPassScore(levelId);
            if (monthLevelPassScore != null)
            {
                return monthLevelPassScore.TopScore;
            }

            return 0;
        }

        public void SetBTLevelPassScore(int levelId, int score)
        {
            HotMsg.DStagePoint stagePoint = new HotMsg.DStagePoint();
            stagePoint.levelId = levelId;
            stagePoint.point = score;
            SetBTLevelPassScore(stagePoint);
        }

        /// <summary>
        /// The first score for a level creates the entry under its LevelId; repeats only call
        /// SetCurScore on the existing entry.
        /// </summary>
        private void SetBTLevelPassScore(HotMsg.DStagePoint stagePoint)
        {
            int levelID = stagePoint.levelId;
            if (!m_BTLevelPassScoreDict.ContainsKey(levelID))
            {
                var value = new MonthLevelPassScore();
                value.SetMonthLevelPassScore(stagePoint);
                m_BTLevelPassScoreDict.Add(value.LevelId, value);
            }
            else
            {
                m_BTLevelPassScoreDict[levelID].SetCurScore(stagePoint.point);
            }
        }

        public MonthLevelPassScore GetBTLevelPassScore(int levelId)
        {
            MonthLevelPassScore monthLevelPassScore = null;
            m_BTLevelPassScoreDict.TryGetValue(levelId, out monthLevelPassScore);
            return monthLevelPassScore;
        }


        /// <summary>
        /// Replaced by reference with the ranking message's own list.
        /// </summary>
        public List<HotMsg.DNewHumanBabelRankingInfo> mBTRankDataList = new List<HotMsg.DNewHumanBabelRankingInfo>();

        public void SCBTRanking(HotMsg.SCNewBabelRankInfo btRanking)
        {
            if (btRanking != null)
            {
                mBTRankDataList = btRanking.rankings;
                if (btRanking.selfRankSpecified == true)
                {
                    selfRank = btRanking.selfRank;
                }

                // Uses the New BT notification name, so only listeners for this mode react.
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateNewBTRank");
            }
        }

        public List<HotMsg.DNewRankRewardInfo> mBTRankRewardList = new List<HotMsg.DNewRankRewardInfo>();

        public void SCBTRankReward(HotMsg.SCNewRankReward rankReward)
        {
            mBTRankRewardList = rankReward.rankInfo;
        }

        /// <summary>
        /// Only a successful result changes state; the lists are taken from the message by
        /// reference, so later changes to them act on the message's lists.
        /// </summary>
        public void SCBabelTowerMainInfo(HotMsg.SCNewBabelTowerMainInfo towerInfo)
        {
            if (towerInfo.result)
            {
                curFloor = towerInfo.currFloor;
                curScore = towerInfo.score;
                selfRank = towerInfo.ranking;
                curBuffList = towerInfo.currBuff;
                openedBoxList = towerInfo.openedBox;
                m_IsPassLevelIds = towerInfo.stageSns;

                var points = towerInfo.floorScore;
                // Scores are cleared and replayed, so levels absent from this message drop out.
                m_BTLevelPassScoreDict.Clear();
                if (points != null)
                {
                    foreach (var item in towerInfo.floorScore)
                    {
                        SetBTLevelPassScore(item);
                    }
                }

                // Keeps skillCountDic in step with the curBuffList just assigned.
                GetZhufuSkillCountDic();
            }
            else
            {
                LogUtil.LogFormat("#BT# SCBabelTowerMainInfo : towerInfo.result===", towerInfo.errorCode);
            }
        }

        /// <summary>
        /// Same flow as the tower battle handler in BabylonTowerModel, except that the success path
        /// calls SCNewBabylonTowerBattle and that GameFreeze and unknown error codes are logged as
        /// errors.
        /// </summary>
        public void SCBabylonTowerBattle(HotMsg.SCNewBabelBattleStart btBattle)
        {
            if (btBattle != null)
            {
                if (btBattle.result)
                {
                    var cfgActiveInfo = ConfActiveInfo.Get(btBattle.info.levelId);
                    if (cfgActiveInfo != null)
                    {
                        int enterQuestData = cfgActiveInfo.enterQuestData;
                        LogUtil.LogFormat("#BT# 活动关卡首次进入打点:{0} {1}", btBattle.info.levelId, enterQuestData);
                        DataCollectionManager.Instance.EnterQuestCollection(enterQuestData, btBattle.info.levelId);
                        int attackQuestData = cfgActiveInfo.attackQuestData;
                        LogUtil.LogFormat("#BT# 活动关卡进入打点:{0} {1}", btBattle.info.levelId, attackQuestData);
                        DataCollectionManager.Instance.AttackQuestCollection(attackQuestData, btBattle.info.levelId);
                    }

                    // Called on every success, even when ConfActiveInfo has no entry for the
                    // level.
                    BattleServerModel.Instance.SCNewBabylonTowerBattle(btBattle);
                }
                else if (btBattle.errorCode == (int) HotMsg.BattleError.GameFreeze) //封号
                {
                    // Only logs; no dialog is shown and no window changes.
                    LogUtil.LogError("SCNewBabelBattleStart意料之外的错误,错误码:"+btBattle.errorCode);
                }
                else if (btBattle.errorCode ==
                         (int) HotMsg.BabelError.FloorError) //error_code=1 非当前打开层数的boss，无法进入战斗
                {
                    // A single-button dialog whose OK closes every window and jumps to the quest
                    // map; OpenError builds the same one below.
                    UnitySetParamBase param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                        InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                        OpenType = OpenTwiceNotarizeType.SingleNotarize,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            WindowManager.HideAllWindow();
                            NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                        }
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                else if (btBattle.errorCode == (int) HotMsg.BabelError.OpenError) //error_code=4 活动未开启
                {
                    UnitySetParamBase param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                        InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                        OpenType = OpenTwiceNotarizeType.SingleNotarize,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            WindowManager.HideAllWindow();
                            NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                        }
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                else
                {
                    // Any other code closes every window and jumps straight away, with no dialog.
                    LogUtil.LogErrorFormat("SCNewBabelBattleStart errorCode : {0}", btBattle.errorCode);
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                }
            }
        }

        /// <summary>
        /// On success the server's blessing list replaces the local one, the floor is appended to
        /// the opened boxes, the New BT listeners are notified and the counts are rebuilt.
        /// </summary>
        public void SCBabelSelectBuff(HotMsg.SCNewBabelSelectBuff babelSelectBuff)
        {
            if (babelSelectBuff.result)
            {
                curBuffList = babelSelectBuff.buffId;
                openedBoxList.Add(babelSelectBuff.floorId);
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateNewBTBlessList");
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateNewBTBlessBox");

                GetZhufuSkillCountDic();
            }
            else
            {
                LogUtil.LogFormat("SCBabelSelectBuff failed");
            }
        }

        public HotMsg.SCNewSendSettlementUI settlementInfo { get; set; }


        /// <summary>
        /// 战斗胜利
        /// </summary>
        public void SCSendSettlementUI(HotMsg.SCNewSendSettlementUI sendSettlementUI)
        {
            if (sendSettlementUI != null)
            {
                settlementInfo = sendSettlementUI;
                // Queued under SCSendSettlementUI_NEW_BT, which keeps it apart from the other
                // tower mode's settlements.
                MessageQueueManager.Instance.AddMessage(MessageQueueType.SCSendSettlementUI_NEW_BT,
                    false, sendSettlementUI);
            }
        }


        /// <summary>
        /// 通天塔祝福次数限制
        /// </summary>
        public Dictionary<int, int> buffLimitDic = new Dictionary<int, int>();

        /// <summary>
        /// 通天塔祝福次数限制
        /// </summary>
        public void SCTowerBuff(HotMsg.SCNewTowerBuff towerBuff)
        {
            if (towerBuff != null)
            {
                // Replaces every limit; each sn may occur only once, since Dictionary.Add throws
                // on a repeat.
                buffLimitDic.Clear();
                foreach (var item in towerBuff.towerBuff)
                {
                    buffLimitDic.Add(item.sn, item.times);
                }
            }
        }

        //根据祝福（buffId）取该祝福的限制次数上限，总共可以获得几个该祝福
        public int GetTowerBuffMax(int sn)
        {
            // An sn with no server limit gives 0.
            int bufferServerMax = 0;
            buffLimitDic.TryGetValue(sn, out bufferServerMax);
            return bufferServerMax;
        }

        /// <summary>
        /// Returns ids in ascending order together with their counts at the same positions; for
        /// example, [5, 5, 2] gives [2, 5] and [1, 2].
        /// </summary>
        public void GetZhufuSkill(out List<int> skillIdList, out List<int> skillLevelList)
        {
            skillIdList = skillCountDic.Keys.ToList();
            skillLevelList = new List<int>();
            skillIdList.Sort();
            foreach (var skillId in skillIdList)
            {
                skillLevelList.Add(skillCountDic[skillId]);
            }
        }

        //已主键ID缓存技能数量的Dictionary
        private Dictionary<int, int> skillCountDic = new Dictionary<int, int>();

        //通过该祝福获取Buff名字，效果描述、
        public void GetZhufuSkillCountDic()
        {
            // Each id's count is the number of times it appears in curBuffList.
            skillCountDic.Clear();
            foreach (var skillId in curBuffList)
            {
                if (skillCountDic.ContainsKey(skillId))
                {
                    skillCountDic[skillId]++;
                }
                else
                {
                    skillCountDic[skillId] = 1;
                }
            }
        }


        //显示飘字的时候
        public int GetZhufuSkillCountForTip(int skillId)
        {
            // A skill not held counts as level 1 for tips, while GetZhufuSkillCount gives 0 for
            // it.
            int level = 1;
            if (skillCountDic.ContainsKey(skillId))
            {
                level = skillCountDic[skillId];
            }

            return level;
        }

        public int GetZhufuSkillCount(int skillId)
        {
            int level = 0;
            skillCountDic.TryGetValue(skillId, out level);
            return level;
        }


        //清空重置通天塔数据
        public void ClearData()
        {
            // Empties the shared lists in place and zeroes the numbers.
            selfRank = 0;
            curFloor = 0;
            curScore = 0;
            curBuffList.Clear(); //所有的祝福Id
            openedBoxList.Clear(); //所有已打开过的祝福宝箱
            everyFloorScoreList.Clear(); //按关卡的顺序保存每层的分数 比如第一层为0，第二层为900
            m_BTLevelPassScoreDict.Clear();
            m_IsPassLevelIds.Clear();
            mBTRankDataList.Clear();
            mBTRankRewardList.Clear();
            buffLimitDic.Clear();
            skillCountDic.Clear();
        }

        /// <summary>
        /// Uses the first impact in impactFriend that has a config; its text, with the level's
        /// value as parameter when that value is non-zero, plus its icon, is returned, and an
        /// impact with no description gives an empty string.
        /// </summary>
        public string GetSkillBuffTip(int skillId, int level,out Sprite iconSprite)
        {
            iconSprite = null;
            var skillCfg = ConfSkill.Get(skillId);
            string Desc = "";
            if (skillCfg != null)
            {
                for (int d = 0; d < skillCfg.impactFriend.Length; d++)
                {
                    var impactCfg = ConfImpact.Get(skillCfg.impactFriend[d]);
                    if (impactCfg != null)
                    {
                        int tipValue = 0;

                        // A level below 1 keeps tipValue at 0, which selects the text with no
                        // parameter.
                        if (level >= 1)
                        {
                            // Level 1 reads entry 0; a value of |rate| is used when flat is 0,
                            // otherwise |flat|, so flat 0 with rate 30 gives 30.
                            int flat = impactCfg.num[level - 1];
                            int rate = impactCfg.rate[level - 1];

                            if (flat == 0 && rate != 0)
                            {
                                tipValue = Math.Abs(rate);
                            }
                            else if (flat == 0 && rate == 0)
                            {
                                tipValue = 0;
                            }
                            else
                            {
                                tipValue = Math.Abs(flat);
                            }
                        }


                        if (impactCfg.impactDes.Length > 0)
                        {
                            if (tipValue == 0)
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip);
                            }
                            else
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip, tipValue);
                            }
                            iconSprite = ReplaceAssetManager.LoadSprite(IconType.Tech, impactCfg.buffIcon);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return Desc;
        }

        /// <summary>
        /// Like the select tip in BabylonTowerModel, it computes the current and next values from
        /// the first impact that has a config, but it chooses between the plain text and the text
        /// with a gain parameter by a different rule.
        /// </summary>
        public string GetSelectSkillBuffTip(int skillId, int level, out Sprite iconSprite)
        {
            iconSprite = null;
            var skillCfg = ConfSkill.Get(skillId);
            string Desc = string.Empty;
            if (skillCfg != null)
            {
                for (int d = 0; d < skillCfg.impactFriend.Length; d++)
                {
                    var impactCfg = ConfImpact.Get(skillCfg.impactFriend[d]);
                    if (impactCfg != null)
                    {
                        int curValue;
                        if (level >= 1)
                        {
                            int flat = 0;
                            if (level <= impactCfg.num.Length)
                            {
                                flat = impactCfg.num[level - 1];
                            }

                            int rate = 0;
                            if (level <= impactCfg.rate.Length)
                            {
                                rate = impactCfg.rate[level - 1];
                            }

                            if (flat == 0 && rate != 0)
                            {
                                curValue = Math.Abs(rate);
                            }
                            else if (flat == 0 && rate == 0)
                            {
                                curValue = 0;
                            }
                            else
                            {
                                curValue = Math.Abs(flat);
                            }
                        }
                        else
                        {
                            curValue = 0;
                        }

                        int nextValue;
                        if (level >= 1)
                        {
                            int flat = 0;
                            // Past the last level the next value reads as 0, so the gain is
                            // clamped to 0.
                            if (level + 1 <= impactCfg.num.Length)
                            {
                                flat = impactCfg.num[level];
                            }

                            int rate = 0;
                            if (level + 1 <= impactCfg.rate.Length)
                            {
                                rate = impactCfg.rate[level];
                            }

                            if (flat == 0 && rate != 0)
                            {
                                nextValue = Math.Abs(rate);
                            }
                            else if (flat == 0 && rate == 0)
                            {
                                nextValue = 0;
                            }
                            else
                            {
                                nextValue = Math.Abs(flat);
                            }
                        }
                        else
                        {
                            nextValue = 0;
                        }

                        if (impactCfg.impactDes.Length > 0)
                        {
                            // The gain is worked out before the branch, so it affects which text
                            // is chosen.
                            int gain = nextValue - curValue;
                            if (gain < 0)
                            {
                                gain = 0;
                            }
                            
                            // Plain text is used only when there is neither a current value nor a
                            // gain. For example, a current value of 0 with a next value of 12
                            // gives gain 12 and the text with a parameter; at level 0 both are 0.
                            if (curValue == 0 && gain == 0)
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip);
                              
                            }
                            else
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip, gain);
                            }

                            if (string.IsNullOrEmpty(Desc))
                            {
                                LogUtil.LogInfo("#Erro# <color=#ff0000>展示的key:"+impactCfg.buffTip+"为空</color>");
                            }
                            iconSprite = ReplaceAssetManager.LoadSprite(IconType.Tech, impactCfg.buffIcon);
                            break;
                        }
                        else
                        {
                            LogUtil.LogInfo("#Erro# <color=#ff0000>impact表的impactDes字段长度为0</color>");
                            break;
                        }
                    }
                    else
                    {
                        // A missing impact config is logged and the loop moves on to the next id.
                        LogUtil.LogError("impact表不存在sn:" + skillCfg.impactFriend[d].ToString());
                    }
                }
            }

            return Desc;
        }

        /// <summary>
        /// An unknown skill gives an empty string. Each impact with a config assigns its own text
        /// to impactDesc, so the result is the text of the last such impact: an enemy impact when
        /// there is one, otherwise a friend impact.
        /// </summary>
        public string GetSkillTip(int skillId)
        {
            var skillCfg = ConfSkill.Get(skillId);
            if (skillCfg == null)
            {
                return "";
            }

            string impactDesc = "";
            for (int d = 0; d < skillCfg.impactFriend.Length; d++)
            {
                var impactCfg = ConfImpact.Get(skillCfg.impactFriend[d]);
                if (impactCfg != null)
                {
                    impactDesc = GetImpactDesc(impactCfg);
                }
            }

            // These three skill ids skip the enemy impacts, so their text comes from friend
            // impacts only.
            if (skillId != 10015 && skillId != 10016 && skillId != 10017)
            {
                for (int d = 0; d < skillCfg.impactEnemy.Length; d++)
                {
                    var impactCfg = ConfImpact.Get(skillCfg.impactEnemy[d]);
                    if (impactCfg != null)
                    {
                        impactDesc = GetImpactDesc(impactCfg);
                    }
                }
            }

            return impactDesc;
        }

        /// <summary>
        /// Gives one impact's description using the values at entry 0. The value is |rate| when
        /// flat is 0, otherwise |flat|; for example, flat 0 with rate -8 gives 8, which fills the
        /// text's parameter. An impact with no description text gives an empty string.
        /// </summary>
        public string GetImpactDesc(ConfImpact impact)
        {
            if (impact == null)
            {
                return string.Empty;
            }
            string desc = string.Empty;
            int tipValue = 0;
            int flat = impact.num[0];
            int rate = impact.rate[0];
            if (flat == 0 && rate != 0)
            {
                tipValue = Math.Abs(rate);
            }
            else if (flat == 0 && rate == 0)
            {
                tipValue = 0;
            }
            else
            {
                tipValue = Math.Abs(flat);
            }

            if (impact.impactDes.Length > 0)
            {
                // desc is always empty at this point, so a newline is never added here.
                if (desc.Length > 0)
                {
                    desc += "\n";
                }

                if (tipValue == 0)
                {
                    desc += LanguageManager.Instance.GetLanguageText(impact.impactDes);
                }
                else
                {
                    desc += LanguageManager.Instance.GetLanguageText(impact.impactDes, tipValue);
                }
            }

            return desc;
        }

        /// <summary>
        /// 获得通关（即可进入下层）的层数
        /// </summary>
        public int GetAllPassFloorCount()
        {
            // The number of passed stage ids from the last main info.
            return m_IsPassLevelIds.Count;
        }

        /// <summary>
        /// Call this before a battle starts if the floor being fought has to be remembered after
        /// later main info changes curFloor.
        /// </summary>
        public void SetFloor4Battle()
        {
            floor4battle = curFloor;
        }
    }
}
