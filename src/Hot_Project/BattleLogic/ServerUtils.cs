/*
 * Builds the BattleInitInfo that a battle starts from, using the server's battle-validation
 * message. CreateBattleInitInfo reads msg.battleType and hands the whole message to one builder
 * per play mode. It then applies the two settings every mode shares: the enemy skill rate, raised
 * to 1 when not positive, and the family flag. Each builder takes the seed and the enemy side from
 * one sub-message (pveInfo, questInfo, pvpInfo or bossInfo), and takes the player's heroes and, in
 * most modes, items from msg.battleTeam. The class has no fields and every builder returns a new
 * object, so calls do not affect one another.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Static helpers only. Each Create method converts message data into battle-side types and
    /// keeps no reference to its own result after returning it.
    /// </summary>
    public static class ServerUtils
    {
        /// <summary>
        /// Dispatches on the integer msg.battleType against the PlayMode values cast to int, so the
        /// message carries the mode as a plain int. Sixteen modes have a case here. After the
        /// builder returns, the fields common to all modes are filled in, so builders never set
        /// enemySkillRate or HasFamily themselves.
        /// </summary>
        public static BattleInitInfo CreateBattleInitInfo(HotMsg.SCBattleValidate msg)
        {
            BattleInitInfo battleInitInfo = null;
            // Several modes share a sub-message. PVE reads pveInfo and SAINT_BOSS reads bossInfo.
            // PVP, LEAGUE_WAR, MINE_WAR, BALANCE and RAIDS read pvpInfo. Every other listed mode
            // reads questInfo. A new mode therefore needs both a case here and a builder that
            // reads the sub-message the server fills for it.
            switch(msg.battleType)
            {
                case (int)PlayMode.PVE:
                    battleInitInfo = CreatePveInitInfo(msg);
                    break;
                case (int)PlayMode.PVP:
                    battleInitInfo = CreatePvpInitInfo(msg);
                    break;
                case (int)PlayMode.SAINT_BOSS:
                    battleInitInfo = CreateBossInitInfo(msg);
                    break;
                case (int)PlayMode.QUEST:
                    battleInitInfo = CreateQuestInitInfo(msg);
                    break;
                case (int)PlayMode.MONTH_CARD_RACE:
                    battleInitInfo = CreateMonthRaceInitInfo(msg);
                    break;
                case (int)PlayMode.LEAGUE_WAR:
                    battleInitInfo = CreateLeagueWarInitInfo(msg);
                    break;
                case (int)PlayMode.MINE_WAR:
                    battleInitInfo = CreateMineWarInitInfo(msg);
                    break;
                case (int)PlayMode.BALANCE:
                    battleInitInfo = CreateBalanceInitInfo(msg);
                    break;
                case (int)PlayMode.BABEL_TOWER:
                    battleInitInfo = CreateBabelTowerInitInfo(msg);
                    break;
                case (int)PlayMode.BEGINNERQUEST:
                    battleInitInfo = CreateBeginnerQuestInitInfo(msg);
                    break;
                case (int)PlayMode.RAIDS:
                    battleInitInfo = CreateRaidsInitInfo(msg);
                    break;
                case (int)PlayMode.WORLD_BOSS:
                    battleInitInfo = CreateWorldBossInitInfo(msg);
                    break;
                case (int)PlayMode.NEW_PVE:
                    battleInitInfo = CreateNewPveInitInfo(msg);
                    break;
                case (int)PlayMode.BABEL_TOWER_NEW:
                    battleInitInfo = CreateBabelTowerNewInitInfo(msg);
                    break;
                case (int)PlayMode.INFINITE_TOWER:
                    battleInitInfo = CreateInfiniteTowerInitInfo(msg);
                    break;
                case (int)PlayMode.FAMILY_QUEST:
                    battleInitInfo = CreateFamilyQuestInitInfo(msg);
                    break;
            }
            // Copied for every mode after the builder has run. A rate of zero or below is replaced
            // by 1, so 0 or -0.5 becomes 1.0, while 0.8 or 1.5 stays as sent.
            battleInitInfo.enemySkillRate = msg.enemySkillRate;
            if (battleInitInfo.enemySkillRate <= 0)
            {
                battleInitInfo.enemySkillRate = 1f;
            }
            // The family flag is set here for every mode rather than in each builder.
            battleInitInfo.HasFamily = msg.hasFamily;

            return battleInitInfo;

        }

        /// <summary>
        /// PVE builder and the only one that reads msg.pveInfo. Here the level id and rounds sit
        /// one level deeper, under pveInfo.info, where questInfo holds them directly. It is also
        /// the only builder that fills the break-task fields on each hero.
        /// </summary>
        public static BattleInitInfo CreatePveInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreatePveInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.PVE;
            // The seed is copied unchanged from the PVE sub-message.
            battleInitInfo.seed = msg.pveInfo.seed;
            battleInitInfo.levelID = msg.pveInfo.info.levelId;
            // levelID and battleType must be assigned before this call, because they are read back
            // from the object as its arguments.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattlePveInfo pveInfo = msg.pveInfo;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            // The round list is created before the loop, so an empty roundInfo yields an empty
            // pveRounds and never a null one.
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Rounds are copied in message order, so pveRounds[i] corresponds to roundInfo[i].
            // Each round keeps its wave number, and its array comes from arraySn.
            for (int i = 0; i < pveInfo.info.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = pveInfo.info.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                // Monsters keep their message order within the round. A round with no monsters
                // gets an empty list.
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    // Uses the two-argument init, with sn and roundRemain. The boss builder uses a
                    // four-argument overload instead.
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            // The enemy side is attached only after all rounds are built.
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // The hero loop reads battleHero.Count without a null check, so msg.battleTeam and its
            // battleHero list must both be present.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                BattleHeroInitInfo battleHeroInitInfo = new BattleHeroInitInfo(battleHero);
                // breakTaskIndex takes breakCount only when breakTask is true, and -1 otherwise.
                // For example, breakTask true with breakCount 2 gives 2, and breakTask false with
                // breakCount 2 gives -1.
                if (battleHero.breakTask)
                {
                    battleHeroInitInfo.breakTaskIndex = battleHero.breakCount;
                }
                else
                {
                    battleHeroInitInfo.breakTaskIndex = -1;
                }
                // comBreakTasks is copied for every hero, whatever breakTask is.
                battleHeroInitInfo.comBreakTasks = battleHero.comBreakTasks;
                myHeroInitInfo.Add(battleHeroInitInfo);
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // Unlike the hero list, the item list may be null.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            // iMax is 0 when battleItem is null, so the loop is skipped and battleItems becomes an
            // empty list rather than null. Each item keeps its sn, and its count becomes amount.
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }

        /// <summary>
        /// PVP builder. It reads pvpInfo, sets no level id and makes no round-limit call. The enemy
        /// side is a list of opposing heroes rather than waves of monsters.
        /// </summary>
        public static BattleInitInfo CreatePvpInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreatePvpInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.PVP;
            battleInitInfo.seed = msg.pvpInfo.seed;
            HotMsg.DBattlePvpInfo pvpInfo = msg.pvpInfo;

            //设置联盟技能所用技能组ID；
            battleInitInfo.allianceSkillId = pvpInfo.skillId;

            // pvpMonsterHeros is created up front, so an empty enermyHeros still yields an empty
            // list.
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo
            {
                pvpMonsterHeros = new List<BattleInitMonster>()
            };

            // Each opposing hero is wrapped as it stands in a BattleInitMonster through matchHero,
            // with no init call. Order follows enermyHeros.
            for (int i = 0; i < pvpInfo.enermyHeros.Count; i++)
            {
                BattleInitMonster battleInitMonster = new BattleInitMonster
                {
                    matchHero = pvpInfo.enermyHeros[i]
                };
                enemyStartInfo.pvpMonsterHeros.Add(battleInitMonster);
            }
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes come from the constructor alone. The break-task fields that the PVE builder
            // sets are left untouched here.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // Items follow the same null-as-empty rule as in the PVE builder.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }

        /// <summary>
        /// Boss builder. It reads msg.bossInfo for the seed and puts one boss into
        /// alliacneBossInfo, leaving pveRounds and pvpMonsterHeros unset. It assigns no level id
        /// and sets no round limit.
        /// </summary>
        public static BattleInitInfo CreateBossInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateBossInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.SAINT_BOSS;
            battleInitInfo.seed = msg.bossInfo.seed;
            HotMsg.DBattleBossInfo bossInfo = msg.bossInfo;

            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.alliacneBossInfo = new BattleInitMonster();
            // The four-argument init passes the boss id, the constant 1, the MONSTER unit type,
            // and bossHp from the server as the boss's health.
            enemyStartInfo.alliacneBossInfo.init(bossInfo.bossId, 1, BattleUnitType.MONSTER, bossInfo.bossHp);

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes and items are copied exactly as in the PVP builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }

        /// <summary>
        /// Quest builder. Its steps match the PVE builder, except that it reads questInfo directly
        /// for levelId and roundInfo, adds the zhufu skills, and leaves the hero break-task fields
        /// unset.
        /// </summary>
        public static BattleInitInfo CreateQuestInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateQuestInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.QUEST;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // As in the PVE builder, levelID and battleType are set first because this call reads
            // them back as arguments.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            // Both zhufu lists are taken from the message as they stand. The NEW_PVE builder shows
            // the expected shape: two lists where index i of the levels goes with index i of the
            // ids.
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Rounds and monsters are converted exactly as in the PVE builder, in message order,
            // with monsters created by the two-argument init.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes keep the battleTeam order. No break-task data is set for this mode.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // A null battleItem list gives an empty battleItems list.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;

        }
        /// <summary>
        /// Beginner-quest builder. It runs the same steps as the quest builder on the same
        /// questInfo sub-message, and only battleType differs.
        /// </summary>
        public static BattleInitInfo CreateBeginnerQuestInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateBeginnerQuestInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.BEGINNERQUEST;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // Round limit lookup uses BEGINNERQUEST as the mode, so the same level id may map to a
            // different limit than under QUEST.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            // The zhufu skill ids and levels are copied from questInfo as in the quest builder.
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // The rounds list mirrors questInfo.roundInfo one to one.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Hero and item conversion is the same as in the quest builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;

        }

        /// <summary>
        /// 世界BOSS战斗的初始化
        /// </summary>
        public static BattleInitInfo CreateWorldBossInitInfo(HotMsg.SCBattleValidate msg)
        {
            // World-boss builder. It reads questInfo like the quest builder, but also copies the
            // difficulty, sets no zhufu skills, and records a use count for each hero.
            Logger.Log("[ServerUtils][CreateWorldBossInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.WORLD_BOSS;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            // The difficulty goes straight into difficultGrade without any range check here.
            battleInitInfo.difficultGrade = msg.questInfo.difficulty;

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // The boss waves are built like any quest round: wave, array from arraySn, and
            // monsters from sn and roundRemain.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            // heroUseCount is filled in the same loop as battleHeros, so entry i belongs to
            // battleHeros[i]. For example, heroes id 7 with count 3 and id 9 with count 0 give
            // [{7,3},{9,0}].
            battleInitInfo.heroUseCount = new List<HeroUseCount>();
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
                battleInitInfo.heroUseCount.Add(new HeroUseCount {  heroId = battleHero.id, count = battleHero.count});
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // Items follow the usual null-as-empty rule.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;

        }

        /// <summary>
        /// Month-card race builder. It runs the same steps as the quest builder on questInfo, with
        /// the zhufu skills, and only battleType differs.
        /// </summary>
        public static BattleInitInfo CreateMonthRaceInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateMonthRaceInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.MONTH_CARD_RACE;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // The round limit is looked up under MONTH_CARD_RACE, after levelID and battleType are
            // set.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Each server round becomes one BattleInitRound in the same order.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes and items are copied as in the quest builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;

        }
        
        /// <summary>
        /// Family-quest builder. It runs the same steps as the quest builder on questInfo, and only
        /// battleType differs.
        /// </summary>
        public static BattleInitInfo CreateFamilyQuestInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateFamilyQuestInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.FAMILY_QUEST;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // The round limit is keyed by this mode's level id and FAMILY_QUEST.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // The rounds and their monsters are converted in message order.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Hero and item conversion is unchanged from the quest builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }

        /// <summary>
        /// League-war builder. It runs the same steps as the PVP builder on pvpInfo, including
        /// allianceSkillId, and only battleType differs.
        /// </summary>
        public static BattleInitInfo CreateLeagueWarInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateLeagueWarInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.LEAGUE_WAR;
            battleInitInfo.seed = msg.pvpInfo.seed;
            HotMsg.DBattlePvpInfo pvpInfo = msg.pvpInfo;

            //设置联盟技能所用技能组ID；
            battleInitInfo.allianceSkillId = pvpInfo.skillId;

            // The enemy list is created even when enermyHeros is empty.
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo
            {
                pvpMonsterHeros = new List<BattleInitMonster>()
            };

            // Each opposing hero is carried through matchHero, in message order.
            for (int i = 0; i < pvpInfo.enermyHeros.Count; i++)
            {
                BattleInitMonster battleInitMonster = new BattleInitMonster
                {
                    matchHero = pvpInfo.enermyHeros[i]
                };
                enemyStartInfo.pvpMonsterHeros.Add(battleInitMonster);
            }
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes are converted with the constructor only.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // A null battleItem list gives an empty item list.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }

        /// <summary>
        /// Raids builder. It reads pvpInfo like the PVP builder, but writes the same skillId into
        /// both s2SkillId and allianceSkillId, and it is the only builder that sets
        /// TournamentModel.
        /// </summary>
        public static BattleInitInfo CreateRaidsInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateRaidsInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.RAIDS;
            battleInitInfo.seed = msg.pvpInfo.seed;
            HotMsg.DBattlePvpInfo pvpInfo = msg.pvpInfo;

            //设置联盟技能所用技能组Skill2_ID；
            battleInitInfo.s2SkillId = pvpInfo.skillId;
            //设置联盟技能所用技能组ID；
            battleInitInfo.allianceSkillId = pvpInfo.skillId;
            

            // The enemy side is built as in the PVP builder, one BattleInitMonster per entry in
            // enermyHeros.
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pvpMonsterHeros = new List<BattleInitMonster>();

            for (int i = 0; i < pvpInfo.enermyHeros.Count; i++)
            {
                BattleInitMonster battleInitMonster = new BattleInitMonster();
                battleInitMonster.matchHero = pvpInfo.enermyHeros[i];
                enemyStartInfo.pvpMonsterHeros.Add(battleInitMonster);
            }
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes keep the battleTeam order.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;

            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // Items are copied with the null-as-empty rule.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            // TournamentModel comes from the top-level msg.boModel and not from pvpInfo.
            battleInitInfo.TournamentModel = msg.boModel;
            return battleInitInfo;
        }

        /// <summary>
        /// Balance builder. It matches the raids builder, with skillId written to both s2SkillId
        /// and allianceSkillId, but it does not set TournamentModel.
        /// </summary>
        public static BattleInitInfo CreateBalanceInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateBalanceInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.BALANCE;
            battleInitInfo.seed = msg.pvpInfo.seed;
            HotMsg.DBattlePvpInfo pvpInfo = msg.pvpInfo;

            //设置联盟技能所用技能组Skill2_ID；
            battleInitInfo.s2SkillId = pvpInfo.skillId;
            //设置联盟技能所用技能组ID；
            battleInitInfo.allianceSkillId = pvpInfo.skillId;

            // Opposing heroes are wrapped one for one through matchHero.
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pvpMonsterHeros = new List<BattleInitMonster>();

            for (int i = 0; i < pvpInfo.enermyHeros.Count; i++)
            {
                BattleInitMonster battleInitMonster = new BattleInitMonster();
                battleInitMonster.matchHero = pvpInfo.enermyHeros[i];
                enemyStartInfo.pvpMonsterHeros.Add(battleInitMonster);
            }
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Hero conversion is the same as in the PVP builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // A null battleItem list yields an empty list.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;
        }


        /// <summary>
        /// Babel-tower builder. It runs the same steps as the quest builder on questInfo, with the
        /// zhufu skills, and only battleType differs.
        /// </summary>
        public static BattleInitInfo CreateBabelTowerInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateBabelTowerInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.BABEL_TOWER;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // The round limit is looked up with BABEL_TOWER after the fields it reads have been
            // assigned.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Floors arrive as quest rounds and are converted in message order.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes and items are copied as in the quest builder.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;
            return battleInitInfo;
        }
        /// <summary>
        /// Builder for BABEL_TOWER_NEW. It runs the same steps as the babel-tower builder on
        /// questInfo, with the zhufu skills, and only battleType differs.
        /// </summary>
        public static BattleInitInfo CreateBabelTowerNewInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateBabelTowerInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.BABEL_TOWER_NEW;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // Because battleType is BABEL_TOWER_NEW, the round limit may differ from the older
            // tower mode for the same level id.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            battleInitInfo.zhufuSkillIds = questInfo.zhufuSkills;
            battleInitInfo.zhufuSkillLevels = questInfo.zhufuSkillLevels;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Each server round maps to one BattleInitRound with its monsters.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Hero and item conversion is unchanged.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;
            return battleInitInfo;
        }

        /// <summary>
        /// Infinite-tower builder. It reads questInfo like the quest builder but sets no zhufu
        /// skills, so only rounds, heroes and items are filled.
        /// </summary>
        public static BattleInitInfo CreateInfiniteTowerInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateInfiniteTowerInitInfo]");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.INFINITE_TOWER;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // The round limit is keyed by INFINITE_TOWER and this level id.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // The rounds are copied one for one from questInfo.roundInfo.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes keep the battleTeam order and get no break-task data.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // Items use the null-as-empty rule.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;
            return battleInitInfo;
        }

        /// <summary>
        /// NEW_PVE builder. It reads questInfo for the seed, level and rounds, but takes the zhufu
        /// skills from the level's ConfActiveInfo entry instead of the message.
        /// </summary>
        public static BattleInitInfo CreateNewPveInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateNewPveInitInfo]");

            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.NEW_PVE;
            battleInitInfo.seed = msg.questInfo.seed;
            battleInitInfo.levelID = msg.questInfo.levelId;
            // levelID must be set before this call and before the config lookup below, since both
            // read it.
            battleInitInfo.SetRoundLimitByLevelId(battleInitInfo.levelID, battleInitInfo.battleType);

            HotMsg.DBattleQuestInfo questInfo = msg.questInfo;
            // conf is used without a null check, so ConfActiveInfo.Get must return an entry for
            // every NEW_PVE level id.
            ConfActiveInfo conf = ConfActiveInfo.Get(battleInitInfo.levelID);
            // When choseBuff is null or empty, this method leaves both zhufu fields unassigned.
            if (conf.choseBuff != null && conf.choseBuff.Length > 0)
            {
                List<int> ids = new List<int>();
                List<int> levels = new List<int>();
                // Every configured buff is given level 1, which keeps ids and levels the same
                // length and index-aligned. For example, choseBuff {101, 205} gives ids [101, 205]
                // and levels [1, 1].
                for (int i = 0; i < conf.choseBuff.Length; i++)
                {
                    int skillId = conf.choseBuff[i];
                    ids.Add(skillId);
                    levels.Add(1);
                }
                // The lists are copied into new List<int> instances before they are stored on
                // battleInitInfo.
                battleInitInfo.zhufuSkillIds = new List<int>(ids);
                battleInitInfo.zhufuSkillLevels = new List<int>(levels);
            }
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pveRounds = new List<BattleInitRound>();

            // Rounds are built from questInfo exactly as in the quest builder.
            for (int i = 0; i < questInfo.roundInfo.Count; i++)
            {
                HotMsg.DBattleRoundInfo dRoundInfo = questInfo.roundInfo[i];
                BattleInitRound roundInfo = new BattleInitRound();
                roundInfo.wave = dRoundInfo.wave;
                roundInfo.array = dRoundInfo.arraySn;
                List<BattleInitMonster> monsters = new List<BattleInitMonster>();
                for (int k = 0; k < dRoundInfo.monsters.Count; k++)
                {
                    HotMsg.DBattleMonster monster = dRoundInfo.monsters[k];
                    BattleInitMonster battleMonster = new BattleInitMonster();
                    battleMonster.init(monster.sn, monster.roundRemain);
                    monsters.Add(battleMonster);
                }
                roundInfo.monsters = monsters;
                enemyStartInfo.pveRounds.Add(roundInfo);
            }

            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // Heroes are converted with the constructor only.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;

            // A null battleItem list gives an empty list.
            List<HotMsg.DItemInfo> battleItems = msg.battleTeam.battleItem;
            List<BattleItemInitInfo> myItemInitInfo = new List<BattleItemInitInfo>();
            for (int i = 0, iMax = battleItems == null ? 0 : battleItems.Count; i < iMax; i++)
            {
                HotMsg.DItemInfo battleItem = battleItems[i];
                BattleItemInitInfo itemInitInfo = new BattleItemInitInfo();
                itemInitInfo.sn = battleItem.sn;
                itemInitInfo.amount = battleItem.count;
                myItemInitInfo.Add(itemInitInfo);
            }
            battleInitInfo.battleItems = myItemInitInfo;

            return battleInitInfo;

        }

        /// <summary>
        /// Mine-war builder. With no access modifier it is private, so it is reached only through
        /// CreateBattleInitInfo. It reads pvpInfo for the seed and the opposing heroes. It sets
        /// neither allianceSkillId nor s2SkillId, and it reads battleHero but not battleItem.
        /// </summary>
        static BattleInitInfo CreateMineWarInitInfo(HotMsg.SCBattleValidate msg)
        {
            Logger.Log("[ServerUtils][CreateMineWarInitInfo] 新写的,有可能有问题");
            BattleInitInfo battleInitInfo = new BattleInitInfo();
            battleInitInfo.battleType = (int)PlayMode.MINE_WAR;
            battleInitInfo.seed = msg.pvpInfo.seed;
            HotMsg.DBattlePvpInfo pvpInfo = msg.pvpInfo;

            // Opposing heroes are wrapped through matchHero, in message order.
            BattleEnemyInitInfo enemyStartInfo = new BattleEnemyInitInfo();
            enemyStartInfo.pvpMonsterHeros = new List<BattleInitMonster>();
            for (int i = 0; i < pvpInfo.enermyHeros.Count; i++)
            {
                BattleInitMonster battleInitMonster = new BattleInitMonster();
                battleInitMonster.matchHero = pvpInfo.enermyHeros[i];
                enemyStartInfo.pvpMonsterHeros.Add(battleInitMonster);
            }
            battleInitInfo.enemyStartInfo = enemyStartInfo;

            // The battleHero list must be non-null here as well, since its Count is read directly.
            List<BattleHeroInitInfo> myHeroInitInfo = new List<BattleHeroInitInfo>();
            List<HotMsg.DBattleHero> battleHeros = msg.battleTeam.battleHero;
            for (int i = 0; i < battleHeros.Count; i++)
            {
                HotMsg.DBattleHero battleHero = battleHeros[i];
                myHeroInitInfo.Add(new BattleHeroInitInfo(battleHero));
            }
            battleInitInfo.battleHeros = myHeroInitInfo;
            // The pvpInfo skillId goes into MineBattleSkillId, which no other builder sets.
            battleInitInfo.MineBattleSkillId = msg.pvpInfo.skillId;


            return battleInitInfo;
        }
    }
}
