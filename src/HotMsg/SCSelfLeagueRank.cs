/*
 * Message 2681 carries only a list of DMemberScore entries as repeated field 1. Encode writes tag
 * 10 (1 << 3 | 2) and a nested body for each entry. Decode clears the list, appends one entry per
 * tag 10 and skips any other field.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCSelfLeagueRank : MessageBase
	{
		public System.Collections.Generic.List<DMemberScore> memberScore { get; set; } = new System.Collections.Generic.List<DMemberScore>();
		public override int MessageID => 2681;
		public override void Encode(CodedOutputStream writer)
		{
			for(int it = 0; it < memberScore.Count; it++)
			{
			    writer.WriteTag(10u);
			    DMemberScore itor = memberScore[it];
			    writer.WriteMessage(msrw =>
			    {
			        if (itor != null)
			        {
			            itor.Encode(msrw);
			        }
			    });
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			memberScore.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				if (tag == 10u)
				{
					DMemberScore val = null;
					reader.ReadMessage((msgr) =>
					{
					    val = new DMemberScore();
					    ((DMemberScore)val).Decode(msgr);
					});
					// Entries stay in wire order, duplicates included.
					this.memberScore.Add(val);
				}
				else
				{
					reader.SkipLastField();
				}
			}
		}
	}
}
