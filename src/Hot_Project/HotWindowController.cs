/*
 * Registers window classes with WindowManager, pairing each numeric window id with a class, a
 * resource path and display options. InitController is the entry point: it logs once, then runs a
 * fixed list of calls through two wrappers. The wrappers, ReplaceRegistWindow and RegistWindow,
 * have identical bodies. Each one reorders its arguments, fills in the fixed ones and forwards
 * them to WindowManager.RegistWindow. Every call in the list reads as (id, path, level, hasModal,
 * modalAntoHide, manualCloseOnly), and any trailing argument left out takes the wrapper's default.
 */
using Hot_Project;

namespace Hot_Project
{
    /// <summary>
    /// Holds no fields, so all registration state lives in WindowManager. The class only decides
    /// which values reach it and in what order.
    /// </summary>
    public class HotWindowController
    {
        /// <summary>
        /// Fills in the registration arguments this module never varies. The alignment is always
        /// AlignType.Center, the resource id is passed twice, and the type's full name goes last.
        /// </summary>
        private static void RegistWindow<T>(int windowId, string resourceId = null, int windowLevel = 1, 
            bool hasModal = true, bool modalAntoHide = false, bool manualCloseOnly = false) where T : IWindow
        {
            // The Type object is used only for its FullName, which goes in the final argument. For
            // a non-nested, non-generic class this is the namespace-qualified name, such as
            // "SomeNamespace.Window_X", not the bare class name.
            var typeT = typeof (T);
            // The order here differs from the wrapper's own signature. windowLevel is the
            // wrapper's third parameter but is passed eighth, after manualCloseOnly, with the
            // literal true between it and the type name. If you add or reorder a parameter, keep
            // this mapping in step in both wrappers.
            WindowManager.RegistWindow<T>(windowId, resourceId, resourceId, hasModal, modalAntoHide,
                AlignType.Center, manualCloseOnly, windowLevel, true, typeT.FullName);
        }

        /// <summary>
        /// Public twin of RegistWindow with the same body, so WindowManager receives identical
        /// arguments whichever wrapper is called. For example,
        /// ReplaceRegistWindow&lt;Window_RaidPlayerInfo&gt;(1902, path, 2, false) becomes
        /// WindowManager.RegistWindow(1902, path, path, false, false, AlignType.Center, false, 2,
        /// true, full name).
        /// </summary>
        public static void ReplaceRegistWindow<T>(int windowId, string resourceId = null, int windowLevel = 1, 
            bool hasModal = true, bool modalAntoHide = false, bool manualCloseOnly = false) where T : IWindow
        {
            // Same as in RegistWindow, if a caller omits resourceId, null goes into both path
            // slots. Every call in InitController supplies a path.
            var typeT = typeof (T);
            WindowManager.RegistWindow<T>(windowId, resourceId, resourceId, hasModal, modalAntoHide,
                AlignType.Center, manualCloseOnly, windowLevel, true, typeT.FullName);
        }

        /// <summary>
        /// Runs the whole list on every call. Calling it twice repeats each registration, and what
        /// that does depends on WindowManager.
        /// </summary>
        public static void InitController()
        {
            // A marker in the log showing that registration has started.
            HotLogUtil.Log("HotWindowController InitController");

            // Level 2 with hasModal false. modalAntoHide and manualCloseOnly stay at their default
            // of false.
            ReplaceRegistWindow<Window_RaidPlayerInfo>(1902, "Window_Raids/Window_RaidsPlayerInfo", 2, false);
            // Passing true, true sets both hasModal and modalAntoHide. This combination recurs
            // throughout the list wherever a window should be modal with the auto-hide flag on.
            ReplaceRegistWindow<Window_UseLootTicketsScript>(1119, "Window_UseLootTickets/Window_UseLootTickets", 2, true, true);


            // This is the first use of the private wrapper. From here on the two wrappers are
            // interleaved, and either one gives the same result.
            RegistWindow<Window_RaidReadyToBattleScript>(1901, "Window_Raids/Window_RaidsReadyToBattle", 1, false);

            #region 史诗+
            
            //最近玩家
			ReplaceRegistWindow<Window_RecentActivityScript> (3110, "Window_GameSetting/Window_RecentActivity", 2, true, true);
            //联盟窗口
			ReplaceRegistWindow<Window_AllianceScript> (1802, "Window_Alliance/Window_Alliance",1, false);
			// Alliance creation and the main alliance window both use level 1 without a modal. The
			// info window on the next line uses level 2 with a modal.
			ReplaceRegistWindow<Window_AllianceCreatedScript> (1801, "Window_Alliance/Window_AllianceCreated", 1, false);
			// This window differs from its alliance siblings in two ways: hasModal is true and
			// modalAntoHide is true.
			ReplaceRegistWindow<Window_AllianceInfoScript> (1803, "Window_Alliance/Window_AllianceInfo", 2, true, true);
			// Most gift windows pass only level 2, which leaves hasModal true, modalAntoHide false
			// and manualCloseOnly false.
			ReplaceRegistWindow<Window_AllianceGift>(2533, "Window_Gift/Window_AllianceGift", 2);
			ReplaceRegistWindow<Window_AnniversaryGift>(2532, "Window_Gift/Window_AnniversaryGift", 2);
			//塔
			ReplaceRegistWindow<Window_ArtifactChallengeGift>(6103, "Window_Gift/Window_ArtifactChallengeGift", 2);
			ReplaceRegistWindow<Window_BabylonTowerGift>(4116, "Window_Gift/Window_BabylonTowerGift", 2);
			// Unlike the neighbouring gift windows, this one passes true, true, which also sets
			// modalAntoHide.
			ReplaceRegistWindow<Window_BalanceBattleGift>(6902, "Window_Gift/Window_BalanceBattleGift", 2, true, true);
			
			ReplaceRegistWindow<Window_CalendarGift>(2516, "Window_Gift/Window_CalendarGift", 2);	
			ReplaceRegistWindow<Window_CalendarNewGift>(5300, "Window_Gift/Window_CalendarNewGift", 2);	
			ReplaceRegistWindow<Window_CarnivalGift>(2520, "Window_Gift/Window_CarnivalGift", 2);
			ReplaceRegistWindow<Window_ChallengeGift>(2524, "Window_Gift/Window_ChallengeGift", 2);
			ReplaceRegistWindow<Window_ChristmasGift>(2511, "Window_Gift/Window_ChristmasGift", 2);
			ReplaceRegistWindow<Window_ClimbGiftScript>(2544, "Window_Gift/Window_ClimbGift", 2);
			ReplaceRegistWindow<Window_CollectionGiftScript>(2507, "Window_Gift/Window_CollectionGift", 2);
			ReplaceRegistWindow<Window_Diamond2Gift>(2503, "Window_Gift/Window_Diamond2Gift", 2);
			ReplaceRegistWindow<Window_Diamond3Gift>(2504, "Window_Gift/Window_Diamond3Gift", 2);
			ReplaceRegistWindow<Window_Diamond4Gift>(2505, "Window_Gift/Window_Diamond4Gift", 2);
			ReplaceRegistWindow<Window_DuplexGift>(2518, "Window_Gift/Window_DuplexGift", 2);
			ReplaceRegistWindow<Window_ElementGift>(2514, "Window_Gift/Window_ElementGift", 2);
			// Window_ElementGift is registered under five ids, 2514 and 2540 to 2543, all with the
			// same path. Any of those ids therefore resolves to the same class and prefab.
			ReplaceRegistWindow<Window_ElementGift>(2540, "Window_Gift/Window_ElementGift", 2);
			ReplaceRegistWindow<Window_ElementGift>(2541, "Window_Gift/Window_ElementGift", 2);
			ReplaceRegistWindow<Window_ElementGift>(2542, "Window_Gift/Window_ElementGift", 2);
			ReplaceRegistWindow<Window_ElementGift>(2543, "Window_Gift/Window_ElementGift", 2);
			ReplaceRegistWindow<Window_FantasticOpeningScript>(2529, "Window_Gift/Window_FantasticOpening", 2);
			ReplaceRegistWindow<Window_HeroAscendedGift>(2506, "Window_Gift/Window_HeroAscendedGift", 2);
			ReplaceRegistWindow<Window_HeroGift>(2510, "Window_Gift/Window_HeroGift", 2);
			ReplaceRegistWindow<Window_HeroTrainGift>(2509, "Window_Gift/Window_HeroTrainGift", 2);
			ReplaceRegistWindow<Window_HeroUltimateTrainGift>(4112, "Window_Gift/Window_HeroUltimateTrainGift", 2);
			ReplaceRegistWindow<Window_MopItemGiftScript>(2508, "Window_Gift/Window_MopItemGift", 2);
			
			// Like 6902, this gift sets modalAntoHide as well as hasModal.
			ReplaceRegistWindow<Window_MysteriousGift>(6901, "Window_Gift/Window_MysteriousGift", 2, true, true);
			ReplaceRegistWindow<Window_MythologyGift>(5200, "Window_Gift/Window_MythologyGift", 2);
			
			ReplaceRegistWindow<Window_NewBabylonTowerGift>(4119, "Window_Gift/Window_NewBabylonTowerGift", 2);
			ReplaceRegistWindow<Window_OneYearGiftScript>(2531, "Window_Gift/Window_OneYearGift", 2);
			ReplaceRegistWindow<Window_ResourcesFoodGift>(2535, "Window_Gift/Window_ResourcesFoodGift", 2);
			ReplaceRegistWindow<Window_ResourcesIronGift>(2536, "Window_Gift/Window_ResourcesIronGift", 2);
			ReplaceRegistWindow<Window_ResourcesOreGift>(2537, "Window_Gift/Window_ResourcesOreGift", 2);
			ReplaceRegistWindow<Window_S2ChallengeGift>(2523, "Window_Gift/Window_S2ChallengeGift", 2);
			ReplaceRegistWindow<Window_S3ChallengeGift>(2538, "Window_Gift/Window_S3ChallengeGift", 2);
			ReplaceRegistWindow<Window_S4ChallengeGift>(6601, "Window_Gift/Window_S4ChallengeGift", 2);
			ReplaceRegistWindow<Window_S5ChallengeGift>(6602, "Window_Gift/Window_S5ChallengeGift", 2);
			// No level is given here, so this gift gets the default level 1, while the gifts
			// around it pass 2.
			ReplaceRegistWindow<Window_SevenDayGift>(5901, "Window_Gift/Window_SevenDayGift");
			// Window_SpringFestivalGift is paired with two different paths: this one for id 2539
			// and the one on the next line for id 2515.
			ReplaceRegistWindow<Window_SpringFestivalGift>(2539, "Window_Gift/Window_BlackFridayGift", 2);
			ReplaceRegistWindow<Window_SpringFestivalGift>(2515, "Window_Gift/Window_SpringFestivalGift", 2);
			ReplaceRegistWindow<Window_TalentGift>(2513, "Window_Gift/Window_TalentGift", 2);
			ReplaceRegistWindow<Window_ValhollGift1>(2521, "Window_Gift/Window_ValhollGift1", 2);
			ReplaceRegistWindow<Window_ValhollGift2>(2522, "Window_Gift/Window_ValhollGift2", 2);
			ReplaceRegistWindow<Window_VipGift>(2525, "Window_Gift/Window_VipGift", 2);
            // Window_VipGift is registered a second time under id 4114 with the same path it had
            // for 2525.
            ReplaceRegistWindow<Window_VipGift>(4114, "Window_Gift/Window_VipGift", 2);
            ReplaceRegistWindow<Window_TavernChallengeGift>(4113, "Window_Gift/Window_TavernChallengeGift", 2);
            ReplaceRegistWindow<Window_TokenGift>(4115, "Window_Gift/Window_TokenGift", 2);

            #endregion

            #region 正式服热更

            // The hero, summon and artifact entries that follow use levels 1, 2 and 10. Several of
            // them set hasModal false.
            ReplaceRegistWindow<Window_SetNameAndHeadScript>(1141, "Window_SetNameAndHead/Window_SetNameAndHead", 1, false);

            ReplaceRegistWindow<Window_HotHeroLevelUpScript>(1205, "Window_Hero/Window_HeroLevelUp", 1, true, true);
            ReplaceRegistWindow<Window_HotHeroEvolutionScript>(5700, "Window_Hero/Window_HeroEvolution", 1, true, true);
            ReplaceRegistWindow<Window_HotHeroBreakUpScript>(2803, "Window_Talent/Window_HeroBreakUp", 1);
            ReplaceRegistWindow<Window_HotHeroBreakLevelUpScript>(1213, "Window_Hero/Window_HeroBreakLevelUp", 1, true, true);

            ReplaceRegistWindow<Window_HotSummonFirst>(2106, "Window_Summon/Window_SummonFirst", 1, true, true);
            ReplaceRegistWindow<Window_HotSummon>(2101, "Window_Summon/Window_Summon", 1);
            ReplaceRegistWindow<Window_HotSummonArtifactInfo>(2108, "Window_Summon/Window_SummonArtifactInfo", 1, true, true);

            //神器信息
            ReplaceRegistWindow<Window_HotArtifactInfoScript>(3200, "Window_Artifact/Window_ArtifactInfo", 10, false);
            // The evolve windows use level 2, while the artifact info window registered just above
            // uses level 10. Both of these have hasModal false.
            ReplaceRegistWindow<Window_HotArtifactEvolveScript>(3220, "Window_Artifact/Window_ArtifactEvolve", 2, false);
            ReplaceRegistWindow<Window_HotArtifactEvolveResultScript>(3221, "Window_Artifact/Window_ArtifactEvolveResult", 2, false);
            //英雄信息
            ReplaceRegistWindow<Window_HotHeroInfoScript>(1204, "Window_Hero/Window_HeroInfo", 10);
            // This list window turns the modal off. The hero info registration just above keeps
            // the default modal and uses level 10.
            ReplaceRegistWindow<Window_HotHeroListScript>(1202, "Window_Hero/Window_HeroList", 1, false);

            // Level 2 with no modal.
            ReplaceRegistWindow<Window_HotBuildTrainConsume>(1602, "Window_BuildTrain/Window_BuildTrainConsume", 2, false);

            #endregion 正式服热更

            #region 竞技场
            //竞技场宝箱奖励界面
            RegistWindow<Window_TournamentBoxRewardScript>(5800, "Hot/Window_Raids/Window_TournamentBoxReward", 2, false);

            //竞技场战斗准备界面
            RegistWindow<Window_TournamentReadyToBattle>(5802, "Hot/Window_Raids/Window_TournamentReadyToBattle", 1, false);

            //竞技场战斗回放界面
            RegistWindow<Window_TournamentBattleLogScript>(5803, "Hot/Window_Raids/Window_TournamentBattleLog", 2, false);

            //竞技场战报界面
            RegistWindow<Window_TournamentBattleResult>(5804, "Hot/Window_Raids/Window_TournamentBattleResult", 1, false);

            //竞技场获得奖励界面
            RegistWindow<Window_TournamentBoxGetReward>(5805, "Hot/Window_Raids/Window_TournamentBoxGetReward", 1, false);

            //竞技场消耗点券界面
            RegistWindow<Window_TournamentEnergyNotarize>(5806, "Hot/Window_Raids/Window_TournamentEnergyNotarize", 2, false);
            
            //竞技场规则
            RegistWindow<Window_TournamentRule>(5807, "Hot/Window_Raids/Window_TournamentRule", 2, false);

            //竞技场编辑队形
            RegistWindow<Window_EditTeamTournament>(5801, "Hot/Window_EditTeam/Window_EditTeamTournament", 1, false);
            #endregion

			// Only the id and path are given, so this window gets level 1, a modal, modalAntoHide
			// false and manualCloseOnly false.
			RegistWindow<Window_EditTeam>(1209, "Window_EditTeam/Window_EditTeam");

		    RegistWindow<Window_EditTeamByCondition>(1220, "Window_EditTeam/Window_EditTeamByCondition");

		    RegistWindow<Window_EditTeamAllianceWar>(1221,"Window_EditTeam/Window_EditTeamAllianceWar");

			RegistWindow<Window_EditTeamMineWar>(1222, "Window_EditTeam/Window_EditTeamMineWar");

			RegistWindow<Window_EditTeamByChampion>(1223, "Window_EditTeam/Window_EditTeamByChampion");
			
			RegistWindow<Window_EditTeamByTalentItem>(1224, "Window_EditTeam/Window_EditTeamByTalentItem");
			// This is the only team editor in this group that turns the modal off.
			RegistWindow<Window_EditTeamBabylonTower>(1225, "Window_EditTeam/Window_EditTeamBabylonTower", 1, false);
			RegistWindow<Window_EditTeamWorldBoss>(6002, "Windows_WorldBoss/Window_EditTeamWorldBoss");
			RegistWindow<Window_EditTeamByBuff>(7003, "Window_EditTeam/Window_EditTeamByBuff");

			#region 史诗+移动矿灾
			RegistWindow<Window_MineReadyToBattleScript>(4105, "Window_MineBattle/Window_MineReadyToBattle", 1, false);
			// Arguments are positional, so setting manualCloseOnly requires writing modalAntoHide
			// out as false first. Here the values are level 2, modal on, auto-hide off and manual
			// close only.
			RegistWindow<Window_ChangeArtifactForEditTeam>(1149, "Window_EditTeam/Window_ChangeArtifactForEditTeam", 2, true, false, true);
			RegistWindow<Window_ChangeTroopTwice_New>(1148, "Window_EditTeam/Window_ChangeTroopTwice_New", 2, true, true);
			RegistWindow<Window_ChangeArtifactTwice>(1150, "Window_EditTeam/Window_ChangeArtifactTwice", 2, true, true);
			RegistWindow<Window_ChangeItemForEditTeam_New>(1145, "Window_EditTeam/Window_ChangeItemForEditTeam_New");
			RegistWindow<Window_ChangeTroopForEditTeam_New>(1146, "Window_EditTeam/Window_ChangeTroopForEditTeam_New", 2, true, false, true);
			RegistWindow<Window_ChangeHeroForEditTeam_New>(1147, "Window_EditTeam/Window_ChangeHeroForEditTeam_New", 2, true, false, true);
			#endregion

			//普通战斗结算
			RegistWindow<Window_BattleResultScript>(1116, "Window_BattleResult/Window_BattleResult", 1, true, true);
			//Pvp结算
			RegistWindow<Window_PvpBattleResultScript>(1904, "Window_Raids/Window_PvpBattleResult", 1, false);

			#region 采矿战斗相关
			// The mine battle result uses level 1 without a modal, which matches the PvP result
			// registered above.
			RegistWindow<Window_MineBattleResultScript>(4106, "Window_MineBattle/Window_MineBattleResult", 1, false);
			#endregion

			//战斗回放
			RegistWindow<Window_BattleReplay>(9901, "Window_BattleReplay/Window_BattleReplay", 1, true, true);


            // Level 2 with both modal flags set.
            RegistWindow<Window_GmScript>(1122, "Window_Gm/Window_Gm", 2, true, true);

            #region 普通boss
            //普通boss活动信息
            RegistWindow<Window_MonthRaceInfoScript>(1322, "QuestMap/Window_MonthRaceInfo", 1, false);
            #endregion

            #region 打炼狱
            // The opening window uses level 2 with both modal flags. The main window 7001 below
            // takes all the defaults.
            RegistWindow<Window_NewPveOpenScript>(7004, "QuestMap/Window_NewPveOpen", 2, true, true);
            
            RegistWindow<Window_NewPve>(7001, "Windows_NewPve/Window_NewPve");
            RegistWindow<Window_NewPveSelectLevel>(7002, "Windows_NewPve/Window_NewPveSelectLevel", 2, true, true);
            RegistWindow<Window_NewPveBoxScript>(7005, "Windows_NewPve/Window_NewPveBox", 2, false);
            #endregion
            
            // The "Hot/" prefix is part of the path string and is passed on as given. The wrappers
            // add no prefix, so the path must be written out in full, as is done for the
            // tournament and championship windows.
            RegistWindow<Window_RaidsNewScript>(1900, "Hot/Window_Raids/Window_RaidsNew", 1, false);
            
            //众神（排行榜）
            RegistWindow<Window_RankScript>(2201, "Window_Rank/Window_Rank", 1, false);
			// The mine ranking uses the same options as the general ranking above it: level 1 with
			// no modal.
			RegistWindow<Window_MineRankScript>(4107, "Window_MineBattle/Window_MineRank", 1, false);

			//世界boss战斗结算
			RegistWindow<Window_WorldBossBattleResult>(6005, "Windows_WorldBoss/Window_WorldBossBattleResult");
			//世界boss战
			RegistWindow<Window_WorldBoss>(6001, "Windows_WorldBoss/Window_WorldBoss");
			// Only level 2 is given, so the modal stays on, while the next two world boss windows
			// turn it off.
			RegistWindow<Window_WorldBossOpen>(6003, "Windows_WorldBoss/Window_WorldBossOpen", 2);
			RegistWindow<Window_WorldBossGetReward>(6006, "Windows_WorldBoss/Window_WorldBossGetReward", 2, false);
			RegistWindow<Window_WorldBossEnergyNotarize>(6004, "Windows_WorldBoss/Window_WorldBossEnergyNotarize", 2, false);

			// 背包
			RegistWindow<Window_BagScript>(1201, "Window_Bag/Window_Bag", 1, false);

			//使用资源界面
			RegistWindow<Window_ResourceUsage>(7201, "Window_ResourceUsage/Window_ResourceUsage", 1, true, true);

			//巴比塔活动信息
			RegistWindow<Window_BabylonTowerInfoScript>(5001, "BabylonTower/Window_BabylonTowerInfo", 1, false);

			#region 史诗+新的普通boss
			//新挑战结果
			RegistWindow<Window_MonthRaceResultScript>(1323, "QuestMap/Window_MonthRaceResult", 1, false);
			// Just below, quest info 1320 passes level 0, the lowest level used anywhere in this
			// list.
			RegistWindow<Window_MonthRaceResultsScript>(1324, "QuestMap/Window_MonthRaceResults", 1, false);
			//任务信息
			RegistWindow<Window_QuestInfoScript>(1320, "QuestMap/Window_QuestInfo", 0, false);
			// The open window uses level 2 with both modal flags, as the other open windows for
			// these activities do.
			RegistWindow<Window_MonthRaceOpenScript>(1321, "QuestMap/Window_MonthRaceOpen", 2, true, true);
			#endregion

			#region 巴比塔
			// Follows the same pattern as the other activity groups: the open window uses level 2
			// with both modal flags, and the result windows use level 1 without a modal.
			RegistWindow<Window_BabylonTowerOpenScript>(5006, "BabylonTower/Window_BabylonTowerOpen", 2, true, true);
			RegistWindow<Window_BabylonChooseBlessScript>(5005, "BabylonTower/Window_BabylonChooseBless", 2);
			RegistWindow<Window_BabylonTowerResultScript>(5003, "BabylonTower/Window_BabylonTowerResult", 1, false);
			RegistWindow<Window_BabylonTowerResultsScript>(5004, "BabylonTower/Window_BabylonTowerResults", 1, false);
			#endregion

			#region 采矿战斗相关
			// Level 2 with both modal flags.
			RegistWindow<Window_MineWarOpenScript>(4111, "Window_MineBattle/Window_MineWarOpen", 2, true, true);
			#endregion

			// Level 1 with the modal on, auto-hide off and manualCloseOnly true.
			RegistWindow<Window_ChampionActivity>(7301, "Hot/Window_ChampionShip/Window_ChampionActivity", 1, true, false, true);
			// This one keeps manualCloseOnly true but passes hasModal false, so it has
			// manual-close-only without a modal.
			RegistWindow<Window_ChampionRank>(7302, "Hot/Window_ChampionShip/Window_ChampionRank", 1, false, false, true);

			#region 史诗+新的竞技场
			//竞技场战斗准备界面
			RegistWindow<Window_NewTournamentReadyToBattle>(5810, "Hot/Window_Raids/Window_NewTournamentReadyToBattle", 1, false);
			// Unlike its neighbours, this path has no "Hot/" prefix. Paths are used as written.
			RegistWindow<Window_NewRaidPlayerInfo>(5811, "Window_Raids/Window_NewRaidsPlayerInfo", 2, false);
			RegistWindow<Window_NewTournamentBattleTransition>(5812, "Hot/Window_Raids/Window_NewTournamentBattleTransition", 1, false);
			#endregion

			#region 史诗+演武
			//演武规则
			RegistWindow<Window_BalanceRule>(5813, "Hot/Window_Raids/Window_BalanceRule", 2, false);

			//演武宝箱奖励界面
			RegistWindow<Window_BalanceBoxRewardScript>(5814, "Hot/Window_Raids/Window_BalanceBoxReward", 2, false);

			//演武战斗准备界面
			RegistWindow<Window_BalanceReadyToBattle>(5816, "Hot/Window_Raids/Window_BalanceReadyToBattle", 1, false);

			//演武战斗回放界面
			RegistWindow<Window_BalanceBattleLogScript>(5817, "Hot/Window_Raids/Window_BalanceBattleLog", 2, false);

			//演武战报界面
			RegistWindow<Window_BalanceBattleResult>(5818, "Hot/Window_Raids/Window_BalanceBattleResult", 1, false);

			//演武获得奖励界面
			RegistWindow<Window_BalanceBoxGetReward>(5819, "Hot/Window_Raids/Window_BalanceBoxGetReward", 1, false);

			//演武消耗点券界面
			RegistWindow<Window_BalanceEnergyNotarize>(5820, "Hot/Window_Raids/Window_BalanceEnergyNotarize", 2, false);
			//演武编辑队形
			RegistWindow<Window_EditTeamBalance>(5815, "Hot/Window_EditTeam/Window_EditTeamBalance", 1, false);
			#endregion

			//最新的演武小宝箱获得界面
			RegistWindow<Window_BalanceLittleBoxGetReward>(5821, "Window_Raids/Window_BalanceLittleBoxGetReward", 2, true, true);
			// The little-box reward window uses level 2 without a modal. Its get-reward window
			// above uses both modal flags.
			RegistWindow<Window_BalanceLittleBoxRewardScript>(5822, "Hot/Window_Raids/Window_BalanceLittleBoxReward", 2, false);

			#region 巴比塔新界面
			// Repeats the earlier tower group with new ids and paths under "BabylonTowerNew/". The
			// team editor for this group, 1235, sits in the 12xx range next to the other editors.
			RegistWindow<Window_BabylonTowerNewInfoScript>(5101, "BabylonTowerNew/Window_BabylonTowerNewInfo", 1, false);
			RegistWindow<Window_BabylonTowerNewOpenScript>(5106, "BabylonTowerNew/Window_BabylonTowerNewOpen", 2, true, true);
			RegistWindow<Window_BabylonNewChooseBlessScript>(5105, "BabylonTowerNew/Window_BabylonNewChooseBless", 2);
			RegistWindow<Window_BabylonTowerNewResultScript>(5103, "BabylonTowerNew/Window_BabylonTowerNewResult", 1, false);
			RegistWindow<Window_BabylonTowerNewResultsScript>(5104, "BabylonTowerNew/Window_BabylonTowerNewResults", 1, false);
			RegistWindow<Window_EditTeamBabylonTowerNew>(1235, "Window_EditTeam/Window_EditTeamBabylonTowerNew", 1, false);
			#endregion
			#region 史诗+爬塔
			RegistWindow<Window_InfiniteTowerInfoScript>(5201, "InfiniteTower/Window_InfiniteTowerInfo", 1, false);
			RegistWindow<Window_InfiniteTowerRankInfoScript>(5202, "InfiniteTower/Window_InfiniteTowerRankInfo", 1, false);
			// Level 3, one of the few registrations above level 2.
			RegistWindow<Window_InfiniteTowerAssistInfoScript>(5203, "InfiniteTower/Window_InfiniteTowerAssistInfo", 3, false);
			RegistWindow<Window_EditTeamInfiniteTower>(1236, "Window_EditTeam/Window_EditTeamInfiniteTower", 1, false);
			RegistWindow<Window_ChangeAssistHeroScript>(5204, "InfiniteTower/Window_ChangeAssistHero", 2, false);
			RegistWindow<Window_InfiniteTowerOpenScript>(5205, "InfiniteTower/Window_InfiniteTowerOpen", 2, true, true);
			// Level 15 is the highest level passed in this list. The modal flags stay at their
			// defaults.
			RegistWindow<Window_InfiniteTowerTwiceNotarize>(5206, "InfiniteTower/Window_InfiniteTowerTwiceNotarize", 15);
			#endregion
			// Level 2 with both modal flags. The little-box reward window on the next line has no
			// modal.
			RegistWindow<Window_ChampionShipBoxGetRewardScript>(5823, "Hot/Window_ChampionShip/Window_ChampionShipBoxGetReward", 2, true, true);
			RegistWindow<Window_ChampionShipLittleBoxRewardScript>(5824, "Hot/Window_ChampionShip/Window_ChampionShipLittleBoxReward", 2, false);
			//提交玩家反馈
			RegistWindow<Window_BattleFeedBack>(5825, "Hot/Window_BattleFeedBack/Window_BattleFeedBack", 2, false);


			#region 史诗+新界面礼包
			// Level 2 with the default modal, like the other gift windows.
			RegistWindow<Window_NewMonthlyRaceGift>(1325, "Window_Gift/Window_NewMonthlyRaceGift", 2);
            #endregion

			#region 新联盟战
			RegistWindow<Window_AllianceGve>(7401, "Hot/Window_AllianceGve/Window_AllianceGve", 1, false);
			RegistWindow<Window_GveStageReward>(7402, "Hot/Window_AllianceGve/Window_GveStageReward",  1, false);
			RegistWindow<Window_AllianceGveBoxReward>(7403, "Hot/Window_AllianceGve/Window_AllianceGveScoreBoxReward", 2, false);
			// Level 3, one step above the box reward window 7403, which uses level 2.
			RegistWindow<Window_AllianceGveBoxGetReward>(7404, "Hot/Window_AllianceGve/Window_AllianceGveScoreBoxGetReward", 3, false);
			RegistWindow<Window_GveNotify>(7405, "Hot/Window_AllianceGve/Window_GveNotify", 1, false);
			RegistWindow<Window_AllianceGveRules>(7406, "Hot/Window_AllianceGve/Window_AllianceGveRules", 1, false);
			RegistWindow<Window_AllianceGveEnergyNotarize>(7407, "Hot/Window_AllianceGve/Window_AllianceGveEnergyNotarize", 2, false);
			#endregion
			
			#region 贤者的石板
			// Level 2 with both modal flags.
			RegistWindow<Window_HotAddVitScript>(7408, "Window_AddVit/Window_AddVit", 2, true, true);
			#endregion

			#region 史诗+ 新好有列表
			// Only level 1 is given, so the modal defaults stay.
			RegistWindow<Window_FriendNew>(2903, "Window_Friend/Window_Friend", 1);
			#endregion
			
			#region 序列号
			// Both serial-number windows use level 2 with default modal options.
			RegistWindow<Window_ShortId>(9902, "Window_GameSetting/Window_ShortId", 2);
			RegistWindow<Window_ShortIdChange>(9903, "Window_GameSetting/Window_ShortIdChange", 2);
			#endregion
			#region 史诗+世界boss伤害列表
			// Level 2 with both modal flags.
			RegistWindow<Window_WorldBossDamageList>(7409, "Windows_WorldBoss/Window_WorldBossDamageList", 2, true, true);
			#endregion
            
			
			#region 史诗4.0
			RegistWindow<Window_NewBattlePass>(7410, "Hot/Window_NewBattlePass/Window_NewBattlePass", 1, false);
			// Writing true, false here produces the same values as leaving these two arguments
			// out.
			RegistWindow<Window_NewBattlePassPayGift>(7411, "Window_Gift/Window_NewBattlePassPayGift", 2, true, false);
			RegistWindow<Window_NewBattlePassOpen>(7412, "Hot/Window_NewBattlePass/Window_NewBattlePassOpen", 2, true, true);
			#endregion
			#region 新通行证
			// Follows the same layout as the 7410 group: the main window at level 1 without a
			// modal, gifts at level 2, and the open window with both modal flags.
			RegistWindow<Window_BattlePassTwoScript>(7413, "Hot/Window_BattlePassTwo/Window_BattlePassTwo",1, false);
			RegistWindow<Window_BattlePassTwoGift>(7414, "Window_Gift/Window_BattlePassTwoGift", 2);
			RegistWindow<Window_BattlePassTwoOpenScript>(7415, "Hot/Window_BattlePassTwo/Window_BattlePassTwoOpen", 2, true, true);
			RegistWindow<Window_BattlePassTwoOverExpGiftScript>(7416, "Window_Gift/Window_BattlePassTwoOverExpGift", 2);
			#endregion
            
			#region 活动广场页面
			RegistWindow<Window_OneStepNewGift>(2545, "Window_Gift/Window_OneStepNewGift", 2);
			RegistWindow<Window_NewAllianceGift>(2546, "Window_Gift/Window_NewAllianceGift", 2);
			RegistWindow<Window_PageSignGift>(2547, "Window_Gift/Window_PageSignGift", 2);
			RegistWindow<Window_SevenGearGift>(2548, "Window_Gift/Window_SevenGearGift", 2);
			RegistWindow<Window_AllianceCalendarGift>(2550, "Window_Gift/Window_AllianceCalendarGift", 2);
			RegistWindow<Window_GeneraldutyUniteGift>(2551, "Window_Gift/Window_GeneraldutyUniteGift", 2);
			#endregion
			// The gift base window is registered under its own id, 2549, which falls between 2548
			// and 2550 of the group above.
			RegistWindow<Window_GiftBase>(2549, "Window_Gift/Window_GiftBase", 2);

			// Uses all the defaults after the path.
			RegistWindow<Window_EditTeamBySuperElement>(1227, "Window_EditTeam/Window_EditTeamBySuperElement");

			#region  史诗6.0
			RegistWindow<Window_RollingGift>(7417, "Window_Gift/Window_RollingGift", 2);
			RegistWindow<Window_RollingTileGift>(7418, "Window_Gift/Window_RollingTileGift", 2);
			RegistWindow<Window_BirthdayGift>(7419, "Window_Gift/Window_BirthdayGift", 2);
			// The two birthday windows turn the modal off, while the gift windows around them keep
			// it.
			RegistWindow<Window_ChangeBirthday>(7420, "Window_SetNameAndHead/Window_ChangeBirthday", 2, false);
			RegistWindow<Window_ShowBirthday>(7421, "Window_SetNameAndHead/Window_ShowBirthday", 2, false);
			RegistWindow<Window_NewPageSignGift>(7422, "Window_Gift/Window_NewPageSignGift", 2);
			// Level 2 with both modal flags.
			RegistWindow<Window_SpecialGemInfo>(7423, "QuestMap/Window_SpecialGemInfo", 2, true, true);
			RegistWindow<Window_RegressionGift>(7424, "Window_Gift/Window_RegressionGift", 2);
			RegistWindow<Window_AllianceRollingGift>(7425, "Window_Gift/Window_AllianceRollingGift", 2);
			#endregion

			#region 消磨材料祈福
			RegistWindow<Window_SummonGemVeinsInfo>(2113, "Window_Summon/Window_SummonGemVeinsInfo", 1, true, true);
			RegistWindow<Window_SummonBlackFridayInfo>(2114, "Window_Summon/Window_SummonBlackFridayInfo", 1, true, true);
			RegistWindow<Window_SummonHarvestInfo>(2115, "Window_Summon/Window_SummonHarvestInfo", 1, true, true);
			// Ids are not limited to four digits, and this group mixes 211x ids with five-digit
			// ids such as 21034 and 21041.
			RegistWindow<Window_SummonShowHarvest>(21034, "Window_Summon/Window_SummonShowHarvest", 1, true, true);
			// Paired with 21042 below: both use the path Window_Summon/Window_SummonShowList, but
			// with different classes. This one has modalAntoHide false, while 21042 sets it true.
			RegistWindow<Window_SummonShowListHarvest>(21041, "Window_Summon/Window_SummonShowList", 2, true, false);
			#endregion

			#region 神器大召唤
			RegistWindow<Window_HeroExchangeInfo>(2116, "Window_Summon/Window_HeroExchangeInfo", 1, true, true);
			// This shares its path with 21041 but uses a different class and turns modalAntoHide
			// on.
			RegistWindow<Window_HeroExchangeShowList>(21042, "Window_Summon/Window_SummonShowList", 2, true, true);
			#endregion

			#region 异世界回归活动
			// Level 1 with both modal flags, like the other summon info windows.
			RegistWindow<Window_SummonAtlanRegressInfo>(2117, "Window_Summon/Window_SummonAtlanRegressInfo", 1, true, true);
			#endregion

			#region 荒野来客
			RegistWindow<Window_SummonWildernessInfo>(2118, "Window_Summon/Window_SummonWildernessInfo", 1, true, true);
			#endregion

			#region 周年庆典
			RegistWindow<Window_SummonAnniversaryInfo>(2119, "Window_Summon/Window_SummonAnniversaryInfo", 1, true, true);
			#endregion

			#region 史诗+家园探险
			// The 10001 to 10007 ids come next, registered as five-digit ids.
			RegistWindow<Window_FamilyQuestInfoScript>(10001, "FamilyQuest/Window_FamilyQuestInfo", 1, false);
			RegistWindow<Window_FamilyQuestResultScript>(10002, "FamilyQuest/Window_FamilyQuestResult", 1, false);
			RegistWindow<Window_FamilyQuestResultsScript>(10003, "FamilyQuest/Window_FamilyQuestResults", 1, false);
			RegistWindow<Window_FamilyQuestOpenScript>(10004, "FamilyQuest/Window_FamilyQuestOpen", 2, true, true);
			// This reuses the tournament get-reward path from id 5805 with a different class, at
			// level 2 without a modal, where 5805 uses level 1.
			RegistWindow<Window_FamilyQuestBoxGetReward>(10005, "Hot/Window_Raids/Window_TournamentBoxGetReward", 2, false);
			#endregion

			#region 周年庆典家访
			// Only level 1 is given, so the modal stays on. The open window on the next line adds
			// modalAntoHide.
			RegistWindow<Window_AnniversaryQuestInfoScript>(10006, "AnniversaryQuest/Window_AnniversaryQuestInfo", 1);
			RegistWindow<Window_AnniversaryQuestOpenScript>(10007, "AnniversaryQuest/Window_AnniversaryQuestOpen", 2, true, true);
			#endregion

			#region 宝石大召唤
			// The info and show windows use level 1 with both modal flags.
			RegistWindow<Window_SummonGemsInfo>(2120, "Window_Summon/Window_SummonGemsInfo", 1, true, true);
			RegistWindow<Window_SummonGemsShow>(21035, "Window_Summon/Window_SummonShowGems", 1, true, true);
			// Last registration. The list window uses level 2 with modalAntoHide off, the same
			// pattern as 21041.
			RegistWindow<Window_SummonGemsShowList>(21043, "Window_Summon/Window_SummonShowListGems", 2, true, false);
			#endregion			

		}
    }

}
