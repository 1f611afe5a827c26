/*
 * Carries sn, resType and resNum under identifier 1408 as fields 1, 2 and 3, with resNum 64-bit
 * and the others 32-bit. All three are written unconditionally and reset to 0 before decoding.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCUseItemResChange : MessageBase
    {
        public override int MessageID { get { return 1408; } }

        public int sn { get; set; }

        public int resType { get; set; }

        public long resNum { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);

            writer.WriteTag(16);
            writer.WriteInt32(this.resType);

            writer.WriteTag(24);
            // Tag 24 is field 3 as a varint, and WriteInt64 keeps values beyond the int32 range,
            // such as 3000000000.
            writer.WriteInt64(this.resNum);

        }

        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.resType = 0;
            this.resNum = 0;
            uint tag;
            // Unknown tags are skipped, so extra fields in the input do not stop decoding.
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.resType = reader.ReadInt32();
                        break;
                    case 24:
                        this.resNum = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
