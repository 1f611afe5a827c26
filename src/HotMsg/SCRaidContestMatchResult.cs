/*
 * Carries a result code and optional opponent data under message ID 3307. Encode always writes
 * ret, and writes opponentInfo as tag 18 only when it is non-null. Decode resets ret, builds a new
 * DMatchInfo for each tag 18 and skips unknown tags.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestMatchResult : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3307;
            }
        }
        public int ret
        {
            get;
            set;
        }
        public DMatchInfo opponentInfo
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(8);
			writer.WriteInt32(ret);
			if (opponentInfo != null)
			{
				writer.WriteTag(18);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (opponentInfo != null)
					{
						opponentInfo.Encode(msrw);
					}
				});
			}
        }
        public override void Decode(CodedInputStream reader)
        { 
			ret = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					ret = reader.ReadInt32();
					break;
				case 18:
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						// A later tag 18 replaces the object built by an earlier one.
						opponentInfo = new DMatchInfo();
						opponentInfo.Decode(msgr);
					});
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
