/*
 * Reward entry with type, score and rank ints plus an optional nested DDropInfo; it has no
 * MessageID override and is the element type of SCAllianceQuestReward's list. The three ints are
 * always written; the drop info goes out as length-delimited field 4 (tag 34) only when it is not
 * null.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DAllianceQuestReward : MessageBase
	{
		public int type { get; set; }
		public int score { get; set; }
		public int rank { get; set; }
		public DDropInfo dropInfo { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(type);
			writer.WriteTag(16u);
			writer.WriteInt32(score);
			writer.WriteTag(24u);
			writer.WriteInt32(rank);
			if (dropInfo != null)
			{
				writer.WriteTag(34u);
				writer.WriteMessage(msrw =>
				{
				    if (dropInfo != null)
				    {
				        dropInfo.Encode(msrw);
				    }
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			type = 0;
			score = 0;
			rank = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						type = reader.ReadInt32();
						break;
					case 16u:
						score = reader.ReadInt32();
						break;
					case 24u:
						rank = reader.ReadInt32();
						break;
					case 34u:
						// Each occurrence of field 4 replaces dropInfo with a fresh object rather
						// than merging into the old one.
						reader.ReadMessage((msgr) =>
						{
						    dropInfo = new DDropInfo();
						    ((DDropInfo)dropInfo).Decode(msgr);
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
