/*
 * Keeps the client state for the championship event and turns server messages into that state.
 * SCChampionshipActInfo records the event sns, splits the config's stage score thresholds into
 * pairs, and collects and sorts the point-reward and world-rank tables. SCChampionshipInfo stores
 * the player's score, claimed rewards and room list, queues slider or new-event messages, and may
 * open a season window; SCChampionshipRanking maintains the global list. The slider code runs only
 * after the act info has enabled stage rewards. It maps a score that may exceed the top threshold
 * into one threshold pair so progress can be drawn within it.
 */
using System.Collections.Generic;
using System;


using msg;
using UnityEngine;
using HotMsg;
using wxb;
using System.Linq;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
namespace Hot_Project
{
    //----------------------------- 锦标赛 ------------------------

    //坛主
    [HotfixAttribute]
    public class ChampionPlayerData
    {
        public int Score;
        public int Rank;
        public List<int> ScoreReward;
        public bool GetRankAward;
        public int RaidsScore;

        /// <summary>
        /// Copies the player's fields from the server message. ScoreReward ends up being the
        /// message's own scoreRewards list, replacing the list created at the top. GetRankAward
        /// copies the message's rankSpecified flag.
        /// </summary>
        public void SetPlayerData(DChampionshipPlayerInfo dChampionshipPlayerInfo)
        {
            ScoreReward = new List<int>();
            ScoreReward.Clear();
            Score = dChampionshipPlayerInfo.score;
            Rank = dChampionshipPlayerInfo.rank;
            ScoreReward = dChampionshipPlayerInfo.scoreRewards;
            GetRankAward = dChampionshipPlayerInfo.rankSpecified;
            RaidsScore = dChampionshipPlayerInfo.raidScore;
        }
    }

    //擂主是谁*(除擂主)
    [HotfixAttribute]
    public class ChampionRoomData
    {
        public string Name;
        public string PlayerId;
        public int ImageId;
        public Int64 AvatarInfo;
        public int score;
        public int rank;
        public int RaidScore;

        /// <summary>
        /// The rank is supplied by the caller rather than read here: list position plus one for
        /// room and global lists, or the server's rank for the player's own entry.
        /// </summary>
        public void SetChampionRoomData(DChampionshipRoomInfo dChampionshipRoomInfo, int rank)
        {
            Name = dChampionshipRoomInfo.name;
            ImageId = dChampionshipRoomInfo.imageId;
            AvatarInfo = dChampionshipRoomInfo.avatarInfo;
            score = dChampionshipRoomInfo.score;
            PlayerId = dChampionshipRoomInfo.playerId;
            RaidScore = dChampionshipRoomInfo.raidScore;
            this.rank = rank;
        }

        /// <summary>
        /// Picks the room or world reward table of the current championship config, then walks its
        /// rows in stored order and takes the first row whose rankMax is at least this entry's
        /// rank. With rows of rankMax 1, 3 and 10, rank 2 picks the rankMax 3 row. That only holds
        /// if rows are stored in rising rankMax. When a matching row's drop is not found locally,
        /// the search moves on to the next row. Null means no usable row.
        /// </summary>
        public List<DBonus> RankDropInfo(ChampionRankType FromType)
        {
            ConfChampionship confChampionship = ConfChampionship.Get(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.championShipsn);
            List<ConfChampionshipRank> confChampionshipRanks = new List<ConfChampionshipRank>();
            // Any other FromType leaves the row list empty, so the method returns null.
            if (FromType == ChampionRankType.ROOMRANK)
            {
                for (int i = 0; i < ConfChampionshipRank.array.Count; i++)
                {
                    var item = ConfChampionshipRank.array[i];
                    if (null != item && item.rewardGrop == confChampionship.rankGroup)
                    {
                        confChampionshipRanks.Add(item);
                    }
                }
            }
            else if (FromType == ChampionRankType.GLOBALRANK)
            {
                for (int i = 0; i < ConfChampionshipRank.array.Count; i++)
                {
                    var item = ConfChampionshipRank.array[i];
                    if (null != item && item.rewardGrop == confChampionship.rankWorldGroup)
                    {
                        confChampionshipRanks.Add(item);
                    }
                }
            }
            for (int i = 0; i < confChampionshipRanks.Count; i++)
            {
                var confItem = confChampionshipRanks[i];
                if (this.rank <= confItem.rankMax)
                {
                    List<DBonus> dBonuses = new List<DBonus>();
                    DDropInfo dDropInfo = HotGiftModel.GetDropInfoFromLocal(confItem.dropID);
                    if (null != dDropInfo)
                    {
                        List<DBonus> bonuses = new List<DBonus>();
                        // Each currency present in the drop becomes one entry of amount 10000, in
                        // the fixed order diamond, food, iron, recruit, exp. The drop's item
                        // bonuses follow.
                        if (dDropInfo.diamond > 0)
                        {
                            var bonusItem = new DBonus()
                            {
                                type = (int)ItemType.ItemType_CURRENCY,
                                amountType = (int)ResourceType.DIAMOND,
                                amount = 10000,
                            };
                            bonuses.Add(bonusItem);
                        }
                        if (dDropInfo.food > 0)
                        {
                            var bonusItem = new DBonus()
                            {
                                type = (int)ItemType.ItemType_CURRENCY,
                                amountType = (int)ResourceType.FOOD,
                                amount = 10000,
                            };
                            bonuses.Add(bonusItem);
                        }
                        if (dDropInfo.iron > 0)
                        {
                            var bonusItem = new DBonus()
                            {
                                type = (int)ItemType.ItemType_CURRENCY,
                                amountType = (int)ResourceType.IRON,
                                amount = 10000,
                            };
                            bonuses.Add(bonusItem);
                        }
                        if (dDropInfo.farmer > 0)
                        {
                            var bonusItem = new DBonus()
                            {
                                type = (int)ItemType.ItemType_CURRENCY,
                                amountType = (int)ResourceType.RECRUIT,
                                amount = 10000,
                            };
                            bonuses.Add(bonusItem);
                        }
                        if (dDropInfo.exp > 0)
                        {
                            var bonusItem = new DBonus()
                            {
                                type = (int)ItemType.ItemType_CURRENCY,
                                amountType = (int)ResourceType.EXP,
                                amount = 10000,
                            };
                            bonuses.Add(bonusItem);
                        }
                        if (dDropInfo.bonus.Count > 0)
                        {
                            bonuses.AddRange(dDropInfo.bonus);
                        }
                        // Only the first three entries are kept; with four currencies present,
                        // none of the item bonuses make it into the result.
                        for (int j = 0; j < 3 && j < bonuses.Count; j++)
                        {
                            DBonus BonusItem = bonuses[j];
                            dBonuses.Add(BonusItem);
                        }
                        return dBonuses;
                    }
                }
            }
            return null;
        }

    }


    public class ChampionshipModel : HotSingleton<ChampionshipModel>
    {
        /// <summary>
        /// When set, the next SCChampionshipInfo clears it and may open the score-limit or
        /// new-season window.
        /// </summary>
        public bool NeedInit = false;
        public ChampionRoomData MyRoomData = new ChampionRoomData();                        //全区排行玩家
        private List<ChampionRoomData> championGlobals;
        private bool isInitGlobalRankings = false;
        public int timeStamp;
        /// <summary>
        /// Stage score thresholds copied from the config's rewardStageReqScore; the list is reset
        /// on every act info.
        /// </summary>
        public List<int> scoreL = new List<int>();                                          //积分池区间集合
        /// <summary>
        /// Holds claimed reward values from the server. After SCChampionshipInfo it is the same
        /// list object as _ChampionShipTakeBoxs and the player data's ScoreReward.
        /// </summary>
        public List<int> hadReward = new List<int>();
        public System.Action OnChampionChg = null;
        private ChampionShipData championShipData;

        public List<ConfChampionshipRewardPoint> listChampionshipReward = new List<ConfChampionshipRewardPoint>();

        private ChampionPlayerData championPlayerData;
        private List<ChampionRoomData> championRooms;
        /// <summary>
        /// scoreL split into consecutive pairs: [100,200,300,400] becomes [[100,200],[300,400]].
        /// </summary>
        private List<List<int>> spliteList = new List<List<int>>();

        public SCChampionshipRankReward sCChampionshipRankRewardData { get; set; }

        public List<ConfChampionshipRank> listChampionshipGlobalReward = new List<ConfChampionshipRank>();

        public bool isInitChampion = false;

        public SCChampionshipRanking mSCChampionshipRanking { get; set; }

        /// <summary>
        /// Width of the first threshold pair, used as the step to the next claimable value.
        /// </summary>
        private int rewardValue;
        private bool canReward = false;
        public int SliderScore;
        private int upNum;
        public int ChampionShipGameActivitySn;
        public int ChampionShipSn;
        public int score = 0;

        private ConfChampionship confChampionship;
        /// <summary>
        /// Highest threshold; scores above it are wrapped back into the threshold range by modulo.
        /// </summary>
        private int scoreMax = 0;
        private bool isRewardInit = false;//是否有积分区间


        private int index;
        /// <summary>
        /// Box sns already claimed. Adding to it in SCChampionshipScoreReward also changes
        /// hadReward, because both fields share one list.
        /// </summary>
        public List<int> _ChampionShipTakeBoxs = new List<int>();
        /// <summary>
        /// Progress within the chosen threshold pair, written by SetSliderValue.
        /// </summary>
        public float slidervalue = 0;

        //全服排行榜数据
        public List<ChampionRoomData> ChampionGlobals
        {
            get { return championGlobals; }
        }

        public ChampionShipData ChampionShipData
        {
            get { return championShipData; }
        }

        public ChampionPlayerData ChampionPlayerData
        {
            get { return championPlayerData; }
        }

        //擂台房主数据
        public List<ChampionRoomData> ChampionRooms
        {
            get { return championRooms; }
        }

        public bool CanReward
        {
            get { return canReward; }
        }

        /// <summary>
        /// The slider shows only while the championship state is Rank; GetRewardList returns null
        /// in any other state.
        /// </summary>
        public bool IsShowSlider
        {
            get { return championShipData.ChampionState == ChampionState.Rank; }
        }
        public ChampionshipModel()
        {
            championShipData = new ChampionShipData();

            championRooms = new List<ChampionRoomData>();
            championGlobals = new List<ChampionRoomData>();
            championPlayerData = new ChampionPlayerData();
        }

        /// <summary>
        /// While isInitChampion is false, the score is taken directly and init notifications are
        /// sent; ActInfo may already have set that flag from IsStageReward. Later updates that
        /// change the score queue a slider-add message instead. Every update then refreshes the
        /// claimed lists and player data, rebuilds the room list ranked 1..n in server order, fires
        /// OnChampionChg, and recomputes the slider fraction when stage rewards are on.
        /// </summary>
        public void SCChampionshipInfo(SCChampionshipInfo scChampionshipInfo)
        {
            if (!isInitChampion)
            {
                // This runs before score is overwritten below, so SliderScore is computed from the
                // previously stored score.
                if (isRewardInit)
                {
                    SetSliderScore();
                }
                score = scChampionshipInfo.player.score;
                NotificationManager.Instance.Notify("ApplicationCMD_SetChampionSliderInit", score);
                hadReward = scChampionshipInfo.player.scoreRewards;
                _ChampionShipTakeBoxs = scChampionshipInfo.player.scoreRewards;
                NotificationManager.Instance.Notify("ApplicationCMD_CHAMPION_INITE", scChampionshipInfo.player.score);



                // Here score already holds the new value, so the claim check uses the updated
                // score.
                if (isRewardInit)
                {
                    CheckIsReward();
                }
            } 

            if (scChampionshipInfo != null)
            {
                LogUtil.LogInfo(string.Format("#Rowan#锦标赛信息更新  当前分数=={0}  玩家排行数量=={1}!!!", scChampionshipInfo.player.score, scChampionshipInfo.players.Count));

                // The isInitChampion test keeps the first update, which already took the score
                // above, from also queuing a slider message.
                if (score != scChampionshipInfo.player.score && isInitChampion)
                {
                    score = scChampionshipInfo.player.score;
                    Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.CHAMPION_SLIDER_ADD_SCORE, false, null);
                    Singleton<MessageQueueManager>.Instance.CheckMessageQueue(0);
                }
                hadReward = scChampionshipInfo.player.scoreRewards;
                _ChampionShipTakeBoxs = scChampionshipInfo.player.scoreRewards;
                championPlayerData.SetPlayerData(scChampionshipInfo.player);
                championShipData.activityId = scChampionshipInfo.gameActivitySn;
                // The championship state is derived from the new score, which decides whether
                // IsShowSlider is true.
                championShipData.SetChampionState(scChampionshipInfo.player.score);
                championRooms.Clear();
                if (scChampionshipInfo.players.Count > 0)
                {
                    for (int i = 0; i < scChampionshipInfo.players.Count; i++)
                    {
                        ChampionRoomData CRData = new ChampionRoomData();
                        CRData.SetChampionRoomData(scChampionshipInfo.players[i], i + 1);
                        championRooms.Add(CRData);
                    }
                }

                if (null != OnChampionChg)
                {
                    OnChampionChg();
                }

                // Set after the first full update so that later calls take the score-change path.
                if(!isInitChampion)
                {
                    isInitChampion = true;
                }
                CheckAct();
                // The window opens only when config exists, gift assets are present and the unlock
                // level is passed. A score at or above scoreLimit picks the limit window;
                // otherwise the new-season window opens.
                if (NeedInit)
                {
                    NeedInit = false;
                    if (null != championShipData.ConfChampionShip && CommonUtil.IsExistGiftAsset() && IsPassChampionUnlockLevel())
                    {
                        if (score >= championShipData.ConfChampionShip.scoreLimit)
                        {
                            WindowManager.ShowWindow(WindowID.WINDOW_CHAMPIONSHIPSCORELIMIT);
                        }
                        else
                        {
                            WindowManager.ShowWindow(WindowID.WINDOW_CHAMPIONSHIPNEWSEASON);
                        }
                    }
                }
            }
            else
            {
                LogUtil.LogError(string.Format("服务器返回有问题啊 (scChampionshipInfo === null)"));
            }

            if (isRewardInit)
            {
                SetSliderValue();
            }
        }

        /// <summary>
        /// A PlayerPrefs flag keyed by player id and activity id makes the new-event message queue
        /// once per activity on this device. Activity id 0 never queues it.
        /// </summary>
        private void CheckAct()
        {
            if (PlayerPrefs.GetInt(string.Format(string.Format("ChampionShip_{0}_{1}", PlayerModel.Instance.ID, championShipData.activityId))) == 0 && championShipData.activityId != 0)
            {
                PlayerPrefs.SetInt(string.Format(string.Format("ChampionShip_{0}_{1}", PlayerModel.Instance.ID, championShipData.activityId)), 1);
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.CHAMPION_NEW_ACT);
            }
        }


        /// <summary>
        /// 设置滑动条显示数值
        /// </summary>
        private void SetSliderValue()
        {

            // Wraps the score into the threshold range. With scoreMax 400, score 900 gives 900%400
            // = 100, but if 400 is not yet in hadReward the slider stays full at 400. An exact
            // multiple such as 800 shows 400.
            var sliderScore = 0;
            if (score > scoreMax)
            {
                if (score % scoreMax == 0)
                {
                    sliderScore = scoreMax;

                }
                else
                {
                    sliderScore = score % scoreMax;
                    if (!hadReward.Contains(scoreMax))
                    {
                        sliderScore = scoreMax;
                    }
                }
            }
            else
            {
                sliderScore = score;
            }


            var rewardList = GetRewardList(sliderScore);
            if (rewardList == null)
            {
                return;
            }
            var maxValue = rewardList.Last();
            var upNum = GetUpNum(sliderScore);
            // Progress is measured from the highest reached pair end. With pairs
            // [100,200],[300,400], sliderScore 250 and pair [300,400] chosen, upNum is 200 and the
            // fraction is (250-200)/(400-200) = 0.25.
            slidervalue = (float)(sliderScore - upNum) / (maxValue - upNum);
        }



        /// <summary>
        /// Stores the event sns and resets the threshold and reward tables from config. With stage
        /// rewards on, thresholds [100,200,300,400] give pairs [100,200],[300,400], rewardValue 100
        /// and scoreMax 400. At least two thresholds are required, because spliteList[0][1] is
        /// read.
        /// </summary>
        public void SCChampionshipActInfo(SCChampionshipActInfo scChampionshipActInfo)
        {
            if (scChampionshipActInfo != null)
            {
                ChampionShipSn = scChampionshipActInfo.championShipSn;
                ChampionShipGameActivitySn = scChampionshipActInfo.gameActivitySn;
                championShipData.SetChampionData(scChampionshipActInfo);
                scoreL.Clear();
                if (null != ConfChampionship.Get(championShipData.championShipsn))
                {
                    championShipData.SetChampionState(0);
                    isRewardInit = championShipData.ConfChampionShip.isStageReward;
                    // When IsStageReward is true, the first-update branch of SCChampionshipInfo is
                    // skipped.
                    isInitChampion = championShipData.IsStageReward;

                    if (isRewardInit)
                    {
                        scoreL = ConfChampionship.Get(championShipData.championShipsn).rewardStageReqScore.ToList();
                        spliteList = SpliteSourceBySize(scoreL, 2);
                        rewardValue = spliteList[0][1] - spliteList[0][0];
                        scoreMax = scoreL.Max();
                    }
                }
                else
                {

                    LogUtil.LogError("当期活动不存在 服务器返回有问题 表也有可能 sn===" + championShipData.championShipsn);
                }
                // Collects the point-reward rows of the config's reward_points group and sorts
                // them by rising point. The box helpers below stop early on that order.
                confChampionship = ConfChampionship.Get(ChampionShipSn);
                if (null != confChampionship)
                {
                    listChampionshipReward.Clear();
                    for (int i = 0; i < ConfChampionshipRewardPoint.array.Count; i++)
                    {
                        if (ConfChampionshipRewardPoint.array[i].group == confChampionship.reward_points)
                        {

                            listChampionshipReward.Add(ConfChampionshipRewardPoint.array[i]);
                        }
                    }
                    ListUtil.Sort<ConfChampionshipRewardPoint>(
                    listChampionshipReward,
                    delegate (ConfChampionshipRewardPoint a, ConfChampionshipRewardPoint b)
                    {
                        return a.point.CompareTo(b.point);
                    }

                    );
                }
                // World-rank rows of the config's rankWorldGroup, sorted by rankMin.
                if (null != confChampionship)
                {
                    listChampionshipGlobalReward.Clear();
                    for (int i = 0; i < ConfChampionshipRank.array.Count; i++)
                    {
                        if (ConfChampionshipRank.array[i].rewardGrop == confChampionship.rankWorldGroup)
                        {
                            listChampionshipGlobalReward.Add(ConfChampionshipRank.array[i]);
                        }
                    }
                    ListUtil.Sort<ConfChampionshipRank>(
                        listChampionshipGlobalReward,
                        delegate (ConfChampionshipRank a, ConfChampionshipRank b)
                        {
                            return a.rankMin.CompareTo(b.rankMin);
                        }
                    );
                }
            }
        }


        private void CheckIsReward()
        {
            // The next claimable value is rewardValue when nothing is claimed, else the last
            // claimed value plus rewardValue: claimed [100] with width 100 gives 200. Only a score
            // above it queues the slider message.
            var curMax = hadReward.Count == 0 ? rewardValue : (hadReward.Last() + rewardValue);
            if (score > curMax)
            {
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.CHAMPION_SLIDER_ADD_SCORE, false, null);
                Singleton<MessageQueueManager>.Instance.CheckMessageQueue(0);
            }
            else
            {
                LogUtil.LogError("上次没有没领取的奖励");
            }

        }



        /// <summary>
        /// Maps the index-th threshold of the pair chosen for the current state to its reward. The
        /// index must lie within that pair: 0 or 1, or only 0 for a lone trailing threshold.
        /// </summary>
        public SliderReward GetSliderRewardByIndex(int index)
        {
            var nums = GetRewardList(score);
            if (nums.Count > 0)
            {
                return championShipData.GetRewardByScore(nums[index]);
            }
            return null;
        }

        private void SetSliderScore()
        {
            // Same wrapping as SetSliderValue, but fullness depends on the next claimable value.
            // With scoreMax 400, width 100, claimed [200] and score 900, curMax is 300, which is
            // below 900, so SliderScore is 400. With claimed [900] instead, curMax is 1000 and
            // SliderScore is 900%400 = 100.
            if (score > scoreMax)
            {
                if (score % scoreMax == 0)
                {
                    SliderScore = scoreMax;
                }
                else
                {
                    var curMax = hadReward.Count == 0
                        ? rewardValue
                        : (hadReward.Last() + rewardValue);

                    if (curMax < score)
                    {
                        SliderScore = scoreMax;
                    }
                    else
                    {
                        SliderScore = score % scoreMax;
                    }
                }
            }
            else
            {
                SliderScore = score;
            }
        }

        /// <summary>
        /// Returns the end of the last pair that SliderScore has reached, or 0 when none: pairs
        /// [100,200],[300,400] with SliderScore 350 give 200.
        /// </summary>
        public int GetUpNum()
        {
            var nums = 0;
            for (int i = 0; i < spliteList.Count; i++)
            {
                if (SliderScore >= spliteList[i][1])
                {
                    nums = spliteList[i][1];
                }
            }
            return nums;
        }

        /// <summary>
        /// Same as the parameterless overload, but for a given score instead of SliderScore.
        /// </summary>
        public int GetUpNum(int score)
        {
            var nums = 0;
            for (int i = 0; i < spliteList.Count; i++)
            {
                if (score >= spliteList[i][1])
                {
                    nums = spliteList[i][1];
                }
            }
            return nums;
        }

        /// <summary>
        /// Chooses which threshold pair the slider shows. The key is rewardValue when nothing is
        /// claimed, else (last claimed + rewardValue - 1) mod scoreMax. The first pair holding a
        /// value at or above the key wins, falling back to the first pair. With scoreMax 400, width
        /// 100 and claimed [200], the key is 299, so [300,400] is chosen.
        /// </summary>
        public List<int> GetRewardList(int score)
        {
            if (IsShowSlider)
            {
                var curMax = hadReward.Count == 0
                     ? rewardValue
                     : ((hadReward.Last() + rewardValue - 1) % scoreMax);
                for (int i = 0; i < spliteList.Count; i++)
                {
                    if (CollectionUtils.IsValid(spliteList[i]))
                    {
                        for (int j = 0; j < spliteList[i].Count; j++)
                        {
                            if (curMax <= spliteList[i][j])
                            {
                                return spliteList[i];
                            }
                        }
                    }
                }

                return spliteList[0];
            }
            return null;
        }


        /// <summary>
        /// Chunks source into consecutive groups of pageSiez, the last possibly shorter: five items
        /// in size 2 give [a,b],[c,d],[e]. An empty source still yields one empty group, since
        /// (0-1)/2+1 is 1 in integer division.
        /// </summary>
        private List<List<int>> SpliteSourceBySize(List<int> source, int pageSiez)
        {
            var NumberOfPages = (source.Count() - 1) / pageSiez + 1;
            List<List<int>> list = new List<List<int>>();
            for (int i = 1; i <= NumberOfPages; i++)
            {
                List<int> res = source.Skip((i - 1) * pageSiez).Take(pageSiez).ToList();
                list.Add(res);
            }
            return list;
        }
        /// <summary>
        /// Keeps the message and queues the daily-reward entry with it as payload. When the
        /// global-rank switch is on, it also queues the tip window with the same payload.
        /// </summary>
        public void  SCChampionshipRankReward( SCChampionshipRankReward msg)
        {
            if (null != msg)
            {
                sCChampionshipRankRewardData = msg;
                object obj = msg;
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.CHAMPION_DAY_REWARD, false, obj);
                //后门开关1：   正常  2：有后门接口查询全区排行榜   不填：无后门接口
                if (HotSingleton<HotApplicationModel>.Instance.ChampionGlobalRankSwitch)
                {
                    Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.SHOW_CHAMPION_TIP_WINDOW, false, obj);
                }
            }
        }
        //宝箱奖励获取
        public void SCChampionshipScoreReward(SCChampionshipScoreReward msg)
        {
            // On success, records the box sn once, which also updates hadReward through the shared
            // list. It then refreshes the box UI and shows the converted drop. A failure only logs
            // the server code.
            if (null != msg)
            {
                if (msg.result)
                {
                    if (!_ChampionShipTakeBoxs.Contains(msg.boxId))
                    {
                        _ChampionShipTakeBoxs.Add(msg.boxId);
                    }
                    FromRewardType fromRewardType = FromRewardType.FromBoxReward;
                    NotificationManager.Instance.Notify("ApplicationCMD_ChampionShipRefreshRewardBox");
                    WindowManager.ShowWindow(HotWindowType.Window_ChampionShipBoxGetReward
                        , new Window_ChampionShipBoxGetRewardScript.Param()
                        {
                            FromRewardType = fromRewardType,
                            DDropInfo = MsgUtil.ConvertToMain<DDropInfo>(msg.dropInfo),
                        });
                }
                else
                {
                    LogUtil.LogError(string.Format("奥丁的馈赠领取宝箱错误,errorCode = {0}", msg.code));
                }
            }
        }

        public void SendSliderScore(int score)
        {
        }

        /// <summary>
        /// Requests championship info for the activity id stored from the last act or info message.
        /// </summary>
        public void SendChampionInfo()
        {
            HotNet.Send(
                new CSChampionshipInfo()
                {
                    gameActivitySn = championShipData.activityId
                }, true
            );
        }

        public void CSChampionshipRanking()
        {
            HotNet.Send(new CSChampionshipRanking(), true);
        }

        /// <summary>
        /// The first reply rebuilds the global list. Later replies update existing entries in place
        /// when the count is unchanged and rebuild otherwise. Ranks are list position plus one,
        /// while the player's own entry uses the server's rank.
        /// </summary>
        public void SCChampionshipRanking(SCChampionshipRanking data)
        {
            if (null != data)
            {
                mSCChampionshipRanking = data;

                if (!isInitGlobalRankings)
                {
                    championGlobals.Clear();
                    isInitGlobalRankings = true;
                    if (mSCChampionshipRanking.rankings.Count > 0)
                    {
                        for (int i = 0; i < mSCChampionshipRanking.rankings.Count; i++)
                        {
                            ChampionRoomData crd = new ChampionRoomData();
                            crd.SetChampionRoomData(mSCChampionshipRanking.rankings[i], i + 1);
                            championGlobals.Add(crd);
                        }
                    }
                }
                else
                {
                    if (championGlobals.Count != mSCChampionshipRanking.rankings.Count)
                    {
                        championGlobals.Clear();
                        for (int i = 0; i < mSCChampionshipRanking.rankings.Count; i++)
                        {
                            ChampionRoomData crd = new ChampionRoomData();
                            crd.SetChampionRoomData(mSCChampionshipRanking.rankings[i], i + 1);
                            championGlobals.Add(crd);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < championGlobals.Count; i++)
                        {
                            championGlobals[i].SetChampionRoomData(mSCChampionshipRanking.rankings[i], i + 1);
                        }
                    }
                }

                if (null != mSCChampionshipRanking.myRank)
                {
                    MyRoomData.SetChampionRoomData(mSCChampionshipRanking.myRank, mSCChampionshipRanking.myRank.rank);
                }
                NotificationManager.Instance.Notify("ApplicationCMD_ChampionShipRefreshGlobalRankings");
            }
        }


        /// <summary>
        /// Walks point rows in rising order and returns the sn of the first reached but unclaimed
        /// box, or -1 when there is none. With points 100, 200 and 300, score 250 and the 100 box
        /// claimed, it returns the 200 row's sn. The walk stops at the first row above the score.
        /// </summary>
        public int GetChampionShipBonusID(int PlayerScore)
        {
            int sn = -1;

            for (int i = 0; i < listChampionshipReward.Count; i++)
            {
                if (PlayerScore < listChampionshipReward[i].point)
                {
                    break;
                }
                if (null == _ChampionShipTakeBoxs || !_ChampionShipTakeBoxs.Contains(listChampionshipReward[i].sn))
                {
                    sn = listChampionshipReward[i].sn;
                    break;
                }

            }
            return sn;
        }


        /// <summary>
        /// Returns the smallest point at or above the score, the top point when the score passes
        /// every row, or 0 with no rows. With points 100, 200 and 300, score 150 gives 200 and
        /// score 350 gives 300.
        /// </summary>
        public int GetChampionShipCurSlider(int PlayerScore)
        {
            int rewardCount = listChampionshipReward.Count;

            for (int i = 0; i < listChampionshipReward.Count; i++)
            {
                if (PlayerScore <= listChampionshipReward[i].point)
                {
                    return listChampionshipReward[i].point;
                }
            }
            if (rewardCount - 1 < 0)
            {
                return 0;
            }
            else
            {
                return listChampionshipReward[rewardCount - 1].point;
            }

        }

        /// <summary>
        /// Counts every reached row whose box sn is not yet claimed; with points 100 and 200, score
        /// 250 and nothing claimed, it returns 2.
        /// </summary>
        public int GetChampionShipCanGetBoxNum(int PlayerScore)
        {
            int boxCount = 0;

            for (int i = 0; i < listChampionshipReward.Count; i++)
            {
                if (PlayerScore >= listChampionshipReward[i].point && !_ChampionShipTakeBoxs.Contains(listChampionshipReward[i].sn))
                {
                    boxCount++;
                }
            }

            return boxCount;
        }

        //当前玩家历史积分
        public int GetChampionShipCurRankScore(int PlayerScore)
        {
            // Returns the point of the lowest reached row whose box is unclaimed, or 0 when every
            // reached box is claimed or no row is reached.
            int score = 0;
            for (int i = 0; i < listChampionshipReward.Count; i++)
            {
                if (PlayerScore >= listChampionshipReward[i].point) {
                    if (!_ChampionShipTakeBoxs.Contains(listChampionshipReward[i].sn))
                    {
                        score = listChampionshipReward[i].point;
                        break;
                    }
                }

            }
            return score;
        }

        public bool IsPassChampionUnlockLevel()
        {
            int levelId;
            // The unlock level id comes from the CHAMPIONSHIP_OPEN_ID constant; a value that does
            // not parse as an int counts as locked.
            bool parsed = Int32.TryParse(ConfConstants.Get("CHAMPIONSHIP_OPEN_ID").value, out levelId);
            if (!parsed)
                return false;
            return Singleton<WorldMapModel>.Instance.IsPassLevel(levelId);
        }
    }
}
