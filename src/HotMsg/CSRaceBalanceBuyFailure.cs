/*
 * Defines a message with no fields: Encode writes no bytes, and Decode reads each tag up to the
 * end of input and skips it, so any content is ignored.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class CSRaceBalanceBuyFailure : MessageBase
    {
        public override int MessageID { get { return 3342; } }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                reader.SkipLastField();
            }
        }
    }
}
