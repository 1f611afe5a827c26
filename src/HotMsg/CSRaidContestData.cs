/*
 * Empty request with message ID 3313: Encode writes no bytes, and Decode reads and skips every tag
 * until the stream ends.
 */
using Google.Protobuf;

namespace HotMsg
{
    //积分赛数据请求
    public class CSRaidContestData : MessageBase
    {
        public override int MessageID => 3313;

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
