/*
 * Sweep-stage request carrying levelId and amount as protobuf varint fields 1 and 2; Encode always
 * writes both, and Decode resets both to zero before reading, so a missing field reads as 0.
 */
namespace HotMsg
{
    /* 扫荡关卡 */
    public class CSSweepStageLevel : MessageBase
    {
        public override int MessageID
        {
            get { return 1615; }
        }

        public int levelId { get; set; }

        public int amount { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1 << 3 | 0);
            writer.WriteInt32(this.levelId);
            // Tag 16 = 2 << 3 | 0, the varint tag for amount.
            writer.WriteTag(2 << 3 | 0);
            writer.WriteInt32(this.amount);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            this.levelId = 0;
            this.amount = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                // Each matched case uses continue to jump past SkipLastField, so only tags other
                // than 8 and 16 are skipped; a duplicate field overwrites the earlier value.
                switch (tag)
                {
                    case 8:
                        {
                            this.levelId = reader.ReadInt32();
                            continue;
                        }
                    case 16:
                        {
                            this.amount = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
