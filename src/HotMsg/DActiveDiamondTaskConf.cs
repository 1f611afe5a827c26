/*
 * Holds three int32 values, taskSn, taskType and count, as fields 1 to 3, and has no MessageID
 * override; DActivityTarotConf nests a list of these. Encode writes all three every time, zeros
 * included. Decode resets them to 0 before reading, so any field missing from the input comes back
 * as 0.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DActiveDiamondTaskConf : MessageBase
	{
        /// <summary>
        /// 任务序号
        /// </summary>
        public int taskSn { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        public int taskType { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int count { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tags 8, 16 and 24 are fields 1, 2 and 3 with the varint wire type: field number
            // times 8.
            writer.WriteTag(8);
            writer.WriteInt32(taskSn);
            writer.WriteTag(16);
            writer.WriteInt32(taskType);
            writer.WriteTag(24);
            writer.WriteInt32(count);
        }

        public override void Decode(CodedInputStream reader)
        {
            taskSn = 0;
            taskType = 0;
            count = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.taskSn = reader.ReadInt32();
                    }
                    break;
                    case 16:
                    {
                        this.taskType = reader.ReadInt32();
                    }
                    break;
                    case 24:
                    {
                        this.count = reader.ReadInt32();
                    }
                    break;
                    // Any other tag is skipped, so unknown fields do not stop the read.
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
