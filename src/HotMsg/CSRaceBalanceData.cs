/*
 * Defines a message with no fields: Encode emits nothing, and Decode skips every tag until ReadTag
 * returns 0 at the end of input.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class CSRaceBalanceData : MessageBase
    {
        public override int MessageID { get { return 3345; } }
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
