/*
 * Serializes a single integer, sn, as protobuf field 1 under message identifier 1313, with Decode
 * reading back the same tag that Encode writes.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSExchangeHeroData : MessageBase
    {
        public override int MessageID { get { return 1313; } }

        public int sn { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Tag 8 is field 1 with varint wire type, (1 << 3) | 0, and the value is written even
            // when it is zero.
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Reset first, so a reused instance reads 0 rather than an older sn when field 1 is
            // absent.
            this.sn = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
        }
    }

}
