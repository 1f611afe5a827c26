/*
 * Serializes eight message classes to and from the protobuf wire format by hand, using
 * Google.Protobuf's CodedOutputStream and CodedInputStream. Five classes override MessageID with
 * 1608 to 1612. DChapterInfo, DStageLevelBattle and DBattleRoundInfo have no id and appear here
 * only as length-delimited bodies inside another class's Encode and Decode, so decoding
 * SCStageLevelBattle recurses into DStageLevelBattle and then into DBattleRoundInfo. Each Decode
 * loops on ReadTag until it returns 0, switches on the raw tag value ((field number << 3) | wire
 * type), and skips any tag it does not list, so fields it does not know cannot stop the read.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg
{
	/// <summary>
	/// Three plain fields with no presence tracking: each is an auto-property and Encode writes all
	/// three, even when they are zero.
	/// </summary>
	public  class CSPvpRebattle : MessageBase
	{
		/// <summary>
		/// Fixed numeric id for this class; SCPvpRebattle below returns the next number, 1609.
		/// </summary>
		public override int MessageID { get { return 1608;} }
		public int teamId
		{
			get;set;
		}
		public int pvpBattleType
		{
			get;set;
		}
		public long pvpBattleParam
		{
			get;set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			// Tag 8 is field 1 with wire type 0 (varint), and 16 and 24 below are fields 2 and 3
			// in the same form. Because nothing is conditional, a zero value still costs one tag
			// byte plus one value byte.
			writer.WriteTag(8);
			writer.WriteInt32(this.teamId);
			writer.WriteTag(16);
			writer.WriteInt32(this.pvpBattleType);
			writer.WriteTag(24);
			// WriteInt64 and ReadInt64 use plain varints, not zigzag, so a negative pvpBattleParam
			// takes ten bytes on the wire.
			writer.WriteInt64(this.pvpBattleParam);
		}
		public override void Decode(CodedInputStream reader)
		{
			// Defaults are restored before reading, so a field missing from the stream comes out
			// as 0 rather than a value left over from an earlier Decode into the same instance.
			this.teamId = 0;
			this.pvpBattleType = 0;
			this.pvpBattleParam = 0;
			uint tag;
			// ReadTag gives 0 at the end of the input, or at the end of the enclosing
			// length-delimited body, which ends the loop.
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					// An unlisted field number, or a listed number arriving with a different wire
					// type (and so a different tag value), is skipped whole so the next ReadTag
					// starts at a real tag.
					reader.SkipLastField();
					break;
				case 8:
					this.teamId = reader.ReadInt32();
					break;
				case 16:
					this.pvpBattleType = reader.ReadInt32();
					break;
				case 24:
					this.pvpBattleParam = reader.ReadInt64();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Adds presence tracking: each optional scalar pairs a backing field with a has-flag that the
	/// setter raises, the Specified property reports and the Reset method lowers. result has no
	/// flag, and opponentInfo uses null for absent.
	/// </summary>
	public  class SCPvpRebattle : MessageBase
	{
		public override int MessageID { get { return 1609;} }
		public bool result
		{
			get;set;
		}
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get {return __pbn__errorCode;}
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode() { has__pbn__errorCode = false; }
		
		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken
		{
			// The getter maps a null backing string to "", so readers and Encode see an empty
			// string until a value is set.
			get {return __pbn__battleToken ?? "";}
			set { has__pbn__battleToken = true; __pbn__battleToken = value; }
		}
		public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
		public void ResetbattleToken() { has__pbn__battleToken = false; }
		
		private bool has__pbn__teamId;
		private int __pbn__teamId;
		public int teamId
		{
			get {return __pbn__teamId;}
			set { has__pbn__teamId = true; __pbn__teamId = value; }
		}
		public bool teamIdSpecified { get { return has__pbn__teamId; } }
		public void ResetteamId() { has__pbn__teamId = false; }
		
		public DMatchInfo opponentInfo
		{
			get;set;
		}
		private bool has__pbn__seed;
		private int __pbn__seed;
		public int seed
		{
			get {return __pbn__seed;}
			set { has__pbn__seed = true; __pbn__seed = value; }
		}
		public bool seedSpecified { get { return has__pbn__seed; } }
		public void Resetseed() { has__pbn__seed = false; }
		
		private bool has__pbn__pvpBattleType;
		private int __pbn__pvpBattleType;
		public int pvpBattleType
		{
			get {return __pbn__pvpBattleType;}
			set { has__pbn__pvpBattleType = true; __pbn__pvpBattleType = value; }
		}
		public bool pvpBattleTypeSpecified { get { return has__pbn__pvpBattleType; } }
		public void ResetpvpBattleType() { has__pbn__pvpBattleType = false; }
		
		private bool has__pbn__pvpBattleParam;
		private long __pbn__pvpBattleParam;
		public long pvpBattleParam
		{
			get {return __pbn__pvpBattleParam;}
			set { has__pbn__pvpBattleParam = true; __pbn__pvpBattleParam = value; }
		}
		public bool pvpBattleParamSpecified { get { return has__pbn__pvpBattleParam; } }
		public void ResetpvpBattleParam() { has__pbn__pvpBattleParam = false; }
		
		/// <summary>
		/// Fields are written in field-number order, 1 to 8. Only result is unconditional. The rest
		/// are written only when the value differs from its type default, whatever the Specified
		/// flag says, so an errorCode explicitly set to 0 still leaves field 2 off the wire.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteBool(this.result);
			if(this.errorCode != default(int))
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
			// The comparison goes through the getter, so a null backing string counts as "" and
			// field 3 is skipped.
			if(this.battleToken != "")
			{
				// Tag 26 is field 3 with wire type 2 (length-delimited): a byte count followed by
				// the UTF-8 bytes.
				writer.WriteTag(26);
				writer.WriteString(this.battleToken ?? "");
			}
			if(this.teamId != default(int))
			{
				writer.WriteTag(32);
				writer.WriteInt32(this.teamId);
			}
			if(this.opponentInfo != null)
			{
				// Tag 42 is field 5, length-delimited; WriteMessage wraps whatever the callback
				// writes as the nested body, and the callback checks opponentInfo for null again
				// before encoding it.
				writer.WriteTag(42);
				writer.WriteMessage((msrw) => {
					if (this.opponentInfo != null)
					{
						this.opponentInfo.Encode(msrw);
					}
				});
			}
			if(this.seed != default(int))
			{
				writer.WriteTag(48);
				writer.WriteInt32(this.seed);
			}
			if(this.pvpBattleType != default(int))
			{
				writer.WriteTag(56);
				writer.WriteInt32(this.pvpBattleType);
			}
			if(this.pvpBattleParam != default(long))
			{
				writer.WriteTag(64);
				writer.WriteInt64(this.pvpBattleParam);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Only result is reset here. The other fields are filled through their setters, which
			// also raise their has-flags, so on a fresh instance each Specified property ends up
			// true exactly when its field appeared in the stream.
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.result = reader.ReadBool();
					break;
				case 16:
					this.errorCode = reader.ReadInt32();
					break;
				case 26:
					this.battleToken = reader.ReadString();
					break;
				case 32:
					this.teamId = reader.ReadInt32();
					break;
				case 42:
					// Each occurrence of field 5 builds a new DMatchInfo, so if the tag appears
					// twice the later body replaces the earlier one.
					reader.ReadMessage((msgr) => {
						this.opponentInfo = new DMatchInfo();
						this.opponentInfo.Decode(msgr);
					});
					break;
				case 48:
					this.seed = reader.ReadInt32();
					break;
				case 56:
					this.pvpBattleType = reader.ReadInt32();
					break;
				case 64:
					this.pvpBattleParam = reader.ReadInt64();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Holds three repeated fields. Each list starts empty, so Encode and Decode use them without
	/// null checks.
	/// </summary>
	public  class SCStageLevelInfoInit : MessageBase
	{
		public override int MessageID { get { return 1610;} }
		public List<DStageLevel> stageLevels
		{
			get;set;
		} = new List<DStageLevel>();

		public List<int> chapterBoxRewards
		{
			get;set;
		} = new List<int>();

		public List<DChapterInfo> chapterInfos
		{
			get;set;
		} = new List<DChapterInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			// Each stage level becomes its own tag-10 record (field 1, length-delimited), and an
			// empty list writes nothing for field 1. A null element still gets its tag, but the
			// callback writes no content for it.
			for(int i = 0; i < this.stageLevels.Count; ++i)
			{
				writer.WriteTag(10);
				DStageLevel itor = this.stageLevels[i];
				writer.WriteMessage((msrw) => {
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
			// Tag 18 is field 2 in packed form: WriteRepeated places every int as a varint inside
			// one length-delimited run. This tag is written even when chapterBoxRewards is empty.
			writer.WriteTag(18);
			writer.WriteRepeated((listw) => {
				for(int i = 0; i < this.chapterBoxRewards.Count; ++i)
				{
					int itor = this.chapterBoxRewards[i];
					listw.WriteInt32(itor);
				}
			});
			// Same per-element pattern as stageLevels, with tag 26 for field 3.
			for(int i = 0; i < this.chapterInfos.Count; ++i)
			{
				writer.WriteTag(26);
				DChapterInfo itor = this.chapterInfos[i];
				writer.WriteMessage((msrw) => {
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// The lists are cleared rather than replaced, so any references to them held elsewhere
			// see the decoded contents.
			this.stageLevels.Clear();
			this.chapterBoxRewards.Clear();
			this.chapterInfos.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 10:
					// The local starts as null and is assigned inside the callback; it is added to
					// the list only after ReadMessage returns.
					DStageLevel stageLevel = null;
					reader.ReadMessage((msgr) => {
						stageLevel = new DStageLevel();
						stageLevel.Decode(msgr);
					});
					this.stageLevels.Add(stageLevel);
					break;
				// Field 2 is accepted in both repeated forms. Tag 16 (wire type 0) carries one
				// unpacked varint per tag, and tag 18 (wire type 2) carries a packed run. Both
				// append to the same list in arrival order, so an unpacked 3 followed by a packed
				// run of 5 and 7 yields [3, 5, 7].
				case 16:
					reader.ReadRepeatedUnPacked(16, (listr) => {
						int itor = listr.ReadInt32();
						this.chapterBoxRewards.Add(itor);
					});
					break;
				case 18:
					reader.ReadRepeated((listr) => {
						int itor = listr.ReadInt32();
						this.chapterBoxRewards.Add(itor);
					});
					break;
				case 26:
					DChapterInfo chapterInfo = null;
					reader.ReadMessage((msgr) => {
						chapterInfo = new DChapterInfo();
						chapterInfo.Decode(msgr);
					});
					this.chapterInfos.Add(chapterInfo);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Nested body with no MessageID. Both fields are always written, so a chapter with chapterId 0
	/// and openTime 0 still takes four bytes: two one-byte tags and two one-byte zero varints.
	/// </summary>
	public  class DChapterInfo : MessageBase
	{
		public int chapterId
		{
			get;set;
		}
		public long openTime
		{
			get;set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.chapterId);
			writer.WriteTag(16);
			writer.WriteInt64(this.openTime);
		}
		public override void Decode(CodedInputStream reader)
		{
			this.chapterId = 0;
			this.openTime = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.chapterId = reader.ReadInt32();
					break;
				case 16:
					this.openTime = reader.ReadInt64();
					break;
				}
			}
		}
	}
	/// <summary>
	/// teamId and levelId are always written. ident has a has-flag but, as elsewhere in this file,
	/// Encode tests its value and not the flag.
	/// </summary>
	public  class CSStageLevelBattle : MessageBase
	{
		public override int MessageID { get { return 1611;} }
		public int teamId
		{
			get;set;
		}
		public int levelId
		{
			get;set;
		}
		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident
		{
			get {return __pbn__ident;}
			set { has__pbn__ident = true; __pbn__ident = value; }
		}
		public bool identSpecified { get { return has__pbn__ident; } }
		public void Resetident() { has__pbn__ident = false; }
		
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.teamId);
			writer.WriteTag(16);
			writer.WriteInt32(this.levelId);
			// Tag 24 is field 3, a varint, and is left out when ident is 0.
			if(this.ident != default(int))
			{
				writer.WriteTag(24);
				writer.WriteInt32(this.ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.teamId = 0;
			this.levelId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.teamId = reader.ReadInt32();
					break;
				case 16:
					this.levelId = reader.ReadInt32();
					break;
				case 24:
					this.ident = reader.ReadInt32();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Holds result plus thirteen optional fields. Seven scalars use has-flags, four bools use a
	/// three-state int, and the two nested messages, info and battleTeam, use null for absent.
	/// </summary>
	public  class SCStageLevelBattle : MessageBase
	{
		public override int MessageID { get { return 1612;} }
		public bool result
		{
			get;set;
		}
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode
		{
			get {return __pbn__errorCode;}
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode() { has__pbn__errorCode = false; }
		
		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken
		{
			get {return __pbn__battleToken ?? "";}
			set { has__pbn__battleToken = true; __pbn__battleToken = value; }
		}
		public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
		public void ResetbattleToken() { has__pbn__battleToken = false; }
		
		private bool has__pbn__teamId;
		private int __pbn__teamId;
		public int teamId
		{
			get {return __pbn__teamId;}
			set { has__pbn__teamId = true; __pbn__teamId = value; }
		}
		public bool teamIdSpecified { get { return has__pbn__teamId; } }
		public void ResetteamId() { has__pbn__teamId = false; }
		
		public DStageLevelBattle info
		{
			get;set;
		}
		private bool has__pbn__seed;
		private int __pbn__seed;
		public int seed
		{
			get {return __pbn__seed;}
			set { has__pbn__seed = true; __pbn__seed = value; }
		}
		public bool seedSpecified { get { return has__pbn__seed; } }
		public void Resetseed() { has__pbn__seed = false; }
		
		private bool has__pbn__serverSeed;
		private int __pbn__serverSeed;
		public int serverSeed
		{
			get {return __pbn__serverSeed;}
			set { has__pbn__serverSeed = true; __pbn__serverSeed = value; }
		}
		public bool serverSeedSpecified { get { return has__pbn__serverSeed; } }
		public void ResetserverSeed() { has__pbn__serverSeed = false; }
		
		/// <summary>
		/// Three-state backing value: -1 means unset, 0 means false and 1 means true. The getter
		/// treats anything other than 1 as false, so unset and false look the same through isFirst,
		/// and only isFirstSpecified tells them apart. Assigning false stores 0, which makes
		/// isFirstSpecified true.
		/// </summary>
		private int __pbn__isFirst = -1;
		public bool isFirst
		{
			get {return __pbn__isFirst == 1;}
			set { __pbn__isFirst = value ? 1 : 0; }
		}
		public bool isFirstSpecified { get { return __pbn__isFirst != -1; } }
		public void ResetisFirst() { __pbn__isFirst = -1; }
		
		public DBattleTeam battleTeam
		{
			get;set;
		}
		/// <summary>
		/// Same three-state scheme as isFirst, and hasFamily and valhallaBoon below follow it too.
		/// </summary>
		private int __pbn__battleLogPush = -1;
		public bool battleLogPush
		{
			get {return __pbn__battleLogPush == 1;}
			set { __pbn__battleLogPush = value ? 1 : 0; }
		}
		public bool battleLogPushSpecified { get { return __pbn__battleLogPush != -1; } }
		public void ResetbattleLogPush() { __pbn__battleLogPush = -1; }
		
		private int __pbn__hasFamily = -1;
		public bool hasFamily
		{
			get {return __pbn__hasFamily == 1;}
			set { __pbn__hasFamily = value ? 1 : 0; }
		}
		public bool hasFamilySpecified { get { return __pbn__hasFamily != -1; } }
		public void ResethasFamily() { __pbn__hasFamily = -1; }
		
		private int __pbn__valhallaBoon = -1;
		public bool valhallaBoon
		{
			get {return __pbn__valhallaBoon == 1;}
			set { __pbn__valhallaBoon = value ? 1 : 0; }
		}
		public bool valhallaBoonSpecified { get { return __pbn__valhallaBoon != -1; } }
		public void ResetvalhallaBoon() { __pbn__valhallaBoon = -1; }
		
		private bool has__pbn__enemySkillRate;
		private double __pbn__enemySkillRate;
		public double enemySkillRate
		{
			get {return __pbn__enemySkillRate;}
			set { has__pbn__enemySkillRate = true; __pbn__enemySkillRate = value; }
		}
		public bool enemySkillRateSpecified { get { return has__pbn__enemySkillRate; } }
		public void ResetenemySkillRate() { has__pbn__enemySkillRate = false; }
		
		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident
		{
			get {return __pbn__ident;}
			set { has__pbn__ident = true; __pbn__ident = value; }
		}
		public bool identSpecified { get { return has__pbn__ident; } }
		public void Resetident() { has__pbn__ident = false; }
		
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteBool(this.result);
			if(this.errorCode != default(int))
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
			if(this.battleToken != "")
			{
				writer.WriteTag(26);
				writer.WriteString(this.battleToken ?? "");
			}
			if(this.teamId != default(int))
			{
				writer.WriteTag(32);
				writer.WriteInt32(this.teamId);
			}
			if(this.info != null)
			{
				writer.WriteTag(42);
				writer.WriteMessage((msrw) => {
					if (this.info != null)
					{
						this.info.Encode(msrw);
					}
				});
			}
			if(this.seed != default(int))
			{
				writer.WriteTag(48);
				writer.WriteInt32(this.seed);
			}
			if(this.serverSeed != default(int))
			{
				writer.WriteTag(56);
				writer.WriteInt32(this.serverSeed);
			}
			// Each bool option is written only when true. False and unset both leave the field off
			// the wire, so decoding this output leaves the matching Specified property false in
			// either case.
			if(this.isFirst)
			{
				writer.WriteTag(64);
				writer.WriteBool(this.isFirst);
			}
			if(this.battleTeam != null)
			{
				// Tag 74 is field 9, length-delimited, holding the nested DBattleTeam body.
				writer.WriteTag(74);
				writer.WriteMessage((msrw) => {
					if (this.battleTeam != null)
					{
						this.battleTeam.Encode(msrw);
					}
				});
			}
			if(this.battleLogPush)
			{
				writer.WriteTag(80);
				writer.WriteBool(this.battleLogPush);
			}
			if(this.hasFamily)
			{
				writer.WriteTag(88);
				writer.WriteBool(this.hasFamily);
			}
			if(this.valhallaBoon)
			{
				writer.WriteTag(96);
				writer.WriteBool(this.valhallaBoon);
			}
			// Omitted only when exactly 0.0. Because -0.0 == 0.0 is true in C#, negative zero is
			// dropped as well.
			if(this.enemySkillRate != default(double))
			{
				// Tag 105 is field 13 with wire type 1 (fixed 64-bit), the form a double takes:
				// eight little-endian bytes rather than a varint.
				writer.WriteTag(105);
				writer.WriteDouble(this.enemySkillRate);
			}
			if(this.ident != default(int))
			{
				// Tag 112 is field 14, a varint.
				writer.WriteTag(112);
				writer.WriteInt32(this.ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.result = reader.ReadBool();
					break;
				case 16:
					this.errorCode = reader.ReadInt32();
					break;
				case 26:
					this.battleToken = reader.ReadString();
					break;
				case 32:
					this.teamId = reader.ReadInt32();
					break;
				case 42:
					// A new DStageLevelBattle is built for each occurrence of field 5, replacing
					// any earlier info.
					reader.ReadMessage((msgr) => {
						this.info = new DStageLevelBattle();
						this.info.Decode(msgr);
					});
					break;
				case 48:
					this.seed = reader.ReadInt32();
					break;
				case 56:
					this.serverSeed = reader.ReadInt32();
					break;
				case 64:
					this.isFirst = reader.ReadBool();
					break;
				case 74:
					reader.ReadMessage((msgr) => {
						this.battleTeam = new DBattleTeam();
						this.battleTeam.Decode(msgr);
					});
					break;
				case 80:
					this.battleLogPush = reader.ReadBool();
					break;
				case 88:
					this.hasFamily = reader.ReadBool();
					break;
				case 96:
					this.valhallaBoon = reader.ReadBool();
					break;
				// ReadDouble must match the fixed 64-bit wire type of tag 105. Reading a varint
				// here would leave the stream misaligned for every later tag.
				case 105:
					this.enemySkillRate = reader.ReadDouble();
					break;
				case 112:
					this.ident = reader.ReadInt32();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Nested body with no MessageID. levelId is always written, roundInfo is a repeated nested
	/// message, and each of the eleven counters has a has-flag and is written only when it is
	/// non-zero.
	/// </summary>
	public  class DStageLevelBattle : MessageBase
	{
		public int levelId
		{
			get;set;
		}
		private bool has__pbn__itemAmount;
		private int __pbn__itemAmount;
		public int itemAmount
		{
			get {return __pbn__itemAmount;}
			set { has__pbn__itemAmount = true; __pbn__itemAmount = value; }
		}
		public bool itemAmountSpecified { get { return has__pbn__itemAmount; } }
		public void ResetitemAmount() { has__pbn__itemAmount = false; }
		
		private bool has__pbn__item1Amount;
		private int __pbn__item1Amount;
		public int item1Amount
		{
			get {return __pbn__item1Amount;}
			set { has__pbn__item1Amount = true; __pbn__item1Amount = value; }
		}
		public bool item1AmountSpecified { get { return has__pbn__item1Amount; } }
		public void Resetitem1Amount() { has__pbn__item1Amount = false; }
		
		private bool has__pbn__item2Amount;
		private int __pbn__item2Amount;
		public int item2Amount
		{
			get {return __pbn__item2Amount;}
			set { has__pbn__item2Amount = true; __pbn__item2Amount = value; }
		}
		public bool item2AmountSpecified { get { return has__pbn__item2Amount; } }
		public void Resetitem2Amount() { has__pbn__item2Amount = false; }
		
		private bool has__pbn__heroAmount;
		private int __pbn__heroAmount;
		public int heroAmount
		{
			get {return __pbn__heroAmount;}
			set { has__pbn__heroAmount = true; __pbn__heroAmount = value; }
		}
		public bool heroAmountSpecified { get { return has__pbn__heroAmount; } }
		public void ResetheroAmount() { has__pbn__heroAmount = false; }
		
		private bool has__pbn__foodReward;
		private int __pbn__foodReward;
		public int foodReward
		{
			get {return __pbn__foodReward;}
			set { has__pbn__foodReward = true; __pbn__foodReward = value; }
		}
		public bool foodRewardSpecified { get { return has__pbn__foodReward; } }
		public void ResetfoodReward() { has__pbn__foodReward = false; }
		
		private bool has__pbn__ironReward;
		private int __pbn__ironReward;
		public int ironReward
		{
			get {return __pbn__ironReward;}
			set { has__pbn__ironReward = true; __pbn__ironReward = value; }
		}
		public bool ironRewardSpecified { get { return has__pbn__ironReward; } }
		public void ResetironReward() { has__pbn__ironReward = false; }
		
		private bool has__pbn__recruitReward;
		private int __pbn__recruitReward;
		public int recruitReward
		{
			get {return __pbn__recruitReward;}
			set { has__pbn__recruitReward = true; __pbn__recruitReward = value; }
		}
		public bool recruitRewardSpecified { get { return has__pbn__recruitReward; } }
		public void ResetrecruitReward() { has__pbn__recruitReward = false; }
		
		private bool has__pbn__diamondReward;
		private int __pbn__diamondReward;
		public int diamondReward
		{
			get {return __pbn__diamondReward;}
			set { has__pbn__diamondReward = true; __pbn__diamondReward = value; }
		}
		public bool diamondRewardSpecified { get { return has__pbn__diamondReward; } }
		public void ResetdiamondReward() { has__pbn__diamondReward = false; }
		
		private bool has__pbn__expReward;
		private int __pbn__expReward;
		public int expReward
		{
			get {return __pbn__expReward;}
			set { has__pbn__expReward = true; __pbn__expReward = value; }
		}
		public bool expRewardSpecified { get { return has__pbn__expReward; } }
		public void ResetexpReward() { has__pbn__expReward = false; }
		
		private bool has__pbn__troopAmount;
		private int __pbn__troopAmount;
		public int troopAmount
		{
			get {return __pbn__troopAmount;}
			set { has__pbn__troopAmount = true; __pbn__troopAmount = value; }
		}
		public bool troopAmountSpecified { get { return has__pbn__troopAmount; } }
		public void ResettroopAmount() { has__pbn__troopAmount = false; }
		
		private bool has__pbn__oreAmount;
		private int __pbn__oreAmount;
		public int oreAmount
		{
			get {return __pbn__oreAmount;}
			set { has__pbn__oreAmount = true; __pbn__oreAmount = value; }
		}
		public bool oreAmountSpecified { get { return has__pbn__oreAmount; } }
		public void ResetoreAmount() { has__pbn__oreAmount = false; }
		
		public List<DBattleRoundInfo> roundInfo
		{
			get;set;
		} = new List<DBattleRoundInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.levelId);
			// roundInfo is field 2 (tag 18) and is written straight after field 1, which keeps the
			// output in field-number order. Each round is its own length-delimited record.
			for(int i = 0; i < this.roundInfo.Count; ++i)
			{
				writer.WriteTag(18);
				DBattleRoundInfo itor = this.roundInfo[i];
				writer.WriteMessage((msrw) => {
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
			// The counters are fields 3 to 13, all varints, so their tags run from 24 to 104 in
			// steps of 8; for example foodReward is field 7 and 7 << 3 = 56.
			if(this.itemAmount != default(int))
			{
				writer.WriteTag(24);
				writer.WriteInt32(this.itemAmount);
			}
			if(this.item1Amount != default(int))
			{
				writer.WriteTag(32);
				writer.WriteInt32(this.item1Amount);
			}
			if(this.item2Amount != default(int))
			{
				writer.WriteTag(40);
				writer.WriteInt32(this.item2Amount);
			}
			if(this.heroAmount != default(int))
			{
				writer.WriteTag(48);
				writer.WriteInt32(this.heroAmount);
			}
			if(this.foodReward != default(int))
			{
				writer.WriteTag(56);
				writer.WriteInt32(this.foodReward);
			}
			if(this.ironReward != default(int))
			{
				writer.WriteTag(64);
				writer.WriteInt32(this.ironReward);
			}
			if(this.recruitReward != default(int))
			{
				writer.WriteTag(72);
				writer.WriteInt32(this.recruitReward);
			}
			if(this.diamondReward != default(int))
			{
				writer.WriteTag(80);
				writer.WriteInt32(this.diamondReward);
			}
			if(this.expReward != default(int))
			{
				writer.WriteTag(88);
				writer.WriteInt32(this.expReward);
			}
			if(this.troopAmount != default(int))
			{
				writer.WriteTag(96);
				writer.WriteInt32(this.troopAmount);
			}
			if(this.oreAmount != default(int))
			{
				writer.WriteTag(104);
				writer.WriteInt32(this.oreAmount);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.levelId = 0;
			// Clearing roundInfo means decoding into a reused instance does not append onto the
			// rounds from an earlier message.
			this.roundInfo.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.levelId = reader.ReadInt32();
					break;
				case 18:
					// Inside this case, roundInfo names the local variable, while this.roundInfo
					// is the list property it is added to.
					DBattleRoundInfo roundInfo = null;
					reader.ReadMessage((msgr) => {
						roundInfo = new DBattleRoundInfo();
						roundInfo.Decode(msgr);
					});
					this.roundInfo.Add(roundInfo);
					break;
				case 24:
					this.itemAmount = reader.ReadInt32();
					break;
				case 32:
					this.item1Amount = reader.ReadInt32();
					break;
				case 40:
					this.item2Amount = reader.ReadInt32();
					break;
				case 48:
					this.heroAmount = reader.ReadInt32();
					break;
				case 56:
					this.foodReward = reader.ReadInt32();
					break;
				case 64:
					this.ironReward = reader.ReadInt32();
					break;
				case 72:
					this.recruitReward = reader.ReadInt32();
					break;
				case 80:
					this.diamondReward = reader.ReadInt32();
					break;
				case 88:
					this.expReward = reader.ReadInt32();
					break;
				case 96:
					this.troopAmount = reader.ReadInt32();
					break;
				case 104:
					this.oreAmount = reader.ReadInt32();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Nested body inside DStageLevelBattle. wave and arraySn are always written, and monsters is
	/// repeated field 3 with one record per monster.
	/// </summary>
	public  class DBattleRoundInfo : MessageBase
	{
		public int wave
		{
			get;set;
		}
		public int arraySn
		{
			get;set;
		}
		public List<DBattleMonster> monsters
		{
			get;set;
		} = new List<DBattleMonster>();

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.wave);
			writer.WriteTag(16);
			writer.WriteInt32(this.arraySn);
			// Tag 26 is field 3, length-delimited, and an empty monster list writes no field 3 at
			// all. A null monster still gets its tag with no content written into its body.
			for(int i = 0; i < this.monsters.Count; ++i)
			{
				writer.WriteTag(26);
				DBattleMonster itor = this.monsters[i];
				writer.WriteMessage((msrw) => {
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.wave = 0;
			this.arraySn = 0;
			// Clearing monsters means a reused instance starts with no monsters before the loop
			// appends the ones in this stream.
			this.monsters.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					this.wave = reader.ReadInt32();
					break;
				case 16:
					this.arraySn = reader.ReadInt32();
					break;
				case 26:
					// Same pattern as the other repeated messages: the local is filled by the
					// callback and then appended, one DBattleMonster per tag-26 record in arrival
					// order.
					DBattleMonster monster = null;
					reader.ReadMessage((msgr) => {
						monster = new DBattleMonster();
						monster.Decode(msgr);
					});
					this.monsters.Add(monster);
					break;
				}
			}
		}
	}
}
