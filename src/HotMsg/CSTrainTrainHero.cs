/*
 * Message 5035 serializes a building id, a trainSn and a count as protobuf varint fields 1 to 3.
 * Encode writes all three in field order regardless of value, and Decode resets them to zero
 * before reading tags in any order.
 */
namespace HotMsg
{
    public class CSTrainTrainHero : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5035;
            }
        }
        public int buildingId { get; set; }
        public int trainSn { get; set; }
        public int count { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tags 8, 16 and 24 are fields 1, 2 and 3 with varint wire type. For example, trainSn
            // 12 is written as tag byte 16 and then the byte 12.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(trainSn);
            writer.WriteTag(24);
            writer.WriteInt32(count);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            trainSn = 0;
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
                        trainSn = reader.ReadInt32();
                        break;
                    case 24:
                        count = reader.ReadInt32();
                        break;
                    // Anything else, including the known numbers with a non-varint wire type, is
                    // skipped.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
