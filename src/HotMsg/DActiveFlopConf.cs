/*
 * Holds flopType and flopCount as int32 fields 1 and 2, and is nested in DActivityTarotConf's
 * flopConf list. Encode always writes both, zeros included. Decode zeroes them first, then fills
 * in whichever of tags 8 and 16 appear and skips the rest.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DActiveFlopConf : MessageBase
	{
        /// <summary>
        /// 翻牌类型
        /// </summary>
        public int flopType { get; set; }
        /// <summary>
        /// 翻牌次数
        /// </summary>
        public int flopCount { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(flopType);
            writer.WriteTag(16);
            writer.WriteInt32(flopCount);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting first means a field missing from the input reads as 0, instead of keeping
            // the value from an earlier Decode on the same object.
            flopType = 0;
            flopCount = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.flopType = reader.ReadInt32();
                    }
                    break;
                    case 16:
                    {
                        this.flopCount = reader.ReadInt32();
                    }
                    break;
                    default:
                    {
                        reader.SkipLastField();
                    }
                    break;
                }
            }
        }
    }
}
