/*
 * Carries activitySn and payStatus as varint fields 1 and 2 (tags 8 and 16), and both are always
 * written. Decode zeroes both before reading, so a field missing from the input comes back as 0
 * rather than as a value left from an earlier decode. Unknown tags are skipped.
 */
namespace HotMsg
{
    public class CSNewBattlepassBuyStep : MessageBase
    {
        public override int MessageID => 2777;

        public int activitySn { get; set; }

        public int payStatus { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySn);
            writer.WriteTag(16);
            writer.WriteInt32(payStatus);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            activitySn= 0;
            payStatus= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    activitySn=reader.ReadInt32();
                    break;
                    case 16:
                    payStatus=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
