/*
 * Result of message 2685: a bool result plus a set of optional fields, namely errorCode, a battle
 * token string, a nested DStageLevelActivityBattle, two int seeds, a team id, a nested
 * DBattleTeam, two tri-state bools, a double rate and ident. Encode writes result first. It then
 * writes each other field in ascending field number, only when that field is non-default: nonzero,
 * non-empty, non-null or true. Decode fills fields as their tags arrive and skips unknown ones;
 * only result is reset beforehand.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCAllianceQuestBattle : MessageBase
	{
		public override int MessageID => 2685;
		public bool result { get; set; }
		public int errorCode
		{
			get
			{
				return __pbn__errorCode;
			}
			set
			{
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
			}
		}

		private bool has__pbn__errorCode;

		private int __pbn__errorCode;

		public bool errorCodeSpecified => has__pbn__errorCode;

		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}

		public string battleToken
		{
			get
			{
				// A null backing string reads as empty, so callers never get null and Encode's
				// empty check also covers null.
				return __pbn__battleToken ?? "";
			}
			set
			{
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
			}
		}

		private bool has__pbn__battleToken;

		private string __pbn__battleToken;

		public bool battleTokenSpecified => has__pbn__battleToken;

		public void ResetbattleToken()
		{
			has__pbn__battleToken = false;
		}

		public DStageLevelActivityBattle info { get; set; }
		/// <summary>
		/// seed and serverSeed are separate fields 6 and 7; both use the set-flag pattern and are
		/// sent only when nonzero.
		/// </summary>
		public int seed
		{
			get
			{
				return __pbn__seed;
			}
			set
			{
				has__pbn__seed = true;
				__pbn__seed = value;
			}
		}

		private bool has__pbn__seed;

		private int __pbn__seed;

		public bool seedSpecified => has__pbn__seed;

		public void Resetseed()
		{
			has__pbn__seed = false;
		}

		public int serverSeed
		{
			get
			{
				return __pbn__serverSeed;
			}
			set
			{
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
			}
		}

		private bool has__pbn__serverSeed;

		private int __pbn__serverSeed;

		public bool serverSeedSpecified => has__pbn__serverSeed;

		public void ResetserverSeed()
		{
			has__pbn__serverSeed = false;
		}

		public int teamId
		{
			get
			{
				return __pbn__teamId;
			}
			set
			{
				has__pbn__teamId = true;
				__pbn__teamId = value;
			}
		}

		private bool has__pbn__teamId;

		private int __pbn__teamId;

		public bool teamIdSpecified => has__pbn__teamId;

		public void ResetteamId()
		{
			has__pbn__teamId = false;
		}

		public DBattleTeam battleTeam { get; set; }
		/// <summary>
		/// Stored as an int where -1 means never set, 0 false and 1 true, so unset and false both
		/// read as false and only battleLogPushSpecified tells them apart.
		/// </summary>
		public bool battleLogPush
		{
			get
			{
				return __pbn__battleLogPush == 1;
			}
			set
			{
				__pbn__battleLogPush = value ? 1 : 0;
				
			}
		}

		/// <summary>
		/// Starts at -1 so a fresh message reports battleLogPushSpecified as false.
		/// </summary>
		private int __pbn__battleLogPush = -1;

		public bool battleLogPushSpecified => __pbn__battleLogPush != -1;

		public void ResetbattleLogPush()
		{
			__pbn__battleLogPush = -1;
		}

		public bool hasFamily
		{
			get
			{
				return __pbn__hasFamily == 1;
			}
			set
			{
				__pbn__hasFamily = value ? 1 : 0;
				
			}
		}

		/// <summary>
		/// Same -1/0/1 scheme as battleLogPush.
		/// </summary>
		private int __pbn__hasFamily = -1;

		public bool hasFamilySpecified => __pbn__hasFamily != -1;

		public void ResethasFamily()
		{
			__pbn__hasFamily = -1;
		}

		public double enemySkillRate
		{
			get
			{
				return __pbn__enemySkillRate;
			}
			set
			{
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
			}
		}

		private bool has__pbn__enemySkillRate;

		private double __pbn__enemySkillRate;

		public bool enemySkillRateSpecified => has__pbn__enemySkillRate;

		public void ResetenemySkillRate()
		{
			has__pbn__enemySkillRate = false;
		}

		public int ident
		{
			get
			{
				return __pbn__ident;
			}
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}

		private bool has__pbn__ident;

		private int __pbn__ident;

		public bool identSpecified => has__pbn__ident;

		public void Resetident()
		{
			has__pbn__ident = false;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteBool(result);
			if (errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(errorCode);
			}
			// Tag 26 is field 3 as length-delimited UTF-8; an empty token, whether set or not, is
			// not sent.
			if (battleToken != "")
			{
				writer.WriteTag(26u);
				writer.WriteString(battleToken ?? "");
			}
			if (info != null)
			{
				writer.WriteTag(42u);
				writer.WriteMessage(msrw =>
				{
				    if (info != null)
				    {
				        info.Encode(msrw);
				    }
				});
			}
			if (seed != 0)
			{
				writer.WriteTag(48u);
				writer.WriteInt32(seed);
			}
			if (serverSeed != 0)
			{
				writer.WriteTag(56u);
				writer.WriteInt32(serverSeed);
			}
			if (teamId != 0)
			{
				writer.WriteTag(64u);
				writer.WriteInt32(teamId);
			}
			if (battleTeam != null)
			{
				writer.WriteTag(74u);
				writer.WriteMessage(msrw =>
				{
				    if (battleTeam != null)
				    {
				        battleTeam.Encode(msrw);
				    }
				});
			}
			// Only true is sent, so a false battleLogPush looks the same on the wire as one never
			// set.
			if (battleLogPush)
			{
				writer.WriteTag(80u);
				writer.WriteBool(battleLogPush);
			}
			if (hasFamily)
			{
				writer.WriteTag(88u);
				writer.WriteBool(hasFamily);
			}
			// Tag 97 is field 12 with wire type 1 (12 << 3 | 1), the 8-byte fixed form a double
			// needs; 0.0 is skipped.
			if (enemySkillRate != 0)
			{
				writer.WriteTag(97u);
				writer.WriteDouble(enemySkillRate);
			}
			if (ident != 0)
			{
				// Tag 104 is 13 << 3, ident as a varint.
				writer.WriteTag(104u);
				writer.WriteInt32(ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						result = reader.ReadBool();
						break;
					case 16u:
						errorCode = reader.ReadInt32();
						break;
					case 26u:
						battleToken = reader.ReadString();
						break;
					// Tag 42 is field 5; there is no case for field 4, so it falls through to
					// SkipLastField.
					case 42u:
						reader.ReadMessage((msgr) =>
						{
						    info = new DStageLevelActivityBattle();
						    ((DStageLevelActivityBattle)info).Decode(msgr);
						});
						break;
					case 48u:
						seed = reader.ReadInt32();
						break;
					case 56u:
						serverSeed = reader.ReadInt32();
						break;
					case 64u:
						teamId = reader.ReadInt32();
						break;
					// Each occurrence of field 9 replaces battleTeam with a fresh DBattleTeam
					// decoded from the nested bytes.
					case 74u:
						reader.ReadMessage((msgr) =>
						{
						    battleTeam = new DBattleTeam();
						    ((DBattleTeam)battleTeam).Decode(msgr);
						});
						break;
					// Reading through the setter turns a received false into 0, so
					// battleLogPushSpecified becomes true.
					case 80u:
						battleLogPush = reader.ReadBool();
						break;
					case 88u:
						hasFamily = reader.ReadBool();
						break;
					case 97u:
						enemySkillRate = reader.ReadDouble();
						break;
					case 104u:
						ident = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
