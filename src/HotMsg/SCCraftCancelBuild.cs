/*
 * Message 5028 serializes a building id and a craftSn as protobuf varint fields 1 and 2. Encode
 * always writes both, and Decode zeroes them before reading tags in any order.
 */
namespace HotMsg
{
    public class SCCraftCancelBuild : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5028;
            }
        }
        public int buildingId { get; set; }
        public int craftSn { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 8 is (1 << 3) | 0 and tag 16 is (2 << 3) | 0, both varint fields.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(craftSn);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            craftSn = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        craftSn = reader.ReadInt32();
                        break;
                    // Other tags are skipped, so added fields do not break decoding. A repeated
                    // field keeps its last value.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
