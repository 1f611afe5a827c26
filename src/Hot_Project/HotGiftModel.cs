/*
 * Queues gift tip messages and reads gift rewards and gift listings out of the ConfSell and
 * ConfDrops config tables. CheckAddMessageTip looks up the live gift in GiftModel and builds a
 * message id from its ConfSell subtype fields. It then adds the tip to MessageQueueManager unless
 * that id is already queued. GetGiftDropFromLocal chains a ConfSell row into GetDropInfoFromLocal,
 * which turns a ConfDrops row into a DDropInfo. The two list methods filter GiftModel collections
 * by type, subtype and subtype2 and return sorted results.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using msg;

namespace Hot_Project
{
	/// <summary>
	/// Integer gift type codes used as case labels in CheckAddMessageTip.
	/// </summary>
	public class HotGiftType
	{
		public const int NewAllianceGift = 1902;

		public const int SevenGearGift = 2301;

		public const int OneStepNewGift = 2401;

		public const int PageSignGift = 2501;

		public const int GeneraldutyUniteGift = 2601;

		public const int BattlePassTwoGift = 1503;

		public const int BattlePassTwoOverExpGift = 1504;

		public const int RollingGift = 3001;
		
		public const int RollingTileGift = 3501;
		
		public const int BirthdayGift = 4501;

		public const int NewPageSignGift = 4601;

		public const int RegressionGift = 5001;

		public const int AllianceRollingGift = 5501;
	}

	public class HotGiftModel
	{
		// 限时礼包类型,新增类别请添加在这里
		public static List<int> SpecialGiftTypes = new List<int> { 2401, 2501, 2301, 2601, 3001, 3501, 4601, 5001, 5501 };
		/// <summary>
		/// Dispatches on giftType; any type without a case does nothing. Most cases derive the id
		/// as (base + subtype) * 100 + subtype2, each with its own base from 10100 to 11000. For
		/// example, a OneStepNewGift with subtype 3 and subtype2 5 gets (10100 + 3) * 100 + 5 =
		/// 1010305. The gift sn is passed as the message payload.
		/// </summary>
		public static void CheckAddMessageTip (int giftType, int giftSn)
		{			
			DGiftInfo data = null;
			switch (giftType) {
			case HotGiftType.OneStepNewGift://新手礼包
				// Returns silently when GiftModel holds no gift for this sn.
				data = Singleton<GiftModel>.Instance.GetGift (giftSn);
				if (data == null) {
					return;
				}
				var sell = ConfSell.Get (data.sn);
				// Uses the ConfSell row of the gift's own sn, so gifts sharing subtype and
				// subtype2 map to the same message id.
				var oneStepNewMessageId = (10100 + sell.subtype) * 100 + sell.subtype2;
				// Skipping an id that is already queued keeps one tip per subtype pair, not one
				// per gift.
				if (Singleton<MessageQueueManager>.Instance.IsContainKey (oneStepNewMessageId))
					return;
				Singleton<MessageQueueManager>.Instance.AddMessage (oneStepNewMessageId, false, new object[] {
					giftSn
				});
				break;
			case HotGiftType.NewAllianceGift://公会礼包
				// Queued with a fixed id and no payload, and neither the gift nor the queue is
				// checked first.
				Singleton<MessageQueueManager>.Instance.AddMessage (221, false, null);
				break;
			case HotGiftType.PageSignGift://签到特供礼包
				data = Singleton<GiftModel>.Instance.GetGift (giftSn);
				if (data == null) {
					return;
				}                     
				var sell2 = ConfSell.Get (data.sn);
				var newPageSignMesId = (10200 + sell2.subtype) * 100 + sell2.subtype2;
				if (Singleton<MessageQueueManager>.Instance.IsContainKey (newPageSignMesId))
					return;
				Singleton<MessageQueueManager>.Instance.AddMessage (newPageSignMesId, false, new object[] {
					giftSn
				});
				break;
			case HotGiftType.SevenGearGift: //七档通用礼包
				data = Singleton<GiftModel>.Instance.GetGift (giftSn);
				if (data == null) {
					return;
				}                     
				var sell3 = ConfSell.Get (data.sn);
				var sevenGearMessageId = (10300 + sell3.subtype) * 100 + sell3.subtype2;
				if (Singleton<MessageQueueManager>.Instance.IsContainKey (sevenGearMessageId))
					return;
				Singleton<MessageQueueManager>.Instance.AddMessage (sevenGearMessageId, false, new object[] {
					giftSn
				});
				break;
			// This type code has no HotGiftType constant. The tip is queued only while
			// AllianceCalendarGift is true.
			case 1903://公会每日通用礼包
				if (!HotSingleton < HotApplicationModel >.Instance.AllianceCalendarGift) {
					return;
				}
				Singleton<MessageQueueManager>.Instance.AddMessage (225, false, null);
				break;
			case HotGiftType.GeneraldutyUniteGift://通用礼包
				data = Singleton<GiftModel>.Instance.GetGift (giftSn);
				if (data == null) {
					return;
				}                     
				var sell4 = ConfSell.Get (data.sn);
				var generaldutyUniteGiftMesId = (10400 + sell4.subtype) * 100 + sell4.subtype2;
				if (Singleton<MessageQueueManager>.Instance.IsContainKey (generaldutyUniteGiftMesId))
					return;
				Singleton<MessageQueueManager>.Instance.AddMessage (generaldutyUniteGiftMesId, false, new object[] {
					giftSn
				});
				break;
			case HotGiftType.RollingGift://滚动礼包
				{
					// The switch is checked before the gift lookup, so a disabled switch returns
					// even for a known gift.
					if (!HotSingleton < HotApplicationModel >.Instance.RollingGift) {
						return;
					}
					data = Singleton<GiftModel>.Instance.GetGift(giftSn);
					if (data == null) {
						return;
					}
					var rollingSell = ConfSell.Get(data.sn);
					var rollingGiftMesId = (10600 + rollingSell.subtype) * 100 + rollingSell.subtype2;
					if (Singleton<MessageQueueManager>.Instance.IsContainKey(rollingGiftMesId))
						return;
					Singleton<MessageQueueManager>.Instance.AddMessage(rollingGiftMesId, false, new object[] {
					giftSn
						});
				}
				break;
			case HotGiftType.RollingTileGift://周末滚动礼包
				{
					if (!HotSingleton < HotApplicationModel >.Instance.RollingTileGift) {
						return;
					}
					data = Singleton<GiftModel>.Instance.GetGift(giftSn);
					if (data == null) {
						return;
					}
					var rollingSell = ConfSell.Get(data.sn);
					var rollingGiftMesId = (10700 + rollingSell.subtype) * 100 + rollingSell.subtype2;
					if (Singleton<MessageQueueManager>.Instance.IsContainKey(rollingGiftMesId))
						return;
					Singleton<MessageQueueManager>.Instance.AddMessage(rollingGiftMesId, false, new object[] {
					giftSn
						});
				}
				break;
			case HotGiftType.BirthdayGift://周年庆礼包
				{ 
					// Unlike the rolling cases, this returns when the switch property is true.
					// Message 9 is therefore queued only when "birthdaygift_open" is not "0", and
					// it is not checked against the queue first.
					if (HotSingleton < HotApplicationModel >.Instance.BirthdayGift) {
						return;
					}
					Singleton<MessageQueueManager>.Instance.AddMessage (9, false, null);
					break;
				}
			case HotGiftType.NewPageSignGift:
				data = Singleton<GiftModel>.Instance.GetGift(giftSn);
				if (data == null) {
					return;
				}
				var pageSignSell = ConfSell.Get(data.sn);
				var pageSignMessageId = (10800 + pageSignSell.subtype) * 100 + pageSignSell.subtype2;
				if (Singleton<MessageQueueManager>.Instance.IsContainKey(pageSignMessageId))
					return;
				Singleton<MessageQueueManager>.Instance.AddMessage(pageSignMessageId, false, new object[] {
					giftSn
				});
				break;
			case HotGiftType.RegressionGift:
				{
					// Same reversed gate: the tip is built only when RegressionGift is false.
					if (HotSingleton<HotApplicationModel>.Instance.RegressionGift) {
						return;
					}
					data = Singleton<GiftModel>.Instance.GetGift(giftSn);
					if (data == null) {
						return;
					}
					var regressionGiftSell = ConfSell.Get(data.sn);
					var regressionGiftMessageId = (10900 + regressionGiftSell.subtype) * 100 + regressionGiftSell.subtype2;
					if (Singleton<MessageQueueManager>.Instance.IsContainKey(regressionGiftMessageId))
						return;
					Singleton<MessageQueueManager>.Instance.AddMessage(regressionGiftMessageId, false, new object[] {
					giftSn
						});
				}			
				break;
			case HotGiftType.AllianceRollingGift:
				// Gated like the rolling cases: it proceeds only while AllianceRollingGift is
				// true.
				if (!HotSingleton<HotApplicationModel>.Instance.AllianceRollingGift)
				{
					return;
				}
				{
					data = Singleton<GiftModel>.Instance.GetGift(giftSn);
					if (data == null)
					{
						return;
					}
					var confSell = ConfSell.Get(data.sn);
					var allianceRollingGiftId = (11000 + confSell.subtype) * 100 + confSell.subtype2;
					if (Singleton<MessageQueueManager>.Instance.IsContainKey(allianceRollingGiftId))
						return;
					Singleton<MessageQueueManager>.Instance.AddMessage(allianceRollingGiftId, false, new object[]
					{
						giftSn
					});
				}
		break;
			}
		}


		//获得礼包关联的掉落信息，【配置表】中读取数据
		public static DDropInfo GetGiftDropFromLocal (int sn)
		{
			// Stays null when the sn has no ConfSell row or its dropId has no ConfDrops row.
			DDropInfo dDropDesc = null;
			ConfSell confSell = ConfSell.Get (sn);
			if (confSell != null) {
				dDropDesc = GetDropInfoFromLocal (confSell.dropId);
			}
			return dDropDesc;
		}

		//根据掉落Id，获得dropInfo
		public static DDropInfo GetDropInfoFromLocal (int dropId)
		{
			// Builds the reward preview from config alone. Resource fields take the row's max
			// values and are copied only when positive, so zero or negative maxima leave the
			// defaults. Each guaranteed list becomes DBonus entries tagged 2 for items, 3 for
			// heroes, 4 for troops and 5 for avatars. Returns null when the drop id has no row.
			DDropInfo dDropDesc = null;
			ConfDrops confDrop = ConfDrops.Get (dropId);
			if (confDrop != null) {
				dDropDesc = new DDropInfo ();
				if (confDrop.gemMax > 0) {
					dDropDesc.diamond = confDrop.gemMax;
				}

				if (confDrop.exp > 0) {
					dDropDesc.exp = confDrop.exp;
				}

				if (confDrop.foodMax > 0) {
					dDropDesc.food = confDrop.foodMax;
				}

				if (confDrop.ironMax > 0) {
					dDropDesc.iron = confDrop.ironMax;
				}

				if (confDrop.farmerMax > 0) {
					dDropDesc.farmer = confDrop.farmerMax;
				}

				if (confDrop.aetherOreMax > 0) {
					dDropDesc.mine = confDrop.aetherOreMax;
				}

				// Shared by the four loops below, each of which reassigns them.
				int count;
				DBonus bonusItem;
				if (confDrop.sureItem != null) {
					// Amounts are read from itemNum by the same index, so for example sureItem
					// [101, 102] with itemNum [5, 1] adds two type-2 bonuses of 5 and 1.
					count = confDrop.sureItem.Length;
					for (int i = 0; i < count; i++) {
						bonusItem = new DBonus ();
						bonusItem.type = 2;
						bonusItem.amountType = confDrop.sureItem [i];
						bonusItem.amount = confDrop.itemNum [i];
						dDropDesc.bonus.Add (bonusItem);
					}
				}
				if (confDrop.sureHero != null) {
					count = confDrop.sureHero.Length;
					for (int i = 0; i < count; i++) {
						bonusItem = new DBonus ();
						bonusItem.type = 3;
						bonusItem.amountType = confDrop.sureHero [i];
						bonusItem.amount = confDrop.sureHeroNum [i];
						dDropDesc.bonus.Add (bonusItem);
					}
				}
				if (confDrop.sureTroop != null) {
					count = confDrop.sureTroop.Length;
					for (int i = 0; i < count; i++) {
						bonusItem = new DBonus ();
						bonusItem.type = 4;
						bonusItem.amountType = confDrop.sureTroop [i];
						bonusItem.amount = confDrop.sureTroopNum [i];
						dDropDesc.bonus.Add (bonusItem);
					}
				}
				if (confDrop.avatarDrop != null) {
					count = confDrop.avatarDrop.Length;
					for (int i = 0; i < count; i++) {
						bonusItem = new DBonus ();
						bonusItem.type = 5;
						bonusItem.amountType = confDrop.avatarDrop [i];
						// Avatar drops have no count array, so each counts as one.
						bonusItem.amount = 1;
						dDropDesc.bonus.Add (bonusItem);
					}
				}
			}
			return dDropDesc;
		}

		/// <summary>
		/// Scans every gift in GiftModel.giftDict and keeps those whose ConfSell row matches all
		/// three type values. Gifts without a ConfSell row are dropped. Returns an empty list when
		/// the dictionary is null or empty.
		/// </summary>
		public static List<DGiftInfo> GetGiftInfoList (int giftType, int giftSubType, int giftSubType2 = 0)
		{
			var giftInfoList = new List<DGiftInfo> ();
			var giftDict = Singleton<GiftModel>.Instance.giftDict;
			if (giftDict == null || giftDict.Count == 0) {
				return giftInfoList;
			}

			foreach (var keyValuePair in giftDict) {
				var giftSn = keyValuePair.Key;
				var confSell = ConfSell.Get (giftSn);
				if (confSell != null && confSell.type == giftType && confSell.subtype == giftSubType && confSell.subtype2 == giftSubType2) {
					giftInfoList.Add (keyValuePair.Value);
				}
			}

			// Orders ascending by the ConfSell priority, looking each row up again inside the
			// comparer.
			ListUtil.Sort (giftInfoList, (DGiftInfo a, DGiftInfo b) => {
				var confA = ConfSell.Get (a.sn);
				var confB = ConfSell.Get (b.sn);
				return confA.priority.CompareTo (confB.priority);
			});
			return giftInfoList;
		}

		/////根据购买类别得到所有礼包信息 ,已知类型和子类型
		public static List<int> GetShowGiftListBysubtype (int giftType, int subtype, int subtype2 = 0)
		{
			var sns = new List<int> ();
			var giftPlusDic = Singleton<GiftModel>.Instance.giftShowInfosPlusDic;
			if (giftPlusDic != null && giftPlusDic.ContainsKey (giftType)) {
				var giftInfos = giftPlusDic [giftType];
				if (giftInfos != null && giftInfos.Count > 0) {
					for (int i = 0; i < giftInfos.Count; i++) {
						var sn = giftInfos [i];
						var confSell = ConfSell.Get (sn);
						if (confSell != null && confSell.type == giftType && confSell.subtype == subtype && confSell.subtype2 == subtype2) {
							sns.Add (giftInfos [i]);
						}
					}
					ListUtil.Sort (sns, (int a, int b) => {
						return a.CompareTo (b);
					});
				}
				// Returns here even if nothing matched, so giftShowList is consulted only when the
				// dictionary is null or lacks the type key.
				return sns;
			}
			// Fallback source, filtered and sorted the same way as the dictionary entry.
			var showGiftSns = Singleton<GiftModel>.Instance.giftShowList;
			if (showGiftSns != null && showGiftSns.Count > 0) {
				for (int i = 0; i < showGiftSns.Count; i++) {
					var sn = showGiftSns [i];
					var confSell = ConfSell.Get (sn);
					if (confSell != null && confSell.type == giftType && confSell.subtype == subtype && confSell.subtype2 == subtype2) {
						sns.Add (showGiftSns [i]);
					}
				}
				ListUtil.Sort (sns, (int a, int b) => {
					return a.CompareTo (b);
				});
			}
			return sns;
		}
	}
}
