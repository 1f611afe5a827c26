/*
 * Carries no fields at all and reports itself as message 1525. Encode writes nothing, and Decode
 * reads tags until ReadTag returns 0 at the end of input, skipping each one.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    public class CSHeroDispatch: MessageBase{
        
        public override int MessageID { get { return 1525;} }
        
        
        public override void Encode(CodedOutputStream writer)
        {

        }
        
        public override void Decode(CodedInputStream reader)
        {

            uint tag;
            while ((tag = reader.ReadTag())!= 0)
            {
                switch(tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
