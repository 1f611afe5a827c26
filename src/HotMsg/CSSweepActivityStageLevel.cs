/*
 * Client request to sweep an activity stage level. It holds three integers that Encode always
 * writes as varint fields 1 to 3 (tags 8, 16, 24), even when they are zero. Decode resets all
 * three to zero, then overwrites each one from its matching tag and skips any other field.
 */
using Google.Protobuf;

namespace HotMsg
{    
    //扫荡活动关卡
    public class CSSweepActivityStageLevel : MessageBase
    {
        public override int MessageID { get { return 1669; } }
        public int activitySN { get; set; }
        public int levelSN { get; set; }
        public int amount { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(activitySN);
            writer.WriteTag(16);
            writer.WriteInt32(levelSN);
            writer.WriteTag(24);
            writer.WriteInt32(amount);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting first means a field missing from the stream decodes as 0, not as a value
            // left over from earlier use of this instance.
            activitySN = 0;
            levelSN = 0;
            amount = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        activitySN = reader.ReadInt32();
                        break;
                    case 16:
                        levelSN = reader.ReadInt32();
                        break;
                    case 24:
                        amount = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
