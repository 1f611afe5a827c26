/*
 * Carries a single result code under message ID 3311. Encode always writes ret as tag 8, even when
 * it is 0. Decode resets ret to 0, keeps the value from the last tag 8 it meets and skips every
 * other tag.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestBuyFailure : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3311;
            }
        }
        public int ret
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(8);
			writer.WriteInt32(ret);
        }
        public override void Decode(CodedInputStream reader)
        { 
			ret = 0;
			uint num;
			while ((num = reader.ReadTag()) != 0)
			{
				if (num != 8)
				{
					reader.SkipLastField();
				}
				else
				{
					ret = reader.ReadInt32();
				}
			}
        }
    }
}
