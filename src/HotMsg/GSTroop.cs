/*
 * Protobuf messages about troops, using message ids 0x70c to 0x712 (1804 to 1810). SCTroopUpgrade,
 * SCTroopLock, SCTroopGradeUp and SCTroopTransform start with a bool result in field 1 and an
 * optional errorCode in field 2, and three of them also carry an embedded DTroop in field 3 that
 * goes through DTroop's own Decode and Encode. The CS messages carry troop ids, a lock flag, a
 * target or a list of int32 values. Optional scalars keep a has-flag that the setter raises, a
 * Specified property reads and a Reset method lowers, while Encode decides whether to write them
 * from the value alone.
 */
namespace HotMsg
{
    using Google.Protobuf;
    using System.Collections.Generic;

    /// <summary>
    /// Field 1 result and field 2 errorCode are varints; field 3 (tag 0x1a) holds upgradeTroop as
    /// an embedded DTroop.
    /// </summary>
    public class SCTroopUpgrade : MessageBase
    {
        public SCTroopUpgrade()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                // Decoding errorCode goes through its setter, so errorCodeSpecified becomes true
                // whenever tag 0x10 is present, even with a value of 0.
                if (tag <= 16)
                {
                    if (tag == 8)
                    {
                        this.result = reader.ReadBool();
                        continue;
                    }
                    if (tag == 16)
                    {
                        this.errorCode = reader.ReadInt32();
                        continue;
                    }
                }
                else
                {
                    if (tag == 0x1a)
                    {
                        // Each occurrence of tag 0x1a replaces upgradeTroop with a newly decoded
                        // DTroop, so only the last one is kept.
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            this.upgradeTroop = new DTroop();
                            this.upgradeTroop.Decode(msgr);
                        });
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// result is always written; errorCode only when non-zero, so an errorCode set to 0 is
        /// absent on the wire although errorCodeSpecified is true; upgradeTroop only when non-null.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(0x10);
                writer.WriteInt32(this.errorCode);
            }
            if (this.upgradeTroop != null)
            {
                writer.WriteTag(0x1a);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.upgradeTroop != null)
                    {
                        this.upgradeTroop.Encode(msrw);
                    }
                });
            }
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

        public override int MessageID
        {
            get
            {
                // 0x70c is 1804.
                return 0x70c;
            }
        }

        public bool result
        {
            get;
            set;
        }

        public DTroop upgradeTroop
        {
            get;
            set;
        }

        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        /// <summary>
        /// Lowers only the flag; errorCode still returns the stored value afterwards.
        /// </summary>
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
    }

    // 锁定佣兵/解锁佣兵
    public class CSTroopLock : MessageBase
    {
        public CSTroopLock()
        {
        }

        /// <summary>
        /// targetId (tag 8, int32) and locked (tag 0x10, bool) are reset first, so a missing field
        /// decodes as 0 or false; Encode writes both unconditionally.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.targetId = 0;
            this.locked = false;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.targetId = reader.ReadInt32();
                    continue;
                }
                if (tag == 0x10)
                {
                    this.locked = reader.ReadBool();
                    continue;
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.targetId);
            writer.WriteTag(0x10);
            writer.WriteBool(this.locked);
        }

        public override int MessageID
        {
            get
            {
                // 0x70d is 1805; SCTroopLock follows at 0x70e.
                return 0x70d;
            }
        }

        public bool locked
        {
            get;
            set;
        }

        public int targetId
        {
            get;
            set;
        }
    }

    public class SCTroopLock : MessageBase
    {
        public SCTroopLock()
        {
        }

        /// <summary>
        /// Same result and errorCode layout as SCTroopUpgrade without field 3; a tag 0x1a arriving
        /// here is skipped.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.result = reader.ReadBool();
                    continue;
                }
                if (tag == 0x10)
                {
                    this.errorCode = reader.ReadInt32();
                    continue;
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(0x10);
                writer.WriteInt32(this.errorCode);
            }
        }

        /// <summary>
        /// Same optional pattern as elsewhere: setting the property, even to 0, marks
        /// errorCodeSpecified true, while Encode checks only for a non-zero value.
        /// </summary>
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

        public override int MessageID
        {
            get
            {
                return 0x70e;
            }
        }

        public bool result
        {
            get;
            set;
        }

        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
    }

    /// <summary>
    /// troopId is field 1 and costTroops field 2, a repeated int32 list that the constructor
    /// creates empty.
    /// </summary>
    public class CSTroopGradeUp : MessageBase
    {
        public CSTroopGradeUp()
        {
            this.costTroops = new List<int>();
        }

        public override void Decode(CodedInputStream reader)
        {
            this.troopId = 0;
            this.costTroops.Clear();
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag <= 0x10)
                {
                    if (tag == 8)
                    {
                        this.troopId = reader.ReadInt32();
                        continue;
                    }
                    // Tag 0x10 is the unpacked form of field 2 (one varint per tag) and tag 0x12
                    // the packed form (2<<3|2); both append to costTroops in arrival order, so
                    // input holding both forms gives one combined list.
                    if (tag == 0x10)
                    {
                        reader.ReadRepeatedUnPacked<int>(0x10, delegate (CodedInputStream listr) {
                            int item = listr.ReadInt32();
                            this.costTroops.Add(item);
                        });
                        continue;
                    }
                }
                else
                {
                    if (tag == 0x12)
                    {
                        reader.ReadRepeated<int>(delegate (CodedInputStream listr) {
                            int item = listr.ReadInt32();
                            this.costTroops.Add(item);
                        });
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.troopId);
            // Output always uses the packed form, so values read unpacked under tag 0x10 go back
            // out under 0x12.
            writer.WriteTag(0x12);
            writer.WriteRepeated<int>(delegate (CodedOutputStream listw) {
                for (int i = 0; i < this.costTroops.Count; i++)
                {
                    int itor = this.costTroops[i];
                    listw.WriteInt32(itor);
                }
            });
        }

        public override int MessageID
        {
            get
            {
                // 0x70f is 1807.
                return 0x70f;
            }
        }

        public List<int> costTroops
        {
            get;
            set;
        }

        public int troopId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Mirrors SCTroopUpgrade field for field, with the embedded DTroop stored in updateTrooop and
    /// a MessageID of 0x710 (1808).
    /// </summary>
    public class SCTroopGradeUp : MessageBase
    {
        public SCTroopGradeUp()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag <= 16)
                {
                    if (tag == 8)
                    {
                        this.result = reader.ReadBool();
                        continue;
                    }
                    if (tag == 0x10)
                    {
                        this.errorCode = reader.ReadInt32();
                        continue;
                    }
                }
                else
                {
                    if (tag == 0x1a)
                    {
                        // A later tag 0x1a replaces updateTrooop with a new DTroop, so only the
                        // last occurrence survives.
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            this.updateTrooop = new DTroop();
                            this.updateTrooop.Decode(msgr);
                        });
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(0x10);
                writer.WriteInt32(this.errorCode);
            }
            if (this.updateTrooop != null)
            {
                writer.WriteTag(0x1a);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.updateTrooop != null)
                    {
                        this.updateTrooop.Encode(msrw);
                    }
                });
            }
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

        public override int MessageID
        {
            get
            {
                return 0x710;
            }
        }

        public bool result
        {
            get;
            set;
        }

        public DTroop updateTrooop
        {
            get;
            set;
        }

        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
    }

    /// <summary>
    /// Two int32 varints, troopId (tag 8) and targetTroopSn (tag 0x10), both reset before reading
    /// and both always written; the id 0x711 is 1809.
    /// </summary>
    public class CSTroopTransform : MessageBase
    {
        public CSTroopTransform()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            this.troopId = 0;
            this.targetTroopSn = 0;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.troopId = reader.ReadInt32();
                    continue;
                }
                if (tag == 0x10)
                {
                    this.targetTroopSn = reader.ReadInt32();
                    continue;
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.troopId);
            writer.WriteTag(0x10);
            writer.WriteInt32(this.targetTroopSn);
        }

        public override int MessageID
        {
            get
            {
                return 0x711;
            }
        }

        public int targetTroopSn
        {
            get;
            set;
        }

        public int troopId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Fields 1 to 3 match SCTroopUpgrade, with the DTroop in transformTroop; field 4 is
    /// lastTransTime as int64 and field 5 transformationCount as int32, both optional.
    /// </summary>
    public class SCTroopTransform : MessageBase
    {
        public SCTroopTransform()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                // The tag <= 0x20 branch covers fields 1 to 4; above it only tag 40 (field 5
                // varint) is handled, and anything unmatched on either side reaches SkipLastField.
                if (tag <= 0x20)
                {
                    if (tag == 8)
                    {
                        this.result = reader.ReadBool();
                        continue;
                    }
                    if (tag == 0x10)
                    {
                        this.errorCode = reader.ReadInt32();
                        continue;
                    }
                    if (tag == 0x1a)
                    {
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            this.transformTroop = new DTroop();
                            this.transformTroop.Decode(msgr);
                        });
                        continue;
                    }
                    if (tag == 0x20)
                    {
                        this.lastTransTime = reader.ReadInt64();
                        continue;
                    }
                }
                else
                {
                    if (tag == 40)
                    {
                        this.transformationCount = reader.ReadInt32();
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(0x10);
                writer.WriteInt32(this.errorCode);
            }
            if (this.transformTroop != null)
            {
                writer.WriteTag(0x1a);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.transformTroop != null)
                    {
                        this.transformTroop.Encode(msrw);
                    }
                });
            }
            // lastTransTime and transformationCount are written only when non-zero, tested on the
            // value and not on their Specified flags, so a 0 set on purpose is not sent.
            if (this.lastTransTime != 0L)
            {
                writer.WriteTag(0x20);
                writer.WriteInt64(this.lastTransTime);
            }
            if (this.transformationCount != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.transformationCount);
            }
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

        public long lastTransTime
        {
            get
            {
                return this.__pbn__lastTransTime;
            }
            set
            {
                this.has__pbn__lastTransTime = true;
                this.__pbn__lastTransTime = value;
            }
        }

        public bool lastTransTimeSpecified
        {
            get
            {
                return this.has__pbn__lastTransTime;
            }
        }

        public override int MessageID
        {
            get
            {
                // 0x712 is 1810.
                return 0x712;
            }
        }

        public bool result
        {
            get;
            set;
        }

        public DTroop transformTroop
        {
            get;
            set;
        }

        public int transformationCount
        {
            get
            {
                return this.__pbn__transformationCount;
            }
            set
            {
                this.has__pbn__transformationCount = true;
                this.__pbn__transformationCount = value;
            }
        }

        public bool transformationCountSpecified
        {
            get
            {
                return this.has__pbn__transformationCount;
            }
        }

        /// <summary>
        /// Each optional field keeps a has-flag beside its value; the setters raise the flag and
        /// the Reset methods below lower it without touching the stored value.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        private bool has__pbn__lastTransTime;
        private long __pbn__lastTransTime;
        private bool has__pbn__transformationCount;
        private int __pbn__transformationCount;
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        public void ResetlastTransTime()
        {
            this.has__pbn__lastTransTime = false;
        }

        public void ResettransformationCount()
        {
            this.has__pbn__transformationCount = false;
        }
    }
}
