/*
 * Request message with ID 2678 carrying activitySN and type as protobuf fields 1 and 2, both
 * varints. Encode always writes both fields. Decode zeroes them before reading, so a field missing
 * from the input comes back as 0.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class CSAllianceQuestRanking : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 2678;
			}
		}
		public int activitySN
		{
			get;
			set;
		}
		public int type
		{
			get;
			set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(this.activitySN);
			writer.WriteTag(16u);
			writer.WriteInt32(this.type);
		}
		public override void Decode(CodedInputStream reader)
		{
			this.activitySN = 0;
			this.type = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				if (tag != 8u)
				{
					if (tag != 16u)
					{
						reader.SkipLastField();
					}
					else
					{
						this.type = reader.ReadInt32();
					}
				}
				else
				{
					this.activitySN = reader.ReadInt32();
				}
			}
		}
	}
}
