/*
 * Nested record for one entry of the war info lists in SCMineInit and SCMineUpdate, with four int
 * fields that are always written (1–4) and seven optional ones (5–11). Each optional field pairs a
 * backing value with a has flag that its setter raises and its Reset method lowers, and its
 * Specified property reports that flag. Encode decides by value instead: an optional field is
 * written whenever it is nonzero and left out when it is zero, whatever its flag says. Decode
 * zeroes only the first four fields before reading.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class DMineTeamInfo : MessageBase
    {
        public int teamId { get; set; }
        public int energy { get; set; }
        public long nextTime { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Setting mineId to any value, 0 included, marks it specified; the value itself stays in
        /// the backing field.
        /// </summary>
        public long mineId
        {
            get { return __pbn__mineId; }
            set
            {
                has__pbn__mineId = true;
                __pbn__mineId = value;
            }
        }
        private bool has__pbn__mineId;
        private long __pbn__mineId;
        public bool mineIdSpecified { get { return has__pbn__mineId; } }
        /// <summary>
        /// Only the flag is cleared: the getter still returns the last value set, and Encode still
        /// writes it if it is nonzero.
        /// </summary>
        public void ResetmineId()
        {
            has__pbn__mineId = false;
        }
        public int mineSn
        {
            get { return __pbn__mineSn; }
            set
            {
                has__pbn__mineSn = true;
                __pbn__mineSn = value;
            }
        }
        private bool has__pbn__mineSn;
        private int __pbn__mineSn;
        public bool mineSnSpecified { get { return has__pbn__mineSn; } }
        public void ResetmineSn()
        {
            has__pbn__mineSn = false;
        }
        public long startTime
        {
            get { return __pbn__startTime; }
            set
            {
                has__pbn__startTime = true;
                __pbn__startTime = value;
            }
        }
        private bool has__pbn__startTime;
        private long __pbn__startTime;
        public bool startTimeSpecified { get { return has__pbn__startTime; } }
        public void ResetstartTime()
        {
            has__pbn__startTime = false;
        }
        public long endTime
        {
            get { return __pbn__endTime; }
            set
            {
                has__pbn__endTime = true;
                __pbn__endTime = value;
            }
        }
        private bool has__pbn__endTime;
        private long __pbn__endTime;
        public bool endTimeSpecified { get { return has__pbn__endTime; } }
        public void ResetendTime()
        {
            has__pbn__endTime = false;
        }
        public double speed
        {
            get { return __pbn__speed; }
            set
            {
                has__pbn__speed = true;
                __pbn__speed = value;
            }
        }
        private bool has__pbn__speed;
        private double __pbn__speed;
        public bool speedSpecified { get { return has__pbn__speed; } }
        public void Resetspeed()
        {
            has__pbn__speed = false;
        }
        public int storeNum
        {
            get { return __pbn__storeNum; }
            set
            {
                has__pbn__storeNum = true;
                __pbn__storeNum = value;
            }
        }
        private bool has__pbn__storeNum;
        private int __pbn__storeNum;
        public bool storeNumSpecified { get { return has__pbn__storeNum; } }
        public void ResetstoreNum()
        {
            has__pbn__storeNum = false;
        }
        public long storeNumTime
        {
            get { return __pbn__storeNumTime; }
            set
            {
                has__pbn__storeNumTime = true;
                __pbn__storeNumTime = value;
            }
        }
        private bool has__pbn__storeNumTime;
        private long __pbn__storeNumTime;
        public bool storeNumTimeSpecified { get { return has__pbn__storeNumTime; } }
        public void ResetstoreNumTime()
        {
            has__pbn__storeNumTime = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Fields 1–4 use varint tags 8, 16, 24 and 32 and are sent even when their value is 0.
            writer.WriteTag(8);
            writer.WriteInt32(this.teamId);
            writer.WriteTag(16);
            writer.WriteInt32(this.energy);
            writer.WriteTag(24);
            writer.WriteInt64(this.nextTime);
            writer.WriteTag(32);
            writer.WriteInt32(this.status);
            // An optional field set to 0 is not sent, so a receiver sees it as unspecified; tag 40
            // is field 5, computed as (5 << 3) | 0.
            if (mineId != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt64(mineId);
            }
            if (mineSn != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt32(mineSn);
            }
            if (startTime != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt64(startTime);
            }
            if (endTime != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt64(endTime);
            }
            if (speed != 0)
            {
                // Tag 73 is field 9 with wire type 1 for the 64-bit double: (9 << 3) | 1 = 73.
                writer.WriteTag(73);
                writer.WriteDouble(speed);
            }
            if (storeNum != 0)
            {
                writer.WriteTag(80);
                writer.WriteInt32(storeNum);
            }
            if (storeNumTime != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt64(storeNumTime);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only the four plain fields are reset; if this instance was used before and the input
            // lacks them, the seven optional fields and their flags keep what they held.
            this.teamId = 0;
            this.energy = 0;
            this.nextTime = 0L;
            this.status = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.teamId = reader.ReadInt32();
                        break;
                    case 16:
                        this.energy = reader.ReadInt32();
                        break;
                    case 24:
                        this.nextTime = reader.ReadInt64();
                        break;
                    case 32:
                        this.status = reader.ReadInt32();
                        break;
                    case 40:
                        // Assigning through the property sets the has flag, so every optional
                        // field read from the input reports Specified as true.
                        mineId = reader.ReadInt64();
                        break;
                    case 48:
                        mineSn = reader.ReadInt32();
                        break;
                    case 56:
                        startTime = reader.ReadInt64();
                        break;
                    case 64:
                        endTime = reader.ReadInt64();
                        break;
                    case 73:
                        speed = reader.ReadDouble();
                        break;
                    case 80:
                        storeNum = reader.ReadInt32();
                        break;
                    case 88:
                        storeNumTime = reader.ReadInt64();
                        break;
                    // Unknown tags are skipped, so input with extra fields still parses.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
