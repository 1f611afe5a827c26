/*
 * Carries one signed 64-bit league id as protobuf field 1 (tag 8 = 1 << 3 | varint type 0). Encode
 * always writes it, even when it is 0. Decode resets it to 0 before reading, so input without tag
 * 8 yields 0.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class CSLeagueBossInfo : MessageBase
    {
        public override int MessageID { get { return 2130; } }

        public long leagueId { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(leagueId);
        }
        public override void Decode(CodedInputStream reader)
        {
            leagueId = default(long);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            leagueId = reader.ReadInt64();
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
