/*
 * Defines message classes that write their fields to a Google.Protobuf CodedOutputStream and read
 * them back from a CodedInputStream. They use hand-written tag constants in protobuf wire format:
 * the field number shifted left three bits, plus the wire type. Every class overrides Encode and
 * Decode from MessageBase; the top-level ones also return a fixed MessageID, while DBattleTeam and
 * DBattleHero do not. One message nests a DBattleTeam, which holds lists of DBattleHero and
 * DItemInfo, each written as a length-delimited sub-message through its own Encode and Decode.
 * Encode and Decode of a class must agree tag for tag, because Decode dispatches only on the tag
 * and skips any tag it does not know.
 */
namespace HotMsg
{
    /// <summary>
    /// Message with a bool result on field 1 that is always written, and twelve optional fields on
    /// fields 2 to 13. Each optional field is written only when its value is not the type's
    /// default.
    /// </summary>
    public class SCLeagueBossBattle : MessageBase
    {
        /// <summary>
        /// Tri-state backing for the two optional bools: -1 means never set, 0 means explicitly
        /// false and 1 means true. Starting at -1 makes the Specified properties report false on a
        /// new instance.
        /// </summary>
        private int __pbn__battleLogPush = -1, __pbn__hasFamily = -1;
        /// <summary>
        /// Fixed identifier returned for this message type. Each class in this namespace that
        /// overrides MessageID returns a different number, from 1661 to 1667.
        /// </summary>
        public override int MessageID { get { return 1661; } }
        /// <summary>
        /// Presence flags like this one are set by the matching property setter and cleared by the
        /// matching Reset method, and only the Specified property reads them. Encode never consults
        /// them; it tests the values instead.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        private bool has__pbn__battleToken;
        private string __pbn__battleToken;
        private bool has__pbn__teamId;
        private int __pbn__teamId;
        private bool has__pbn__bossId;
        private int __pbn__bossId;
        private bool has__pbn__bossHp;
        private int __pbn__bossHp;
        private bool has__pbn__bossTime;
        private long __pbn__bossTime;
        private bool has__pbn__seed;
        private int __pbn__seed;
        private bool has__pbn__enemySkillRate;
        private double __pbn__enemySkillRate;
        private bool has__pbn__ident;
        private int __pbn__ident;
        /// <summary>
        /// Plain auto-property with no presence flag, because Encode writes it every time.
        /// </summary>
        public bool result { get; set; }
        public int errorCode
        {
            get { return __pbn__errorCode; }
            // The setter marks the field present even for 0, so errorCodeSpecified turns true.
            // Encode still omits a zero value, so the receiver's copy stays unspecified.
            set { has__pbn__errorCode = true ; __pbn__errorCode = value; }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        /// <summary>
        /// Clears only the flag; the getter keeps returning the last stored value.
        /// </summary>
        public void ReseterrorCode() { has__pbn__errorCode = false; }
        public string battleToken
        {
            // Null is mapped to an empty string, so callers and Encode never see null from this
            // getter.
            get { return __pbn__battleToken ?? ""; }
            set { has__pbn__battleToken = true ; __pbn__battleToken = value; }
        }
        public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
        public void ResetbattleToken() { has__pbn__battleToken = false; }
        public int teamId
        {
            get { return __pbn__teamId; }
            set { has__pbn__teamId = true ; __pbn__teamId = value; }
        }
        public bool teamIdSpecified { get { return has__pbn__teamId; } }
        public void ResetteamId() { has__pbn__teamId = false; }
        public int bossId
        {
            get { return __pbn__bossId; }
            set { has__pbn__bossId = true ; __pbn__bossId = value; }
        }
        public bool bossIdSpecified { get { return has__pbn__bossId; } }
        public void ResetbossId() { has__pbn__bossId = false; }
        public int bossHp
        {
            get { return __pbn__bossHp; }
            set { has__pbn__bossHp = true ; __pbn__bossHp = value; }
        }
        public bool bossHpSpecified { get { return has__pbn__bossHp; } }
        public void ResetbossHp() { has__pbn__bossHp = false; }
        public long bossTime
        {
            get { return __pbn__bossTime; }
            set { has__pbn__bossTime = true ; __pbn__bossTime = value; }
        }
        public bool bossTimeSpecified { get { return has__pbn__bossTime; } }
        public void ResetbossTime() { has__pbn__bossTime = false; }
        public int seed
        {
            get { return __pbn__seed; }
            set { has__pbn__seed = true ; __pbn__seed = value; }
        }
        public bool seedSpecified { get { return has__pbn__seed; } }
        public void Resetseed() { has__pbn__seed = false; }
        public DBattleTeam battleTeam { get; set; }
        public bool battleLogPush
        {
            // Both the unset state (-1) and explicit false (0) read as false.
            get { return __pbn__battleLogPush == 1; }
            set { __pbn__battleLogPush = value ? 1 : 0; }
        }
        /// <summary>
        /// This is the only way to tell an explicit false from a value that was never set.
        /// </summary>
        public bool battleLogPushSpecified { get { return __pbn__battleLogPush != -1; } }
        public void ResetbattleLogPush() { __pbn__battleLogPush = -1; }
        public bool hasFamily
        {
            get { return __pbn__hasFamily == 1; }
            set { __pbn__hasFamily = value ? 1 : 0; }
        }
        public bool hasFamilySpecified { get { return __pbn__hasFamily != -1; } }
        public void ResethasFamily() { __pbn__hasFamily = -1; }
        public double enemySkillRate
        {
            get { return __pbn__enemySkillRate; }
            set { has__pbn__enemySkillRate = true ; __pbn__enemySkillRate = value; }
        }
        public bool enemySkillRateSpecified { get { return has__pbn__enemySkillRate; } }
        public void ResetenemySkillRate() { has__pbn__enemySkillRate = false; }
        public int ident
        {
            get { return __pbn__ident; }
            set { has__pbn__ident = true ; __pbn__ident = value; }
        }
        public bool identSpecified { get { return has__pbn__ident; } }
        public void Resetident() { has__pbn__ident = false; }
        /// <summary>
        /// Every optional field is guarded by a non-default test, so 0, an empty string, false or a
        /// null team produce no bytes. For example, bossId = 0 writes nothing, and after Decode on
        /// the other side bossIdSpecified stays false. Only result is written unconditionally.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // 8 = (1 << 3) | 0, field 1 as a varint. It is written even when false, so this
            // message is never fully empty on the wire.
            writer.WriteTag(8);
            writer.WriteBool(result);
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            // Because the getter maps null to an empty string, both null and empty strings are
            // skipped here.
            if (battleToken != "")
            {
                // 26 = (3 << 3) | 2, field 3 as a length-delimited string.
                writer.WriteTag(26);
                writer.WriteString(battleToken ?? "");
            }
            if (teamId != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(teamId);
            }
            if (bossId != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32(bossId);
            }
            if (bossHp != default(int))
            {
                writer.WriteTag(48);
                writer.WriteInt32(bossHp);
            }
            if (bossTime != default(long))
            {
                // 56 = (7 << 3) | 0; the long goes out as a varint, so Decode must read it back
                // with ReadInt64 to keep values beyond the int range.
                writer.WriteTag(56);
                writer.WriteInt64(bossTime);
            }
            if (seed != default(int))
            {
                writer.WriteTag(64);
                writer.WriteInt32(seed);
            }
            if (battleTeam != null)
            {
                // 74 = (9 << 3) | 2, field 9 as a length-delimited sub-message whose body comes
                // from DBattleTeam.Encode inside the callback.
                writer.WriteTag(74);
                writer.WriteMessage(msrw => { if (battleTeam != null) { battleTeam.Encode(msrw); } });
            }
            // Only true is sent, so false and unset look the same to the receiver; its hasFamily
            // and battleLogPush stay unspecified unless true arrives.
            if (battleLogPush == true)
            {
                writer.WriteTag(80);
                writer.WriteBool(battleLogPush);
            }
            if (hasFamily == true)
            {
                writer.WriteTag(88);
                writer.WriteBool(hasFamily);
            }
            if (enemySkillRate != default(double))
            {
                // 97 = (12 << 3) | 1, wire type 1, which is fixed 64-bit and matches the eight
                // bytes of WriteDouble. -0.0 compares equal to the default and is skipped, while
                // NaN compares unequal and is written.
                writer.WriteTag(97);
                writer.WriteDouble(enemySkillRate);
            }
            if (ident != default(int))
            {
                writer.WriteTag(104);
                writer.WriteInt32(ident);
            }
        }
        /// <summary>
        /// Only result is reset before the loop. Every other property keeps whatever the instance
        /// already held when its tag is absent from the input.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            result = default(bool);
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop.
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            result = reader.ReadBool();
                        } break;
                    case 16:
                        {
                            errorCode = reader.ReadInt32();
                        } break;
                    case 26:
                        {
                            battleToken = reader.ReadString();
                        } break;
                    case 32:
                        {
                            teamId = reader.ReadInt32();
                        } break;
                    case 40:
                        {
                            bossId = reader.ReadInt32();
                        } break;
                    case 48:
                        {
                            bossHp = reader.ReadInt32();
                        } break;
                    case 56:
                        {
                            bossTime = reader.ReadInt64();
                        } break;
                    case 64:
                        {
                            seed = reader.ReadInt32();
                        } break;
                    case 74:
                        {
                            // Each occurrence of field 9 builds a new DBattleTeam. If the field
                            // appears twice, the later team replaces the earlier one instead of
                            // being merged into it.
                            reader.ReadMessage(msgr =>
                            {
                                battleTeam = new DBattleTeam();
                                battleTeam.Decode(msgr);
                            });
                        } break;
                    case 80:
                        {
                            // Reading false still goes through the setter, which stores 0, so
                            // battleLogPushSpecified becomes true even though Encode never sends
                            // false.
                            battleLogPush = reader.ReadBool();
                        } break;
                    case 88:
                        {
                            hasFamily = reader.ReadBool();
                        } break;
                    case 97:
                        {
                            enemySkillRate = reader.ReadDouble();
                        } break;
                    case 104:
                        {
                            ident = reader.ReadInt32();
                        } break;
                    default:
                        {
                            // Unknown tags are skipped according to their wire type, so fields
                            // this class does not list do not stop decoding.
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Request with teamId and levelId on fields 1 and 2, which are always written, and ident on
    /// field 3, which is written only when it is non-zero.
    /// </summary>
    public class CSStageLevelBattleNew : MessageBase
    {
        public override int MessageID { get { return 1662; } }
        private bool has__pbn__ident;
        private int __pbn__ident;
        public int teamId { get; set; }
        public int levelId { get; set; }
        public int ident
        {
            get { return __pbn__ident; }
            set { has__pbn__ident = true ; __pbn__ident = value; }
        }
        public bool identSpecified { get { return has__pbn__ident; } }
        public void Resetident() { has__pbn__ident = false; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // The two required fields are written even when zero, so the receiver always gets
            // them.
            writer.WriteTag(8);
            writer.WriteInt32(teamId);
            writer.WriteTag(16);
            writer.WriteInt32(levelId);
            // Zero counts as absent, so an ident explicitly set to 0 arrives unspecified.
            if (ident != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(ident);
            }
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // The required fields are reset first, so a missing tag decodes as 0 rather than a
            // stale value. ident is not reset.
            teamId = default(int);
            levelId = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            teamId = reader.ReadInt32();
                        } break;
                    case 16:
                        {
                            levelId = reader.ReadInt32();
                        } break;
                    case 24:
                        {
                            ident = reader.ReadInt32();
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Same layout as the level request: teamId and pvpBattleType on fields 1 and 2, always
    /// written, and an optional ident on field 3.
    /// </summary>
    public class CSPvpBattleNew : MessageBase
    {
        public override int MessageID { get { return 1663; } }
        private bool has__pbn__ident;
        private int __pbn__ident;
        public int teamId { get; set; }
        public int pvpBattleType { get; set; }
        public int ident
        {
            get { return __pbn__ident; }
            set { has__pbn__ident = true ; __pbn__ident = value; }
        }
        public bool identSpecified { get { return has__pbn__ident; } }
        public void Resetident() { has__pbn__ident = false; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Fields 1 and 2 go out unconditionally as varints (tags 8 and 16).
            writer.WriteTag(8);
            writer.WriteInt32(teamId);
            writer.WriteTag(16);
            writer.WriteInt32(pvpBattleType);
            if (ident != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(ident);
            }
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // The always-written fields start at 0 so missing tags do not leave stale values.
            teamId = default(int);
            pvpBattleType = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            teamId = reader.ReadInt32();
                        } break;
                    case 16:
                        {
                            pvpBattleType = reader.ReadInt32();
                        } break;
                    case 24:
                        {
                            ident = reader.ReadInt32();
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Same layout, except that field 2 is a long; leagueId is written with WriteInt64 and must be
    /// read with ReadInt64.
    /// </summary>
    public class CSLeagueBossBattleNew : MessageBase
    {
        public override int MessageID { get { return 1664; } }
        private bool has__pbn__ident;
        private int __pbn__ident;
        public int teamId { get; set; }
        public long leagueId { get; set; }
        public int ident
        {
            get { return __pbn__ident; }
            set { has__pbn__ident = true ; __pbn__ident = value; }
        }
        public bool identSpecified { get { return has__pbn__ident; } }
        public void Resetident() { has__pbn__ident = false; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(teamId);
            writer.WriteTag(16);
            // Tag 16 is an ordinary varint, so the wire type does not change with the width. Only
            // the Write/Read pair decides whether 64 bits survive; reading with ReadInt32 would
            // truncate values beyond the int range.
            writer.WriteInt64(leagueId);
            if (ident != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(ident);
            }
        }
        /// <summary>
        /// Resets teamId and leagueId, then overwrites them with any values present in the input.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            teamId = default(int);
            leagueId = default(long);
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            teamId = reader.ReadInt32();
                        } break;
                    case 16:
                        {
                            leagueId = reader.ReadInt64();
                        } break;
                    case 24:
                        {
                            ident = reader.ReadInt32();
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Single string on field 1, always written.
    /// </summary>
    public class CSUseBattleEnergy : MessageBase
    {
        public override int MessageID { get { return 1665; } }
        public string token { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // 10 = (1 << 3) | 2. A null token is sent as an empty string, which is the tag byte
            // followed by a zero length.
            writer.WriteTag(10);
            writer.WriteString(token ?? "");
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Starting from an empty string means an absent field decodes as empty, never as null.
            token = "";
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 10:
                        {
                            token = reader.ReadString();
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }
    /// <summary>
    /// Reply with result on field 1, always written, and errorCode on field 2, written only when
    /// non-zero.
    /// </summary>
    public class SCUseBattleEnergy : MessageBase
    {
        public override int MessageID { get { return 1666; } }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public bool result { get; set; }
        public int errorCode
        {
            get { return __pbn__errorCode; }
            set { has__pbn__errorCode = true ; __pbn__errorCode = value; }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        public void ReseterrorCode() { has__pbn__errorCode = false; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);
            if (errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // result starts false, so a missing field 1 reads as false. errorCode keeps its prior
            // value if absent.
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            result = reader.ReadBool();
                        } break;
                    case 16:
                        {
                            errorCode = reader.ReadInt32();
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Nested container with no MessageID override; it travels inside field 9 of the boss-battle
    /// reply. Both lists start non-null, so Encode can iterate them and Decode can clear them
    /// without null checks on a fresh instance.
    /// </summary>
    public class DBattleTeam : MessageBase
    {
        public System.Collections.Generic.List<DBattleHero> battleHero { get; set; } = new System.Collections.Generic.List<DBattleHero>();
        public System.Collections.Generic.List<DItemInfo> battleItem { get; set; } = new System.Collections.Generic.List<DItemInfo>();
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // One tag-10 record (field 1, length-delimited) is written per hero, in list order.
            // For example, two heroes produce two separate tag-10 sub-messages, and an empty list
            // writes nothing.
            for (int i = 0; i < this.battleHero.Count; ++i)
            {
                writer.WriteTag(10);
                // itor is declared inside the loop body, so each callback captures its own element
                // rather than the final one.
                DBattleHero itor = this.battleHero[i];
                // A null entry writes no fields inside its record.
                writer.WriteMessage(msrw => { if (itor != null) itor.Encode(msrw); });
            }
            for (int i = 0; i < this.battleItem.Count; ++i)
            {
                // 18 = (2 << 3) | 2, with one record per item, in list order.
                writer.WriteTag(18);
                DItemInfo itor = this.battleItem[i];
                writer.WriteMessage(msrw => { if (itor != null) itor.Encode(msrw); });
            }
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // The lists are cleared first so that decoding into a reused instance replaces the
            // contents instead of appending to them.
            battleHero.Clear();
            battleItem.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 10:
                        {
                            DBattleHero itor_battleHero = null;
                            // A new hero object is created for every tag-10 record, so list order
                            // follows arrival order on the wire.
                            reader.ReadMessage(msgr => { itor_battleHero = new DBattleHero(); itor_battleHero.Decode(msgr); });
                            battleHero.Add(itor_battleHero);
                        } break;
                    case 18:
                        {
                            DItemInfo itor_battleItem = null;
                            reader.ReadMessage(msgr => { itor_battleItem = new DItemInfo(); itor_battleItem.Decode(msgr); });
                            battleItem.Add(itor_battleItem);
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }
    /// <summary>
    /// Per-hero record with eight ints on fields 1 to 8 that are always written, three int lists
    /// written packed (fields 9, 19 and 24), and optional ints plus one tri-state bool (breakTask)
    /// on fields 10 to 23.
    /// </summary>
    public class DBattleHero : MessageBase
    {
        /// <summary>
        /// Tri-state backing for breakTask: -1 means unset, 0 means false and 1 means true.
        /// </summary>
        private int __pbn__breakTask = -1;
        private bool has__pbn__equipmentSn;
        private int __pbn__equipmentSn;
        private bool has__pbn__equipmentLevel;
        private int __pbn__equipmentLevel;
        private bool has__pbn__equipmentRank;
        private int __pbn__equipmentRank;
        private bool has__pbn__grade;
        private int __pbn__grade;
        private bool has__pbn__count;
        private int __pbn__count;
        private bool has__pbn__breakCount;
        private int __pbn__breakCount;
        private bool has__pbn__breakHeroLevel;
        private int __pbn__breakHeroLevel;
        private bool has__pbn__passiveSkillLv;
        private int __pbn__passiveSkillLv;
        private bool has__pbn__soldierGrade;
        private int __pbn__soldierGrade;
        private bool has__pbn__assistAtk;
        private int __pbn__assistAtk;
        private bool has__pbn__assistDef;
        private int __pbn__assistDef;
        private bool has__pbn__assistHp;
        private int __pbn__assistHp;
        public int id { get; set; }
        public int sn { get; set; }
        public int skillLevel { get; set; }
        public int rank { get; set; }
        public int level { get; set; }
        public int position { get; set; }
        public int soldierSn { get; set; }
        public int soldierLevel { get; set; }
        /// <summary>
        /// Int lists like this one start empty rather than null. Decode clears them and appends
        /// both packed and unpacked elements to them.
        /// </summary>
        public System.Collections.Generic.List<int> talentsList { get; set; } = new System.Collections.Generic.List<int>();
        public int equipmentSn
        {
            get { return __pbn__equipmentSn; }
            set { has__pbn__equipmentSn = true ; __pbn__equipmentSn = value; }
        }
        public bool equipmentSnSpecified { get { return has__pbn__equipmentSn; } }
        public void ResetequipmentSn() { has__pbn__equipmentSn = false; }
        public int equipmentLevel
        {
            get { return __pbn__equipmentLevel; }
            set { has__pbn__equipmentLevel = true ; __pbn__equipmentLevel = value; }
        }
        public bool equipmentLevelSpecified { get { return has__pbn__equipmentLevel; } }
        public void ResetequipmentLevel() { has__pbn__equipmentLevel = false; }
        public int equipmentRank
        {
            get { return __pbn__equipmentRank; }
            set { has__pbn__equipmentRank = true ; __pbn__equipmentRank = value; }
        }
        public bool equipmentRankSpecified { get { return has__pbn__equipmentRank; } }
        public void ResetequipmentRank() { has__pbn__equipmentRank = false; }
        public int grade
        {
            get { return __pbn__grade; }
            set { has__pbn__grade = true ; __pbn__grade = value; }
        }
        public bool gradeSpecified { get { return has__pbn__grade; } }
        public void Resetgrade() { has__pbn__grade = false; }
        public int count
        {
            get { return __pbn__count; }
            set { has__pbn__count = true ; __pbn__count = value; }
        }
        public bool countSpecified { get { return has__pbn__count; } }
        public void Resetcount() { has__pbn__count = false; }
        public int breakCount
        {
            get { return __pbn__breakCount; }
            set { has__pbn__breakCount = true ; __pbn__breakCount = value; }
        }
        public bool breakCountSpecified { get { return has__pbn__breakCount; } }
        public void ResetbreakCount() { has__pbn__breakCount = false; }
        public int breakHeroLevel
        {
            get { return __pbn__breakHeroLevel; }
            set { has__pbn__breakHeroLevel = true ; __pbn__breakHeroLevel = value; }
        }
        public bool breakHeroLevelSpecified { get { return has__pbn__breakHeroLevel; } }
        public void ResetbreakHeroLevel() { has__pbn__breakHeroLevel = false; }
        public int passiveSkillLv
        {
            get { return __pbn__passiveSkillLv; }
            set { has__pbn__passiveSkillLv = true ; __pbn__passiveSkillLv = value; }
        }
        public bool passiveSkillLvSpecified { get { return has__pbn__passiveSkillLv; } }
        public void ResetpassiveSkillLv() { has__pbn__passiveSkillLv = false; }
        public bool breakTask
        {
            get { return __pbn__breakTask == 1; }
            set { __pbn__breakTask = value ? 1 : 0; }
        }
        public bool breakTaskSpecified { get { return __pbn__breakTask != -1; } }
        public void ResetbreakTask() { __pbn__breakTask = -1; }
        public System.Collections.Generic.List<int> comBreakTasks { get; set; } = new System.Collections.Generic.List<int>();
        public int soldierGrade
        {
            get { return __pbn__soldierGrade; }
            set { has__pbn__soldierGrade = true ; __pbn__soldierGrade = value; }
        }
        public bool soldierGradeSpecified { get { return has__pbn__soldierGrade; } }
        public void ResetsoldierGrade() { has__pbn__soldierGrade = false; }
        public int assistAtk
        {
            get { return __pbn__assistAtk; }
            set { has__pbn__assistAtk = true ; __pbn__assistAtk = value; }
        }
        public bool assistAtkSpecified { get { return has__pbn__assistAtk; } }
        public void ResetassistAtk() { has__pbn__assistAtk = false; }
        public int assistDef
        {
            get { return __pbn__assistDef; }
            set { has__pbn__assistDef = true ; __pbn__assistDef = value; }
        }
        public bool assistDefSpecified { get { return has__pbn__assistDef; } }
        public void ResetassistDef() { has__pbn__assistDef = false; }
        public int assistHp
        {
            get { return __pbn__assistHp; }
            set { has__pbn__assistHp = true ; __pbn__assistHp = value; }
        }
        public bool assistHpSpecified { get { return has__pbn__assistHp; } }
        public void ResetassistHp() { has__pbn__assistHp = false; }
        public System.Collections.Generic.List<int> assistSkills { get; set; } = new System.Collections.Generic.List<int>();
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // The always-written block uses fields 1 to 8 as varints, and their zero values are
            // still sent.
            writer.WriteTag(8);
            writer.WriteInt32(id);
            writer.WriteTag(16);
            writer.WriteInt32(sn);
            writer.WriteTag(24);
            writer.WriteInt32(skillLevel);
            writer.WriteTag(32);
            writer.WriteInt32(rank);
            // Field 6 (48) and field 7 (56) go out before field 5 (40). Protobuf allows any field
            // order and Decode dispatches by tag, so this ordering is harmless.
            writer.WriteTag(48);
            writer.WriteInt32(level);
            writer.WriteTag(56);
            writer.WriteInt32(position);
            writer.WriteTag(40);
            writer.WriteInt32(soldierSn);
            writer.WriteTag(64);
            writer.WriteInt32(soldierLevel);
            // 74 = (9 << 3) | 2, the packed, length-delimited form of the list. The tag is written
            // even when talentsList is empty.
            writer.WriteTag(74);
            writer.WriteRepeated(listw => { for (int i = 0; i < this.talentsList.Count; ++i) { int itor = talentsList[i]; listw.WriteInt32(itor); } });
            // From here on, each optional int is written only when it is non-zero.
            if (equipmentSn != default(int))
            {
                writer.WriteTag(80);
                writer.WriteInt32(equipmentSn);
            }
            if (equipmentLevel != default(int))
            {
                writer.WriteTag(88);
                writer.WriteInt32(equipmentLevel);
            }
            if (equipmentRank != default(int))
            {
                writer.WriteTag(96);
                writer.WriteInt32(equipmentRank);
            }
            if (grade != default(int))
            {
                writer.WriteTag(104);
                writer.WriteInt32(grade);
            }
            if (count != default(int))
            {
                writer.WriteTag(112);
                writer.WriteInt32(count);
            }
            if (breakCount != default(int))
            {
                writer.WriteTag(120);
                writer.WriteInt32(breakCount);
            }
            if (breakHeroLevel != default(int))
            {
                // 128 = (16 << 3) | 0. From field 16 up, a tag no longer fits in seven bits, so it
                // takes two varint bytes on the wire.
                writer.WriteTag(128);
                writer.WriteInt32(breakHeroLevel);
            }
            if (passiveSkillLv != default(int))
            {
                writer.WriteTag(136);
                writer.WriteInt32(passiveSkillLv);
            }
            // Only true is written; false and unset both send nothing.
            if (breakTask == true)
            {
                writer.WriteTag(144);
                writer.WriteBool(breakTask);
            }
            // 154 = (19 << 3) | 2, the packed form of comBreakTasks. It is written every time,
            // like the talents list.
            writer.WriteTag(154);
            writer.WriteRepeated(listw => { for (int i = 0; i < this.comBreakTasks.Count; ++i) { int itor = comBreakTasks[i]; listw.WriteInt32(itor); } });
            if (soldierGrade != default(int))
            {
                writer.WriteTag(160);
                writer.WriteInt32(soldierGrade);
            }
            if (assistAtk != default(int))
            {
                writer.WriteTag(168);
                writer.WriteInt32(assistAtk);
            }
            if (assistDef != default(int))
            {
                writer.WriteTag(176);
                writer.WriteInt32(assistDef);
            }
            if (assistHp != default(int))
            {
                writer.WriteTag(184);
                writer.WriteInt32(assistHp);
            }
            // 194 = (24 << 3) | 2, the packed form of assistSkills.
            writer.WriteTag(194);
            writer.WriteRepeated(listw => { for (int i = 0; i < this.assistSkills.Count; ++i) { int itor = assistSkills[i]; listw.WriteInt32(itor); } });
        }
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Only the always-written fields and the three lists are reset. The optional fields
            // and breakTask keep their earlier values when their tags are absent.
            id = default(int);
            sn = default(int);
            skillLevel = default(int);
            rank = default(int);
            level = default(int);
            position = default(int);
            soldierSn = default(int);
            soldierLevel = default(int);
            talentsList.Clear();
            comBreakTasks.Clear();
            assistSkills.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    case 8:
                        {
                            id = reader.ReadInt32();
                        } break;
                    case 16:
                        {
                            sn = reader.ReadInt32();
                        } break;
                    case 24:
                        {
                            skillLevel = reader.ReadInt32();
                        } break;
                    case 32:
                        {
                            rank = reader.ReadInt32();
                        } break;
                    case 48:
                        {
                            level = reader.ReadInt32();
                        } break;
                    case 56:
                        {
                            position = reader.ReadInt32();
                        } break;
                    case 40:
                        {
                            soldierSn = reader.ReadInt32();
                        } break;
                    case 64:
                        {
                            soldierLevel = reader.ReadInt32();
                        } break;
                    // 72 = (9 << 3) | 0, a single unpacked element of field 9. Handling it beside
                    // the packed tag 74 lets either encoding decode, and both append to the same
                    // list in arrival order.
                    case 72:
                        {
                            reader.ReadRepeatedUnPacked(72, listr =>
                            {
                                int itor_talentsList = 0;
                                itor_talentsList = listr.ReadInt32();
                                talentsList.Add(itor_talentsList);
                            });
                        } break;
                    // Packed form of field 9, which is the form Encode writes.
                    case 74:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                int itor_talentsList = 0;
                                itor_talentsList = listr.ReadInt32();
                                talentsList.Add(itor_talentsList);
                            });
                        } break;
                    case 80:
                        {
                            equipmentSn = reader.ReadInt32();
                        } break;
                    case 88:
                        {
                            equipmentLevel = reader.ReadInt32();
                        } break;
                    case 96:
                        {
                            equipmentRank = reader.ReadInt32();
                        } break;
                    case 104:
                        {
                            grade = reader.ReadInt32();
                        } break;
                    case 112:
                        {
                            count = reader.ReadInt32();
                        } break;
                    case 120:
                        {
                            breakCount = reader.ReadInt32();
                        } break;
                    case 128:
                        {
                            breakHeroLevel = reader.ReadInt32();
                        } break;
                    case 136:
                        {
                            passiveSkillLv = reader.ReadInt32();
                        } break;
                    // Reading false stores 0, so breakTaskSpecified becomes true.
                    case 144:
                        {
                            breakTask = reader.ReadBool();
                        } break;
                    // 152 = (19 << 3) | 0, an unpacked comBreakTasks element. The packed form
                    // arrives as 154.
                    case 152:
                        {
                            reader.ReadRepeatedUnPacked(152, listr =>
                            {
                                int itor_comBreakTasks = 0;
                                itor_comBreakTasks = listr.ReadInt32();
                                comBreakTasks.Add(itor_comBreakTasks);
                            });
                        } break;
                    case 154:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                int itor_comBreakTasks = 0;
                                itor_comBreakTasks = listr.ReadInt32();
                                comBreakTasks.Add(itor_comBreakTasks);
                            });
                        } break;
                    case 160:
                        {
                            soldierGrade = reader.ReadInt32();
                        } break;
                    case 168:
                        {
                            assistAtk = reader.ReadInt32();
                        } break;
                    case 176:
                        {
                            assistDef = reader.ReadInt32();
                        } break;
                    case 184:
                        {
                            assistHp = reader.ReadInt32();
                        } break;
                    // 192 = (24 << 3) | 0, an unpacked assistSkills element. The packed form
                    // arrives as 194.
                    case 192:
                        {
                            reader.ReadRepeatedUnPacked(192, listr =>
                            {
                                int itor_assistSkills = 0;
                                itor_assistSkills = listr.ReadInt32();
                                assistSkills.Add(itor_assistSkills);
                            });
                        } break;
                    case 194:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                int itor_assistSkills = 0;
                                itor_assistSkills = listr.ReadInt32();
                                assistSkills.Add(itor_assistSkills);
                            });
                        } break;
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }

    /// <summary>
    /// Message with no fields. Its encoded body is empty, and only its MessageID, 1667,
    /// distinguishes it.
    /// </summary>
    public class CSBattlePing : MessageBase
    {
        public override int MessageID { get { return 1667; } }
        /// <summary>
        /// Nothing to write, so this produces zero bytes.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
        }
        /// <summary>
        /// Reads until the end of the input and skips every tag, because the message defines no
        /// fields.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != default(uint))
            {
                switch (tag)
                {
                    default:
                        {
                            reader.SkipLastField();
                        } break;
                }
            }
        }
    }
}
