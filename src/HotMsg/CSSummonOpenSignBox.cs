/*
 * Holds a single int, sign, as protobuf field 1 under MessageID 1305.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSSummonOpenSignBox : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1305;
            }
        }

        public int sign
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Always written, even when sign is 0. Tag 8 is field 1 with wire type 0.
            writer.WriteTag(8);
            writer.WriteInt32(this.sign);
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Reset first so that a message without tag 8 decodes to 0. Any other tag is skipped,
            // and a repeated tag 8 leaves the last value.
            this.sign = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                if (tag == 8)
                {
                    this.sign = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
