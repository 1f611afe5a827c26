/*
 * Requests a chapter box reward by sending the chapter id as protobuf field 1, a varint int32.
 */
namespace HotMsg
{
    /* 领取章节宝箱奖励 */
    public class CSObtainChapterBoxReward : MessageBase
    {
        public override int MessageID
        {
            get { return 1613; }
        }

        public int chapterId { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 8 = 1 << 3 | 0; chapterId is always written, zero included.
            writer.WriteTag(1 << 3 | 0);
            writer.WriteInt32(this.chapterId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            this.chapterId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                // If field 1 appears twice, the last value wins; every other tag is skipped.
                if (tag == 8)
                    chapterId = reader.ReadInt32();
                else
                    reader.SkipLastField();
            }
        }
    }
}
