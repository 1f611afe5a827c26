/*
 * Sends a single activitySN as varint field 1 (tag 8), written even when zero. Decode resets it to
 * 0, reads tag 8 and skips any other field until ReadTag returns 0 at end of input.
 */
namespace HotMsg
{
    public class CSNewBabelTowerMainInfo : MessageBase
    {
        public override int MessageID => 2901;

        public int activitySN { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySN);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            activitySN= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    activitySN=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
