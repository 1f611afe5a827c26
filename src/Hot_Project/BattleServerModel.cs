/*
 * Builds the client's record of a single battle, from the server's start message to the result
 * sent back. Each start handler drops messages that arrive during a battle or carry a mismatched
 * ident. It then resets the shared seed, round dictionary and hero map, fills a fresh
 * DBattleResult with rewards, waves and team, and raises the notification that opens the battle.
 * During the fight, wave-end HP, boss damage and input events are written into that object and
 * queued for saving as local JSON. SendBattleResultEnd finalizes and sends it, waiting for a
 * connection or resending on timeout, and SendBattleDataLocal resends a saved record after
 * reconnecting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using HotMsg;
using LitJson;
using Hot_Project.BattleLogic;
using UnityEngine;
using Random = UnityEngine.Random;
using Coroutine = UnityEngine.Coroutine;

namespace Hot_Project
{
    /// <summary>
    /// Used through HotSingleton, so one instance holds the state of whichever battle started last.
    /// Every start handler overwrites the shared fields and keeps no copy of the previous battle.
    /// </summary>
    public class BattleServerModel : HotSingleton<BattleServerModel>
    {
        #region 战斗数据记录  保存程序启动间  战斗中获知内容
        //记录保存所有服务端交给客户端进行战斗固定值
        Dictionary<int, DBattleRoundInfo> BattleRoundDic = new Dictionary<int, DBattleRoundInfo>();
        /// <summary>
        /// Maps hero id to the DBattleResultHero object that InitBattleResultStart also appends to
        /// dBattleResult.heros. Both hold the same object, so writing endHp through this map
        /// changes the entry that is sent. Add throws on a repeated id, which is why every handler
        /// clears the map before the team is loaded.
        /// </summary>
        Dictionary<int, DBattleResultHero> BattleHeroResult = new Dictionary<int, DBattleResultHero>();
        /// <summary>
        /// Typed log entries appended by SetBattleResultLog and emptied by InitBattleResultStart at
        /// each battle start.
        /// </summary>
        List<DBattleResultLog> _battleResultLogList = new List<DBattleResultLog>();
        /// <summary>
        /// Enemy heroes for the PvP-style battles, laid out as five slots where index equals
        /// position minus one and empty positions stay null. InitBattlePvpMatchTeam rebuilds it
        /// from the match list.
        /// </summary>
        public List<HeroData> PvpTeamEnemyData = new List<HeroData>();
        #endregion

        /// <summary>
        /// Holds the most recent JSON text of dBattleResult, produced by SaveBattleDataLocal just
        /// before it is written to disk.
        /// </summary>
        private string battleResultStr = "";
        /// <summary>
        /// Read once when the instance is constructed, so the local save folder is fixed for the
        /// object's lifetime. CreateLocalFile joins it with a file name.
        /// </summary>
        private string AppPath = Application.persistentDataPath;

        #region  私有变量
        /// <summary>
        /// The ident is not stored here. Each access reads it from the global BattleServerModel
        /// singleton, and every start handler compares the ident in the server message with it and
        /// returns early on a mismatch.
        /// </summary>
        private int Ident
        {
            get
            {
                return Singleton<global::BattleServerModel>.Instance.ident;
            }
        }
        /// <summary>
        /// The three skill ids are set by the mine, tournament and balance handlers. The mine id
        /// falls back to 0 when the message leaves skillId unspecified, while the other two copy
        /// the message value without such a check.
        /// </summary>
        private int _mineBattleSkillId;
        public int MineBattleSkillId { get { return _mineBattleSkillId; } }
        private int tournamentBattleSkillId;
        public int TournamentBattleSkillId { get { return tournamentBattleSkillId; } }
        private int balanceBattleSkillId;
        public int BalanceBattleSkillId { get { return balanceBattleSkillId; } }

        private string _battleToken;//战斗唯一识别码， 本地有触发才传 重复进游戏需要存数据本地
        /// <summary>
        /// The setter writes every new token to the warning log, so each start handler and each
        /// resurrect appears there.
        /// </summary>
        public string battleToken { get { return _battleToken; } set { _battleToken = value; LogUtil.LogWarning("<color=blue>本次战斗的识别码:" + _battleToken + "</color>"); } }
        /// <summary>
        /// InitBattleResultStart looks up the team by this id, so handlers assign it before calling
        /// that method. The alliance war handler sets it to 0.
        /// </summary>
        public int curBattleTeamId;//战斗从服务端发送时的队伍ID 发送头数据时使用
        /// <summary>
        /// InitBattleResultStart stores the message's team here, null included. A null team makes
        /// it build the hero and item records from the locally edited team instead of
        /// BattleTeamModel.
        /// </summary>
        public DBattleTeam _battleTeam;//如果是NPC关卡 客户端生成此信息，否则，无此信息需要去common_battle 读取配表信息
        public int LevelId;
        public DStageLevelBattle dStageLevelBattle;
        public DStageLevelActivityBattle dStageLevelActivityBattle;
        /// <summary>
        /// Copied from each start message, passed to RandomBattle.InitRandomSeed before any round
        /// data is built, and echoed into dBattleResult.seed.
        /// </summary>
        public int seed;

        /// <summary>
        /// The result for the current battle. Each start handler replaces it with a new object
        /// before InitBattleResultStart appends heroes and items, and the update and send methods
        /// below write into that same object. Several of them dereference it without a null check.
        /// </summary>
        private DBattleResult dBattleResult;

        /// <summary>
        /// Filled only by SCRaidContestBattle from the message's model, battleCount and winCount,
        /// replacing the previous tournament's values.
        /// </summary>
        public int TournamentModel;//竞技场模式
        public int TournamentBattleTimes;//战斗总场次
        public int TournamentBattleWinCount;//胜利场次


        /// <summary>
        /// Copied from battleLogPush when the start message specifies it, and false whenever the
        /// message leaves it unspecified.
        /// </summary>
        public bool _isBattleLogPush;//是否上传战斗log
        /// <summary>
        /// Set only by the stage-level handler from obj.isFirst. Other battle types leave the
        /// previous value in place.
        /// </summary>
        bool m_IsFrist;
        public bool IsFrist
        {
            get
            {
                return m_IsFrist;
            }
        }
        /// <summary>
        /// Reward counters copied from the PvE start messages. TotalMaterialNum is food plus iron,
        /// so 120 food and 80 iron give 200. DropFoodAndIron is reset to 0 at every such start.
        /// </summary>
        public int TotalBoxNum = 0;
        public int TotalMaterialNum = 0;
        public int DropFoodNum = 0;
        public int DropIronNum = 0;
        public int DropRNum = 0;
        public int DropFoodAndIron = 0;
        #endregion

        #region 战斗状态记录


        /// <summary>
        /// _isSendResult marks that a CSBattleResult is waiting for a reply. _sendResultTime counts
        /// connection checks or resends and bounds both retry loops. InitBattleResultStart and
        /// SetBattleResultBool reset both.
        /// </summary>
        bool _isSendResult;
        int _sendResultTime = 0;

        /// <summary>
        /// The raw enemy list from the last PvP, tournament, balance or mine start message. Except
        /// for mine battles, the list is also converted into the five PvpTeamEnemyData slots.
        /// </summary>
        public List<DMatchHero> pvpTeamEnemyData;
        /// <summary>
        /// Number of entries in the match list, counted before slot placement. When two heroes
        /// share a position this exceeds the number of filled slots.
        /// </summary>
        public int PvpDMatchHeroCount = 0;

        /// <summary>
        /// Stored by SetHeroBreakTaskAnim, which ignores null, and cleared only by
        /// ClearBreakTaskAnimParam.
        /// </summary>
        public HeroBreakTaskAnimParam BreakTaskAnimParam;

        /// <summary>
        /// SCLeagueBossBattle fills the titan level and battlefield when it finds titan info. The
        /// world boss handler also writes m_TitanLevelId and m_WorldBossTitanBattlefield.
        /// </summary>
        private int m_TitanLevelId;
        private int m_TitanBattlefield;
        private int m_WorldBossTitanLevelId;
        private int m_WorldBossTitanBattlefield;

        /// <summary>
        /// Wall-clock snapshot taken by SetBattleStartTime. GetCurBattleTime measures elapsed
        /// milliseconds from it, and that value becomes the result's useTime.
        /// </summary>
        DateTime battleStartTime;
        public void SetBattleStartTime()
        {
            battleStartTime = DateTime.Now;
        }
        /// <summary>
        /// Returns the live object, not a copy, so callers see every later update and their own
        /// changes reach the message that is sent.
        /// </summary>
        public DBattleResult GetBattleResult()
        {
            return dBattleResult;
        }
        /// <summary>
        /// 回合波段信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, DBattleRoundInfo> GetBattleRoundDic()
        {
            // Returns the live dictionary, so a caller that changes it also changes what
            // GetBattleRoundInfo returns.
            return BattleRoundDic;
        }
        /// <summary>
        /// 战斗已经过去时间
        /// </summary>
        /// <returns></returns>
        public int GetCurBattleTime()
        {
            // Elapsed wall-clock time in milliseconds, truncated by the cast. For example, 2.5
            // seconds gives 2.5 * 1000 = 2500.
            return (int)((DateTime.Now - battleStartTime).TotalSeconds * 1000);
        }
        /// <summary>
        /// 是否有军团
        /// </summary>
        public bool HasFamily { get; private set; }



        /// <summary>
        /// Uses Unity's Time.time rather than DateTime, so wave timing follows scaled game time,
        /// while battle time follows the system clock.
        /// </summary>
        float waveStartTime;
        public void SetWaveStartTime()
        {
            waveStartTime = Time.time;
        }
        public int GetCurWaveEndTime()
        {
            // Whole seconds since SetWaveStartTime, truncated, so 3.9 seconds gives 3. Unlike
            // GetCurBattleTime this is seconds, not milliseconds, and it is written into each
            // wave's useTime.
            return (int)(Time.time - waveStartTime);
        }

        public bool IsWin()
        {
            // False until a result exists and SendBattleResultEnd or SetBattleResultWin4Replay has
            // marked it won.
            return dBattleResult != null && dBattleResult.isWin;
        }

        /// <summary>
        /// Expands the match list into five fixed slots. A hero with position 3 lands at index 2. A
        /// position outside 1 to 5 throws ArgumentOutOfRangeException, and when two heroes share a
        /// position the later one stays in the slot, though both are counted in PvpDMatchHeroCount.
        /// </summary>
        private void InitBattlePvpMatchTeam(List<DMatchHero> heroList)
        {
            // The raw list reference is kept as it is, beside the converted slots.
            pvpTeamEnemyData = heroList;
            // Reset to exactly five nulls so that every position index exists before the indexed
            // assignment below.
            PvpTeamEnemyData.Clear();
            PvpTeamEnemyData.Add(null);
            PvpTeamEnemyData.Add(null);
            PvpTeamEnemyData.Add(null);
            PvpTeamEnemyData.Add(null);
            PvpTeamEnemyData.Add(null);
            foreach (DMatchHero dh in heroList)
            {
                HeroData h = new HeroData();
                // Each HeroData is built from the hero converted with MsgUtil.ConvertToMain plus
                // the troop and equipment fields carried beside it in the match entry.
                h.InitData(MsgUtil.ConvertToMain<msg.DHero>(dh.hero), dh.troopSn, dh.troopLevel, dh.troopGrade,
                    dh.equipmentSn, dh.equipmentLevel, dh.equipmentRank);
                PvpTeamEnemyData[dh.position - 1] = h;
            }
            PvpDMatchHeroCount = heroList.Count;
        }
        /// <summary>
        /// Fills dBattleResult.heros, dBattleResult.items and the BattleHeroResult map from the
        /// battle team. Callers must first set curBattleTeamId and create dBattleResult, because
        /// both are read here. A server-supplied team is loaded into BattleTeamModel and read back
        /// from it. A null team uses the locally edited team in EditTeamNewModel for the same id.
        /// </summary>
        private void InitBattleResultStart(DBattleTeam battleTeam)
        {
            // Clears the retry state, so a send loop from an earlier battle does not carry its
            // count into this one.
            _sendResultTime = 0;
            _isSendResult = false;
            // Logs from the previous battle are dropped here, at battle start.
            _battleResultLogList.Clear();
            _battleTeam = battleTeam;
            if (battleTeam != null)
            {
                // Loads the server team into BattleTeamModel so that the hero and item lists below
                // can be read back by team id.
                HotSingleton<BattleTeamModel>.Instance.Init(MsgUtil.ConvertToMain<msg.DBattleTeam>(battleTeam));
                List<BattleSHero> heroList = HotSingleton<BattleTeamModel>.Instance.HeroList(curBattleTeamId);
                for (int i = 0; i < heroList.Count; i++)
                {
                    BattleSHero shero = heroList[i];
                    // Null hero entries are skipped. This branch copies identity and level fields
                    // but not endHp, which SetHerosHp or SetHeroesHp can fill later.
                    if (shero != null)
                    {
                        DBattleResultHero hero = new DBattleResultHero();
                        hero.id = shero.Dhero.id;
                        hero.sn = shero.Dhero.sn;
                        hero.skillLevel = shero.Dhero.skillLevel;
                        hero.rank = shero.Dhero.rank;
                        hero.soldierSn = shero.Dhero.soldierSn;
                        hero.level = shero.Dhero.level;
                        hero.position = shero.Dhero.position;
                        hero.soldierLevel = shero.Dhero.soldierLevel;
                        dBattleResult.heros.Add(hero);
                        // The same object as in dBattleResult.heros, keyed by hero id for later HP
                        // updates. A repeated id throws ArgumentException.
                        BattleHeroResult.Add(hero.id, hero);
                    }
                }
                // Items are recorded with their sn and count, and null entries are skipped.
                List<msg.DItemInfo> items = HotSingleton<BattleTeamModel>.Instance.ItemList(curBattleTeamId);
                for (int i = 0; i < items.Count; i++)
                {
                    msg.DItemInfo item = items[i];
                    if (item != null)
                    {
                        DBattleResultItem dbl = new DBattleResultItem();
                        dbl.sn = item.sn;
                        dbl.amount = item.count;
                        dBattleResult.items.Add(dbl);
                    }
                }
            }
            else
            {
                // Clears the server team model, so nothing from an earlier server team can be read
                // back during this battle.
                HotSingleton<BattleTeamModel>.Instance.Clear();
                TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(curBattleTeamId);
                // Team slots are numbered 1 to 5. A slot without a hero returns null and is
                // skipped.
                for (int i = 1; i <= 5; i++)
                {
                    HeroData heroInfo = teamData.GetHeroData(i);
                    TroopData trrop = teamData.GetTroopData(i);
                    if (heroInfo != null)
                    {
                        DBattleResultHero hero = new DBattleResultHero();
                        hero.id = heroInfo.ID;
                        hero.sn = heroInfo.ConfHero.sn;
                        hero.skillLevel = heroInfo.Dhero.skillLevel;
                        hero.rank = heroInfo.Dhero.rank;
                        // Soldier sn and level come from the troop in the same slot as the hero.
                        hero.soldierSn = trrop.ConfTroops.sn;
                        hero.level = heroInfo.HeroLevel;
                        // The slot number is recorded as the position, so slot 1 is position 1
                        // and slot 5 is position 5. The server-team branch copies the position
                        // unchanged.
                        hero.position = i;
                        hero.soldierLevel = trrop.Level;
                        // Only this local branch records an endHp at start, taken from the hero's
                        // current Hp.
                        hero.endHp = heroInfo.Hp;
                        dBattleResult.heros.Add(hero);
                        BattleHeroResult.Add(hero.id, hero);
                    }
                }
                List<ItemData> itemList = Singleton<EditTeamNewModel>.Instance.GetTeamItemList(curBattleTeamId);
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemData itemInfo = itemList[i];
                    if (itemInfo != null)
                    {
                        DBattleResultItem dbl = new DBattleResultItem();
                        // Local items use ItemData.ID as the sn and Num as the amount.
                        dbl.sn = itemInfo.ID;
                        dbl.amount = itemInfo.Num;
                        dBattleResult.items.Add(dbl);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the stage-level start message. After the battle and ident checks, it runs
        /// mission data collection, resets the shared state, and builds the result with its waves
        /// and team. It then notifies ApplicationCMD_BEFORE_BATTLEUT. In fighting-message test mode
        /// it also sends a finished win at once.
        /// </summary>
        public void SCStageLevelBattle(SCStageLevelBattle obj)
        {
            // A start message that arrives while a battle is running is logged and ignored, so the
            // running battle's state is not overwritten. Every start handler below opens with the
            // same guard.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            // For stage battles the ident is checked only when result is true. A false result
            // returns before the setup block below.
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
            }
            else
            {
                return;
            }
            {
                // Stored on BattleManager first so that dBattleResult.enemySkillRate below copies
                // the same value.
                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;

                // First-entry mission collection runs only for levels not yet passed. Attack
                // collection on the next statement runs on every entry.
                if (Singleton<WorldMapModel>.Instance.IsPassLevel(obj.info.levelId) == false)
                {
                    Singleton<DataCollectionManager>.Instance.EnterMissionCollection(ConfLevelInfo.Get(obj.info.levelId).enterMissionData, obj.info.levelId);
                }

                Singleton<DataCollectionManager>.Instance.AttackMissionCollection(ConfLevelInfo.Get(obj.info.levelId).attackMissionData, obj.info.levelId);

                // Token, team id, stage info and seed are stored before InitBattleResultStart
                // runs, because that method reads curBattleTeamId.
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                dStageLevelBattle = obj.info;
                seed = obj.seed;
                HasFamily = obj.hasFamily;

                // Boon state is written only when the message specifies it. Otherwise
                // HotPowerExemptionModel keeps its previous value.
                if (obj.valhallaBoonSpecified)
                {
                    HotSingleton<HotPowerExemptionModel>.Instance.ModelChangeState = obj.valhallaBoon;
                }


                // The seed is set before any battle data is built. The round dictionary and hero
                // map are emptied so that the Add calls do not meet keys left by the previous
                // battle.
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                // Registers each round under its wave number for GetBattleRoundInfo. The same
                // rounds also become result waves in the loop further down.
                foreach (var roundInfo in dStageLevelBattle.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                // Display counters copy the message rewards. For example, foodReward 50 and
                // ironReward 30 give TotalMaterialNum 80, and DropFoodAndIron starts again from 0.
                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                // A new result object for this battle. Every field copied below echoes the start
                // message and is sent back to the server with the result.
                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.battleType = BattleType.STAGE_LEVEL;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                m_IsFrist = obj.isFirst;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                // Waves are appended in roundInfo order, and later code indexes them as wave
                // number minus one. For that indexing to reach the right wave, the first round
                // must be wave 1, the second wave 2, and so on.
                for (int i = 0; i < dStageLevelBattle.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = dStageLevelBattle.roundInfo[i].wave;
                    wave.arraySn = dStageLevelBattle.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);

                    // In fighting-message test mode, each wave is prefilled with monsters from
                    // ConfMonster. Position is the list index plus one, HP starts and ends at the
                    // config value, and useTime is the whole seconds since the last
                    // SetWaveStartTime.
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = dStageLevelBattle.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            // Prefilled entries use monsterType 1 and skillLevel 1, start with
                            // totalHurt 0, and copy remainRound from the message's roundRemain.
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                // The team is loaded before this notification, so any listener that reads
                // dBattleResult finds heroes and items already in place.
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BEFORE_BATTLEUT", null);
                // In test mode the result is sent at once as a complete win with highest combo 1,
                // which takes the CSBattleResultTest branch of SendBattleResultEnd.
                if (GameConfigManager.Instance.IsFightingMsg)
                {
                    SendBattleResultEnd(true,
                    true,
                    1);
                }
            }
        }

        /// <summary>
        /// Quest-activity start. It follows the stage handler's setup, stores the info in
        /// dStageLevelActivityBattle, and passes the result object along with
        /// ApplicationCMD_QUEST_BATTLE.
        /// </summary>
        public void SCStageLevelActivityBattle(SCStageLevelActivityBattle stageLevelActivityBattle)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            // A false result returns without logging and leaves all state from the previous battle
            // untouched.
            if (stageLevelActivityBattle.result)
            {
                //有结果
                if (stageLevelActivityBattle.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, stageLevelActivityBattle.ident);
                    return;
                }

                HotSingleton<BattleManager>.Instance.EnemySkillRate = stageLevelActivityBattle.enemySkillRate;
                battleToken = stageLevelActivityBattle.battleToken;
                curBattleTeamId = stageLevelActivityBattle.teamId;
                seed = stageLevelActivityBattle.seed;

                HasFamily = stageLevelActivityBattle.hasFamily;
                // Several activity-type handlers share this field, so it holds the info from
                // whichever of them ran last.
                dStageLevelActivityBattle = stageLevelActivityBattle.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in stageLevelActivityBattle.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = stageLevelActivityBattle.info.itemAmount;
                TotalMaterialNum = stageLevelActivityBattle.info.foodReward + stageLevelActivityBattle.info.ironReward;
                DropFoodNum = stageLevelActivityBattle.info.foodReward;
                DropIronNum = stageLevelActivityBattle.info.ironReward;
                DropRNum = stageLevelActivityBattle.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                // Recorded as QUEST_ACTIVITY_LEVEL. Unlike the stage handler, this one does not
                // handle the first-entry flag, the boon state, mission collection or the immediate
                // test-mode send.
                dBattleResult.battleType = BattleType.QUEST_ACTIVITY_LEVEL;
                dBattleResult.token = stageLevelActivityBattle.battleToken;
                dBattleResult.levelId = stageLevelActivityBattle.info.levelId;
                dBattleResult.itemAmount = stageLevelActivityBattle.info.itemAmount;
                dBattleResult.item1Amount = stageLevelActivityBattle.info.item1Amount;
                dBattleResult.item2Amount = stageLevelActivityBattle.info.item2Amount;
                dBattleResult.heroAmount = stageLevelActivityBattle.info.heroAmount;
                dBattleResult.foodReward = stageLevelActivityBattle.info.foodReward;
                dBattleResult.ironReward = stageLevelActivityBattle.info.ironReward;
                dBattleResult.recruitReward = stageLevelActivityBattle.info.recruitReward;
                dBattleResult.diamondReward = stageLevelActivityBattle.info.diamondReward;
                dBattleResult.expReward = stageLevelActivityBattle.info.expReward;
                dBattleResult.seed = stageLevelActivityBattle.seed;
                dBattleResult.serverSeed = stageLevelActivityBattle.serverSeed;
                if (stageLevelActivityBattle.battleLogPushSpecified)
                    _isBattleLogPush = stageLevelActivityBattle.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < stageLevelActivityBattle.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = stageLevelActivityBattle.info.roundInfo[i].wave;
                    wave.arraySn = stageLevelActivityBattle.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = stageLevelActivityBattle.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(stageLevelActivityBattle.battleTeam);

                //主题活动
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_QUEST_BATTLE", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                return;
            }
        }
        /// <summary>
        /// Beginner quest start, recorded as NEWBIE_BATTLE. Otherwise it follows the activity
        /// handler, and it finishes by raising ApplicationCMD_NEWBIE_BATTLE with the result.
        /// </summary>
        public void SCNewBieActivityBattle(SCBeginnerQuestBattle stageLevelActivityBattle)
        {

            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (stageLevelActivityBattle.result)
            {
                //有结果
                if (stageLevelActivityBattle.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, stageLevelActivityBattle.ident);
                    return;
                }

                // Fixed rate for this mode. The message is not read for a skill rate.
                HotSingleton<BattleManager>.Instance.EnemySkillRate = 1;
                battleToken = stageLevelActivityBattle.battleToken;
                curBattleTeamId = stageLevelActivityBattle.teamId;
                seed = stageLevelActivityBattle.seed;

                HasFamily = stageLevelActivityBattle.hasFamily;
                dStageLevelActivityBattle = stageLevelActivityBattle.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in stageLevelActivityBattle.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = stageLevelActivityBattle.info.itemAmount;
                TotalMaterialNum = stageLevelActivityBattle.info.foodReward + stageLevelActivityBattle.info.ironReward;
                DropFoodNum = stageLevelActivityBattle.info.foodReward;
                DropIronNum = stageLevelActivityBattle.info.ironReward;
                DropRNum = stageLevelActivityBattle.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();

                // dBattleResult.enemySkillRate is not assigned in this handler, so it keeps the
                // default of a new DBattleResult.
                dBattleResult.battleType = BattleType.NEWBIE_BATTLE;
                dBattleResult.token = stageLevelActivityBattle.battleToken;
                dBattleResult.levelId = stageLevelActivityBattle.info.levelId;
                dBattleResult.itemAmount = stageLevelActivityBattle.info.itemAmount;
                dBattleResult.item1Amount = stageLevelActivityBattle.info.item1Amount;
                dBattleResult.item2Amount = stageLevelActivityBattle.info.item2Amount;
                dBattleResult.heroAmount = stageLevelActivityBattle.info.heroAmount;
                dBattleResult.foodReward = stageLevelActivityBattle.info.foodReward;
                dBattleResult.ironReward = stageLevelActivityBattle.info.ironReward;
                dBattleResult.recruitReward = stageLevelActivityBattle.info.recruitReward;
                dBattleResult.diamondReward = stageLevelActivityBattle.info.diamondReward;
                dBattleResult.expReward = stageLevelActivityBattle.info.expReward;
                dBattleResult.seed = stageLevelActivityBattle.seed;
                dBattleResult.serverSeed = stageLevelActivityBattle.serverSeed;
                if (stageLevelActivityBattle.battleLogPushSpecified)
                    _isBattleLogPush = stageLevelActivityBattle.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < stageLevelActivityBattle.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = stageLevelActivityBattle.info.roundInfo[i].wave;
                    wave.arraySn = stageLevelActivityBattle.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = stageLevelActivityBattle.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(stageLevelActivityBattle.battleTeam);

                // Unlike the other activity handlers, this handler announces its battle with
                // ApplicationCMD_NEWBIE_BATTLE and passes the result object along with it.
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_NEWBIE_BATTLE", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                return;
            }
        }

        /// <summary>
        /// Month-race start, recorded as QUEST_MONTH_RACE and announced with
        /// ApplicationCMD_BATTLE_READY. This type is one of those whose totalUseTime
        /// SetTotalUseTime accepts. It is also the only type with a current result whose hero end
        /// HP SetHerosHp writes.
        /// </summary>
        public void SCMonthBattle(SCMonthBattle obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                // The battle type set here decides later which update setters act: SetTotalUseTime
                // and SetHerosHp both test for it.
                dBattleResult.battleType = BattleType.QUEST_MONTH_RACE;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //月卡关 战前准备
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BATTLE_READY", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                return;
            }
        }

        /// <summary>
        /// Alliance quest start, recorded as FAMILY_QUEST and announced with
        /// ApplicationCMD_BATTLE_READY, using the same setup as the month race.
        /// </summary>
        public void SCAllianceQuestBattle(SCAllianceQuestBattle obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            // Unlike the month race, a false result here logs the server's error code before
            // returning.
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.battleType = BattleType.FAMILY_QUEST;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BATTLE_READY", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                HotLog.Error("SCAllianceQuestBattle errorcode {0}", obj.errorCode);
                return;
            }
        }

        /// <summary>
        /// New PvE start, recorded as NEW_PVE_BATTLE. Like the beginner quest, it fixes
        /// EnemySkillRate at 1 and copies no rate into the result.
        /// </summary>
        public void SCNewPveBattle(SCNewPveBattleStart obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                HotSingleton<BattleManager>.Instance.EnemySkillRate = 1;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                // No enemySkillRate is written into this result, so it keeps the default value.
                dBattleResult.battleType = BattleType.NEW_PVE_BATTLE;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //新pve  战前准备
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BATTLE_READY", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                return;
            }
        }

        /// <summary>
        /// Tower start, recorded as QUEST_BABYLONTOWER and announced through
        /// ApplicationCMD_QUEST_BATTLE. A false result logs the server's error code.
        /// </summary>
        public void SCBabylonTowerBattle(SCBabelBattleStart obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                // The type is assigned before the skill rate here. Order does not matter, because
                // both are plain field writes on the new object.
                dBattleResult.battleType = BattleType.QUEST_BABYLONTOWER;
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //任务意外事件
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_QUEST_BATTLE", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                LogUtil.LogError("SCBabylonTowerBattle errorcode======" + obj.errorCode.ToString());
                return;
            }
        }

        /// <summary>
        /// Start for the newer tower mode, recorded as QUEST_BABYLONTOWER_NEW. Apart from the
        /// battle type, its setup matches SCBabylonTowerBattle.
        /// </summary>
        public void SCNewBabylonTowerBattle(SCNewBabelBattleStart obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }

                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                dBattleResult.battleType = BattleType.QUEST_BABYLONTOWER_NEW;
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //任务意外事件
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_QUEST_BATTLE", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                LogUtil.LogError("SCBabylonTowerBattle errorcode======" + obj.errorCode.ToString());
                return;
            }
        }

        /// <summary>
        /// Infinite tower start, recorded as QUEST_INFINITE_TOWER and announced through
        /// ApplicationCMD_QUEST_BATTLE. Its result also accepts totalUseTime through
        /// SetTotalUseTime.
        /// </summary>
        public void SCInfiniteTowerBattleStart(SCInfiniteTowerBattleStart obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }

                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                dStageLevelActivityBattle = obj.info;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();
                foreach (var roundInfo in obj.info.roundInfo)
                {
                    BattleRoundDic.Add(roundInfo.wave, roundInfo);
                }

                TotalBoxNum = obj.info.itemAmount;
                TotalMaterialNum = obj.info.foodReward + obj.info.ironReward;
                DropFoodNum = obj.info.foodReward;
                DropIronNum = obj.info.ironReward;
                DropRNum = obj.info.recruitReward;
                DropFoodAndIron = 0;

                dBattleResult = new DBattleResult();
                dBattleResult.battleType = BattleType.QUEST_INFINITE_TOWER;
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.token = obj.battleToken;
                dBattleResult.levelId = obj.info.levelId;
                dBattleResult.itemAmount = obj.info.itemAmount;
                dBattleResult.item1Amount = obj.info.item1Amount;
                dBattleResult.item2Amount = obj.info.item2Amount;
                dBattleResult.heroAmount = obj.info.heroAmount;
                dBattleResult.foodReward = obj.info.foodReward;
                dBattleResult.ironReward = obj.info.ironReward;
                dBattleResult.recruitReward = obj.info.recruitReward;
                dBattleResult.diamondReward = obj.info.diamondReward;
                dBattleResult.expReward = obj.info.expReward;
                dBattleResult.seed = obj.seed;
                dBattleResult.serverSeed = obj.serverSeed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                for (int i = 0; i < obj.info.roundInfo.Count; i++)
                {
                    //初始化回合信息
                    DBattleResultWave wave = new DBattleResultWave();
                    wave.wave = obj.info.roundInfo[i].wave;
                    wave.arraySn = obj.info.roundInfo[i].arraySn;
                    dBattleResult.waves.Add(wave);
                    if (GameConfigManager.Instance.IsFightingMsg)
                    {
                        wave.useTime = GetCurWaveEndTime();
                        var battleMonsters = obj.info.roundInfo[i].monsters;
                        for (int k = 0; k < battleMonsters.Count; k++)
                        {
                            ConfMonster monsterData = ConfMonster.Get(battleMonsters[k].sn);
                            DBattleResultMonster monster = new DBattleResultMonster();
                            monster.monsterType = 1;
                            monster.id = battleMonsters[k].sn;
                            monster.skillLevel = 1;
                            monster.position = k + 1;
                            monster.startHp = monsterData.hp;
                            monster.endHp = monsterData.hp;
                            monster.totalHurt = 0;
                            monster.remainRound = battleMonsters[k].roundRemain;
                            wave.monsters.Add(monster);
                        }
                    }
                }

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //任务意外事件
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_QUEST_BATTLE", dBattleResult);
                return;
            }
            else
            {
                //没有结果
                LogUtil.LogError("SCInfiniteTowerBattleStart errorcode======" + obj.errorCode.ToString());
                return;
            }
        }

        /// <summary>
        /// Delegates to the global BattleServerModel. No id state is kept in this class.
        /// </summary>
        public int GetGuid()
        {
            return Singleton<global::BattleServerModel>.Instance.GetGuid();
        }

        /// <summary>
        /// Mine start entry. Unlike the PvE handlers, it checks the result flag before the ident,
        /// and a failure shows a mine-specific error tip for the server's error code.
        /// </summary>
        public void SCMineBattle(SCMineBattle msg)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (!msg.result)
            {
                CommonUtil.ShowMineErrorTip(msg.errorCode);
                return;
            }
            if (msg.ident != Ident)
            {
                HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, msg.ident);
                return;
            }

            // StartMineFight makes no in-battle, result or ident check of its own, so it relies on
            // this method or another caller to have made them.
            StartMineFight(msg);
        }

        /// <summary>
        /// Sets up a mine battle with one synthetic wave and the enemy list taken directly from the
        /// message. EnemySkillRate is not set here, so the rate recorded in the result is whatever
        /// BattleManager already holds. No enemy HeroData slots are built for this type.
        /// </summary>
        public void StartMineFight(SCMineBattle obj)
        {
            {
                //有结果

                if (obj.skillIdSpecified)
                    _mineBattleSkillId = obj.skillId;
                else
                    _mineBattleSkillId = 0;

                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;

                seed = obj.seed;

                HasFamily = obj.hasFamily;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                // Any old list is cleared, and then the field points at the message's own list, so
                // later reads see the message list itself, not a copy.
                if (pvpTeamEnemyData == null)
                    pvpTeamEnemyData = new List<DMatchHero>();
                pvpTeamEnemyData.Clear();
                pvpTeamEnemyData = obj.enermyHeros;

                BattleHeroResult.Clear();

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.battleType = BattleType.MINE_BATTLE;
                dBattleResult.token = obj.battleToken;
                dBattleResult.seed = obj.seed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                // Battles without server waves get one synthetic wave numbered 1 with arraySn 201.
                // This lets wave-indexed code such as UpdateBattleWaveEnd(1) and
                // AddBattleResultEvent reach index 0.
                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                wave.arraySn = 201;
                dBattleResult.waves.Add(wave);

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BeforeMineBattleUt", null);
                // In test mode the battle finishes as a win straight away, as in the stage
                // handler.
                if (GameConfigManager.Instance.IsFightingMsg)
                {
                    SendBattleResultEnd(true,
                    true,
                    1);
                }
            }
        }

        /// <summary>
        /// PvP start. Failure and same-alliance cases are handled with notifications and dialogs
        /// before any battle state changes. Otherwise StartPvpFight builds the battle.
        /// </summary>
        public void SCPvpBattle(SCPvpBattle obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (!obj.result)
            {
                // Every failure first raises ApplicationCMD_PvpMatchSameAlliance, and codes 1 and
                // 2 also show a one-button dialog.
                NotificationManager.Instance.Notify("ApplicationCMD_PvpMatchSameAlliance");

                // Both the OK button and the close action hide the dialog and raise
                // ApplicationCMD_PVP_RE_ROLL, so the dialog cannot be dismissed without the
                // re-roll notification.
                if (obj.errorCode == 1 || obj.errorCode == 2)
                {
                    //您在其他设备相同账号登录
                    Window_TwiceNotarizeScript.Param one = new Window_TwiceNotarizeScript.Param
                    {
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL", null);
                        },
                        CloseAc = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL");
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_desc_002"),
                        OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.OpenTwiceOneButton
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, one, null, -1, AlignType.Center);
                }
                return;
            }
            if (obj.ident != Ident)
            {
                HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                return;
            }

            //先屏蔽掉相同联盟不能进行pvp匹配
            if (Singleton<AllianceModel>.Instance.HasLeague && Singleton<AllianceModel>.Instance.MyAllianceInfo.Id == HotSingleton<RaidsModel>.Instance.dMatchInfo.leagueId)
            {
                // Reached when the player is in an alliance whose id equals the matched opponent's
                // leagueId. Yes starts the fight with the same message. No raises the
                // same-alliance notification, and nothing is built until the player answers.
                Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param()
                {
                    YesAc = () => { StartPvpFight(obj); },
                    NoAc = () => { NotificationManager.Instance.Notify("ApplicationCMD_PvpMatchSameAlliance"); },
                    TitleID = LanguageManager.Instance.GetLanguageText("outpost_unlock_title_002"),
                    InfoID = LanguageManager.Instance.GetLanguageText("raid_same_alliance_txt"),
                    YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                    NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001"),
                };
                WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param, null, -1, AlignType.Center);
                return;
            }

            // StartPvpFight sets the same rate again, so the confirmation path, which skips this
            // line, ends with the same value.
            HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
            StartPvpFight(obj);
        }

        /// <summary>
        /// Builds a PvP battle. It runs mission collection for stage PvP, resets the shared state,
        /// and adds a single synthetic wave and opponent info taken from RaidsModel. Then it loads
        /// the player's team and the enemy slots, raises ApplicationCMD_BeforePvpBattleUt, and in
        /// test mode sends a win at once.
        /// </summary>
        public void StartPvpFight(SCPvpBattle obj)
        {
            HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
            // Mission collection happens only for stage PvP with a current level and its config
            // present. Mission values of 0 or less are not reported.
            if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
            {
                //关卡pvp
                var info = Singleton<WorldMapModel>.Instance.CurLevelInfo;
                if (info != null)
                {
                    var configInfo = info.ConfLevelInfo;
                    if (configInfo != null)
                    {
                        if (Singleton<WorldMapModel>.Instance.IsPassLevel(info.Id) == false)
                        {
                            var missionData = configInfo.enterMissionData;
                            if (missionData > 0)
                            {
                                LogUtil.LogFormat("关卡PVP首次进入打点:{0} {1}", info.Id, missionData);
                                // First-entry collection passes 0 as its second argument, while
                                // attack collection below passes the level id.
                                Singleton<DataCollectionManager>.Instance.EnterMissionCollection(missionData, 0);
                            }
                        }
                        var atkMissionData = configInfo.attackMissionData;
                        if (atkMissionData > 0)
                        {
                            LogUtil.LogFormat("关卡PVP进入打点:{0} {1}", info.Id, atkMissionData);
                            Singleton<DataCollectionManager>.Instance.AttackMissionCollection(atkMissionData, info.Id);
                        }
                    }
                }
            }

            battleToken = obj.battleToken;
            curBattleTeamId = obj.teamId;
            // The remaining rebattle count is stored in RaidsModel, not in this model.
            HotSingleton<RaidsModel>.Instance.rebattleAmount = obj.rebattleAmount;
            seed = obj.seed;

            HasFamily = obj.hasFamily;
            RandomBattle.InitRandomSeed(seed);
            BattleRoundDic.Clear();
            BattleHeroResult.Clear();

            dBattleResult = new DBattleResult();
            dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
            dBattleResult.battleType = BattleType.PVP;
            dBattleResult.token = obj.battleToken;
            dBattleResult.seed = obj.seed;
            if (obj.battleLogPushSpecified)
                _isBattleLogPush = obj.battleLogPush;
            else
                _isBattleLogPush = false;

            // Opponent, PvP type and PvP parameter come from RaidsModel's current match state, not
            // from the start message.
            dBattleResult.opponentInfo = HotSingleton<RaidsModel>.Instance.dMatchInfo;
            dBattleResult.pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType;
            dBattleResult.pvpBattleParam = (int)HotSingleton<RaidsModel>.Instance.pvpBattleParam;

            DBattleResultWave wave = new DBattleResultWave();
            wave.wave = 1;
            wave.arraySn = 201;
            dBattleResult.waves.Add(wave);

            //设置team 相关
            InitBattleResultStart(obj.battleTeam);
            // Enemy slots are built after the player's team, and both are ready before
            // ApplicationCMD_BeforePvpBattleUt is raised.
            InitBattlePvpMatchTeam(obj.enermyHeros);
            NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BeforePvpBattleUt", null);
            //直接发送
            if (GameConfigManager.Instance.IsFightingMsg)
            {
                SendBattleResultEnd(true,
                true,
                1);
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////////// 竞技场新内容 20170808新加
        /// <summary>
        /// 竞技场 开始战斗
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestBattle(SCRaidContestBattle data)
        {
            // Tournament start. The guard and the failure handling follow SCPvpBattle, and the
            // battle then gets a single synthetic wave with both teams loaded.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                //此时如志在战斗，则不应该收到此消息，
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            LogUtil.LogInfo("#临时# 接到了开始战斗的消息");
            // Failures are handled as in SCPvpBattle: a same-alliance notification and, for codes
            // 1 and 2, the one-button re-roll dialog.
            if (!data.result)
            {
                HotLog.Error("#临时# 服务器认为不可以开始战斗,errorCode:{0}", data.errorCode);


                NotificationManager.Instance.Notify("ApplicationCMD_PvpMatchSameAlliance");
                if (data.errorCode == 1 || data.errorCode == 2)
                {
                    //您在其他设备相同账号登录
                    Window_TwiceNotarizeScript.Param one = new Window_TwiceNotarizeScript.Param
                    {
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL", null);
                        },
                        CloseAc = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL");
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_desc_002"),
                        OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.OpenTwiceOneButton
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, one, null, -1, AlignType.Center);
                }
                return;
            }


            if (data.ident != Ident)
            {
                HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, data.ident);
                return;
            }

            {
                //有结果
                HotSingleton<BattleManager>.Instance.EnemySkillRate = 1;
                // The rate set just above is fixed at 1, and this handler never assigns
                // dBattleResult.enemySkillRate, so that field keeps its default.
                battleToken = data.battleToken;
                curBattleTeamId = data.teamId;
                HotSingleton<RaidsModel>.Instance.rebattleAmount = data.rebattleAmount;

                seed = data.seed;

                HasFamily = data.hasFamily;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();


                dBattleResult = new DBattleResult();
                // Mode, battle count and win count come from the message and replace the previous
                // tournament's values on this model.
                TournamentModel = data.model;
                TournamentBattleTimes = data.battleCount;
                TournamentBattleWinCount = data.winCount;

                dBattleResult.battleType = BattleType.TOURNAMENT_BATTLE;
                dBattleResult.token = data.battleToken;
                dBattleResult.seed = data.seed;
                if (data.battleLogPushSpecified)
                    _isBattleLogPush = data.battleLogPush;
                else
                    _isBattleLogPush = false;

                dBattleResult.opponentInfo = HotSingleton<RaidsModel>.Instance.dMatchInfo;
                dBattleResult.pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType;
                dBattleResult.pvpBattleParam = (int)HotSingleton<RaidsModel>.Instance.pvpBattleParam;

                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                wave.arraySn = 201;
                dBattleResult.waves.Add(wave);
                // Copied without a Specified check, unlike the mine skill id, which falls back to
                // 0.
                tournamentBattleSkillId = data.skillId;

                //设置team 相关
                InitBattleResultStart(data.battleTeam);
                InitBattlePvpMatchTeam(data.enermyHeros);
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BeforePvpBattleUt", null);
                //直接发送
                if (GameConfigManager.Instance.IsFightingMsg)
                {
                    SendBattleResultEnd(true,
                    true,
                    1);
                }
            }
        }

        /// <summary>
        /// 攻防战 开始战斗
        /// </summary>
        /// <param name="data"></param>
        public void SCRaceBalanceBattle(SCRaceBalanceBattle data)
        {
            // Balance battle start. It has the same guard and failure dialog as the tournament, a
            // fixed rate of 1, one synthetic wave, and both teams loaded.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                //此时如志在战斗，则不应该收到此消息，
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }


            // A false result shows the same notification and dialog as the tournament and PvP
            // handlers, then returns before any state changes.
            if (!data.result)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_PvpMatchSameAlliance");
                if (data.errorCode == 1 || data.errorCode == 2)
                {
                    //您在其他设备相同账号登录
                    Window_TwiceNotarizeScript.Param one = new Window_TwiceNotarizeScript.Param
                    {
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL", null);
                        },
                        CloseAc = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_PVP_RE_ROLL");
                        },
                        TitleID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_title_001"),
                        InfoID = LanguageManager.Instance.GetLanguageText("raid_pleyer_error_desc_002"),
                        OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
                        OpenType = OpenTwiceNotarizeType.OpenTwiceOneButton
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, one, null, -1, AlignType.Center);
                }

                return;
            }


            if (data.ident != Ident)
            {
                HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, data.ident);
                return;
            }



            {
                //有结果
                HotSingleton<BattleManager>.Instance.EnemySkillRate = 1;
                battleToken = data.battleToken;
                curBattleTeamId = data.teamId;


                // The rebattle count goes to RaidsBalanceModel rather than RaidsModel, and no
                // opponent info is copied into the result for this type.
                HotSingleton<RaidsBalanceModel>.Instance.rebattleAmount = data.rebattleAmount;

                seed = data.seed;

                HasFamily = data.hasFamily;

                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();


                dBattleResult = new DBattleResult();

                dBattleResult.battleType = BattleType.BALANCE_BATTLE;

                dBattleResult.token = data.battleToken;
                dBattleResult.seed = data.seed;
                if (data.battleLogPushSpecified)
                    _isBattleLogPush = data.battleLogPush;
                else
                    _isBattleLogPush = false;

                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                wave.arraySn = 201;
                dBattleResult.waves.Add(wave);

                // The balance skill id is taken directly from the message.
                balanceBattleSkillId = data.skillId;

                //设置team 相关
                InitBattleResultStart(data.battleTeam);
                InitBattlePvpMatchTeam(data.enermyHeros);
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BeforePvpBattleUt", null);
                //直接发送
                if (GameConfigManager.Instance.IsFightingMsg)
                {
                    SendBattleResultEnd(true,
                    true,
                    1);
                }
            }
        }



        /// <summary>
        /// 竞技场, 结果确定
        /// </summary>
        /// <param name="data"></param>
        public void SCRaidContestBattleInfo(SCRaidContestBattleInfo data)
        {
            // Handles a tournament round result. When another round follows, it switches to the
            // next attack team through a transition notification. After the last round, it shows
            // the result window, or refreshes it if the window is already open.
            if (data.result)
            {
                if (data.nextBattle)
                {
                    //再来一场？ 
                    HotSingleton<RaidsModel>.Instance.isReSendRaidContestBattle = true;
                    int newTeamID = 0;
                    // A battleCount of 1 selects NewAtkTeamID_2, and 2 selects NewAtkTeamID_3. Any
                    // other count, or a stored id of 0, leaves newTeamID at 0, and the method then
                    // ends without notifying or showing a window.
                    switch (data.battleCount)
                    {
                        case 1:
                            newTeamID = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_2;
                            break;
                        case 2:
                            newTeamID = HotSingleton<RaidsModel>.Instance.NewAtkTeamID_3;
                            break;
                    }

                    if (newTeamID != 0)
                    {
                        NotificationManager.Instance.Notify("ApplicationCMD_UpdateDataNewTournamentBattleTransition", new Window_NewTournamentBattleTransition.Param
                        {
                            TeamID = newTeamID
                        });
                        return;
                    }
                }
                else
                {
                    //进入战斗结算界面
                    Window_TournamentBattleResult.Param param = new Window_TournamentBattleResult.Param
                    {
                        isWin = data.win,
                        targetId = (int)(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id),
                        battleType = BattleType.TOURNAMENT_BATTLE,
                        IsShowEffect = true,
                        ScoreNum = data.heroScore,
                        DifficultyScoreNum = data.difficultyScore,
                        DefeatsNum = data.failureNum,
                        EnemyScore = data.battleCount - data.winCount,
                        SelfScore = data.winCount,
                    };

                    // Scores in the parameter are derived from counts: 3 battles with 2 wins give
                    // SelfScore 2 and EnemyScore 3 - 2 = 1. If the window is already open, it is
                    // refreshed through ApplicationCMD_UPDATE_PVP_RESULT instead of a second one
                    // being opened.
                    if (WindowManager.IsOpen(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT))
                    {
                        NotificationManager.Instance.Notify("ApplicationCMD_UPDATE_PVP_RESULT", param);
                        return;
                    }
                    WindowManager.ShowWindow(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT, param, null, -1, AlignType.Center);
                }
            }
            else
            {
                // Errors are only logged. No window or notification follows.
                LogUtil.LogErrorFormat("SCRaidContestBattleInfo errorCode : {0}", data.errorCode);
            }
        }

        /// <summary>
        /// Alliance war start, recorded as ALLIANCE_BATTLE, with the opponent info taken from the
        /// message instead of from RaidsModel.
        /// </summary>
        public void SCLeagueWarBattle(SCLeagueWarBattle obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }

                HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
                // The war passes team id 0 to InitBattleResultStart instead of a team id from the
                // message.
                curBattleTeamId = 0;
                battleToken = obj.battleToken;
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();
                BattleHeroResult.Clear();

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.battleType = BattleType.ALLIANCE_BATTLE;
                dBattleResult.token = obj.battleToken;
                dBattleResult.seed = obj.seed;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                // The opponent info travels with the result, and the battle gets one synthetic
                // wave like the other non-wave types.
                dBattleResult.opponentInfo = obj.opponentInfo;

                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                wave.arraySn = 201;
                dBattleResult.waves.Add(wave);

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //派遣士兵
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_BATTLE_READY", dBattleResult);
                return;
            }
            else
            {
                // A version-mismatch code shows a tip that names the current attack member, and
                // shows nothing when that member is unknown. Every other code is logged and shown
                // as a generic alliance war tip.
                if (obj.errorCode == (int)LEAGUE_WAR_ERROR_CODE.LEAGUE_WAR_ATK_MEMBER_VERSION)
                {
                    WarMemberInfo curWarMemberInfo = Singleton<AllianceModel>.Instance.CurAtkWarMemberInfo;
                    if (curWarMemberInfo != null)
                    {
                        string showInfo = string.Format(LanguageManager.Instance.GetLanguageText("alliance_war_diff_version_tips"), curWarMemberInfo.Name);
                        TipManager.Instance.ShowErrorTip(showInfo, 0f, false);
                    }
                }
                else
                {
                    //联盟战 战报重置之类的错误
                    LogUtil.LogErrorFormat("SCLeagueWarBattle errorCode: {0}", obj.errorCode);
                    TipManager.Instance.ShowErrorTip("alliance_war_attack_error_004", 0f, true);
                }
                //没有结果
            }
        }

        /// <summary>
        /// Set in SCLeagueBossBattle when titan info is found for the boss id. The world boss
        /// handler also writes m_TitanLevelId.
        /// </summary>
        public int TitanLevelId
        {
            get
            {
                return m_TitanLevelId;
            }
        }

        public int TitanBattlefield
        {
            get
            {
                return m_TitanBattlefield;
            }
        }

        /// <summary>
        /// Alliance titan start, recorded as ALLIANCE_TITAN. Its single round is built locally from
        /// titan config instead of coming from the server, and the boss starting HP comes from the
        /// message.
        /// </summary>
        public void SCLeagueBossBattle(SCLeagueBossBattle obj)
        {
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                // The duplicate-message log shows the current and incoming tokens side by side.
                HotLog.Error("重复发送消息。已经在战斗中,当前token:{0},服务端发送的token:{1}", battleToken, obj.battleToken);
                return;
            }
            // Set before the result check, so even a failed message changes BattleManager's rate.
            HotSingleton<BattleManager>.Instance.EnemySkillRate = obj.enemySkillRate;
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                Singleton<EditTeamNewModel>.Instance.LastTitanAttackTeamId = curBattleTeamId;//短期保存战斗时所用队伍
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                RandomBattle.InitRandomSeed(seed);

                #region 初始化战斗波数数据
                // Fallback values, used when the alliance, its titan data, the titan entry or its
                // level config is missing. In that case the boss id 0 is written into the
                // synthetic round.
                int endArray = 1011;
                int bossId = 0;
                AllianceData myAllianceData = Singleton<AllianceModel>.Instance.MyAllianceData;
                if (myAllianceData != null)
                {
                    AllianceTitanData titanData = myAllianceData.AllianceTitanData;
                    if (titanData != null)
                    {
                        AllianceTitanInfo titanInfo = titanData.GetAllianceTitanInfo(obj.bossId);
                        if (titanInfo != null)
                        {
                            // Battlefield and level id are stored only when the titan entry
                            // exists, so a missing entry leaves the previous titan's values in
                            // place.
                            m_TitanBattlefield = titanInfo.Battlefield;
                            m_TitanLevelId = titanInfo.LevelId;

                            if (titanInfo.ConfLevelData != null)
                            {
                                endArray = titanInfo.ConfLevelData.endArray;
                                bossId = titanInfo.ConfLevelData.boss1;
                            }
                        }
                    }
                }

                BattleRoundDic.Clear();
                BattleHeroResult.Clear();

                // One synthetic round for wave 1, with the boss as its only monster and
                // roundRemain 1, so GetBattleRoundInfo(1) works as it does for server-sent rounds.
                DBattleRoundInfo infoTemp = new DBattleRoundInfo { wave = 1, arraySn = endArray };
                List<DBattleMonster> bossListTemp = new List<DBattleMonster>();
                DBattleMonster bossTemp = new DBattleMonster { sn = bossId, roundRemain = 1 };
                bossListTemp.Add(bossTemp);
                infoTemp.monsters = bossListTemp;
                BattleRoundDic.Add(infoTemp.wave, infoTemp);
                #endregion

                dBattleResult = new DBattleResult();
                dBattleResult.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
                dBattleResult.battleType = BattleType.ALLIANCE_TITAN;
                dBattleResult.token = obj.battleToken;
                dBattleResult.seed = obj.seed;
                // Boss time, id and starting HP come from the message. SetBossHp later derives
                // bossDamage as start minus current HP, so 10000 - 7500 gives 2500.
                dBattleResult.bossTime = obj.bossTime;
                dBattleResult.bossId = obj.bossId;
                dBattleResult.bossStartHp = obj.bossHp;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                // The result wave uses the same arraySn as the synthetic round, either the config
                // endArray or the fallback.
                wave.arraySn = endArray;
                dBattleResult.waves.Add(wave);

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //联盟boss战 战前准备
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_ALLIANCE_BOSS_BATTLE", null);
                return;
            }
            else
            {
                // Known boss error codes map to alliance error tips. Any other code is ignored
                // without logging.
                switch (obj.errorCode)
                {
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_TIME_OUT:
                        {
                            //挑战时间已达上限
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossTimeOut);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_NOT_FIND:
                        {
                            //Boss未找到报错
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossNotFind);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_COND_DIS_MATCH:
                        {
                            //挑战条件未达到
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossCondNotMatch);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_NOT_OPEN:
                        {
                            //活动未开启
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossNotOpen);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        public int WorldBossTitanLevelId
        {
            get
            {
                return m_TitanLevelId;
            }
        }

        /// <summary>
        /// Filled from ConfActiveInfo.battlefield in SCWorldBossBattleStart.
        /// </summary>
        public int WorldBossTitanBattlefield
        {
            get
            {
                return m_WorldBossTitanBattlefield;
            }
        }

        /// <summary>
        /// 世界boss 战斗开始消息。（战前准备　　开始ut）
        /// </summary>
        /// <param name="obj"></param>
        public void SCWorldBossBattleStart(SCWorldBossBattleStart obj)
        {
            // World boss start, recorded as WORLDBOSS_BATTLE with a fixed rate of 1. The round
            // comes from the message's first roundInfo entry. The boss id and the result wave's
            // arraySn come from the level config reached through ConfActiveInfo.
            if (HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogError("重复发送消息。已经在战斗中");
                return;
            }
            if (obj.result)
            {
                if (obj.ident != Ident)
                {
                    HotLog.Error("识别码不一致,本地:{0},服务端发送的:{1}", Ident, obj.ident);
                    return;
                }
                HotSingleton<BattleManager>.Instance.EnemySkillRate = 1;
                battleToken = obj.battleToken;
                curBattleTeamId = obj.teamId;
                Singleton<EditTeamNewModel>.Instance.LastTitanAttackTeamId = curBattleTeamId;//短期保存战斗时所用队伍
                seed = obj.seed;

                HasFamily = obj.hasFamily;
                RandomBattle.InitRandomSeed(seed);
                BattleRoundDic.Clear();


                #region 数据准备
                // The level id is kept in both LevelId and m_TitanLevelId.
                // ConfActiveInfo.battleData selects the ConfLevelData whose boss1 and endArray are
                // used below.
                LevelId = obj.info.levelId;

                ConfLevelData conftLevelData = ConfLevelData.Get(ConfActiveInfo.Get(LevelId).battleData);
                int bossId = conftLevelData.boss1;

                m_TitanLevelId = LevelId;
                ConfActiveInfo conftActiveInfo = ConfActiveInfo.Get(LevelId);

                m_WorldBossTitanBattlefield = conftActiveInfo.battlefield;

                BattleHeroResult.Clear();
                dStageLevelActivityBattle = obj.info;

                // Only the first round is registered, so a message with an empty roundInfo list
                // throws ArgumentOutOfRangeException here.
                DBattleRoundInfo info = dStageLevelActivityBattle.roundInfo[0];
                BattleRoundDic.Add(info.wave, info);
                #endregion

                dBattleResult = new DBattleResult();
                dBattleResult.battleType = BattleType.WORLDBOSS_BATTLE;
                dBattleResult.token = obj.battleToken;
                dBattleResult.seed = obj.seed;

                // Difficulty is read from WorldBossModel now and again on every later HP or damage
                // update.
                dBattleResult.difficulty = HotSingleton<WorldBossModel>.Instance.mDifficultGrade;
                dBattleResult.bossId = bossId;
                // Start HP is int.MaxValue, so damage is measured as the drop from that ceiling.
                // An HP of 2147483000 reported at wave end gives 2147483647 - 2147483000 = 647.
                dBattleResult.bossStartHp = int.MaxValue;
                if (obj.battleLogPushSpecified)
                    _isBattleLogPush = obj.battleLogPush;
                else
                    _isBattleLogPush = false;

                DBattleResultWave wave = new DBattleResultWave();
                wave.wave = 1;
                wave.arraySn = conftLevelData.endArray;
                dBattleResult.waves.Add(wave);

                //设置team 相关
                InitBattleResultStart(obj.battleTeam);

                //世界boss 战前准备
                NotificationManager.Instance.NotifyImmediate("ApplicationCMD_WORLD_BOSS_BATTLE", null);
                return;
            }
            else
            {
                // Failures use the same alliance boss codes and tips as SCLeagueBossBattle, and
                // unknown codes are ignored.
                switch (obj.errorCode)
                {
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_TIME_OUT:
                        {
                            //挑战时间已达上限
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossTimeOut);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_NOT_FIND:
                        {
                            //Boss未找到报错
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossNotFind);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_COND_DIS_MATCH:
                        {
                            //挑战条件未达到
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossCondNotMatch);
                        }
                        break;
                    case (int)ALLIANCE_ERROR_CODE.LEAGUE_BOSS_NOT_OPEN:
                        {
                            //活动未开启
                            Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.BossNotOpen);
                        }
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// 获取当前BossHp
        /// </summary>
        /// <returns></returns>
        public long GetBossCurHp()
        {
            // Returns bossStartHp from the current result, or 0 when no result exists. Later HP
            // updates write bossEndHp and leave this value unchanged.
            if (dBattleResult != null)
            {
                return dBattleResult.bossStartHp;
            }
            return 0;
        }

        /// <summary>
        /// After a resurrect, the new token replaces the old one in both the result and
        /// battleToken, and the record is saved again in the background. dBattleResult must already
        /// exist.
        /// </summary>
        public void OnSCResurrectBattle(string token)
        {
            dBattleResult.token = token;
            battleToken = token;
            BattleDataSwapString();
        }

        public DBattleRoundInfo GetBattleRoundInfo(int wave)
        {
            // Uses the dictionary indexer, so a wave that was never registered throws
            // KeyNotFoundException.
            return BattleRoundDic[wave];
        }
        #endregion



        #region 战斗结束

        /// <summary>
        /// Passes only msg.result to listeners of ApplicationCMD_BATTLE_RESULT_SHOW.
        /// </summary>
        public void SCBattleResult(SCBattleResult msg)
        {
            NotificationManager.Instance.Notify("ApplicationCMD_BATTLE_RESULT_SHOW", msg.result);
        }

        /// <summary>
        /// //联盟世界boss 会提前设置总战斗时间
        /// </summary>
        /// <param name="isWin"></param>
        /// <param name="highestCombo"></param>
        public void SendBattleResultEnd(bool isComplete, bool isWin, int highestCombo, int CurActiveSn = 0)
        {
            //本地引导触发的战斗
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle && Singleton<GuideManager>.Instance.Id < 200001)
            {
                // Battles started by the local guide with an id below 200001 send nothing. Guide
                // id 20006 jumps to 30001, and any other id advances with Next.
                if (Singleton<GuideManager>.Instance.Id == 20006)
                {
                    Singleton<GuideManager>.Instance.SetGuideId(30001);
                    return;
                }
                Singleton<GuideManager>.Instance.Next();
                return;
            }
            // Replays return before any field is written, so a replay neither changes nor sends
            // the live result.
            if (ScreenBattle.IsReplay)
                return;

            // Final fields. useTime is milliseconds since SetBattleStartTime, and activitySn
            // defaults to 0 when the caller passes none.
            dBattleResult.isComplete = isComplete;
            dBattleResult.isWin = isWin;
            dBattleResult.useTime = GetCurBattleTime();
            dBattleResult.highestCombo = highestCombo;
            dBattleResult.activitySn = CurActiveSn;
            // There are three send paths. Test mode sends CSBattleResultTest directly. When
            // offline and not using local guide data, the send waits in IsSocketconnect. Otherwise
            // SendBattleResult sends at once.
            if (GameConfigManager.Instance.IsFightingMsg)
            {
                //乱起的测试数据
                var obj = new CSBattleResultTest
                {
                    result = dBattleResult,
                };
                HotNet.Send(obj);
            }
            else if (!NetManager.Instance.IsConnected && !GuideOfflineManager.IsUseLocalData())
            {
                // Leaves the counter at 1, so IsSocketconnect counts this first attempt.
                _sendResultTime = 0;
                _sendResultTime++;
                UnityUtil.SetFrameOut(5, IsSocketconnect);
            }
            else
            {
                SendBattleResult();
            }

            // Runs on all three paths, so the finished result is saved locally whether or not it
            // has reached the server yet.
            BattleDataSwapString();
        }

        /// <summary>
        /// Polls the connection through UnityUtil.SetFrameOut with an argument of 5 and sends as
        /// soon as it is connected. Starting from 1, each failed check adds one. The failed check
        /// that raises the count to 301, the 300th, stops polling and clears IsInBattle without
        /// sending.
        /// </summary>
        private void IsSocketconnect()
        {
            if (NetManager.Instance.IsConnected)
            {
                SendBattleResult();
            }
            else
            {
                _sendResultTime++;
                if (_sendResultTime > 300)
                {
                    HotSingleton<BattleManager>.Instance.IsInBattle = false;
                }
                else
                    UnityUtil.SetFrameOut(5, IsSocketconnect);
            }
        }
        /// <summary>
        /// Marks the result as sent. With local guide data, it feeds the stored result for the
        /// level to the normal success handler. Otherwise it sends CSBattleResult and schedules
        /// DelayCallBattleResult through UnityUtil.SetTimeOut(4, ...).
        /// </summary>
        private void SendBattleResult()
        {
            _isSendResult = true;

            if (GuideOfflineManager.IsUseLocalData())
            {
                // With local guide data, the response is produced on the client. A level without a
                // stored result sends nothing and leaves _isSendResult true.
                var tempOne = GuideOfflineManager.Instance.GetSCBattleResult(dBattleResult.levelId);
                if (tempOne != null)
                {
                    HotSCBattleHandler.SCBattleResultSucceed(MsgUtil.ConvertToHot<SCBattleResult>(tempOne));
                }
            }
            else
            {
                var obj = new CSBattleResult
                {
                    result = dBattleResult,
                };
                HotNet.Send(obj);
                // The handle is kept so that SetBattleResultBool can stop the pending timeout, and
                // DelayCallBattleResult replaces it each time it rearms.
                _delayCallBattleResultCoroutine = UnityUtil.SetTimeOut(4, DelayCallBattleResult);
                _sendResultTime = 0;
                _sendResultTime++;
            }
        }

        /// <summary>
        /// Records the current result as an op and a client event with BattleReplayManager, but
        /// only while it is saving battle init state. AddBattleResultEvent calls this after every
        /// event.
        /// </summary>
        public void SaveBattleResultLocale()
        {
            if (BattleReplayManager.SaveBattleInitState)
            {
                var obj = new CSBattleResult
                {
                    result = dBattleResult,
                };
                HotSingleton<BattleReplayManager>.Instance.SaveOpInfo(obj);
                HotSingleton<BattleReplayManager>.Instance.SaveClientEvent(dBattleResult);
            }
        }
        /// <summary>
        /// Reads battleResultMsg.data from persistent data and decodes it into a new
        /// CSBattleResult. Returns null when the file does not exist.
        /// </summary>
        public CSBattleResult LoadBattleResultLocale()
        {
            var file = Path.Combine(Application.persistentDataPath, "battleResultMsg.data");
            if (!File.Exists(file))
            {
                return null;
            }
            // The whole file is read into memory before decoding, and the stream is disposed after
            // Decode returns.
            var binReader = new Google.Protobuf.CodedInputStream(File.ReadAllBytes(file));
            var msg = new CSBattleResult();
            msg.Decode(binReader);
            binReader.Dispose();
            return msg;
        }

        /// <summary>
        /// Handle of the scheduled resend timeout. It is overwritten each time the timeout is
        /// rearmed and stopped by SetBattleResultBool.
        /// </summary>
        Coroutine _delayCallBattleResultCoroutine;
        /// <summary>
        /// Timeout handler for a sent result. It acts only while a send is pending and the battle
        /// is still marked in progress. Starting at 1, counts 1 to 6 each resend the result and
        /// rearm the timeout. On the next timeout the count is 7, which exceeds 6, so it clears
        /// IsInBattle and shows the disconnect tip instead.
        /// </summary>
        private void DelayCallBattleResult()
        {
            if (_isSendResult && HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                LogUtil.LogInfo(string.Format("csBattleResult time out : {0}", _sendResultTime));
                
                if (_sendResultTime > 6)// 6 重发过多
                {
                    HotSingleton<BattleManager>.Instance.IsInBattle = false;  
                    NetConnectManager.Instance.UnConnectTip();
                }
                else
                {
                    _delayCallBattleResultCoroutine = UnityUtil.SetTimeOut(4, DelayCallBattleResult);
                    var obj = new CSBattleResult
                    {
                        result = dBattleResult,
                    };
                    HotNet.Send(obj);
                }
                // Incremented after either branch, so the count tracks how many timeouts have been
                // handled.
                _sendResultTime++;
            }

        }

        /// <summary>
        /// Ends the resend loop: clears the pending flag and the counter and stops the scheduled
        /// timeout.
        /// </summary>
        public void SetBattleResultBool()
        {
            _sendResultTime = 0;
            _isSendResult = false;
            UnityUtil.StopCoroution(_delayCallBattleResultCoroutine);
        }

        /// <summary>
        /// Appends a typed log entry with its integer parameters. PvE test mode and local guide
        /// battles record nothing, and the list is emptied at each battle start.
        /// </summary>
        public void SetBattleResultLog(BattleLogType logType, params int[] value)
        {
            if (GameConfigManager.Instance.FightPveTest)
            {
                return;
            }
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
                return;
            DBattleResultLog log = new DBattleResultLog();
            log.logType = (int)logType;
            log.@params.AddRange(value);
            _battleResultLogList.Add(log);
        }
        /// <summary>
        /// 增加战斗数据结算事件，适用与回合制不是即时的战斗
        /// </summary>
        /// <param name="paramsInts"></param>
        public void AddBattleResultEvent(BattleInputEventType eventType, int eventTime, List<int> paramsInts)
        {
            // Without a current result the event is dropped and nothing is saved.
            if (dBattleResult == null)
            {
                return;
            }
            // The event goes into the wave given by BattleManager's waveAmount, so wave 2 writes
            // to index 1. Rounds are numbered per wave from 1, so the third event in a wave gets
            // round 3.
            DBattleResultWave wave = dBattleResult.waves[HotSingleton<BattleManager>.Instance.battleInfo.waveAmount - 1];
            DBattleResultEvent packInput = new DBattleResultEvent();
            packInput.round = wave.events.Count + 1;
            packInput.eventType = (int)eventType;
            packInput.eventTime = eventTime;
            packInput.@params.AddRange(paramsInts);
            wave.events.Add(packInput);
            // Each event also refreshes the replay save when BattleReplayManager is saving init
            // state.
            SaveBattleResultLocale();
        }

        // 更新波次剩余血量
        public void UpdateBattleWaveEnd(int wave)
        {
            // Skipped in PvE test mode, local guide battles and replays, and for a wave number of
            // 0 or less.
            if (GameConfigManager.Instance.FightPveTest)
            {
                return;
            }
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
                return;
            if (ScreenBattle.IsReplay)
                return;
            if (wave <= 0)
            {
                return;
            }
            // Wave N is list index N - 1. The monster list is rebuilt from the live enemies rather
            // than patched, so the config-based entries from test mode are replaced.
            DBattleResultWave waveInfo = dBattleResult.waves[wave - 1];
            //服务端数据就是有这么坑爹。。。目前是先清空
            waveInfo.useTime = GetCurWaveEndTime();
            waveInfo.monsters.Clear();
            List<BattleEnemy> enemies = HotSingleton<BattleManager>.Instance.battleInfo.getAllEnemies();
            for (int i = 0; i < enemies.Count; i++)
            {
                DBattleResultMonster monster = new DBattleResultMonster();
                monster.monsterType = 1;
                monster.id = enemies[i].Sn;
                monster.skillId = enemies[i].RealSkillId;
                monster.skillLevel = enemies[i].getSkillLevel();
                monster.position = enemies[i].GetPosition;
                // Max HP and current HP are cast to int for the result message.
                monster.startHp = (int)enemies[i].getMaxHp();
                monster.endHp = (int)enemies[i].getHp();
                monster.totalHurt = 0;
                monster.remainRound = enemies[i].OldRound;
                waveInfo.monsters.Add(monster);
                // Every enemy's HP is passed to both boss setters, and each setter acts only for
                // its own battle type. With several enemies, bossEndHp ends up holding the last
                // enemy's HP.
                SetBossHp(enemies[i].getHp());
                SetWorldBossHp(enemies[i].getHp());
            }
            // Hero HP is written and a background save is queued after the monster update.
            SetHerosHp();
            BattleDataSwapString();
        }
        /// <summary>
        /// 设置战斗总时长
        /// </summary>
        /// <param name="totalUseTime"></param>
        public void SetTotalUseTime(int totalUseTime)
        {
            // Only the five quest types listed accept a total time. For any other type, or when
            // there is no result, the call is ignored.
            if (null != dBattleResult)
            {
                if (dBattleResult.battleType == BattleType.QUEST_MONTH_RACE
                    || dBattleResult.battleType == BattleType.QUEST_BABYLONTOWER
                    || dBattleResult.battleType == BattleType.QUEST_INFINITE_TOWER
                    || dBattleResult.battleType == BattleType.QUEST_BABYLONTOWER_NEW
                    || dBattleResult.battleType == BattleType.FAMILY_QUEST
                    )
                {
                    dBattleResult.totalUseTime = totalUseTime;
                }
            }
        }

        /// <summary>
        /// Alliance titan only. A start HP of 10000 and a current HP of 7500 give bossEndHp 7500
        /// and bossDamage 2500. No save is queued here.
        /// </summary>
        public void SetBossHp(long curHp)
        {
            if (null != dBattleResult)
            {
                if (dBattleResult.battleType == BattleType.ALLIANCE_TITAN)
                {
                    dBattleResult.bossEndHp = curHp;
                    dBattleResult.bossDamage = (int)(dBattleResult.bossStartHp - dBattleResult.bossEndHp);
                }
            }
        }

        /// <summary>
        /// World boss only. With the int.MaxValue start HP set at battle start, damage is the drop
        /// from that value, and each update queues a background save.
        /// </summary>
        public void SetWorldBossHp(long curHp)
        {
            if (null != dBattleResult)
            {
                if (dBattleResult.battleType == BattleType.WORLDBOSS_BATTLE)
                {
                    dBattleResult.difficulty = HotSingleton<WorldBossModel>.Instance.mDifficultGrade;
                    dBattleResult.bossEndHp = curHp;
                    dBattleResult.bossDamage = (int)(dBattleResult.bossStartHp - dBattleResult.bossEndHp);
                    BattleDataSwapString();
                }
            }
        }

        /// <summary>
        /// With a current result, this writes hero end HP only for QUEST_MONTH_RACE.
        /// ALLIANCE_BATTLE only queues a save, and every other type returns. With no result it also
        /// reaches the loop.
        /// </summary>
        public void SetHerosHp()
        {
            if (null != dBattleResult && dBattleResult.battleType != BattleType.QUEST_MONTH_RACE)
            {
                if (dBattleResult.battleType == BattleType.ALLIANCE_BATTLE)
                {
                    BattleDataSwapString();
                }
                return;
            }
            List<BattleHeroData> heros = HotSingleton<BattleManager>.Instance.battleInfo.GetAllHerosData();

            for (int i = 0; i < heros.Count; i++)
            {
                BattleHeroData heroBattle = heros[i];
                if (heroBattle != null)
                {
                    DBattleResultHero heroResult;
                    // Heroes are matched by their Dhero id, and battle heroes missing from
                    // BattleHeroResult are skipped.
                    if (BattleHeroResult.TryGetValue(heroBattle.DheroData.Dhero.id, out heroResult))
                    {
                        heroResult.endHp = (int)heroBattle.getHp();
                    }
                }
            }
        }

        /// <summary>
        /// Parallel lists: heroHp[i] is the HP for heroIds[i], so heroHp needs at least as many
        /// entries as heroIds. Unknown ids are skipped, and no save is queued here.
        /// </summary>
        public void SetHeroesHp(List<int> heroIds, List<int> heroHp)
        {
            for (int i = 0; i < heroIds.Count; i++)
            {
                int heroId = heroIds[i];
                DBattleResultHero heroResult;
                if (BattleHeroResult.TryGetValue(heroId, out heroResult))
                {
                    heroResult.endHp = heroHp[i];
                }
            }
        }

        /// <summary>
        /// Sets end HP to start minus damage. With the int.MaxValue start and a damage of 647, the
        /// end HP is 2147483000. A background save is queued afterwards.
        /// </summary>
        public void SetWorldBossDamage(int damage)
        {
            if (null != dBattleResult)
            {
                if (dBattleResult.battleType == BattleType.WORLDBOSS_BATTLE)
                {
                    dBattleResult.difficulty = HotSingleton<WorldBossModel>.Instance.mDifficultGrade;
                    dBattleResult.bossEndHp = dBattleResult.bossStartHp - damage;
                    dBattleResult.bossDamage = damage;
                    BattleDataSwapString();
                }
            }
        }

        /// <summary>
        /// A null parameter leaves the stored value in place. Clearing goes through
        /// ClearBreakTaskAnimParam.
        /// </summary>
        public void SetHeroBreakTaskAnim(HeroBreakTaskAnimParam animParam)
        {
            if (animParam != null)
            {
                BreakTaskAnimParam = animParam;
            }
        }

        public void ClearBreakTaskAnimParam()
        {
            BreakTaskAnimParam = null;
        }
        #endregion


        #region 战斗数据中断保存
        /// <summary>
        /// Serializes the whole result with LitJson and overwrites the BattleLog file under
        /// AppPath. The lock keeps two saves of the same result object from writing at the same
        /// time, and dBattleResult must be set.
        /// </summary>
        public void SaveBattleDataLocal()
        {
            lock (dBattleResult)
            {
                battleResultStr = JsonMapper.ToJson(dBattleResult);
                using (var streamwriter = CreateLocalFile("BattleLog"))
                {
                    // UTF-8 bytes of the JSON text. GetBytes adds no byte-order mark.
                    byte[] info = new UTF8Encoding(true).GetBytes(battleResultStr);
                    streamwriter.Write(info, 0, info.Length);
                    streamwriter.Close();
                }
            }
        }

        /// <summary>
        /// Local guide battles are never saved. Otherwise the save is queued as a BattleManager
        /// background task instead of running inline.
        /// </summary>
        private void BattleDataSwapString()
        {
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
                return;
            HotSingleton<BattleManager>.Instance.AddBackGroundTask(SaveBattleDataLocal);
        }
        /// <summary>
        /// Opens the file with FileMode.Create, which truncates an existing file. The caller owns
        /// the stream and disposes it.
        /// </summary>
        private FileStream CreateLocalFile(string namePath)
        {
            var path = string.Format("{0}/{1}", AppPath, namePath);
            var dir_path = Path.GetDirectoryName(path);
            // The directory is created first so that File.Open does not fail on a missing folder.
            if (!Directory.Exists(dir_path)) { Directory.CreateDirectory(dir_path); }
            var file = File.Open(path, FileMode.Create);
            return file;
        }
        //根据新传入TOKEN检测本地存在战斗信息
        //不存在则不发送
        //存在 token相同 不填充fright字
        //存储
        //走发送
        public void SendBattleDataLocal(string token)
        {
            // Reads the saved BattleLog data, and sends nothing when there is none.
            var local_data = AppPersistentDataPathFileHelper.GetLocalFile("BattleLog");
            if (local_data == null) { return; }
            // Parses the JSON back into a DBattleResult before the token comparison.
            var tempResultObj = JsonMapper.ToObject<DBattleResult>(Encoding.UTF8.GetString(local_data));
            if (tempResultObj != null)
            {
                // A matching token, or the value "-1" from the caller, accepts the stored record.
                // Any other token only logs both tokens as a warning.
                if ((tempResultObj.token == token) || token == "-1")
                {
                    // If any wave has recorded events and the stored token is not empty,
                    // CSUseBattleEnergy is sent once for that token before the result. The loop
                    // stops at the first such wave.
                    for (int i = 0; i < tempResultObj.waves.Count; i++)
                    {
                        if (tempResultObj.waves[i].events.Count > 0 && !string.IsNullOrEmpty(tempResultObj.token))
                        {
                            HotNet.Send(new CSUseBattleEnergy { token = tempResultObj.token });
                            break;
                        }
                    }
                    // The resent result is marked with reConnect set to true before it goes out as
                    // CSBattleResult.
                    tempResultObj.reConnect = true;
                    HotNet.Send(new CSBattleResult() { result = tempResultObj });
                }
                else
                {
                    LogUtil.LogWarning("SendBattleDataLocal ：" + tempResultObj.token + "," + token);
                }
            }
        }

        public void ReSaveBattleLog()
        {
        }
        /// <summary>
        /// 立即扣除战斗消耗，在战斗消息收到之后
        /// </summary>
        public void UseBattleEnergy()
        {
            // Sends the energy use only when a token exists, which means a start message has set
            // battleToken, and then queues a background save of the current result.
            if (!string.IsNullOrEmpty(battleToken))
            {
                HotNet.Send(new CSUseBattleEnergy { token = battleToken });
                BattleDataSwapString();
            }
        }
        #endregion


        #region 玩起新数据上传
        /// <summary>
        /// Sends the detail log report for the current battle, with logs converted from _logicLogs,
        /// BattleManager's enemy skill rate, and the client init info as JSON. Nothing is sent
        /// without a current result.
        /// </summary>
        public void SendBattleDetailLogReport()
        {
            if (dBattleResult == null)
            {
                return;
            }
                    HotNet.Send(new CSBattleDetailLogReport
                    {
                        battleType = dBattleResult.battleType,
                        token = dBattleResult.token,
                        battleLog = GetBattleLogs(),
                        enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate,
                        clientInitInfo = ScreenBattle.battleInitInfo.ToJson()
                    });
        }

        /// <summary>
        /// Holds the list reference handed over by SetBattleLogicDetailLogs. GetBattleLogs reads it
        /// at report time.
        /// </summary>
        private List<BattleServerDetailLog> _logicLogs;
        public void SetBattleLogicDetailLogs(List<BattleServerDetailLog> logs) { _logicLogs = logs; }
        /// <summary>
        /// Converts each logic log into a DBattleResultLog with its own copy of the args. Returns
        /// an empty list when no logs were set.
        /// </summary>
        public List<DBattleResultLog> GetBattleLogs()
        {
            List<DBattleResultLog> dLogs = new List<DBattleResultLog>();
            if (_logicLogs == null)
                return dLogs;
            for (int i = 0; i < _logicLogs.Count; i++)
            {
                var logic = _logicLogs[i];

                DBattleResultLog log = new DBattleResultLog
                {
                    logType = logic.type,
                    @params = new List<int>(logic.args)
                };
                dLogs.Add(log);
            }
            return dLogs;
        }
        #endregion

        #region 战斗回放 临时方案 已有方案不接受这些接口 VS结算界面 战斗UI逻辑验证
        //开始 实施
        public void StartBattleReplay()
        {
            //重设战报
            dBattleResult = new DBattleResult();
            // Five empty waves with event lists, so AddBattleResultEvent can index any wave from 1
            // to 5 during a replay.
            dBattleResult.waves = new List<DBattleResultWave>();
            for (int i = 0; i < 5; i++)
            {
                //派发起来长度只可能是5
                dBattleResult.waves.Add(new DBattleResultWave() { events = new List<DBattleResultEvent>() });
            }
        }
        /// <summary>
        /// Both seed fields receive the same value. The call does nothing until a result exists.
        /// </summary>
        public void SetBattleResultData4Replay(int battleType, int battleSeed)
        {
            if (dBattleResult == null)
            {
                return;
            }
            dBattleResult.battleType = battleType;
            dBattleResult.seed = battleSeed;
            dBattleResult.serverSeed = battleSeed;
        }
        /// <summary>
        /// Sets only the win flag, and does nothing without a result.
        /// </summary>
        public void SetBattleResultWin4Replay(bool isWin)
        {
            if (dBattleResult == null)
            {
                return;
            }
            dBattleResult.isWin = isWin;
        }
        /// <summary>
        /// Starts a fresh result from the replay init info, with an empty token and a single wave 1
        /// using arraySn 201, as the non-wave live battles do.
        /// </summary>
        public void SetBattleResultNew4Replay(BattleInitInfo initInfo)
        {
            dBattleResult = new DBattleResult();
            dBattleResult.enemySkillRate = initInfo.enemySkillRate;
            dBattleResult.battleType = initInfo.battleType;
            dBattleResult.token = "";
            dBattleResult.seed = initInfo.seed;
            DBattleResultWave wave = new DBattleResultWave();
            wave.wave = 1;
            wave.arraySn = 201;
            dBattleResult.waves.Add(wave);
        }
        #endregion
    }
}
