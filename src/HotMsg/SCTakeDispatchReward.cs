/*
 * Carries a result flag in field 1 and a task id in field 2 as message 1528, both always written
 * as varints. Decode resets both before reading, so a body missing tag 16 gives taskId 0 and one
 * missing tag 8 gives false.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // result = 1, taskId = 2
    
    public class SCTakeDispatchReward: MessageBase{
        
        public override int MessageID { get { return 1528;} }
        
        public bool result{get;set;}
        
        public int taskId{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);

            writer.WriteTag(16);
            writer.WriteInt32(taskId);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            result = default(bool);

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
                        result = reader.ReadBool();
                        break;}
                    case 16:
                    {
                        taskId = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
