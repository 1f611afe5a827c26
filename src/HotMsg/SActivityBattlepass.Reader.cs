/*
 * Decodes the battlepass messages from protobuf wire format, with one Decode per message class.
 * Each method first resets some of its own fields. It then loops on ReadTag until it returns 0,
 * switching on the raw tag, which is the field number shifted left three bits and ORed with the
 * wire type. A nested message is built by constructing the D-prefixed type and calling that type's
 * own Decode, so SCActivityBattlepassInit pulls in DActivityBattlepass and
 * DActivityBattlepassConf, and those pull in their item types. Tags not listed in a switch go to
 * SkipLastField, so they are skipped rather than failing the decode.
 */
#pragma warning disable CS0169, CS1591, CS8618, CS8625

using Google.Protobuf;

namespace HotMsg {
	public partial class SCActivityBattlepassInit {
		/// <summary>
		/// Only sn, startTime and endTime are reset before reading, so each of these decodes as 0
		/// when its tag is absent.
		/// </summary>
		public override void Decode (CodedInputStream reader) {
			this.sn = default(int);
			this.startTime = default(long);
			this.endTime = default(long);
			uint tag = 0u;
			// ReadTag returns 0 once the input, or the current nested message, is used up, and
			// that ends the loop.
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				// Tag 8 is field 1 with wire type 0 (1 << 3 | 0), which is a varint.
				case 8u: sn = reader.ReadInt32 (); break;
				case 16u: startTime = reader.ReadInt64 (); break;
				case 24u: endTime = reader.ReadInt64 (); break;
				// Tag 34 is field 4 with wire type 2 (4 << 3 | 2 = 34), which is a
				// length-delimited nested message. A fresh DActivityBattlepass is created and
				// filled by its own Decode.
				case 34u: reader.ReadMessage (msgr => { battlepass = new DActivityBattlepass (); battlepass.Decode (msgr); }); break;
				case 42u: reader.ReadMessage (msgr => { battlepassConf = new DActivityBattlepassConf (); battlepassConf.Decode (msgr); }); break;
				// Unlisted tags are skipped, including a known field number that arrives with an
				// unexpected wire type.
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassUpdate {
		public override void Decode (CodedInputStream reader) {
			// The four lists are cleared so that a reused instance does not keep entries from an
			// earlier decode. Each repeated field below appends one element per occurrence of its
			// tag.
			this.@add.Clear ();
			this.mod.Clear ();
			this.del.Clear ();
			this.questConfs.Clear ();
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 10u: reader.ReadMessage (msgr => { battlepass = new DActivityBattlepass (); battlepass.Decode (msgr); }); break;
				case 18u: {
					// item is assigned inside the lambda, so it is declared outside the lambda and
					// added to the list after ReadMessage returns.
					DActivityBattlepassQuestInfo? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassQuestInfo (); item.Decode (msgr); });
					@add.Add (item);
				} break;
				case 26u: {
					DActivityBattlepassQuestInfo? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassQuestInfo (); item.Decode (msgr); });
					mod.Add (item);
				} break;
				// Field 4 (del) is accepted in both encodings. Tag 32 (4 << 3 | 0) carries a
				// single unpacked varint, while tag 34 (4 << 3 | 2) carries a packed run of
				// varints. Both append to del in the order read.
				case 32u: reader.ReadRepeatedUnPacked (32u, listr => del.Add (listr.ReadInt32 ())); break;
				// Encode in this program always sends del in this packed form.
				case 34u: reader.ReadRepeated (listr => del.Add (listr.ReadInt32 ())); break;
				case 42u: {
					DActivityBattlepassQuestConf? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassQuestConf (); item.Decode (msgr); });
					questConfs.Add (item);
				} break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassQuestUpdate {
		public override void Decode (CodedInputStream reader) {
			this.questSn = default(int);
			this.process = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: questSn = reader.ReadInt32 (); break;
				case 16u: process = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class CSActivityBattlepassGainQuestReward {
		public override void Decode (CodedInputStream reader) {
			this.questSn = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: questSn = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassGainQuestReward {
		public override void Decode (CodedInputStream reader) {
			this.ret = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: ret = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class CSActivityBattlepassGainStoreExp {
		/// <summary>
		/// The message has no fields, so every tag present is skipped and the loop only consumes
		/// the input.
		/// </summary>
		public override void Decode (CodedInputStream reader) {
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassGainStoreExp {
		public override void Decode (CodedInputStream reader) {
			this.ret = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: ret = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class CSActivityBattlepassGainLevelReward {
		public override void Decode (CodedInputStream reader) {
			this.level = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: level = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassGainLevelReward {
		public override void Decode (CodedInputStream reader) {
			// Only ret is reset here. flag and level are assigned through their setters, which
			// also mark them as specified, so on a fresh instance flagSpecified and levelSpecified
			// tell whether tags 16 and 32 arrived.
			this.ret = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: ret = reader.ReadInt32 (); break;
				case 16u: flag = reader.ReadInt32 (); break;
				// Tag 26 is field 3 with wire type 2, which holds a nested DDropInfo.
				case 26u: reader.ReadMessage (msgr => { dropInfo = new DDropInfo (); dropInfo.Decode (msgr); }); break;
				case 32u: level = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class CSActivityBattlepassBuyLevelExp {
		public override void Decode (CodedInputStream reader) {
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class SCActivityBattlepassBuyLevelExp {
		public override void Decode (CodedInputStream reader) {
			this.ret = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: ret = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class DActivityBattlepass {
		public override void Decode (CodedInputStream reader) {
			// Only the two lists are cleared. The scalar properties are set through setters that
			// record presence, so on a fresh instance payFlagSpecified and the others report which
			// tags arrived.
			this.rewardInfo.Clear ();
			this.questInfo.Clear ();
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: payFlag = reader.ReadInt32 (); break;
				case 16u: level = reader.ReadInt32 (); break;
				case 24u: exp = reader.ReadInt32 (); break;
				case 32u: storeExp = reader.ReadInt32 (); break;
				case 42u: {
					DActivityBattlepassRewardInfo? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassRewardInfo (); item.Decode (msgr); });
					rewardInfo.Add (item);
				} break;
				case 50u: {
					DActivityBattlepassQuestInfo? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassQuestInfo (); item.Decode (msgr); });
					questInfo.Add (item);
				} break;
				case 56u: spillExp = reader.ReadInt32 (); break;
				// ReadBool maps any nonzero varint to true. The giftAllBuy setter then stores it
				// as 1 or 0, replacing the -1 unset marker.
				case 64u: giftAllBuy = reader.ReadBool (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class DActivityBattlepassRewardInfo {
		public override void Decode (CodedInputStream reader) {
			this.level = default(int);
			this.flag = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: level = reader.ReadInt32 (); break;
				case 16u: flag = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class DActivityBattlepassQuestInfo {
		public override void Decode (CodedInputStream reader) {
			this.questSn = default(int);
			this.process = default(int);
			this.flag = default(int);
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: questSn = reader.ReadInt32 (); break;
				case 16u: process = reader.ReadInt32 (); break;
				case 24u: flag = reader.ReadInt32 (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class DActivityBattlepassConf {
		public override void Decode (CodedInputStream reader) {
			this.battlepassSn = default(int);
			// tempConf is cleared to null, so it stays null unless tag 18 appears.
			this.tempConf = default(DActivityBattlepassTemplateConf);
			this.questConfs.Clear ();
			this.levelConfs.Clear ();
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 8u: battlepassSn = reader.ReadInt32 (); break;
				case 18u: reader.ReadMessage (msgr => { tempConf = new DActivityBattlepassTemplateConf (); tempConf.Decode (msgr); }); break;
				case 26u: {
					DActivityBattlepassQuestConf? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassQuestConf (); item.Decode (msgr); });
					questConfs.Add (item);
				} break;
				case 34u: {
					DActivityBattlepassLevelConf? item = null;
					reader.ReadMessage (msgr => { item = new DActivityBattlepassLevelConf (); item.Decode (msgr); });
					levelConfs.Add (item);
				} break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
	
	public partial class DActivityBattlepassTemplateConf {
		public override void Decode (CodedInputStream reader) {
			// The strings default to empty rather than null, so a tag that is absent still leaves
			// a non-null value.
			this.name = "";
			this.subname = "";
			this.icon = "";
			uint tag = 0u;
			while ((tag = reader.ReadTag()) != 0u) {
				switch (tag) {
				case 10u: name = reader.ReadString (); break;
				case 18u: subname = reader.ReadString (); break;
				case 26u: icon = reader.ReadString (); break;
				default: reader.SkipLastField (); break;
				}
			}
		}
	}
}
