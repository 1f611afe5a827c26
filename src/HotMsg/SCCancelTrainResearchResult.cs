/*
 * Message 5033 serializes a building id and a success flag as varint fields 1 and 2. Both are
 * always written, and Decode restores them after resetting to 0 and false.
 */
namespace HotMsg
{
    public class SCCancelTrainResearchResult : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5033;
            }
        }
        public int buildingId { get; set; }
        public bool success { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tags 8 and 16 are fields 1 and 2 with wire type 0. For example, success = false is
            // written as tag byte 16 followed by byte 0.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteBool(success);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            // A missing field 2 therefore reads as false.
            success = false;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        success = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
