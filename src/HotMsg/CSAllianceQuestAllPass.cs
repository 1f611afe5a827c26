/*
 * Serializes message 2686 to and from the protobuf wire format: activitySN goes out as field 1 and
 * difficultType as field 2. Both are always written, even when zero, and Decode zeroes them first.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSAllianceQuestAllPass : MessageBase
	{
		public override int MessageID => 2686;
		public int activitySN { get; set; }
		public int difficultType { get; set; }
		public override void Encode(CodedOutputStream writer)
		{
			// Tag 8 is field 1 with the varint wire type (1 << 3 | 0); tag 16 is field 2 in the
			// same form.
			writer.WriteTag(8u);
			writer.WriteInt32(activitySN);
			writer.WriteTag(16u);
			writer.WriteInt32(difficultType);
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			difficultType = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						activitySN = reader.ReadInt32();
						break;
					case 16u:
						difficultType = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
