/*
 * Declares window ids as int constants in one class, grouped into #region blocks. The ids are
 * plain numbers with no logic attached. Every value in the class is distinct, so a new window
 * should take a number not already listed here. Blocks are not all contiguous or in ascending
 * order, and some groups mix four- and five-digit ids.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Because each id is a const int, it can be used as a switch case label, and it is copied into
    /// calling code at compile time.
    /// </summary>
    public class HotWindowType
    {
        #region +Hot o1
        /// <summary>
        /// The ids in the first block, 1227, 1235 and 1236, are not consecutive.
        /// </summary>
        public const int Window_EditTeamBySuperElement = 1227;
        public const int Window_EditTeamBabylonTowerNew = 1235;
        public const int Window_EditTeamInfiniteTower = 1236;
        #endregion
        #region +Hot O2
        /// <summary>
        /// This block skips 5102, so ids need not be consecutive within a region.
        /// </summary>
        public const int Window_BabylonTowerNewInfo = 5101;
        public const int Window_BabylonTowerNewResult = 5103;
        public const int Window_BabylonTowerNewResults = 5104;
        public const int Window_BabylonNewChooseBless = 5105;
        public const int Window_BabylonTowerNewOpen = 5106;
        #endregion
        #region +Hot O3
        public const int Window_InfiniteTowerInfo = 5201;
        public const int Window_InfiniteTowerRankInfo = 5202;
        public const int Window_InfiniteTowerAssistInfo = 5203;
        public const int Window_ChangeAssistHero = 5204;
        public const int Window_InfiniteTowerOpen = 5205;
        public const int Window_InfiniteTowerTwiceNotarize = 5206;
        #endregion
        #region +Hot SF-F
        public const int Window_SummonGemVeinsInfo = 2113;
        #endregion

        #region +Hot SUMMON_FRIDAY_F
        public const int Window_SummonBlackFridayInfo = 2114;
        #endregion

        #region +HOT_SUMMON_HARVEST-F
        public const int Window_SummonHarvestInfo = 2115;
        /// <summary>
        /// Harvest mixes 2115 with the five-digit ids 21034 and 21041. The hero exchange and summon
        /// gems regions do the same, so related windows can sit far apart numerically.
        /// </summary>
        public const int Window_SummonShowHarvest = 21034;
        public const int Window_SummonShowListHarvest = 21041;
        #endregion

        #region +HOT_HERO_EXCHANGE-F
        public const int Window_HeroExchange = 2116;
        public const int Window_HeroExchangeShowList = 21042;
        #endregion


        #region +HOT_SUMMON_REGRESS-F
        public const int Window_SummonAtlanRegressInfo = 2117;
        #endregion

        #region +HOT_WILDERNESS_SUMMON_SCRIPT_F
        public const int Window_SummonWildernessInfo = 2118;
        #endregion

        #region +HOT_SUMMON_ANNIVERSARY-F
        public const int Window_SummonAnniversaryInfo = 2119;
        #endregion

        #region +HOT_SummonGems_F
        public const int Window_SummonGemsInfo = 2120;
        public const int Window_SummonGemsShow = 21035;
        public const int Window_SummonGemsShowList = 21043;
        #endregion

        #region +HOT_GIFT-F
        /// <summary>
        /// Gift ids 2545 to 2552 are all used once Window_GiftBase is counted.
        /// </summary>
        public const int Window_OneStepNewGift = 2545;
        public const int Window_NewAllianceGift = 2546;
        public const int Window_PageSignGift = 2547;
        public const int Window_SevenGearGift = 2548;
        public const int Window_AllianceCalendarGift = 2550;
        public const int Window_GeneraldutyUniteGift = 2551;
        public const int Window_OneStepDogeGift = 2552;

        /// <summary>
        /// Window_GiftBase is declared last in its block, yet its value 2549 falls between 2548 and
        /// 2550, so the declaration order here does not follow the numbers.
        /// </summary>
        public const int Window_GiftBase = 2549;
        #endregion

        #region +HOT_friend-F
        public const int Window_FriendNew = 2903;
        #endregion

        #region +HOT_Tournament
        /// <summary>
        /// Tournament ids run from 5800 to 5807 and then jump to 5810; the Balance block continues
        /// straight on from 5813.
        /// </summary>
        public const int Window_TournamentBoxReward = 5800;
        public const int Window_EditTeamTournament = 5801;

        /// <summary>
        /// From here on, the tournament block uses all-capital identifiers. This is naming only;
        /// the values are ordinary ints like the rest.
        /// </summary>
        public const int WINDOW_TOURNAMENTREADYTOBATTLE = 5802;
        public const int WINDOW_TOURNAMENTBATTLELOG = 5803;
        public const int WINDOW_TOURNAMENTBATTLERESULT = 5804;

        public const int WINDOW_TOURNAMENTREWARD = 5805;
        public const int WINDOW_TOURNAMENTREWARDENERGYNOTARIZE = 5806;
        public const int WINDOW_TOURNAMENTRULE = 5807;

        public const int WINDOW_NEWTOURNAMENTREADYTOBATTLE = 5810;
        public const int WINDOW_NEWPLAYERINFO = 5811;
        public const int WINDOW_NEWTOURNAMENTBATTLETRANSITION = 5812;
        #endregion
        #region +HOT_Balance
        public const int WINDOW_BALANCERULE = 5813;
        public const int Window_BalanceBoxReward = 5814;
        public const int Window_EditTeamBalance = 5815;
        public const int WINDOW_BALANCEREADYTOBATTLE = 5816;
        public const int WINDOW_BALANCEBATTLELOG = 5817;
        public const int WINDOW_BALANCEBATTLERESULT = 5818;
        public const int WINDOW_BALANCEREWARD = 5819;
        public const int WINDOW_BALANCEREWARDENERGYNOTARIZE = 5820;
        public const int WINDOW_BALANCElITTLEBOXGETREWARD = 5821;
        public const int Window_BalanceLittleBoxReward = 5822;
        public const int Window_ChampionShipBoxGetReward = 5823;
        public const int Window_ChampionShipLittleBoxReward = 5824;
        #endregion
        #region +HOT_BattleFeedBack
        /// <summary>
        /// Although it has its own region, 5825 follows directly after the Balance block's 5824.
        /// </summary>
        public const int Window_BattleFeedBack = 5825;
        #endregion

        /// <summary>
        /// Sits outside any region, with an id far below its neighbours.
        /// </summary>
        public const int Window_NewMonthlyRaceGift = 1325;

        #region +HOT_AllianceGve
        /// <summary>
        /// Ids 7401 to 7425 form one unbroken run across the regions from AllianceGve through
        /// AllianceRollingGift.
        /// </summary>
        public const int Window_AllianceGve = 7401;
        public const int Window_GveStageReward = 7402;
        public const int Window_AllianceGveBoxReward = 7403;
        public const int Window_AllianceGveBoxGetReward = 7404;
        public const int Window_GveNotify = 7405;
        public const int Window_AllianceGveRules = 7406;
        public const int Window_AllianceGveEnergyNotarize = 7407;
        public const int Window_HotAddVit = 7408;
        public const int Window_WorldBossDamageList = 7409;
        #endregion
        #region +HOT_NEWBATTLEPASS
        public const int Window_NewBattlePass = 7410;
        public const int Window_NewBattlePassPayGift = 7411;
        public const int Window_NewBattlePassOpen = 7412;
        #endregion
        #region +HOT_BATTLEPASS_FUNCTION_SCRIPT_F // 新战力通行证
        public const int Window_BattlePassTwo = 7413;
        public const int Window_BattlePassTwoGift = 7414;
        public const int Window_BattlePassTwoOpen = 7415;
        public const int Window_BattlePassTwoOverExpGiftScript = 7416;
        #endregion

        #region +HOT_RollingGiftF
        public const int Window_RollingGift = 7417;
        #endregion

        #region +HOT_RollingTileGiftF
        public const int Window_RollingTileGift = 7418;
        #endregion

        #region +HOT_BirthdayGiftF
        public const int Window_BirthdayGift = 7419;
        public const int Window_ChangeBirthday = 7420;
        public const int Window_ShowBirthday = 7421;
        #endregion

        #region +HOT_NewPageSignGiftF
        public const int Window_NewPageSignGift = 7422;
        #endregion

        #region +HOT_SpecialGemInfoF
        public const int Window_SpecialGemInfo = 7423;
        #endregion

        #region +HOT_RegressionGiftF
        public const int Window_RegressionGift = 7424;
        #endregion

        #region +HOT_AllianceRollingGiftF
        public const int Window_AllianceRollingGift = 7425;
        #endregion

        /// <summary>
        /// These three ids sit outside any region and are not part of the runs around them.
        /// </summary>
        public const int Window_FaceBook = 7101;
        public const int Window_Sample = 9102;
        public const int Window_BattleReplay = 9901;
        #region +HOT_Family_Quest
        /// <summary>
        /// Family quest uses 10001 to 10005, and anniversary quest continues at 10006 and 10007.
        /// </summary>
        public const int Window_FamilyQuestInfo = 10001;
        public const int Window_FamilyQuestResult = 10002;
        public const int Window_FamilyQuestResults = 10003;
        public const int Window_FamilyQuestOpen = 10004;
        public const int Window_FamilyQuestBoxGetReward = 10005;
        #endregion

        #region +HOT_Anniversary_Quest
        public const int Window_AnniversaryQuestInfo = 10006;
        public const int Window_AnniversaryQuestOpen = 10007;
        #endregion

    }
}
