/*
 * Empty request with message ID 3331: Encode writes no bytes, and Decode reads and skips every tag
 * until the stream ends.
 */
using Google.Protobuf;

namespace HotMsg
{
    //积分赛排行请求
    public class CSRaidContestRanking : MessageBase
    {
        public override int MessageID => 3331;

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
