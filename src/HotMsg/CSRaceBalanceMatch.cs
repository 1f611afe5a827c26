/*
 * Empty request with message ID 3338: Encode writes no bytes, and Decode reads and skips every tag
 * until the stream ends.
 */
using Google.Protobuf;

namespace HotMsg
{
    //请求太玄镜匹配
    public class CSRaceBalanceMatch : MessageBase
    {
        public override int MessageID => 3338;

        public override void Encode(CodedOutputStream writer)
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0u)
            {
                reader.SkipLastField();
            }
        }
    }
}
