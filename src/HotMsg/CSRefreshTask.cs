/*
 * Sends no payload and identifies itself only as message 1529. Encode emits nothing, and Decode
 * skips every tag it finds until ReadTag returns 0.
 */
namespace HotMsg
{
    using Google.Protobuf;
    
    public class CSRefreshTask: MessageBase{
        
        public override int MessageID { get { return 1529;} }
        
        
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
