/*
 * Request with no fields: Encode writes nothing, and Decode reads through the whole input by
 * skipping every tag it meets, so any field sent is dropped.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class CSObtainCarReward : MessageBase
    {
        public override int MessageID { get { return 6003; } }
        public override void Encode(CodedOutputStream writer)
        {

        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
