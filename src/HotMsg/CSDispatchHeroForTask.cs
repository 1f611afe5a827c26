/*
 * Carries a task id and a list of hero ids as protobuf fields 1 and 2, and reads them back into
 * the same properties. Encode writes both fields unconditionally. Decode first resets them, then
 * fills them from whatever tags arrive.
 */
namespace HotMsg
{
    using System.Collections.Generic;

    using Google.Protobuf;
    
    // taskId = 1, heroId = 2
    
    public class CSDispatchHeroForTask: MessageBase{
        
        public override int MessageID { get { return 1530;} }
        
        public long taskId{get;set;}
        
        public List<int> heroId{get;set;} = new List<int>();
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(taskId);

            // Tag 18 is field 2 with wire type 2, so the ids go out as one length-delimited packed
            // block. The tag is written even when heroId is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                
                for(int index = 0; index < heroId.Count; index++)
                {
                    int itor =heroId[index];
                listw.WriteInt32(itor);
                }
                
            });
        }
        
        public override void Decode(CodedInputStream reader)
        {
            // Resetting before the loop lets one instance be decoded again without keeping values
            // from an earlier message. A field absent from the input stays at this default.
            taskId = default(long);

            heroId.Clear();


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
                    // Tag 16 is field 2 sent unpacked, one varint per tag, and tag 18 below is the
                    // packed form. Both append to heroId, so the sender may use either form, or
                    // both.
                    case 16:
                    {
                        reader.ReadRepeatedUnPacked(16,listr =>
                        {
                            int itor =listr.ReadInt32();
                            heroId.Add(itor);
                        });
                        break;
                    }
                    case 18:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int itor =listr.ReadInt32();
                            heroId.Add(itor);
                        });
                        break;}
                }
            }
        }
    }
}
