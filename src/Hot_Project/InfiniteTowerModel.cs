/*
 * Holds the client-side state of the endless tower mode as a hot singleton: the level list,
 * current floor, rank, energy, per-floor rewards and five-seat helper (assist) floors. The init
 * packet builds everything: it walks the configured levels in order and stops at the first one
 * whose unlock time has not passed or cannot be parsed. It creates a reward entry for each level
 * it reaches and an assist entry for each of those levels that has an assist ID. Update packets
 * then patch floor, energy, reward flags and seat occupants, announcing each change through
 * NotificationManager. Request methods only send messages, and the reward list, assist list and
 * assist dictionary exist only after the init packet has been handled.
 */
using DG.Tweening;
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DRankingInfo = HotMsg.DRankingInfo;

namespace Hot_Project
{
    /// <summary>
    /// Shared state for the tower screens; most getters read lists that
    /// OnSCGetInfiniteTowerInfoInit creates, so they must not be called before that packet is
    /// handled.
    /// </summary>
    public class InfiniteTowerModel : HotSingleton<InfiniteTowerModel>
    {
        /// <summary>
        /// Becomes true on the first init packet and never goes back to false; IsOpen and
        /// UpdateInfiniteTowerAssistHero return early while it is false.
        /// </summary>
        public bool hasInit { get; private set; }

        public string GetName()
        {
            return LanguageManager.Instance.GetLanguageText("infinite_tower_enter_name");
        }

        #region DATA

        #region INIT
        private const int InfiniteTowerLevelInfoType = 90000;  // 无尽之塔关卡类型
        /// <summary>
        /// Highest level Index whose unlock time has passed, or that has no unlock time. It only
        /// grows through SetInfiniteTowerCurrentMaxOpenFloorCount and is not reset when a new init
        /// packet arrives, so it caps curFloor and the open reward, level and assist counts.
        /// </summary>
        private int currentMaxOpenFloorCount = 0;
        /// <summary>
        /// Index of the last cleared level, derived from the server's stage ID and capped at the
        /// open floor count; 0 means nothing cleared. It is also used as a position in
        /// levelInfoList by the team lookups.
        /// </summary>
        public int curFloor;                                   // 当前层数
        public int selfRank;                                   // 玩家自己的排名
        public int energy;                                     // 活动次数能量

        public List<QuestLevelInfo> levelInfoList;             // 关卡数据
        public InfiniteTowerRankingInfo selfRankingInfo;       // 玩家个人的排行榜信息

        /// <summary>
        /// Assist floors in the same order as levelInfoList. Several scans stop early on the first
        /// larger floor, so they rely on this order.
        /// </summary>
        public List<InfiniteTowerAssistData> assistDataList;     // 助战数据
        /// <summary>
        /// One entry per level reached by the init loop, in level order; the list position is the
        /// index that the reward request and getters take.
        /// </summary>
        private List<InfiniteTowerRewardInfo> m_RewardList;      // 奖励数据
        /// <summary>
        /// Same assist entries as assistDataList, keyed by the configured assist ID so that server
        /// seat messages can find their floor.
        /// </summary>
        private Dictionary<int, InfiniteTowerAssistData> m_InfiniteTowerAssistDataDict; // 助战层数据

        // 初始数据包
        public void OnSCGetInfiniteTowerInfoInit(SCGetInfiniteTowerInfoInit data)
        {
            // Logs the packet arrival, then rebuilds all tower state from scratch except
            // currentMaxOpenFloorCount.
            HotLogUtil.Log("OnSCGetInfiniteTowerInfoInit");

            hasInit = true;

            // Levels come from the quest map model filtered by the tower level type; the loop
            // below treats their order as floor order.
            levelInfoList = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfos(InfiniteTowerLevelInfoType);
            selfRank = data.rank;
            energy = data.energe;
            // The hero sets are cleared before the seats are rebuilt, because
            // SetInfiniteTowerAssistHero skips any hero ID still present in m_AssistHeroHashSet.
            m_AssistHeroHashSet.Clear();
            m_InfiniteTowerAssistHeroFloorDic.Clear();

            assistDataList = new List<InfiniteTowerAssistData>();
            m_RewardList = new List<InfiniteTowerRewardInfo>();
            m_InfiniteTowerAssistDataDict = new Dictionary<int, InfiniteTowerAssistData>();

            // 遍历所有关卡
            for (int i = 0; i < levelInfoList.Count; i++)
            {
                QuestLevelInfo levelInfo = levelInfoList[i];
                int levelIndex = levelInfo.Index;
                int levelId = levelInfo.Id;

                // A level with no unlock time counts as open at once; otherwise the time string is
                // parsed and compared with server time.
                string unlockTime = levelInfo.ConfActiveInfo.unlockTime;
                if (!string.IsNullOrEmpty(unlockTime))
                {
                    // 获取最大可看关数
                    try
                    {
                        // Convert.ToDateTime throws on an unparsable string. The catch below logs
                        // it and stops the loop, so a bad entry hides that level and every level
                        // after it.
                        DateTime time = Convert.ToDateTime(unlockTime);
                        if (Singleton<PlayerInfoModel>.Instance.ServerTime < time)
                        {
                            // Leaving the loop here means this level and all later ones get no
                            // reward entry and no assist entry, not just a higher floor cap. This
                            // matches the intent only if unlock times rise with the level order.
                            break;
                        }

                        // Raises the open floor cap to this level's Index; it never lowers it.
                        SetInfiniteTowerCurrentMaxOpenFloorCount(levelIndex);
                    }
                    catch (Exception)
                    {
                        LogUtil.LogErrorFormat("ConfActiveInfo表中level{0}的关卡开启时间{1}配错了！", levelInfo.ConfActiveInfo.sn, levelInfo.ConfActiveInfo.unlockTime);
                        break;
                    }
                }
                else
                {
                    SetInfiniteTowerCurrentMaxOpenFloorCount(levelIndex);
                }

                // 获取奖励数据
                InfiniteTowerRewardInfo infiniteTowerRewardInfo = new InfiniteTowerRewardInfo();
                infiniteTowerRewardInfo.floor = levelIndex;
                infiniteTowerRewardInfo.levelId = levelId;
                infiniteTowerRewardInfo.rewardId = levelInfo.ConfActiveInfo.rewardID;
                // A reward is claimable only if the server listed this level's ID in rewardIds.
                // The flag is refreshed later by the update packet.
                infiniteTowerRewardInfo.canClaim = data.rewardIds.Contains(levelId);
                infiniteTowerRewardInfo.reward = HotGiftModel.GetDropInfoFromLocal(levelInfo.ConfActiveInfo.rewardID);
                m_RewardList.Add(infiniteTowerRewardInfo);

                // 获取助战数据
                if (levelInfo.ConfActiveInfo.assistID > 0)
                {
                    // Each assist level gets a fresh set of five empty seats; occupants are filled
                    // in from the init packet's hero list after the loop.
                    InfiniteTowerAssistData infiniteTowerAssistData = CreateInfiniteTowerAssistData(levelIndex, levelInfo.ConfActiveInfo.assistID);
                    assistDataList.Add(infiniteTowerAssistData);
                    // Dictionary.Add throws if two levels share the same assist ID, which would
                    // abort the rest of init.
                    m_InfiniteTowerAssistDataDict.Add(levelInfo.ConfActiveInfo.assistID, infiniteTowerAssistData);
                }
            }

            // Every helper hero in the init packet is read; entries whose assist ID is not among
            // the open helper floors are skipped by SetInfiniteTowerAssistHero.
            for (int i = 0; i < data.assistHeros.Count; i++)
            {
                DAssistHero item = data.assistHeros[i];
                if (item != null)
                {
                    SetInfiniteTowerAssistHero(item);
                }
            }

            // Example: if the stage ID matches a level with Index 12 but only 10 floors are open,
            // curFloor becomes 10; an unknown or zero stage ID gives 0.
            curFloor = Mathf.Min(currentMaxOpenFloorCount, ConvertStageSnToFloor(data.stageSn));
        }

        // 更新数据包
        public void OnSCGetInfiniteTowerInfoUpdate(SCGetInfiniteTowerInfoUpdate data)
        {
            HotLogUtil.Log("OnSCGetInfiniteTowerInfoUpdate");

            // Each optional field is applied only when its Specified flag is set, so an absent
            // field leaves the stored value unchanged.
            if (data.stageSnSpecified)
            {
                // Same clamp as in init, using the cap that init computed.
                curFloor = Mathf.Min(currentMaxOpenFloorCount ,ConvertStageSnToFloor(data.stageSn));
            }

            if (data.energeSpecified)
            {
                energy = data.energe;
                NotificationManager.Instance.Notify("ApplicationCMD_InfiniteTowerEnergyUpdate");
            }

            // When the reward list is flagged for update, rewardIds is treated as the complete set
            // of claimable level IDs, and every entry's flag is overwritten.
            if (data.updateRewardSpecified && data.updateReward)
            {
                for (int i = 0; i < m_RewardList.Count; i++)
                {
                    InfiniteTowerRewardInfo rewardInfo = m_RewardList[i];
                    rewardInfo.canClaim = data.rewardIds.Contains(rewardInfo.levelId);
                }
                NotificationManager.Instance.Notify("ApplicationCMD_InfiniteTowerRewardInfoUpdate");
            }

            bool isAssistHeroChange = false;
            // Deletions are applied before additions. A hero moved between seats in one packet
            // must leave m_AssistHeroHashSet first, or SetInfiniteTowerAssistHero would skip it as
            // already seated.
            List<DAssistHero> assistHeroDel = data.assistHeroDel;
            if (assistHeroDel != null && assistHeroDel.Count > 0)
            {
                isAssistHeroChange = true;
                for (int i = 0; i < assistHeroDel.Count; i++)
                {
                    DAssistHero item = assistHeroDel[i];
                    if (item != null)
                    {
                        RemoveInfiniteTowerAssistHero(item);
                    }
                }
            }

            List<DAssistHero> assistHeroAdd = data.assistHeroAdd;
            if (assistHeroAdd != null && assistHeroAdd.Count > 0)
            {
                isAssistHeroChange = true;
                for (int i = 0; i < assistHeroAdd.Count; i++)
                {
                    DAssistHero item = assistHeroAdd[i];
                    if (item != null)
                    {
                        SetInfiniteTowerAssistHero(item);
                    }
                }
            }

            // Listeners get one notification per packet, however many seats changed.
            if (isAssistHeroChange)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_UpdateInfiniteTowerAssistHero");
            }
        }
        #endregion

        #region REWARD
        /// <summary>
        /// Takes a position in m_RewardList, not a floor or level ID. Out-of-range positions and
        /// entries not marked claimable send nothing.
        /// </summary>
        public void RequestObtainStageReward(int index)
        {
            if (index < 0 || index >= m_RewardList.Count)
            {
                return;
            }

            InfiniteTowerRewardInfo rewardInfo = m_RewardList[index];
            if (rewardInfo == null || !rewardInfo.canClaim)
            {
                return;
            }

            CSObtainStageReward req = new CSObtainStageReward();
            // The server's reward ID field carries the level ID of the reward entry.
            req.rewardId = rewardInfo.levelId;
            HotNet.Send(req);
        }

        /// <summary>
        /// A nonzero result is dropped silently. On success the drop is shown in a window, and
        /// canClaim is not changed here.
        /// </summary>
        public void OnSCObtainStageReward(SCObtainStageReward data)
        {
            int resultCode = data.resultCode;
            if (resultCode != 0)
            {
                return;
            }

            string titleText = LanguageManager.Instance.GetLanguageText("ui_infinite_tower_rewards_level_reward_title");
            string subTitle = LanguageManager.Instance.GetLanguageText("ui_infinite_tower_rewards_level_reward_desc");

            WindowManager.ShowWindow(WindowID.Window_ChapterBoxGetRewardScript, new Window_ChapterBoxGetRewardScript.Param()
            {
                FromType = FromType.InfiniteTowerRewards,
                TitleText = titleText,
                SubTitleText = subTitle,
                DDropInfo = MsgUtil.ConvertToMain<msg.DDropInfo>(data.dropInfo),
                Ok = delegate ()
                {
                    // Listeners refresh rewards only after the player dismisses the window.
                    NotificationManager.Instance.Notify("ApplicationCMD_InfiniteTowerRewardInfoUpdate");
                }
            });
        }
        #endregion

        #region ASSIST
        /// <summary>
        /// Asks the server to place heroId in a seat. The local seat is not changed here; it
        /// changes only when a packet reaches SetInfiniteTowerAssistHero.
        /// </summary>
        public void RequestSetAssist(InfiniteTowerAssistSeatItemData seatItemData, int heroId)
        {
            if (seatItemData == null)
            {
                return;
            }

            CSSetAssist req = new CSSetAssist
            {
                assistId = seatItemData.assistID,
                pos = seatItemData.index + 1,
                heroId = heroId,
            };
            HotNet.Send(req);
        }

        /// <summary>
        /// Only checks the result code; seat state is updated through the update packet's add and
        /// delete lists.
        /// </summary>
        public void OnSCSetAssist(SCSetAssist data)
        {
            int resultCode = data.resultCode;
            if (resultCode != 0)
            {
                return;
            }
        }

        /// <summary>
        /// An empty seat sends nothing. The request names only the hero, not the seat or floor.
        /// </summary>
        public void RequestDownAssist(InfiniteTowerAssistSeatItemData seatItemData)
        {
            if (seatItemData == null || seatItemData.heroData == null)
            {
                return;
            }

            CSDownAssist req = new CSDownAssist();
            req.heroId = seatItemData.heroData.ID;
            HotNet.Send(req);
        }

        public void OnSCDownAssist(SCDownAssist data)
        {
            int resultCode = data.resultCode;
            if (resultCode != 0)
            {
                return;
            }
        }
        #endregion

        #region BATTLE
        public void RequestInfiniteTowerBattleStart()
        {
            CSInfiniteTowerBattleStart req = new CSInfiniteTowerBattleStart();
            // The battle server model supplies the identifier for this battle request, and the
            // request is logged as JSON before sending.
            req.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
            LogUtil.LogFormat("CSInfiniteTowerBattleStart:{0}", LitJson.JsonMapper.ToJson(req));
            HotNet.Send(req);
        }

        public void OnSCInfiniteTowerBattleStart(SCInfiniteTowerBattleStart data)
        {
            if (data != null)
            {
                if (data.result)
                {
                    #region 活动關卡首次進關卡打点
                    // When result is true, info is read without a null check, and its level ID
                    // selects the ConfActiveInfo row used for the two tracking events.
                    int levelId = data.info.levelId;
                    ConfActiveInfo levelInfo = ConfActiveInfo.Get(levelId);
                    if (levelInfo != null)
                    {
                        int firstQuestCollectionId = levelInfo.enterQuestData;
                        LogUtil.LogFormat("#InfiniteTower# 活动关卡首次进入打点:{0} {1}", levelId, firstQuestCollectionId);
                        Singleton<DataCollectionManager>.Instance.EnterQuestCollection(firstQuestCollectionId, levelId);

                        int questCollectionId = levelInfo.attackQuestData;
                        LogUtil.LogFormat("#InfiniteTower# 活动关卡进入打点:{0} {1}", levelId, questCollectionId);
                        Singleton<DataCollectionManager>.Instance.AttackQuestCollection(questCollectionId, levelId);
                    }
                    #endregion
                    // Battle setup is handed to the battle server model only after both tracking
                    // events have been recorded.
                    HotSingleton<BattleServerModel>.Instance.SCInfiniteTowerBattleStart(data);
                }
                else
                {
                    // Error code 10 is only logged, and the player stays on the current screen.
                    if (data.errorCode == 10)
                    {
                        LogUtil.LogError("SCInfiniteTowerBattleStart意料之外的错误,错误码:" + data.errorCode);
                    }
                    else if (data.errorCode == 1 || data.errorCode == 4)
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                        {
                            TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                            InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                            OpenType = OpenTwiceNotarizeType.Single,
                            OKID = "UI_Window_HeroLevelUpResult_04",
                            OK = delegate ()
                            {
                                WindowManager.HideAllWindow();
                                NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                            },
                        });
                    }
                    else
                    {
                        // Any other error logs and leaves for the quest map at once, with no
                        // dialog.
                        LogUtil.LogErrorFormat("SCInfiniteTowerBattleStart errorCode : {0}", data.errorCode);
                        WindowManager.HideAllWindow();
                        NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                    }
                }
            }
        }
        #endregion

        #region RANKING
        /// <summary>
        /// Replaced completely on each ranking response; the list object itself is reused, so
        /// holders of the returned reference see the new rows.
        /// </summary>
        private List<InfiniteTowerRankingInfo> m_RankingInfoList = new List<InfiniteTowerRankingInfo>(); // 服务器返回的排行榜数据列表

        public void RequestGetMyInfiniteTowerRank()
        {
            CSGetMyInfiniteTowerRank req = new CSGetMyInfiniteTowerRank();
            HotNet.Send(req);
        }

        public void OnSCGetMyInfiniteTowerRank(SCGetMyInfiniteTowerRank data)
        {
            // Updates only the player's own rank; the ranking list is left as it is.
            selfRank = data.rank;
            NotificationManager.Instance.Notify("ApplicationCMD_InfiniteTowerRankingInfoUpdate");
        }

        // 请求排行榜信息
        public void RequestGetInfiniteTowerRankInfo()
        {
            CSGetInfiniteTowerRankInfo req = new CSGetInfiniteTowerRankInfo();
            HotNet.Send(req);
        }

        // 接收排行榜信息
        public void OnSCGetInfiniteTowerRankInfo(SCGetInfiniteTowerRankInfo data)
        {
            // The server's rank for the player is stored before the list is rebuilt, so
            // selfRankingInfo below uses the fresh value.
            selfRank = data.myRank;
            m_RankingInfoList.Clear();
            for (int i = 0; i < data.rankings.Count; i++)
            {
                DRankingInfo item = data.rankings[i];
                m_RankingInfoList.Add(new InfiniteTowerRankingInfo
                {
                    id = item.id,
                    name = item.name,
                    level = item.level,
                    icon = item.icon,
                    avatarInfo = item.avatarInfo,
                    ranking = item.ranking,
                    score = item.score,
                });
            }

            // The player's own row is built locally from the player models rather than taken from
            // the server list, with curFloor as its score.
            selfRankingInfo = new InfiniteTowerRankingInfo();
            selfRankingInfo.id = PlayerModel.Instance.ID;
            selfRankingInfo.name = PlayerModel.Instance.Name;
            selfRankingInfo.level = PlayerModel.Instance.Level;
            selfRankingInfo.icon = PlayerModel.Instance.ImageId;
            selfRankingInfo.avatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo;
            selfRankingInfo.ranking = selfRank;
            selfRankingInfo.score = curFloor;

            NotificationManager.Instance.Notify("ApplicationCMD_InfiniteTowerRankingInfoUpdate");
        }
        #endregion
        #endregion

        #region GET
        /// <summary>
        /// Finds a level by its ID; returns null when the list is missing or empty.
        /// </summary>
        public QuestLevelInfo GetLevelInfo(int levelId)
        {
            if (levelInfoList == null || levelInfoList.Count == 0)
            {
                return null;
            }

            return ListUtil.Find(levelInfoList, (levelInfo) => { return levelInfo.Id == levelId; });
        }

        /// <summary>
        /// Maps a server stage ID to a floor by finding the level with that ID and returning its
        /// Index. Zero, an empty list or an unknown ID all give floor 0.
        /// </summary>
        private int ConvertStageSnToFloor(int stageSn)
        {
            if (stageSn == 0)
            {
                return 0;
            }
            if (levelInfoList == null || levelInfoList.Count == 0)
            {
                HotLogUtil.LogError("infinite tower level list is null!");
                return 0;
            }

            QuestLevelInfo levelInfo = ListUtil.Find(levelInfoList, (info) => { return info.Id == stageSn; });
            if (levelInfo == null)
            {
                return 0;
            }

            return levelInfo.Index;
        }

        /// <summary>
        /// Opens one assist floor per five open floors, capped by the configured assist floors.
        /// Example: 23 open floors give 23 / 5 = 4, and with 6 assist floors the result is 4.
        /// </summary>
        public int GetInfiniteTowerCurrentMaxOpenAssistCount()
        {
            return Mathf.Min(currentMaxOpenFloorCount / 5, assistDataList.Count);
        }

        /// <summary>
        /// Builds an assist floor with five empty seats, indexed 0 to 4. Each seat keeps the assist
        /// ID so a seat request can be sent from the seat alone.
        /// </summary>
        private InfiniteTowerAssistData CreateInfiniteTowerAssistData(int floor, int assistID)
        {
            InfiniteTowerAssistData data = new InfiniteTowerAssistData();
            data.floor = floor;
            data.confAssistAttribute = ConfAssistAttribute.Get(assistID);
            InfiniteTowerAssistSeatItemData[] infiniteTowerAssistHeroItemDatas = new InfiniteTowerAssistSeatItemData[5];
            for (int i = 0; i < 5; i++)
            {
                infiniteTowerAssistHeroItemDatas[i] = new InfiniteTowerAssistSeatItemData { index = i, assistID = assistID };
            }
            data.infiniteTowerAssistHeroItemDatas = infiniteTowerAssistHeroItemDatas;
            return data;
        }

        /// <summary>
        /// Open only when all of these hold: init has arrived, the "infinite_tower_close" switch
        /// reads exactly "0", the INFINITE_TOWER_OPEN_ID constant parses as an integer naming an
        /// existing level, and the world map reports that level as passed. Any missing piece gives
        /// false.
        /// </summary>
        public bool IsOpen()
        {
            if (!hasInit)
            {
                return false;
            }

            // 非无尽之塔开关
            if (Singleton<ApplicationModel>.Instance.GetSwitch("infinite_tower_close") != "0")
            {
                return false;
            }

            ConfConstants confConstant;
            if (ConfConstants.GetConfig("INFINITE_TOWER_OPEN_ID", out confConstant))
            {
                int openLevelId;
                if (int.TryParse(confConstant.value, out openLevelId))
                {
                    ConfLevelInfo levelInfo = ConfLevelInfo.Get(openLevelId);
                    if (levelInfo != null)
                    {
                        return Singleton<WorldMapModel>.Instance.IsPassLevel(levelInfo.sn);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the level's Index with curFloor. Example: with curFloor 3, Index 4 is Unlock,
        /// Index 1 to 3 are Pass and Index 5 or more are Lock; a null level is Lock.
        /// </summary>
        public QuestLevelState GetLevelState(QuestLevelInfo levelInfo)
        {
            if (levelInfo == null)
            {
                return QuestLevelState.Lock;
            }

            if (levelInfo.Index == curFloor + 1)
            {
                return QuestLevelState.Unlock;
            }
            else if (levelInfo.Index <= curFloor)
            {
                return QuestLevelState.Pass;
            }

            return QuestLevelState.Lock;
        }

        /// <summary>
        /// Seats a hero from a server message. It does nothing if the hero is unknown locally,
        /// already seated anywhere (a hero holds at most one seat), or if the assist ID has no
        /// floor. pos outside 1 to 5 throws an index error.
        /// </summary>
        public void SetInfiniteTowerAssistHero(DAssistHero dAssistHero)
        {
            HeroData heroData = HeroModel.Instance.GetDataByKey(dAssistHero.heroId);
            if (heroData == null)
            {
                return;
            }

            if (m_AssistHeroHashSet.Contains(heroData.ID))
            {
                return;
            }

            InfiniteTowerAssistData infiniteTowerAssistData;
            if (!m_InfiniteTowerAssistDataDict.TryGetValue(dAssistHero.assistId, out infiniteTowerAssistData))
            {
                HotLogUtil.LogWarning(string.Format("hero assist data {0} is not in data!", dAssistHero.assistId));
                return;
            }

            InfiniteTowerAssistSeatItemData infiniteTowerAssistSeatItemData = infiniteTowerAssistData.infiniteTowerAssistHeroItemDatas[dAssistHero.pos - 1];
            int currentFloor = infiniteTowerAssistData.floor;
            // A seat that already holds another hero has its old occupant dropped from both
            // lookups first, so the set, the floor map and the seats stay in step.
            HeroData lastHeroData = infiniteTowerAssistSeatItemData.heroData;
            if (lastHeroData != null)
            {
                if (m_AssistHeroHashSet.Contains(lastHeroData.ID))
                {
                    m_AssistHeroHashSet.Remove(lastHeroData.ID);
                }
                if (m_InfiniteTowerAssistHeroFloorDic.ContainsKey(lastHeroData.ID))
                {
                    m_InfiniteTowerAssistHeroFloorDic.Remove(lastHeroData.ID);
                }
            }
            m_AssistHeroHashSet.Add(heroData.ID);
            // Dictionary.Add would throw on a duplicate key. The hash set check above keeps that
            // from happening as long as both collections are changed together.
            m_InfiniteTowerAssistHeroFloorDic.Add(heroData.ID, currentFloor);
            infiniteTowerAssistSeatItemData.UpdateHeroData(heroData);
        }

        /// <summary>
        /// Refreshes the stored hero copy in whichever seat holds this hero, after the hero's stats
        /// change. Heroes not in any seat are skipped cheaply through the hash set.
        /// </summary>
        public void UpdateInfiniteTowerAssistHero(HeroData heroData)
        {
            if (heroData == null)
            {
                return;
            }

            if (!hasInit)
            {
                return;
            }

            if (!m_AssistHeroHashSet.Contains(heroData.ID))
            {
                return;
            }

            HeroData data = heroData;
            foreach (InfiniteTowerAssistData assistData in assistDataList)
            {
                foreach (InfiniteTowerAssistSeatItemData seatData in assistData.infiniteTowerAssistHeroItemDatas)
                {
                    if (seatData.heroData != null && seatData.heroData.ID == data.ID)
                    {
                        seatData.UpdateHeroData(data);
                        // The break exits only the seat loop, so the remaining floors are still
                        // scanned.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the seat named by assist ID and 1-based pos. If that seat holds a different hero
        /// than the message says, a warning is logged and that occupant is also cleared from the
        /// lookups before the named hero is removed.
        /// </summary>
        public void RemoveInfiniteTowerAssistHero(DAssistHero dAssistHero)
        {
            if (dAssistHero == null)
            {
                return;
            }

            InfiniteTowerAssistData infiniteTowerAssistData;
            if (!m_InfiniteTowerAssistDataDict.TryGetValue(dAssistHero.assistId, out infiniteTowerAssistData))
            {
                HotLogUtil.LogWarning(string.Format("hero assist data {0} is not in data!", dAssistHero.assistId));
                return;
            }

            InfiniteTowerAssistSeatItemData infiniteTowerAssistSeatItemData = infiniteTowerAssistData.infiniteTowerAssistHeroItemDatas[dAssistHero.pos - 1];
            if (infiniteTowerAssistSeatItemData == null)
            {
                return;
            }

            if (infiniteTowerAssistSeatItemData.heroData != null && infiniteTowerAssistSeatItemData.heroData.ID != dAssistHero.heroId)
            {
                HotLogUtil.LogWarning(string.Format("remove hero {0} but data`s hero is {1}", dAssistHero.heroId, infiniteTowerAssistSeatItemData.heroData.ID));

                if (m_AssistHeroHashSet.Contains(infiniteTowerAssistSeatItemData.heroData.ID))
                {
                    m_AssistHeroHashSet.Remove(infiniteTowerAssistSeatItemData.heroData.ID);
                }
                if (m_InfiniteTowerAssistHeroFloorDic.ContainsKey(infiniteTowerAssistSeatItemData.heroData.ID))
                {
                    m_InfiniteTowerAssistHeroFloorDic.Remove(infiniteTowerAssistSeatItemData.heroData.ID);
                }
            }

            if (m_AssistHeroHashSet.Contains(dAssistHero.heroId))
            {
                m_AssistHeroHashSet.Remove(dAssistHero.heroId);
            }
            if (m_InfiniteTowerAssistHeroFloorDic.ContainsKey(dAssistHero.heroId))
            {
                m_InfiniteTowerAssistHeroFloorDic.Remove(dAssistHero.heroId);
            }
            // The seat is always emptied at the end, whichever hero the server named.
            infiniteTowerAssistSeatItemData.UpdateHeroData(null);
        }

        /// <summary>
        /// Rewards the UI may show as open: the open floor cap limited by the list length.
        /// </summary>
        public int GetInfiniteTowerCurrentMaxOpenRewardCount()
        {
            return Mathf.Min(currentMaxOpenFloorCount, m_RewardList.Count);
        }

        public int GetInfiniteTowerRewardCount()
        {
            return m_RewardList.Count;
        }

        public List<InfiniteTowerRewardInfo> GetInfiniteTowerRewardInfoList()
        {
            return m_RewardList;
        }

        /// <summary>
        /// True if any reward up to curFloor is claimable. The scan stops at the first entry above
        /// curFloor, which relies on the list being in ascending floor order as built in init.
        /// Example: with curFloor 4, only floors 1 to 4 are checked.
        /// </summary>
        public bool HaveInfiniteTowerRewardsCanClaim()
        {
            for (int i = 0; i < m_RewardList.Count; i++)
            {
                InfiniteTowerRewardInfo rewardInfo = m_RewardList[i];
                if (rewardInfo == null)
                {
                    continue;
                }

                if (rewardInfo.floor <= curFloor)
                {
                    if (rewardInfo.canClaim)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public InfiniteTowerRewardInfo GetInfiniteTowerRewardInfo(int index)
        {
            if (index < 0 || index >= m_RewardList.Count)
            {
                return null;
            }

            return m_RewardList[index];
        }

        /// <summary>
        /// Returns the live list, which the next ranking response clears and refills.
        /// </summary>
        public List<InfiniteTowerRankingInfo> GetInfiniteTowerRankingInfoList()
        {
            return m_RankingInfoList;
        }

        // 获取指定位置的助战英雄Attribute属性
        public HeroAssistData GetHeroAssistData(int position)
        {
            int index = position - 1;
            HeroAssistData heroAssistData = new HeroAssistData();
            List<int> skillIds = new List<int>();
            for (int i = 0; i < assistDataList.Count; i++)
            {
                InfiniteTowerAssistData infiniteTowerAssistData = assistDataList[i];
                HeroData assisHero = infiniteTowerAssistData.infiniteTowerAssistHeroItemDatas[index].heroData;
                if (assisHero != null)
                {
                    ConfAssistAttribute confAssistAttribute = infiniteTowerAssistData.confAssistAttribute;
                    if (confAssistAttribute.assistAttribute > 0)
                    {
                        float assistPercent = confAssistAttribute.assistAttribute * 0.01f;
                        heroAssistData.atk += (int)(assisHero.Attack * assistPercent);
                        heroAssistData.def += (int)(assisHero.Defence * assistPercent);
                        heroAssistData.hp += (int)(assisHero.Hp * assistPercent);
                    }

                    if (confAssistAttribute.assistSkill > 0)
                    {
                        skillIds.Add(confAssistAttribute.assistSkill);
                    }
                }
            }
            heroAssistData.skillIds = skillIds;
            return heroAssistData;
        }

        // 判断相应层数的助战位是否已满
        public bool IsFloorAssistFull(int floor)
        {
            for (int i = 0; i < assistDataList.Count; i++)
            {
                InfiniteTowerAssistData assistData = assistDataList[i];
                if (assistData == null)
                {
                    continue;
                }

                int currentFloor = assistData.floor;
                if (currentFloor > floor)
                {
                    return false;
                }
                else if (currentFloor == floor)
                {
                    return !assistData.HasNoHeroSeat();
                }
            }
            return false;
        }

        /// <summary>
        /// Floor of the first assist entry in list order, or 0 when there is none.
        /// </summary>
        public int GetFirstAssistFloor()
        {
            if (assistDataList == null || assistDataList.Count <= 0)
            {
                return 0;
            }

            return assistDataList[0].floor;
        }

        // 获取第一个助战位未满的层数
        public int GetFirstNoFullAssistFloor()
        {
            for (int floor = 5; floor < curFloor; floor+=5)
            {
                if (!IsFloorAssistFull(floor))
                {
                    return floor;
                }
            }

            return curFloor;
        }

        public bool IsAnyHeroAssist()
        {
            return m_AssistHeroHashSet != null && m_AssistHeroHashSet.Count > 0;
        }

        /// <summary>
        /// Finds the first filled seat, going by floor order and then seat order; index is the
        /// 0-based seat.
        /// </summary>
        public bool TryGetHasHeroDataFloorAndIndex(out int floor, out int index)
        {
            floor = 0;
            index = 0;
            for (int i = 0; i < assistDataList.Count; i++)
            {
                InfiniteTowerAssistSeatItemData[] itemDatas = assistDataList[i].infiniteTowerAssistHeroItemDatas;
                for (int j = 0; j < itemDatas.Length; j++)
                {
                    if (itemDatas[j].heroData != null)
                    {
                        floor = assistDataList[i].floor;
                        index = j;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Falls back to the common hero icon when there is no hero or no hero config; the second
        /// case also logs a warning.
        /// </summary>
        public void SetAssistHeroIcon(Image image, HeroData heroData)
        {
            if (image == null)
            {
                return;
            }

            if (heroData == null)
            {
                CommonUtil.SetHeroIcon(image, "HeroIcon_common");
                return;
            }

            ConfHero confHero = heroData.ConfHero;
            if (confHero != null)
            {
                CommonUtil.SetHeroIcon(image, confHero.icon);
            }
            else
            {
                CommonUtil.SetHeroIcon(image, "HeroIcon_common");
                LogUtil.LogWarning(string.Format("hero {0} don`t have icon data", heroData.ID));
            }
        }

        /// <summary>
        /// index is a 0-based seat index here, unlike the 1-based position in GetHeroAssistData. It
        /// is true if that seat is filled on any assist floor.
        /// </summary>
        public bool HasAssistHero(int index)
        {
            for (int i = 0; i < assistDataList.Count; i++)
            {
                if (assistDataList[i].infiniteTowerAssistHeroItemDatas[index].heroData != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses levelInfoList at position curFloor to get the team ID. A match is counted when the
        /// found value is nonzero, so a team ID of 0 is never reported as a match.
        /// </summary>
        public bool HeroInInfiniteTowerTeam(int heroId)
        {
            if (curFloor < 0 || curFloor >= levelInfoList.Count)
            {
                return false;
            }

            List<int> heroTeamList = Singleton<EditTeamNewModel>.Instance.GetHeroInTeamList(heroId, false);
            int currentTeamId = levelInfoList[curFloor].ConfActiveInfo.teamId;
            return ListUtil.Find(heroTeamList, (teamId) => { return teamId == currentTeamId; }) != 0;
        }

        public bool HeroInInfiniteTowerAssist(int heroId)
        {
            return m_AssistHeroHashSet.Contains(heroId);
        }

        public bool HasAssistHero()
        {
            return m_AssistHeroHashSet != null && m_AssistHeroHashSet.Count != 0;
        }

        /// <summary>
        /// Returns the hero at a position in the team configured for the level at list position
        /// curFloor; null if that position is outside the list or the team is unknown.
        /// </summary>
        public HeroData GetCurrentTeamHeroData(int position)
        {
            if (curFloor < 0 || curFloor >= levelInfoList.Count)
            {
                return null;
            }

            int currentTeamId = levelInfoList[curFloor].ConfActiveInfo.teamId;
            TeamData levelEnemyTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(currentTeamId);
            if (levelEnemyTeamData == null)
            {
                return null;
            }

            return levelEnemyTeamData.GetHeroData(position);
        }

        /// <summary>
        /// Returns the team ID of the level at list position curFloor, or -1 when curFloor is
        /// outside the list.
        /// </summary>
        public int GetCurrentFloorId()
        {
            if (curFloor < 0 || curFloor >= levelInfoList.Count)
            {
                return -1;
            }

            return levelInfoList[curFloor].ConfActiveInfo.teamId;
        }

        /// <summary>
        /// Floor recorded when the hero was seated, or -1 if the hero holds no seat.
        /// </summary>
        public int GetAssistHeroFloor(int heroId)
        {
            int floor;
            if (!m_InfiniteTowerAssistHeroFloorDic.TryGetValue(heroId, out floor))
            {
                return -1;
            }

            return floor;
        }

        /// <summary>
        /// Locates a given hero's seat by scanning every floor; index is the 0-based seat.
        /// </summary>
        public bool TryGetHeroDataFloorAndIndex(int heroId, out int floor, out int index)
        {
            floor = 0;
            index = 0;
            for (int i = 0; i < assistDataList.Count; i++)
            {
                InfiniteTowerAssistSeatItemData[] itemDatas = assistDataList[i].infiniteTowerAssistHeroItemDatas;
                for (int j = 0; j < itemDatas.Length; j++)
                {
                    HeroData currentHeroData = itemDatas[j].heroData;
                    if (currentHeroData != null && currentHeroData.ID == heroId)
                    {
                        floor = assistDataList[i].floor;
                        index = j;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion       
        #region OPERATION

        /// <summary>
        /// Open levels, capped by how many levels were loaded.
        /// </summary>
        public int GetInfiniteTowerCurrentMaxOpenLevelCount()
        {
            return Mathf.Min(currentMaxOpenFloorCount, levelInfoList.Count);
        }

        /// <summary>
        /// Keeps the running maximum, so calls in any order leave the highest Index seen.
        /// </summary>
        private void SetInfiniteTowerCurrentMaxOpenFloorCount(int level)
        {
            currentMaxOpenFloorCount = Mathf.Max(currentMaxOpenFloorCount, level);
        }
        #endregion

        /// <summary>
        /// IDs of every hero currently seated on any assist floor; it keeps one hero from holding
        /// two seats.
        /// </summary>
        private HashSet<int> m_AssistHeroHashSet = new HashSet<int>();
        /// <summary>
        /// Seated hero ID mapped to its floor. It is changed together with the hash set, and every
        /// change goes through the set, remove and init paths.
        /// </summary>
        private Dictionary<int, int> m_InfiniteTowerAssistHeroFloorDic = new Dictionary<int, int>();
    }
}
