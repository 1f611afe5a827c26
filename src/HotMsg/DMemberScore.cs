/*
 * One member's 64-bit id and int score, used as list entries in SCSelfLeagueRank. Both fields are
 * always written, and Decode resets them to zero so absent fields read as 0.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DMemberScore : MessageBase
	{
		public long id { get; set; }
		public int score { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt64(id);
			writer.WriteTag(16u);
			writer.WriteInt32(score);
		}
		public override void Decode(CodedInputStream reader)
		{
			id = 0L;
			score = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch (tag)
				{
					case 8u:
						id = reader.ReadInt64();
						break;
					case 16u:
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
