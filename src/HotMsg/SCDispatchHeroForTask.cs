/*
 * Answers with a 64-bit task id in field 1 and one embedded DDispatchTaskInfo in field 2, as
 * message 1531.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // taskId = 1, taskInfo = 2
    
    public class SCDispatchHeroForTask: MessageBase{
        
        public override int MessageID { get { return 1531;} }
        
        public long taskId{get;set;}

        public DDispatchTaskInfo taskInfo{get;set;}
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(taskId);

            // Tag 18 is written even when taskInfo is null, and the null check inside the callback
            // then writes no inner fields.
            writer.WriteTag(18);
            writer.WriteMessage(msrw => { if (taskInfo != null) { taskInfo.Encode(msrw); } });
        }
        
        public override void Decode(CodedInputStream reader)
        {
            taskId = default(long);

            // taskInfo is cleared first, so an input without tag 18 leaves it null. When the tag
            // arrives, a fresh DDispatchTaskInfo is created and decoded within the nested
            // message's bounds, and a second tag 18 would replace it.
            taskInfo = null;

            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 8:
                    {
                        taskId = reader.ReadInt64();
                        break;}
                    case 18:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            taskInfo = new DDispatchTaskInfo();
                            taskInfo.Decode(msgr);
                        });
                        break;
                    }
                }
            }
        }
    }
}
