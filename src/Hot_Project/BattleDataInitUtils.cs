/*
 * Builds the BattleInitInfo that starts a battle, with one builder per battle mode, filled from
 * the server battle model, the player's team model, per-mode models or static level config.
 * CreateBattleInitInfo is the entry point. It picks a builder from the local-guide flag or the
 * battle type, then sets the enemy skill rate and the family flag, and can hand the finished
 * object to the replay manager. Each builder sets the type and seed and, for level-based modes,
 * the level id and its round limit. It then builds the enemy side, either waves of monsters or a
 * list of matched heroes, and finally copies the heroes and items of the team chosen by teamId.
 * Builders read singletons directly, so those models must already hold the current battle's data
 * before any of this runs.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    /// <summary>
    /// Keeps no fields of its own. Each builder allocates a new BattleInitInfo per call, so two
    /// battles never share the same init object.
    /// </summary>
    public static class BattleDataInitUtils
    {
        /// <summary>
        /// seed is passed through unchanged to every builder. stageLevelBattle is forwarded only to
        /// the guide and stage-level builders; every other mode reads its enemy data from singleton
        /// models. teamId selects which of the player's teams supplies heroes and items.
        /// </summary>
        public static BattleInitInfo CreateBattleInitInfo(bool islocaleBattle, int guideLevelId, int battleType, int seed, DStageLevelBattle stageLevelBattle, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateBattleInitInfo ");
            // This stays null unless a branch below matches, and the assignments after the chain
            // dereference it. Callers must pass islocaleBattle as true or one of the listed battle
            // types, since no default branch builds a result.
            BattleInitInfo battleInitInfo = null;
            // The local-guide flag is tested before battleType, so a guide battle is built from
            // config even if battleType names another mode. That builder records the type as
            // STAGE_LEVEL.
            if (islocaleBattle)
                battleInitInfo = CreateNewGuideStageInfo(guideLevelId, seed, stageLevelBattle, teamId);
            else if (battleType == BattleType.STAGE_LEVEL)
                battleInitInfo = CreatePVEStageInitInfo(seed, stageLevelBattle, teamId);
            else if (battleType == BattleType.PVP)
                battleInitInfo = CreatePVPInitInfo(seed, teamId);
            else if (battleType == BattleType.ALLIANCE_TITAN)
                battleInitInfo = CreateAllianceBossInitInfo(seed, teamId);
            else if (battleType == BattleType.QUEST_ACTIVITY_LEVEL)
                battleInitInfo = CreateActivityLevelInitInfo(seed, teamId);
            else if (battleType == BattleType.QUEST_MONTH_RACE)
                battleInitInfo = CreateMonthRaceInitInfo(seed, teamId);
            else if (battleType == BattleType.ALLIANCE_BATTLE)
                battleInitInfo = CreateAllianceBattleInitInfo(seed, teamId);
            else if (battleType == BattleType.NEWBIE_BATTLE)
                battleInitInfo = CreateNewbieBattleInitInfo(seed, teamId);
            else if (battleType == BattleType.TOURNAMENT_BATTLE)
                battleInitInfo = CreateTournamentInitInfo(seed, teamId);
            else if (battleType == BattleType.BALANCE_BATTLE)
                battleInitInfo = CreateBalanceInitInfo(seed, teamId);
            else if (battleType == BattleType.QUEST_BABYLONTOWER)
                battleInitInfo = CreateBabelTowerInitInfo(seed, teamId);
            else if (battleType == BattleType.QUEST_BABYLONTOWER_NEW)
                battleInitInfo = CreateBabelTowerNewInitInfo(seed, teamId);
            else if (battleType == BattleType.QUEST_INFINITE_TOWER)
                battleInitInfo = CreateInfiniteTowerInitInfo(seed, teamId);
            else if (battleType == BattleType.WORLDBOSS_BATTLE)
                battleInitInfo = CreateWorldBossInitInfo(seed, teamId);
            else if (battleType == BattleType.NEW_PVE_BATTLE)
                battleInitInfo = CreateNewPveInitInfo(seed, teamId);
            else if (battleType == BattleType.MINE_BATTLE)
                battleInitInfo = CreateMineInitInfo(seed, teamId);
            else if (battleType == BattleType.FAMILY_QUEST)
                battleInitInfo = CreateFamilyQuestInitInfo(seed, teamId);
            // This is applied after the builder, so every mode gets the same enemy skill rate from
            // BattleManager; none of the builders set this field themselves.
            battleInitInfo.enemySkillRate = BattleManager.Instance.EnemySkillRate;
            // Every builder has already set HasFamily from this same property. It is assigned once
            // more here, after building and before the optional save.
            battleInitInfo.HasFamily = BattleServerModel.Instance.HasFamily;
            // Saving happens only when this static flag is on, and only after enemySkillRate and
            // HasFamily are filled in. The object passed to SaveInitInfo is therefore the same
            // complete object that is returned.
            if (BattleReplayManager.SaveBattleInitState)
            {
                // The locale data path is updated before SaveInitInfo on every save, keeping that
                // call order.
                BattleReplayManager.Instance.UpdateLocaleDataPath();
                BattleReplayManager.Instance.SaveInitInfo(battleInitInfo);
            }

            return battleInitInfo;
        }

        //创建新手引导初始化数据
        public static BattleInitInfo CreateNewGuideStageInfo(int guiLevelId, int seed, DStageLevelBattle stageLevelBattle, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateNewGuideStageInfo ");
            var initConf = new BattleInitInfo();
            // guiLevelId fills both guideLevelId and levelID, so the round limit below is looked
            // up for the guide level itself.
            initConf.guideLevelId = guiLevelId;
            initConf.isLocalGuideBattle = true;
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;
            // Guide battles are recorded as STAGE_LEVEL, and this value is what
            // SetRoundLimitByLevelId receives two lines down. Setting the type must therefore come
            // before that call.
            initConf.battleType = BattleType.STAGE_LEVEL;
            initConf.levelID = guiLevelId;
            initConf.SetRoundLimitByLevelId(guiLevelId, initConf.battleType);
            initConf.seed = seed;

            // The level row supplies the data-row id (battleData) and the super-element flag. The
            // data row holds the wave count, the per-wave enemy lists and the formation ids.
            var confLevel = ConfLevelInfo.Get(guiLevelId);
            var confLevelData = ConfLevelData.Get(confLevel.battleData);
            // isCanSpecialElement is true only when superElement is 0; any non-zero value turns it
            // off.
            initConf.isCanSpecialElement = confLevel.superElement == 0;
            // This holds the name of the data-row field to read for the current wave and is
            // overwritten on every pass.
            var enemeyListStr = "";
            var conf = new BattleEnemyInitInfo();
            // The rounds list is created before the loop and attached to initConf at once, so
            // every round added below lands in the object being returned.
            conf.pveRounds = new List<BattleInitRound>();
            initConf.enemyStartInfo = conf;
            {
                var battleNum = confLevelData.battleNum;
                // Waves are numbered from 1 to battleNum inclusive. With battleNum 0 no rounds are
                // built and pveRounds stays an empty list.
                for (int i = 1; i <= battleNum; i++)
                {
                    // The last wave reads enemyListEnd when that array is non-empty; otherwise it
                    // falls back to enemyList<N> like the other waves. Example: battleNum 3 with a
                    // non-empty enemyListEnd reads enemyList1, enemyList2, then enemyListEnd.
                    if (i == battleNum && confLevelData.enemyListEnd.Length > 0)
                        enemeyListStr = "enemyListEnd";
                    else
                        enemeyListStr = "enemyList" + i;

                    // The int[] field is fetched by its name, so each wave number used must match
                    // a field named enemyList1, enemyList2 and so on on the data row.
                    var enemyIdList = ConfigUtil.GetFieldValue<int[]>(confLevelData, enemeyListStr);
                    // This list maps waves to formations. It is rebuilt with the same contents on
                    // every wave.
                    List<int> monsterArray = new List<int>();
                    // A monsterArray whose first entry is 0 is treated as empty and skipped as a
                    // whole, leaving only endArray. Example: monsterArray [101, 102] with endArray
                    // 200 gives [101, 102, 200], while monsterArray [0] gives just [200].
                    if (confLevelData.monsterArray.Length > 0 && confLevelData.monsterArray[0] != 0)
                        monsterArray.AddRange(confLevelData.monsterArray);
                    // endArray is always appended last, so it is the formation for wave
                    // monsterArray.Length + 1.
                    monsterArray.Add(confLevelData.endArray);
                    var round = new BattleInitRound();
                    round.wave = i;
                    // Wave i takes entry i - 1, so the table needs at least battleNum entries.
                    // With [101, 102, 200] and battleNum 3, wave 1 uses 101 and wave 3 uses 200.
                    var confArray = HotConfArray.Get(monsterArray[i - 1]);
                    // The round stores the formation's sn, not the config object.
                    round.array = confArray.sn;
                    var list = new List<BattleInitMonster>();
                    // One monster init is built per enemy id, in the order of the wave's list.
                    for (int ii = 0; ii < enemyIdList.Length; ++ii)
                    {
                        var confmonster = ConfMonster.Get(enemyIdList[ii]);
                        var enemyInitInfo = new BattleInitMonster();
                        // The second init argument comes from the formation's atkFrist at the same
                        // index as the enemy, so atkFrist needs at least as many entries as the
                        // wave's enemy list. The server-driven PVE builders pass
                        // monster.roundRemain in this slot instead.
                        enemyInitInfo.init(enemyIdList[ii], confArray.atkFrist[ii]);
                        list.Add(enemyInitInfo);
                    }
                    round.monsters = list;
                    conf.pveRounds.Add(round);
                }
            }

            // If the level has no hero team, battleHeros ends as an empty list rather than null.
            var initHeros = new List<BattleHeroInitInfo>();
            if (confLevel != null)
            {
                //我方数据
                if (confLevel.heroTeam != null && confLevel.heroTeam.Length > 0)
                {
                    for (int i = 0; i < confLevel.heroTeam.Length; i++)
                    {
                        // The hero config row supplies only troopSn, through relation. A row must
                        // exist for every id in heroTeam.
                        var confHero = ConfHero.Get(confLevel.heroTeam[i]);
                        // Positions are 1-based in heroTeam order, so the first hero sits at
                        // position 1. heroId and confId both hold the config id, and every other
                        // stat is a fixed base value with no equipment, assist stats or assist
                        // skills.
                        initHeros.Add(new BattleHeroInitInfo()
                        {
                            heroId = confLevel.heroTeam[i],
                            confId = confLevel.heroTeam[i],
                            rank = 1,
                            level = 1,
                            positionId = i + 1,
                            troopSn = confHero.relation,
                            troopLevel = 1,
                            troopGrade = 0,
                            skillLevel = 1,
                            equipmentSn = 0,
                            equipmentLevel = 0,
                            equipmentRank = 0,
                            equipmentId = 0,
                            grade = 0,
                            assistAtk = 0,
                            assistDef = 0,
                            assistHp = 0,
                            assistSkills = new List<int>()
                        });
                    }
                }
            }
            initConf.battleHeros = initHeros;

            return initConf;
        }

        /// <summary>
        /// Builds a main-stage battle from the server stage description passed in, plus the
        /// player's team. stageLevelBattle must be non-null here, because its levelId and roundInfo
        /// are read without checks.
        /// </summary>
        public static BattleInitInfo CreatePVEStageInitInfo(int seed, DStageLevelBattle stageLevelBattle, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreatePVEStageInitInfo ");
            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.STAGE_LEVEL;
            initConf.seed = seed;
            initConf.levelID = stageLevelBattle.levelId;
            // The round limit depends on both the level id and the battle type, so both are set
            // before this call.
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;
            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            // One BattleInitRound is built per server round, in list order. wave and arraySn are
            // copied from the data rather than derived from the loop index, so the server's
            // numbering is kept even if it has gaps.
            for (int i = 0; i < stageLevelBattle.roundInfo.Count; i++)
            {
                var battleRound = stageLevelBattle.roundInfo[i];
                var round = new BattleInitRound();
                round.wave = battleRound.wave;
                round.array = battleRound.arraySn;
                var list = new List<BattleInitMonster>();
                for (int ii = 0; ii < battleRound.monsters.Count; ii++)
                {
                    var monster = battleRound.monsters[ii];
                    var enemyInitInfo = new BattleInitMonster();
                    // roundRemain fills the same init slot that the guide path fills from
                    // atkFrist.
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    list.Add(enemyInitInfo);
                }
                round.monsters = list;
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            // HeroList must return a non-null list for teamId. Each entry's Dhero becomes one hero
            // init through the BattleHeroInitInfo constructor, in the team's order.
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            // ItemList may return null. The ?. and ?? 0 below turn that into a count of 0, so
            // battleItems becomes an empty list.
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            var pveItemCount = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                // Only sn and count are carried over, with count stored as amount.
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Builds a PVP battle. The enemies are matched heroes from the server model rather than
        /// waves, so this method never assigns pveRounds and fills only pvpMonsterHeros.
        /// </summary>
        public static BattleInitInfo CreatePVPInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreatePVPStageInitInfo ");
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.PVP;
            initconf.seed = seed;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();

            List<DMatchHero> pvpEnemyData = null;
            // Enemy data is read only when PvpDMatchHeroCount is positive. At 0, pvpEnemyData
            // stays null and the enemy list below ends up empty.
            if (BattleServerModel.Instance.PvpDMatchHeroCount > 0)
            {
                HotLog.Info("pvp依赖服务器数据");
                pvpEnemyData = BattleServerModel.Instance.pvpTeamEnemyData;
            }

            conf.pvpMonsterHeros = new List<BattleInitMonster>();
            // A null pvpEnemyData gives a count of 0, so no enemy entries are created.
            int count = pvpEnemyData?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var enemyInitInfo = new BattleInitMonster();
                // init is not called on these monsters; only matchHero is set, pointing at the
                // server model's entry.
                enemyInitInfo.matchHero = pvpEnemyData[i];
                conf.pvpMonsterHeros.Add(enemyInitInfo);
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            // count is reused for the item loop after the enemy loop has finished with it.
            count = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;


            return initconf;
        }

        /// <summary>
        /// Builds the alliance titan fight from round 1 of the server round data. The enemy side is
        /// carried by alliacneBossInfo; pveRounds and pvpMonsterHeros are not assigned.
        /// </summary>
        public static BattleInitInfo CreateAllianceBossInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateAllianceBossInitInfo ");

            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.ALLIANCE_TITAN;
            initconf.seed = seed;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();

            // Only round key 1 is read, and any other rounds the server model holds are ignored.
            var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(1);
            // Each pass overwrites alliacneBossInfo, so with several monsters the last one in the
            // list is kept, and with none the field stays unset. The round objects built in this
            // loop are not added to conf.
            for (int i = 0; i < roundInfo.monsters.Count; i++)
            {
                var round = new BattleInitRound();
                var monster = roundInfo.monsters[i];
                round.wave = 1;
                round.array = roundInfo.arraySn;
                var enemyInitInfo = new BattleInitMonster();
                // The third init argument is the boss's current HP from the server model, cast to
                // int.
                enemyInitInfo.init(monster.sn, monster.roundRemain, (int)BattleServerModel.Instance.GetBossCurHp());
                // This relies on BattleInitRound creating its own monsters list, because this
                // method never assigns one.
                round.monsters.Add(enemyInitInfo);
                conf.alliacneBossInfo = enemyInitInfo;
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            var pveItemCount = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }

        /// <summary>
        /// Builds an activity-level battle the same way as the stage builder. The stage description
        /// comes from dStageLevelActivityBattle on the server model instead of a parameter, and the
        /// level id and round limit come from that same object.
        /// </summary>
        public static BattleInitInfo CreateActivityLevelInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateActivityLevelInitInfo ");
            // This must be non-null when the method runs, because levelId and roundInfo are read
            // from it directly.
            var stageLevelBattle = BattleServerModel.Instance.dStageLevelActivityBattle;
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.QUEST_ACTIVITY_LEVEL;
            initconf.seed = seed;
            initconf.levelID = stageLevelBattle.levelId;
            initconf.SetRoundLimitByLevelId(initconf.levelID, initconf.battleType);
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;


            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            LogUtil.LogInfo("roudCount:" + stageLevelBattle.roundInfo.Count);
            // Rounds keep the server's order and wave numbers, and each monster gets roundRemain
            // as its second init argument.
            for (int i = 0; i < stageLevelBattle.roundInfo.Count; i++)
            {
                var battleRound = stageLevelBattle.roundInfo[i];
                var round = new BattleInitRound();
                round.wave = battleRound.wave;
                round.array = battleRound.arraySn;
                var list = new List<BattleInitMonster>();
                for (int ii = 0; ii < battleRound.monsters.Count; ii++)
                {
                    var monster = battleRound.monsters[ii];
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    list.Add(enemyInitInfo);
                }
                round.monsters = list;
                conf.pveRounds.Add(round);
            }

            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }

        /// <summary>
        /// Builds an alliance war battle. The enemies are the opposing heroes from AllianceModel's
        /// current match, and the alliance war skill id is stored on the init info.
        /// </summary>
        public static BattleInitInfo CreateAllianceBattleInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateAllianceBattleInitInfo ");

            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.ALLIANCE_BATTLE;
            initconf.seed = seed;
            // allianceSkillId is set only here and in the tournament and balance builders.
            initconf.allianceSkillId = AllianceModel.Instance.WarSkillId;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();

            List<DMatchHero> pvpEnemyData = null;
            // MatchInfo and its heros list must be non-null, since their count and contents are
            // read without checks.
            var dHeroCount = AllianceModel.Instance.MatchInfo.heros.Count;
            var heros = AllianceModel.Instance.MatchInfo.heros;
            pvpEnemyData = new List<DMatchHero>();
            for (int i = 0; i < dHeroCount; i++)
            {
                var hero = heros[i];
                // Each message hero is converted to the battle DMatchHero type one for one and in
                // order, so pvpMonsterHeros ends up with exactly dHeroCount entries.
                pvpEnemyData.Add(MsgUtil.ConvertToHot<DMatchHero>(hero));
            }
            conf.pvpMonsterHeros = new List<BattleInitMonster>();
            int count = pvpEnemyData?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var enemyInitInfo = new BattleInitMonster();
                // As in PVP, the monster only carries its match hero; init is not called.
                enemyInitInfo.matchHero = pvpEnemyData[i];
                conf.pvpMonsterHeros.Add(enemyInitInfo);
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            count = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }

        /// <summary>
        /// Builds a month-race battle from the round dictionary held by the server model. The
        /// server's LevelId supplies the level and the round limit.
        /// </summary>
        public static BattleInitInfo CreateMonthRaceInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateMonthRaceInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.QUEST_MONTH_RACE;
            initConf.seed = seed;
            initConf.levelID = BattleServerModel.Instance.LevelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            // Rounds are fetched by the keys 1 to Count, so the dictionary's keys must be exactly
            // 1 to Count. Example: 3 entries lead to GetBattleRoundInfo(1), (2) and (3), which
            // become waves 1 to 3.
            var roundCount = roundDic.Count;

            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    // wave and array are set inside the monster loop, so a round with no monsters
                    // keeps BattleInitRound's defaults for both and is still added.
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    // This relies on BattleInitRound creating its own monsters list; this method
                    // does not assign one.
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Same structure as the month-race builder, but records FAMILY_QUEST as the type. The same
        /// key rule for the round dictionary applies.
        /// </summary>
        public static BattleInitInfo CreateFamilyQuestInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateFamilyQuestInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.FAMILY_QUEST;
            initConf.seed = seed;
            initConf.levelID = BattleServerModel.Instance.LevelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            var roundCount = roundDic.Count;

            // Keys run from 1 to Count, as in the month-race builder.
            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Builds a Babylon tower battle. The level comes from the server battle result, the
        /// blessing skills from BabylonTowerModel, and the waves from the round dictionary.
        /// </summary>
        public static BattleInitInfo CreateBabelTowerInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateBabelTowerInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.QUEST_BABYLONTOWER;
            initConf.seed = seed;

            // GetBattleResult must be non-null here, and its levelId drives the round limit on the
            // next line.
            initConf.levelID = BattleServerModel.Instance.GetBattleResult().levelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            // Both outputs are copied into new lists, so later changes to the model's collections
            // do not reach this init object. A null output would make the List constructor throw.
            HotSingleton<BabylonTowerModel>.Instance.GetZhufuSkill(out var zhufuSkillIds, out var zhufuSkillLevels);
            initConf.zhufuSkillIds = new List<int>(zhufuSkillIds);
            initConf.zhufuSkillLevels = new List<int>(zhufuSkillLevels);

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            var roundCount = roundDic.Count;

            // Waves 1 to Count are read by key, with wave and array set per monster as in the
            // month-race builder.
            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Same as CreateBabelTowerInitInfo except for the battle type and for reading blessing
        /// skills from BabylonTowerNewModel.
        /// </summary>
        public static BattleInitInfo CreateBabelTowerNewInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateBabelTowerInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.QUEST_BABYLONTOWER_NEW;
            initConf.seed = seed;

            initConf.levelID = BattleServerModel.Instance.GetBattleResult().levelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            // The new tower model supplies the blessing skills, which are copied into fresh lists
            // exactly as in the older tower builder.
            HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkill(out var zhufuSkillIds, out var zhufuSkillLevels);
            initConf.zhufuSkillIds = new List<int>(zhufuSkillIds);
            initConf.zhufuSkillLevels = new List<int>(zhufuSkillLevels);

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            var roundCount = roundDic.Count;

            // The round dictionary rules are the same here: keys must be 1 to Count, and an empty
            // round keeps default wave and array values.
            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Builds an infinite-tower battle like the tower builders but with no blessing skills. The
        /// level comes from the battle result and the waves from the round dictionary.
        /// </summary>
        public static BattleInitInfo CreateInfiniteTowerInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateInfiniteTowerInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.QUEST_INFINITE_TOWER;
            initConf.seed = seed;

            initConf.levelID = BattleServerModel.Instance.GetBattleResult().levelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            var roundCount = roundDic.Count;

            // An empty dictionary gives zero rounds and an empty pveRounds list.
            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;

            return initConf;
        }

        /// <summary>
        /// Builds a newbie battle. The level id comes from the server battle result, but the waves
        /// come from dStageLevelActivityBattle, so the two sources are read independently.
        /// </summary>
        public static BattleInitInfo CreateNewbieBattleInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateNewbieBattleInitInfo ");

            // The battle result is fetched once and used only for its levelId.
            var battleResult = BattleServerModel.Instance.GetBattleResult();
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.NEWBIE_BATTLE;
            initconf.seed = seed;

            initconf.levelID = battleResult.levelId;
            initconf.SetRoundLimitByLevelId(initconf.levelID, initconf.battleType);
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var stageLevelBattle = BattleServerModel.Instance.dStageLevelActivityBattle;

            LogUtil.LogInfo("roudCount:" + stageLevelBattle.roundInfo.Count);
            // Rounds are copied in list order, keeping the server's wave and formation numbers, as
            // in the stage builder.
            for (int i = 0; i < stageLevelBattle.roundInfo.Count; i++)
            {
                var battleRound = stageLevelBattle.roundInfo[i];
                var round = new BattleInitRound();
                round.wave = battleRound.wave;
                round.array = battleRound.arraySn;
                var list = new List<BattleInitMonster>();
                for (int ii = 0; ii < battleRound.monsters.Count; ii++)
                {
                    var monster = battleRound.monsters[ii];
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    list.Add(enemyInitInfo);
                }
                round.monsters = list;
                conf.pveRounds.Add(round);
            }

            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }

        /// <summary>
        /// Builds a tournament battle with PVP-style matched enemies. The tournament skill id is
        /// stored in both s2SkillId and allianceSkillId, and the tournament model is passed
        /// through.
        /// </summary>
        public static BattleInitInfo CreateTournamentInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreatePVPStageInitInfo ");
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.TOURNAMENT_BATTLE;
            initconf.seed = seed;
            initconf.s2SkillId = BattleServerModel.Instance.TournamentBattleSkillId;
            initconf.allianceSkillId = BattleServerModel.Instance.TournamentBattleSkillId;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;
            // The server model's TournamentModel is stored on the init info; no other builder sets
            // this field.
            initconf.TournamentModel = BattleServerModel.Instance.TournamentModel;

            var conf = new BattleEnemyInitInfo();

            List<DMatchHero> pvpEnemyData = null;
            // The same gate as in PVP applies: enemy data is read only when PvpDMatchHeroCount is
            // positive, and otherwise the enemy list is empty.
            if (BattleServerModel.Instance.PvpDMatchHeroCount > 0)
            {
                HotLog.Info("pvp依赖服务器数据");
                pvpEnemyData = BattleServerModel.Instance.pvpTeamEnemyData;
            }

            conf.pvpMonsterHeros = new List<BattleInitMonster>();
            int count = pvpEnemyData?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var enemyInitInfo = new BattleInitMonster();
                enemyInitInfo.matchHero = pvpEnemyData[i];
                conf.pvpMonsterHeros.Add(enemyInitInfo);
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            count = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }

        /// <summary>
        /// Builds a balance battle like the tournament builder, using BalanceBattleSkillId for both
        /// skill fields and setting no tournament model.
        /// </summary>
        public static BattleInitInfo CreateBalanceInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreatePVPStageInitInfo ");
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.BALANCE_BATTLE;
            initconf.seed = seed;
            initconf.s2SkillId = BattleServerModel.Instance.BalanceBattleSkillId;
            initconf.allianceSkillId = BattleServerModel.Instance.BalanceBattleSkillId;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            var conf = new BattleEnemyInitInfo();

            List<DMatchHero> pvpEnemyData = null;
            // Enemies come from pvpTeamEnemyData only when PvpDMatchHeroCount is positive.
            if (BattleServerModel.Instance.PvpDMatchHeroCount > 0)
            {
                HotLog.Info("pvp依赖服务器数据");
                pvpEnemyData = BattleServerModel.Instance.pvpTeamEnemyData;
            }

            conf.pvpMonsterHeros = new List<BattleInitMonster>();
            int count = pvpEnemyData?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var enemyInitInfo = new BattleInitMonster();
                enemyInitInfo.matchHero = pvpEnemyData[i];
                conf.pvpMonsterHeros.Add(enemyInitInfo);
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            count = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;


            return initconf;
        }

        /// <summary>
        /// Builds a world boss battle with a single wave holding one monster, plus the difficulty
        /// and per-hero use counts copied from WorldBossModel.
        /// </summary>
        public static BattleInitInfo CreateWorldBossInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateWorldBossInitInfo ");

            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.WORLDBOSS_BATTLE;
            initconf.seed = seed;

            // The level id comes from the server model's LevelId, and the round limit is looked up
            // for WORLDBOSS_BATTLE.
            initconf.levelID = BattleServerModel.Instance.LevelId;
            initconf.SetRoundLimitByLevelId(initconf.levelID, initconf.battleType);

            initconf.difficultGrade = WorldBossModel.Instance.mDifficultGrade;
            initconf.heroUseCount = new List<HeroUseCount>();

            // Each server entry is copied into a new HeroUseCount, so the init info keeps its own
            // list. An empty server list gives an empty list rather than null.
            for (int i = 0; i < WorldBossModel.Instance.mSCWorldBossMainInfo.heroUseCount.Count; i++)
            {
                var serverHeroUseCount = WorldBossModel.Instance.mSCWorldBossMainInfo.heroUseCount[i];
                HotLog.Info($"#WorldBoss# 英雄{serverHeroUseCount.heroId}打了{serverHeroUseCount.count}次世界boss");
                initconf.heroUseCount.Add(new HeroUseCount
                {
                    heroId = serverHeroUseCount.heroId,
                    count = serverHeroUseCount.count
                });
            }
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;

            BattleEnemyInitInfo conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            // Only round 0 and its monster 0 are used, and any extra rounds or monsters are
            // ignored. An empty roundInfo or monsters collection makes the indexer throw.
            DBattleRoundInfo roundInfo = BattleServerModel.Instance.dStageLevelActivityBattle.roundInfo[0];
            var round = new BattleInitRound();
            // The wave is fixed at 1 whatever wave number the server round carries.
            round.wave = 1;
            round.array = roundInfo.arraySn;
            var monster = roundInfo.monsters[0];

            var enemyInitInfo = new BattleInitMonster();
            enemyInitInfo.init(monster.sn, monster.roundRemain);
            // This relies on BattleInitRound creating its own monsters list.
            round.monsters.Add(enemyInitInfo);
            conf.pveRounds.Add(round);


            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;

            return initconf;
        }
        /// <summary>
        /// Builds a new PVE battle. The level comes from the battle result, the blessing skills
        /// from the level's ConfActiveInfo choseBuff, and the waves from the round dictionary.
        /// </summary>
        public static BattleInitInfo CreateNewPveInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateNewPveInitInfo ");

            var initConf = new BattleInitInfo();
            initConf.battleType = BattleType.NEW_PVE_BATTLE;
            initConf.seed = seed;

            initConf.levelID = BattleServerModel.Instance.GetBattleResult().levelId;
            initConf.SetRoundLimitByLevelId(initConf.levelID, initConf.battleType);
            initConf.HasFamily = BattleServerModel.Instance.HasFamily;

            // ConfActiveInfo must have an entry for levelID, because choseBuff is read from it
            // without a null check.
            var confLevel = ConfActiveInfo.Get(initConf.levelID);

            // If choseBuff is null or empty, zhufuSkillIds and zhufuSkillLevels are left as
            // BattleInitInfo created them.
            if (confLevel.choseBuff != null && confLevel.choseBuff.Length > 0)
            {
                List<int> zhufuSkillIds = new List<int>();
                List<int> zhufuSkillLevels = new List<int>();

                // Every buff is given level 1, in config order. Example: choseBuff [5001, 5002]
                // gives ids [5001, 5002] and levels [1, 1].
                for (int i = 0; i < confLevel.choseBuff.Length; i++)
                {
                    var buffId = confLevel.choseBuff[i];
                    zhufuSkillIds.Add(buffId);
                    zhufuSkillLevels.Add(1);
                }

                initConf.zhufuSkillIds = new List<int>(zhufuSkillIds);
                initConf.zhufuSkillLevels = new List<int>(zhufuSkillLevels);
            }
            var conf = new BattleEnemyInitInfo();
            conf.pveRounds = new List<BattleInitRound>();

            var roundDic = BattleServerModel.Instance.GetBattleRoundDic();
            var roundCount = roundDic.Count;

            // Rounds are read by key 1 to Count from the server model, and wave and array are set
            // per monster.
            for (int i = 1; i <= roundCount; i++)
            {
                var round = new BattleInitRound();
                var roundInfo = BattleServerModel.Instance.GetBattleRoundInfo(i);
                for (int ii = 0; ii < roundInfo.monsters.Count; ii++)
                {
                    var monster = roundInfo.monsters[ii];
                    round.wave = i;
                    round.array = roundInfo.arraySn;
                    var enemyInitInfo = new BattleInitMonster();
                    enemyInitInfo.init(monster.sn, monster.roundRemain);
                    round.monsters.Add(enemyInitInfo);
                }
                conf.pveRounds.Add(round);
            }

            initConf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initConf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            int pveItemCount = itemList?.Count ?? 0;

            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < pveItemCount; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initConf.battleItems = initItems;
            return initConf;
        }

        /// <summary>
        /// Builds a mine battle with PVP-style matched enemies plus the mine skill id. No level id
        /// or round limit is set.
        /// </summary>
        public static BattleInitInfo CreateMineInitInfo(int seed, int teamId)
        {
            LogUtil.LogInfo("[BattleLogic] CreateMineInitInfo ");
            var initconf = new BattleInitInfo();
            initconf.battleType = BattleType.MINE_BATTLE;
            initconf.HasFamily = BattleServerModel.Instance.HasFamily;
            initconf.seed = seed;
            initconf.MineBattleSkillId = BattleServerModel.Instance.MineBattleSkillId;
            var conf = new BattleEnemyInitInfo();

            List<DMatchHero> pvpEnemyData = null;
            // This gate checks pvpTeamEnemyData.Count directly instead of PvpDMatchHeroCount, so
            // that list must be non-null here.
            if (BattleServerModel.Instance.pvpTeamEnemyData.Count > 0)
            {
                HotLog.Info("pvp依赖服务器数据");
                pvpEnemyData = BattleServerModel.Instance.pvpTeamEnemyData;
            }

            conf.pvpMonsterHeros = new List<BattleInitMonster>();
            // When the list is empty, pvpEnemyData stays null, the count is 0 and no enemy entries
            // are built.
            int count = pvpEnemyData?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var enemyInitInfo = new BattleInitMonster();
                enemyInitInfo.matchHero = pvpEnemyData[i];
                conf.pvpMonsterHeros.Add(enemyInitInfo);
            }
            initconf.enemyStartInfo = conf;
            var initHeros = new List<BattleHeroInitInfo>();
            var heroList = BattleTeamModel.Instance.HeroList(teamId);
            for (int i = 0; i < heroList.Count; i++)
            {
                var sHero = heroList[i];
                var initHero = new BattleHeroInitInfo(sHero.Dhero);
                initHeros.Add(initHero);
            }
            initconf.battleHeros = initHeros;
            var itemList = BattleTeamModel.Instance.ItemList(teamId);
            count = itemList?.Count ?? 0;
            var initItems = new List<BattleItemInitInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = itemList[i];
                var confitem = new BattleItemInitInfo();
                confitem.sn = item.sn;
                confitem.amount = item.count;
                initItems.Add(confitem);
            }
            initconf.battleItems = initItems;


            return initconf;
        }
    }
}
