/*
 * Reports a level and an experience value as varint fields 4 and 5 (tags 32 and 40) under message
 * 1532. These are the same field numbers SCHeroDispatch uses for currLevel and currExp. Fields 1
 * to 3 are not defined here and are skipped if they arrive.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    // currLevel = 4, currExp = 5
    
    public class SCChangeDispatchLevel: MessageBase{
        
        public override int MessageID { get { return 1532;} }
        
        public int currLevel{get;set;}
        
        public int currExp{get;set;}
        
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(32);
            writer.WriteInt32(currLevel);

            writer.WriteTag(40);
            writer.WriteInt32(currExp);

        }
        
        public override void Decode(CodedInputStream reader)
        {
            // Both values are zeroed first, so a missing tag decodes as 0 rather than keeping an
            // earlier value.
            currLevel = default(int);

            currExp = default(int);


            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 32:
                    {
                        currLevel = reader.ReadInt32();
                        break;
                    }
                    case 40:
                    {
                        currExp = reader.ReadInt32();
                        break;}
                }
            }
        }
    }
}
