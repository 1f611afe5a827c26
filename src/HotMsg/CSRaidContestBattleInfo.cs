/*
 * Carries one 64-bit integer, targetId, as field 1. Encode always writes it, zero included, and
 * Decode resets it to 0 first, so an absent field yields 0.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class CSRaidContestBattleInfo : MessageBase
    {
        public override int MessageID { get { return 3350; } }
        public long targetId { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 8 marks field 1 as a varint; WriteInt64 encodes a negative value in ten bytes.
            writer.WriteTag(8);
            writer.WriteInt64(this.targetId);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.targetId = default(long);
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.targetId = reader.ReadInt64();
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
