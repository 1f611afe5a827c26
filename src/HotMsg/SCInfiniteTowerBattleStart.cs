/*
 * Message 6224 carries result as an always-written boolean field 1 and eleven optional fields
 * numbered 2 to 12. These are errorCode, battleToken, a nested DStageLevelActivityBattle info,
 * seed, serverSeed, teamId, a nested DBattleTeam, the three-state booleans battleLogPush and
 * hasFamily, enemySkillRate as a double, and ident. Each optional scalar keeps a private assigned
 * flag, or a -1/0/1 state, which its setter sets and its Reset method clears. Encode writes the
 * fields in field-number order and omits any optional value that is 0, empty, null or false.
 * Decode resets only result and assigns the rest through their setters as tags arrive.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class SCInfiniteTowerBattleStart : MessageBase
    {
        /// <summary>
        /// Each has__pbn__ flag records that the matching setter ran and is read by the matching
        /// Specified property. The Reset methods clear the flag but not the stored value.
        /// </summary>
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
        /// battleLogPush and hasFamily each use a single int instead of a flag pair: -1 means
        /// unassigned, 0 false and 1 true. Both start at -1.
        /// </summary>
        private int __pbn__battleLogPush = -1;
        private int __pbn__hasFamily = -1;
        private bool has__pbn__enemySkillRate;
        private double __pbn__enemySkillRate;
        private bool has__pbn__ident;
        private int __pbn__ident;

        public override int MessageID
        {
            get
            {
                return  6224;
            }
        }

        public bool result  { get; set; }
        /// <summary>
        /// The getter returns the stored value whether or not errorCodeSpecified is true, so an
        /// unassigned errorCode reads 0.
        /// </summary>
        public int errorCode 
        {
        get 
        {
            return __pbn__errorCode;
        }
        set 
        {
            has__pbn__errorCode= true;
            __pbn__errorCode= value;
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
            has__pbn__errorCode= false;
        }
        public string battleToken 
        {
        get 
        {
            // A null store reads as an empty string, so the getter never returns null. Setting
            // null still marks the token specified.
            return __pbn__battleToken ?? "";
        }
        set 
        {
            has__pbn__battleToken= true;
            __pbn__battleToken= value;
        }
        }

        public bool battleTokenSpecified
        {
            get
            {
                return has__pbn__battleToken;
            }
        }

        public void ResetbattleToken()
        {
            has__pbn__battleToken= false;
        }
        public DStageLevelActivityBattle info  { get; set; }
        public int seed 
        {
        get 
        {
            return __pbn__seed;
        }
        set 
        {
            has__pbn__seed= true;
            __pbn__seed= value;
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
            has__pbn__seed= false;
        }
        public int serverSeed 
        {
        get 
        {
            return __pbn__serverSeed;
        }
        set 
        {
            has__pbn__serverSeed= true;
            __pbn__serverSeed= value;
        }
        }

        public bool serverSeedSpecified
        {
            get
            {
                return has__pbn__serverSeed;
            }
        }

        public void ResetserverSeed()
        {
            has__pbn__serverSeed= false;
        }
        public int teamId 
        {
        get 
        {
            return __pbn__teamId;
        }
        set 
        {
            has__pbn__teamId= true;
            __pbn__teamId= value;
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
            has__pbn__teamId= false;
        }
        public DBattleTeam battleTeam  { get; set; }
        public bool battleLogPush 
        {
        get 
        {
            // The getter compares with 1, so both unassigned and false read as false;
            // battleLogPushSpecified tells them apart. Example: after battleLogPush = false the
            // store holds 0, the getter returns false and battleLogPushSpecified returns true.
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
                return __pbn__battleLogPush != -1;
            }
        }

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

        public bool hasFamilySpecified
        {
            get
            {
                return __pbn__hasFamily != -1;
            }
        }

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
            has__pbn__enemySkillRate= true;
            __pbn__enemySkillRate= value;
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
            has__pbn__enemySkillRate= false;
        }
        public int ident 
        {
        get 
        {
            return __pbn__ident;
        }
        set 
        {
            has__pbn__ident= true;
            __pbn__ident= value;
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
            has__pbn__ident= false;
        }

        public override void Encode(CodedOutputStream writer)
            {

                // result is written even when it is false, unlike every later field.
                writer.WriteTag(8);
                writer.WriteBool(result);
            // Optional int fields are tested by value, not by their Specified flag. One explicitly
            // set to 0 is left out, and a fresh instance decoding the body reports it as
            // unspecified.
            if(errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (errorCode);
            }
            // Tag 26 is field 3 with the length-delimited wire type; an empty or null token writes
            // nothing.
            if(battleToken != "")
            {
                writer.WriteTag(26);
                writer.WriteString(battleToken ?? "");
            }

            if(info!=null)
            {
                 // Tag 34 is field 4 with the length-delimited wire type; it carries the nested
                 // info body encoded by the callback.
                 writer.WriteTag(34);
                writer.WriteMessage(msrw =>
                {

                    if(info != null)
                    {
                        info.Encode(msrw);
                    }
                });
            }
            if(seed != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32 (seed);
            }
            if(serverSeed != default(int))
            {
                writer.WriteTag(48);
                writer.WriteInt32 (serverSeed);
            }
            if(teamId != default(int))
            {
                writer.WriteTag(56);
                writer.WriteInt32 (teamId);
            }

            if(battleTeam!=null)
            {
                 // Tag 66 is field 8 with the length-delimited wire type, used for the nested
                 // battleTeam body.
                 writer.WriteTag(66);
                writer.WriteMessage(msrw =>
                {

                    if(battleTeam != null)
                    {
                        battleTeam.Encode(msrw);
                    }
                });
            }
            // Only true is written for the three-state booleans, so false and unassigned give the
            // same output.
            if(battleLogPush == true)
            {
                writer.WriteTag(72);
                writer.WriteBool(battleLogPush);
            }
            if(hasFamily == true)
            {
                writer.WriteTag(80);
                writer.WriteBool(hasFamily);
            }
            // The comparison is with 0.0, so a rate of 0 is not written; negative zero compares
            // equal and is not written either.
            if(enemySkillRate != default(double))
            {
                // Tag 89 is field 11 with wire type 1, a fixed 64-bit value, which is how a double
                // is encoded. Decode matches it with ReadDouble.
                writer.WriteTag(89);
                writer.WriteDouble (enemySkillRate);
            }
            if(ident != default(int))
            {
                writer.WriteTag(96);
                writer.WriteInt32 (ident);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. On a reused instance, every optional field and both nested
            // messages keep their earlier values and flags when their tags are absent.
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        result = reader.ReadBool();
                        break;
                    }

                    case 16:
                    {
                        errorCode= reader.ReadInt32();
                        break;
                    }

                    case 26:
                    {
                        // Assignment goes through the setter, so battleTokenSpecified becomes true
                        // even for an empty string read from the wire.
                        battleToken= reader.ReadString();
                        break;
                    }

                    case 34:
                    {
                        // Each occurrence of tag 34 replaces info with a newly decoded object;
                        // battleTeam is handled the same way under tag 66.
                        reader.ReadMessage(msgr =>
                        {
                            info = new DStageLevelActivityBattle();
                            info.Decode(msgr);
                        });
                        break;
                    }

                    case 40:
                    {
                        seed= reader.ReadInt32();
                        break;
                    }

                    case 48:
                    {
                        serverSeed= reader.ReadInt32();
                        break;
                    }

                    case 56:
                    {
                        teamId= reader.ReadInt32();
                        break;
                    }

                    case 66:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            battleTeam = new DBattleTeam();
                            battleTeam.Decode(msgr);
                        });
                        break;
                    }

                    case 72:
                    {
                        // The setter stores 1 or 0, which moves the field out of the unassigned -1
                        // state.
                        battleLogPush = reader.ReadBool();
                        break;
                    }

                    case 80:
                    {
                        hasFamily = reader.ReadBool();
                        break;
                    }

                    case 89:
                    {
                        enemySkillRate= reader.ReadDouble();
                        break;
                    }

                    case 96:
                    {
                        // Tag 96 is field 12 with the varint wire type.
                        ident= reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
