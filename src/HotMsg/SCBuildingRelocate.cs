/*
 * Message 5016 carries a source building id, a target building id and a success flag as protobuf
 * varint fields 1 to 3. Encode writes all three unconditionally. Decode resets them to 0 and false
 * and then reads tags in any order until the input ends.
 */
namespace HotMsg
{
    public class SCBuildingRelocate : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5016;
            }
        }
        public int fromBuildingId { get; set; }
        public int toBuildingId { get; set; }
        public bool success { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tags 8, 16 and 24 are fields 1, 2 and 3 with varint wire type.
            writer.WriteTag(8);
            writer.WriteInt32(fromBuildingId);
            writer.WriteTag(16);
            writer.WriteInt32(toBuildingId);
            writer.WriteTag(24);
            // A bool is written as the varint 0 or 1, so success = true emits tag byte 24 followed
            // by byte 1.
            writer.WriteBool(success);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            fromBuildingId = 0;
            toBuildingId = 0;
            // An input without field 3 therefore decodes as false.
            success = false;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        fromBuildingId = reader.ReadInt32();
                        break;
                    case 16:
                        toBuildingId = reader.ReadInt32();
                        break;
                    case 24:
                        success = reader.ReadBool();
                        break;
                    // Unknown tags are skipped, and the last value of a repeated field wins.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
