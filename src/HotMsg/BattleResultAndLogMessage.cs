/*
 * Defines protobuf messages that each write themselves field by field to a Google.Protobuf
 * CodedOutputStream and read themselves back from a CodedInputStream. Each tag is the field number
 * shifted left three bits plus the wire type, so 8 is field 1 as a varint and 26 is field 3
 * length-delimited. Decode loops until ReadTag returns 0 at the end of input, handles known tags
 * and continues, and passes every other tag to SkipLastField. Nested DBattleLog, DBattleResult and
 * DDropInfo objects are encoded inside WriteMessage callbacks, and a new object is built inside
 * each ReadMessage callback. Classes that override MessageID return a fixed number; the three
 * D-prefixed classes here do not.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using HotMsg;

namespace HotMsg
{
    /// <summary>
    /// Carries seven always-written int fields (1 to 7) and three optional ones (8 to 10). Each
    /// optional value has a private backing field plus a has-flag that its setter raises, so its
    /// Specified property reports whether a value was assigned since the last Reset.
    /// </summary>
    public class DBattleResultHero : MessageBase
    {
        public int id { get; set; }
        public int sn { get; set; }
        public int skillLevel { get; set; }
        public int rank { get; set; }
        public int soldierSn { get; set; }
        public int level { get; set; }
        public int position { get; set; }
        /// <summary>
        /// Has-flag for soldierLevel: false until the setter runs and cleared only by
        /// ResetsoldierLevel. The backing value is not cleared with it, so the getter still returns
        /// the old number after a reset.
        /// </summary>
        private bool has__pbn__soldierLevel;
        private int __pbn__soldierLevel;
        public int soldierLevel
        {
            get
            {
                return __pbn__soldierLevel;
            }
            set
            {
                has__pbn__soldierLevel = true;
                __pbn__soldierLevel = value;
            }
        }
        /// <summary>
        /// True once the setter has run with any value, 0 included, whether from caller code or
        /// from Decode; Encode does not read this flag.
        /// </summary>
        public bool soldierLevelSpecified
        {
            get
            {
                return has__pbn__soldierLevel;
            }
        }
        /// <summary>
        /// Clears only the flag, not the stored value. Encode decides by value, so a nonzero
        /// soldierLevel is still written after this call.
        /// </summary>
        public void ResetsoldierLevel()
        {
            has__pbn__soldierLevel = false;
        }
        private bool has__pbn__endHp;
        private int __pbn__endHp;
        public int endHp
        {
            get
            {
                return __pbn__endHp;
            }
            set
            {
                has__pbn__endHp = true;
                __pbn__endHp = value;
            }
        }
        public bool endHpSpecified
        {
            get
            {
                return has__pbn__endHp;
            }
        }
        public void ResetendHp()
        {
            has__pbn__endHp = false;
        }
        private bool has__pbn__soldierGrade;
        private int __pbn__soldierGrade;
        public int soldierGrade
        {
            get
            {
                return __pbn__soldierGrade;
            }
            set
            {
                has__pbn__soldierGrade = true;
                __pbn__soldierGrade = value;
            }
        }
        public bool soldierGradeSpecified
        {
            get
            {
                return has__pbn__soldierGrade;
            }
        }
        public void ResetsoldierGrade()
        {
            has__pbn__soldierGrade = false;
        }
        /// <summary>
        /// Fields 1 to 7 are written on every call in ascending field order, zeros included; for
        /// example, id 0 still produces the two bytes 08 00.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteInt32(this.id);
            writer.WriteTag(16); //used : 2,0
            writer.WriteInt32(this.sn);
            writer.WriteTag(24); //used : 3,0
            writer.WriteInt32(this.skillLevel);
            writer.WriteTag(32); //used : 4,0
            writer.WriteInt32(this.rank);
            writer.WriteTag(40); //used : 5,0
            writer.WriteInt32(this.soldierSn);
            writer.WriteTag(48); //used : 6,0
            writer.WriteInt32(this.level);
            writer.WriteTag(56); //used : 7,0
            writer.WriteInt32(this.position);
            // Optional fields are emitted by value, not by their Specified flags. A field
            // explicitly set to 0 is left out and reads back as unspecified on a fresh instance,
            // while a nonzero value is written even after its Reset method ran.
            if (this.soldierLevel != default)
            {
                writer.WriteTag(64); //used : 8,0
                writer.WriteInt32(this.soldierLevel);
            }
            if (this.endHp != default)
            {
                writer.WriteTag(72); //used : 9,0
                writer.WriteInt32(this.endHp);
            }
            if (this.soldierGrade != default)
            {
                writer.WriteTag(80); //used : 10,0
                writer.WriteInt32(this.soldierGrade);
            }
        }
        /// <summary>
        /// Only fields 1 to 7 are zeroed first. The three optional fields and their has-flags keep
        /// what this instance held before, so decoding into a reused object can report
        /// soldierLevel, endHp or soldierGrade from an earlier message when the new input lacks
        /// them.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.id = default;
            this.sn = default;
            this.skillLevel = default;
            this.rank = default;
            this.soldierSn = default;
            this.level = default;
            this.position = default;
            uint tag;
            // ReadTag yields 0 at the end of the input, which ends the loop. A field number that
            // appears twice simply overwrites the earlier value, so the last occurrence wins.
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.id = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.sn = reader.ReadInt32();
                            continue;
                        }
                    case 24: //skipped : 3,0
                        {
                            this.skillLevel = reader.ReadInt32();
                            continue;
                        }
                    case 32: //skipped : 4,0
                        {
                            this.rank = reader.ReadInt32();
                            continue;
                        }
                    case 40: //skipped : 5,0
                        {
                            this.soldierSn = reader.ReadInt32();
                            continue;
                        }
                    case 48: //skipped : 6,0
                        {
                            this.level = reader.ReadInt32();
                            continue;
                        }
                    case 56: //skipped : 7,0
                        {
                            this.position = reader.ReadInt32();
                            continue;
                        }
                    case 64: //skipped : 8,0
                        {
                            this.soldierLevel = reader.ReadInt32();
                            continue;
                        }
                    case 72: //skipped : 9,0
                        {
                            this.endHp = reader.ReadInt32();
                            continue;
                        }
                    case 80: //skipped : 10,0
                        {
                            this.soldierGrade = reader.ReadInt32();
                            continue;
                        }
                }
                // Reached only for tags the switch does not handle, because every handled case
                // continues. A known field number sent with another wire type has a different tag
                // (field 1 length-delimited is 10, not 8), so it is skipped too. Skipped data is
                // dropped and is not kept for re-encoding.
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Two always-written int32 fields under tags 8 and 16, with no optional members. Both are
    /// zeroed before decoding, so a reused instance starts from zero for any field the input lacks.
    /// </summary>
    public class DBattleResultItem : MessageBase
    {
        public int sn { get; set; }
        public int amount { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteInt32(this.sn);
            writer.WriteTag(16); //used : 2,0
            writer.WriteInt32(this.amount);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.sn = default;
            this.amount = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.sn = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.amount = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Wraps one nested DBattleResult as field 1, length-delimited, under tag 10 (1 &lt;&lt; 3 |
    /// 2).
    /// </summary>
    public class CSBattleResultTest : MessageBase
    {
        public DBattleResult result { get; set; }
        /// <summary>
        /// Fixed identifier returned for every instance of this class.
        /// </summary>
        public override int MessageID
        {
            get { return 1622; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            // The tag is written unconditionally, even when result is null. The callback then
            // encodes nothing, so field 1 is still present but has no nested fields.
            writer.WriteTag(10); //Object : list_id = 1, wire = 2
            writer.WriteMessage(msrw =>
            {
                if (result != null)
                {
                    result.Encode(msrw);
                }
            }
            );
        }
        public override void Decode(CodedInputStream reader)
        {
            // Cleared before reading, so result stays null only when tag 10 never appears in the
            // input.
            this.result = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            reader.ReadMessage(msgr =>
                            {
                                // Each tag-10 record allocates a new DBattleResult, so a later
                                // field-1 record replaces an earlier one instead of adding to it.
                                this.result = new HotMsg.DBattleResult();
                                this.result.Decode(msgr);
                            }
                            );
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Same shape as CSBattleResultTest but carries a DBattleResultEvent. Tag 10 is always written,
    /// and decoding replaces events with a new object for each field-1 record.
    /// </summary>
    public class CSBattleResultEventTest : MessageBase
    {
        public DBattleResultEvent events { get; set; }
        public override int MessageID
        {
            get { return 1623; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(10); //Object : list_id = 1, wire = 2
            writer.WriteMessage(msrw =>
            {
                if (events != null)
                {
                    events.Encode(msrw);
                }
            }
            );
        }
        public override void Decode(CodedInputStream reader)
        {
            this.events = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            reader.ReadMessage(msgr =>
                            {
                                this.events = new HotMsg.DBattleResultEvent();
                                this.events.Decode(msgr);
                            }
                            );
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Holds DBattleLog entries as repeated field 1. The list is created at construction, so Encode
    /// and Decode can use it directly.
    /// </summary>
    public class SCBattleLogInit : MessageBase
    {
        /// <summary>
        /// Encode and Decode dereference this list without a null check, so it must hold a list
        /// rather than null when either runs. Decode clears and refills this same instance instead
        /// of replacing it.
        /// </summary>
        public List<DBattleLog> logs { get; set; } = new List<DBattleLog>();
        public override int MessageID
        {
            get { return 1624; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Each element is its own tag-10 record, so three logs produce three tag-and-body
            // groups in list order. A null element still gets its tag, with no nested fields
            // written.
            for (var i = 0; i < this.logs.Count; ++i)
            {
                writer.WriteTag(10); //List : list_id = 1, wire = 2
                // Copied into a per-iteration local so the WriteMessage lambda captures this
                // element rather than the shared loop counter i.
                var itor = this.logs[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Clears instead of allocating, so anyone already holding a reference to logs sees the
            // decoded entries. Each tag 10 appends one entry, keeping wire order.
            logs.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            // Starts null and is assigned inside the ReadMessage callback, so the
                            // value added below is the object built there.
                            DBattleLog itor = default;
                            reader.ReadMessage(msgr =>
                            {
                                itor = new HotMsg.DBattleLog();
                                itor.Decode(msgr);
                            }
                            );
                            logs.Add(itor);
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// A message with no fields: Encode writes nothing, and Decode reads and skips every tag until
    /// the end, so any content received is discarded.
    /// </summary>
    public class CSResurrectBattle : MessageBase
    {
        public override int MessageID
        {
            get { return 1625; }
        }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Reply holding an always-written bool result (field 1), an optional int32 errorCode (field 2)
    /// and an optional string battleToken (field 3, length-delimited, tag 26).
    /// </summary>
    public class SCResurrectBattle : MessageBase
    {
        public override int MessageID
        {
            get { return 1626; }
        }
        /// <summary>
        /// Written on every encode, so false still goes out as field 1 with value 0.
        /// </summary>
        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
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
        private bool has__pbn__battleToken;
        private string __pbn__battleToken;
        public string battleToken
        {
            get
            {
                // Returns "" when nothing or null was stored, so callers never get null from this
                // getter. battleTokenSpecified can still be true after null is assigned, because
                // the setter raises the flag for any value.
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
        public void ResetbattleToken()
        {
            has__pbn__battleToken = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteBool(this.result);
            // An errorCode of 0 is left out even when errorCodeSpecified is true, so a receiver
            // cannot tell an explicit 0 from an absent code.
            if (this.errorCode != default)
            {
                writer.WriteTag(16); //used : 2,0
                writer.WriteInt32(this.errorCode);
            }
            // Compares the getter's value, which maps null to "", so both a null token and an
            // empty token leave field 3 out.
            if (this.battleToken != "")
            {
                writer.WriteTag(26); //used : 3,0
                writer.WriteString(this.battleToken ?? "");
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. errorCode and battleToken, with their Specified flags, carry
            // over from an earlier decode into the same instance when the new input omits them.
            this.result = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.result = reader.ReadBool();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.errorCode = reader.ReadInt32();
                            continue;
                        }
                    case 26: //skipped : 3,0
                        {
                            // Assigning through the property raises battleTokenSpecified, even
                            // when the decoded string is empty.
                            this.battleToken = reader.ReadString();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Log entry with twelve always-written fields (1 to 12) and three optional ones: isRobot (13),
    /// targetMedal (14) and avatarInfo (15).
    /// </summary>
    public class DBattleLog : MessageBase
    {
        public int id { get; set; }
        public int type { get; set; }
        public bool isAttacker { get; set; }
        public bool isWin { get; set; }
        public long targetId { get; set; }
        public string targetName { get; set; }
        public int imageId { get; set; }
        public long createTime { get; set; }
        public int revengeAmount { get; set; }
        public int medalChange { get; set; }
        public int foodChange { get; set; }
        public int ironChange { get; set; }
        /// <summary>
        /// Tri-state store for isRobot: -1 means unset, 0 false and 1 true, standing in for a
        /// separate has-flag. ResetisRobot returns it to -1, after which the getter reads false.
        /// </summary>
        private int __pbn__isRobot = -1;
        public bool isRobot
        {
            get
            {
                return __pbn__isRobot == 1;
            }
            set
            {
                __pbn__isRobot = value ? 1 : 0;
            }
        }
        public bool isRobotSpecified
        {
            get
            {
                return __pbn__isRobot != -1;
            }
        }
        public void ResetisRobot()
        {
            __pbn__isRobot = -1;
        }
        private bool has__pbn__targetMedal;
        private int __pbn__targetMedal;
        public int targetMedal
        {
            get
            {
                return __pbn__targetMedal;
            }
            set
            {
                has__pbn__targetMedal = true;
                __pbn__targetMedal = value;
            }
        }
        public bool targetMedalSpecified
        {
            get
            {
                return has__pbn__targetMedal;
            }
        }
        public void ResettargetMedal()
        {
            has__pbn__targetMedal = false;
        }
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
        public long avatarInfo
        {
            get
            {
                return __pbn__avatarInfo;
            }
            set
            {
                has__pbn__avatarInfo = true;
                __pbn__avatarInfo = value;
            }
        }
        public bool avatarInfoSpecified
        {
            get
            {
                return has__pbn__avatarInfo;
            }
        }
        public void ResetavatarInfo()
        {
            has__pbn__avatarInfo = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteInt32(this.id);
            writer.WriteTag(16); //used : 2,0
            writer.WriteInt32(this.type);
            writer.WriteTag(24); //used : 3,0
            writer.WriteBool(this.isAttacker);
            writer.WriteTag(32); //used : 4,0
            writer.WriteBool(this.isWin);
            writer.WriteTag(40); //used : 5,0
            // The int32 and int64 writers sign-extend negative values into ten-byte varints, so a
            // negative targetId, or a negative change value, costs ten bytes plus its tag.
            writer.WriteInt64(this.targetId);
            writer.WriteTag(50); //used : 6,0
            // A null targetName is written as an empty string, so field 6 is present on every
            // encode.
            writer.WriteString(this.targetName ?? "");
            writer.WriteTag(56); //used : 7,0
            writer.WriteInt32(this.imageId);
            writer.WriteTag(64); //used : 8,0
            writer.WriteInt64(this.createTime);
            writer.WriteTag(72); //used : 9,0
            writer.WriteInt32(this.revengeAmount);
            writer.WriteTag(80); //used : 10,0
            writer.WriteInt32(this.medalChange);
            writer.WriteTag(88); //used : 11,0
            writer.WriteInt32(this.foodChange);
            writer.WriteTag(96); //used : 12,0
            writer.WriteInt32(this.ironChange);
            // isRobot is written only when true, so an explicit false and an unset value both omit
            // field 13. Either way, a fresh instance decodes it with isRobotSpecified false.
            if (this.isRobot)
            {
                writer.WriteTag(104); //used : 13,0
                writer.WriteBool(this.isRobot);
            }
            if (this.targetMedal != default)
            {
                writer.WriteTag(112); //used : 14,0
                writer.WriteInt32(this.targetMedal);
            }
            // avatarInfo uses tag 120 (15 << 3 | 0), the largest field number whose tag still fits
            // in one byte; field 16 would need two. A value of 0 is omitted, as with the other
            // optional fields.
            if (this.avatarInfo != default)
            {
                writer.WriteTag(120); //used : 15,0
                writer.WriteInt64(this.avatarInfo);
            }
        }
        /// <summary>
        /// Resets the twelve always-written fields but not isRobot, targetMedal or avatarInfo.
        /// Those values and their Specified flags survive from a previous decode into the same
        /// object unless the input carries them.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.id = default;
            this.type = default;
            this.isAttacker = default;
            this.isWin = default;
            this.targetId = default;
            // Starts at "" rather than null, so an entry lacking field 6 still has a non-null
            // name.
            this.targetName = "";
            this.imageId = default;
            this.createTime = default;
            this.revengeAmount = default;
            this.medalChange = default;
            this.foodChange = default;
            this.ironChange = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.id = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.type = reader.ReadInt32();
                            continue;
                        }
                    case 24: //skipped : 3,0
                        {
                            this.isAttacker = reader.ReadBool();
                            continue;
                        }
                    case 32: //skipped : 4,0
                        {
                            this.isWin = reader.ReadBool();
                            continue;
                        }
                    case 40: //skipped : 5,0
                        {
                            this.targetId = reader.ReadInt64();
                            continue;
                        }
                    case 50: //skipped : 6,0
                        {
                            this.targetName = reader.ReadString();
                            continue;
                        }
                    case 56: //skipped : 7,0
                        {
                            this.imageId = reader.ReadInt32();
                            continue;
                        }
                    case 64: //skipped : 8,0
                        {
                            this.createTime = reader.ReadInt64();
                            continue;
                        }
                    case 72: //skipped : 9,0
                        {
                            this.revengeAmount = reader.ReadInt32();
                            continue;
                        }
                    case 80: //skipped : 10,0
                        {
                            this.medalChange = reader.ReadInt32();
                            continue;
                        }
                    case 88: //skipped : 11,0
                        {
                            this.foodChange = reader.ReadInt32();
                            continue;
                        }
                    case 96: //skipped : 12,0
                        {
                            this.ironChange = reader.ReadInt32();
                            continue;
                        }
                    case 104: //skipped : 13,0
                        {
                            // The setter stores 1 or 0, so a decoded false still makes
                            // isRobotSpecified true.
                            this.isRobot = reader.ReadBool();
                            continue;
                        }
                    case 112: //skipped : 14,0
                        {
                            this.targetMedal = reader.ReadInt32();
                            continue;
                        }
                    case 120: //skipped : 15,0
                        {
                            this.avatarInfo = reader.ReadInt64();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Update message with three lists: adds (field 1) and mods (field 2) hold repeated DBattleLog
    /// entries, and dels (field 3) holds repeated int32 values. All three lists are created at
    /// construction and refilled in place by Decode.
    /// </summary>
    public class SCBattleLogUpdate : MessageBase
    {
        public List<DBattleLog> adds { get; set; } = new List<DBattleLog>();
        public List<DBattleLog> mods { get; set; } = new List<DBattleLog>();
        public List<int> dels { get; set; } = new List<int>();
        public override int MessageID
        {
            get { return 1630; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Written in a fixed order: every add, then every mod, then the dels record. Each log
            // entry gets its own tag-and-body group.
            for (var i = 0; i < this.adds.Count; ++i)
            {
                writer.WriteTag(10); //List : list_id = 1, wire = 2
                var itor = this.adds[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
            for (var i = 0; i < this.mods.Count; ++i)
            {
                writer.WriteTag(18); //List : list_id = 2, wire = 2
                var itor = this.mods[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
            // dels always goes out packed under tag 26 (field 3, length-delimited), even when the
            // list is empty. For dels [3, 5], the callback writes the varints 03 and 05 back to
            // back inside that single field-3 record.
            writer.WriteTag(26); //Array : list_id = 3, wire = 2
            writer.WriteRepeated(listw =>
            {
                for (var itor = 0; itor < this.dels.Count; ++itor)
                {
                    var data = this.dels[itor];
                    listw.WriteInt32(data);
                }
            }
            );
        }
        public override void Decode(CodedInputStream reader)
        {
            // All three lists are cleared first, so decoding a reused instance never mixes old and
            // new entries, unlike the optional scalars in other classes here.
            this.adds.Clear();
            this.mods.Clear();
            this.dels.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            DBattleLog itor = default;
                            reader.ReadMessage(msgr =>
                            {
                                itor = new HotMsg.DBattleLog();
                                itor.Decode(msgr);
                            }
                            );
                            this.adds.Add(itor);
                            continue;
                        }
                    case 18:
                        {
                            DBattleLog itor = default;
                            reader.ReadMessage(msgr =>
                            {
                                itor = new HotMsg.DBattleLog();
                                itor.Decode(msgr);
                            }
                            );
                            this.mods.Add(itor);
                            continue;
                        }
                    // Tag 24 is field 3 with the varint wire type, the unpacked form of dels.
                    // Accepting it alongside packed tag 26 lets either encoding of the same list
                    // decode to the same values, as protobuf expects for repeated scalar fields.
                    case 24:
                        {
                            reader.ReadRepeatedUnPacked(24, listr =>
                            {
                                int data = default;
                                data = listr.ReadInt32();
                                this.dels.Add(data);
                            });
                            continue;
                        }
                    // Packed form: one length-delimited record whose body is a run of varints,
                    // each appended to dels in order. Since both cases append, packed and unpacked
                    // field-3 records can be mixed and all their values accumulate in wire order.
                    case 26:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                int data = default;
                                data = listr.ReadInt32();
                                this.dels.Add(data);
                            });
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Request with no fields; decoding consumes and discards any fields present.
    /// </summary>
    public class CSGetBattleLog : MessageBase
    {
        public override int MessageID
        {
            get { return 1631; }
        }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Same layout as SCBattleLogInit: DBattleLog entries under tag 10, encoded one record per list
    /// element and decoded by clearing the list and appending in wire order.
    /// </summary>
    public class SCGetBattleLog : MessageBase
    {
        public List<DBattleLog> logs { get; set; } = new List<DBattleLog>();
        public override int MessageID
        {
            get { return 1632; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            for (var i = 0; i < this.logs.Count; ++i)
            {
                writer.WriteTag(10); //List : list_id = 1, wire = 2
                var itor = this.logs[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            logs.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            DBattleLog itor = default;
                            reader.ReadMessage(msgr =>
                            {
                                itor = new HotMsg.DBattleLog();
                                itor.Decode(msgr);
                            }
                            );
                            logs.Add(itor);
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Three always-written fields: status and progress as int32 and triggerTime as int64. All
    /// three are zeroed before decoding, so absent fields read as 0.
    /// </summary>
    public class SCPvpBattleBoxUpdate : MessageBase
    {
        public int status { get; set; }
        public int progress { get; set; }
        public long triggerTime { get; set; }
        public override int MessageID
        {
            get { return 1640; }
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteInt32(this.status);
            writer.WriteTag(16); //used : 2,0
            writer.WriteInt32(this.progress);
            writer.WriteTag(24); //used : 3,0
            writer.WriteInt64(this.triggerTime);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.status = default;
            this.progress = default;
            this.triggerTime = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.status = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.progress = reader.ReadInt32();
                            continue;
                        }
                    case 24: //skipped : 3,0
                        {
                            this.triggerTime = reader.ReadInt64();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Request with no fields: nothing is encoded, and every incoming tag is skipped.
    /// </summary>
    public class CSOpenPvpBattleBox : MessageBase
    {
        public override int MessageID
        {
            get { return 1641; }
        }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Reply with a bool result (field 1), an optional errorCode (field 2) and an optional nested
    /// DDropInfo (field 3, tag 26).
    /// </summary>
    public class SCOpenPvpBattleBox : MessageBase
    {
        public override int MessageID
        {
            get { return 1642; }
        }
        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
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
        public DDropInfo dropInfo { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8); //used : 1,0
            writer.WriteBool(this.result);
            if (this.errorCode != default)
            {
                writer.WriteTag(16); //used : 2,0
                writer.WriteInt32(this.errorCode);
            }
            // Unlike the wrappers that always write tag 10, this skips field 3 entirely when
            // dropInfo is null, so the receiver sees no field 3 at all.
            if (this.dropInfo != null)
            {
                writer.WriteTag(26); //Object : list_id = 3, wire = 2
                writer.WriteMessage(msrw =>
                {
                    if (this.dropInfo != null)
                    {
                        this.dropInfo.Encode(msrw);
                    }
                }
                );
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. errorCode and dropInfo keep their earlier values when this
            // instance is reused and the new input omits them.
            this.result = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.result = reader.ReadBool();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.errorCode = reader.ReadInt32();
                            continue;
                        }
                    // Each tag 26 replaces dropInfo with a new DDropInfo, so a repeated field 3
                    // keeps only its last record.
                    case 26:
                        {
                            reader.ReadMessage(msgr =>
                            {
                                this.dropInfo = new HotMsg.DDropInfo();
                                this.dropInfo.Decode(msgr);
                            }
                            );
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Three optional int32 team values in fields 1 to 3, each with a has-flag. None is required,
    /// so an instance whose three values are 0 encodes to no bytes.
    /// </summary>
    public class SCLastbattleTeam : MessageBase
    {
        public override int MessageID
        {
            get { return 1650; }
        }
        private bool has__pbn__lastStageBattleTeam;
        private int __pbn__lastStageBattleTeam;
        public int lastStageBattleTeam
        {
            get
            {
                return __pbn__lastStageBattleTeam;
            }
            set
            {
                has__pbn__lastStageBattleTeam = true;
                __pbn__lastStageBattleTeam = value;
            }
        }
        public bool lastStageBattleTeamSpecified
        {
            get
            {
                return has__pbn__lastStageBattleTeam;
            }
        }
        public void ResetlastStageBattleTeam()
        {
            has__pbn__lastStageBattleTeam = false;
        }
        private bool has__pbn__lastPvpBattleTeam;
        private int __pbn__lastPvpBattleTeam;
        public int lastPvpBattleTeam
        {
            get
            {
                return __pbn__lastPvpBattleTeam;
            }
            set
            {
                has__pbn__lastPvpBattleTeam = true;
                __pbn__lastPvpBattleTeam = value;
            }
        }
        public bool lastPvpBattleTeamSpecified
        {
            get
            {
                return has__pbn__lastPvpBattleTeam;
            }
        }
        public void ResetlastPvpBattleTeam()
        {
            has__pbn__lastPvpBattleTeam = false;
        }
        private bool has__pbn__lastBossBattleTeam;
        private int __pbn__lastBossBattleTeam;
        public int lastBossBattleTeam
        {
            get
            {
                return __pbn__lastBossBattleTeam;
            }
            set
            {
                has__pbn__lastBossBattleTeam = true;
                __pbn__lastBossBattleTeam = value;
            }
        }
        public bool lastBossBattleTeamSpecified
        {
            get
            {
                return has__pbn__lastBossBattleTeam;
            }
        }
        public void ResetlastBossBattleTeam()
        {
            has__pbn__lastBossBattleTeam = false;
        }
        /// <summary>
        /// Each value is written only when nonzero, so a team value of 0 looks the same on the wire
        /// as one never set.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            if (this.lastStageBattleTeam != default)
            {
                writer.WriteTag(8); //used : 1,0
                writer.WriteInt32(this.lastStageBattleTeam);
            }
            if (this.lastPvpBattleTeam != default)
            {
                writer.WriteTag(16); //used : 2,0
                writer.WriteInt32(this.lastPvpBattleTeam);
            }
            if (this.lastBossBattleTeam != default)
            {
                writer.WriteTag(24); //used : 3,0
                writer.WriteInt32(this.lastBossBattleTeam);
            }
        }
        /// <summary>
        /// Nothing is reset before the loop, so every field and Specified flag from an earlier
        /// decode persists unless the new input overwrites it. Decode into a new instance to get
        /// only the incoming values.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.lastStageBattleTeam = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.lastPvpBattleTeam = reader.ReadInt32();
                            continue;
                        }
                    case 24: //skipped : 3,0
                        {
                            this.lastBossBattleTeam = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }

    /// <summary>
    /// Request with an always-written teamId (int32, field 1) and leagueId (int64, field 2), plus
    /// an optional ident (field 3).
    /// </summary>
    public class CSLeagueBossBattle : MessageBase
    {
        public override int MessageID
        {
            get { return 1660; }
        }
        public int teamId { get; set; }
        public long leagueId { get; set; }
        private bool has__pbn__ident;
        private int __pbn__ident;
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
            writer.WriteTag(8); //used : 1,0
            writer.WriteInt32(this.teamId);
            writer.WriteTag(16); //used : 2,0
            writer.WriteInt64(this.leagueId);
            // An ident of 0 is omitted; only nonzero values reach field 3, whatever identSpecified
            // says.
            if (this.ident != default)
            {
                writer.WriteTag(24); //used : 3,0
                writer.WriteInt32(this.ident);
            }
        }
        /// <summary>
        /// teamId and leagueId are zeroed first, but ident and identSpecified are not, so a reused
        /// instance keeps its previous ident when field 3 is absent.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.teamId = default;
            this.leagueId = default;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8: //skipped : 1,0
                        {
                            this.teamId = reader.ReadInt32();
                            continue;
                        }
                    case 16: //skipped : 2,0
                        {
                            this.leagueId = reader.ReadInt64();
                            continue;
                        }
                    case 24: //skipped : 3,0
                        {
                            this.ident = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
