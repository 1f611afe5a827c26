/*
 * Carries the battle reply with message ID 3309: a required result plus an optional token, team,
 * seed, counters, flags, an enemy hero list and a nested battle team. Int, double and string
 * fields pair a value with a has-flag that their setters turn on. The two bools use a -1/0/1
 * tri-state, while battleTeam and enermyHeros rely on null and list contents instead. Encode
 * always writes result, and writes every other field only when it is non-zero, non-empty, true or
 * non-null. Decode resets only result and the hero list before reading tags until the stream ends.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestBattle : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3309;
            }
        }
        /// <summary>
        /// Required field: Encode writes it as tag 8 whether true or false, and Decode resets it to
        /// false.
        /// </summary>
        public bool result
        {
            get;
            set;
        }
        bool has__pbn__errorCode;
        int __pbn__errorCode;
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
        public bool errorCodeSpecified
        {
            get
            {
                return has__pbn__errorCode;
            }
        }
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }
        bool has__pbn__battleToken;
        /// <summary>
        /// The backing string may be null; the getter maps null to empty.
        /// </summary>
        string __pbn__battleToken;
        public string battleToken
        {
            get
            {
                return __pbn__battleToken ?? "";
            }

            set
            {
                has__pbn__battleToken = true;
                __pbn__battleToken = value;
            }
        }
        public bool battleTokenSpecified
        {
            get
            {
                return has__pbn__battleToken;
            }
        }
        /// <summary>
        /// Clears only the flag. The stored token stays, and Encode still writes it when it is
        /// non-empty.
        /// </summary>
        public void ResetbattleToken()
        {
            has__pbn__battleToken = false;
        }
        bool has__pbn__teamId;
        int __pbn__teamId;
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
        public bool teamIdSpecified
        {
            get
            {
                return has__pbn__teamId;
            }
        }
        public void ResetteamId()
        {
            has__pbn__teamId = false;
        }
        bool has__pbn__seed;
        int __pbn__seed;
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
        public bool seedSpecified
        {
            get
            {
                return has__pbn__seed;
            }
        }
        public void Resetseed()
        {
            has__pbn__seed = false;
        }
        bool has__pbn__rebattleAmount;
        int __pbn__rebattleAmount;
        public int rebattleAmount
        {
            get
            {
                return __pbn__rebattleAmount;
            }

            set
            {
                has__pbn__rebattleAmount = true;
                __pbn__rebattleAmount = value;
            }
        }
        public bool rebattleAmountSpecified
        {
            get
            {
                return has__pbn__rebattleAmount;
            }
        }
        public void ResetrebattleAmount()
        {
            has__pbn__rebattleAmount = false;
        }
        /// <summary>
        /// Has no has-flag: a null battleTeam means absent, and Decode replaces it only when tag 58
        /// arrives.
        /// </summary>
        public DBattleTeam battleTeam
        {
            get;
            set;
        }
        /// <summary>
        /// -1 means unset, 0 false and 1 true, the same as hasFamily below.
        /// </summary>
        int __pbn__battleLogPush = -1;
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
        public bool battleLogPushSpecified
        {
            get
            {
                return (__pbn__battleLogPush != -1);
            }
        }
        public void ResetbattleLogPush()
        {
            __pbn__battleLogPush = -1;
        }
        int __pbn__hasFamily = -1;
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
        public bool hasFamilySpecified
        {
            get
            {
                return (__pbn__hasFamily != -1);
            }
        }
        public void ResethasFamily()
        {
            __pbn__hasFamily = -1;
        }
        /// <summary>
        /// Starts as an empty list. It must not be set to null, since Encode reads its Count and
        /// Decode calls Clear on it.
        /// </summary>
        public System.Collections.Generic.List<DMatchHero> enermyHeros
        {
            get;
            set;
        } = new System.Collections.Generic.List<DMatchHero>();

        bool has__pbn__skillId;
        int __pbn__skillId;
        public int skillId
        {
            get
            {
                return __pbn__skillId;
            }

            set
            {
                has__pbn__skillId = true;
                __pbn__skillId = value;
            }
        }
        public bool skillIdSpecified
        {
            get
            {
                return has__pbn__skillId;
            }
        }
        public void ResetskillId()
        {
            has__pbn__skillId = false;
        }
        bool has__pbn__enemySkillRate;
        /// <summary>
        /// Stored as a double and sent as a fixed 64-bit value under tag 97.
        /// </summary>
        double __pbn__enemySkillRate;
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
        public bool enemySkillRateSpecified
        {
            get
            {
                return has__pbn__enemySkillRate;
            }
        }
        public void ResetenemySkillRate()
        {
            has__pbn__enemySkillRate = false;
        }
        bool has__pbn__battleCount;
        int __pbn__battleCount;
        public int battleCount
        {
            get
            {
                return __pbn__battleCount;
            }

            set
            {
                has__pbn__battleCount = true;
                __pbn__battleCount = value;
            }
        }
        public bool battleCountSpecified
        {
            get
            {
                return has__pbn__battleCount;
            }
        }
        public void ResetbattleCount()
        {
            has__pbn__battleCount = false;
        }
        bool has__pbn__winCount;
        int __pbn__winCount;
        public int winCount
        {
            get
            {
                return __pbn__winCount;
            }

            set
            {
                has__pbn__winCount = true;
                __pbn__winCount = value;
            }
        }
        public bool winCountSpecified
        {
            get
            {
                return has__pbn__winCount;
            }
        }
        public void ResetwinCount()
        {
            has__pbn__winCount = false;
        }
        bool has__pbn__model;
        int __pbn__model;
        public int model
        {
            get
            {
                return __pbn__model;
            }

            set
            {
                has__pbn__model = true;
                __pbn__model = value;
            }
        }
        public bool modelSpecified
        {
            get
            {
                return has__pbn__model;
            }
        }
        public void Resetmodel()
        {
            has__pbn__model = false;
        }
        bool has__pbn__ident;
        int __pbn__ident;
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
        public bool identSpecified
        {
            get
            {
                return has__pbn__ident;
            }
        }
        public void Resetident()
        {
            has__pbn__ident = false;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(8);
			writer.WriteBool(result);
			// Like the other optional fields, errorCode is sent only when non-zero.
			// errorCodeSpecified is not consulted, so an explicitly set 0 is not sent.
			if (errorCode != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(errorCode);
			}
			// Compares through the getter, which maps null to empty, so both a null and an empty
			// token leave out tag 26 (field 3, length-delimited).
			if (battleToken != "")
			{
				writer.WriteTag(26);
				writer.WriteString((battleToken == null) ? "" : battleToken);
			}
			if (teamId != 0)
			{
				writer.WriteTag(32);
				writer.WriteInt32(teamId);
			}
			if (seed != 0)
			{
				writer.WriteTag(40);
				writer.WriteInt32(seed);
			}
			if (rebattleAmount != 0)
			{
				writer.WriteTag(48);
				writer.WriteInt32(rebattleAmount);
			}
			// Tag 58 is field 7, length-delimited; a null team writes nothing at all.
			if (battleTeam != null)
			{
				writer.WriteTag(58);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (battleTeam != null)
					{
						battleTeam.Encode(msrw);
					}
				});
			}
			// Only a true flag is sent; false and unset both leave tag 64 out.
			if (battleLogPush) {
				writer.WriteTag(64);
				writer.WriteBool(battleLogPush);
			}
			if (hasFamily) {
				writer.WriteTag(72);
				writer.WriteBool(hasFamily);
			}
			// Repeated field: each hero becomes its own tag 82 (field 10) entry, in list order,
			// and an empty list writes nothing.
			for (int index = 0; index < enermyHeros.Count; index++)
			{
				writer.WriteTag(82);
				// A local per iteration gives each delegate its own hero, rather than capturing
				// the shared loop index.
				DMatchHero itor = enermyHeros[index];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					// A null entry still gets its tag 82, but the delegate encodes no fields for
					// it.
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
			if (skillId != 0)
			{
				writer.WriteTag(88);
				writer.WriteInt32(skillId);
			}
			// Tag 97 is field 12 with wire type 1, an 8-byte value. Only 0.0 is left out, and a
			// negative zero compares equal to it, so it is skipped too.
			if (enemySkillRate != 0.0)
			{
				writer.WriteTag(97);
				writer.WriteDouble(enemySkillRate);
			}
			if (battleCount != 0)
			{
				writer.WriteTag(104);
				writer.WriteInt32(battleCount);
			}
			if (winCount != 0)
			{
				writer.WriteTag(112);
				writer.WriteInt32(winCount);
			}
			if (model != 0)
			{
				writer.WriteTag(120);
				writer.WriteInt32(model);
			}
			// Field 16 gives tag 16 << 3 = 128, which takes two bytes as a varint.
			if (ident != 0)
			{
				writer.WriteTag(128);
				writer.WriteInt32(ident);
			}
        }
        public override void Decode(CodedInputStream reader)
        { 
			// Only result and the hero list are reset. Every other field keeps its current value
			// unless its tag is present.
			result = false;
			enermyHeros.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					result = reader.ReadBool();
					break;
				case 16:
					// Going through the setter marks errorCode specified, so even a 0 on the wire
					// counts as given.
					errorCode = reader.ReadInt32();
					break;
				case 26:
					battleToken = reader.ReadString();
					break;
				case 32:
					teamId = reader.ReadInt32();
					break;
				case 40:
					seed = reader.ReadInt32();
					break;
				case 48:
					rebattleAmount = reader.ReadInt32();
					break;
				case 58:
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						// Each tag 58 builds a new DBattleTeam, so a later occurrence replaces an
						// earlier one.
						battleTeam = new DBattleTeam();
						battleTeam.Decode(msgr);
					});
					break;
				case 64:
					battleLogPush = reader.ReadBool();
					break;
				case 72:
					hasFamily = reader.ReadBool();
					break;
				case 82:
				{
					// Declared outside the delegate so the decoded hero can be added after
					// ReadMessage returns. Each tag 82 appends one entry, in wire order.
					DMatchHero enemyHero = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						enemyHero = new DMatchHero();
						enemyHero.Decode(msgr);
					});
					enermyHeros.Add(enemyHero);
					break;
				}
				case 88:
					skillId = reader.ReadInt32();
					break;
				case 97:
					enemySkillRate = reader.ReadDouble();
					break;
				case 104:
					battleCount = reader.ReadInt32();
					break;
				case 112:
					winCount = reader.ReadInt32();
					break;
				case 120:
					model = reader.ReadInt32();
					break;
				case 128:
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
