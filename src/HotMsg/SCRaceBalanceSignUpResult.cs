/*
 * Message 3337, holding only the result code ret as field 1, which Encode always writes. Decode
 * resets ret to 0, reads tag 8 as ret, and skips every other tag until the input ends.
 */
using Google.Protobuf;

namespace HotMsg
{
    //太玄镜报名返回
    public class SCRaceBalanceSignUpResult : MessageBase
    {
        public override int MessageID => 3337;

        public int ret
        {
            get;
            set;
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(ret);
        }

        public override void Decode(CodedInputStream reader)
        {
            ret = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 8u)
                {
                    ret = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
