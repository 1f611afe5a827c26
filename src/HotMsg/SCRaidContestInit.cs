/*
 * Carries initial raid contest data under message ID 3301: the integers sn, preSn and nextSn, an
 * optional model and a nested DRaidContest. Encode always writes sn, preSn, the nested raidContest
 * and nextSn, and writes model only when it is non-zero. Decode resets the required fields,
 * rebuilds raidContest from tag 26 and skips unknown tags.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestInit : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3301;
            }
        }
        public int sn
        {
            get;
            set;
        }
        public int preSn
        {
            get;
            set;
        }
        public DRaidContest raidContest
        {
            get;
            set;
        }
        public int nextSn
        {
            get;
            set;
        }
        bool has__pbn__model;
        int __pbn__model;
        public int model
        {
            get
            {
                return __pbn__model;
            }

            set
            {
                has__pbn__model = true;
                __pbn__model = value;
            }
        }
        public bool modelSpecified
        {
            get
            {
                return has__pbn__model;
            }
        }
        public void Resetmodel()
        {
            has__pbn__model = false;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(8);
			writer.WriteInt32(sn);
			writer.WriteTag(16);
			writer.WriteInt32(preSn);
			// Tag 26 is always written, even when raidContest is null; the delegate then encodes
			// nothing into it.
			writer.WriteTag(26);
			writer.WriteMessage(delegate(CodedOutputStream msrw)
			{
				if (raidContest != null)
				{
					raidContest.Encode(msrw);
				}
			});
			writer.WriteTag(32);
			writer.WriteInt32(nextSn);
			if (model != 0)
			{
				writer.WriteTag(40);
				writer.WriteInt32(model);
			}
        }
        public override void Decode(CodedInputStream reader)
        { 
			sn = 0;
			preSn = 0;
			// Set to null, so an init without tag 26 leaves no DRaidContest from an earlier
			// decode.
			raidContest = null;
			nextSn = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					sn = reader.ReadInt32();
					break;
				case 16:
					preSn = reader.ReadInt32();
					break;
				case 26:
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						// A fresh DRaidContest is built for each tag 26, since DRaidContest.Decode
						// resets none of its fields before reading.
						raidContest = new DRaidContest();
						raidContest.Decode(msgr);
					});
					break;
				case 32:
					nextSn = reader.ReadInt32();
					break;
				case 40:
					model = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
