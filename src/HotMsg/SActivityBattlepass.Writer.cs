/*
 * Encodes the same battlepass messages into protobuf wire format, using the tag numbers that the
 * matching Decode switches on. A scalar is written as its tag followed by its value. A nested
 * message is written as its tag followed by WriteMessage, whose lambda calls the child's Encode.
 * Some fields are always written, and others only when they are non-null or nonzero. Repeated
 * message fields emit one tag per element, in list order.
 */
#pragma warning disable CS0169, CS1591, CS8618, CS8625

using Google.Protobuf;

namespace HotMsg {
	public partial class SCActivityBattlepassInit {
		public override void Encode (CodedOutputStream writer) {
			// sn, startTime and endTime are written even when they are zero, unlike the scalars of
			// DActivityBattlepass.
			writer.WriteTag (8u);
			writer.WriteInt32 (this.sn);
			writer.WriteTag (16u);
			writer.WriteInt64 (this.startTime);
			writer.WriteTag (24u);
			writer.WriteInt64 (this.endTime);
			// A null nested message is left out entirely rather than written as an empty body.
			if (this.battlepass is not null) {
				writer.WriteTag (34u);
				writer.WriteMessage (msrw => this.battlepass?.Encode (msrw));
			}
			if (this.battlepassConf is not null) {
				writer.WriteTag (42u);
				writer.WriteMessage (msrw => this.battlepassConf?.Encode (msrw));
			}
		}
	}
	
	public partial class SCActivityBattlepassUpdate {
		public override void Encode (CodedOutputStream writer) {
			if (this.battlepass is not null) {
				writer.WriteTag (10u);
				writer.WriteMessage (msrw => this.battlepass?.Encode (msrw));
			}
			// Each quest entry gets its own tag 18 followed by its encoded body, so the reader's
			// case 18 sees one element per occurrence.
			for (int i = 0; i < this.@add.Count; i++) {
				writer.WriteTag (18u);
				// The element is copied to a local, so the lambda captures that element rather
				// than the shared loop variable i.
				var itor = this.@add[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
			for (int i = 0; i < this.mod.Count; i++) {
				writer.WriteTag (26u);
				var itor = this.mod[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
			// del is always written as one packed field under tag 34 (field 4, wire type 2). The
			// tag is written even when the list is empty.
			writer.WriteTag (34u);
			writer.WriteRepeated (listw => {
				for (int i = 0; i < this.del.Count; i++) {
					var itor = this.del[i];
					listw.WriteInt32 (itor);
				}
			});
			for (int i = 0; i < this.questConfs.Count; i++) {
				writer.WriteTag (42u);
				var itor = this.questConfs[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
		}
	}
	
	public partial class SCActivityBattlepassQuestUpdate {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.questSn);
			writer.WriteTag (16u);
			writer.WriteInt32 (this.process);
		}
	}
	
	public partial class CSActivityBattlepassGainQuestReward {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.questSn);
		}
	}
	
	public partial class SCActivityBattlepassGainQuestReward {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.ret);
		}
	}
	
	public partial class CSActivityBattlepassGainStoreExp {
		/// <summary>
		/// The message has no fields, so nothing is written.
		/// </summary>
		public override void Encode (CodedOutputStream writer) {
		}
	}
	
	public partial class SCActivityBattlepassGainStoreExp {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.ret);
		}
	}
	
	public partial class CSActivityBattlepassGainLevelReward {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.level);
		}
	}
	
	public partial class SCActivityBattlepassGainLevelReward {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.ret);
			// flag and level are compared with 0, not checked through flagSpecified or
			// levelSpecified. A value explicitly set to 0 is therefore omitted, and a fresh
			// receiver reports it as not specified.
			if (this.flag != default(int)) {
				writer.WriteTag (16u);
				writer.WriteInt32 (this.flag);
			}
			// dropInfo is written only when it is non-null, as tag 26.
			if (this.dropInfo is not null) {
				writer.WriteTag (26u);
				writer.WriteMessage (msrw => this.dropInfo?.Encode (msrw));
			}
			if (this.level != default(int)) {
				writer.WriteTag (32u);
				writer.WriteInt32 (this.level);
			}
		}
	}
	
	public partial class CSActivityBattlepassBuyLevelExp {
		public override void Encode (CodedOutputStream writer) {
		}
	}
	
	public partial class SCActivityBattlepassBuyLevelExp {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.ret);
		}
	}
	
	public partial class DActivityBattlepass {
		public override void Encode (CodedOutputStream writer) {
			// Each scalar here is written only when it is nonzero. For example, payFlag = 0 with
			// level = 3 produces tag 16 carrying 3 and no tag 8 at all.
			if (this.payFlag != default(int)) {
				writer.WriteTag (8u);
				writer.WriteInt32 (this.payFlag);
			}
			if (this.level != default(int)) {
				writer.WriteTag (16u);
				writer.WriteInt32 (this.level);
			}
			if (this.exp != default(int)) {
				writer.WriteTag (24u);
				writer.WriteInt32 (this.exp);
			}
			if (this.storeExp != default(int)) {
				writer.WriteTag (32u);
				writer.WriteInt32 (this.storeExp);
			}
			// Reward entries, then quest entries, are written one tag per element, between the
			// storeExp and spillExp fields.
			for (int i = 0; i < this.rewardInfo.Count; i++) {
				writer.WriteTag (42u);
				var itor = this.rewardInfo[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
			for (int i = 0; i < this.questInfo.Count; i++) {
				writer.WriteTag (50u);
				var itor = this.questInfo[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
			if (this.spillExp != default(int)) {
				writer.WriteTag (56u);
				writer.WriteInt32 (this.spillExp);
			}
			// Only true is written. Both false and the unset state (backing value -1, which reads
			// as false) produce no tag 64.
			if (this.giftAllBuy != default(bool)) {
				writer.WriteTag (64u);
				writer.WriteBool (this.giftAllBuy);
			}
		}
	}
	
	public partial class DActivityBattlepassRewardInfo {
		public override void Encode (CodedOutputStream writer) {
			// Unlike DActivityBattlepass, both fields are written even when they are zero.
			writer.WriteTag (8u);
			writer.WriteInt32 (this.level);
			writer.WriteTag (16u);
			writer.WriteInt32 (this.flag);
		}
	}
	
	public partial class DActivityBattlepassQuestInfo {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.questSn);
			writer.WriteTag (16u);
			writer.WriteInt32 (this.process);
			writer.WriteTag (24u);
			writer.WriteInt32 (this.flag);
		}
	}
	
	public partial class DActivityBattlepassConf {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8u);
			writer.WriteInt32 (this.battlepassSn);
			// Tag 18 is written even when tempConf is null. In that case the ?. inside the lambda
			// encodes nothing for the body.
			writer.WriteTag (18u);
			writer.WriteMessage (msrw => this.tempConf?.Encode (msrw));
			for (int i = 0; i < this.questConfs.Count; i++) {
				writer.WriteTag (26u);
				var itor = this.questConfs[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
			for (int i = 0; i < this.levelConfs.Count; i++) {
				writer.WriteTag (34u);
				var itor = this.levelConfs[i];
				writer.WriteMessage (msrw => itor?.Encode (msrw));
			}
		}
	}
	
	public partial class DActivityBattlepassTemplateConf {
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (10u);
			// A null string is written the same as an empty one, so the reader gets an empty
			// string back.
			writer.WriteString (this.name ?? "");
			writer.WriteTag (18u);
			writer.WriteString (this.subname ?? "");
			writer.WriteTag (26u);
			writer.WriteString (this.icon ?? "");
		}
	}
}
