/*
 * Serializes and parses the league-war network messages by hand in the protobuf wire format, using
 * CodedOutputStream and CodedInputStream from Google.Protobuf. Each class overrides Encode and
 * Decode from MessageBase, and all but DWarBattleHero report a fixed MessageID; classes sharing a
 * name suffix have consecutive IDs. Encode writes each field as a precomputed tag (field number
 * shifted left three bits, ORed with the wire type) followed by its value. Decode loops over tags
 * until ReadTag returns 0 at end of input, matches them against the same constants and skips any
 * it does not know. Nested messages and lists go through lambda callbacks on WriteMessage and
 * ReadMessage, so decoding recurses into the element types' own Decode. Optional fields pair a
 * value with a has-flag or tri-state marker, but Encode chooses what to write by comparing against
 * zero, empty or false, not by those flags.
 */
using System.Collections.Generic;
using Google.Protobuf;
using System.Net.Sockets;
using static HotMsg.MsgDef;

namespace HotMsg
{
	/// <summary>
	/// Carries a list of DWarGrid entries as repeated field 1. Tag 10 is field 1 with wire type 2
	/// (length-delimited), computed as 1&lt;&lt;3|2.
	/// </summary>
	public class SCUpdateWarGrid : MessageBase
	{
		/// <summary>
		/// Fixed ID that tells message types apart; the IDs of this group run from 5204 to 5222.
		/// </summary>
		public override int MessageID { get { return 5204; } }
		public List<DWarGrid> grids { get; set; } = new List<DWarGrid> ();
		public override void Encode (CodedOutputStream writer)
		{
			for (int i = 0; i < grids.Count; i++) 
			{
				// Each element gets its own tag because repeated messages are not packed, so n
				// entries produce n tag-plus-body pairs.
				writer.WriteTag (10);
				DWarGrid grid = grids[i];
				// A null entry still gets the tag and a body with nothing written into it, so
				// every list slot produces one nested message on the wire.
				writer.WriteMessage ((msrw) => 
				{
					if (grid != null) 
					{
						grid.Encode (msrw);
					}
				});
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Clearing first makes a reused instance hold only the entries from this stream
			// instead of appending to those from an earlier decode.
			grids.Clear ();
			uint tag;
			// ReadTag yields 0 once input is exhausted, which ends the loop. Each recognized case
			// must consume its value so that the next ReadTag lands on a tag.
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
						// grid is assigned inside the callback; it is added after ReadMessage
						// returns and stays null only if the callback did not run.
						DWarGrid grid = null;
						reader.ReadMessage ((msgr) => 
						{
							grid = new DWarGrid ();
							grid.Decode (msgr);
						});
						grids.Add (grid);
						break;
					default:
						// Unknown fields are consumed and dropped, so a sender that adds fields
						// does not break this parser.
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Carries a list of 64-bit ids as repeated field 1, written in packed form and read in either
	/// packed or unpacked form.
	/// </summary>
	public class SCDeleteWarGrid : MessageBase
	{
		public override int MessageID { get { return 5205; } }
		public List<long> humanId { get; set; } = new List<long> ();
		public override void Encode (CodedOutputStream writer)
		{
			// Tag 10 marks field 1 as length-delimited: the ids go out as one packed block of
			// varints rather than one tag per id.
			writer.WriteTag (10);
			// The tag and block are written even when humanId is empty, so an empty list still
			// produces tag 10 on the wire.
			writer.WriteRepeated ((listw) => 
			{
				for (int i = 0; i < humanId.Count; i++) 
				{
					long id = humanId[i];
					listw.WriteInt64 (id);
				}
			});
		}
		
		public override void Decode (CodedInputStream reader)
		{
			humanId.Clear ();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// Tag 8 is field 1 with wire type 0, the unpacked form where each id carries
					// its own tag; accepting it alongside tag 10 lets either encoding fill the
					// same list.
					case 8:
						reader.ReadRepeatedUnPacked (8, (listr) => 
						{
							long id = listr.ReadInt64 ();
							humanId.Add (id);
						});
						break;
					// Tag 10 is the packed form that Encode produces. Ids from both forms are
					// appended in arrival order, e.g. a packed block of 4 and 5 followed by an
					// unpacked 6 yields [4, 5, 6].
					case 10:
						reader.ReadRepeated ((listr) => 
						{
							long id = listr.ReadInt64 ();
							humanId.Add (id);
						});
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//设置报名
	public class CSSetJoinWar : MessageBase
	{
		/// <summary>
		/// Its counterpart SCSetJoinWar uses the next ID, 5207.
		/// </summary>
		public override int MessageID { get { return 5206; } }
		public bool joinWar { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			// joinWar is always written as field 1, even when false.
			writer.WriteTag (8);
			writer.WriteBool (joinWar);
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Reset before reading so that an absent field 1 decodes as false rather than keeping
			// an earlier value.
			joinWar = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						joinWar = reader.ReadBool ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//设置报名
	public class SCSetJoinWar : MessageBase
	{
		public override int MessageID { get { return 5207; } }
		public bool result { get; set; }
		/// <summary>
		/// Presence flag for errorCode; every assignment sets it, including the one in Decode, and
		/// only ReseterrorCode clears it.
		/// </summary>
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		/// <summary>
		/// Assigning any value, 0 included, marks the field specified: errorCode = 0 makes
		/// errorCodeSpecified true even though Encode will not write it.
		/// </summary>
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		/// <summary>
		/// Clears only the presence flag; the stored value stays, so errorCode still returns it and
		/// Encode still writes it when nonzero.
		/// </summary>
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			// Whether field 2 is written depends on the value, not on errorCodeSpecified: 0 is
			// omitted and any other value goes out under tag 16. Negative values take ten bytes,
			// because WriteInt32 sign-extends them to 64 bits.
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Only result is reset. errorCode is not, so when field 2 is absent it keeps the value
			// and flag from earlier use of this instance.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//锁定目标
	public class CSLockTarget : MessageBase
	{
		/// <summary>
		/// Its counterpart SCLockTarget uses the next ID, 5209.
		/// </summary>
		public override int MessageID { get { return 5208; } }
		public long targetId { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			// targetId is always written as field 1, zero included.
			writer.WriteTag (8);
			writer.WriteInt64 (targetId);
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Reset so that a stream without field 1 decodes to target 0.
			targetId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//锁定目标
	public class SCLockTarget : MessageBase
	{
		public override int MessageID { get { return 5209; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		/// <summary>
		/// targetId follows the same presence pattern as errorCode and is sent as field 3.
		/// </summary>
		bool has__pbn__targetId;
		long __pbn__targetId;
		public long targetId 
		{
			get { return __pbn__targetId; }
			set
			{
				has__pbn__targetId = true;
				__pbn__targetId = value;
			}
		}
		public bool targetIdSpecified { get { return has__pbn__targetId; } }
		public void ResettargetId () { has__pbn__targetId = false; }
		
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
			// A zero targetId is omitted. On decode the property then keeps what the instance
			// already held, which is 0 for a new object.
			if (targetId != 0) 
			{
				// Tag 24 is field 3 with wire type 0, computed as 3<<3|0.
				writer.WriteTag (24);
				writer.WriteInt64 (targetId);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					case 24:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//攻击目标
	public class CSAttackTarget : MessageBase
	{
		/// <summary>
		/// Its counterpart SCAttackTarget uses the next ID, 5211.
		/// </summary>
		public override int MessageID { get { return 5210; } }
		public long targetId { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			// Always written as field 1, zero included.
			writer.WriteTag (8);
			writer.WriteInt64 (targetId);
		}
		
		public override void Decode (CodedInputStream reader)
		{
			targetId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//攻击目标
	public class SCAttackTarget : MessageBase
	{
		public override int MessageID { get { return 5211; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		bool has__pbn__targetId;
		long __pbn__targetId;
		public long targetId 
		{
			get { return __pbn__targetId; }
			set
			{
				has__pbn__targetId = true;
				__pbn__targetId = value;
			}
		}
		public bool targetIdSpecified { get { return has__pbn__targetId; } }
		public void ResettargetId () { has__pbn__targetId = false; }
		
		/// <summary>
		/// Same layout as SCLockTarget: result always written, errorCode and targetId only when
		/// nonzero.
		/// </summary>
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
			if (targetId != 0) 
			{
				writer.WriteTag (24);
				writer.WriteInt64 (targetId);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// errorCode and targetId are not reset, so absent fields keep the values from earlier
			// use of this instance.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					case 24:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//通知攻击目标
	public class SCAttackTargetMovie : MessageBase
	{
		public override int MessageID { get { return 5212; } }
		public long attackerId { get; set; }
		/// <summary>
		/// Both ids are plain longs with no presence flags.
		/// </summary>
		public long defenderId { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteInt64 (attackerId);
			// Tag 16 is field 2 as a varint. Both ids are written even when 0.
			writer.WriteTag (16);
			writer.WriteInt64 (defenderId);
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Both ids are reset, so an absent field decodes as 0.
			attackerId = 0;
			defenderId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						attackerId = reader.ReadInt64 ();
						break;
					case 16:
						defenderId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	

	//战斗请求
	public class CSLeagueWarBattle : MessageBase
	{
		/// <summary>
		/// Its counterpart SCLeagueWarBattle uses 5214. Field 1 holds the target, field 2 the
		/// repeated heroes and field 3 the optional ident.
		/// </summary>
		public override int MessageID { get { return 5213; } }
		public long targetId { get; set; }
		public List<DWarBattleHero> heros { get; set; } = new List<DWarBattleHero> ();
		bool has__pbn__ident;
		int __pbn__ident;
		public int ident 
		{
			get { return __pbn__ident; }
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}
		public bool identSpecified { get { return has__pbn__ident; } }
		public void Resetident () { has__pbn__ident = false; }
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteInt64 (targetId);
			for (int i = 0; i < heros.Count; i++) 
			{
				// Tag 18 is field 2, length-delimited: each list entry gets one tag and a nested
				// DWarBattleHero body, and a null entry is sent with an empty body.
				writer.WriteTag (18);
				DWarBattleHero hero = heros[i];
				writer.WriteMessage ((msrw) => 
				{
					if (hero != null) 
					{
						hero.Encode (msrw);
					}
				});
			}
			// ident is written only when nonzero, whatever identSpecified says.
			if (ident != 0) 
			{
				writer.WriteTag (24);
				writer.WriteInt32 (ident);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			targetId = 0;
			// targetId and heros are reset but ident is not, so an absent field 3 leaves the
			// earlier ident in place.
			heros.Clear ();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						targetId = reader.ReadInt64 ();
						break;
					case 18:
						DWarBattleHero hero = null;
						reader.ReadMessage ((msgr) => 
						{
							hero = new DWarBattleHero ();
							hero.Decode (msgr);
						});
						// Heroes are appended in wire order, so the order the sender built is
						// kept.
						heros.Add (hero);
						break;
					case 24:
						ident = reader.ReadInt32 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Overrides no MessageID and is used here only as the element type of CSLeagueWarBattle.heros.
	/// </summary>
	public class DWarBattleHero : MessageBase
	{
		public int id { get; set; }
		public int troopId { get; set; }
		public int position { get; set; }
		bool has__pbn__equipmentId;
		int __pbn__equipmentId;
		public int equipmentId 
		{
			get { return __pbn__equipmentId; }
			set
			{
				has__pbn__equipmentId = true;
				__pbn__equipmentId = value;
			}
		}
		public bool equipmentIdSpecified { get { return has__pbn__equipmentId; } }
		public void ResetequipmentId () { has__pbn__equipmentId = false; }
		public override void Encode (CodedOutputStream writer)
		{
			// id, troopId and position are always written as fields 1 to 3, even when 0; only
			// equipmentId is conditional.
			writer.WriteTag (8);
			writer.WriteInt32 (id);
			writer.WriteTag (16);
			writer.WriteInt32 (troopId);
			writer.WriteTag (24);
			writer.WriteInt32 (position);
			if (equipmentId != 0) 
			{
				// Tag 32 is field 4 as a varint.
				writer.WriteTag (32);
				writer.WriteInt32 (equipmentId);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// The three plain fields are reset. equipmentId is not, so decoding into a reused
			// object without field 4 keeps the old equipment id.
			id = 0;
			troopId = 0;
			position = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						id = reader.ReadInt32 ();
						break;
					case 16:
						troopId = reader.ReadInt32 ();
						break;
					case 24:
						position = reader.ReadInt32 ();
						break;
					case 32:
						equipmentId = reader.ReadInt32 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//战斗请求
	public class SCLeagueWarBattle : MessageBase
	{
		/// <summary>
		/// Reply with thirteen fields, numbered 1 to 13 in the order they are declared and encoded.
		/// </summary>
		public override int MessageID { get { return 5214; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		bool has__pbn__battleToken;
		string __pbn__battleToken;
		public string battleToken 
		{
			// The getter maps a null backing string to an empty one, so callers never see null,
			// and Encode needs only the comparison against the empty string.
			get { return __pbn__battleToken ?? ""; }
			set
			{
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
			}
		}
		public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
		public void ResetbattleToken () { has__pbn__battleToken = false; }
		bool has__pbn__seed;
		int __pbn__seed;
		public int seed 
		{
			get { return __pbn__seed; }
			set
			{
				has__pbn__seed = true;
				__pbn__seed = value;
			}
		}
		public bool seedSpecified { get { return has__pbn__seed; } }
		public void Resetseed () { has__pbn__seed = false; }
		/// <summary>
		/// battleTeam and opponentInfo have no presence flag: null means absent, and Encode skips
		/// them.
		/// </summary>
		public DBattleTeam battleTeam { get; set; }
		public DMatchInfo opponentInfo { get; set; }
		//内部标记 1：true, 0: flase; -1: unset
		int __pbn__battleLogPush = -1;
		/// <summary>
		/// Reading returns true only for marker 1, so unset (-1) and false (0) both read as false.
		/// </summary>
		public bool battleLogPush 
		{
			get { return __pbn__battleLogPush == 1; }
			set
			{
				__pbn__battleLogPush = value ? 1 : 0;
			}
		}
		public bool battleLogPushSpecified { get { return __pbn__battleLogPush != -1; } }
		public void ResetbattleLogPush () { __pbn__battleLogPush = -1; }
		bool has__pbn__skillId;
		int __pbn__skillId;
		public int skillId 
		{
			get { return __pbn__skillId; }
			set
			{
				has__pbn__skillId = true;
				__pbn__skillId = value;
			}
		}
		public bool skillIdSpecified { get { return has__pbn__skillId; } }
		public void ResetskillId () { has__pbn__skillId = false; }
		bool has__pbn__defenderPoint;
		float __pbn__defenderPoint;
		public float defenderPoint 
		{
			get { return __pbn__defenderPoint; }
			set
			{
				has__pbn__defenderPoint = true;
				__pbn__defenderPoint = value;
			}
		}
		public bool defenderPointSpecified { get { return has__pbn__defenderPoint; } }
		public void ResetdefenderPoint () { has__pbn__defenderPoint = false; }
		bool has__pbn__defenderBonusPoint;
		float __pbn__defenderBonusPoint;
		public float defenderBonusPoint 
		{
			get { return __pbn__defenderBonusPoint; }
			set
			{
				has__pbn__defenderBonusPoint = true;
				__pbn__defenderBonusPoint = value;
			}
		}
		public bool defenderBonusPointSpecified { get { return has__pbn__defenderBonusPoint; } }
		public void ResetdefenderBonusPoint () { has__pbn__defenderBonusPoint = false; }
		//内部标记 1：true, 0: flase; -1: unset
		int __pbn__hasFamily = -1;
		public bool hasFamily 
		{
			get { return __pbn__hasFamily == 1; }
			set
			{
				__pbn__hasFamily = value ? 1 : 0;
			}
		}
		public bool hasFamilySpecified { get { return __pbn__hasFamily != -1; } }
		public void ResethasFamily () { __pbn__hasFamily = -1; }
		bool has__pbn__enemySkillRate;
		double __pbn__enemySkillRate;
		public double enemySkillRate 
		{
			get { return __pbn__enemySkillRate; }
			set
			{
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
			}
		}
		public bool enemySkillRateSpecified { get { return has__pbn__enemySkillRate; } }
		public void ResetenemySkillRate () { has__pbn__enemySkillRate = false; }
		bool has__pbn__ident;
		int __pbn__ident;
		public int ident 
		{
			get { return __pbn__ident; }
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}
		public bool identSpecified { get { return has__pbn__ident; } }
		public void Resetident () { has__pbn__ident = false; }
		/// <summary>
		/// Each field after result is written only when it differs from its default, in ascending
		/// field order.
		/// </summary>
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
			// Null and empty tokens are both skipped, because the getter turns null into an empty
			// string. Tag 26 is field 3, length-delimited.
			if (battleToken != "") 
			{
				writer.WriteTag (26);
				writer.WriteString (battleToken ?? "");
			}
			if (seed != 0) 
			{
				writer.WriteTag (32);
				writer.WriteInt32 (seed);
			}
			// Tag 42 is field 5 and tag 50 is field 6, both nested messages, written only for
			// non-null objects.
			if (battleTeam != null) 
			{
				writer.WriteTag (42);
				writer.WriteMessage ((msrw) => 
				{
					if (battleTeam != null) 
					{
						battleTeam.Encode (msrw);
					}
				});
			}
			if (opponentInfo != null) 
			{
				writer.WriteTag (50);
				writer.WriteMessage ((msrw) => 
				{
					if (opponentInfo != null) 
					{
						opponentInfo.Encode (msrw);
					}
				});
			}
			// Only true is written: false and unset both skip tag 56, so the receiver cannot tell
			// an explicit false from absence.
			if (battleLogPush) 
			{
				writer.WriteTag (56);
				writer.WriteBool (battleLogPush);
			}
			if (skillId != 0) 
			{
				writer.WriteTag (64);
				writer.WriteInt32 (skillId);
			}
			// Tag 77 is field 9 with wire type 5, a fixed 4-byte float. The != 0 test skips 0 and
			// -0 but writes NaN, since NaN compares unequal to 0.
			if (defenderPoint != 0) 
			{
				writer.WriteTag (77);
				writer.WriteFloat (defenderPoint);
			}
			if (defenderBonusPoint != 0) 
			{
				// Tag 85 is field 10, also a fixed 4-byte float.
				writer.WriteTag (85);
				writer.WriteFloat (defenderBonusPoint);
			}
			// Tag 88 is field 11 as a varint; like battleLogPush, only true is sent.
			if (hasFamily) 
			{
				writer.WriteTag (88);
				writer.WriteBool (hasFamily);
			}
			if (enemySkillRate != 0) 
			{
				// Tag 97 is field 12 with wire type 1, a fixed 8-byte double.
				writer.WriteTag (97);
				writer.WriteDouble (enemySkillRate);
			}
			if (ident != 0) 
			{
				// Tag 104 is field 13 as a varint, since 13<<3 is 104.
				writer.WriteTag (104);
				writer.WriteInt32 (ident);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Only result is reset. Every other field keeps its earlier value and flag when absent
			// from the stream.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					case 26:
						battleToken = reader.ReadString ();
						break;
					case 32:
						seed = reader.ReadInt32 ();
						break;
					case 42:
						// Each occurrence of field 5 creates a new DBattleTeam, so a repeated
						// field replaces the earlier object instead of merging into it.
						reader.ReadMessage ((msgr) => 
						{
							battleTeam = new DBattleTeam ();
							battleTeam.Decode (msgr);
						});
						break;
					case 50:
						reader.ReadMessage ((msgr) => 
						{
							opponentInfo = new DMatchInfo ();
							opponentInfo.Decode (msgr);
						});
						break;
					case 56:
						// Assigning through the property turns the marker from -1 into 0 or 1, so
						// after decoding battleLogPushSpecified is true even for false.
						battleLogPush = reader.ReadBool ();
						break;
					case 64:
						skillId = reader.ReadInt32 ();
						break;
					case 77:
						// ReadFloat consumes exactly the four fixed bytes that wire type 5
						// promises; reading a varint here would misalign the following tag.
						defenderPoint = reader.ReadFloat ();
						break;
					case 85:
						defenderBonusPoint = reader.ReadFloat ();
						break;
					case 88:
						hasFamily = reader.ReadBool ();
						break;
					case 97:
						enemySkillRate = reader.ReadDouble ();
						break;
					case 104:
						ident = reader.ReadInt32 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Has no presence flags, and Decode resets all three fields, so a reused instance holds only
	/// what this stream carries.
	/// </summary>
	public class SCLeagueWarReward : MessageBase
	{
		public override int MessageID { get { return 5215; } }
		public int winStatus { get; set; }
		public DDropInfo dropInfo { get; set; }
		public List<DLeagueWarRewardInfo> infos { get; set; } = new List<DLeagueWarRewardInfo> ();
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			// winStatus is always written as field 1, zero included.
			writer.WriteInt32 (winStatus);
			// Field 2 is written unconditionally: a null dropInfo still sends tag 18 with an empty
			// body, so the receiver's case 18 runs even then.
			writer.WriteTag (18);
			writer.WriteMessage ((msrw) => 
			{
				if (dropInfo != null) 
				{
					dropInfo.Encode (msrw);
				}
			});
			for (int i = 0; i < infos.Count; i++) 
			{
				// Tag 26 is field 3, length-delimited, with one nested body per entry and null
				// entries sent empty.
				writer.WriteTag (26);
				DLeagueWarRewardInfo info = infos[i];
				writer.WriteMessage ((msrw) => 
				{
					if (info != null) 
					{
						info.Encode (msrw);
					}
				});
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			winStatus = 0;
			// dropInfo is set back to null so a stream without field 2 leaves it null.
			dropInfo = null;
			infos.Clear ();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						winStatus = reader.ReadInt32 ();
						break;
					case 18:
						reader.ReadMessage ((msgr) => 
						{
							dropInfo = new DDropInfo ();
							dropInfo.Decode (msgr);
						});
						break;
					case 26:
						DLeagueWarRewardInfo info = null;
						reader.ReadMessage ((msgr) => 
						{
							info = new DLeagueWarRewardInfo ();
							info.Decode (msgr);
						});
						infos.Add (info);
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}

	//检测是否可以攻击
	public class CSCanAttackTarget : MessageBase
	{
		/// <summary>
		/// Its counterpart SCCanAttackTarget uses the next ID, 5217.
		/// </summary>
		public override int MessageID { get { return 5216; } }
		public long targetId { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			// Always written as field 1, zero included.
			writer.WriteTag (8);
			writer.WriteInt64 (targetId);
		}
		public override void Decode (CodedInputStream reader)
		{
			targetId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//检测是否可以攻击
	public class SCCanAttackTarget : MessageBase
	{
		public override int MessageID { get { return 5217; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		bool has__pbn__targetId;
		long __pbn__targetId;
		public long targetId 
		{
			get { return __pbn__targetId; }
			set
			{
				has__pbn__targetId = true;
				__pbn__targetId = value;
			}
		}
		public bool targetIdSpecified { get { return has__pbn__targetId; } }
		public void ResettargetId () { has__pbn__targetId = false; }
		
		/// <summary>
		/// Same layout as SCLockTarget: result always, errorCode and targetId only when nonzero.
		/// </summary>
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
			if (targetId != 0) 
			{
				writer.WriteTag (24);
				writer.WriteInt64 (targetId);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// errorCode and targetId are not reset, so absent fields keep their earlier values.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					case 24:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Request with no fields: Encode writes nothing, and Decode reads and discards every tag until
	/// input ends, so any fields a sender adds are ignored.
	/// </summary>
	public class CSObtainCountReward : MessageBase 
	{ 
		public override int MessageID { get { return 5218; } } 
		public override void Encode (CodedOutputStream writer) { } 
		public override void Decode (CodedInputStream reader) 
		{ 
			while (reader.ReadTag() != 0) 
			 	reader.SkipLastField(); 
		} 
	} 
	
	public class SCObtainCountReward : MessageBase
	{
		/// <summary>
		/// Counterpart of CSObtainCountReward at 5218.
		/// </summary>
		public override int MessageID { get { return 5219; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// Only result is reset; errorCode keeps its earlier value when field 2 is absent.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//解除锁定
	public class CSReleaseLock : MessageBase
	{
		/// <summary>
		/// Its counterpart SCReleaseLock uses the next ID, 5221.
		/// </summary>
		public override int MessageID { get { return 5220; } }
		public long targetId { get; set; }
		public override void Encode (CodedOutputStream writer)
		{
			// Always written as field 1, zero included.
			writer.WriteTag (8);
			writer.WriteInt64 (targetId);
		}
		
		public override void Decode (CodedInputStream reader)
		{
			targetId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	//解除锁定
	public class SCReleaseLock : MessageBase
	{
		public override int MessageID { get { return 5221; } }
		public bool result { get; set; }
		bool has__pbn__errorCode;
		int __pbn__errorCode;
		public int errorCode 
		{
			get { return __pbn__errorCode; }
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
		public void ReseterrorCode () { has__pbn__errorCode = false; }
		bool has__pbn__targetId;
		long __pbn__targetId;
		public long targetId 
		{
			get { return __pbn__targetId; }
			set
			{
				has__pbn__targetId = true;
				__pbn__targetId = value;
			}
		}
		public bool targetIdSpecified { get { return has__pbn__targetId; } }
		public void ResettargetId () { has__pbn__targetId = false; }
		
		/// <summary>
		/// Same layout as SCLockTarget: result always, errorCode and targetId only when nonzero.
		/// </summary>
		public override void Encode (CodedOutputStream writer)
		{
			writer.WriteTag (8);
			writer.WriteBool (result);
			if (errorCode != 0) 
			{
				writer.WriteTag (16);
				writer.WriteInt32 (errorCode);
			}
			if (targetId != 0) 
			{
				writer.WriteTag (24);
				writer.WriteInt64 (targetId);
			}
		}
		
		public override void Decode (CodedInputStream reader)
		{
			// errorCode and targetId are not reset, so a stream missing them leaves the earlier
			// values in place.
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
						result = reader.ReadBool ();
						break;
					case 16:
						errorCode = reader.ReadInt32 ();
						break;
					case 24:
						targetId = reader.ReadInt64 ();
						break;
					default:
						reader.SkipLastField ();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Same empty shape as CSObtainCountReward, under ID 5222; its Decode likewise consumes and
	/// drops every field.
	/// </summary>
	public class CSObtainChestReward : MessageBase 
	{ 
		public override int MessageID { get { return 5222; } } 
		public override void Encode (CodedOutputStream writer) { } 
		public override void Decode (CodedInputStream reader) 
		{ 
			while (reader.ReadTag() != 0) 
			 	reader.SkipLastField(); 
		} 
	} 
}
