/*
 * Defines request and reply messages for activity features such as beginner quests, gift sign-in,
 * gift chains, a small game and a second battle pass, each with a fixed MessageID. Every Encode
 * writes protobuf tag/value pairs in field order. Every Decode resets some state and then reads
 * tags until ReadTag returns 0. Nested D-prefixed types are written and read through delegates
 * passed to WriteMessage and ReadMessage, so a parent's Encode and Decode hand off to the child's
 * own methods. Unknown tags go to SkipLastField, so extra fields from a sender are consumed
 * without error.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
	/// <summary>
	/// Carries a list of DBeginnerQuestInfo as repeated field 1. Tag 10 is (1 &lt;&lt; 3) | 2:
	/// field 1 with wire type 2, the length-delimited form protobuf uses for nested messages.
	/// </summary>
	public class SCBeginnerQuestUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6112;
			}
		}

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.infos.Count; i++)
			{
				// The tag is written once per element, so three entries produce three separate
				// tag-10 records rather than one block.
				writer.WriteTag(10U);
				// The local is declared inside the loop, so each delegate captures its own
				// element. A null entry still gets its tag; the delegate just writes nothing for
				// it.
				DBeginnerQuestInfo item = this.infos[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Clearing first means decoding into a reused instance replaces the list instead of
			// appending to entries from an earlier message.
			this.infos.Clear();
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop; every other tag is
			// either handled below or skipped.
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 10U)
				{
					DBeginnerQuestInfo dbeginnerQuestInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dbeginnerQuestInfo = new DBeginnerQuestInfo();
						dbeginnerQuestInfo.Decode(msgr);
					});
					// The add runs after ReadMessage returns, using the instance the delegate
					// created while reading the nested bytes.
					this.infos.Add(dbeginnerQuestInfo);
				}
				else
				{
					// Unrecognised tags are skipped rather than rejected, so a payload carrying
					// extra fields still decodes.
					reader.SkipLastField();
				}
			}
		}

		public List<DBeginnerQuestInfo> infos { get; set; } = new List<DBeginnerQuestInfo>();
	}

	/// <summary>
	/// Fields are giftSn (tag 8 = field 1, varint), buyed (tag 16 = field 2, varint) and repeated
	/// infos (tag 26 = (3 &lt;&lt; 3) | 2, field 3 length-delimited).
	/// </summary>
	public class SCGiftSignInInit : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6115;
			}
		}

		public int giftSn { get; set; }

		public bool buyed { get; set; }

		public List<DSevenDailyInfo> infos { get; set; } = new List<DSevenDailyInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			// giftSn and buyed are written even when 0 or false, so every encoding contains both
			// scalar fields.
			writer.WriteTag(8U);
			writer.WriteInt32(this.giftSn);
			writer.WriteTag(16U);
			writer.WriteBool(this.buyed);
			for (int i = 0; i < this.infos.Count; i++)
			{
				writer.WriteTag(26U);
				DSevenDailyInfo item = this.infos[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// All three fields are reset, so values missing from the input come out as 0, false
			// and an empty list.
			this.giftSn = 0;
			this.buyed = false;
			this.infos.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.giftSn = reader.ReadInt32();
					break;
				case 16U:
					this.buyed = reader.ReadBool();
					break;
				case 26U:
				{
					DSevenDailyInfo dsevenDailyInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dsevenDailyInfo = new DSevenDailyInfo();
						dsevenDailyInfo.Decode(msgr);
					});
					this.infos.Add(dsevenDailyInfo);
					break;
				}
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same kinds of data as SCGiftSignInInit but numbered differently: the list mods is field 2
	/// (tag 18) and buyed is field 3 (tag 24), and buyed tracks whether it was set.
	/// </summary>
	public class SCGiftSignInUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6116;
			}
		}

		public int giftSn { get; set; }

		/// <summary>
		/// Backed by a tri-state int: -1 means unset, 0 false, 1 true. Reading an unset value
		/// returns false.
		/// </summary>
		public bool buyed { get { return this.__pbn__buyed == 1; } set { this.__pbn__buyed = (value ? 1 : 0); } }

		/// <summary>
		/// Becomes true after any assignment, including false, because only -1 counts as absent;
		/// Resetbuyed sets it back to -1.
		/// </summary>
		public bool buyedSpecified { get { return this.__pbn__buyed != -1; } }

		public void Resetbuyed()
		{
			this.__pbn__buyed = -1;
		}

		public List<DSevenDailyInfo> mods { get; set; } = new List<DSevenDailyInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.giftSn);
			for (int i = 0; i < this.mods.Count; i++)
			{
				writer.WriteTag(18U);
				DSevenDailyInfo item = this.mods[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
			// Only a true value is written, so false and unset encode the same way and a decoder
			// sees both as the field being absent.
			if (this.buyed)
			{
				writer.WriteTag(24U);
				writer.WriteBool(this.buyed);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// buyed is not reset here, so when tag 24 is missing, a reused instance keeps its
			// earlier buyed value and Specified state.
			this.giftSn = 0;
			this.mods.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.giftSn = reader.ReadInt32();
					break;
				case 18U:
				{
					DSevenDailyInfo dsevenDailyInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dsevenDailyInfo = new DSevenDailyInfo();
						dsevenDailyInfo.Decode(msgr);
					});
					this.mods.Add(dsevenDailyInfo);
					break;
				}
				case 24U:
					this.buyed = reader.ReadBool();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}

		/// <summary>
		/// Starts at -1 so a new instance reports buyedSpecified as false.
		/// </summary>
		private int __pbn__buyed = -1;
	}

	/// <summary>
	/// Two int32 fields, giftSn (field 1) and signInSn (field 2), both written unconditionally.
	/// </summary>
	public class CSObtainGiftSignInReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6117;
			}
		}

		public int giftSn { get; set; }

		public int signInSn { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.giftSn);
			writer.WriteTag(16U);
			writer.WriteInt32(this.signInSn);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.giftSn = 0;
			this.signInSn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.giftSn = reader.ReadInt32();
					break;
				case 16U:
					this.signInSn = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// result is field 1 (bool), errorCode field 2 and giftSn field 3 (both with presence flags),
	/// and dropInfo field 4 as a nested DDropInfo under tag 34 = (4 &lt;&lt; 3) | 2.
	/// </summary>
	public class SCObtainGiftSignInReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6118;
			}
		}

		public bool result { get; set; }

		/// <summary>
		/// Setting marks the value as specified. ReseterrorCode clears only the flag and leaves the
		/// stored number in place, so the getter still returns it.
		/// </summary>
		public int errorCode { get { return this.__pbn__errorCode; } set { this.has__pbn__errorCode = true; this.__pbn__errorCode = value; } }

		public bool errorCodeSpecified { get { return this.has__pbn__errorCode; } }

		public void ReseterrorCode()
		{
			this.has__pbn__errorCode = false;
		}

		public int giftSn { get { return this.__pbn__giftSn; } set { this.has__pbn__giftSn = true; this.__pbn__giftSn = value; } }

		public bool giftSnSpecified { get { return this.has__pbn__giftSn; } }

		public void ResetgiftSn()
		{
			this.has__pbn__giftSn = false;
		}

		public DDropInfo dropInfo { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteBool(this.result);
			// The test is on the value, not on errorCodeSpecified: an explicitly set 0 is left
			// out, and a non-zero value kept after ReseterrorCode is still written.
			if (this.errorCode != 0)
			{
				writer.WriteTag(16U);
				writer.WriteInt32(this.errorCode);
			}
			if (this.giftSn != 0)
			{
				writer.WriteTag(24U);
				writer.WriteInt32(this.giftSn);
			}
			// dropInfo is optional; a null reference writes no tag at all.
			if (this.dropInfo != null)
			{
				writer.WriteTag(34U);
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (this.dropInfo != null)
					{
						this.dropInfo.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only result is reset. errorCode, giftSn, their flags and dropInfo keep what an
			// earlier decode or caller left when the input lacks those tags.
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.result = reader.ReadBool();
					break;
				case 16U:
					// Going through the setter marks errorCode as specified whenever the field
					// appears, even when the value read is 0.
					this.errorCode = reader.ReadInt32();
					break;
				case 24U:
					this.giftSn = reader.ReadInt32();
					break;
				case 34U:
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						this.dropInfo = new DDropInfo();
						this.dropInfo.Decode(msgr);
					});
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}

		private bool has__pbn__errorCode;

		private int __pbn__errorCode;

		private bool has__pbn__giftSn;

		private int __pbn__giftSn;
	}

	/// <summary>
	/// Nested record used by SCGiftChain and SCGiftChainUpdate. giftSn is field 1 with a presence
	/// flag, purchaseCount field 2, startTime and endTime int64 fields 3 and 4, and sn field 5.
	/// </summary>
	public class DGiftChainInfo : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6119;
			}
		}

		public int giftSn { get { return this.__pbn__giftSn; } set { this.has__pbn__giftSn = true; this.__pbn__giftSn = value; } }

		public bool giftSnSpecified { get { return this.has__pbn__giftSn; } }

		public void ResetgiftSn()
		{
			this.has__pbn__giftSn = false;
		}

		public int purchaseCount { get; set; }

		public long startTime { get; set; }

		public long endTime { get; set; }

		public int sn { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			// giftSn is omitted when it is 0, while the other four fields are always written, even
			// at zero.
			if (this.giftSn != 0)
			{
				writer.WriteTag(8U);
				writer.WriteInt32(this.giftSn);
			}
			writer.WriteTag(16U);
			writer.WriteInt32(this.purchaseCount);
			writer.WriteTag(24U);
			// Tags 24 and 32 keep wire type 0 for these int64 values, because protobuf uses
			// varints for both 32-bit and 64-bit integers.
			writer.WriteInt64(this.startTime);
			writer.WriteTag(32U);
			writer.WriteInt64(this.endTime);
			writer.WriteTag(40U);
			writer.WriteInt32(this.sn);
		}

		public override void Decode(CodedInputStream reader)
		{
			// giftSn and its flag are not reset here; they change only when tag 8 is read.
			this.purchaseCount = 0;
			this.startTime = 0L;
			this.endTime = 0L;
			this.sn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.giftSn = reader.ReadInt32();
					break;
				case 16U:
					this.purchaseCount = reader.ReadInt32();
					break;
				case 24U:
					this.startTime = reader.ReadInt64();
					break;
				case 32U:
					this.endTime = reader.ReadInt64();
					break;
				case 40U:
					this.sn = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}

		private bool has__pbn__giftSn;

		private int __pbn__giftSn;
	}

	/// <summary>
	/// Full list of DGiftChainInfo entries as repeated field 1 (tag 10).
	/// </summary>
	public class SCGiftChain : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6120;
			}
		}

		public List<DGiftChainInfo> infos { get; set; } = new List<DGiftChainInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.infos.Count; i++)
			{
				writer.WriteTag(10U);
				DGiftChainInfo item = this.infos[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			this.infos.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 10U)
				{
					DGiftChainInfo dgiftChainInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dgiftChainInfo = new DGiftChainInfo();
						dgiftChainInfo.Decode(msgr);
					});
					this.infos.Add(dgiftChainInfo);
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// Same wire layout as SCGiftChain; only MessageID 6121 tells the two apart.
	/// </summary>
	public class SCGiftChainUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6121;
			}
		}

		public List<DGiftChainInfo> infos { get; set; } = new List<DGiftChainInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.infos.Count; i++)
			{
				writer.WriteTag(10U);
				DGiftChainInfo item = this.infos[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			this.infos.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 10U)
				{
					DGiftChainInfo dgiftChainInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dgiftChainInfo = new DGiftChainInfo();
						dgiftChainInfo.Decode(msgr);
					});
					this.infos.Add(dgiftChainInfo);
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// One int32 field, stageSn, as field 1 (tag 8), always written.
	/// </summary>
	public class SCSmallGameInit : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6122;
			}
		}

		public int stageSn { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.stageSn);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.stageSn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.stageSn = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// Same layout as SCSmallGameInit; only MessageID 6123 tells the two apart.
	/// </summary>
	public class CSSmallGameRecrod : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6123;
			}
		}

		public int stageSn { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.stageSn);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.stageSn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.stageSn = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// dropInfo is an optional nested field 1 (tag 10), and errorCode is field 2, always written.
	/// </summary>
	public class SCSmallGameRecrod : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6124;
			}
		}

		public DDropInfo dropInfo { get; set; }

		public int errorCode { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			if (this.dropInfo != null)
			{
				writer.WriteTag(10U);
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (this.dropInfo != null)
					{
						this.dropInfo.Encode(msrw);
					}
				});
			}
			writer.WriteTag(16U);
			writer.WriteInt32(this.errorCode);
		}

		public override void Decode(CodedInputStream reader)
		{
			// dropInfo is not cleared, so a reused instance keeps its earlier drop when tag 10 is
			// missing.
			this.errorCode = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 10U:
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						this.dropInfo = new DDropInfo();
						this.dropInfo.Decode(msgr);
					});
					break;
				case 16U:
					this.errorCode = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// sn is field 1, startTime and endTime int64 fields 2 and 3, battlepass and battlepassConf
	/// nested fields 4 and 5, and giftSpillExp a repeated int32 field 6.
	/// </summary>
	public class SCBattlepassTwoInit : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6201;
			}
		}

		public int sn { get; set; }

		public long startTime { get; set; }

		public long endTime { get; set; }

		public DActivityBattlepass battlepass { get; set; }

		public DActivityBattlepassConf battlepassConf { get; set; }

		public List<int> giftSpillExp { get; set; } = new List<int>();

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.sn);
			writer.WriteTag(16U);
			writer.WriteInt64(this.startTime);
			writer.WriteTag(24U);
			writer.WriteInt64(this.endTime);
			if (this.battlepass != null)
			{
				writer.WriteTag(34U);
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (this.battlepass != null)
					{
						this.battlepass.Encode(msrw);
					}
				});
			}
			if (this.battlepassConf != null)
			{
				writer.WriteTag(42U);
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (this.battlepassConf != null)
					{
						this.battlepassConf.Encode(msrw);
					}
				});
			}
			// The list is always written in packed form under tag 50 = (6 << 3) | 2, even when
			// giftSpillExp is empty. The delegate writes the int32 varints back to back inside
			// that one length-delimited value.
			writer.WriteTag(50U);
			writer.WriteRepeated(delegate (CodedOutputStream listw)
			{
				for (int i = 0; i < this.giftSpillExp.Count; i++)
				{
					int val = this.giftSpillExp[i];
					listw.WriteInt32(val);
				}
			});
		}

		public override void Decode(CodedInputStream reader)
		{
			this.sn = 0;
			this.startTime = 0L;
			this.endTime = 0L;
			// battlepass and battlepassConf are not reset; they are replaced only when tags 34 or
			// 42 appear.
			this.giftSpillExp.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.sn = reader.ReadInt32();
					break;
				case 16U:
					this.startTime = reader.ReadInt64();
					break;
				case 24U:
					this.endTime = reader.ReadInt64();
					break;
				case 34U:
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						this.battlepass = new DActivityBattlepass();
						this.battlepass.Decode(msgr);
					});
					break;
				case 42U:
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						this.battlepassConf = new DActivityBattlepassConf();
						this.battlepassConf.Decode(msgr);
					});
					break;
				// Both encodings of field 6 are accepted: tag 48 is the unpacked varint form and
				// tag 50 the packed form. Both append to the same list, so a mix of the two
				// concatenates in arrival order.
				case 48U:
					reader.ReadRepeatedUnPacked(48U, delegate (CodedInputStream listr)
					{
						this.giftSpillExp.Add(listr.ReadInt32());
					});
					break;
				case 50U:
					reader.ReadRepeated(delegate (CodedInputStream listr)
					{
						this.giftSpillExp.Add(listr.ReadInt32());
					});
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// An update message: an optional battlepass (field 1), quests in add (field 2) and mod (field
	/// 3), del as repeated int32 field 4, and questConfs as field 5.
	/// </summary>
	public class SCBattlepassTwoUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6202;
			}
		}

		public DActivityBattlepass battlepass { get; set; }

		public List<DActivityBattlepassQuestInfo> add { get; set; } = new List<DActivityBattlepassQuestInfo>();

		public List<DActivityBattlepassQuestInfo> mod { get; set; } = new List<DActivityBattlepassQuestInfo>();

		public List<int> del { get; set; } = new List<int>();

		public List<DActivityBattlepassQuestConf> questConfs { get; set; } = new List<DActivityBattlepassQuestConf>();

		public override void Encode(CodedOutputStream writer)
		{
			if (this.battlepass != null)
			{
				writer.WriteTag(10U);
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (this.battlepass != null)
					{
						this.battlepass.Encode(msrw);
					}
				});
			}
			// Each element gets its own tag 18 record; empty lists write nothing for their fields.
			for (int i = 0; i < this.add.Count; i++)
			{
				writer.WriteTag(18U);
				DActivityBattlepassQuestInfo item = this.add[i];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (item != null)
					{
						item.Encode(msrw);
					}
				});
			}
			for (int j = 0; j < this.mod.Count; j++)
			{
				writer.WriteTag(26U);
				// Each loop copies its element into a fresh local, so every delegate encodes its
				// own item even though WriteMessage runs it later in the same iteration.
				DActivityBattlepassQuestInfo modItem = this.mod[j];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (modItem != null)
					{
						modItem.Encode(msrw);
					}
				});
			}
			// del is always written as a packed block under tag 34 = (4 << 3) | 2, even when the
			// list is empty.
			writer.WriteTag(34U);
			writer.WriteRepeated(delegate (CodedOutputStream listw)
			{
				for (int k = 0; k < this.del.Count; k++)
				{
					int val = this.del[k];
					listw.WriteInt32(val);
				}
			});
			for (int l = 0; l < this.questConfs.Count; l++)
			{
				writer.WriteTag(42U);
				DActivityBattlepassQuestConf questConf = this.questConfs[l];
				writer.WriteMessage(delegate (CodedOutputStream msrw)
				{
					if (questConf != null)
					{
						questConf.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only the four lists are cleared; battlepass keeps its earlier value unless tag 10
			// arrives.
			this.add.Clear();
			this.mod.Clear();
			this.del.Clear();
			this.questConfs.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 10U:
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						this.battlepass = new DActivityBattlepass();
						this.battlepass.Decode(msgr);
					});
					break;
				case 18U:
				{
					DActivityBattlepassQuestInfo addQuestInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						addQuestInfo = new DActivityBattlepassQuestInfo();
						addQuestInfo.Decode(msgr);
					});
					this.add.Add(addQuestInfo);
					break;
				}
				case 26U:
				{
					DActivityBattlepassQuestInfo modQuestInfo = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						modQuestInfo = new DActivityBattlepassQuestInfo();
						modQuestInfo.Decode(msgr);
					});
					this.mod.Add(modQuestInfo);
					break;
				}
				// Tags 32 and 34 are the unpacked and packed forms of field 4; both append to del.
				case 32U:
					reader.ReadRepeatedUnPacked(32U, delegate (CodedInputStream listr)
					{
						this.del.Add(listr.ReadInt32());
					});
					break;
				case 34U:
					reader.ReadRepeated(delegate (CodedInputStream listr)
					{
						this.del.Add(listr.ReadInt32());
					});
					break;
				case 42U:
				{
					DActivityBattlepassQuestConf dactivityBattlepassQuestConf = null;
					reader.ReadMessage(delegate (CodedInputStream msgr)
					{
						dactivityBattlepassQuestConf = new DActivityBattlepassQuestConf();
						dactivityBattlepassQuestConf.Decode(msgr);
					});
					this.questConfs.Add(dactivityBattlepassQuestConf);
					break;
				}
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// questSn (field 1) and process (field 2), both int32 and always written.
	/// </summary>
	public class SCBattlepassTwoQuestUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6203;
			}
		}

		public int questSn { get; set; }

		public int process { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.questSn);
			writer.WriteTag(16U);
			writer.WriteInt32(this.process);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.questSn = 0;
			this.process = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag)
				{
				case 8U:
					this.questSn = reader.ReadInt32();
					break;
				case 16U:
					this.process = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}

	/// <summary>
	/// One int32, questSn, as field 1, always written.
	/// </summary>
	public class CSBattlepassTwoGainQuestReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6204;
			}
		}

		public int questSn { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.questSn);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.questSn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.questSn = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// One int32, ret, as field 1, written even when it is 0.
	/// </summary>
	public class SCBattlepassTwoGainQuestReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6205;
			}
		}

		public int ret { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.ret);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.ret = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.ret = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// Has no fields: Encode writes nothing, so the message is told apart from others only by
	/// MessageID 6206.
	/// </summary>
	public class CSBattlepassTwoGainStoreExp : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6206;
			}
		}

		public override void Encode(CodedOutputStream writer)
		{
		}

		public override void Decode(CodedInputStream reader)
		{
			// Every tag is skipped, so any fields a sender includes are consumed and discarded.
			while (reader.ReadTag() != 0U)
			{
				reader.SkipLastField();
			}
		}
	}

	/// <summary>
	/// One int32, ret, as field 1, written even when it is 0.
	/// </summary>
	public class SCBattlepassTwoGainStoreExp : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6207;
			}
		}

		public int ret { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.ret);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.ret = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.ret = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}

	/// <summary>
	/// One int32, level, as field 1, always written.
	/// </summary>
	public class CSBattlepassTwoGainLevelReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6208;
			}
		}

		public int level { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.level);
		}

		public override void Decode(CodedInputStream reader)
		{
			this.level = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag == 8U)
				{
					this.level = reader.ReadInt32();
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}
}
