/*
 * Reports a taskSn (field 1, always written) and an optional taskCount (field 2) whose setter
 * records that it was assigned. Encode writes taskCount only when it is nonzero, so a count of 0
 * never reaches the wire. Decode zeroes taskSn, and it assigns taskCount only when tag 16 arrives.
 */
namespace HotMsg
{
    public class SCGveUpdateActivityInfo : MessageBase
    {
        public override int MessageID => 2769;

        public int taskSn { get; set; }

        private bool has__pbn__taskCount; 
        private int __pbn__taskCount;

        public int taskCount
        {
            get { return __pbn__taskCount; }
            set{ has__pbn__taskCount = true; __pbn__taskCount= value; }
        }

        public bool taskCountSpecified { get { return has__pbn__taskCount; } }

        public void ResettaskCount() { has__pbn__taskCount = false; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(taskSn);
            if (taskCount !=0 )
            {
                writer.WriteTag(16);
                writer.WriteInt32(taskCount);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            taskSn= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    taskSn=reader.ReadInt32();
                    break;
                    case 16:
                    // Going through the setter marks taskCountSpecified as true for the decoded
                    // value.
                    taskCount=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
