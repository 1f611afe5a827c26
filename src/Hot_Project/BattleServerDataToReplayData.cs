/*
 * Builds replay data from a server battle log given as JSON text, with its payload under
 * "_source", and saves it through the BattleReplayManager singleton. Each public entry point fills
 * one BattleInitInfo: one rebuilds enemy waves from level configuration and a seed, the other
 * copies enemy heroes straight from the log. Each then saves that info and passes the "events"
 * text to OpEvent, which parses it into waves of events and saves them as operation info. In both
 * paths the init info is saved before the operation info, and both saves come after
 * UpdateLocaleDataPath. A missing key or a non-numeric value throws and stops the conversion.
 */
using Hot_Project.BattleLogic;
using HotMsg;
using LitJson;
using System.Collections.Generic;

namespace Hot_Project
{
    /// <summary>
    /// Holds no state of its own: every method works on its arguments, static configuration lookups
    /// and the BattleReplayManager singleton.
    /// </summary>
    public static class BattleServerDataToReplayData
    {
        /// <summary>
        /// 该战斗日志，是玩家操作录像日志
        /// </summary>
        public static void ServerDataToReplayData(string str)
        {
            var battleInitInfo = new BattleInitInfo();
            // Every field below is read from the "_source" object, and nothing else in the outer
            // wrapper is used.
            var body = JsonMapper.ToObject(str)["_source"];
            // ToJson returns a node's JSON text, so a JSON number parses directly, while a value
            // stored as a JSON string keeps its quotes and makes int.Parse throw.
            var reason = int.Parse(body["reason"].ToJson());
            // A reason other than 4 is only logged as an error; the method does not return and
            // still builds and saves the data.
            if (reason != 4)
            {
                LogUtil.LogError("该份日志没有操作数据!");
            }
            // model.s becomes the battle seed, while a separate value, model.ss, seeds the enemy
            // wave generation below.
            battleInitInfo.seed = int.Parse(body["model"]["s"].ToJson());
            battleInitInfo.levelID = int.Parse(body["levelId"].ToJson());
            // GetBattleType accepts only type strings containing battle_babel_result, so any other
            // log type throws here, before anything is saved.
            var battleType = GetBattleType(body["type"].ToJson());
            battleInitInfo.battleType = battleType;
            // This call comes after levelID and battleType are both set, because it takes both as
            // arguments.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);
            var seed = int.Parse(body["model"]["ss"].ToJson());
            // Enemy waves are not read from the log; they are rebuilt from this client's level
            // configuration and the ss seed, so the result depends on both.
            battleInitInfo.enemyStartInfo = GetBattleEnemyInitInfo(battleInitInfo.levelID, seed);
            battleInitInfo.battleHeros = new List<BattleHeroInitInfo>();
            // Each useHeros entry becomes one BattleHeroInitInfo in log order, and an empty array
            // leaves battleHeros as an empty list.
            var useHeros = body["useHeros"];
            for (int i = 0; i < useHeros.Count; i++)
            {
                var useHero = useHeros[i];
                var battleHeroInitInfo = new BattleHeroInitInfo
                {
                    skillLevel = int.Parse(useHero["skillLevel"].ToJson()),
                    positionId = int.Parse(useHero["positionId"].ToJson()),
                    equipmentRank = int.Parse(useHero["equipmentRank"].ToJson()),
                    grade = int.Parse(useHero["grade"].ToJson()),
                    level = int.Parse(useHero["level"].ToJson()),
                    troopSn = int.Parse(useHero["troopSn"].ToJson()),
                    rank = int.Parse(useHero["rank"].ToJson()),
                    equipmentSn = int.Parse(useHero["equipmentSn"].ToJson()),
                    equipmentId = int.Parse(useHero["equipmentId"].ToJson()),
                    troopLevel = int.Parse(useHero["troopLevel"].ToJson()),
                    troopGrade = int.Parse(useHero["troopGrade"].ToJson()),
                    equipmentLevel = int.Parse(useHero["equipmentLevel"].ToJson()),
                    confId = int.Parse(useHero["confId"].ToJson()),
                    heroId = int.Parse(useHero["heroId"].ToJson()),
                    troopId = int.Parse(useHero["troopId"].ToJson()),
                    talents = new List<int>(),
                    breakCount = int.Parse(useHero["breakCount"].ToJson()),
                    breakHeroLevel = int.Parse(useHero["breakHeroLevel"].ToJson()),
                    count = int.Parse(useHero["count"].ToJson()),
                    passiveSkillLv = int.Parse(useHero["passiveSkillLv"].ToJson()),
                    assistAtk = int.Parse(useHero["assistAtk"].ToJson()),
                    assistDef = int.Parse(useHero["assistDef"].ToJson()),
                    assistHp = int.Parse(useHero["assistHp"].ToJson()),
                    assistSkills = new List<int>()
                };
                // The talent and assist-skill lists start empty in the initializer and are filled
                // here in log order.
                var talentsList = useHero["talentsList"];
                for (int j = 0; j < talentsList.Count; j++)
                {
                    battleHeroInitInfo.talents.Add(int.Parse(talentsList[j].ToJson()));
                }

                var assistSkills = useHero["assistSkills"];
                for (int j = 0; j < assistSkills.Count; j++)
                {
                    battleHeroInitInfo.assistSkills.Add(int.Parse(assistSkills[j].ToJson()));
                }

                battleInitInfo.battleHeros.Add(battleHeroInitInfo);
            }

            // Each useItems entry gives one item, with the log's itemSn stored as sn.
            battleInitInfo.battleItems = new List<BattleItemInitInfo>();
            var useItems = body["useItems"];
            for (int i = 0; i < useItems.Count; i++)
            {
                battleInitInfo.battleItems.Add(new BattleItemInitInfo
                {
                    amount = int.Parse(useItems[i]["amount"].ToJson()),
                    sn = int.Parse(useItems[i]["itemSn"].ToJson())
                });
            }

            // float.Parse reads esr with the current culture's number format.
            battleInitInfo.enemySkillRate = float.Parse(body["model"]["esr"].ToJson());
            battleInitInfo.allianceSkillId = int.Parse(body["model"]["as"].ToJson());
            // zs and zsl are read into two separate lists, each in log order, and their lengths
            // are never compared.
            battleInitInfo.zhufuSkillIds = new List<int>();
            var zhufuSkillIds = body["model"]["zs"];
            for (int i = 0; i < zhufuSkillIds.Count; i++)
            {
                battleInitInfo.zhufuSkillIds.Add(int.Parse(zhufuSkillIds[i].ToJson()));
            }

            battleInitInfo.zhufuSkillLevels = new List<int>();
            var zhufuSkillLevels = body["model"]["zsl"];
            for (int i = 0; i < zhufuSkillLevels.Count; i++)
            {
                battleInitInfo.zhufuSkillLevels.Add(int.Parse(zhufuSkillLevels[i].ToJson()));
            }

            battleInitInfo.difficultGrade = int.Parse(body["model"]["df"].ToJson());
            // From here on the fields are fixed replay values, except HasFamily, which comes from
            // model.hf and must be the JSON literal true or false for bool.Parse.
            battleInitInfo.heroUseCount = null;
            battleInitInfo.isLocalGuideBattle = false;
            battleInitInfo.guideLevelId = 0;
            battleInitInfo.isCanSpecialElement = true;
            battleInitInfo.MineBattleSkillId = 0;
            battleInitInfo.HasFamily = bool.Parse(body["model"]["hf"].ToJson());
            battleInitInfo.TournamentModel = 0;
            // The path update runs first, then SaveInitInfo, and only after that does OpEvent save
            // the operation info.
            HotSingleton<BattleReplayManager>.Instance.UpdateLocaleDataPath();
            HotSingleton<BattleReplayManager>.Instance.SaveInitInfo(battleInitInfo);
            // events is passed as its JSON text; for a JSON string this keeps the surrounding
            // quotes, which OpEvent strips from the wave part and skips at the end.
            OpEvent(body["events"].ToJson());
            LogUtil.LogInfo("生成成功，已储存至沙盒目录下!");
        }

        /// <summary>
        /// 是战斗监控日志
        /// </summary>
        public static void ServerDataToReplayDataX(string str)
        {
            // Unlike ServerDataToReplayData, this reads seed and battleType directly and sets
            // levelID to 0. It never checks a reason field or calls SetRoundLimitByLevelId.
            var battleInitInfo = new BattleInitInfo();
            var body = JsonMapper.ToObject(str)["_source"];
            battleInitInfo.seed = int.Parse(body["seed"].ToJson());
            battleInitInfo.levelID = 0;
            battleInitInfo.battleType = int.Parse(body["battleType"].ToJson());
            // Enemies come from the log as PvP heroes rather than from level configuration, so no
            // seeded random draws are made.
            battleInitInfo.enemyStartInfo = new BattleEnemyInitInfo
            {
                pvpMonsterHeros = new List<BattleInitMonster>()
            };
            var enemies = body["enemies"];
            for (var i = 0; i < enemies.Count; i++)
            {
                var battleHero = enemies[i];
                // Each enemy entry is copied into a DMatchHero wrapped in a BattleInitMonster; its
                // talents are attached once the loop below has parsed talentsList.
                var monster = new BattleInitMonster
                {
                    matchHero = new DMatchHero
                    {
                        hero = new DHero
                        {
                            id = int.Parse(battleHero["id"].ToJson()),
                            confId = int.Parse(battleHero["confId"].ToJson()),
                            level = int.Parse(battleHero["level"].ToJson()),
                            rank = int.Parse(battleHero["rank"].ToJson()),
                            skillLevel = int.Parse(battleHero["skillLevel"].ToJson()),
                            grade = int.Parse(battleHero["grade"].ToJson())
                        },
                        position = int.Parse(battleHero["position"].ToJson()),
                        troopSn = int.Parse(battleHero["troopSn"].ToJson()),
                        troopLevel = int.Parse(battleHero["troopLevel"].ToJson()),
                        troopGrade = int.Parse(battleHero["troopGrade"].ToJson()),
                        hp = int.Parse(battleHero["hp"].ToJson()),
                        equipmentSn = int.Parse(battleHero["equipmentSn"].ToJson()),
                        equipmentLevel = int.Parse(battleHero["equipmentLevel"].ToJson()),
                        equipmentRank = int.Parse(battleHero["equipmentRank"].ToJson())
                    }
                };
                var talents = new List<int>();
                var talentsList = battleHero["talentsList"];
                for (var j = 0; j < talentsList.Count; j++)
                {
                    var talent = talentsList[j];
                    talents.Add(int.Parse(talent.ToJson()));
                }

                monster.matchHero.hero.talents = talents;


                battleInitInfo.enemyStartInfo.pvpMonsterHeros.Add(monster);
            }

            // Own heroes are read field for field exactly as in ServerDataToReplayData.
            battleInitInfo.battleHeros = new List<BattleHeroInitInfo>();
            var useHeros = body["useHeros"];
            for (int i = 0; i < useHeros.Count; i++)
            {
                var useHero = useHeros[i];
                var battleHeroInitInfo = new BattleHeroInitInfo
                {
                    skillLevel = int.Parse(useHero["skillLevel"].ToJson()),
                    positionId = int.Parse(useHero["positionId"].ToJson()),
                    equipmentRank = int.Parse(useHero["equipmentRank"].ToJson()),
                    grade = int.Parse(useHero["grade"].ToJson()),
                    level = int.Parse(useHero["level"].ToJson()),
                    troopSn = int.Parse(useHero["troopSn"].ToJson()),
                    rank = int.Parse(useHero["rank"].ToJson()),
                    equipmentSn = int.Parse(useHero["equipmentSn"].ToJson()),
                    equipmentId = int.Parse(useHero["equipmentId"].ToJson()),
                    troopLevel = int.Parse(useHero["troopLevel"].ToJson()),
                    troopGrade = int.Parse(useHero["troopGrade"].ToJson()),
                    equipmentLevel = int.Parse(useHero["equipmentLevel"].ToJson()),
                    confId = int.Parse(useHero["confId"].ToJson()),
                    heroId = int.Parse(useHero["heroId"].ToJson()),
                    troopId = int.Parse(useHero["troopId"].ToJson()),
                    talents = new List<int>(),
                    breakCount = int.Parse(useHero["breakCount"].ToJson()),
                    breakHeroLevel = int.Parse(useHero["breakHeroLevel"].ToJson()),
                    count = int.Parse(useHero["count"].ToJson()),
                    passiveSkillLv = int.Parse(useHero["passiveSkillLv"].ToJson()),
                    assistAtk = int.Parse(useHero["assistAtk"].ToJson()),
                    assistDef = int.Parse(useHero["assistDef"].ToJson()),
                    assistHp = int.Parse(useHero["assistHp"].ToJson()),
                    assistSkills = new List<int>()
                };
                var talentsList = useHero["talentsList"];
                for (int j = 0; j < talentsList.Count; j++)
                {
                    battleHeroInitInfo.talents.Add(int.Parse(talentsList[j].ToJson()));
                }

                var assistSkills = useHero["assistSkills"];
                for (int j = 0; j < assistSkills.Count; j++)
                {
                    battleHeroInitInfo.assistSkills.Add(int.Parse(assistSkills[j].ToJson()));
                }

                battleInitInfo.battleHeros.Add(battleHeroInitInfo);
            }

            // No items are read for this log kind, and the list is left empty rather than null.
            battleInitInfo.battleItems = new List<BattleItemInitInfo>();


            // These are constants, not log data: zhufuSkillIds is null, zhufuSkillLevels keeps
            // whatever a new BattleInitInfo holds, and HasFamily is always true.
            battleInitInfo.enemySkillRate = 1;
            battleInitInfo.allianceSkillId = 10017;
            battleInitInfo.zhufuSkillIds = null;
            battleInitInfo.difficultGrade = 0;
            battleInitInfo.heroUseCount = null;
            battleInitInfo.isLocalGuideBattle = false;
            battleInitInfo.guideLevelId = 0;
            battleInitInfo.isCanSpecialElement = true;
            battleInitInfo.MineBattleSkillId = 0;
            battleInitInfo.HasFamily = true;
            battleInitInfo.TournamentModel = 0;
            // Saving follows the same order as the other entry point: path update, init info, then
            // operation info.
            HotSingleton<BattleReplayManager>.Instance.UpdateLocaleDataPath();
            HotSingleton<BattleReplayManager>.Instance.SaveInitInfo(battleInitInfo);
            OpEvent(body["events"].ToJson());
            LogUtil.LogInfo("生成成功，已储存至沙盒目录下!");
        }


        /// <summary>
        /// The match uses Contains, so any type string that includes battle_babel_result maps to
        /// 14, and every other string throws with the type in its message.
        /// </summary>
        private static int GetBattleType(string type)
        {
            if (type.Contains("battle_babel_result")) return 14;
            throw new System.Exception("未处理:" + type);
        }

        /// <summary>
        /// Parses the events text into one DBattleResult and saves it with SaveOpInfo. Entries are
        /// separated by ';', and each holds three '|'-separated parts: a wave part, comma-separated
        /// integer params and an integer time.
        /// </summary>
        private static void OpEvent(string eventStr)
        {
            var result = new DBattleResult
            {
                waves = new List<DBattleResultWave>()
            };
            // Example: the text "\"1.5|10,20|300;\"" splits into "\"1.5|10,20|300" and "\"". The
            // second has no '|' and is skipped. The first gives event type 5, params 10 and 20,
            // time 300, and its wave part "1" opens wave 0.
            string[] eventArr = eventStr.Split(new[] { ';' });
            // q is the index of the wave being filled; it starts at -1 so that the first opening
            // entry creates wave 0.
            int q = -1;
            for (int i = 0; i < eventArr.Length; i++)
            {
                string item = eventArr[i];
                // Pieces without '|', such as an empty or quote-only piece after the last ';', are
                // skipped.
                if (item.Contains("|"))
                {
                    int index = item.IndexOf('|');
                    // The event type is the single character just before the first '|', which is
                    // the last character of the wave part, so int.Parse accepts only a digit 0 to
                    // 9 there.
                    char eventType = item[index - 1];
                    var parames = item.Split(new[] { '|' });
                    string waveStr = parames[0];
                    string paramStr = parames[1];
                    string timeStr = parames[2];
                    // Only the text before the first '.' decides the wave, and Replace strips the
                    // opening quote that ToJson left on the first entry.
                    var wave = waveStr.Split(new[] { '.' })[0].Replace("\"", "");
                    // A wave part of 1 opens a new wave, and every other entry joins the most
                    // recently opened one, so entries seen before any opening entry have no wave
                    // to join.
                    if (wave == "1")
                    {
                        q++;
                        result.waves.Add(new DBattleResultWave
                        {
                            wave = q,
                            events = new List<DBattleResultEvent>()
                        });
                    }

                    var dResultWaveEvent = new DBattleResultEvent
                    {
                        eventType = int.Parse(eventType.ToString()),
                        eventTime = int.Parse(timeStr),
                        @params = new List<int>()
                    };
                    // Empty pieces are skipped, so an empty params part gives an empty list and a
                    // trailing comma adds nothing.
                    var paramArr = paramStr.Split(new[] { ',' });
                    foreach (string s in paramArr)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            dResultWaveEvent.@params.Add(int.Parse(s));
                        }
                    }

                    result.waves[q].events.Add(dResultWaveEvent);
                }
            }

            var dBattleResult = new CSBattleResult()
            {
                result = result
            };
            HotSingleton<BattleReplayManager>.Instance.SaveOpInfo(dBattleResult);
        }

        /// <summary>
        /// Rebuilds a level's PvE waves from ConfLevelData. Wave i uses enemyList i and
        /// monsterArray[i-1], except the last wave, which uses enemyListEnd and endArray. Example
        /// with battleNum 3: wave 1 reads enemyList1 and monsterArray[0], wave 2 reads enemyList2
        /// and monsterArray[1], and wave 3 reads enemyListEnd and endArray.
        /// </summary>
        private static BattleEnemyInitInfo GetBattleEnemyInitInfo(int levelId, int seed)
        {
            var conf = ConfLevelData.Get(levelId);
            var battleEnemyInitInfo = new BattleEnemyInitInfo
            {
                pveRounds = new List<BattleInitRound>()
            };
            var battleInitRounds = new List<BattleInitRound>();
            // One XRandom, seeded once, is shared by every wave, so each wave's draws follow those
            // of the waves before it and the loop order decides the result.
            var random = new XRandom(seed);
            for (int i = 1; i <= conf.battleNum; i++)
            {
                var isEnd = i == conf.battleNum;
                // GetEnemyList handles only rounds 1 to 4 and returns null otherwise, so only the
                // last wave may have a number above 4.
                var enemyList = isEnd ? conf.enemyListEnd : GetEnemyList(conf, i);
                var battleInitRound = new BattleInitRound
                {
                    wave = i
                };
                var confarray = isEnd ? conf.endArray : conf.monsterArray[i - 1];
                battleInitRound.array = confarray;
                var confhotconfarray = HotConfArray.Get(confarray);
                var battleInitMonsters = new List<BattleInitMonster>();
                // roundRemains is indexed by enemy position, so it needs at least as many entries
                // as enemyList.
                var roundRemains = GetRandomRoundRemain(confhotconfarray, random);
                for (int j = 0; j < enemyList.Length; j++)
                {
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(enemyList[j], roundRemains[j]);
                    battleInitMonsters.Add(enemyInitInfo);
                }

                battleInitRound.monsters = battleInitMonsters;
                battleInitRounds.Add(battleInitRound);
            }

            // This replaces the empty list set in the initializer.
            battleEnemyInitInfo.pveRounds = battleInitRounds;
            return battleEnemyInitInfo;
        }

        /// <summary>
        /// Passes the shared XRandom through unchanged, so the caller's draw order carries over.
        /// </summary>
        private static int[] GetRandomRoundRemain(HotConfArray confArray, XRandom random)
        {
            return BattleLogicUtils.randomRoundRemain(confArray, random);
        }

        /// <summary>
        /// Maps round numbers 1 to 4 to the four per-round enemy lists; any other number, including
        /// 0, returns null.
        /// </summary>
        private static int[] GetEnemyList(ConfLevelData confLevelData, int round)
        {
            if (round == 1)
            {
                return confLevelData.enemyList1;
            }

            if (round == 2)
            {
                return confLevelData.enemyList2;
            }

            if (round == 3)
            {
                return confLevelData.enemyList3;
            }

            if (round == 4)
            {
                return confLevelData.enemyList4;
            }

            return null;
        }
    }
}
