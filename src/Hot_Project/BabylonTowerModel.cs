/*
 * Holds the client-side state of the tower mode, filled from server messages, and answers the UI's
 * questions about it. SCBabelTowerMainInfo sets the floor, score, rank, blessing list, opened
 * boxes, passed stage ids and per-level scores in one pass. SCBabelSelectBuff then replaces the
 * blessing list and records one more opened box. skillCountDic is derived from curBuffList and has
 * to be rebuilt through GetZhufuSkillCountDic whenever that list changes; both handlers do this.
 * Until main info arrives, queries such as GetLevelState, GetBTLevelTopScore and
 * GetZhufuSkillCount return their defaults. The tip builders read ConfSkill and ConfImpact to turn
 * a skill id and level into localized text and an icon, and ClearData empties the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hot_Project;
using UnityEngine;

namespace Hot_Project
{
    public class BabylonTowerModel : HotSingleton<BabylonTowerModel>
    {

        /// <summary>
        /// An id may appear more than once here; GetZhufuSkillCountDic turns the repeats into
        /// per-id counts and GetBlessList drops them.
        /// </summary>
        public List<int> curBuffList = new List<int>(); //所有的祝福Id
        /// <summary>
        /// Replaced by the server list on main info, then grows by one floor id for each successful
        /// blessing selection.
        /// </summary>
        public List<int> openedBoxList = new List<int>(); //所有已打开过的祝福宝箱
        public List<int> everyFloorScoreList = new List<int>(); //按关卡的顺序保存每层的分数 比如第一层为0，第二层为900
        /// <summary>
        /// Written by main info and also by a ranking message, but only when that message flags
        /// selfRank as specified.
        /// </summary>
        public int selfRank;
        public int curFloor;
        public int curScore;

        /// <summary>
        /// Keyed by level id; rebuilt from the floorScore entries on every successful main info,
        /// and also fed by the public SetBTLevelPassScore.
        /// </summary>
        private Dictionary<int, MonthLevelPassScore> m_BTLevelPassScoreDict =
            new Dictionary<int, MonthLevelPassScore>();

        /// <summary>
        /// Replaced as a whole by stageSns on main info; IsBTPassLevel, GetLevelState and
        /// GetAllPassFloorCount all read from it.
        /// </summary>
        private List<int> m_IsPassLevelIds = new List<int>();

        /// <summary>
        /// Returns 0 when the list is empty or the index is past the end; with a list of [0, 900],
        /// index 1 gives 900 and index 2 gives 0.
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
        /// The passed check comes first, so a passed level reports Pass whatever its prerequisite;
        /// otherwise the state depends on the prerequisite level named in the config.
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
                // An unlock id of 0 or less means the level has no prerequisite and starts as
                // Unlock; any positive id starts it as Lock.
                int lastId = questLevelInfo.ConfActiveInfo.unlock;
                state = (lastId <= 0) ? QuestLevelState.Unlock : QuestLevelState.Lock;
                // A passed prerequisite turns Lock into Unlock; for example, with unlock = 101 and
                // 101 in the passed list, the level is Unlock.
                if (IsBTPassLevel(lastId))
                {
                    state = QuestLevelState.Unlock;
                }
            }

            return state;
        }

        /// <summary>
        /// Returns 0 for a level that has no stored score entry.
        /// </summary>
        public int GetBTLevelTopScore(int levelId)
        {
            MonthLevelPassScore monthLevelPassScore = GetBTLevelPassScore(levelId);
            if (monthLevelPassScore != null)
            {
                return monthLevelPassScore.TopScore;
            }

            return 0;
        }

        /// <summary>
        /// Wraps the pair in a DStagePoint so that local updates take the same path as the entries
        /// from the server's floorScore.
        /// </summary>
        public void SetBTLevelPassScore(int levelId, int score)
        {
            HotMsg.DStagePoint stagePoint = new HotMsg.DStagePoint();
            stagePoint.levelId = levelId;
            stagePoint.point = score;
            SetBTLevelPassScore(stagePoint);
        }

        private void SetBTLevelPassScore(HotMsg.DStagePoint stagePoint)
        {
            int levelID = stagePoint.levelId;
            // The first score for a level creates the entry, keyed by the LevelId it carries after
            // SetMonthLevelPassScore; later scores only go through SetCurScore on that entry.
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

        /// <summary>
        /// Returns null when the level has no entry; GetBTLevelTopScore turns that null into 0.
        /// </summary>
        public MonthLevelPassScore GetBTLevelPassScore(int levelId)
        {
            MonthLevelPassScore monthLevelPassScore = null;
            m_BTLevelPassScoreDict.TryGetValue(levelId, out monthLevelPassScore);
            return monthLevelPassScore;
        }


        public List<HotMsg.DHumanBabelRankingInfo> mBTRankDataList = new List<HotMsg.DHumanBabelRankingInfo>();

        public void SCBTRanking(HotMsg.SCBabelRankInfo btRanking)
        {
            if (btRanking != null)
            {
                // Keeps a reference to the message's own list rather than a copy.
                mBTRankDataList = btRanking.rankings;
                // When the flag is false, selfRank keeps its earlier value from main info or a
                // previous ranking message.
                if (btRanking.selfRankSpecified == true)
                {
                    selfRank = btRanking.selfRank;
                }

                // Sent only after the list and rank are stored, so listeners read the new values.
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateBTRank");
            }
        }

        public List<HotMsg.DRankRewardInfo> mBTRankRewardList = new List<HotMsg.DRankRewardInfo>();

        public void SCBTRankReward(HotMsg.SCRankReward rankReward)
        {
            mBTRankRewardList = rankReward.rankInfo;
        }

        /// <summary>
        /// State changes only when result is true; a failed message is logged and every field is
        /// left as it was.
        /// </summary>
        public void SCBabelTowerMainInfo(HotMsg.SCBabelTowerMainInfo towerInfo)
        {
            if (towerInfo.result)
            {
                curFloor = towerInfo.currFloor;
                curScore = towerInfo.score;
                selfRank = towerInfo.ranking;
                // These are reference assignments, so the model works on the message's own lists;
                // the later openedBoxList.Add and ClearData act on those same list objects.
                curBuffList = towerInfo.currBuff;
                openedBoxList = towerInfo.openedBox;
                m_IsPassLevelIds = towerInfo.stageSns;

                var points = towerInfo.floorScore;
                // Clearing before the replay means a level missing from this message loses its old
                // score instead of keeping it.
                m_BTLevelPassScoreDict.Clear();
                if (points != null)
                {
                    foreach (var item in towerInfo.floorScore)
                    {
                        SetBTLevelPassScore(item);
                    }
                }

                // curBuffList was just replaced, so the skill counts are rebuilt here to stay in
                // step with it.
                GetZhufuSkillCountDic();
            }
            else
            {
                LogUtil.LogFormat("#BT# SCBabelTowerMainInfo : towerInfo.result===", towerInfo.errorCode);
            }
        }

        /// <summary>
        /// A null message is ignored. On success the analytics events are recorded and the battle
        /// is handed on. The GameFreeze error does nothing in this method. FloorError and OpenError
        /// show a dialog, and any other error code returns straight to the quest map.
        /// </summary>
        public void SCBabylonTowerBattle(HotMsg.SCBabelBattleStart btBattle)
        {
            if (btBattle != null)
            {
                if (btBattle.result)
                {
                    // The config is used only for the two analytics calls; the battle is still
                    // handed on when it is null.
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

                    // Called only after the analytics, and on every successful start.
                    BattleServerModel.Instance.SCBabylonTowerBattle(btBattle);
                }
                else if (btBattle.errorCode == (int) HotMsg.BattleError.GameFreeze) //封号
                {
                }
                else if (btBattle.errorCode ==
                         (int) HotMsg.BabelError.FloorError) //error_code=1 非当前打开层数的boss，无法进入战斗
                {
                    // The dialog has a single button, and the jump to the quest map happens only
                    // when OK is pressed; the OpenError branch below builds the same dialog with
                    // the same texts.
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
                    // Unlike the two dialog cases, this closes every window and jumps at once,
                    // without asking the player.
                    LogUtil.LogFormat("SCBabylonTowerBattle errorCode : {0}", btBattle.errorCode);
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                }
            }
        }

        /// <summary>
        /// On success the server's blessing list replaces the local one and the chosen floor is
        /// recorded as opened; on failure nothing changes apart from a log line.
        /// </summary>
        public void SCBabelSelectBuff(HotMsg.SCBabelSelectBuff babelSelectBuff)
        {
            if (babelSelectBuff.result)
            {
                curBuffList = babelSelectBuff.buffId;
                // This appends to whichever list object openedBoxList holds, which after main info
                // is the list from that message.
                openedBoxList.Add(babelSelectBuff.floorId);
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateBTBlessList");
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateBTBlessBox");
                
                // Rebuilt after the replacement so that the counts match the new blessing list.
                GetZhufuSkillCountDic();
            }
            else
            {
                LogUtil.LogFormat("SCBabelSelectBuff failed");
            }
        }

        /// <summary>
        /// Holds the last non-null settlement message until a later one replaces it.
        /// </summary>
        public HotMsg.SCSendSettlementUI settlementInfo { get; set; }


        /// <summary>
        /// 战斗胜利
        /// </summary>
        public void SCSendSettlementUI(HotMsg.SCSendSettlementUI sendSettlementUI)
        {
            if (sendSettlementUI != null)
            {
                settlementInfo = sendSettlementUI;
                // The result is queued under SCSendSettlementUI_BT rather than shown directly, so
                // whatever handles that queue type decides when it appears.
                MessageQueueManager.Instance.AddMessage(MessageQueueType.SCSendSettlementUI_BT,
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
        public void SCTowerBuff(HotMsg.SCTowerBuff towerBuff)
        {
            if (towerBuff != null)
            {
                // The old limits are dropped first, so blessings missing from this message get no
                // limit; sn values must be distinct, because Dictionary.Add throws on a repeated
                // key.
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
            // TryGetValue leaves 0 for an sn the server sent no limit for.
            int bufferServerMax = 0;
            buffLimitDic.TryGetValue(sn, out bufferServerMax);
            return bufferServerMax;
        }

        /// <summary>
        /// Gives two parallel lists. For example, a blessing list of [7, 3, 7] counts to {7:2,
        /// 3:1}, which yields ids [3, 7] and levels [1, 2].
        /// </summary>
        public void GetZhufuSkill(out List<int> skillIdList, out List<int> skillLevelList)
        {
            skillIdList = skillCountDic.Keys.ToList();
            skillLevelList = new List<int>();
            // Sorting happens before the levels are filled, so position i in both lists refers to
            // the same skill.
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
            // Counts each occurrence of an id in curBuffList, and that count is the skill's level;
            // an empty blessing list leaves the dictionary empty.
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
            // Defaults to 1 rather than 0, so a tip for a skill not yet held still shows the
            // level-1 text.
            int level = 1;
            if (skillCountDic.ContainsKey(skillId))
            {
                level = skillCountDic[skillId];
            }

            return level;
        }

        public int GetZhufuSkillCount(int skillId)
        {
            // Returns 0 for a skill not held, unlike GetZhufuSkillCountForTip.
            int level = 0;
            skillCountDic.TryGetValue(skillId, out level);
            return level;
        }


        //清空重置通天塔数据
        public void ClearData()
        {
            // Resets the numbers and empties every list and dictionary in place; the list objects
            // are kept rather than replaced.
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
        /// Gives the tip text of a skill at a given level together with its icon. It takes the
        /// first impact in impactFriend that has a config, and the loop ends there whether or not
        /// that impact has description text. An unknown skill returns an empty string and a null
        /// sprite.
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

                        // A level below 1 leaves tipValue at 0, which selects the text with no
                        // parameter.
                        if (level >= 1)
                        {
                            // Level counts from 1, so level 1 reads entry 0 of the num and rate
                            // arrays.
                            int flat = impactCfg.num[level - 1];
                            int rate = impactCfg.rate[level - 1];

                            // A flat value of 0 means the rate is shown; any non-zero flat value
                            // wins. For example, flat 0 with rate -15 gives 15, and flat -20 with
                            // rate 5 gives 20.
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


                        // An impact with no description ends the loop with no text and no icon, so
                        // the method returns an empty string.
                        if (impactCfg.impactDes.Length > 0)
                        {
                            if (tipValue == 0)
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip);
                            }
                            else
                            {
                                // Only a non-zero value is passed as a parameter to the localized
                                // text.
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
        /// Shows how much the next level adds. The current and next values are read from the first
        /// impact in impactFriend that has a config, and the gain between them fills the text.
        /// Impacts with no config are logged and skipped, and the loop ends at the first one found.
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
                            // Levels past the end of an array read as 0 here instead of indexing
                            // out of range.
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
                            // The next level's values sit at index level; at the last level the
                            // bounds check fails and nextValue stays 0.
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
                            // When the current value is 0, the text has no parameter, even if the
                            // next level would add something.
                            if (curValue == 0)
                            {
                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip);
                              
                            }
                            else
                            {
                                // The gain is the next value minus the current one, floored at 0.
                                // For example, num = [10, 25, 40] at level 1 gives 25 - 10 = 15;
                                // at level 3 it gives 0 - 40, which is clamped to 0.
                                int gain = nextValue - curValue;
                                if (gain < 0)
                                {
                                    gain = 0;
                                }

                                Desc = LanguageManager.Instance.GetLanguageText(impactCfg.buffTip, gain);
                            }

                            // The text is still returned and the icon still loaded when the lookup
                            // comes back empty; this only logs the key.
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
                        // A missing impact config does not end the loop, so the next impact id is
                        // tried.
                        LogUtil.LogError("impact表不存在sn:" + skillCfg.impactFriend[d].ToString());
                    }
                }
            }

            return Desc;
        }

        /// <summary>
        /// Builds the full description from every friend impact, and then from every enemy impact,
        /// using the values at entry 0 whatever the level. Impacts that have no description text
        /// are skipped.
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
                    int tipValue = 0;
                    int flat = impactCfg.num[0];
                    int rate = impactCfg.rate[0];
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

                    if (impactCfg.impactDes.Length > 0)
                    {
                        // A newline goes in only between parts, so the result never starts with
                        // one.
                        if (impactDesc.Length > 0)
                        {
                            impactDesc += "\n";
                        }

                        if (tipValue == 0)
                        {
                            impactDesc += LanguageManager.Instance.GetLanguageText(impactCfg.impactDes);
                        }
                        else
                        {
                            impactDesc += LanguageManager.Instance.GetLanguageText(impactCfg.impactDes, tipValue);
                        }
                    }
                }
            }

            // These three skill ids get only their friend impact descriptions.
            if (skillId != 10015 && skillId != 10016 && skillId != 10017)
            {
                for (int d = 0; d < skillCfg.impactEnemy.Length; d++)
                {
                    var impactCfg = ConfImpact.Get(skillCfg.impactEnemy[d]);
                    if (impactCfg != null)
                    {
                        int tipValue = 0;
                        int flat = impactCfg.num[0];
                        int rate = impactCfg.rate[0];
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

                        if (impactCfg.impactDes.Length > 0)
                        {
                            if (impactDesc.Length > 0)
                            {
                                impactDesc += "\n";
                            }

                            if (tipValue == 0)
                            {
                                impactDesc += LanguageManager.Instance.GetLanguageText(impactCfg.impactDes);
                            }
                            else
                            {
                                impactDesc += LanguageManager.Instance.GetLanguageText(impactCfg.impactDes, tipValue);
                            }
                        }
                    }
                }
            }

            return impactDesc;
        }

        /// <summary>
        /// 获得通关（即可进入下层）的层数
        /// </summary>
        public int GetAllPassFloorCount()
        {
            // Counts the entries of the passed stage id list taken from the last main info.
            return m_IsPassLevelIds.Count;
        }
    }
}
