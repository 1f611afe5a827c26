/*
 * Serializes a protobuf message under MessageID 1309. Its wire layout is the same as CSSummonHero:
 * summonSn as field 1, summonWay as field 2, and summonCount as field 3 with a has-flag. Encode
 * writes in field-number order, and Decode accepts any order and skips unknown tags. The tag
 * numbers in Encode and Decode must stay in step.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSSummonHeroNew : MessageBase
    {
        /// <summary>
        /// Set whenever summonCount is assigned, including from Decode. Reported by
        /// summonCountSpecified.
        /// </summary>
        bool has__pbn__summonCount;
        int __pbn__summonCount;
        public override int MessageID
        {
            get
            {
                return 1309;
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
        /// Resets only the flag. The value and its getter are unchanged, and Encode still sends a
        /// nonzero value.
        /// </summary>
        public void ResetsummonCount()
        {
            this.has__pbn__summonCount = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Tags 8 and 16 are fields 1 and 2 with wire type 0 (varint). Both are written
            // unconditionally, 0 included.
            writer.WriteTag(8);
            writer.WriteInt32(this.summonSn);
            writer.WriteTag(16);
            writer.WriteInt32(this.summonWay);
            // The decision uses the value, not the has-flag. An explicit 0 is therefore not sent,
            // and it decodes as unspecified on a fresh instance.
            if (this.summonCount != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.summonCount);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Cleared so that absent tags leave 0 rather than values from a previous decode of
            // this instance.
            this.summonSn = 0;
            this.summonWay = 0;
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
