/*
 * Describes a chat room by a string id (field 1) and two unsigned numbers, type and subtype
 * (fields 2 and 3, tags 16 and 24). Encode writes all three every time. Decode resets them to ""
 * and 0 before reading, so missing fields take those values.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DChatRoomInfo : MessageBase
    {
        public string roomId { get; set; }
        public uint roomType { get; set; }
        public uint roomSubType { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(10);
            // A null id is written as "". After a round trip the id therefore comes back as ""
            // rather than null.
            writer.WriteString((roomId == null) ? "" : roomId);
            writer.WriteTag(16);
            writer.WriteUInt32(roomType);
            writer.WriteTag(24);
            writer.WriteUInt32(roomSubType);
        }
        public override void Decode(CodedInputStream reader)
        {
            roomId = "";
            roomType = default(uint);
            roomSubType = default(uint);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            roomId = reader.ReadString();
                            break;
                        }
                    case 16:
                        {
                            roomType = reader.ReadUInt32();
                            break;
                        }
                    case 24:
                        {
                            roomSubType = reader.ReadUInt32();
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
