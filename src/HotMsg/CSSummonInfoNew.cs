/*
 * A message with no fields, under MessageID 1307. Encode writes nothing, and Decode reads and
 * discards every field until ReadTag returns 0.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSSummonInfoNew : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1307;
            }
        }
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }
}
