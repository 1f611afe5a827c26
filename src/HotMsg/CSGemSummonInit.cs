/*
 * A message with no fields under identifier 1317: Encode writes nothing and Decode discards the
 * input.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSGemSummonInit : MessageBase
    {
        public override int MessageID { get { return 1317; } }

        public override void Encode(CodedOutputStream writer)
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            // Each field is skipped until ReadTag returns 0 at end of input.
            while (reader.ReadTag() != 0)
                reader.SkipLastField();

        }
    }

}
