/*
 * Sends one task id as varint field 1 under tag 8, always written, and identifies itself as
 * message 1527. Decode resets taskId to 0 before reading, so an empty body yields 0, and any other
 * tag is skipped.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // taskId = 1
    
    public class CSTakeDispatchReward: MessageBase{
        
        public override int MessageID { get { return 1527;} }
        
        public int taskId{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(taskId);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            taskId = default(int);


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
                        taskId = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
