/*
 * Turns the payload of one incoming server message into a typed object. MsgParser.Parse picks a
 * MessageBase subclass from the numeric message ID, creates a new instance and hands the
 * CodedInputStream to that instance's Decode, which reads protobuf fields until the input ends.
 * SCGetInfiniteTowerRankInfo is the subclass for ID 6228. It carries an int rank as field 1 and a
 * repeated list of DRankingInfo entries as field 2. Each list entry is nested as a
 * length-delimited submessage that DRankingInfo encodes and decodes itself. Parse keeps no state
 * between calls, and an unknown ID yields null before any bytes are read.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	/// <summary>
	/// Message 6228 with two protobuf fields: field 1 is a varint int32 backed by myRank, and field
	/// 2 is a repeated embedded message backed by rankings. Encode and Decode use the same field
	/// numbers and wire types, so a message encoded here and decoded here keeps its list order and
	/// any nonzero rank.
	/// </summary>
	public class SCGetInfiniteTowerRankInfo:MessageBase
	{
		/// <summary>
		/// Starts as an empty list, so Encode and Decode never meet a null list. Entries themselves
		/// may be null: Encode tolerates them, and Decode can add one if its read callback never
		/// runs.
		/// </summary>
		public List<DRankingInfo> rankings{get;set;} = new List<DRankingInfo>();
		/// <summary>
		/// Records whether myRank was assigned through its setter, including the assignment Decode
		/// makes on reading field 1. It is kept apart from the value so that an assigned zero can
		/// be told from a rank that was never set.
		/// </summary>
		bool has__pbn__myRank;
		/// <summary>
		/// Backing value for myRank; it starts at 0, the protobuf default for int32.
		/// </summary>
		int __pbn__myRank;
		/// <summary>
		/// Must equal the case label that builds this type in MsgParser.Parse (6228), or a round
		/// trip by ID would construct a different class.
		/// </summary>
		public override int MessageID{ get{return 6228;}}
		/// <summary>
		/// The setter raises the specified flag on every assignment, zero included. The getter
		/// returns the stored value whatever the flag says.
		/// </summary>
		public int myRank
		{
            get { return __pbn__myRank; }
            set { has__pbn__myRank = true; __pbn__myRank = value; }
        }
        /// <summary>
        /// False on a new instance and after ResetmyRank. True after any assignment, whether by a
        /// caller or by Decode on reading tag 8.
        /// </summary>
        public bool myRankSpecified
        {
            get { return has__pbn__myRank; }
        }
		/// <summary>
		/// Lowers only the flag. The stored value is left as it is, so the myRank getter still
		/// returns it and Encode, which tests the value rather than the flag, still writes it when
		/// it is nonzero.
		/// </summary>
		public void ResetmyRank(){ has__pbn__myRank = false; }
		/// <summary>
		/// Writes field 1 first, then one field-2 record per list entry in list order. With a zero
		/// rank and an empty list nothing at all is written, which a reader decodes as rank 0 and
		/// no rankings.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// Emission depends on the value, not on myRankSpecified. A rank explicitly set to 0 is
			// omitted, and the receiving Decode then leaves its own myRank and flag untouched.
			if(myRank!=0)
			{
				// Tag 8 is (field 1 << 3) | wire type 0 (varint), following the standard protobuf
				// tag layout.
				writer.WriteTag(8);
				// A negative rank is written as a sign-extended 64-bit varint and takes 10 bytes.
				// A value such as 150 takes 2 bytes.
				writer.WriteInt32(myRank);
			}
			// Each element produces its own tag and nested record, so a list of three entries
			// yields three field-2 records in the same order. Decode appends them back in that
			// order.
			for (int i=0;i<this.rankings.Count;i++)
			{
				// Tag 18 is (field 2 << 3) | wire type 2 (length-delimited), which tells a reader
				// to expect a nested message.
				writer.WriteTag(18);
				// Copying the element into a variable declared inside the loop body gives each
				// callback its own reference. Without the copy, a callback would read rankings[i]
				// through the shared loop counter i.
				DRankingInfo itor=rankings[i];
				writer.WriteMessage((msrw) =>
				{
					// For a null entry the tag has already been written, and the callback adds no
					// fields. The record therefore carries no DRankingInfo data.
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		/// <summary>
		/// Reads fields until ReadTag returns 0, which Google.Protobuf does at the end of the input
		/// or the current limit. The whole remaining stream is therefore treated as this message.
		/// Field order on the wire does not matter, because each tag is dispatched on its own.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			// Clearing first stops a reused instance from appending new entries to ones left from
			// an earlier decode. myRank is not reset, so if the input lacks tag 8, the previous
			// rank and its flag survive.
			this.rankings.Clear();
			uint tag;
			// The assignment inside the condition both fetches the next tag and tests it for end
			// of input, so the switch never sees tag 0.
			while((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				// Goes through the setter, so the specified flag is raised. If field 1 appears
				// twice, for example with 5 and then 7, the later read wins and myRank ends as 7.
				case 8:
					this.myRank = reader.ReadInt32();
					break;
				// Each tag-18 occurrence appends exactly one entry. Three occurrences give a list
				// of three, in arrival order, matching what Encode wrote.
				case 18:
					// Initialised to null because it is assigned only inside the callback. If that
					// callback does not run, null is added to the list.
					DRankingInfo rankings_item=null;
					// The callback receives the reader for the nested bytes. A fresh DRankingInfo
					// is created per record, so entries never share state.
					reader.ReadMessage((msgr)=>{
						rankings_item=new DRankingInfo();
						rankings_item.Decode(msgr);
					});
					rankings.Add(rankings_item);
					break;
				// Any other tag, including the right field number with a different wire type, is
				// skipped rather than misread. For example, field 1 sent length-delimited arrives
				// as tag 10 rather than 8 and is discarded here with its payload.
				default:
					// Skips the field whose tag was just read, using that tag's wire type to know
					// how many bytes to pass over. This keeps the loop aligned on the next tag.
					reader.SkipLastField();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Maps numeric message IDs to the MessageBase subclasses that decode them. No fields are kept,
	/// so calls do not affect one another.
	/// </summary>
	public static class MsgParser
	{
		/// <summary>
		/// The stream must be positioned at the start of the message body and must end where the
		/// body ends, because Decode reads until no tag remains. Trailing bytes from another
		/// message would be consumed as fields or skipped. Any exception thrown by Decode
		/// propagates to the caller.
		/// </summary>
		public static MessageBase Parse(int msgid,CodedInputStream ci)
		{
			// Assigned in every case that breaks out of the switch. The default case returns
			// instead, so msg is always definitely assigned when Decode is reached.
			MessageBase msg;
			switch(msgid)
		{
				// IDs are not contiguous. A value that falls between labels, such as 105 between
				// 101 and 112, has no case and returns null.
				case 101:
				msg=new SCMsgFill();
				break;
				case 112:
				msg=new SCLoginResult();
				break;
				case 114:
				msg=new SCCharacterLoginResult();
				break;
				case 116:
				msg=new SCAccountReconnectResult();
				break;
				case 117:
				msg=new SCAccountLoginQueue();
				break;
				case 119:
				msg=new SCChangeHumanImage();
				break;
				case 121:
				msg=new SCChangeName();
				break;
				case 122:
				msg=new SCHumanUpdate();
				break;
				case 124:
				msg=new SCGetPlayerInfo();
				break;
				case 127:
				msg=new SCChangeAvatar();
				break;
				case 155:
				msg=new SCKeyActivate();
				break;
				case 156:
				msg=new SCHumanRecordInit();
				break;
				case 157:
				msg=new SCHumanRecordUpdate();
				break;
				case 160:
				msg=new SCSaveClientSet();
				break;
				case 163:
				msg=new SCPushTopics();
				break;
				case 165:
				msg=new SCObtainFacebookReward();
				break;
				case 167:
				msg=new SCCanBuyVip();
				break;
				case 169:
				msg=new SCObtainVipDailyReward();
				break;
				case 170:
				msg=new SCGameRate();
				break;
				case 172:
				msg=new SCKickPlayer();
				break;
				case 174:
				msg=new SCWatchVideoAdver();
				break;
				case 175:
				msg=new SCInviteInfoMsg();
				break;
				case 177:
				msg=new SCGetInviteReward();
				break;
				case 178:
				msg=new SCInvitePushMsg();
				break;
				case 180:
				msg=new SCObtainVideoAdverBoxReward();
				break;
				case 182:
				msg=new SCWatchVideoAdverStart();
				break;
				case 184:
				msg=new SCReportChat();
				break;
				case 186:
				msg=new SCWatchAdverRewardStart();
				break;
				case 188:
				msg=new SCWatchAdverReward();
				break;
				case 189:
				msg=new SCHumanAdinfoUpdate();
				break;
				case 190:
				msg=new SCHumanBaninfoUpdate();
				break;
				case 192:
				msg=new SCRewardRecord();
				break;
				case 195:
				msg=new SCUseGiftCode();
				break;
				case 198:
				msg=new SCPushClientReload();
				break;
				case 200:
				msg=new SCDeleteAccount();
				break;
				case 202:
				msg=new SCGetBirthday();
				break;
				case 204:
				msg=new SCSetBirthday();
				break;
				// The labels jump from 204 to 1101, so every ID in that gap is treated as unknown.
				case 1101:
				msg=new SCInform();
				break;
				case 1102:
				msg=new SCBonusInfo();
				break;
				case 1103:
				msg=new SCKick();
				break;
				case 1104:
				msg=new SCSystemError();
				break;
				case 1105:
				msg=new SCSessionId();
				break;
				case 1106:
				msg=new SCReconnectResult();
				break;
				case 1108:
				msg=new SCGameError();
				break;
				case 1110:
				msg=new SCPing();
				break;
				case 1111:
				msg=new SCInitFinish();
				break;
				case 1112:
				msg=new SCNeedPushBattleMsg();
				break;
				case 1113:
				msg=new SCGameFunctionClosedMsg();
				break;
				case 1114:
				msg=new SCGameSwitchList();
				break;
				case 1116:
				msg=new SCInformMsg();
				break;
				case 1118:
				msg=new SCClearBossReward();
				break;
				case 1119:
				msg=new SCHumanBuffInit();
				break;
				case 1120:
				msg=new SCHumanBuffUpdate();
				break;
				case 1122:
				msg=new SCHandshake();
				break;
				case 1123:
				msg=new SCAbTestInit();
				break;
				case 1124:
				msg=new SCMopubAdInit();
				break;
				case 1125:
				msg=new SCShow37SdkButton();
				break;
				case 1126:
				msg=new SCHeroConfInfo();
				break;
				case 1302:
				msg=new SCSummonInfo();
				break;
				case 1304:
				msg=new SCSummonHero();
				break;
				case 1306:
				msg=new SCSummonOpenSignBox();
				break;
				case 1308:
				msg=new SCSummonInfoNew();
				break;
				case 1310:
				msg=new SCSummonHeroNew();
				break;
				case 1312:
				msg=new SCSummonOptionalHero();
				break;
				case 1314:
				msg=new SCExchangeHeroData();
				break;
				case 1315:
				msg=new SCExchangeHeroInitData();
				break;
				case 1316:
				msg=new SCExchangeHeroUpdate();
				break;
				case 1318:
				msg=new SCGemSummonInit();
				break;
				case 1319:
				msg=new SCGemSummonUpdate();
				break;
				case 1321:
				msg=new SCGemSummon();
				break;
				case 1401:
				msg=new SCItemInit();
				break;
				case 1402:
				msg=new SCItemChange();
				break;
				case 1404:
				msg=new SCItemUse();
				break;
				case 1405:
				msg=new SCTeamItemInit();
				break;
				case 1407:
				msg=new SCTeamItemEdit();
				break;
				case 1408:
				msg=new SCUseItemResChange();
				break;
				case 1501:
				msg=new SCHeroInit();
				break;
				case 1502:
				msg=new SCHeroUpdate();
				break;
				case 1504:
				msg=new SCSaveHeroTeam();
				break;
				case 1506:
				msg=new SCSaveDefendHeroTeam();
				break;
				case 1508:
				msg=new SCHeroUpgrade();
				break;
				case 1510:
				msg=new SCHeroUpgradeRank();
				break;
				case 1512:
				msg=new SCHeroLock();
				break;
				case 1514:
				msg=new SCBuyHeroBag();
				break;
				case 1516:
				msg=new SCSaveHeroTeamNew();
				break;
				case 1518:
				msg=new SCSaveHeroTeamCancel();
				break;
				case 1520:
				msg=new SCLearnTalent();
				break;
				case 1522:
				msg=new SCResolveHero();
				break;
				case 1524:
				msg=new SCResetHeroTalent();
				break;
				case 1526:
				msg=new SCHeroDispatch();
				break;
				case 1528:
				msg=new SCTakeDispatchReward();
				break;
				case 1531:
				msg=new SCDispatchHeroForTask();
				break;
				case 1532:
				msg=new SCChangeDispatchLevel();
				break;
				case 1534:
				msg=new SCHeroGrowUp();
				break;
				case 1536:
				msg=new SCHeroInherit();
				break;
				case 1538:
				msg=new SCHeroBreak();
				break;
				case 1539:
				msg=new SCHeroBreakTask();
				break;
				case 1541:
				msg=new SCHeroBreakUpgrade();
				break;
				case 1542:
				msg=new SCHeroBreakFuncNotice();
				break;
				case 1544:
				msg=new SCTakeAllDispatchReward();
				break;
				case 1602:
				msg=new SCPvpBattle();
				break;
				case 1604:
				msg=new SCPvpMatch();
				break;
				case 1605:
				msg=new SCPvpMatchResult();
				break;
				case 1607:
				msg=new SCPvpRematch();
				break;
				case 1609:
				msg=new SCPvpRebattle();
				break;
				case 1610:
				msg=new SCStageLevelInfoInit();
				break;
				case 1612:
				msg=new SCStageLevelBattle();
				break;
				case 1614:
				msg=new SCObtainChapterBoxReward();
				break;
				case 1616:
				msg=new SCSweepStageLevel();
				break;
				case 1621:
				msg=new SCBattleResult();
				break;
				case 1624:
				msg=new SCBattleLogInit();
				break;
				case 1626:
				msg=new SCResurrectBattle();
				break;
				case 1630:
				msg=new SCBattleLogUpdate();
				break;
				case 1632:
				msg=new SCGetBattleLog();
				break;
				case 1640:
				msg=new SCPvpBattleBoxUpdate();
				break;
				case 1642:
				msg=new SCOpenPvpBattleBox();
				break;
				case 1650:
				msg=new SCLastbattleTeam();
				break;
				case 1661:
				msg=new SCLeagueBossBattle();
				break;
				case 1666:
				msg=new SCUseBattleEnergy();
				break;
				case 1670:
				msg=new SCSweepActivityStageLevel();
				break;
				case 1680:
				msg=new SCBattleValidate();
				break;
				case 1681:
				msg=new SCBattleValidateResult();
				break;
				case 1685:
				msg=new SCBattleReport();
				break;
				case 1701:
				msg=new SCMissionInit();
				break;
				case 1702:
				msg=new SCMissionActive();
				break;
				case 1703:
				msg=new SCMissionUpdate();
				break;
				case 1705:
				msg=new SCMissionComplete();
				break;
				case 1706:
				msg=new SCBoxMissionInit();
				break;
				case 1708:
				msg=new SCBoxMissionUpdate();
				break;
				case 1710:
				msg=new SCBoxMissionComplete();
				break;
				case 1712:
				msg=new SCBoxMissionRefreshNow();
				break;
				case 1801:
				msg=new SCTroopInit();
				break;
				case 1802:
				msg=new SCTroopUpdate();
				break;
				case 1804:
				msg=new SCTroopUpgrade();
				break;
				case 1806:
				msg=new SCTroopLock();
				break;
				case 1808:
				msg=new SCTroopGradeUp();
				break;
				case 1810:
				msg=new SCTroopTransform();
				break;
				case 1902:
				msg=new SCGainRanking();
				break;
				case 2002:
				msg=new SCExchangeResourcesResult();
				break;
				case 2004:
				msg=new SCFuncNeedResource();
				break;
				case 2101:
				msg=new SCLeagueInit();
				break;
				case 2102:
				msg=new SCLeagueUpdate();
				break;
				case 2104:
				msg=new SCLeagueSearch();
				break;
				case 2106:
				msg=new SCCreateLeague();
				break;
				case 2108:
				msg=new SCLeagueRequest();
				break;
				case 2110:
				msg=new SCLeagueRequestAccept();
				break;
				case 2112:
				msg=new SCLeagueRequestReject();
				break;
				case 2114:
				msg=new SCLeagueLeave();
				break;
				case 2116:
				msg=new SCLeagueKick();
				break;
				case 2118:
				msg=new SCLeagueChangeRank();
				break;
				case 2120:
				msg=new SCLeagueDismiss();
				break;
				case 2122:
				msg=new SCLeagueChangeSetting();
				break;
				case 2123:
				msg=new SCLeagueNotice();
				break;
				case 2125:
				msg=new SCLeagueChangeLabel();
				break;
				case 2127:
				msg=new SCGetLeagueInfo();
				break;
				case 2129:
				msg=new SCCanRequest();
				break;
				case 2131:
				msg=new SCLeagueBossInfo();
				break;
				case 2132:
				msg=new SCLeagueBossResultMsg();
				break;
				case 2134:
				msg=new SCRecommendLeague();
				break;
				case 2202:
				msg=new SCGainChatMessage();
				break;
				case 2204:
				msg=new SCSendChatMessage();
				break;
				case 2207:
				msg=new SCBlackList();
				break;
				case 2210:
				msg=new SCGainRoomListMessage();
				break;
				case 2302:
				msg=new SCGainMailMessage();
				break;
				case 2304:
				msg=new SCModifyMailStateMessage();
				break;
				case 2306:
				msg=new SCReceivingAwardsMessage();
				break;
				case 2307:
				msg=new SCNewMailNotifyMessage();
				break;
				case 2309:
				msg=new SCGainOperatorMailMessage();
				break;
				case 2311:
				msg=new SCNoticeIdList();
				break;
				case 2312:
				msg=new SCNoticeIdNew();
				break;
				case 2314:
				msg=new SCGetNotices();
				break;
				case 2402:
				msg=new SCBuyShopItemResult();
				break;
				case 2404:
				msg=new SCUserShopInfo();
				break;
				case 2405:
				msg=new SCUserShopDiamondGiftbagUpdate();
				break;
				case 2407:
				msg=new SCBuyDiamondGiftbag();
				break;
				case 2408:
				msg=new SCGiftInit();
				break;
				case 2409:
				msg=new SCGiftUpdate();
				break;
				case 2410:
				msg=new SCAvatarGiftUpdate();
				break;
				case 2412:
				msg=new SCBuyAvatarGift();
				break;
				case 2414:
				msg=new SCBuyNoRechargeGift();
				break;
				case 2415:
				msg=new SCGiftWillOpenInit();
				break;
				case 2416:
				msg=new SCFirstPayGiftUpdate();
				break;
				case 2418:
				msg=new SCObtainFirstPayGift();
				break;
				case 2420:
				msg=new SCBuy4Voucher();
				break;
				case 2502:
				msg=new SCRequestOrderId();
				break;
				case 2504:
				msg=new SCRechargePackageList();
				break;
				case 2505:
				msg=new SCRechargeSuccess();
				break;
				case 2506:
				msg=new SCRechargeSuccessVipAndGift();
				break;
				case 2508:
				msg=new SCIsMeetKarmaPay();
				break;
				case 2601:
				msg=new SCActivityBarrierInit();
				break;
				case 2602:
				msg=new SCActivityBarrierAdd();
				break;
				case 2603:
				msg=new SCActivityBarrierDel();
				break;
				case 2605:
				msg=new SCClearActivityNewStatus();
				break;
				case 2607:
				msg=new SCStageLevelActivityBattle();
				break;
				case 2608:
				msg=new SCActivityBarrierUpdate();
				break;
				case 2609:
				msg=new SCTeamUpdate();
				break;
				case 2611:
				msg=new SCSaveTeam();
				break;
				case 2613:
				msg=new SCMonthBattle();
				break;
				case 2615:
				msg=new SCAllPassReward();
				break;
				case 2617:
				msg=new SCMonthRanking();
				break;
				case 2619:
				msg=new SCClearAllActivityNewStatus();
				break;
				case 2621:
				msg=new SCMyMonthRanking();
				break;
				case 2622:
				msg=new SCMonthReward();
				break;
				case 2624:
				msg=new SCObtainMonthReward();
				break;
				case 2625:
				msg=new SCHeroRecordUpdate();
				break;
				case 2627:
				msg=new SCBabelTowerMainInfo();
				break;
				case 2630:
				msg=new SCBabelSelectBuff();
				break;
				case 2632:
				msg=new SCBabelRankInfo();
				break;
				case 2634:
				msg=new SCSendSettlementUI();
				break;
				case 2636:
				msg=new SCRankReward();
				break;
				case 2638:
				msg=new SCBabelBattleStart();
				break;
				case 2639:
				msg=new SCTowerBuff();
				break;
				case 2651:
				msg=new SCBeginnerQuestBattle();
				break;
				case 2653:
				msg=new SCWorldBossBattleStart();
				break;
				case 2655:
				msg=new SCWorldBossMainInfo();
				break;
				case 2657:
				msg=new SCGetWorldBossGlobalDamage();
				break;
				case 2658:
				msg=new SCWorldBossSettlement();
				break;
				case 2660:
				msg=new SCWorldBossRankInfo();
				break;
				case 2661:
				msg=new SCSendWorldBossCountReward();
				break;
				case 2663:
				msg=new SCCollectWorldBossReward();
				break;
				case 2664:
				msg=new SCWorldBossEnergyUpdate();
				break;
				case 2666:
				msg=new SCWorldBossLeagueRankInfo();
				break;
				case 2671:
				msg=new SCNewPveTakeBox();
				break;
				case 2673:
				msg=new SCNewPveBattleStart();
				break;
				case 2674:
				msg=new SCPassSpecialLevelReward();
				break;
				case 2675:
				msg=new SCHeroRecordCountUpdate();
				break;
				case 2677:
				msg=new SCGetAllianceScore();
				break;
				case 2679:
				msg=new SCAllianceQuestRanking();
				break;
				case 2681:
				msg=new SCSelfLeagueRank();
				break;
				case 2683:
				msg=new SCObtainAllianceQuestReward();
				break;
				case 2685:
				msg=new SCAllianceQuestBattle();
				break;
				case 2687:
				msg=new SCAllianceQuestAllPass();
				break;
				case 2688:
				msg=new SCAllianceQuestReward();
				break;
				case 2701:
				msg=new SCCalendarGiftInit();
				break;
				case 2702:
				msg=new SCCalendarGiftUpdate();
				break;
				case 2703:
				msg=new SCActivityClose();
				break;
				case 2704:
				msg=new SCActivityTarotInit();
				break;
				case 2705:
				msg=new SCActivityTarotUpdate();
				break;
				case 2707:
				msg=new SCActivityTarotSelectPool();
				break;
				case 2709:
				msg=new SCActivityTarotStart();
				break;
				case 2711:
				msg=new SCActivityTarotOpen();
				break;
				case 2714:
				msg=new SCActivityBattlepassInit();
				break;
				case 2715:
				msg=new SCActivityBattlepassUpdate();
				break;
				case 2716:
				msg=new SCActivityBattlepassQuestUpdate();
				break;
				case 2718:
				msg=new SCActivityBattlepassGainQuestReward();
				break;
				case 2720:
				msg=new SCActivityBattlepassGainStoreExp();
				break;
				case 2722:
				msg=new SCActivityBattlepassGainLevelReward();
				break;
				case 2724:
				msg=new SCActivityBattlepassBuyLevelExp();
				break;
				case 2725:
				msg=new SCSyncChapterInfo();
				break;
				case 2730:
				msg=new SCCustomPackageInit();
				break;
				case 2731:
				msg=new SCCustomPackageUpdate();
				break;
				case 2733:
				msg=new SCChoosePackage();
				break;
				case 2735:
				msg=new SCValhallaBoonInfo();
				break;
				case 2736:
				msg=new SCValhallaBoonUpdate();
				break;
				case 2738:
				msg=new SCValhallaPuzzleReward();
				break;
				case 2750:
				msg=new SCGveActivityInfo();
				break;
				case 2752:
				msg=new SCGevLeagueRankInfo();
				break;
				case 2754:
				msg=new SCGveGlobalRankInfo();
				break;
				case 2756:
				msg=new SCGveGetReward();
				break;
				case 2759:
				msg=new SCGveDeleteLeagueTask();
				break;
				case 2761:
				msg=new SCGevDeleteHumanTask();
				break;
				case 2763:
				msg=new SCGevCommmitHumanTask();
				break;
				case 2765:
				msg=new SCGevHumanReward();
				break;
				case 2767:
				msg=new SCGevLeagueReward();
				break;
				case 2768:
				msg=new SCLeagueRankReward();
				break;
				case 2769:
				msg=new SCGveUpdateActivityInfo();
				break;
				case 2771:
				msg=new SCGveEnergyUpdate();
				break;
				case 2776:
				msg=new SCNewBattlepassInfos();
				break;
				case 2778:
				msg=new SCNewBattlepassBuyStep();
				break;
				case 2780:
				msg=new SCNewBattlepassReward();
				break;
				case 2781:
				msg=new SCNewBattlepassEndReward();
				break;
				case 2902:
				msg=new SCNewBabelTowerMainInfo();
				break;
				case 2905:
				msg=new SCNewBabelSelectBuff();
				break;
				case 2907:
				msg=new SCNewBabelRankInfo();
				break;
				case 2908:
				msg=new SCNewSendSettlementUI();
				break;
				case 2910:
				msg=new SCNewRankReward();
				break;
				case 2912:
				msg=new SCNewBabelBattleStart();
				break;
				case 2913:
				msg=new SCNewTowerBuff();
				break;
				case 3202:
				msg=new SCZChatGainMessage();
				break;
				case 3204:
				msg=new SCZChatSendMessage();
				break;
				case 3207:
				msg=new SCZChatBlackList();
				break;
				case 3210:
				msg=new SCZChatGainRoomListMessage();
				break;
				case 3212:
				msg=new SCZChatLoginResult();
				break;
				case 3213:
				msg=new SCZChatChangeChatRoom();
				break;
				case 3301:
				msg=new SCRaidContestInit();
				break;
				case 3302:
				msg=new SCRaidContestUpdate();
				break;
				case 3303:
				msg=new SCRaidContestLogUpdate();
				break;
				case 3305:
				msg=new SCRaidContestSignUpResult();
				break;
				case 3307:
				msg=new SCRaidContestMatchResult();
				break;
				case 3309:
				msg=new SCRaidContestBattle();
				break;
				case 3311:
				msg=new SCRaidContestBuyFailure();
				break;
				case 3312:
				msg=new SCRaidContestGainRankReward();
				break;
				case 3332:
				msg=new SCRaidContestRanking();
				break;
				case 3333:
				msg=new SCRaceBalanceInit();
				break;
				case 3334:
				msg=new SCRaceBalanceUpdate();
				break;
				case 3335:
				msg=new SCRaceBalanceLogUpdate();
				break;
				case 3337:
				msg=new SCRaceBalanceSignUpResult();
				break;
				case 3339:
				msg=new SCRaceBalanceMatchResult();
				break;
				case 3341:
				msg=new SCRaceBalanceBattle();
				break;
				case 3343:
				msg=new SCRaceBalanceBuyFailure();
				break;
				case 3344:
				msg=new SCRaceBalanceGainRankReward();
				break;
				case 3347:
				msg=new SCRaceBalanceRanking();
				break;
				case 3349:
				msg=new SCBalanceTakeBox();
				break;
				case 3351:
				msg=new SCRaidContestBattleInfo();
				break;
				case 3353:
				msg=new SCRaidContestBattleGiveUp();
				break;
				case 3402:
				msg=new SCChampionshipInfo();
				break;
				case 3405:
				msg=new SCChampionshipScoreReward();
				break;
				case 3406:
				msg=new SCChampionshipRankReward();
				break;
				case 3407:
				msg=new SCChampionshipActInfo();
				break;
				case 3409:
				msg=new SCChampionshipRanking();
				break;
				// No label lies between 3409 and 5001, so any ID in that range returns null.
				case 5001:
				msg=new SCBuildingInfoStart();
				break;
				case 5002:
				msg=new SCBuildingInfoEnd();
				break;
				case 5004:
				msg=new SCBuyBuildingResult();
				break;
				case 5006:
				msg=new SCUpgradeBuildingResult();
				break;
				case 5009:
				msg=new SCRemoveBuildingWorker();
				break;
				case 5011:
				msg=new SCBuildingCurrencyChanged();
				break;
				case 5012:
				msg=new SCCommonBuilding();
				break;
				case 5013:
				msg=new SCBuildingQueue();
				break;
				case 5014:
				msg=new SCBuildingWorker();
				break;
				case 5016:
				msg=new SCBuildingRelocate();
				break;
				case 5017:
				msg=new SCBuildingCraft();
				break;
				case 5021:
				msg=new SCCancelCraftResearchResult();
				break;
				case 5022:
				msg=new SCCraftResearchComplete();
				break;
				case 5025:
				msg=new SCCraftAddItem();
				break;
				case 5028:
				msg=new SCCraftCancelBuild();
				break;
				case 5029:
				msg=new SCBuildingTrain();
				break;
				case 5033:
				msg=new SCCancelTrainResearchResult();
				break;
				case 5034:
				msg=new SCTrainResearchComplete();
				break;
				case 5037:
				msg=new SCTrainAddHero();
				break;
				case 5040:
				msg=new SCTrainCancelBuild();
				break;
				case 5041:
				msg=new SCBuildingTimer();
				break;
				case 5042:
				msg=new SCBuildingResource();
				break;
				case 5043:
				msg=new SCBuildingWatchTower();
				break;
				case 5044:
				msg=new SCCompleteBuildingWorker();
				break;
				case 5045:
				msg=new SCTrainDrawHero();
				break;
				case 5046:
				msg=new SCCraftDrawItem();
				break;
				case 5048:
				msg=new SCTrainDrawResearchItem();
				break;
				case 5050:
				msg=new SCCraftDrawResearchItem();
				break;
				case 5051:
				msg=new SCBuildingFurnace();
				break;
				case 5055:
				msg=new SCCancelFurnaceResearchResult();
				break;
				case 5056:
				msg=new SCFurnaceResearchComplete();
				break;
				case 5059:
				msg=new SCFurnaceAddEquipment();
				break;
				case 5062:
				msg=new SCFurnaceCancelBuild();
				break;
				case 5063:
				msg=new SCFurnaceDrawEquipment();
				break;
				case 5065:
				msg=new SCFurnaceDrawResearchItem();
				break;
				case 5066:
				msg=new SCBackupBuildingInit();
				break;
				case 5067:
				msg=new SCBackupBuildingUpdate();
				break;
				case 5069:
				msg=new SCConvertBuildingResult();
				break;
				case 5071:
				msg=new SCBuildingSmelter();
				break;
				case 5077:
				msg=new SCSmelterDrawItem();
				break;
				// This label sits after 5077, out of numeric order. Case order has no effect on
				// which label matches, and C# rejects duplicate labels, so each ID still selects
				// exactly one type.
				case 5075:
				msg=new SCSmlterAlkashardsComp();
				break;
				case 5078:
				msg=new SCSmlterChangeCount();
				break;
				case 5080:
				msg=new SCSmlterAlkashardsCompOpt();
				break;
				case 5081:
				msg=new SCSmelterBuildingTimer();
				break;
				case 5083:
				msg=new SCBuyExtraAlkashards();
				break;
				case 5201:
				msg=new SCLeagueWarInit();
				break;
				case 5202:
				msg=new SCLeagueWarUpdate();
				break;
				case 5203:
				msg=new SCAddWarLog();
				break;
				case 5204:
				msg=new SCUpdateWarGrid();
				break;
				case 5205:
				msg=new SCDeleteWarGrid();
				break;
				case 5207:
				msg=new SCSetJoinWar();
				break;
				case 5209:
				msg=new SCLockTarget();
				break;
				case 5211:
				msg=new SCAttackTarget();
				break;
				case 5212:
				msg=new SCAttackTargetMovie();
				break;
				case 5214:
				msg=new SCLeagueWarBattle();
				break;
				case 5215:
				msg=new SCLeagueWarReward();
				break;
				case 5217:
				msg=new SCCanAttackTarget();
				break;
				case 5219:
				msg=new SCObtainCountReward();
				break;
				case 5221:
				msg=new SCReleaseLock();
				break;
				case 5223:
				msg=new SCObtainChestReward();
				break;
				case 5401:
				msg=new SCEquipmentInit();
				break;
				case 5402:
				msg=new SCEquipmentUpdate();
				break;
				case 5404:
				msg=new SCEquipmentLevelUp();
				break;
				case 5406:
				msg=new SCEquipmentUpgrade();
				break;
				case 5408:
				msg=new SCEquipmentLock();
				break;
				case 5502:
				msg=new SCNewPlayerBattle();
				break;
				case 5504:
				msg=new SCComleteNewGuide();
				break;
				case 5601:
				msg=new SCDoubleRewardInit();
				break;
				case 5602:
				msg=new SCDoubleRewardUpdate();
				break;
				case 6001:
				msg=new SCMineInit();
				break;
				case 6002:
				msg=new SCMineUpdate();
				break;
				case 6004:
				msg=new SCObtainCarReward();
				break;
				case 6006:
				msg=new SCMineInfos();
				break;
				case 6008:
				msg=new SCMineMatch();
				break;
				case 6010:
				msg=new SCMineBattle();
				break;
				case 6011:
				msg=new SCMineInfoUpdate();
				break;
				case 6014:
				msg=new SCMineView();
				break;
				case 6016:
				msg=new SCUseRecoverItem();
				break;
				case 6017:
				msg=new SCNewMineApear();
				break;
				case 6019:
				msg=new SCMineDetailView();
				break;
				case 6022:
				msg=new SCMineRanking();
				break;
				case 6023:
				msg=new SCMyMineRankingCollect();
				break;
				case 6031:
				msg=new SCCallTeamBack();
				break;
				case 6033:
				msg=new SCWatchVideoComplete();
				break;
				case 6035:
				msg=new SCClearNewLog();
				break;
				case 6101:
				msg=new SCSevenDailyInit();
				break;
				case 6102:
				msg=new SCSevenDailyUpdate();
				break;
				case 6104:
				msg=new SCObtainSevenDailyReward();
				break;
				case 6111:
				msg=new SCBeginnerQuestInit();
				break;
				case 6112:
				msg=new SCBeginnerQuestUpdate();
				break;
				case 6115:
				msg=new SCGiftSignInInit();
				break;
				case 6116:
				msg=new SCGiftSignInUpdate();
				break;
				case 6118:
				msg=new SCObtainGiftSignInReward();
				break;
				case 6120:
				msg=new SCGiftChain();
				break;
				case 6121:
				msg=new SCGiftChainUpdate();
				break;
				case 6122:
				msg=new SCSmallGameInit();
				break;
				case 6124:
				msg=new SCSmallGameRecrod();
				break;
				case 6201:
				msg=new SCBattlepassTwoInit();
				break;
				case 6202:
				msg=new SCBattlepassTwoUpdate();
				break;
				case 6203:
				msg=new SCBattlepassTwoQuestUpdate();
				break;
				case 6205:
				msg=new SCBattlepassTwoGainQuestReward();
				break;
				case 6207:
				msg=new SCBattlepassTwoGainStoreExp();
				break;
				case 6209:
				msg=new SCBattlepassTwoGainLevelReward();
				break;
				case 6215:
				msg=new SCGetInfiniteTowerInfoInit();
				break;
				case 6216:
				msg=new SCGetInfiniteTowerInfoUpdate();
				break;
				case 6218:
				msg=new SCObtainStageReward();
				break;
				case 6220:
				msg=new SCSetAssist();
				break;
				case 6222:
				msg=new SCDownAssist();
				break;
				case 6224:
				msg=new SCInfiniteTowerBattleStart();
				break;
				case 6226:
				msg=new SCGetMyInfiniteTowerRank();
				break;
				// Matches the MessageID override of SCGetInfiniteTowerRankInfo above, so this
				// class is built for ID 6228 and decodes the myRank and rankings fields.
				case 6228:
				msg=new SCGetInfiniteTowerRankInfo();
				break;


				// An unmapped ID returns null without calling Decode, so ci is left at the same
				// position. Callers must check for null before using the result.
				default:
				return null;
			}
			// Decode is dispatched on the concrete instance just created, so the field layout of
			// that subclass is what reads the stream.
			msg.Decode(ci);
			// Returned as the base type. A caller that needs the specific fields casts the result
			// or checks its MessageID.
			return msg;
		}
	}
}
