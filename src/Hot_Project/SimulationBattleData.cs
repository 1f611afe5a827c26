/*
 * Runs an unattended loop of simulated PVP battles and sends each finished battle to an HTTP
 * verify service for checking. StartAutoBattle loads a JSON config, builds a hero list and
 * registers EndOneBattle as the battle-end callback. It then starts the first battle. Each battle
 * is built from random heroes or from consecutive ten-hero slices of that list, and its team and
 * seed are stored in shared static state. After a battle ends, GetPlaybackData reads that state
 * back, packs it into a Base64 protobuf message and posts it. A failed verification saves client
 * and server logs. The loop ends when CheckAllReplayEnd reports that the configured count or the
 * hero list is used up.
 */
using Google.Protobuf;
using HotMsg;
using Hot_Project.BattleLogic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Hot_Project
{
    /// <summary>
    /// 自动验证的战斗数据
    /// </summary>
    public static class SimulationBattleData
    {
        #region Data
        /// <summary>
        /// Parsed from the config file by LoadSimulationConfig; supplies PlayTimes, TimeScale and
        /// HeroPool, so it must be loaded before any battle is built.
        /// </summary>
        static SimulationConfig _simulationConfig;
        /// <summary>
        /// Counts battles started, not finished; StartOneBattle raises it before the replay begins,
        /// and RANDOM mode stops once it reaches the configured PlayTimes.
        /// </summary>
        static int _playTimes = 0;
        //用于英雄排序
        static int _heroGroupIndex = 0;
        //英雄索引，用于顺序模拟
        static int _heroIndex = 0;
        /// <summary>
        /// True from StartAutoBattle until EndBattleReplay; EndOneBattle ignores end callbacks
        /// while it is false.
        /// </summary>
        static bool _isRunning = false;
        /// <summary>
        /// Set when a battle starts and cleared in EndOneBattle, so a second end callback for the
        /// same battle does nothing.
        /// </summary>
        static bool _isBattle = false;
        /// <summary>
        /// Real time at start, so the closing log reports wall-clock seconds that time scaling does
        /// not affect.
        /// </summary>
        static float _startTime;

        /// <summary>
        /// 英雄序列
        /// </summary>
        public static List<ConfHero> availableHeroData = new List<ConfHero>();

        /// <summary>
        /// Selects both the battle builder in GetPvpBattleInitInfo and the stop rule in
        /// CheckAllReplayEnd.
        /// </summary>
        static SimulateType _simulateType = SimulateType.RANDOM;

        /// <summary>
        /// Seed of the battle most recently built; used to label saved logs and passed to
        /// SetBattleResultData4Replay after each battle.
        /// </summary>
        public static int battleSeed = 0;

        /// <summary>
        /// Host part of the verify request address; PostBattleValidByWebRequest adds the scheme,
        /// port 8080 and path.
        /// </summary>
        public static string battleValidIp = "192.168.1.124";

        //init模式下使用英雄序列
        public static string initHerosSn = "5201,5202,5203,5204,5205,5206,5207,5208,5209,5210,5211,5212,5213,5214,5215,5216,5217,5218,5219,5220,5221,5222,5223,5224,5225,5226,5227,5228,5229,5230";
        #endregion Data

        #region Replay
        /// <summary>
        /// Entry point of a run, which resets all counters. The mode is set before
        /// GetAvailableHeroData because the INIT branch reads it. The config is loaded before
        /// StartOneBattle because the random builder reads HeroPool.
        /// </summary>
        public static void StartAutoBattle(SimulateType type)
        {
            LogUtil.LogWarning("<color=red>============================================开始自动战斗测试===============================================</color>");
            _simulateType = type;
            // 读取模拟器配置SimulationConfig.data
            LoadSimulationConfig();
            availableHeroData = GetAvailableHeroData();
            _playTimes = 0;
            _heroGroupIndex = 0;
            _heroIndex = 0;
            _isRunning = true;
            _isBattle = false;
            _startTime = Time.realtimeSinceStartup;

            // Every battle end now routes to EndOneBattle, which is why that method guards on
            // _isRunning and _isBattle.
            BattleManager.BattleEndAction = EndOneBattle;

            ReportBattleDataUtils.OneBattleErrorAction = OneBattleError;

            StartOneBattle();
        }

        /// <summary>
        /// Starts one battle. GetPvpBattleInitInfo is evaluated as the argument before
        /// _heroGroupIndex is incremented, so the first battle uses group 0, the next group 1, and
        /// so on.
        /// </summary>
        public static void StartOneBattle()
        {
            // Clears path data left over from the previous battle before a new replay starts.
            HotSingleton<BattleReplayManager>.Instance.ClearAutoBattlePathData();
            _isBattle = true;
            _playTimes += 1;
            LogUtil.LogWarning(string.Format("<color=red>开始第{0}场自动战斗</color>", _playTimes));

            BattleReplayManager.StartReplay(GetPvpBattleInitInfo(), null, () =>
                {
                    // The coroutine runs on RunTimer's MonoBehaviour because this static class
                    // cannot host coroutines itself.
                    RunTimer.Instance.StartCoroutine(AutoBattle());
                }
            );
            _heroGroupIndex += 1;
        }

        /// <summary>
        /// After a 3-second delay, turns on auto play and applies the config time scale clamped to
        /// 1 through 10. For example, 0.5 becomes 1, 25 becomes 10 and 4 stays 4.
        /// </summary>
        static IEnumerator AutoBattle()
        {
            // WaitForSeconds uses scaled time, and the scale is still whatever it was when the
            // battle started, normally 1 after EndOneBattle reset it.
            yield return new WaitForSeconds(3);
            Match3Manager.isAutoBattle = true;
            if (_simulationConfig.TimeScale < 1)
            {
                Time.timeScale = 1f;
            }
            else if (_simulationConfig.TimeScale > 10)
            {
                Time.timeScale = 10f;
            }
            else
            {
                Time.timeScale = (float)_simulationConfig.TimeScale;
            }
        }

        /// <summary>
        /// 一场战斗自动结束，切回主城并开启下一场战斗
        /// </summary>
        public static void EndOneBattle()
        {
            if (!_isRunning || !_isBattle)
            {
                return;
            }
            // Resets the speed-up before leaving the battle screen so the home screen and the 0.75
            // s pause that follows run at normal speed.
            UnityEngine.Time.timeScale = 1;
            _isBattle = false;
            ScreenManager.HideScreen(ScreenID.Battle, false);
            Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);

            // The run checks the end condition after posting, so the final battle's playback is
            // also sent for verification.
            RunTimer.Instance.StartCoroutine(ExecuteIEnumerator());
        }

        /// <summary>
        /// Runs after each battle. It records the result with battleSeed, builds the playback
        /// string and waits for the verify post. It then either ends the run or starts the next
        /// battle. A null result is logged and skipped, but the loop still continues.
        /// </summary>
        static IEnumerator ExecuteIEnumerator()
        {
            // The result must be recorded here because GetBattleResult on the next line reads what
            // this call stores.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultData4Replay(2, battleSeed);

            DBattleResult dBattleResult = HotSingleton<BattleServerModel>.Instance.GetBattleResult();
            if (dBattleResult != null)
            {
                Debug.LogWarning(string.Format("<color=red>ExecuteIEnumerator ========= dBattleResult.isWin：{0}</color>", dBattleResult.isWin));
                string playBackData = GetPlaybackData(dBattleResult);
                yield return PostBattleValidByWebRequest(playBackData);
            }
            else
            {
                LogUtil.LogError("ExecuteIEnumerator dBattleResult is null");
            }
            if (CheckAllReplayEnd())
            {
                EndBattleReplay();
                yield break;
            }
            // Real-time wait, so the pause between battles is 0.75 s regardless of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.75f);
            StartOneBattle();
        }

        /// <summary>
        /// Posts one playback string as a JSON body and decodes the reply. Empty input returns at
        /// once without a request. Network, HTTP and non-200 outcomes are only logged. The
        /// coroutine always finishes, so the caller's loop proceeds either way.
        /// </summary>
        public static IEnumerator PostBattleValidByWebRequest(string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                yield break;
            }
            string url = "http://" + battleValidIp + ":8080/Verify";
            LogUtil.LogFormat("verify url {0}", url);
            // The JSON is built by concatenation. The Base64 text from GetBase64Msg contains only
            // letters, digits, plus, slash and equals signs, so it needs no escaping inside the
            // quotes.
            string json = "{ \"method\": \"Verify\", \"showLog\": 0, \"info\": \"" + info + "\", \"msgId\": 1680}";
            byte[] json_bytes = Encoding.UTF8.GetBytes(json);
            UnityWebRequest request = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(json_bytes));

            // Timeout comes from the shared HTTP setting so verify calls behave like the game's
            // other requests.
            request.timeout = (int)GlobalConstants.GetHttpTimeOut();
            yield return request.SendWebRequest();
            if (request.isNetworkError || request.isHttpError)
            {
                LogUtil.LogError("PostBattleValidByWebRequest Error" + request.error);
            }
            else if (request.isDone)
            {
                if (request.responseCode == 200)
                {
                    Debug.LogWarning("PostBattleValidByWebRequest Success");
                    string result = request.downloadHandler.text;

                    if (!string.IsNullOrEmpty(result))
                    {
                        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(result);
                        if (jd != null)
                        {
                            // The reply's info field is itself Base64-encoded protobuf, decoded
                            // here and parsed as an SCBattleValidateResult.
                            string replyInfo = jd["info"].ToString();
                            var byts = Convert.FromBase64String(replyInfo);
                            var msg = MsgParser.Parse(MsgDef.SCBattleValidateResult, new CodedInputStream(byts)) as SCBattleValidateResult;
                            if (msg != null)
                            {
                                bool validateResult = msg.validateResult;
                                Debug.LogWarning($"<color=red>PostBattleValidByWebRequest  返回战斗验证是否通过 ======== {validateResult}</color>");
                                //战斗验证是否通过
                                if (!validateResult)
                                {
                                    // Bundles the sent playback, the server error code, the raw
                                    // reply and the failure reason into one JSON record, so a
                                    // failed case can be replayed later.
                                    string playBackRes = "{ \"playBackInfo\": \"" + info + "\", \"errorCode\": \"" + msg.errorCode + "\", \"msgValidateResult\": \"" + replyInfo + "\", \"failReason\": \"" + msg.failReason + "\" }";

                                    // On a failed check, saves both sides' detailed logs and the
                                    // client event under the same battleSeed, so they can be
                                    // compared.
                                    List<DBattleResultLog> log4Client = HotSingleton<BattleServerModel>.Instance.GetBattleLogs();
                                    HotSingleton<BattleReplayManager>.Instance.SaveBattleClientDetailLog(log4Client, battleSeed);

                                    HotSingleton<BattleReplayManager>.Instance.SaveClientEvent(HotSingleton<BattleServerModel>.Instance.GetBattleResult(), true);
                                    HotSingleton<BattleReplayManager>.Instance.SaveAutoBattleValidResult(playBackRes);
                                    HotSingleton<BattleReplayManager>.Instance.SaveBattleServerDetailLog(msg.battleLog, battleSeed);
                                }
                            }
                            else
                            {
                                LogUtil.LogError("PostBattleValidByWebRequest msg SCBattleValidateResult is null");
                            }
                        }
                    }
                    else
                    {
                        LogUtil.LogError("PostBattleValidByWebRequest result is null");
                    }
                }
                else
                {
                    LogUtil.LogError("PostBattleValidByWebRequest request responseCode is ===" + request.responseCode);
                }
            }
            // Releases the request's native resources; this is reached on every path after the
            // request was created.
            request.Dispose();
        }

        /// <summary>
        /// Builds the SCBattleValidate message that the verify service replays. It combines the
        /// last result with ScreenBattle.battleInitInfo and BattleServerModel state. Missing inputs
        /// return a text starting with "error:" instead of a message, and an encoding exception
        /// returns its message text.
        /// </summary>
        public static string GetPlaybackData(DBattleResult dBattleResult)
        {
            if (dBattleResult == null)
                return $"error: dBattleResult is null";

            if (ScreenBattle.battleInitInfo == null)
                return $"error: battleInitInfo is null";

            // Without stage data, an empty pve section is sent instead of null so the message
            // still encodes every section.
            DBattlePveInfo pve = null;
            if (HotSingleton<BattleServerModel>.Instance.dStageLevelBattle != null)
            {
                pve = new DBattlePveInfo()
                {
                    info = HotSingleton<BattleServerModel>.Instance.dStageLevelBattle,
                    seed = dBattleResult.seed,
                    serverSeed = dBattleResult.serverSeed
                };
            }
            else
                pve = new DBattlePveInfo();

            //联盟技能id
            int allianceSkillId = 0;
            // The skill id depends on the battle type. For the simulated PVP battles built here,
            // all three init fields are 0, so skillId ends up 0.
            if (dBattleResult.battleType == BattleType.ALLIANCE_BATTLE)
            {
                allianceSkillId = ScreenBattle.battleInitInfo.allianceSkillId;
            }
            else if (dBattleResult.battleType == BattleLogic.BattleType.MINE_BATTLE)
            {
                allianceSkillId = ScreenBattle.battleInitInfo.MineBattleSkillId;
            }
            else
            {
                allianceSkillId = ScreenBattle.battleInitInfo.s2SkillId;
            }

            List<DMatchHero> dMatchHeros = new List<DMatchHero>();
            // Only enemies with a matchHero are sent. The simulated battles give all five enemies
            // one, so the list holds five.
            if (ScreenBattle.battleInitInfo.enemyStartInfo != null)
            {
                var pvpMonsterHeros = ScreenBattle.battleInitInfo.enemyStartInfo.pvpMonsterHeros;
                if (pvpMonsterHeros != null)
                {
                    for (int i = 0; i < pvpMonsterHeros.Count; i++)
                    {
                        if (pvpMonsterHeros[i].matchHero != null)
                        {
                            dMatchHeros.Add(pvpMonsterHeros[i].matchHero);
                        }
                    }
                }
            }

            DBattlePvpInfo pvp = new DBattlePvpInfo()
            {
                seed = dBattleResult.seed,
                serverSeed = dBattleResult.serverSeed,
                skillId = allianceSkillId,
                enermyHeros = dMatchHeros
            };

            DBattleBossInfo boss = new DBattleBossInfo()
            {
                seed = dBattleResult.seed,
                serverSeed = dBattleResult.serverSeed,
                bossId = dBattleResult.bossId,
                bossHp = (int)dBattleResult.bossStartHp,
                bossTime = dBattleResult.bossTime
            };

            DBattleQuestInfo quest = null;
            if (HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle != null)
            {
                // The ??= assignments write the empty lists back into the init info, so the
                // message and any later reader share the same list objects.
                var zhufuSkillIds = ScreenBattle.battleInitInfo.zhufuSkillIds ??= new List<int>();
                var zhufuSkillLevels = ScreenBattle.battleInitInfo.zhufuSkillLevels ??= new List<int>();
                var roundInfos = HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle.roundInfo ??= new List<DBattleRoundInfo>();
                // Falls back to level 0 when no battle scene exists.
                var levelId = HotSingleton<BattleManager>.Instance.BattleScene != null ? HotSingleton<BattleManager>.Instance.BattleScene.GetLevelId : 0;
                quest = new DBattleQuestInfo()
                {
                    seed = dBattleResult.seed,
                    serverSeed = dBattleResult.serverSeed,
                    levelId = levelId,
                    difficulty = dBattleResult.difficulty,
                    roundInfo = roundInfos,
                    zhufuSkills = zhufuSkillIds,
                    zhufuSkillLevels = zhufuSkillLevels,
                    activitySN = HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle.activitySN,
                };
            }
            else
                quest = new DBattleQuestInfo();

            // Reads the team stored by the init builder; ??= creates an empty team if none was
            // stored.
            DBattleTeam battleTeamHero = HotSingleton<BattleServerModel>.Instance._battleTeam ??= new DBattleTeam();

            SCBattleValidate msg = new SCBattleValidate()
            {
                battleType = dBattleResult.battleType,
                humanId = PlayerModel.Instance.ID,
                token = dBattleResult.token,
                result = dBattleResult,
                teamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId,
                battleTeam = battleTeamHero,
                pveInfo = pve,
                pvpInfo = pvp,
                bossInfo = boss,
                questInfo = quest,
                battleLogPush = HotSingleton<BattleServerModel>.Instance._isBattleLogPush,
                // 战斗消耗时间
                clientUseTime = dBattleResult.totalUseTime,
                // 技能倍率
                enemySkillRate = dBattleResult.enemySkillRate,
                // 是否有联盟
                hasFamily = true,
                // 锦标赛模式
                boModel = HotSingleton<BattleServerModel>.Instance.TournamentModel,
                // 战斗结果
                clientResult = dBattleResult.isWin ? 1 : 0,

            };

            string msgStr = "";
            try
            {
                // Encoding can throw, so the message text is caught and returned as the playback
                // string instead of stopping the coroutine.
                msgStr = GetBase64Msg(msg);
            }
            catch (Exception ex)
            {
                msgStr = ex.Message;
            }
            LogUtil.LogInfo("<color=red>[playBackData]:" + msgStr + "</color>");
            return msgStr;
        }

        /// <summary>
        /// Serializes a message into memory and returns it as Base64.
        /// </summary>
        static string GetBase64Msg(MessageBase msg)
        {
            string result = "";
            using (MemoryStream ms = new MemoryStream())
            {
                CodedOutputStream cos = new CodedOutputStream(ms);
                msg.Encode(cos);
                // Flush writes the stream's buffered bytes into the MemoryStream; without it,
                // ToArray could miss the end of the message.
                cos.Flush();
                result = System.Convert.ToBase64String(ms.ToArray());
            }
            return result;
        }

        public static void OneBattleError()
        {
        }

        /// <summary>
        /// RANDOM stops after the configured count of battles. SEQUENCE and INIT stop when the last
        /// hero index read reaches the list's final entry. For example, with 25 heroes, groups 0, 1
        /// and 2 read indices 0–9, 10–19 and 15–24, and 24 ≥ 24 ends the run.
        /// </summary>
        static bool CheckAllReplayEnd()
        {
            switch (_simulateType)
            {
                case SimulateType.RANDOM:
                    return _playTimes >= _simulationConfig.PlayTimes;
                case SimulateType.SEQUENCE:
                    return _heroIndex >= availableHeroData.Count - 1;
                case SimulateType.INIT:
                    return _heroIndex >= availableHeroData.Count - 1;
                default:
                    return _playTimes >= _simulationConfig.PlayTimes;
            }
        }

        /// <summary>
        /// Clears _isRunning so later end callbacks are ignored, and logs the configured PlayTimes
        /// with the elapsed real seconds.
        /// </summary>
        public static void EndBattleReplay()
        {
            _isRunning = false;
            LogUtil.LogWarning(string.Format("<color=red>自动战斗测试结束,共计{0}场,用时{1}</color>", _simulationConfig.PlayTimes, Time.realtimeSinceStartup - _startTime));
        }

        /// <summary>
        /// Reads SimulationConfig.data from the replay storage folder and maps it with LitJson;
        /// File.ReadAllText throws if the file is absent, which stops StartAutoBattle.
        /// </summary>
        static void LoadSimulationConfig()
        {
            string result = File.ReadAllText(Path.Combine(Window_BattleReplay.GetStoragePath(), "SimulationConfig.data"));
            _simulationConfig = LitJson.JsonMapper.ToObject<SimulationConfig>(result);
        }
        #endregion Replay

        #region Data

        /// <summary>
        /// Both SEQUENCE and INIT use the sequence builder; they differ only in how
        /// availableHeroData was filled.
        /// </summary>
        static BattleInitInfo GetPvpBattleInitInfo()
        {
            switch (_simulateType)
            {
                case SimulateType.RANDOM:
                    return GetPvpBattleInitRandomInfo();
                case SimulateType.SEQUENCE:
                    return GetPvpBattleInitInSequenceInfo();
                case SimulateType.INIT:
                    return GetPvpBattleInitInSequenceInfo();
                default:
                    return GetPvpBattleInitRandomInfo();
            }
        }

        #region Random
        /// <summary>
        /// Builds a 5v5 PVP setup with heroes drawn independently from HeroPool, so the same hero
        /// can appear more than once. It records the matching team and seed in shared state for
        /// GetPlaybackData.
        /// </summary>
        static BattleInitInfo GetPvpBattleInitRandomInfo()
        {
            var btltInfo = new BattleInitInfo
            {
                seed = UnityEngine.Random.Range(100000, 999999),
                levelID = 0,
                battleType = BattleType.PVP,
                enemyStartInfo = new BattleEnemyInitInfo
                {
                    pveRounds = null,
                    pvpMonsterHeros = new List<BattleInitMonster>
                    {
                        GetRandomBattleInitMonster(0, GetRandomConfHero(), 1),
                        GetRandomBattleInitMonster(1, GetRandomConfHero(), 2),
                        GetRandomBattleInitMonster(2, GetRandomConfHero(), 3),
                        GetRandomBattleInitMonster(3, GetRandomConfHero(), 4),
                        GetRandomBattleInitMonster(4, GetRandomConfHero(), 5)
                    }
                },
                battleHeros = new List<BattleHeroInitInfo>
                {
                    GetBattleHeroInitInfo(0, GetRandomConfHero(), 1),
                    GetBattleHeroInitInfo(1, GetRandomConfHero(), 2),
                    GetBattleHeroInitInfo(2, GetRandomConfHero(), 3),
                    GetBattleHeroInitInfo(3, GetRandomConfHero(), 4),
                    GetBattleHeroInitInfo(4, GetRandomConfHero(), 5)
                },
                battleItems = new List<BattleItemInitInfo>(),
                enemySkillRate = 1,
                allianceSkillId = 0,
                s2SkillId = 0,
                zhufuSkillIds = null,
                zhufuSkillLevels = null,
                difficultGrade = 0,
                heroUseCount = null,
                isLocalGuideBattle = false,
                guideLevelId = 0,
                isCanSpecialElement = true,
                MineBattleSkillId = 0,
                HasFamily = true,
                TournamentModel = 0,
            };

            // Registers the setup with the server model before the team is built and stored below.
            HotSingleton<BattleServerModel>.Instance.SetBattleResultNew4Replay(btltInfo);

            //英雄初始状态下的值，临时数据
            List<DBattleHero> dBattleHeros = new List<DBattleHero>();

            // Converts each player hero into the team form that GetPlaybackData later sends as
            // battleTeam.
            for (int i = 0; i < btltInfo.battleHeros.Count; i++)
            {
                var battleHero = btltInfo.battleHeros[i];
                DBattleHero dBattleHero = new DBattleHero()
                {
                    id = battleHero.heroId,
                    sn = battleHero.confId,
                    skillLevel = battleHero.skillLevel,
                    rank = battleHero.rank,
                    level = battleHero.level,
                    position = battleHero.positionId,
                    soldierSn = battleHero.troopSn,
                    soldierLevel = battleHero.troopLevel,
                    equipmentSn = battleHero.equipmentSn,
                    equipmentLevel = battleHero.equipmentLevel,
                    equipmentRank = battleHero.equipmentRank,
                    grade = battleHero.grade,
                    count = battleHero.count,

                    breakCount = battleHero.breakCount,
                    breakHeroLevel = battleHero.breakHeroLevel,
                    passiveSkillLv = battleHero.passiveSkillLv,
                    comBreakTasks = battleHero.comBreakTasks,
                    assistSkills = battleHero.assistSkills,
                    soldierGrade = battleHero.troopGrade,

                    assistAtk = battleHero.assistAtk,
                    assistDef = battleHero.assistDef,
                    assistHp = battleHero.assistHp,
                };
                dBattleHero.assistSkills = battleHero.assistSkills;

                dBattleHeros.Add(dBattleHero);
            }

            //更新数据
            DBattleTeam battleTeamHero = new DBattleTeam()
            {
                battleHero = dBattleHeros,
                battleItem = new List<DItemInfo>(),
            };
            // Stored for GetPlaybackData to read once the battle ends.
            HotSingleton<BattleServerModel>.Instance._battleTeam = battleTeamHero;
            battleSeed = btltInfo.seed;
            return btltInfo;
        }

        /// <summary>
        /// Picks a uniformly random pool entry; the int overload of Range excludes Length, so the
        /// index is always in bounds for a non-empty pool.
        /// </summary>
        static ConfHero GetRandomConfHero()
        {
            int step = UnityEngine.Random.Range(0, _simulationConfig.HeroPool.Length);
            return ConfHero.Get(_simulationConfig.HeroPool[step]);
        }
        #endregion Random

        /// <summary>
        /// Same setup as the random builder, but with ten consecutive entries of the current hero
        /// group. Steps 0–4 become the enemies and steps 5–9 the player team. This variant also
        /// copies talents into talentsList.
        /// </summary>
        static BattleInitInfo GetPvpBattleInitInSequenceInfo()
        {
            var btltInfo = new BattleInitInfo
            {
                seed = UnityEngine.Random.Range(100000, 999999),
                levelID = 0,
                battleType = BattleType.PVP,
                enemyStartInfo = new BattleEnemyInitInfo
                {
                    pveRounds = null,
                    pvpMonsterHeros = new List<BattleInitMonster>
                    {
                        GetRandomBattleInitMonster(0, GetBattleConfHero(0), 1),
                        GetRandomBattleInitMonster(1, GetBattleConfHero(1), 2),
                        GetRandomBattleInitMonster(2, GetBattleConfHero(2), 3),
                        GetRandomBattleInitMonster(3, GetBattleConfHero(3), 4),
                        GetRandomBattleInitMonster(4, GetBattleConfHero(4), 5)
                    }
                },
                battleHeros = new List<BattleHeroInitInfo>
                {
                    GetBattleHeroInitInfo(0, GetBattleConfHero(5), 1),
                    GetBattleHeroInitInfo(1, GetBattleConfHero(6), 2),
                    GetBattleHeroInitInfo(2, GetBattleConfHero(7), 3),
                    GetBattleHeroInitInfo(3, GetBattleConfHero(8), 4),
                    GetBattleHeroInitInfo(4, GetBattleConfHero(9), 5)
                },
                battleItems = new List<BattleItemInitInfo>(),
                enemySkillRate = 1,
                allianceSkillId = 0,
                s2SkillId = 0,
                zhufuSkillIds = null,
                zhufuSkillLevels = null,
                difficultGrade = 0,
                heroUseCount = null,
                isLocalGuideBattle = false,
                guideLevelId = 0,
                isCanSpecialElement = true,
                MineBattleSkillId = 0,
                HasFamily = true,
                TournamentModel = 0,
            };

            HotSingleton<BattleServerModel>.Instance.SetBattleResultNew4Replay(btltInfo);

            //英雄初始状态下的值，临时数据
            List<DBattleHero> dBattleHeros = new List<DBattleHero>();
            for (int i = 0; i < btltInfo.battleHeros.Count; i++)
            {
                var battleHero = btltInfo.battleHeros[i];
                DBattleHero dBattleHero = new DBattleHero()
                {
                    id = battleHero.heroId,
                    sn = battleHero.confId,
                    skillLevel = battleHero.skillLevel,
                    rank = battleHero.rank,
                    level = battleHero.level,
                    position = battleHero.positionId,
                    soldierSn = battleHero.troopSn,
                    soldierLevel = battleHero.troopLevel,
                    equipmentSn = battleHero.equipmentSn,
                    equipmentLevel = battleHero.equipmentLevel,
                    equipmentRank = battleHero.equipmentRank,
                    grade = battleHero.grade,
                    count = battleHero.count,

                    breakCount = battleHero.breakCount,
                    breakHeroLevel = battleHero.breakHeroLevel,
                    passiveSkillLv = battleHero.passiveSkillLv,
                    comBreakTasks = battleHero.comBreakTasks,
                    soldierGrade = battleHero.troopGrade,
                    talentsList = battleHero.talents,

                    assistSkills = battleHero.assistSkills,
                    assistAtk = battleHero.assistAtk,
                    assistDef = battleHero.assistDef,
                    assistHp = battleHero.assistHp,
                };
                dBattleHeros.Add(dBattleHero);
            }

            //更新数据
            DBattleTeam battleTeamHero = new DBattleTeam()
            {
                battleHero = dBattleHeros,
                battleItem = new List<DItemInfo>(),
            };
            HotSingleton<BattleServerModel>.Instance._battleTeam = battleTeamHero;
            battleSeed = btltInfo.seed;
            return btltInfo;
        }
        /// <summary>
        /// Maps a step of 0–9 to an index in the current ten-hero group and records it in
        /// _heroIndex for CheckAllReplayEnd. When fewer than ten heroes remain, the last ten are
        /// used instead. For example, with 25 heroes and group 2, the start is 15 rather than 20.
        /// </summary>
        public static ConfHero GetBattleConfHero(int step)
        {
            int heroIndex = _heroGroupIndex * 10;
            if (availableHeroData.Count - _heroGroupIndex * 10 < 10)
            {
                heroIndex = availableHeroData.Count - 10;
            }
            _heroIndex = heroIndex + step;

            ConfHero confHero = availableHeroData[_heroIndex];
            Debug.LogWarningFormat("<color=red>GetBattleConfHero========{0}====hero sn ======{1}</color>", _heroIndex, confHero.sn);
            return confHero;
        }

        /// <summary>
        /// Builds an enemy hero whose rank, skill level, level and evolution grade come from
        /// balance constants chosen by star. Stars 3–5 also get equipment. Any other star keeps
        /// level 1, rank 1 and no equipment. Enemies use troop level 20 and lower equipment levels
        /// and ranks than GetBattleHeroInitInfo.
        /// </summary>
        static BattleInitMonster GetRandomBattleInitMonster(int id, ConfHero confHero, int position)
        {
            int camp = confHero.relation;
            int heroRank = 1;
            int heroSkillLv = 1;
            int heroLevel = 1;
            int grade = 0;

            int troopSn = confHero.relation;
            int star = confHero.star;
            int forceFaction = confHero.relation;
            int troopLevel = 20;
            int equipmentId = 0;
            int equipmentLevel = 0;
            int equipmentRank = 0;

            switch (star)
            {
                case 1:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_1").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_1").value);
                        break;
                    }
                case 2:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_2").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_2").value);
                        break;
                    }
                case 3:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_3").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_3").value);

                        // The equipment id concatenates the star digit, the relation value and
                        // "01". For example, star 3 and relation 2 give 3201.
                        equipmentId = int.Parse("3" + forceFaction + "01");
                        equipmentLevel = 30;
                        equipmentRank = 1;
                        break;
                    }
                case 4:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_4").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_4").value);
                        grade = int.Parse(ConfConstants.Get("BALANCE_HERO_EVOLUTION_CRITERION_NUM_4").value);

                        equipmentId = int.Parse("4" + forceFaction + "01");
                        equipmentLevel = 50;
                        equipmentRank = 2;
                        break;
                    }
                case 5:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_5").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_5").value);
                        grade = int.Parse(ConfConstants.Get("BALANCE_HERO_EVOLUTION_CRITERION_NUM_5").value);

                        equipmentId = int.Parse("5" + forceFaction + "01");
                        equipmentLevel = 50;
                        equipmentRank = 3;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The int overload returns 1 to 9, so the id takes the "000" form. For example,
            // relation 2 and ran 3 give 520003.
            int ran = UnityEngine.Random.Range(1, 10);
            if (ran >= 10)
            {
                troopSn = int.Parse("5" + forceFaction + "00" + ran);
            }
            else
            {
                troopSn = int.Parse("5" + forceFaction + "000" + ran);
            }

            // Falls back to a fixed-form troop when the random id has no config entry. For
            // example, relation 2 gives 42101.
            if (ConfTroops.Get(troopSn) == null)
                troopSn = int.Parse("4" + forceFaction + "101");

            BattleInitMonster monsterInfo = new BattleInitMonster()
            {
                sn = 0,
                roundRemain = 0,
                unitType = 0,
                hp = 0,
                matchHero = new DMatchHero()
                {
                    hero = new DHero()
                    {
                        id = id,
                        confId = confHero.sn,
                        level = heroLevel,
                        exp = 0,
                        rank = heroRank,
                        skillLevel = heroSkillLv,
                        teamInfos = new List<DHeroTeamInfo>(),
                        locked = false,
                        isNew = false,
                        talents = new List<int>(),
                        comBreakTasks = new List<int>(),
                        grade = grade,
                    },
                    position = position,
                    troopSn = troopSn,
                    troopLevel = troopLevel,
                    troopGrade = 0,
                    hp = 0,
                    equipmentSn = equipmentId,
                    equipmentLevel = equipmentLevel,
                    equipmentRank = equipmentRank,
                    teamId = 0,
                }
            };

            return monsterInfo;
        }

        /// <summary>
        /// Player-side counterpart of GetRandomBattleInitMonster, using the same star table and
        /// troop rule. It uses troop level 30 and higher equipment (levels 50/70/80, ranks 2/3/4
        /// for stars 3/4/5). The id is stored as heroId and position as positionId.
        /// </summary>
        static BattleHeroInitInfo GetBattleHeroInitInfo(int id, ConfHero confHero, int position)
        {
            int camp = confHero.relation;
            int heroRank = 1;
            int heroSkillLv = 1;
            int heroLevel = 1;
            int grade = 0;

            int troopSn = confHero.relation;
            int troopLevel = 30;
            int equipmentId = 0;
            int equipmentLevel = 0;
            int equipmentRank = 0;

            switch (confHero.star)
            {
                case 1:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_1").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_1").value);
                        break;
                    }
                case 2:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_2").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_2").value);
                        break;
                    }
                case 3:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_3").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_3").value);

                        equipmentId = int.Parse("3" + confHero.relation + "01");
                        equipmentLevel = 50;
                        equipmentRank = 2;
                        break;
                    }
                case 4:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_4").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_4").value);
                        grade = int.Parse(ConfConstants.Get("BALANCE_HERO_EVOLUTION_CRITERION_NUM_4").value);

                        equipmentId = int.Parse("4" + confHero.relation + "01");
                        equipmentLevel = 70;
                        equipmentRank = 3;
                        break;
                    }
                case 5:
                    {
                        heroRank = int.Parse(ConfConstants.Get("BALANCE_HERO_CLASS_CRITERION_NUM_5").value);
                        heroSkillLv = int.Parse(ConfConstants.Get("BALANCE_HERO_SKILL_LEVEL_CRITERION").value);
                        heroLevel = int.Parse(ConfConstants.Get("BALANCE_HERO_LEVEL_CRITERION_NUM_5").value);
                        grade = int.Parse(ConfConstants.Get("BALANCE_HERO_EVOLUTION_CRITERION_NUM_5").value);

                        equipmentId = int.Parse("5" + confHero.relation + "01");
                        equipmentLevel = 80;
                        equipmentRank = 4;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Same troop choice as for enemies. With ran in 1–9, relation 1 and ran 7 give 510007,
            // or 41101 if that troop is missing.
            int ran = UnityEngine.Random.Range(1, 10);
            if (ran >= 10)
            {
                troopSn = int.Parse("5" + confHero.relation + "00" + ran);
            }
            else
            {
                troopSn = int.Parse("5" + confHero.relation + "000" + ran);
            }

            if (ConfTroops.Get(troopSn) == null)
                troopSn = int.Parse("4" + confHero.relation + "101");

            BattleHeroInitInfo heroInfo = new BattleHeroInitInfo()
            {
                heroId = id,
                confId = confHero.sn,
                rank = heroRank,
                level = heroLevel,
                positionId = position,
                troopSn = troopSn,
                troopLevel = troopLevel,
                troopGrade = 0,
                skillLevel = heroSkillLv,
                talents = new List<int>(),
                equipmentId = equipmentId,
                equipmentSn = equipmentId,
                equipmentLevel = equipmentLevel,
                equipmentRank = equipmentRank,
                troopId = troopSn,
                breakCount = 0,
                comBreakTasks = new List<int>(),
                grade = grade,
                assistAtk = 0,
                assistDef = 0,
                assistHp = 0,
                assistSkills = new List<int>(),
            };
            return heroInfo;
        }

        /// <summary>
        /// Concatenates ten separately shuffled copies of the eligible heroes, so the list is ten
        /// times the eligible count. Each ten-hero group in sequence mode is therefore drawn from a
        /// fresh order.
        /// </summary>
        static List<ConfHero> GetAvailableHeroData()
        {
            List<ConfHero> heroDatas = new List<ConfHero>();

            for (int i = 0; i < 10; i++)
            {
                heroDatas.AddRange(GetOneGroupAvailableHeroData());
            }

            Debug.LogWarningFormat("<color=red>AvailableHeroData===source data length==={0}</color>", heroDatas.Count);
            return heroDatas;
        }

        /// <summary>
        /// Returns the eligible heroes in a new random order. In INIT mode the source is the
        /// initHerosSn list, but only when more than ten of its ids resolve. Otherwise the full
        /// hero table is used.
        /// </summary>
        static List<ConfHero> GetOneGroupAvailableHeroData()
        {
            List<ConfHero> confHerosSource = ConfHero.array;
            if (_simulateType == SimulateType.INIT)
            {
                //使用指定的英雄序列进行自动英雄战斗测试
                string[] initHerosSns = initHerosSn.Split(',');
                List<ConfHero> confHeros = new List<ConfHero>();
                foreach (string item in initHerosSns)
                {
                    if (ConfHero.Get(int.Parse(item)) != null)
                    {
                        confHeros.Add(ConfHero.Get(int.Parse(item)));
                    }
                }

                if (confHeros.Count > 10)
                {
                    // Clears the list that ConfHero.array returned and refills it with the parsed
                    // heroes, so the filter below sees only those.
                    confHerosSource.Clear();
                    confHerosSource.AddRange(confHeros);
                }
            }

            List<ConfHero> availableHero = new List<ConfHero>();
            List<int> sort = new List<int>();

            foreach (ConfHero hero in confHerosSource)
            {
                // Keeps a hero only if its version string is set and older than the client
                // version, and its relation is 0 through 5. A hero with an empty version is always
                // dropped.
                if (!string.IsNullOrEmpty(hero.version) && CommonUtil.GetClientVersion(hero.version) < CommonUtil.GetClientVersion(GlobalConstants.ClientVersion))
                {
                    if (hero.relation >= 0 && hero.relation <= 5)
                    {
                        availableHero.Add(hero);
                    }
                }
            }
            // Forward Fisher–Yates shuffle. Each position i swaps with a random index from i to
            // the end, so every order is equally likely.
            System.Random ran = new System.Random();
            for (int i = 0; i < availableHero.Count; i++)
            {
                int step = ran.Next(i, availableHero.Count);
                ConfHero confHero = availableHero[i];
                availableHero[i] = availableHero[step];
                availableHero[step] = confHero;
                sort.Add(availableHero[i].sn);
            }
            return availableHero;
        }
        #endregion Data
    }
}
