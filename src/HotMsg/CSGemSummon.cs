/*
 * A message with no fields under identifier 1320: Encode writes nothing and Decode discards the
 * input.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSGemSummon : MessageBase
    {
        public override int MessageID { get { return 1320; } }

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
