/*
 * Holds one ranking row (rank, name and score) as a nested message. Encode always writes all three
 * fields and sends a null name as empty. Decode resets them to 0 and empty before reading tags.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DRaidContestRankingInfo : MessageBase
    {
        public int rank
        {
            get;
            set;
        }
        public string name
        {
            get;
            set;
        }
        public int score
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			writer.WriteTag(8);
			writer.WriteInt32(rank);
			// Tag 18 is field 2, length-delimited.
			writer.WriteTag(18);
			writer.WriteString((name == null) ? "" : name);
			writer.WriteTag(24);
			writer.WriteInt32(score);
        }
        public override void Decode(CodedInputStream reader)
        { 
			rank = 0;
			name = "";
			score = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					rank = reader.ReadInt32();
					break;
				case 18:
					name = reader.ReadString();
					break;
				case 24:
					score = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
