/*
 * Message 5024 serializes one building id as protobuf varint field 1. Decode resets it to 0 and
 * then reads tags until ReadTag reports the end with 0.
 */
namespace HotMsg
{
    public class CSCompleteCraftBuildItem : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5024;
            }
        }
        public int buildingId { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                if(tag == 8)
                {
                    buildingId = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
