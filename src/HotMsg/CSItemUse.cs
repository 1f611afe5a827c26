/*
 * Carries two integers, sn as field 1 and count as field 2, under identifier 1403, and Decode
 * reads them back by the same tags that Encode writes.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSItemUse : MessageBase
    {
        public override int MessageID { get { return 1403; } }

        public int sn { get; set; }

        public int count { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);

            // Tag 16 is field 2 as a varint, (2 << 3) | 0; both fields are always written, zero
            // included.
            writer.WriteTag(16);
            writer.WriteInt32(this.count);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Both fields are reset before reading, so a field missing from the input reads as 0
            // rather than as the previous value.
            this.sn = 0;
            this.count = 0;
            uint tag;
            // Fields may arrive in any order, and unknown tags are skipped, so input that carries
            // extra fields still decodes.
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.count = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
        }
    }

}
