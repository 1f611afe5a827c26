/*
 * Message 2673 where result is always written and every other field is optional. Optional fields
 * are sent only when nonzero, non-empty, non-null or true. Scalars use a has-flag with Specified
 * and Reset members, while the bools battleLogPush and hasFamily use a -1/0/1 tri-state int. info
 * and battleTeam are nested DStageLevelActivityBattle and DBattleTeam messages, written as
 * length-delimited fields 5 and 9. Field numbers run 1 to 3 and 5 to 14. Decode resets only
 * result, so a reused instance keeps other fields from an earlier message when they are absent.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class SCNewPveBattleStart : MessageBase
	{
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		private bool has__pbn__seed;
		private int __pbn__seed;
		private bool has__pbn__serverSeed;
		private int __pbn__serverSeed;
		private bool has__pbn__teamId;
		private int __pbn__teamId;
		/// <summary>
		/// Tri-state backing: -1 means unset, 0 false and 1 true. The getter returns true only for
		/// 1.
		/// </summary>
		private int __pbn__battleLogPush = -1;
		private int __pbn__hasFamily = -1;
		private bool has__pbn__difficulty;
		private int __pbn__difficulty;
		private bool has__pbn__enemySkillRate;
		private double __pbn__enemySkillRate;
		private bool has__pbn__ident;
		private int __pbn__ident;
		public override int MessageID
		{
			get
			{
				return 2673;
			}
		}
		/// <summary>
		/// Not optional: written on every Encode, and the only field Decode resets.
		/// </summary>
		public bool result
		{
			get;
			set;
		}
		public int errorCode
		{
			get
			{
				return this.__pbn__errorCode;
			}
			set
			{
				this.has__pbn__errorCode = true;
				this.__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified
		{
			get
			{
				return this.has__pbn__errorCode;
			}
		}
		public void ReseterrorCode()
		{
			this.has__pbn__errorCode = false;
		}
		/// <summary>
		/// The getter maps a null backing string to empty. Encode's != "" test relies on this to
		/// skip a null token.
		/// </summary>
		public string battleToken
		{
			get
			{
				return this.__pbn__battleToken ?? "";
			}
			set
			{
				this.has__pbn__battleToken = true;
				this.__pbn__battleToken = value;
			}
		}
		public bool battleTokenSpecified
		{
			get
			{
				return this.has__pbn__battleToken;
			}
		}
		public void ResetbattleToken()
		{
			this.has__pbn__battleToken = false;
		}
		/// <summary>
		/// Plain property with no flag. Null means absent and suppresses field 5 on Encode.
		/// </summary>
		public DStageLevelActivityBattle info
		{
			get;
			set;
		}
		public int seed
		{
			get
			{
				return this.__pbn__seed;
			}
			set
			{
				this.has__pbn__seed = true;
				this.__pbn__seed = value;
			}
		}
		public bool seedSpecified
		{
			get
			{
				return this.has__pbn__seed;
			}
		}
		public void Resetseed()
		{
			this.has__pbn__seed = false;
		}
		public int serverSeed
		{
			get
			{
				return this.__pbn__serverSeed;
			}
			set
			{
				this.has__pbn__serverSeed = true;
				this.__pbn__serverSeed = value;
			}
		}
		public bool serverSeedSpecified
		{
			get
			{
				return this.has__pbn__serverSeed;
			}
		}
		public void ResetserverSeed()
		{
			this.has__pbn__serverSeed = false;
		}
		public int teamId
		{
			get
			{
				return this.__pbn__teamId;
			}
			set
			{
				this.has__pbn__teamId = true;
				this.__pbn__teamId = value;
			}
		}
		public bool teamIdSpecified
		{
			get
			{
				return this.has__pbn__teamId;
			}
		}
		public void ResetteamId()
		{
			this.has__pbn__teamId = false;
		}
		public DBattleTeam battleTeam
		{
			get;
			set;
		}
		public bool battleLogPush
		{
			get
			{
				return this.__pbn__battleLogPush == 1;
			}
			set
			{
				this.__pbn__battleLogPush = (value ? 1 : 0);
			}
		}
		public bool battleLogPushSpecified
		{
			get
			{
				return this.__pbn__battleLogPush != -1;
			}
		}
		public void ResetbattleLogPush()
		{
			this.__pbn__battleLogPush = -1;
		}
		public bool hasFamily
		{
			get
			{
				return this.__pbn__hasFamily == 1;
			}
			set
			{
				this.__pbn__hasFamily = (value ? 1 : 0);
			}
		}
		public bool hasFamilySpecified
		{
			get
			{
				return this.__pbn__hasFamily != -1;
			}
		}
		public void ResethasFamily()
		{
			this.__pbn__hasFamily = -1;
		}
		public int difficulty
		{
			get
			{
				return this.__pbn__difficulty;
			}
			set
			{
				this.has__pbn__difficulty = true;
				this.__pbn__difficulty = value;
			}
		}
		public bool difficultySpecified
		{
			get
			{
				return this.has__pbn__difficulty;
			}
		}
		public void Resetdifficulty()
		{
			this.has__pbn__difficulty = false;
		}
		public double enemySkillRate
		{
			get
			{
				return this.__pbn__enemySkillRate;
			}
			set
			{
				this.has__pbn__enemySkillRate = true;
				this.__pbn__enemySkillRate = value;
			}
		}
		public bool enemySkillRateSpecified
		{
			get
			{
				return this.has__pbn__enemySkillRate;
			}
		}
		public void ResetenemySkillRate()
		{
			this.has__pbn__enemySkillRate = false;
		}
		public int ident
		{
			get
			{
				return this.__pbn__ident;
			}
			set
			{
				this.has__pbn__ident = true;
				this.__pbn__ident = value;
			}
		}
		public bool identSpecified
		{
			get
			{
				return this.has__pbn__ident;
			}
		}
		/// <summary>
		/// Clearing the flag leaves the stored value, so ident still reads and encodes as before.
		/// </summary>
		public void Resetident()
		{
			this.has__pbn__ident = false;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteBool(this.result);
			if (this.errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(this.errorCode);
			}
			if (this.battleToken != "")
			{
				writer.WriteTag(26u);
				writer.WriteString(this.battleToken ?? "");
			}
			// The outer null check decides whether tag 42 is written at all; the callback repeats
			// the check before encoding.
			if (this.info != null)
			{
				writer.WriteTag(42u);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (this.info != null)
					{
						this.info.Encode(msrw);
					}
				});
			}
			// seed, serverSeed and teamId are sent as plain varints under tags 48, 56 and 64
			// (fields 6 to 8), and only when nonzero. A value set to 0 reaches the receiver as
			// unspecified.
			if (this.seed != 0)
			{
				writer.WriteTag(48u);
				writer.WriteInt32(this.seed);
			}
			if (this.serverSeed != 0)
			{
				writer.WriteTag(56u);
				writer.WriteInt32(this.serverSeed);
			}
			if (this.teamId != 0)
			{
				writer.WriteTag(64u);
				writer.WriteInt32(this.teamId);
			}
			if (this.battleTeam != null)
			{
				writer.WriteTag(74u);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (this.battleTeam != null)
					{
						this.battleTeam.Encode(msrw);
					}
				});
			}
			// Bool fields are written only when true. False and unset both produce no bytes, and
			// on a fresh instance both decode as unset.
			if (this.battleLogPush)
			{
				writer.WriteTag(80u);
				writer.WriteBool(this.battleLogPush);
			}
			if (this.hasFamily)
			{
				writer.WriteTag(88u);
				writer.WriteBool(this.hasFamily);
			}
			if (this.difficulty != 0)
			{
				writer.WriteTag(96u);
				writer.WriteInt32(this.difficulty);
			}
			// Tag 105 is field 13 with wire type 1 (fixed 64-bit), matching WriteDouble: 13 << 3 |
			// 1 = 105. A rate of exactly 0.0 is omitted.
			if (this.enemySkillRate != 0.0)
			{
				writer.WriteTag(105u);
				writer.WriteDouble(this.enemySkillRate);
			}
			// Tag 112 is field 14 (14 << 3 = 112), varint.
			if (this.ident != 0)
			{
				writer.WriteTag(112u);
				writer.WriteInt32(this.ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// There are three tag ranges: up to 42 covers fields 1 to 3 and 5, 43 to 64 covers
				// fields 6 to 8, and above 64 covers fields 9 to 14. For example, tag 96 (field
				// 12) lands in the last range and sets difficulty.
				if (tag <= 42u)
				{
					if (tag != 8u)
					{
						if (tag == 16u)
						{
							this.errorCode = reader.ReadInt32();
							continue;
						}
						if (tag == 26u)
						{
							this.battleToken = reader.ReadString();
							continue;
						}
						if (tag == 42u)
						{
							// A new DStageLevelActivityBattle replaces info each time field 5 is
							// read, so if field 5 repeats, only the last one is kept.
							reader.ReadMessage(delegate(CodedInputStream msgr)
							{
								this.info = new DStageLevelActivityBattle();
								this.info.Decode(msgr);
							});
							continue;
						}
					}
					else
					{
						this.result = reader.ReadBool();
						continue;
					}
				}
				else if (tag <= 64u)
				{
					if (tag == 48u)
					{
						this.seed = reader.ReadInt32();
						continue;
					}
					if (tag == 56u)
					{
						this.serverSeed = reader.ReadInt32();
						continue;
					}
					if (tag == 64u)
					{
						this.teamId = reader.ReadInt32();
						continue;
					}
				}
				else
				{
					if (tag == 74u)
					{
						reader.ReadMessage(delegate(CodedInputStream msgr)
						{
							// As with info, a new DBattleTeam is built from the sub-message bytes
							// on every field-9 occurrence.
							this.battleTeam = new DBattleTeam();
							this.battleTeam.Decode(msgr);
						});
						continue;
					}
					if (tag == 80u)
					{
						this.battleLogPush = reader.ReadBool();
						continue;
					}
					if (tag == 88u)
					{
						this.hasFamily = reader.ReadBool();
						continue;
					}
					if (tag == 96u)
					{
						this.difficulty = reader.ReadInt32();
						continue;
					}
					if (tag == 105u)
					{
						this.enemySkillRate = reader.ReadDouble();
						continue;
					}
					if (tag == 112u)
					{
						this.ident = reader.ReadInt32();
						continue;
					}
				}
				// Field 4 and any tag with an unexpected wire type end here and are skipped.
				reader.SkipLastField();
			}
		}
	}
}
