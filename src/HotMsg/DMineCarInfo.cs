/*
 * Nested record of a double and three integer fields encoded as fields 1–4, carried as carInfo in
 * SCMineInit and SCMineUpdate. Encode always writes all four. Decode zeroes them, then fills each
 * one from its tag and skips unknown tags.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class DMineCarInfo : MessageBase
    {
        public double speed { get; set; }
        public int storeNum { get; set; }
        public long storeNumTime { get; set; }
        public long nextCollectTime { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 9 is field 1 with wire type 1, the fixed 64-bit form a double uses: (1 << 3) | 1
            // = 9, not the varint tag 8.
            writer.WriteTag(9);
            writer.WriteDouble(this.speed);
            writer.WriteTag(16);
            writer.WriteInt32(this.storeNum);
            writer.WriteTag(24);
            writer.WriteInt64(this.storeNumTime);
            writer.WriteTag(32);
            writer.WriteInt64(this.nextCollectTime);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Resetting first means a field missing from the input decodes as 0, even on a reused
            // instance.
            this.speed = 0;
            this.storeNum = 0;
            this.storeNumTime = 0L;
            this.nextCollectTime = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 9:
                        this.speed = reader.ReadDouble();
                        break;
                    case 16:
                        this.storeNum = reader.ReadInt32();
                        break;
                    case 24:
                        this.storeNumTime = reader.ReadInt64();
                        break;
                    case 32:
                        this.nextCollectTime = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
