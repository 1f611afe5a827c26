/*
 * Carries one nested DRaidContest under message ID 3302. Encode always writes tag 10 (field 1,
 * length-delimited), even for a null raidContest, in which case the delegate encodes nothing.
 * Decode sets raidContest to null, then builds a new DRaidContest for each tag 10 and skips the
 * rest.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestUpdate : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3302;
            }
        }
        public DRaidContest raidContest
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(10);
			writer.WriteMessage(delegate(CodedOutputStream msrw)
			{
				if (raidContest != null)
				{
					raidContest.Encode(msrw);
				}
			});
        }
        public override void Decode(CodedInputStream reader)
        { 
			raidContest = null;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				if (tag != 10)
				{
					reader.SkipLastField();
				}
				else
				{
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						raidContest = new DRaidContest();
						raidContest.Decode(msgr);
					});
				}
			}
        }
    }
}
