/*
 * Serializes a protobuf message with three int fields under MessageID 1303. summonSn is field 1
 * and summonWay is field 2, and both are plain properties. summonCount is field 3 and also keeps a
 * has-flag. Encode writes the fields in field-number order. Decode reads them back in any order
 * and skips unknown tags, so the tag numbers in the two methods must stay matched.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSSummonHero : MessageBase
    {
        /// <summary>
        /// Set by the summonCount setter, including the assignment Decode makes. Read by
        /// summonCountSpecified and cleared only by ResetsummonCount.
        /// </summary>
        bool has__pbn__summonCount;
        int __pbn__summonCount;
        public override int MessageID
        {
            get
            {
                return 1303;
            }
        }

        public int summonSn
        {
            get;
            set;
        }

        public int summonWay
        {
            get;
            set;
        }

        public int summonCount
        {
            get
            {
                return __pbn__summonCount;
            }
            set
            {
                has__pbn__summonCount = true;
                __pbn__summonCount = value;
            }
        }
        public bool summonCountSpecified
        {
            get
            {
                return this.has__pbn__summonCount;
            }
        }
        /// <summary>
        /// Clears only the flag. The stored value stays, so summonCount still returns it and Encode
        /// still writes it when nonzero.
        /// </summary>
        public void ResetsummonCount()
        {
            this.has__pbn__summonCount = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // A tag is the field number shifted left three bits, plus the wire type. Field 1 with
            // varint type 0 gives 8, and field 2 gives 16. Both fields are written even when they
            // are 0.
            writer.WriteTag(8);
            writer.WriteInt32(this.summonSn);
            writer.WriteTag(16);
            writer.WriteInt32(this.summonWay);
            // The value is tested here, not summonCountSpecified. A count of 0 puts no field 3
            // (tag 24 = 3 << 3 | 0) on the wire.
            if (this.summonCount != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.summonCount);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Reset so that a reused instance does not keep these two values from an earlier
            // decode when their tags are absent.
            this.summonSn = 0;
            this.summonWay = 0;
            // Reads tags until ReadTag returns 0. If a tag appears twice, the last value wins.
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                        {
                            this.summonSn = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            this.summonWay = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            this.summonCount = reader.ReadInt32();
                            break;
                        }
                }
            }
        }
    }
}
