/*
 * Message 5039 serializes a building id and a count as protobuf varint fields 1 and 2. Both are
 * always written, and Decode zeroes them and reads tags until the input ends.
 */
namespace HotMsg
{
    public class CSTrainChangeCount : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5039;
            }
        }
        public int buildingId { get; set; }
        public int count { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 8 is field 1 and tag 16 is field 2, each as a varint. A count of 5 becomes the
            // tag byte 16 followed by the byte 5.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(count);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            count = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        count = reader.ReadInt32();
                        break;
                    // Unknown tags are skipped, so fields outside 1 and 2 do not stop decoding.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
