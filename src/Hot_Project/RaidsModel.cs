/*
 * Client-side state and message handling for PvP matching and for the raid tournament, kept on one
 * shared singleton. Server replies come in through the SC-prefixed methods. Each one updates a
 * cached message or a derived field, then raises a notification so listening views can refresh.
 * CS-prefixed methods send requests through HotNet. The tournament handlers need a call order:
 * SCRaidContestInit must arrive before SCRaidContestUpdate, SetRedNodeState or GetBeginTimesInfo
 * run, because they read mSCRaidContestInit. SCRaidContestMatchResult must also run before
 * GetMatchInfoTeamPower, since it sizes the five-slot opponent list that method writes into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotMsg;
using msg;
using UnityEngine;

namespace Hot_Project
{
    public class RaidsModel : HotSingleton<RaidsModel>
    {
        #region 竞技场
        private long lastPlayerId = 0;
        /// <summary>
        /// Set from the last match reply. When it is false, errorCode holds the server's code and
        /// dMatchInfo and the team lists keep whatever the previous successful reply left.
        /// </summary>
        public bool result { get; private set; } = false;
        public int errorCode { get; private set; } = 0;
        /// <summary>
        /// Rebuilt from scratch on every successful PvP match reply, so views holding the old
        /// reference keep seeing the previous opponent.
        /// </summary>
        public HotMsg.DMatchInfo dMatchInfo { get; private set; }
        /// <summary>
        /// Team ids passed to EditTeamNewModel. DefTeamID and ATTTeamID are the single defence and
        /// attack teams. The NewDef and NewAtk ids are the three-team sets used when the tournament
        /// runs in BattleModeType.New.
        /// </summary>
        public int DefTeamID { get; private set; } = 701;
        public int ATTTeamID { get; private set; } = 7001;
        /// <summary>
        /// The three defence ids, in this order, are also the teamId values
        /// GetTournamentMatchInfoTeamPower uses to split an opponent's heroes into three power
        /// totals.
        /// </summary>
        public int NewDefTeamID_1 { get; private set; } = 1001;
        public int NewDefTeamID_2 { get; private set; } = 1002;
        public int NewDefTeamID_3 { get; private set; } = 1003;
        public int NewAtkTeamID_1 { get; private set; } = 1101;
        public int NewAtkTeamID_2 { get; private set; } = 1102;
        public int NewAtkTeamID_3 { get; private set; } = 1103;
        /// <summary>
        /// Indexed by hero position minus one. SCPvpMatchResult refills it with exactly five
        /// entries, so a slot with no hero stays null.
        /// </summary>
        private List<HeroData> _teamHeroData = new List<HeroData>();
        /// <summary>
        /// Maps an int key to a list of heroes; this class starts it empty and never writes to it.
        /// </summary>
        public Dictionary<int,List<HeroData>> MatchTeamDic=new Dictionary<int, List<HeroData>>();
        public List<HeroData> teamHeroData
        {
            get { return _teamHeroData; }
            set { _teamHeroData = value; }
        }//敌方队伍信息.
        public bool IsRankLootCheckPlayerInfo { get; set; }//竞技场展示入侵信息
        public bool IsTournamentLogCheckPlayerInfo { get; set; }//突袭者锦标赛战斗记录展示入侵信息
        public bool IsTournamentReadyCheckPlayerInfo { get; set; }//突袭者锦标赛战斗准备对方信息
        /// <summary>
        /// Opponent's tournament team, laid out like _teamHeroData. SCRaidContestMatchResult resets
        /// it to five nulls and GetMatchInfoTeamPower fills it by position.
        /// </summary>
        private List<HeroData> _teamHeroTournamentData = new List<HeroData>();
        public List<HeroData> teamHeroTournamentData
        {
            get { return _teamHeroTournamentData; }
            set { _teamHeroTournamentData = value; }
        }//敌方队伍信息.
        /// <summary>
        /// Defaults to Raids until a match reply sets it; both the success and failure branches
        /// overwrite it.
        /// </summary>
        private PvpBattleType pvpBattleTypeRemain = PvpBattleType.Raids;
        public PvpBattleType pvpBattleType
        {
            get { return pvpBattleTypeRemain; }
            set { pvpBattleTypeRemain = value; }
        }
        public long pvpBattleParam { get; set; }
        /// <summary>
        /// Sum over the opponent's heroes, built in SCPvpMatchResult using the same formula as
        /// GetMatchInfoTeamPower.
        /// </summary>
        public int teamPower { get; set; } = 0;//敌方队伍战力
        public int teamCost { get; set; } = 0;//敌方队伍费用
        public int medalLv { get; set; } = 0;//敌方军衔
        public int rebattleAmount { get; set; } = 0;//重新匹配所需钻石数量
        /// <summary>
        /// Starts at 1; only the public accessor below reads or changes it.
        /// </summary>
        private int readyTeamIdRemain = 1;
        public int readyTeamId
        {
            get { return readyTeamIdRemain; }
            set { readyTeamIdRemain = value; }
        }
        /// <summary>
        /// Handles the server's PvP match reply. On success it copies the opponent's profile into a
        /// fresh DMatchInfo and derives the medal level. It then rebuilds the five-slot team list,
        /// totalling power and cost, and mirrors the heroes into dMatchInfo.heros. On failure it
        /// records only the error code, battle type and parameter. The PvpMatch notification fires
        /// in both cases, so listeners must check result first.
        /// </summary>
        public void SCPvpMatchResult(SCPvpMatchResult obj)
        {
            result = obj.result;
            if (result)
            {
                pvpBattleType = (PvpBattleType)obj.pvpBattleType;
                pvpBattleParam = obj.pvpBattleParam;


                // A new object rather than an in-place update, so no field from an earlier
                // opponent can carry over.
                dMatchInfo = new HotMsg.DMatchInfo();
                dMatchInfo.isRobort = obj.opponentInfo.isRobort;
                dMatchInfo.id = obj.opponentInfo.id;
                dMatchInfo.name = obj.opponentInfo.Name;
                dMatchInfo.level = obj.opponentInfo.level;
                dMatchInfo.medal = obj.opponentInfo.medal;
                dMatchInfo.imageId = obj.opponentInfo.imageId;
                dMatchInfo.globalRank = obj.opponentInfo.globalRank;
                dMatchInfo.foodReward = obj.opponentInfo.foodReward;
                dMatchInfo.ironReward = obj.opponentInfo.ironReward;
                dMatchInfo.winMedal = obj.opponentInfo.winMedal;
                dMatchInfo.lossMedal = obj.opponentInfo.lossMedal;
                dMatchInfo.food = obj.opponentInfo.food;
                dMatchInfo.iron = obj.opponentInfo.iron;
                dMatchInfo.towerSn = obj.opponentInfo.towerSn;
                dMatchInfo.foodLoss = obj.opponentInfo.foodLoss;
                dMatchInfo.ironLoss = obj.opponentInfo.ironLoss;
                dMatchInfo.avatarInfo = obj.opponentInfo.avatarInfo;
                dMatchInfo.leagueId = obj.opponentInfo.leagueId;
                dMatchInfo.leagueName = obj.opponentInfo.leagueName;

                //军衔
                medalLv = CommonUtil.CalculateMedalLv(obj.opponentInfo.medal);
                //清空队伍
                _teamHeroData.Clear();
                // Five nulls give the list fixed slots, so the indexed assignment below can place
                // heroes by position in any order they arrive.
                _teamHeroData.Add(null);
                _teamHeroData.Add(null);
                _teamHeroData.Add(null);
                _teamHeroData.Add(null);
                _teamHeroData.Add(null);
                // Both totals are reset here so they describe only this reply's heroes, not a sum
                // across several matches.
                teamCost = 0;
                teamPower = 0;
                // Each opponent hero adds FightNum, plus its troop's TeamPower only when troopSn
                // is above 5, plus its artifact's Power when one is carried. Example: FightNum
                // 1000, troopSn 6 with TeamPower 200, artifact Power 50 gives 1250. With troopSn 5
                // the same hero gives 1050.
                foreach (var item in obj.opponentInfo.heros)
                {
                    var hd = new HeroData();
                    // The hero arrives as a HotMsg type and is converted to msg.DHero before
                    // InitData, together with its troop and equipment fields.
                    hd.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(item.hero), item.troopSn, item.troopLevel, item.troopGrade, item.equipmentSn, item.equipmentLevel,item.equipmentRank);
                    // Positions are 1-based, so position 1 fills index 0. Any position outside 1
                    // to 5 makes the list indexer throw, because the list holds exactly five
                    // slots.
                    _teamHeroData[item.position - 1] = hd;
                    teamPower += hd.FightNum;
                    if (hd.carryTroop != null)
                        //5级后战车会有加成
                        if (item.troopSn > 5)
                            teamPower += hd.carryTroop.TeamPower;
                    //有神器加成
                    if (hd.carryArtifact != null)
                        teamPower += hd.carryArtifact.Power;
                    teamCost += hd.TeamCost;
                }

                // A second pass builds the HotMsg copies stored on dMatchInfo. They carry the hero
                // fields, position and troop fields, but not the equipment fields used in the
                // first pass.
                foreach (var item in obj.opponentInfo.heros)
                {
                    var info = new HotMsg.DMatchHero();
                    var hero = new HotMsg.DHero();
                    hero.id = item.hero.id;
                    hero.confId = item.hero.confId;
                    hero.level = item.hero.level;
                    hero.exp = item.hero.exp;
                    hero.rank = item.hero.rank;
                    hero.skillLevel = item.hero.skillLevel;
                    hero.locked = item.hero.locked;
                    // The new DHero's talents collection is appended to rather than assigned, so
                    // it holds exactly the opponent hero's talents.
                    hero.talents.AddRange(item.hero.talents);
                    hero.grade = item.hero.grade;
                    hero.breakHeroLevel = item.hero.breakHeroLevel;
                    hero.breakCount = item.hero.breakCount;
                    hero.breakTask = item.hero.breakTask;
                    hero.comBreakTasks = item.hero.comBreakTasks;
                    info.hero = hero;
                    info.position = item.position;
                    info.troopSn = item.troopSn;
                    info.troopLevel = item.troopLevel;
                    info.troopGrade = item.troopGrade;
                    dMatchInfo.heros.Add(info);
                }

                if (obj.opponentInfo.id != lastPlayerId)
                {
                    lastPlayerId = obj.opponentInfo.id;
                }
            }
            else
            {
                // Only these three fields change on failure; result was already set to false
                // above.
                errorCode = obj.errorCode;
                pvpBattleType = (PvpBattleType)obj.pvpBattleType;
                pvpBattleParam = obj.pvpBattleParam;
            }

            // Raised after either branch, so a listener sees both successful and failed matches.
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_PvpMatch);
        }
        /// <summary>
        /// Returns an opponent's total power using the same per-hero formula as SCPvpMatchResult.
        /// As a side effect it stores each rebuilt HeroData in _teamHeroTournamentData by position.
        /// An empty hero list returns 0 and leaves the slots untouched.
        /// </summary>
        public int GetMatchInfoTeamPower(HotMsg.DMatchInfo info)
        {
            int GetTeamPower = 0;
            foreach (var item in info.heros)
            {
                var hd = new HeroData();
                hd.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(item.hero), item.troopSn, item.troopLevel, item.troopGrade, item.equipmentSn, item.equipmentLevel,item.equipmentRank);
                // Requires _teamHeroTournamentData to already hold five slots, as set by
                // SCRaidContestMatchResult. On an empty list or with a position outside 1 to 5,
                // the indexer throws.
                _teamHeroTournamentData[item.position - 1] = hd;
                GetTeamPower += hd.FightNum;
                if (hd.carryTroop != null)
                    //5级后战车会有加成
                    if (item.troopSn > 5)
                        GetTeamPower += hd.carryTroop.TeamPower;
                //有神器加成
                if (hd.carryArtifact != null)
                    GetTeamPower += hd.carryArtifact.Power;
            }
            return GetTeamPower;
        }
        /// <summary>
        /// Splits an opponent's heroes into three totals by teamId, one per NewDefTeamID in order,
        /// using the usual formula (FightNum, troop power if troopSn is above 5, artifact power).
        /// Heroes whose teamId matches none of the three are ignored, and all three outputs start
        /// at 0. Unlike GetMatchInfoTeamPower, it stores nothing.
        /// </summary>
        public void GetTournamentMatchInfoTeamPower(HotMsg.DMatchInfo info, out int power_1 ,out int power_2, out int power_3)
        {
            power_1 = 0;
            power_2 = 0;
            power_3 = 0;
            foreach (var item in info.heros)
            {
                // Example: heroes with teamId 1001 worth 800 and 1003 worth 500 give power_1 =
                // 800, power_2 = 0, power_3 = 500.
                if (item.teamId == NewDefTeamID_1)
                {
                    var hd = new HeroData();
                    hd.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(item.hero), item.troopSn, item.troopLevel, item.troopGrade, item.equipmentSn, item.equipmentLevel,item.equipmentRank);
                    power_1 += hd.FightNum;
                    if (hd.carryTroop != null)
                        if (item.troopSn > 5)
                            power_1 += hd.carryTroop.TeamPower;
                    if (hd.carryArtifact != null)
                        power_1 += hd.carryArtifact.Power;
                }
                else if (item.teamId == NewDefTeamID_2)
                {
                    var hd = new HeroData();
                    hd.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(item.hero), item.troopSn, item.troopLevel, item.troopGrade, item.equipmentSn, item.equipmentLevel,item.equipmentRank);
                    power_2 += hd.FightNum;
                    if (hd.carryTroop != null)
                        if (item.troopSn > 5)
                            power_2 += hd.carryTroop.TeamPower;
                    if (hd.carryArtifact != null)
                        power_2 += hd.carryArtifact.Power;
                }
                else if (item.teamId == NewDefTeamID_3)
                {
                    var hd = new HeroData();
                    hd.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(item.hero), item.troopSn, item.troopLevel, item.troopGrade, item.equipmentSn, item.equipmentLevel,item.equipmentRank);
                    power_3 += hd.FightNum;
                    if (hd.carryTroop != null)
                        if (item.troopSn > 5)
                            power_3 += hd.carryTroop.TeamPower;
                    if (hd.carryArtifact != null)
                        power_3 += hd.carryArtifact.Power;
                }
            }
        }


        #endregion

        #region 突袭者锦标赛

        /// <summary>
        /// Base tournament state. The first Init message is kept as is, and later Init and Update
        /// messages merge their specified fields into its raidContest.
        /// </summary>
        public HotMsg.SCRaidContestInit mSCRaidContestInit { get; private set; }
        public SCRaidContestUpdate mSCRaidContestUpdate { get; private set; }
        public SCRaidContestLogUpdate mSCRaidContestLogUpdate { get; private set; }
        public SCRaidContestMatchResult mSCRaidContestMatchResult { get; private set; }
        public SCRaidContestBattle mSCRaidContestBattle { get; private set; }
        public SCRaidContestGainRankReward mSCRaidContestGainRankReward { get; private set; }
        public SCRaidContestRanking mSCRaidContestRanking { get; private set; }

        /// <summary>
        /// 突袭者锦标赛红点状态
        /// </summary>
        public void SetRedNodeState()
        {
            //第一部分,报名界面
            if (mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.BeingActive &&
                mSCRaidContestInit.raidContest.signUp == false)
            {
                // Checks run in order, and the first match picks the red-dot type. Active and not
                // signed up gives Register. Active and signed up gives a team check. DoingTask,
                // signed up and with energy above 0 gives Prize. Anything else gives Null. Reads
                // mSCRaidContestInit without a null check, so it must run only after an Init
                // message.
                int type = (int) RaidsRedNoteType.Register;
                SetRedNode(type);
            }
            //第二部分,报名成功 匹配取消,匹配界面
            else if (mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.BeingActive &&
                mSCRaidContestInit.raidContest.signUp == true)
            {
                //新联盟战多页签亮红点逻辑
                if (mSCRaidContestInit.model == (int) BattleModeType.New)
                {
                    // In New mode all three defence teams must exist and be full to clear the
                    // warning. One missing or incomplete team is enough to give TeamNull.
                    TeamData team1 = EditTeamNewModel.Instance.GetDefTeamData(NewDefTeamID_1);
                    TeamData team2 = EditTeamNewModel.Instance.GetDefTeamData(NewDefTeamID_2);
                    TeamData team3 = EditTeamNewModel.Instance.GetDefTeamData(NewDefTeamID_3);
                    // Example: teams 1001 and 1002 full, 1003 with one empty slot gives TeamNull.
                    int type = (team1 != null && team2 != null && team3 != null && team1.TeamHeroIsFull() &&
                                team2.TeamHeroIsFull() && team3.TeamHeroIsFull())
                        ? (int) RaidsRedNoteType.Normal
                        : (int) RaidsRedNoteType.TeamNull;
                    SetRedNode(type);
                    // Returns early so the single-team check below, which reads DefTeamID, applies
                    // only to modes other than New.
                    return;
                }

                
                // Outside New mode only the one defence team 701 decides between Normal and
                // TeamNull.
                TeamData mTeamData = EditTeamNewModel.Instance.GetDefTeamData(DefTeamID);
                int redNoteType = (mTeamData != null && mTeamData.TeamHeroIsFull())
                    ? (int) RaidsRedNoteType.Normal
                    : (int) RaidsRedNoteType.TeamNull;
                SetRedNode(redNoteType);
            }
            //第三部分,领奖界面
            else if (mSCRaidContestInit.raidContest.signUp &&
                     mSCRaidContestInit.raidContest.raidContestStatus == MileagesActivityState.DoingTask &&
                     mSCRaidContestInit.raidContest.energy > 0)
            {
                // Status DoingTask with signUp true and energy 0 falls through to Null instead.
                int type = (int) RaidsRedNoteType.Prize;
                SetRedNode(type);
            }
            else
            {
                // Also reached when the status is BeingActive but neither of the earlier branches
                // matched, which cannot happen since signUp is either true or false.
                int type = (int) RaidsRedNoteType.Null;
                SetRedNode(type);
            }
        }

        /// <summary>
        /// Writes the same value to both the tournament dot and the main-UI dot, so the two always
        /// show the same state.
        /// </summary>
        public void SetRedNode(int value)
        {
            RedDotManager.Instance.SetPoint(HotRedDotType.RaidsTournament, value);
            RedDotManager.Instance.SetPoint(HotRedDotType.RaidsTournamentMainUI, value);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void SCRaidContestInit(HotMsg.SCRaidContestInit data)
        {
            // On the first message the whole object is stored and the ranking is requested. On
            // later ones only sn is always overwritten, and raidContest fields are copied only
            // when their Specified flag is set. Unflagged fields keep their earlier values.
            if (mSCRaidContestInit != null)
            {
                mSCRaidContestInit.sn = data.sn;
                // Example: a later Init carrying only energySpecified and energy 3 changes energy
                // to 3 and leaves score, signUp and the other fields as they were.
                if (data.raidContest.raidContestStatusSpecified)
                {
                    mSCRaidContestInit.raidContest.raidContestStatus = data.raidContest.raidContestStatus;
                }

                if (data.raidContest.scoreSpecified)
                {
                    mSCRaidContestInit.raidContest.score = data.raidContest.score;
                }

                if (data.raidContest.energySpecified)
                {
                    mSCRaidContestInit.raidContest.energy = data.raidContest.energy;
                }

                if (data.raidContest.attackNumSpecified)
                {
                    mSCRaidContestInit.raidContest.attackNum = data.raidContest.attackNum;
                }

                if (data.raidContest.failureSpecified)
                {
                    mSCRaidContestInit.raidContest.failure = data.raidContest.failure;
                }

                if (data.raidContest.buyFailureNumSpecified)
                {
                    mSCRaidContestInit.raidContest.buyFailureNum = data.raidContest.buyFailureNum;
                }

                if (data.raidContest.rewardFlagSpecified)
                {
                    mSCRaidContestInit.raidContest.rewardFlag = data.raidContest.rewardFlag;
                }

                if (data.raidContest.lastTimeSpecified)
                {
                    mSCRaidContestInit.raidContest.lastTime = data.raidContest.lastTime;
                }

                if (data.raidContest.signUpSpecified)
                {
                    mSCRaidContestInit.raidContest.signUp = data.raidContest.signUp;
                }

                if (data.raidContest.rankRatioSpecified)
                {
                    mSCRaidContestInit.raidContest.rankRatio = data.raidContest.rankRatio;
                }
            }
            else
            {
                // The incoming message becomes the stored base itself, so later merges change this
                // same object.
                mSCRaidContestInit = data;
                //请求排行榜
                CSRaidContestRanking();
            }

            // Red dots are recomputed after the merge so they reflect the new status, signUp and
            // energy before the view is notified.
            SetRedNodeState();
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE);
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        public void SCRaidContestUpdate(SCRaidContestUpdate data)
        {
            // The raw update is kept, but only its flagged fields are merged into
            // mSCRaidContestInit, using the same field-by-field rule as the later-Init path. It
            // dereferences mSCRaidContestInit directly, so an Init must have been received first.
            mSCRaidContestUpdate = data;
            // Each field is copied only when its Specified flag is set, so an update that omits a
            // field never resets it to a default.
            if (mSCRaidContestUpdate.raidContest.raidContestStatusSpecified)
            {
                mSCRaidContestInit.raidContest.raidContestStatus = mSCRaidContestUpdate.raidContest.raidContestStatus;
            }

            if (mSCRaidContestUpdate.raidContest.scoreSpecified)
            {
                mSCRaidContestInit.raidContest.score = mSCRaidContestUpdate.raidContest.score;
            }

            if (mSCRaidContestUpdate.raidContest.energySpecified)
            {
                mSCRaidContestInit.raidContest.energy = mSCRaidContestUpdate.raidContest.energy;
            }

            if (mSCRaidContestUpdate.raidContest.attackNumSpecified)
            {
                mSCRaidContestInit.raidContest.attackNum = mSCRaidContestUpdate.raidContest.attackNum;
            }

            if (mSCRaidContestUpdate.raidContest.failureSpecified)
            {
                mSCRaidContestInit.raidContest.failure = mSCRaidContestUpdate.raidContest.failure;
            }

            if (mSCRaidContestUpdate.raidContest.buyFailureNumSpecified)
            {
                mSCRaidContestInit.raidContest.buyFailureNum = mSCRaidContestUpdate.raidContest.buyFailureNum;
            }

            if (mSCRaidContestUpdate.raidContest.rewardFlagSpecified)
            {
                mSCRaidContestInit.raidContest.rewardFlag = mSCRaidContestUpdate.raidContest.rewardFlag;
            }

            if (mSCRaidContestUpdate.raidContest.lastTimeSpecified)
            {
                mSCRaidContestInit.raidContest.lastTime = mSCRaidContestUpdate.raidContest.lastTime;
            }

            if (mSCRaidContestUpdate.raidContest.signUpSpecified)
            {
                mSCRaidContestInit.raidContest.signUp = mSCRaidContestUpdate.raidContest.signUp;
            }

            if (mSCRaidContestUpdate.raidContest.rankRatioSpecified)
            {
                mSCRaidContestInit.raidContest.rankRatio = mSCRaidContestUpdate.raidContest.rankRatio;
            }

            SetRedNodeState();
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE);
        }

        /// <summary>
        /// 战报更新
        /// </summary>
        public void SCRaidContestLogUpdate(SCRaidContestLogUpdate data)
        {
            // The first log message is stored as is. Later ones update defenseRatio when flagged
            // and append battle logs whose id is not yet stored, so a resent entry is not listed
            // twice.
            if (mSCRaidContestLogUpdate != null)
            {
                if (data.defenseRatioSpecified)
                {
                    mSCRaidContestLogUpdate.defenseRatio = data.defenseRatio;
                }

                // Each incoming log is checked against the stored list, and that list grows during
                // the loop. A repeated id within one batch is therefore also added only once.
                for (int i = 0; i < data.battleLog.Count; i++)
                {
                    DRaidContestBattleLog log = data.battleLog[i];
                    // A null or empty stored list takes the whole batch through the else branch
                    // instead of the id check.
                    if (mSCRaidContestLogUpdate.battleLog != null && mSCRaidContestLogUpdate.battleLog.Count > 0)
                    {
                        int index = -1;
                        // A linear scan per incoming log, so merging n incoming into m stored logs
                        // costs about n times m comparisons.
                        for (int j = 0; j < mSCRaidContestLogUpdate.battleLog.Count; j++)
                        {
                            if (mSCRaidContestLogUpdate.battleLog[j].id == log.id)
                            {
                                index = j;
                            }
                        }

                        // Example: stored ids 1 and 2 with incoming ids 2 and 3 leaves ids 1, 2
                        // and 3.
                        if (index == -1)
                        {
                            mSCRaidContestLogUpdate.battleLog.Add(log);
                        }
                    }
                    else
                    {
                        // The whole incoming batch is copied as is without the id check, and the
                        // break stops the outer loop so it is not added twice.
                        mSCRaidContestLogUpdate.battleLog = new List<DRaidContestBattleLog>();
                        mSCRaidContestLogUpdate.battleLog.AddRange(data.battleLog);
                        break;
                    }
                }
            }
            else
            {
                // The first message becomes the stored log object, and later merges change it.
                mSCRaidContestLogUpdate = data;
            }

            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_RAIDS_NEW_TOURNAMENT_UPDATE);
        }

        /// <summary>
        /// 请求报名
        /// </summary>
        public void CSRaidContestSignUp()
        {
            // Sends an empty sign-up request; the answer arrives in SCRaidContestSignUpResult.
            HotNet.Send(new CSRaidContestSignUp());
        }

        /// <summary>
        /// 报名返回
        /// </summary>
        public void SCRaidContestSignUpResult(SCRaidContestSignUpResult data)
        {
            // Only ret 0 shows the confirmation; any other code is ignored here without a message.
            if (data.ret == 0)
            {
                GetBeginTimesInfo();
                // The message text is formatted with the time until the tournament starts. That
                // time comes from GetBeginTimesInfo, so it depends on mSCRaidContestInit having
                // been set.
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,new Window_TwiceNotarizeScript.Param(){
                    TitleID = LanguageManager.Instance.GetLanguageText("raids_tournament_registration_registered_title"),
                    InfoID = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_registration_ongoing_message"),GetBeginTimesInfo()),
                    OpenType = OpenTwiceNotarizeType.One,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK=()=>{WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);}});
            }
        }
        /// <summary>
        /// Builds the countdown text: config start time converted to a timestamp, plus the
        /// TOURNAMENT_PREPARE_TIME constant, minus the player's current timestamp. Example: start
        /// 1000, prepare 600, now 1200 gives 400 passed to ToTimeText4.
        /// </summary>
        string GetBeginTimesInfo()
        {
            HotConfTournamentActive activeCfg = HotConfTournamentActive.Get(mSCRaidContestInit.sn);
            // int.Parse throws if the constant's value is not a valid integer.
            int prepareTime = int.Parse(ConfConstants.Get("TOURNAMENT_PREPARE_TIME").value);
            
            // The sum is cast to int, so it must stay within the int range.
            int startTime = (int)(TimeHelper.StringDataTimeToTimestamp(activeCfg.startTime)+prepareTime);
            // A start already in the past gives a negative difference, and that value is passed to
            // the formatter unchanged.
            string timeText=TimeHelper.ToTimeText4(startTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
            return timeText;
        }
        /// <summary>
        /// 请求匹配队列
        /// </summary>
        public void CSRaidContestMatch()
        {
            HotNet.Send(new CSRaidContestMatch());
        }

        /// <summary>
        /// 队列返回
        /// </summary>
        public void SCRaidContestMatchResult(SCRaidContestMatchResult data)
        {
            // Stores the opponent reply and resets the tournament team to five empty slots.
            // GetMatchInfoTeamPower can then fill it by position without a leftover hero from the
            // last opponent.
            mSCRaidContestMatchResult = data;
            _teamHeroTournamentData.Clear();
            _teamHeroTournamentData.Add(null);
            _teamHeroTournamentData.Add(null);
            _teamHeroTournamentData.Add(null);
            _teamHeroTournamentData.Add(null);
            _teamHeroTournamentData.Add(null);
            //匹配到对手
            NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_TournamentMatch);
        }

        /// <summary>
        /// 请求进入战斗
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="targetId"></param>
        public void CSRaidContestBattle(int teamId, long targetId)
        {
            // The ident comes from BattleServerModel.GetGuid and travels with the team and target
            // ids.
            HotNet.Send(new CSRaidContestBattle()
            {
                ident = HotSingleton<BattleServerModel>.Instance.GetGuid(),
                teamId = teamId,
                targetId = targetId,
            });
            // Only New-mode tournaments arm the 6-second check for whether the battle actually
            // started.
            if (mSCRaidContestInit != null && mSCRaidContestInit.model == (int)BattleModeType.New)
            {
                UnityUtil.SetTimeOut(6f,DelayCallRaidContestBattle);
            }
        }

        /// <summary>
        /// Raised by the timeout when no battle has started, and cleared when SCRaidContestBattle
        /// arrives.
        /// </summary>
        public bool isReSendRaidContestBattle = false;
        /// <summary>
        /// Starts at 0; this class never reads or changes it.
        /// </summary>
        public int timeStampSendRaidContestBattle = 0;   
        /// <summary>
        /// 进入战斗返回
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestBattle(SCRaidContestBattle data)
        {
            // Storing the reply and clearing the resend flag come before the hand-off, so the
            // battle model sees a settled state.
            mSCRaidContestBattle = data;
            isReSendRaidContestBattle = false;
            // The battle reply is passed on to BattleServerModel, which handles it from here.
            HotSingleton<BattleServerModel>.Instance.SCRaidContestBattle(data);
        }

        /// <summary>
        /// 请求战斗队伍信息
        /// </summary>
        public void CSRaidContestBattleInfo()
        {
            // Uses the opponent id from the last match reply, so SCRaidContestMatchResult must
            // have arrived before this is called.
            HotNet.Send(new CSRaidContestBattleInfo()
            {
                targetId = mSCRaidContestMatchResult.opponentInfo.id
            });
        }

        /// <summary>
        /// 战斗队伍信息返回
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestBattleInfo(SCRaidContestBattleInfo data)
        {
            // The reply is passed straight through; this class stores nothing from it.
            HotSingleton<BattleServerModel>.Instance.SCRaidContestBattleInfo(data);
        }

        /// <summary>
        /// Timeout callback armed by CSRaidContestBattle. If BattleManager still reports no battle
        /// once it runs, it logs an error and sets isReSendRaidContestBattle. If a battle has
        /// started, it does nothing.
        /// </summary>
        private void DelayCallRaidContestBattle()
        {
            // The timer is not cancelled when the battle reply arrives, so this check is what
            // makes a late callback harmless.
            if (!HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError(string.Format("CSRaidContestBattle time out "));
                isReSendRaidContestBattle = true;
                // The transition window, which hears this notice, is told about the start failure
                // only when it is both open and active.
                if (WindowManager.IsOpen(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION) && WindowManager.IsActive(HotWindowType.WINDOW_NEWTOURNAMENTBATTLETRANSITION))
                {
                    NotificationManager.Instance.Notify("ApplicationCMD_UpdateViewNewTournamentBattleTransition",FromBattleResultType.StartBattleError);    
                }
            }
        }

        /// <summary>
        /// 请求购买报名次数
        /// </summary>
        /// <param name="needNum"></param>
        public void CSRaidContestBuyFailure(int needNum)
        {
            // Gems are compared on the client first. With enough gems the request is sent only
            // after the player confirms. Otherwise no request is sent and the shortage prompt
            // appears instead.
            if (PlayerModel.Instance.Gem >=needNum)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm,new Window_TwiceTokenConfirmScript.Param(){
                    Action_Confirm=()=>
                    {
                        // Sent from the confirm callback, so closing the dialog without confirming
                        // sends nothing.
                        HotNet.Send(new CSRaidContestBuyFailure());
                    },NeedGemNum = needNum});
            }
            else 
            {
                GemNotEnoughTip();
            }
        }
        /// <summary>
        /// Opens the insufficient-gems prompt. Its OK button opens the gem shop, and closing the
        /// shop opens the main menu.
        /// </summary>
        void GemNotEnoughTip()
    {
        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,new Window_TwiceNotarizeScript.Param(){
            OK=()=>{WindowManager.ShowWindow(WindowID.WindowID_Shop,new Window_ShopScript.Param
                {
                    OpenShopType = OpenShopType.Gem, CloseCallBack = () =>
                    {
                        // Runs when the shop closes, whatever the player did there.
                        WindowManager.ShowWindow(WindowID.WindowID_MainMenu);
                    }
                });},
            TitleID=LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
            InfoID=LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
            OpenType = OpenTwiceNotarizeType.One,
            OKID= "insufficient_gems_panel_btn_001",
        });
    }
        /// <summary>
        /// 购买报名次数返回
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestBuyFailure(SCRaidContestBuyFailure data)
        {
        }

        /// <summary>
        /// 排名奖励返回
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestGainRankReward(SCRaidContestGainRankReward data)
        {
            // A non-zero ret drops the reward, and it is neither shown nor stored.
            if (data.ret == 0)
            {
                mSCRaidContestGainRankReward = data;
                // The reward window opens at once when the raids window is open or active.
                // Otherwise the whole message is queued in MessageQueueManager under
                // RaidsTournamentGetReward for later display.
                if (WindowManager.IsOpen(WindowID.WindowID_Window_Raids) ||
                    WindowManager.IsActive(WindowID.WindowID_Window_Raids))
                {
                    WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTREWARD,
                        new Window_TournamentBoxGetReward.Param()
                        {
                            Score = data.score,
                            RankRatio = data.rankRatio,
                            DDropInfo = data.dropInfo,
                        });
                }
                else
                {
                    // The queued item is the same message object that was stored above.
                    Singleton<MessageQueueManager>.Instance.AddMessage((int) MessageQueueType.RaidsTournamentGetReward, true, data);
                }
            }
        }

        /// <summary>
        /// 请求联盟锦标赛自己数据
        /// </summary>
        public void CSRaidContestRanking()
        {
            HotNet.Send(new CSRaidContestRanking());
        }

        /// <summary>
        /// 联盟锦标赛自己数据返回
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestRanking(SCRaidContestRanking data)
        {
            // Replaces the earlier ranking; there is no merge as with the init or log messages.
            mSCRaidContestRanking = data;
        }

        /// <summary>
        /// 请求联盟锦标赛自己个人数据
        /// </summary>
        public void CSRaidContestData()
        {
            HotNet.Send(new CSRaidContestData());
        }
        /// <summary>
        /// 英雄是否在世界锦标赛
        /// </summary>
        public bool HeroInToutnamentTeam(int heroID)
        {
            // Checks the team 701 hero values first, then the three New-mode defence teams in
            // order, and returns true on the first match. Attack teams are not checked for heroes.
            // Each lookup is dereferenced directly, so every id must resolve to a team.
            if (EditTeamNewModel.Instance.GetShowTeamData(DefTeamID).heroDict.Values.Contains(heroID))
            {
                return true;
            }
            else
            {
                if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_1).heroDict.Values.Contains(heroID))
                {
                    return true;
                }
                else
                {
                    if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_2).heroDict.Values.Contains(heroID))
                    {
                        return true;
                    }
                    else
                    {
                        if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_3).heroDict.Values.Contains(heroID))
                        {
                            return true;
                        }
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// 获取英雄在世界锦标赛中的队伍ID,没有id则默认防守队伍，为0表示没有结果
        /// </summary>
        /// <param name="heroID"></param>
        /// <returns></returns>
        public int GetToutnamentTeamID(int heroID)
        {
            // Same search order as HeroInToutnamentTeam but returns the team id found. Example: a
            // hero only in team 1002 returns 1002. A hero in both 701 and 1001 returns 701.
            if (EditTeamNewModel.Instance.GetShowTeamData(DefTeamID).heroDict.Values.Contains(heroID))
            {
                return DefTeamID;
            }
            else
            {
                if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_1).heroDict.Values.Contains(heroID))
                {
                    return NewDefTeamID_1;
                }
                else
                {
                    if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_2).heroDict.Values.Contains(heroID))
                    {
                        return NewDefTeamID_2;
                    }
                    else
                    {
                        if (EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_3).heroDict.Values.Contains(heroID))
                        {
                            return NewDefTeamID_3;
                        }
                    }
                }
            }
            // 0 means the hero is in none of the four defence teams.
            return 0;
        }
        public bool TroopInToutnamentTeam(int troopID)
        {
            // Troops are checked in both defence and attack teams: the single pair 701 and 7001
            // first, then all six New-mode teams. The first match returns true.
            TeamData defTeamData = EditTeamNewModel.Instance.GetShowTeamData(DefTeamID);
            TeamData attTeamData = EditTeamNewModel.Instance.GetShowTeamData(ATTTeamID);
            if (defTeamData.troopDict.Values.Contains(troopID) || attTeamData.troopDict.Values.Contains(troopID))
            {
                return true;
            }
            else
            {
                // Reached only when neither single team holds the troop. All six New-mode teams
                // are fetched before the combined check.
                TeamData defTeamData_1 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_1);
                TeamData defTeamData_2 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_2);
                TeamData defTeamData_3 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_3);

                TeamData attTeamData_1 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_1);
                TeamData attTeamData_2 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_2);
                TeamData attTeamData_3 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_3);
                if (defTeamData_1.troopDict.Values.Contains(troopID) || defTeamData_2.troopDict.Values.Contains(troopID) || defTeamData_3.troopDict.Values.Contains(troopID)
                    || attTeamData_1.troopDict.Values.Contains(troopID) || attTeamData_2.troopDict.Values.Contains(troopID) || attTeamData_3.troopDict.Values.Contains(troopID))
                {
                    return true;
                }
            }
            return false;
        }
        public bool ArtifactInToutnamentTeam(int heroID)
        {
            // Same two-stage search as TroopInToutnamentTeam, but the argument is compared against
            // artifactDict values in the single pair and then in the six New-mode teams.
            TeamData defTeamData = EditTeamNewModel.Instance.GetShowTeamData(DefTeamID);
            TeamData attTeamData = EditTeamNewModel.Instance.GetShowTeamData(ATTTeamID);
            if (defTeamData.artifactDict.Values.Contains(heroID) || attTeamData.artifactDict.Values.Contains(heroID))
            {
                return true;
            }
            else
            {
                TeamData defTeamData_1 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_1);
                TeamData defTeamData_2 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_2);
                TeamData defTeamData_3 = EditTeamNewModel.Instance.GetShowTeamData(NewDefTeamID_3);

                TeamData attTeamData_1 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_1);
                TeamData attTeamData_2 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_2);
                TeamData attTeamData_3 = EditTeamNewModel.Instance.GetShowTeamData(NewAtkTeamID_3);

                if (defTeamData_1.artifactDict.Values.Contains(heroID) || defTeamData_2.artifactDict.Values.Contains(heroID) || defTeamData_3.artifactDict.Values.Contains(heroID)
                   || attTeamData_1.artifactDict.Values.Contains(heroID)||attTeamData_2.artifactDict.Values.Contains(heroID) || attTeamData_3.artifactDict.Values.Contains(heroID))
                {
                    return true;
                }
            }
            // False only when none of the eight teams lists the value in its artifactDict.
            return false;
        }
        #endregion
    }
}
