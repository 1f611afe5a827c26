/*
 * Defines eleven message types, with fixed IDs from 2904 to 2914, and three nested record types
 * that have no ID. Each type writes and reads its own protobuf wire format by hand through
 * Google.Protobuf's CodedOutputStream and CodedInputStream. Encode writes fields in field-number
 * order. Decode resets some or all fields, then reads tags until the input runs out. Embedded
 * records go through WriteMessage and ReadMessage callbacks, which call the inner type's Encode or
 * Decode. Some optional fields keep a presence flag beside their value.
 */
#region Designer generated code



using System.Collections.Generic;

using Google.Protobuf;

using pb = global::Google.Protobuf;


namespace HotMsg
{
#region Messages
	/// <summary>
	/// All three int fields are written on every Encode, zeros included, so the encoded body always
	/// carries fields 1 to 3.
	/// </summary>
	public class CSNewBabelSelectBuff : MessageBase {
		/// <summary>
		/// MessageID is a constant per concrete message. Types without this override, such as
		/// DNewTowerBuff, appear here only inside another message.
		/// </summary>
		public override int MessageID { get { return 2904; } }
		
		public int buffId { get; set; }
		
		public int activitySN { get; set; }
		
		public int floorId { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			// Each tag is the field number shifted left three bits, ORed with the wire type. For
			// example, 8 is field 1 as a varint (1 << 3 | 0), 16 is field 2 and 24 is field 3.
			writer.WriteTag(8);
			writer.WriteInt32(buffId);
		
			writer.WriteTag(16);
			writer.WriteInt32(activitySN);
		
			writer.WriteTag(24);
			writer.WriteInt32(floorId);
		}

		public override void Decode(CodedInputStream reader) {
			// Decode resets every field first, so a field absent from the input reads as zero
			// instead of keeping a value from an earlier decode into the same instance.
			buffId = 0;
			activitySN = 0;
			floorId = 0;
				
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop. Any tag without a
			// case reaches default, where SkipLastField steps over its payload. This lets input
			// with extra fields still decode.
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						buffId = reader.ReadInt32();
						break;
					}
						
					case 16: {
						activitySN = reader.ReadInt32();
						break;
					}
						
					case 24: {
						floorId = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	public class SCNewBabelSelectBuff : MessageBase {
		public override int MessageID { get { return 2905; } }
		
		public bool result { get; set; }
		
		
		/// <summary>
		/// The list is created with the instance and is never set to null here, so Decode can Clear
		/// it and Encode can read Count without a null check.
		/// </summary>
		public List<int> buffId { get; set; } = new List<int>();
		public int floorId { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			// Tag 10 is field 1 with wire type 2, so the whole list goes out as one
			// length-delimited packed block. The tag is written even when buffId is empty.
			writer.WriteTag(10);
            	writer.WriteRepeated(listw => { for (int i = 0; i < buffId.Count; i++) { int item = buffId[i]; listw.WriteInt32(item); } });

			writer.WriteTag(16);
			writer.WriteBool(result);
			
            writer.WriteTag(24);
			writer.WriteInt32(floorId);
		}

		public override void Decode(CodedInputStream reader) {
			result = false;
			// Clearing matters because both list cases below append, so without it a reused
			// instance would accumulate ids across decodes.
			buffId.Clear();
			floorId = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 16: {
						result = reader.ReadBool();
						break;
					}

					// Field 1 is accepted in both encodings. Tag 8 carries one unpacked varint per
					// occurrence, and tag 10 carries the packed block that Encode writes. Both
					// append in arrival order, so input holding tag 8 twice and then a packed
					// block of three gives five entries.
					case 8u: {
						reader.ReadRepeatedUnPacked(8u, listr => { int item = listr.ReadInt32(); buffId.Add(item); });
						break;
					}
					case 10u: {
						reader.ReadRepeated(listr => { int item = listr.ReadInt32(); buffId.Add(item); });
						break;
					}	

					case 24: {
						floorId = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	public class CSNewBabelRankInfo : MessageBase {
		public override int MessageID { get { return 2906; } }
		
		public int activitySN { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(activitySN);
		}

		public override void Decode(CodedInputStream reader) {
			activitySN = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						activitySN = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	public class SCNewBabelRankInfo : MessageBase {
		public override int MessageID { get { return 2907; } }
		
		public int activitySN { get; set; }
		
		/// <summary>
		/// Assigning selfRank, including from Decode, sets this flag. selfRankSpecified reports the
		/// flag, and ResetselfRank clears only the flag while the stored number stays.
		/// </summary>
		private bool has__pbn__selfRank;
		private int __pbn__selfRank;
		public int selfRank {
			get { return __pbn__selfRank; }
			set {
				has__pbn__selfRank = true;
				__pbn__selfRank = value;
			}
		}					
		public bool selfRankSpecified {
			get { return has__pbn__selfRank; }
		}
		public void ResetselfRank() {
			has__pbn__selfRank = false;
		}
		
		public List<DNewHumanBabelRankingInfo> rankings { get; set; } = new List<DNewHumanBabelRankingInfo>();
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(activitySN);
			
			// Encode tests the value, not the presence flag, so selfRank set to 0 is never written
			// even though selfRankSpecified is true. Field 2 is never written by this class.
			if(selfRank != 0) {
				writer.WriteTag(24);
				writer.WriteInt32(selfRank);
			}if(rankings != null) {
            	for(int i = 0; i < rankings.Count; i++) {
            		// Tag 34 is field 4, length-delimited. Each entry gets its own tag and
            		// embedded message, and a null entry is written as a zero-length message.
            		writer.WriteTag(34);
            		DNewHumanBabelRankingInfo item = rankings[i];
            		writer.WriteMessage(msrw => { if (item != null) { item.Encode(msrw); } } );				
            	}
            }
			
		}

		public override void Decode(CodedInputStream reader) {
			activitySN = 0;
			// Decode resets activitySN and rankings but not selfRank. When field 3 is absent,
			// selfRank and its flag keep whatever the instance held before.
			rankings.Clear();
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						activitySN = reader.ReadInt32();
						break;
					}
						
					case 24: {
						selfRank = reader.ReadInt32();
						break;
					}
					
					case 34u: {
						DNewHumanBabelRankingInfo item = null;
						// item is assigned inside the callback, which ReadMessage runs over the
						// embedded bytes. The object it built is appended only after the call
						// returns.
						reader.ReadMessage(msgr => { item = new DNewHumanBabelRankingInfo(); item.Decode(msgr); } );
                        rankings.Add(item);
						break;
					}
				}
			}
		}
	}
	

	
	/// <summary>
	/// Has no MessageID and is written here only as an entry of SCNewBabelRankInfo field 4. Fields
	/// 1, 2, 3 and 10 are always written. Fields 4 to 6 and 11 to 14 carry presence flags and are
	/// written only when nonzero or non-empty.
	/// </summary>
	public class DNewHumanBabelRankingInfo : MessageBase {
		public long id { get; set; }
		
		public string name { get; set; }
		
		public int level { get; set; }
		
		private bool has__pbn__icon;
		private int __pbn__icon;
		public int icon {
			get { return __pbn__icon; }
			set {
				has__pbn__icon = true;
				__pbn__icon = value;
			}
		}					
		public bool iconSpecified {
			get { return has__pbn__icon; }
		}
		public void Reseticon() {
			has__pbn__icon = false;
		}
		
		private bool has__pbn__leagueName;
		private string __pbn__leagueName;
		public string leagueName {
			// A null backing string reads as an empty string. This is why Encode's comparison with
			// an empty string skips both null and empty league names.
			get { return __pbn__leagueName ?? ""; }
			set {
				has__pbn__leagueName = true;
				__pbn__leagueName = value;
			}
		}					
		public bool leagueNameSpecified {
			get { return has__pbn__leagueName; }
		}
		public void ResetleagueName() {
			has__pbn__leagueName = false;
		}
		
		private bool has__pbn__leagueId;
		private long __pbn__leagueId;
		public long leagueId {
			get { return __pbn__leagueId; }
			set {
				has__pbn__leagueId = true;
				__pbn__leagueId = value;
			}
		}					
		public bool leagueIdSpecified {
			get { return has__pbn__leagueId; }
		}
		public void ResetleagueId() {
			has__pbn__leagueId = false;
		}
		
		public int score { get; set; }
		
		private bool has__pbn__ranking;
		private int __pbn__ranking;
		public int ranking {
			get { return __pbn__ranking; }
			set {
				has__pbn__ranking = true;
				__pbn__ranking = value;
			}
		}					
		public bool rankingSpecified {
			get { return has__pbn__ranking; }
		}
		public void Resetranking() {
			has__pbn__ranking = false;
		}
		
		private bool has__pbn__medal;
		private int __pbn__medal;
		public int medal {
			get { return __pbn__medal; }
			set {
				has__pbn__medal = true;
				__pbn__medal = value;
			}
		}					
		public bool medalSpecified {
			get { return has__pbn__medal; }
		}
		public void Resetmedal() {
			has__pbn__medal = false;
		}
		
		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long avatarInfo {
			get { return __pbn__avatarInfo; }
			set {
				has__pbn__avatarInfo = true;
				__pbn__avatarInfo = value;
			}
		}					
		public bool avatarInfoSpecified {
			get { return has__pbn__avatarInfo; }
		}
		public void ResetavatarInfo() {
			has__pbn__avatarInfo = false;
		}
		
		private bool has__pbn__floor;
		private int __pbn__floor;
		public int floor {
			get { return __pbn__floor; }
			set {
				has__pbn__floor = true;
				__pbn__floor = value;
			}
		}					
		public bool floorSpecified {
			get { return has__pbn__floor; }
		}
		public void Resetfloor() {
			has__pbn__floor = false;
		}
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt64(id);
			
			writer.WriteTag(18);
			// Tag 18 is field 2, length-delimited. A null name is written as an empty string, and
			// Decode resets name to an empty string rather than null, so a decoded name is not
			// null when field 2 is absent.
			writer.WriteString(name ?? "");
			
			writer.WriteTag(24);
			writer.WriteInt32(level);
			
			if(icon != 0) {
				writer.WriteTag(32);
				writer.WriteInt32(icon);
			}if(leagueName != "") {
				writer.WriteTag(42);
				writer.WriteString(leagueName ?? "");
			}if(leagueId != 0) {
				writer.WriteTag(48);
				writer.WriteInt64(leagueId);
			}
			// Tag 80 is field 10 as a varint (10 << 3 = 80). Field numbers 7 to 9 have no member
			// here, so such tags in input go to the default branch and are skipped.
			writer.WriteTag(80);
			writer.WriteInt32(score);
			
			if(ranking != 0) {
				writer.WriteTag(88);
				writer.WriteInt32(ranking);
			}if(medal != 0) {
				writer.WriteTag(96);
				writer.WriteInt32(medal);
			}if(avatarInfo != 0) {
				writer.WriteTag(104);
				// WriteInt64 writes a plain varint, so a negative avatarInfo takes ten bytes on
				// the wire, while small positive values take one or two.
				writer.WriteInt64(avatarInfo);
			}if(floor != 0) {
				writer.WriteTag(112);
				writer.WriteInt32(floor);
			}
		}

		public override void Decode(CodedInputStream reader) {
			// Only the four always-written fields are reset. The flagged fields keep their earlier
			// values and flags when absent from the input.
			id = 0L;
			name = "";
			level = 0;
			score = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						id = reader.ReadInt64();
						break;
					}
						
					case 18: {
						name = reader.ReadString();
						break;
					}
						
					case 24: {
						level = reader.ReadInt32();
						break;
					}
						
					case 32: {
						icon = reader.ReadInt32();
						break;
					}
						
					case 42: {
						leagueName = reader.ReadString();
						break;
					}
						
					case 48: {
						leagueId = reader.ReadInt64();
						break;
					}
						
					case 80: {
						score = reader.ReadInt32();
						break;
					}
						
					case 88: {
						ranking = reader.ReadInt32();
						break;
					}
						
					case 96: {
						medal = reader.ReadInt32();
						break;
					}
						
					case 104: {
						avatarInfo = reader.ReadInt64();
						break;
					}
						
					case 112: {
						floor = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Every field is written on each Encode, zeros included, and Decode resets all five, so a
	/// decoded instance never keeps earlier data.
	/// </summary>
	public class SCNewSendSettlementUI : MessageBase {
		public override int MessageID { get { return 2908; } }
		
		public int floor { get; set; }
		
		public int score { get; set; }
		
		public int ranking { get; set; }

		public DDropInfo reward { get; set; }

		public int activitySN { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(floor);
			
			writer.WriteTag(16);
			writer.WriteInt32(score);
			
			writer.WriteTag(24);
			writer.WriteInt32(ranking);
			
			writer.WriteTag(34);
			// reward is written even when null, as a zero-length message under tag 34. Decode's
			// case 34 then creates a new DDropInfo, so after a round trip reward is non-null.
			writer.WriteMessage(msrw => { if (reward != null) { reward.Encode(msrw); } });
		
			writer.WriteTag(40);
			writer.WriteInt32(activitySN);
		}

		public override void Decode(CodedInputStream reader) {
			floor = 0;
			score = 0;
			ranking = 0;
			// Setting reward to null here means it stays null only when field 4 is missing from
			// the input entirely.
			reward = null;
			activitySN = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						floor = reader.ReadInt32();
						break;
					}
						
					case 16: {
						score = reader.ReadInt32();
						break;
					}
						
					case 24: {
						ranking = reader.ReadInt32();
						break;
					}
					
					case 34: {
						reader.ReadMessage(msgr => { reward = new DDropInfo(); reward.Decode(msgr); } );
						break;
					}
						
					case 40: {
						activitySN = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	

	
	/// <summary>
	/// Carries one int field, written even when zero, so the body is never empty.
	/// </summary>
	public class CSNewRankReward : MessageBase {
		public override int MessageID { get { return 2909; } }
		
		public int activitySN { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(activitySN);
		}

		public override void Decode(CodedInputStream reader) {
			activitySN = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						activitySN = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	public class SCNewRankReward : MessageBase {
		public override int MessageID { get { return 2910; } }
		
		public List<DNewRankRewardInfo> rankInfo { get; set; } = new List<DNewRankRewardInfo>();

		public override void Encode (CodedOutputStream writer) {
            // Writes one tag-10 embedded message per entry. An empty list writes nothing, so an
            // encoded instance with no entries is zero bytes long.
            if (rankInfo != null) {
                for (int i = 0; i < rankInfo.Count; i++) {
                    writer.WriteTag(10);
                    DNewRankRewardInfo item = rankInfo[i];
                    writer.WriteMessage(msrw => { if (item != null) { item.Encode(msrw); } } );				
                }
            }
		}

		public override void Decode(CodedInputStream reader) {
			rankInfo.Clear();
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
					
					case 10u: {
						DNewRankRewardInfo item = null;
						reader.ReadMessage(msgr => { item = new DNewRankRewardInfo(); item.Decode(msgr); } );
                        rankInfo.Add(item);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// One entry of SCNewRankReward. It holds two ints and a reward that is always written under
	/// tag 26, which is field 3, length-delimited. A null reward therefore also decodes as a new
	/// DDropInfo.
	/// </summary>
	public class DNewRankRewardInfo : MessageBase {
		public int rankBegin { get; set; }
		
		public int rankEnd { get; set; }

		public DDropInfo reward { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(rankBegin);
			
			writer.WriteTag(16);
			writer.WriteInt32(rankEnd);
		
			writer.WriteTag(26);
			writer.WriteMessage(msrw => { if (reward != null) { reward.Encode(msrw); } });
		}

		public override void Decode(CodedInputStream reader) {
			rankBegin = 0;
			rankEnd = 0;
			// Reset so that a missing field 3 leaves reward null rather than reusing an object
			// from a previous decode.
			reward = null;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						rankBegin = reader.ReadInt32();
						break;
					}
						
					case 16: {
						rankEnd = reader.ReadInt32();
						break;
					}
						
					case 26: {
						reader.ReadMessage(msgr => { reward = new DDropInfo(); reward.Decode(msgr); } );
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Has no fields. Encode writes nothing and Decode only skips whatever tags arrive, so the
	/// message's ID alone is what is sent.
	/// </summary>
	public class CSNewCollectBabelReward : MessageBase {
		public override int MessageID { get { return 2911; } }
		
		public override void Encode (CodedOutputStream writer) {
		}

		public override void Decode(CodedInputStream reader) {
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Only result is always written. Every other field is written only when nonzero, non-empty,
	/// non-null or true, and Decode resets only result.
	/// </summary>
	public class SCNewBabelBattleStart : MessageBase {
		public override int MessageID { get { return 2912; } }
		
		public bool result { get; set; }

		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		public int errorCode {
			get { return __pbn__errorCode; }
			set {
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}					
		public bool errorCodeSpecified {
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode() {
			has__pbn__errorCode = false;
		}
		
		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken {
			get { return __pbn__battleToken ?? ""; }
			set {
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
			}
		}					
		public bool battleTokenSpecified {
			get { return has__pbn__battleToken; }
		}
		public void ResetbattleToken() {
			has__pbn__battleToken = false;
		}
		
		public DStageLevelActivityBattle info { get; set; }

		private bool has__pbn__seed;
		private int __pbn__seed;
		public int seed {
			get { return __pbn__seed; }
			set {
				has__pbn__seed = true;
				__pbn__seed = value;
			}
		}					
		public bool seedSpecified {
			get { return has__pbn__seed; }
		}
		public void Resetseed() {
			has__pbn__seed = false;
		}
		
		private bool has__pbn__serverSeed;
		private int __pbn__serverSeed;
		public int serverSeed {
			get { return __pbn__serverSeed; }
			set {
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
			}
		}					
		public bool serverSeedSpecified {
			get { return has__pbn__serverSeed; }
		}
		public void ResetserverSeed() {
			has__pbn__serverSeed = false;
		}
		
		private bool has__pbn__teamId;
		private int __pbn__teamId;
		public int teamId {
			get { return __pbn__teamId; }
			set {
				has__pbn__teamId = true;
				__pbn__teamId = value;
			}
		}					
		public bool teamIdSpecified {
			get { return has__pbn__teamId; }
		}
		public void ResetteamId() {
			has__pbn__teamId = false;
		}
		
		public DBattleTeam battleTeam { get; set; }
		
		/// <summary>
		/// This boolean uses a three-state int instead of a separate flag: -1 means unset, 0 means
		/// false and 1 means true. A new instance reports battleLogPushSpecified false and
		/// battleLogPush false.
		/// </summary>
		private int __pbn__battleLogPush = -1;
		public bool battleLogPush {
			get { return __pbn__battleLogPush == 1; }
			set { __pbn__battleLogPush = value ? 1 : 0; }
		}
		public bool battleLogPushSpecified {
			get { return __pbn__battleLogPush != -1; }
		}
		public void ResetbattleLogPush() {
			__pbn__battleLogPush = -1;
		}
		
		private int __pbn__hasFamily = -1;
		public bool hasFamily {
			get { return __pbn__hasFamily == 1; }
			set { __pbn__hasFamily = value ? 1 : 0; }
		}
		public bool hasFamilySpecified {
			get { return __pbn__hasFamily != -1; }
		}
		public void ResethasFamily() {
			__pbn__hasFamily = -1;
		}
		
		private bool has__pbn__enemySkillRate;
		private double __pbn__enemySkillRate;
		public double enemySkillRate {
			get { return __pbn__enemySkillRate; }
			set {
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
			}
		}					
		public bool enemySkillRateSpecified {
			get { return has__pbn__enemySkillRate; }
		}
		public void ResetenemySkillRate() {
			has__pbn__enemySkillRate = false;
		}
		
		private bool has__pbn__ident;
		private int __pbn__ident;
		public int ident {
			get { return __pbn__ident; }
			set {
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}					
		public bool identSpecified {
			get { return has__pbn__ident; }
		}
		public void Resetident() {
			has__pbn__ident = false;
		}
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteBool(result);
			
			if(errorCode != 0) {
				writer.WriteTag(16);
				writer.WriteInt32(errorCode);
			}if(battleToken != "") {
				writer.WriteTag(26);
				writer.WriteString(battleToken ?? "");
			}if(info != null) {
				writer.WriteTag(42);
				// info and battleTeam are written only when non-null, so an absent embedded
				// message leaves them untouched on decode.
				writer.WriteMessage(msrw => { if (info != null) { info.Encode(msrw); } });
			}if(seed != 0) {
				writer.WriteTag(48);
				writer.WriteInt32(seed);
			}if(serverSeed != 0) {
				writer.WriteTag(56);
				writer.WriteInt32(serverSeed);
			}if(teamId != 0) {
				writer.WriteTag(64);
				writer.WriteInt32(teamId);
			}if(battleTeam != null) {
				writer.WriteTag(74);
				writer.WriteMessage(msrw => { if (battleTeam != null) { battleTeam.Encode(msrw); } });
			}if(battleLogPush) {
				// Only true is written. A sender that sets false produces the same bytes as one
				// that never set the field, and the receiver's Specified stays false in both
				// cases.
				writer.WriteTag(80);
				writer.WriteBool(battleLogPush);
			}if(hasFamily) {
				writer.WriteTag(88);
				writer.WriteBool(hasFamily);
			}if(enemySkillRate != 0) {
				// Tag 97 is field 12 with wire type 1, the fixed 64-bit encoding a double uses (12
				// << 3 = 96, plus 1). The != 0 test also skips -0.0, because -0.0 == 0 in C#,
				// while NaN is written.
				writer.WriteTag(97);
				writer.WriteDouble(enemySkillRate);
			}if(ident != 0) {
				writer.WriteTag(104);
				writer.WriteInt32(ident);
			}
		}

		public override void Decode(CodedInputStream reader) {
			// Only result is reset, so the flagged fields, info, battleTeam and the three-state
			// booleans keep earlier values when absent from the input.
			result = false;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						result = reader.ReadBool();
						break;
					}
						
					case 16: {
						errorCode = reader.ReadInt32();
						break;
					}
						
					case 26: {
						battleToken = reader.ReadString();
						break;
					}
					
					case 42: {
						reader.ReadMessage(msgr => { info = new DStageLevelActivityBattle(); info.Decode(msgr); } );
						break;
					}
						
					case 48: {
						seed = reader.ReadInt32();
						break;
					}
						
					case 56: {
						serverSeed = reader.ReadInt32();
						break;
					}
						
					case 64: {
						teamId = reader.ReadInt32();
						break;
					}
					
					case 74: {
						reader.ReadMessage(msgr => { battleTeam = new DBattleTeam(); battleTeam.Decode(msgr); } );
						break;
					}
						
					case 80: {
						// Any assignment, even of false, moves the backing int off -1, so a
						// decoded field 10 always makes battleLogPushSpecified true.
						battleLogPush = reader.ReadBool();
						break;
					}
						
					case 88: {
						hasFamily = reader.ReadBool();
						break;
					}
						
					case 97: {
						enemySkillRate = reader.ReadDouble();
						break;
					}
						
					case 104: {
						ident = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A single repeated embedded field. Encode emits one tag-10 message per entry, and Decode
	/// clears the list before appending decoded entries in arrival order.
	/// </summary>
	public class SCNewTowerBuff : MessageBase {
		public override int MessageID { get { return 2913; } }
		
		public List<DNewTowerBuff> towerBuff { get; set; } = new List<DNewTowerBuff>();
		
		public override void Encode (CodedOutputStream writer) {
			if(towerBuff != null) {
            	for(int i = 0; i < towerBuff.Count; i++) {
            		writer.WriteTag(10);
            		DNewTowerBuff item = towerBuff[i];
            		writer.WriteMessage(msrw => { if (item != null) { item.Encode(msrw); } } );				
            	}
            }
			
		}

		public override void Decode(CodedInputStream reader) {
			towerBuff.Clear();
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 10u: {
						DNewTowerBuff item = null;
						// ReadMessage limits the inner Decode to the embedded length, so the inner
						// loop ends at the end of that entry and not at the end of the whole
						// message.
						reader.ReadMessage(msgr => { item = new DNewTowerBuff(); item.Decode(msgr); } );
                        towerBuff.Add(item);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Entry type of SCNewTowerBuff's list. Both ints are written even when zero.
	/// </summary>
	public class DNewTowerBuff : MessageBase {
		public int sn { get; set; }
		
		public int times { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			writer.WriteInt32(sn);
			
			writer.WriteTag(16);
			writer.WriteInt32(times);
		}

		public override void Decode(CodedInputStream reader) {
			sn = 0;
			times = 0;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						sn = reader.ReadInt32();
						break;
					}
						
					case 16: {
						times = reader.ReadInt32();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Carries one int64 field, always written as tag 8, which is field 1 as a varint.
	/// </summary>
	public class CSNewGetBabelRankHumanInfo : MessageBase {
		public override int MessageID { get { return 2914; } }
		
		public long humanId { get; set; }
		
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag(8);
			// WriteInt64 is a plain varint, so a negative humanId takes the full ten bytes.
			writer.WriteInt64(humanId);
		}

		public override void Decode(CodedInputStream reader) {
			humanId = 0L;
				
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
					default:
						reader.SkipLastField();
						break;
						
					case 8: {
						humanId = reader.ReadInt64();
						break;
					}
				}
			}
		}
	}
#endregion

}

#endregion Designer generated code
