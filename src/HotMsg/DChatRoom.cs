/*
 * Carries a chat room's id, name, type and alliance id, and converts it to and from protobuf wire
 * format through the Encode and Decode overrides of MessageBase. Encode writes all four fields in
 * field-number order. Decode resets them to empty or zero and then fills in whichever tags the
 * stream carries.
 */
using Google.Protobuf;

namespace HotMsg
{
    /// <summary>
    /// 聊天室信息
    /// </summary>
    public class DChatRoom : MessageBase
    {
        /// <summary>
        /// 聊天室唯一id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 聊天室名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 聊天室类型
        /// </summary>
        public int chatRoomType { get; set; }

        /// <summary>
        /// 联盟id
        /// </summary>
        public string allianceId { get; set; }
        /// <summary>
        /// Each tag is a protobuf key, the field number shifted left three bits plus the wire type:
        /// 10 is field 1 length-delimited, and 24 is field 3 as a varint. A null string is written
        /// as an empty one, so all four fields appear on the wire every time.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(10);
            writer.WriteString(id ?? "");
            writer.WriteTag(18);
            writer.WriteString(name ?? "");
            writer.WriteTag(24);
            writer.WriteInt32(chatRoomType);
            writer.WriteTag(34);
            writer.WriteString(allianceId ?? "");
        }
        public override void Decode(CodedInputStream reader)
        {
            // Resetting first means a reused instance keeps no value from an earlier message when
            // the stream omits a field, and a missing string reads as empty rather than null.
            id = "";
            name = "";
            chatRoomType = (int)default;
            allianceId = "";
            // ReadTag yields 0 at the end of input, which ends the loop, and a tag not listed here
            // is skipped instead of stopping the decode.
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 10:
                        {
                            id = reader.ReadString();
                            break;
                        }
                    case 18:
                        {
                            name = reader.ReadString();
                            break;
                        }
                    case 24:
                        {
                            chatRoomType = reader.ReadInt32();
                            break;
                        }
                    case 34:
                        {
                            allianceId = reader.ReadString();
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
