/*
 * Gives each message name a fixed integer code, as public const int fields on one static class,
 * and holds no state and no methods. The codes fall into blocks by their leading digits, for
 * example 111–204, 1101–1126, 1301–1321, up to 6201–6228. Inside a block, a CS-named constant is
 * usually followed by an SC-named one exactly one higher. That pairing is common but not a rule:
 * some pairs are reversed, some skip, and a few names carry neither prefix. Every value in the
 * list is distinct, and values rise through the file apart from a few local swaps.
 */
using System.CodeDom;
using System.CodeDom.Compiler;

namespace HotMsg
{
	/// <summary>
	/// Each field here is a const, so it is implicitly static and the C# compiler copies its
	/// literal into every place that reads it. Changing a number therefore has no effect on
	/// assemblies built against the old value until they are rebuilt. Renumbering also changes the
	/// code that any other party keyed to the old number will see. Adding a name is safe only with
	/// a number not already used in this class. Because the values are compile-time constants, they
	/// can serve as switch case labels. A switch with two equal labels will not compile, which is
	/// another reason to keep the numbers distinct.
	/// </summary>
	public static class MsgDef
    {
		/// <summary>
		/// This value sits alone below the first block. The numbers 102 to 110 are not used
		/// anywhere in the class.
		/// </summary>
		public const int SCMsgFill = 101;
		/// <summary>
		/// This is the first CS/SC pair: CSLogin is 111 and SCLoginResult is 112, so the SC partner
		/// is the CS value plus one. The pattern holds through 116 for the CharacterLogin and
		/// AccountReconnect names. Note that the SC name need not simply repeat the CS name, as the
		/// Result suffix here shows.
		/// </summary>
		public const int CSLogin = 111;
		public const int SCLoginResult = 112;
		public const int CSCharacterLogin = 113;
		public const int SCCharacterLoginResult = 114;
		public const int CSAccountReconnect = 115;
		public const int SCAccountReconnectResult = 116;
		/// <summary>
		/// 117 has no CS partner. Within a block, an SC name can stand alone, so counting pairs
		/// does not give the number of constants.
		/// </summary>
		public const int SCAccountLoginQueue = 117;
		public const int CSChangeHumanImage = 118;
		public const int SCChangeHumanImage = 119;
		public const int CSChangeName = 120;
		public const int SCChangeName = 121;
		public const int SCHumanUpdate = 122;
		public const int CSGetPlayerInfo = 123;
		public const int SCGetPlayerInfo = 124;
		public const int CSSetConfig = 125;
		/// <summary>
		/// 125 also stands alone, and this shifts the parity that follows. Before it, the CS values
		/// are odd (111, 113, …, 123). After it, CSChangeAvatar is 126 and the CS values are even.
		/// Parity cannot be used to tell a CS code from an SC code.
		/// </summary>
		public const int CSChangeAvatar = 126;
		public const int SCChangeAvatar = 127;
		/// <summary>
		/// The sequence jumps from 127 straight to 154. Values 128 to 153 are not assigned in this
		/// class.
		/// </summary>
		public const int CSKeyActivate = 154;
		public const int SCKeyActivate = 155;
		public const int SCHumanRecordInit = 156;
		public const int SCHumanRecordUpdate = 157;
		public const int CSClearRedPoint = 158;
		public const int CSSaveClientSet = 159;
		public const int SCSaveClientSet = 160;
		public const int CSSetGuide = 161;
		public const int CSPushToken = 162;
		public const int SCPushTopics = 163;
		public const int CSObtainFacebookReward = 164;
		public const int SCObtainFacebookReward = 165;
		public const int CSCanBuyVip = 166;
		public const int SCCanBuyVip = 167;
		public const int CSObtainVipDailyReward = 168;
		public const int SCObtainVipDailyReward = 169;
		/// <summary>
		/// Here the order of the pair is reversed: SCGameRate is 170 and CSGameRate is 171. Code
		/// that derives an SC code as its CS code plus one would get 172 from 171. That is
		/// SCKickPlayer, not SCGameRate.
		/// </summary>
		public const int SCGameRate = 170;
		public const int CSGameRate = 171;
		public const int SCKickPlayer = 172;
		public const int CSWatchVideoAdver = 173;
		public const int SCWatchVideoAdver = 174;
		/// <summary>
		/// 175 is an SC name with no CS partner, and the pairs resume one place later. For example,
		/// CSGetInviteReward is 176 and SCGetInviteReward is 177, so here the CS values are even
		/// again.
		/// </summary>
		public const int SCInviteInfoMsg = 175;
		public const int CSGetInviteReward = 176;
		public const int SCGetInviteReward = 177;
		public const int SCInvitePushMsg = 178;
		public const int CSObtainVideoAdverBoxReward = 179;
		public const int SCObtainVideoAdverBoxReward = 180;
		public const int CSWatchVideoAdverStart = 181;
		public const int SCWatchVideoAdverStart = 182;
		public const int CSReportChat = 183;
		public const int SCReportChat = 184;
		public const int CSWatchAdverRewardStart = 185;
		public const int SCWatchAdverRewardStart = 186;
		public const int CSWatchAdverReward = 187;
		public const int SCWatchAdverReward = 188;
		public const int SCHumanAdinfoUpdate = 189;
		public const int SCHumanBaninfoUpdate = 190;
		public const int CSRewardRecord = 191;
		public const int SCRewardRecord = 192;
		/// <summary>
		/// 193 is skipped before this pair, and 196 and 197 are skipped after it. The next value,
		/// SCPushClientReload, is 198.
		/// </summary>
		public const int CSUseGiftCode = 194;
		public const int SCUseGiftCode = 195;
		public const int SCPushClientReload = 198;
		public const int CSDeleteAccount = 199;
		public const int SCDeleteAccount = 200;
		public const int CSGetBirthday = 201;
		public const int SCGetBirthday = 202;
		public const int CSSetBirthday = 203;
		public const int SCSetBirthday = 204;
		/// <summary>
		/// A second block starts at 1101, directly after 204. It begins with a run of SC names that
		/// have no CS neighbour one below them. CSGmCmd at 1107 has no SC partner at 1108: that
		/// slot holds SCGameError.
		/// </summary>
		public const int SCInform = 1101;
		public const int SCBonusInfo = 1102;
		public const int SCKick = 1103;
		public const int SCSystemError = 1104;
		public const int SCSessionId = 1105;
		public const int SCReconnectResult = 1106;
		public const int CSGmCmd = 1107;
		public const int SCGameError = 1108;
		/// <summary>
		/// CSPing and SCPing follow the plain CS-then-SC pattern, 1109 and 1110. From 1111 to 1126
		/// the block is again mostly single SC names.
		/// </summary>
		public const int CSPing = 1109;
		public const int SCPing = 1110;
		public const int SCInitFinish = 1111;
		public const int SCNeedPushBattleMsg = 1112;
		public const int SCGameFunctionClosedMsg = 1113;
		public const int SCGameSwitchList = 1114;
		public const int CSBackToMainCity = 1115;
		public const int SCInformMsg = 1116;
		public const int CSClearBossReward = 1117;
		public const int SCClearBossReward = 1118;
		public const int SCHumanBuffInit = 1119;
		public const int SCHumanBuffUpdate = 1120;
		public const int CSHandshake = 1121;
		public const int SCHandshake = 1122;
		public const int SCAbTestInit = 1123;
		public const int SCMopubAdInit = 1124;
		public const int SCShow37SdkButton = 1125;
		public const int SCHeroConfInfo = 1126;
		/// <summary>
		/// The block at 1301 runs without gaps to 1321. Most of it is CS/SC pairs on odd/even
		/// values. SCExchangeHeroInitData (1315), SCExchangeHeroUpdate (1316) and SCGemSummonUpdate
		/// (1319) stand alone. Because of these, CSGemSummon lands on 1320 and its SC partner on
		/// 1321.
		/// </summary>
		public const int CSSummonInfo = 1301;
		public const int SCSummonInfo = 1302;
		public const int CSSummonHero = 1303;
		public const int SCSummonHero = 1304;
		public const int CSSummonOpenSignBox = 1305;
		public const int SCSummonOpenSignBox = 1306;
		public const int CSSummonInfoNew = 1307;
		public const int SCSummonInfoNew = 1308;
		public const int CSSummonHeroNew = 1309;
		public const int SCSummonHeroNew = 1310;
		public const int CSSummonOptionalHero = 1311;
		public const int SCSummonOptionalHero = 1312;
		public const int CSExchangeHeroData = 1313;
		public const int SCExchangeHeroData = 1314;
		public const int SCExchangeHeroInitData = 1315;
		public const int SCExchangeHeroUpdate = 1316;
		public const int CSGemSummonInit = 1317;
		public const int SCGemSummonInit = 1318;
		public const int SCGemSummonUpdate = 1319;
		public const int CSGemSummon = 1320;
		public const int SCGemSummon = 1321;
		/// <summary>
		/// The 1401 block is contiguous from 1401 to 1408. Of its three CS names, CSItemUse (1403)
		/// and CSTeamItemEdit (1406) are each followed by their SC partner. Every other entry is a
		/// lone SC name.
		/// </summary>
		public const int SCItemInit = 1401;
		public const int SCItemChange = 1402;
		public const int CSItemUse = 1403;
		public const int SCItemUse = 1404;
		public const int SCTeamItemInit = 1405;
		public const int CSTeamItemEdit = 1406;
		public const int SCTeamItemEdit = 1407;
		public const int SCUseItemResChange = 1408;
		/// <summary>
		/// The 1501 block is contiguous from 1501 to 1544. It is mostly CS/SC pairs with the CS
		/// value odd until 1529. CSRefreshTask (1529) has no SC partner, which moves the next pair
		/// to 1530/1531.
		/// </summary>
		public const int SCHeroInit = 1501;
		public const int SCHeroUpdate = 1502;
		public const int CSSaveHeroTeam = 1503;
		public const int SCSaveHeroTeam = 1504;
		public const int CSSaveDefendHeroTeam = 1505;
		public const int SCSaveDefendHeroTeam = 1506;
		public const int CSHeroUpgrade = 1507;
		public const int SCHeroUpgrade = 1508;
		public const int CSHeroUpgradeRank = 1509;
		public const int SCHeroUpgradeRank = 1510;
		public const int CSHeroLock = 1511;
		public const int SCHeroLock = 1512;
		public const int CSBuyHeroBag = 1513;
		public const int SCBuyHeroBag = 1514;
		public const int CSSaveHeroTeamNew = 1515;
		public const int SCSaveHeroTeamNew = 1516;
		public const int CSSaveHeroTeamCancel = 1517;
		public const int SCSaveHeroTeamCancel = 1518;
		public const int CSLearnTalent = 1519;
		public const int SCLearnTalent = 1520;
		public const int CSResolveHero = 1521;
		public const int SCResolveHero = 1522;
		public const int CSResetHeroTalent = 1523;
		public const int SCResetHeroTalent = 1524;
		public const int CSHeroDispatch = 1525;
		public const int SCHeroDispatch = 1526;
		public const int CSTakeDispatchReward = 1527;
		public const int SCTakeDispatchReward = 1528;
		public const int CSRefreshTask = 1529;
		public const int CSDispatchHeroForTask = 1530;
		public const int SCDispatchHeroForTask = 1531;
		/// <summary>
		/// 1532 is a lone SC name. After it the CS values are odd again: CSHeroGrowUp is 1533 and
		/// its SC partner is 1534.
		/// </summary>
		public const int SCChangeDispatchLevel = 1532;
		public const int CSHeroGrowUp = 1533;
		public const int SCHeroGrowUp = 1534;
		public const int CSHeroInherit = 1535;
		public const int SCHeroInherit = 1536;
		public const int CSHeroBreak = 1537;
		public const int SCHeroBreak = 1538;
		public const int SCHeroBreakTask = 1539;
		public const int CSHeroBreakUpgrade = 1540;
		public const int SCHeroBreakUpgrade = 1541;
		public const int SCHeroBreakFuncNotice = 1542;
		public const int CSTakeAllDispatchReward = 1543;
		public const int SCTakeAllDispatchReward = 1544;
		/// <summary>
		/// The 1601 block has holes. 1617–1619 are unused before CSBattleResult at 1620, and
		/// 1627–1629 are unused before SCBattleLogUpdate at 1630. Code that scans a range of codes
		/// must not assume every number in it has a name.
		/// </summary>
		public const int CSPvpBattle = 1601;
		public const int SCPvpBattle = 1602;
		public const int CSPvpMatch = 1603;
		public const int SCPvpMatch = 1604;
		public const int SCPvpMatchResult = 1605;
		public const int CSPvpRematch = 1606;
		public const int SCPvpRematch = 1607;
		public const int CSPvpRebattle = 1608;
		public const int SCPvpRebattle = 1609;
		public const int SCStageLevelInfoInit = 1610;
		public const int CSStageLevelBattle = 1611;
		public const int SCStageLevelBattle = 1612;
		public const int CSObtainChapterBoxReward = 1613;
		public const int SCObtainChapterBoxReward = 1614;
		public const int CSSweepStageLevel = 1615;
		public const int SCSweepStageLevel = 1616;
		public const int CSBattleResult = 1620;
		public const int SCBattleResult = 1621;
		public const int CSBattleResultTest = 1622;
		public const int CSBattleResultEventTest = 1623;
		public const int SCBattleLogInit = 1624;
		public const int CSResurrectBattle = 1625;
		public const int SCResurrectBattle = 1626;
		/// <summary>
		/// From here the block moves in steps of ten or so. The groups start at 1630, 1640, 1650
		/// and 1660, and 1633–1639, 1643–1649 and 1651–1659 are unused.
		/// </summary>
		public const int SCBattleLogUpdate = 1630;
		public const int CSGetBattleLog = 1631;
		public const int SCGetBattleLog = 1632;
		public const int SCPvpBattleBoxUpdate = 1640;
		public const int CSOpenPvpBattleBox = 1641;
		public const int SCOpenPvpBattleBox = 1642;
		public const int SCLastbattleTeam = 1650;
		public const int CSLeagueBossBattle = 1660;
		public const int SCLeagueBossBattle = 1661;
		/// <summary>
		/// CSStageLevelBattleNew (1662), CSPvpBattleNew (1663) and CSLeagueBossBattleNew (1664) sit
		/// side by side with no SC partner next to them. None of these three numbers follows the
		/// CS+1 rule.
		/// </summary>
		public const int CSStageLevelBattleNew = 1662;
		public const int CSPvpBattleNew = 1663;
		public const int CSLeagueBossBattleNew = 1664;
		public const int CSUseBattleEnergy = 1665;
		public const int SCUseBattleEnergy = 1666;
		public const int CSBattlePing = 1667;
		public const int CSBattleDetailLogReport = 1668;
		public const int CSSweepActivityStageLevel = 1669;
		public const int SCSweepActivityStageLevel = 1670;
		/// <summary>
		/// 1671–1679 and 1682 are unused. After 1683 the pattern resumes with CSBattleReport at
		/// 1684 and SCBattleReport at 1685.
		/// </summary>
		public const int SCBattleValidate = 1680;
		public const int SCBattleValidateResult = 1681;
		public const int CSBattleLogMsg = 1683;
		public const int CSBattleReport = 1684;
		public const int SCBattleReport = 1685;
		/// <summary>
		/// The 1701 block skips 1707, so SCBoxMissionInit (1706) and SCBoxMissionUpdate (1708) are
		/// two apart.
		/// </summary>
		public const int SCMissionInit = 1701;
		public const int SCMissionActive = 1702;
		public const int SCMissionUpdate = 1703;
		public const int CSMissionComplete = 1704;
		public const int SCMissionComplete = 1705;
		public const int SCBoxMissionInit = 1706;
		public const int SCBoxMissionUpdate = 1708;
		public const int CSBoxMissionComplete = 1709;
		public const int SCBoxMissionComplete = 1710;
		public const int CSBoxMissionRefreshNow = 1711;
		public const int SCBoxMissionRefreshNow = 1712;
		/// <summary>
		/// The 1801 block runs from 1801 to 1810. Its first two values are SC names, then four
		/// CS/SC pairs follow on odd/even values.
		/// </summary>
		public const int SCTroopInit = 1801;
		public const int SCTroopUpdate = 1802;
		public const int CSTroopUpgrade = 1803;
		public const int SCTroopUpgrade = 1804;
		public const int CSTroopLock = 1805;
		public const int SCTroopLock = 1806;
		public const int CSTroopGradeUp = 1807;
		public const int SCTroopGradeUp = 1808;
		public const int CSTroopTransform = 1809;
		public const int SCTroopTransform = 1810;
		/// <summary>
		/// 1901 and 2001 each open a small block. The 2001 block pairs CSExchangeFunc (2001) with
		/// an SC name of a different stem (2002).
		/// </summary>
		public const int CSGainRanking = 1901;
		public const int SCGainRanking = 1902;
		public const int CSExchangeFunc = 2001;
		public const int SCExchangeResourcesResult = 2002;
		public const int CSFuncNeedResource = 2003;
		public const int SCFuncNeedResource = 2004;
		/// <summary>
		/// The 2101 block runs contiguously to 2132. It then skips 2133 and ends with a reversed
		/// pair: SCRecommendLeague is 2134 and CSRecommendLeague is 2135.
		/// </summary>
		public const int SCLeagueInit = 2101;
		public const int SCLeagueUpdate = 2102;
		public const int CSLeagueSearch = 2103;
		public const int SCLeagueSearch = 2104;
		public const int CSCreateLeague = 2105;
		public const int SCCreateLeague = 2106;
		public const int CSLeagueRequest = 2107;
		public const int SCLeagueRequest = 2108;
		public const int CSLeagueRequestAccept = 2109;
		public const int SCLeagueRequestAccept = 2110;
		public const int CSLeagueRequestReject = 2111;
		public const int SCLeagueRequestReject = 2112;
		public const int CSLeagueLeave = 2113;
		public const int SCLeagueLeave = 2114;
		public const int CSLeagueKick = 2115;
		public const int SCLeagueKick = 2116;
		public const int CSLeagueChangeRank = 2117;
		public const int SCLeagueChangeRank = 2118;
		public const int CSLeagueDismiss = 2119;
		public const int SCLeagueDismiss = 2120;
		public const int CSLeagueChangeSetting = 2121;
		public const int SCLeagueChangeSetting = 2122;
		public const int SCLeagueNotice = 2123;
		public const int CSLeagueChangeLabel = 2124;
		public const int SCLeagueChangeLabel = 2125;
		public const int CSGetLeagueInfo = 2126;
		public const int SCGetLeagueInfo = 2127;
		public const int CSCanRequest = 2128;
		public const int SCCanRequest = 2129;
		public const int CSLeagueBossInfo = 2130;
		public const int SCLeagueBossInfo = 2131;
		public const int SCLeagueBossResultMsg = 2132;
		public const int SCRecommendLeague = 2134;
		public const int CSRecommendLeague = 2135;
		/// <summary>
		/// The Chat names 2201–2210 have ZChat counterparts exactly 1000 higher. For example,
		/// CSGainChatMessage 2201 matches CSZChatGainMessage 3201, and SCBlackList 2207 matches
		/// SCZChatBlackList 3207. The ZChat block also has 3211–3213, which have no 2211–2213
		/// counterpart.
		/// </summary>
		public const int CSGainChatMessage = 2201;
		public const int SCGainChatMessage = 2202;
		public const int CSSendChatMessage = 2203;
		public const int SCSendChatMessage = 2204;
		public const int CSGainBlackList = 2205;
		public const int CSModifyBlackList = 2206;
		public const int SCBlackList = 2207;
		public const int CSChangeChatRoom = 2208;
		public const int CSGainRoomListMessage = 2209;
		public const int SCGainRoomListMessage = 2210;
		/// <summary>
		/// The 2301 block skips 2310. The 2311 group opens with two lone SC names before
		/// CSGetNotices and SCGetNotices at 2313/2314.
		/// </summary>
		public const int CSGainMailMessage = 2301;
		public const int SCGainMailMessage = 2302;
		public const int CSModifyMailStateMessage = 2303;
		public const int SCModifyMailStateMessage = 2304;
		public const int CSReceivingAwardsMessage = 2305;
		public const int SCReceivingAwardsMessage = 2306;
		public const int SCNewMailNotifyMessage = 2307;
		public const int CSGainOperatorMailMessage = 2308;
		public const int SCGainOperatorMailMessage = 2309;
		public const int SCNoticeIdList = 2311;
		public const int SCNoticeIdNew = 2312;
		public const int CSGetNotices = 2313;
		public const int SCGetNotices = 2314;
		/// <summary>
		/// The 2401 block is contiguous to 2420. The lone SC names at 2405, 2408–2410 and 2415–2416
		/// move the CS values between odd and even.
		/// </summary>
		public const int CSBuyShopItem = 2401;
		public const int SCBuyShopItemResult = 2402;
		public const int CSUserShopInfo = 2403;
		public const int SCUserShopInfo = 2404;
		public const int SCUserShopDiamondGiftbagUpdate = 2405;
		public const int CSBuyDiamondGiftbag = 2406;
		public const int SCBuyDiamondGiftbag = 2407;
		public const int SCGiftInit = 2408;
		public const int SCGiftUpdate = 2409;
		public const int SCAvatarGiftUpdate = 2410;
		public const int CSBuyAvatarGift = 2411;
		public const int SCBuyAvatarGift = 2412;
		public const int CSBuyNoRechargeGift = 2413;
		public const int SCBuyNoRechargeGift = 2414;
		public const int SCGiftWillOpenInit = 2415;
		public const int SCFirstPayGiftUpdate = 2416;
		public const int CSObtainFirstPayGift = 2417;
		public const int SCObtainFirstPayGift = 2418;
		public const int CSBuy4Voucher = 2419;
		public const int SCBuy4Voucher = 2420;
		/// <summary>
		/// The 2501 block runs from 2501 to 2508. CSRechargeTest (2503) is followed by three SC
		/// names (2504–2506) that are not its partners by name.
		/// </summary>
		public const int CSRequestOrderId = 2501;
		public const int SCRequestOrderId = 2502;
		public const int CSRechargeTest = 2503;
		public const int SCRechargePackageList = 2504;
		public const int SCRechargeSuccess = 2505;
		public const int SCRechargeSuccessVipAndGift = 2506;
		public const int CSIsMeetKarmaPay = 2507;
		public const int SCIsMeetKarmaPay = 2508;
		/// <summary>
		/// The 2601 block is contiguous from 2601 to 2632, so many different name stems share one
		/// numeric range.
		/// </summary>
		public const int SCActivityBarrierInit = 2601;
		public const int SCActivityBarrierAdd = 2602;
		public const int SCActivityBarrierDel = 2603;
		public const int CSClearActivityNewStatus = 2604;
		public const int SCClearActivityNewStatus = 2605;
		public const int CSStageLevelActivityBattle = 2606;
		public const int SCStageLevelActivityBattle = 2607;
		public const int SCActivityBarrierUpdate = 2608;
		public const int SCTeamUpdate = 2609;
		public const int CSSaveTeam = 2610;
		public const int SCSaveTeam = 2611;
		public const int CSMonthBattle = 2612;
		public const int SCMonthBattle = 2613;
		public const int CSAllPassReward = 2614;
		public const int SCAllPassReward = 2615;
		public const int CSMonthRanking = 2616;
		public const int SCMonthRanking = 2617;
		public const int CSClearAllActivityNewStatus = 2618;
		public const int SCClearAllActivityNewStatus = 2619;
		public const int CSMyMonthRanking = 2620;
		public const int SCMyMonthRanking = 2621;
		public const int SCMonthReward = 2622;
		public const int CSObtainMonthReward = 2623;
		public const int SCObtainMonthReward = 2624;
		public const int SCHeroRecordUpdate = 2625;
		public const int CSBabelTowerMainInfo = 2626;
		public const int SCBabelTowerMainInfo = 2627;
		/// <summary>
		/// CSBabelBattleStart is 2628, but SCBabelBattleStart is 2638, ten higher. The SC name with
		/// the matching stem is not at CS+1. 2629 is CSBabelSelectBuff.
		/// </summary>
		public const int CSBabelBattleStart = 2628;
		public const int CSBabelSelectBuff = 2629;
		public const int SCBabelSelectBuff = 2630;
		public const int CSBabelRankInfo = 2631;
		public const int SCBabelRankInfo = 2632;
		/// <summary>
		/// 2633 is skipped, and the block continues to 2640. It resumes at 2650 and at 2670,
		/// leaving 2641–2649 and 2667–2669 unused.
		/// </summary>
		public const int SCSendSettlementUI = 2634;
		public const int CSRankReward = 2635;
		public const int SCRankReward = 2636;
		public const int CSCollectBabelReward = 2637;
		public const int SCBabelBattleStart = 2638;
		public const int SCTowerBuff = 2639;
		public const int CSGetBabelRankHumanInfo = 2640;
		public const int CSBeginnerQuestBattle = 2650;
		public const int SCBeginnerQuestBattle = 2651;
		public const int CSWorldBossBattleStart = 2652;
		public const int SCWorldBossBattleStart = 2653;
		public const int CSWorldBossMainInfo = 2654;
		public const int SCWorldBossMainInfo = 2655;
		public const int CSGetWorldBossGlobalDamage = 2656;
		public const int SCGetWorldBossGlobalDamage = 2657;
		public const int SCWorldBossSettlement = 2658;
		public const int CSWorldBossRankInfo = 2659;
		public const int SCWorldBossRankInfo = 2660;
		public const int SCSendWorldBossCountReward = 2661;
		public const int CSCollectWorldBossReward = 2662;
		public const int SCCollectWorldBossReward = 2663;
		public const int SCWorldBossEnergyUpdate = 2664;
		public const int CSWorldBossLeagueRankInfo = 2665;
		public const int SCWorldBossLeagueRankInfo = 2666;
		public const int CSNewPveTakeBox = 2670;
		public const int SCNewPveTakeBox = 2671;
		public const int CSNewPveBattleStart = 2672;
		public const int SCNewPveBattleStart = 2673;
		public const int SCPassSpecialLevelReward = 2674;
		public const int SCHeroRecordCountUpdate = 2675;
		public const int CSGetAllianceScore = 2676;
		public const int SCGetAllianceScore = 2677;
		public const int CSAllianceQuestRanking = 2678;
		public const int SCAllianceQuestRanking = 2679;
		public const int CSSelfLeagueRank = 2680;
		public const int SCSelfLeagueRank = 2681;
		public const int CSObtainAllianceQuestReward = 2682;
		public const int SCObtainAllianceQuestReward = 2683;
		public const int CSAllianceQuestBattle = 2684;
		public const int SCAllianceQuestBattle = 2685;
		public const int CSAllianceQuestAllPass = 2686;
		public const int SCAllianceQuestAllPass = 2687;
		public const int SCAllianceQuestReward = 2688;
		/// <summary>
		/// The 2701 block skips 2712–2713 and 2729. Its last values, 2734–2738, precede a jump to
		/// 2750.
		/// </summary>
		public const int SCCalendarGiftInit = 2701;
		public const int SCCalendarGiftUpdate = 2702;
		public const int SCActivityClose = 2703;
		public const int SCActivityTarotInit = 2704;
		public const int SCActivityTarotUpdate = 2705;
		public const int CSActivityTarotSelectPool = 2706;
		public const int SCActivityTarotSelectPool = 2707;
		public const int CSActivityTarotStart = 2708;
		public const int SCActivityTarotStart = 2709;
		public const int CSActivityTarotOpen = 2710;
		public const int SCActivityTarotOpen = 2711;
		/// <summary>
		/// SCActivityBattlepassInit through SCActivityBattlepassGainLevelReward (2714–2722) have
		/// BattlepassTwo counterparts in the same order at 6201–6209. The offset is a constant
		/// 3487: 2714 + 3487 = 6201 and 2722 + 3487 = 6209. The buy pair at 2723/2724 has no
		/// counterpart there.
		/// </summary>
		public const int SCActivityBattlepassInit = 2714;
		public const int SCActivityBattlepassUpdate = 2715;
		public const int SCActivityBattlepassQuestUpdate = 2716;
		public const int CSActivityBattlepassGainQuestReward = 2717;
		public const int SCActivityBattlepassGainQuestReward = 2718;
		public const int CSActivityBattlepassGainStoreExp = 2719;
		public const int SCActivityBattlepassGainStoreExp = 2720;
		public const int CSActivityBattlepassGainLevelReward = 2721;
		public const int SCActivityBattlepassGainLevelReward = 2722;
		public const int CSActivityBattlepassBuyLevelExp = 2723;
		public const int SCActivityBattlepassBuyLevelExp = 2724;
		public const int SCSyncChapterInfo = 2725;
		public const int CSChapterTaskAward = 2726;
		public const int CSChapterAward = 2727;
		public const int CSSelectHeroTalent = 2728;
		public const int SCCustomPackageInit = 2730;
		public const int SCCustomPackageUpdate = 2731;
		public const int CSChoosePackage = 2732;
		public const int SCChoosePackage = 2733;
		/// <summary>
		/// This name carries a D prefix, not CS or SC. Code that sorts constants by prefix must
		/// treat it as a third case. DGiftChainInfo at 6119 is the other such name.
		/// </summary>
		public const int DValhallaBoonInfo = 2734;
		public const int SCValhallaBoonInfo = 2735;
		public const int SCValhallaBoonUpdate = 2736;
		public const int CSValhallaPuzzleReward = 2737;
		public const int SCValhallaPuzzleReward = 2738;
		/// <summary>
		/// The 2750 block runs contiguously to 2771. From 2757 it is mostly CS/SC pairs with the CS
		/// value odd. CSGveGetTask (2757) is a lone CS name that shifts the pairs to begin on even
		/// values. The 2775–2781 group follows after a gap of three.
		/// </summary>
		public const int SCGveActivityInfo = 2750;
		public const int CSGveLeagueRankInfo = 2751;
		public const int SCGevLeagueRankInfo = 2752;
		public const int CSGveGlobalRankInfo = 2753;
		public const int SCGveGlobalRankInfo = 2754;
		public const int CSGveGetReward = 2755;
		public const int SCGveGetReward = 2756;
		public const int CSGveGetTask = 2757;
		public const int CSGveDeleteLeagueTask = 2758;
		public const int SCGveDeleteLeagueTask = 2759;
		public const int CSGevDeleteHumanTask = 2760;
		public const int SCGevDeleteHumanTask = 2761;
		public const int CSGevCommmitHumanTask = 2762;
		public const int SCGevCommmitHumanTask = 2763;
		public const int CSGevHumanReward = 2764;
		public const int SCGevHumanReward = 2765;
		public const int CSGevLeagueReward = 2766;
		public const int SCGevLeagueReward = 2767;
		public const int SCLeagueRankReward = 2768;
		public const int SCGveUpdateActivityInfo = 2769;
		public const int CSGveActivityInfo = 2770;
		public const int SCGveEnergyUpdate = 2771;
		public const int CSNewBattlepassInfos = 2775;
		public const int SCNewBattlepassInfos = 2776;
		public const int CSNewBattlepassBuyStep = 2777;
		public const int SCNewBattlepassBuyStep = 2778;
		public const int CSNewBattlepassReward = 2779;
		public const int SCNewBattlepassReward = 2780;
		public const int SCNewBattlepassEndReward = 2781;
		/// <summary>
		/// The NewBabel names mirror the Babel names at 2626–2640, but not at a fixed distance.
		/// CSBabelTowerMainInfo 2626 becomes 2901 (+275), while SCSendSettlementUI 2634 becomes
		/// SCNewSendSettlementUI 2908 (+274), because 2633 is skipped. CSNewBabelBattleStart is
		/// 2903 and SCNewBabelBattleStart is 2912.
		/// </summary>
		public const int CSNewBabelTowerMainInfo = 2901;
		public const int SCNewBabelTowerMainInfo = 2902;
		public const int CSNewBabelBattleStart = 2903;
		public const int CSNewBabelSelectBuff = 2904;
		public const int SCNewBabelSelectBuff = 2905;
		public const int CSNewBabelRankInfo = 2906;
		public const int SCNewBabelRankInfo = 2907;
		public const int SCNewSendSettlementUI = 2908;
		public const int CSNewRankReward = 2909;
		public const int SCNewRankReward = 2910;
		public const int CSNewCollectBabelReward = 2911;
		public const int SCNewBabelBattleStart = 2912;
		public const int SCNewTowerBuff = 2913;
		public const int CSNewGetBabelRankHumanInfo = 2914;
		/// <summary>
		/// The ZChat block runs from 3201 to 3213. Its layout is described at 2201.
		/// </summary>
		public const int CSZChatGainMessage = 3201;
		public const int SCZChatGainMessage = 3202;
		public const int CSZChatSendMessage = 3203;
		public const int SCZChatSendMessage = 3204;
		public const int CSZChatGainBlackList = 3205;
		public const int CSZChatModifyBlackList = 3206;
		public const int SCZChatBlackList = 3207;
		public const int CSZChatChangeChatRoom = 3208;
		public const int CSZChatGainRoomListMessage = 3209;
		public const int SCZChatGainRoomListMessage = 3210;
		public const int CSZChatLogin = 3211;
		public const int SCZChatLoginResult = 3212;
		public const int SCZChatChangeChatRoom = 3213;
		/// <summary>
		/// The RaidContest block starts at 3301, runs to 3313, and resumes at 3331. The RaceBalance
		/// names that follow mirror it, but the offset changes. SCRaidContestInit 3301 corresponds
		/// to SCRaceBalanceInit 3333 (+32), while CSRaidContestRanking 3331 corresponds to
		/// CSRaceBalanceRanking 3346 (+15).
		/// </summary>
		public const int SCRaidContestInit = 3301;
		public const int SCRaidContestUpdate = 3302;
		public const int SCRaidContestLogUpdate = 3303;
		public const int CSRaidContestSignUp = 3304;
		public const int SCRaidContestSignUpResult = 3305;
		public const int CSRaidContestMatch = 3306;
		public const int SCRaidContestMatchResult = 3307;
		public const int CSRaidContestBattle = 3308;
		public const int SCRaidContestBattle = 3309;
		public const int CSRaidContestBuyFailure = 3310;
		public const int SCRaidContestBuyFailure = 3311;
		public const int SCRaidContestGainRankReward = 3312;
		public const int CSRaidContestData = 3313;
		public const int CSRaidContestRanking = 3331;
		public const int SCRaidContestRanking = 3332;
		public const int SCRaceBalanceInit = 3333;
		public const int SCRaceBalanceUpdate = 3334;
		public const int SCRaceBalanceLogUpdate = 3335;
		public const int CSRaceBalanceSignUp = 3336;
		public const int SCRaceBalanceSignUpResult = 3337;
		public const int CSRaceBalanceMatch = 3338;
		public const int SCRaceBalanceMatchResult = 3339;
		public const int CSRaceBalanceBattle = 3340;
		public const int SCRaceBalanceBattle = 3341;
		public const int CSRaceBalanceBuyFailure = 3342;
		public const int SCRaceBalanceBuyFailure = 3343;
		public const int SCRaceBalanceGainRankReward = 3344;
		public const int CSRaceBalanceData = 3345;
		public const int CSRaceBalanceRanking = 3346;
		public const int SCRaceBalanceRanking = 3347;
		public const int CSBalanceTakeBox = 3348;
		public const int SCBalanceTakeBox = 3349;
		/// <summary>
		/// After the RaceBalance and BalanceTakeBox values, the RaidContest names resume at 3350.
		/// So one name stem can occupy two separate ranges of the same block.
		/// </summary>
		public const int CSRaidContestBattleInfo = 3350;
		public const int SCRaidContestBattleInfo = 3351;
		public const int CSRaidContestBattleGiveUp = 3352;
		public const int SCRaidContestBattleGiveUp = 3353;
		/// <summary>
		/// In the 3401 block the list order differs from the numeric order.
		/// CSChampionshipScoreReward is 3403 but its SC partner is 3405. CSChampionshipRankReward
		/// is 3404 and its SC partner is 3406. The partners are two apart, not one.
		/// </summary>
		public const int CSChampionshipInfo = 3401;
		public const int SCChampionshipInfo = 3402;
		public const int CSChampionshipScoreReward = 3403;
		public const int SCChampionshipScoreReward = 3405;
		public const int CSChampionshipRankReward = 3404;
		public const int SCChampionshipRankReward = 3406;
		public const int SCChampionshipActInfo = 3407;
		public const int CSChampionshipRanking = 3408;
		public const int SCChampionshipRanking = 3409;
		/// <summary>
		/// The 5001 block is contiguous from 5001 to 5069. It holds several lone CS names, such as
		/// 5007 and 5008 and 5018–5020, whose SC values do not follow directly.
		/// </summary>
		public const int SCBuildingInfoStart = 5001;
		public const int SCBuildingInfoEnd = 5002;
		public const int CSBuyBuilding = 5003;
		public const int SCBuyBuildingResult = 5004;
		public const int CSUpgradeBuilding = 5005;
		public const int SCUpgradeBuildingResult = 5006;
		public const int CSCompleteUpgradeBuilding = 5007;
		public const int CSCompleteBuildingWorker = 5008;
		public const int SCRemoveBuildingWorker = 5009;
		public const int CSCollectBuilding = 5010;
		public const int SCBuildingCurrencyChanged = 5011;
		public const int SCCommonBuilding = 5012;
		public const int SCBuildingQueue = 5013;
		public const int SCBuildingWorker = 5014;
		public const int CSBuildingRelocate = 5015;
		public const int SCBuildingRelocate = 5016;
		public const int SCBuildingCraft = 5017;
		public const int CSCraftResearchItem = 5018;
		public const int CSCompleteCraftResearch = 5019;
		public const int CSCancelCraftResearch = 5020;
		public const int SCCancelCraftResearchResult = 5021;
		public const int SCCraftResearchComplete = 5022;
		public const int CSCraftBuildItem = 5023;
		public const int CSCompleteCraftBuildItem = 5024;
		public const int SCCraftAddItem = 5025;
		public const int CSCraftDrawItem = 5026;
		public const int CSCraftChangeCount = 5027;
		public const int SCCraftCancelBuild = 5028;
		public const int SCBuildingTrain = 5029;
		public const int CSTrainResearchItem = 5030;
		public const int CSCompleteTrainResearch = 5031;
		public const int CSCancelTrainResearch = 5032;
		public const int SCCancelTrainResearchResult = 5033;
		public const int SCTrainResearchComplete = 5034;
		public const int CSTrainTrainHero = 5035;
		public const int CSCompleteTrainTrainHero = 5036;
		public const int SCTrainAddHero = 5037;
		public const int CSTrainDrawHero = 5038;
		public const int CSTrainChangeCount = 5039;
		public const int SCTrainCancelBuild = 5040;
		public const int SCBuildingTimer = 5041;
		public const int SCBuildingResource = 5042;
		public const int SCBuildingWatchTower = 5043;
		public const int SCCompleteBuildingWorker = 5044;
		public const int SCTrainDrawHero = 5045;
		public const int SCCraftDrawItem = 5046;
		public const int CSTrainDrawResearchItem = 5047;
		public const int SCTrainDrawResearchItem = 5048;
		public const int CSCraftDrawResearchItem = 5049;
		public const int SCCraftDrawResearchItem = 5050;
		/// <summary>
		/// The Furnace names 5051–5065 follow the same sequence of stems as the Train names
		/// 5029–5040. They are 22 apart at the start: SCBuildingTrain 5029 and SCBuildingFurnace
		/// 5051. The distance drifts to 25 later: SCTrainDrawHero 5045 corresponds to
		/// SCFurnaceDrawEquipment 5063, which is 18 apart.
		/// </summary>
		public const int SCBuildingFurnace = 5051;
		public const int CSFurnaceResearchItem = 5052;
		public const int CSCompleteFurnaceResearch = 5053;
		public const int CSCancelFurnaceResearch = 5054;
		public const int SCCancelFurnaceResearchResult = 5055;
		public const int SCFurnaceResearchComplete = 5056;
		public const int CSFurnaceFurnaceEquipment = 5057;
		public const int CSCompleteFurnaceFurnaceEquipment = 5058;
		public const int SCFurnaceAddEquipment = 5059;
		public const int CSFurnaceDrawEquipment = 5060;
		public const int CSFurnaceChangeCount = 5061;
		public const int SCFurnaceCancelBuild = 5062;
		public const int SCFurnaceDrawEquipment = 5063;
		public const int CSFurnaceDrawResearchItem = 5064;
		public const int SCFurnaceDrawResearchItem = 5065;
		public const int SCBackupBuildingInit = 5066;
		public const int SCBackupBuildingUpdate = 5067;
		public const int CSConvertBuilding = 5068;
		public const int SCConvertBuildingResult = 5069;
		/// <summary>
		/// 5070 is skipped. Here too the list order departs from the numbers: SCSmelterDrawItem is
		/// 5077 but is listed between 5072 and 5073. SCSmlterChangeCount is 5078, two above
		/// CSSmlterChangeCount at 5076.
		/// </summary>
		public const int SCBuildingSmelter = 5071;
		public const int CSSmelterDrawItem = 5072;
		public const int SCSmelterDrawItem = 5077;
		public const int CSSmlterBuildItem = 5073;
		public const int CSSmlterAlkashardsComp = 5074;
		public const int SCSmlterAlkashardsComp = 5075;
		public const int CSSmlterChangeCount = 5076;
		public const int SCSmlterChangeCount = 5078;
		public const int CSSmlterAlkashardsCompOpt = 5079;
		public const int SCSmlterAlkashardsCompOpt = 5080;
		public const int SCSmelterBuildingTimer = 5081;
		public const int CSBuyExtraAlkashards = 5082;
		public const int SCBuyExtraAlkashards = 5083;
		/// <summary>
		/// The 5201 block is contiguous to 5223. CSSetJoinWar starts the CS/SC pairs on even
		/// values, at 5206/5207. SCAttackTargetMovie (5212) and SCLeagueWarReward (5215) each shift
		/// the parity of the pairs after them.
		/// </summary>
		public const int SCLeagueWarInit = 5201;
		public const int SCLeagueWarUpdate = 5202;
		public const int SCAddWarLog = 5203;
		public const int SCUpdateWarGrid = 5204;
		public const int SCDeleteWarGrid = 5205;
		public const int CSSetJoinWar = 5206;
		public const int SCSetJoinWar = 5207;
		public const int CSLockTarget = 5208;
		public const int SCLockTarget = 5209;
		public const int CSAttackTarget = 5210;
		public const int SCAttackTarget = 5211;
		public const int SCAttackTargetMovie = 5212;
		public const int CSLeagueWarBattle = 5213;
		public const int SCLeagueWarBattle = 5214;
		public const int SCLeagueWarReward = 5215;
		public const int CSCanAttackTarget = 5216;
		public const int SCCanAttackTarget = 5217;
		public const int CSObtainCountReward = 5218;
		public const int SCObtainCountReward = 5219;
		public const int CSReleaseLock = 5220;
		public const int SCReleaseLock = 5221;
		public const int CSObtainChestReward = 5222;
		public const int SCObtainChestReward = 5223;
		/// <summary>
		/// The 5401, 5501 and 5601 blocks are short and contiguous. They run 5401–5408, 5501–5504
		/// and 5601–5602, and each pair is an odd CS value followed by its SC partner.
		/// </summary>
		public const int SCEquipmentInit = 5401;
		public const int SCEquipmentUpdate = 5402;
		public const int CSEquipmentLevelUp = 5403;
		public const int SCEquipmentLevelUp = 5404;
		public const int CSEquipmentUpgrade = 5405;
		public const int SCEquipmentUpgrade = 5406;
		public const int CSEquipmentLock = 5407;
		public const int SCEquipmentLock = 5408;
		public const int CSNewPlayerBattle = 5501;
		public const int SCNewPlayerBattle = 5502;
		public const int CSComleteNewGuide = 5503;
		public const int SCComleteNewGuide = 5504;
		public const int SCDoubleRewardInit = 5601;
		public const int SCDoubleRewardUpdate = 5602;
		/// <summary>
		/// The 6001 block skips 6020 and 6024–6029. CSLeaveMineSystem (6012) is a lone CS name, and
		/// SCNewMineApear (6017) is a lone SC name.
		/// </summary>
		public const int SCMineInit = 6001;
		public const int SCMineUpdate = 6002;
		public const int CSObtainCarReward = 6003;
		public const int SCObtainCarReward = 6004;
		public const int CSMineInfos = 6005;
		public const int SCMineInfos = 6006;
		public const int CSMineMatch = 6007;
		public const int SCMineMatch = 6008;
		public const int CSMineBattle = 6009;
		public const int SCMineBattle = 6010;
		public const int SCMineInfoUpdate = 6011;
		public const int CSLeaveMineSystem = 6012;
		public const int CSMineView = 6013;
		public const int SCMineView = 6014;
		public const int CSUseRecoverItem = 6015;
		public const int SCUseRecoverItem = 6016;
		public const int SCNewMineApear = 6017;
		public const int CSMineDetailView = 6018;
		public const int SCMineDetailView = 6019;
		public const int CSMineRanking = 6021;
		public const int SCMineRanking = 6022;
		public const int SCMyMineRankingCollect = 6023;
		public const int CSCallTeamBack = 6030;
		public const int SCCallTeamBack = 6031;
		public const int CSWatchVideoComplete = 6032;
		public const int SCWatchVideoComplete = 6033;
		public const int CSClearNewLog = 6034;
		public const int SCClearNewLog = 6035;
		/// <summary>
		/// The 6101 block has three groups, 6101–6104, 6111–6112 and 6115–6124, with 6105–6110 and
		/// 6113–6114 unused.
		/// </summary>
		public const int SCSevenDailyInit = 6101;
		public const int SCSevenDailyUpdate = 6102;
		public const int CSObtainSevenDailyReward = 6103;
		public const int SCObtainSevenDailyReward = 6104;
		public const int SCBeginnerQuestInit = 6111;
		public const int SCBeginnerQuestUpdate = 6112;
		public const int SCGiftSignInInit = 6115;
		public const int SCGiftSignInUpdate = 6116;
		public const int CSObtainGiftSignInReward = 6117;
		public const int SCObtainGiftSignInReward = 6118;
		public const int DGiftChainInfo = 6119;
		public const int SCGiftChain = 6120;
		public const int SCGiftChainUpdate = 6121;
		public const int SCSmallGameInit = 6122;
		public const int CSSmallGameRecrod = 6123;
		public const int SCSmallGameRecrod = 6124;
		/// <summary>
		/// The BattlepassTwo constants are described at 2714. After 6209, values 6210–6214 are
		/// unused before the 6215 group.
		/// </summary>
		public const int SCBattlepassTwoInit = 6201;
		public const int SCBattlepassTwoUpdate = 6202;
		public const int SCBattlepassTwoQuestUpdate = 6203;
		public const int CSBattlepassTwoGainQuestReward = 6204;
		public const int SCBattlepassTwoGainQuestReward = 6205;
		public const int CSBattlepassTwoGainStoreExp = 6206;
		public const int SCBattlepassTwoGainStoreExp = 6207;
		public const int CSBattlepassTwoGainLevelReward = 6208;
		public const int SCBattlepassTwoGainLevelReward = 6209;
		/// <summary>
		/// The last group runs contiguously from 6215 to 6228 and ends the class. It begins with
		/// two SC names, followed by six CS/SC pairs with the CS value odd.
		/// </summary>
		public const int SCGetInfiniteTowerInfoInit = 6215;
		public const int SCGetInfiniteTowerInfoUpdate = 6216;
		public const int CSObtainStageReward = 6217;
		public const int SCObtainStageReward = 6218;
		public const int CSSetAssist = 6219;
		public const int SCSetAssist = 6220;
		public const int CSDownAssist = 6221;
		public const int SCDownAssist = 6222;
		public const int CSInfiniteTowerBattleStart = 6223;
		public const int SCInfiniteTowerBattleStart = 6224;
		public const int CSGetMyInfiniteTowerRank = 6225;
		public const int SCGetMyInfiniteTowerRank = 6226;
		public const int CSGetInfiniteTowerRankInfo = 6227;
		public const int SCGetInfiniteTowerRankInfo = 6228;
    }
}
