/*
 * Message 5015 carries two building ids as protobuf varint fields 1 and 2. Encode always writes
 * both, and Decode zeroes them and then reads tagged fields in any order until the input ends.
 */
namespace HotMsg
{
    public class CSBuildingRelocate : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5015;
            }
        }
        public int buildingId { get; set; }
        public int targetBuildingId { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 8 is (1 << 3) | 0, which is field 1 as a varint. Tag 16 below is field 2 in the
            // same way.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(targetBuildingId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            targetBuildingId = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        targetBuildingId = reader.ReadInt32();
                        break;
                    // Any other tag is skipped rather than treated as an error, including fields 1
                    // or 2 sent with an unexpected wire type.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
