/*
 * Carries one integer, activitySn, as field 1 (tag 8 = field 1 << 3 | varint wire type 0); Encode
 * writes it on every call, even when it is zero.
 */
namespace HotMsg
{
    public class CSGveActivityInfo : MessageBase
    {
        public override int MessageID => 2770;

        public int activitySn { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySn);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Resetting first makes a reused instance report 0 when the field is absent. ReadTag
            // returns 0 at the end of input, which ends the loop.
            activitySn= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    activitySn=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
