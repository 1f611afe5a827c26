/*
 * Nested record of an id and two 64-bit values, encoded as fields 1–3 with varint wire type and
 * decoded back after its fields are reset to defaults. It has no MessageID override and travels
 * inside SCMineInit and SCMineUpdate.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class DMineActivity : MessageBase
    {
        public int activeId { get; set; }
        public long status { get; set; }
        public long triggerTime { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // All three fields are written even when zero, so the encoded form always holds all
            // three tag/value pairs.
            writer.WriteTag(8);
            writer.WriteInt32(this.activeId);
            writer.WriteTag(16);
            writer.WriteInt64(this.status);
            writer.WriteTag(24);
            writer.WriteInt64(this.triggerTime);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Defaults are set before the loop so that fields absent from the input read as 0
            // rather than keeping values from an earlier decode.
            this.activeId = 0;
            this.status = 0L;
            this.triggerTime = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.activeId = reader.ReadInt32();
                        break;
                    case 16:
                        this.status = reader.ReadInt64();
                        break;
                    case 24:
                        this.triggerTime = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
