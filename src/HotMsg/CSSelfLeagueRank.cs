/*
 * Message with ID 2680 carrying only activitySN as varint field 1. It is encoded unconditionally
 * and reset to 0 at the start of Decode, so an absent field reads as zero.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class CSSelfLeagueRank : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 2680;
			}
		}
		public int activitySN
		{
			get;
			set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(this.activitySN);
		}
		public override void Decode(CodedInputStream reader)
		{
			this.activitySN = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// Any tag other than 8 (field 1, wire type varint) is unknown here and is skipped.
				if (tag != 8u)
				{
					reader.SkipLastField();
				}
				else
				{
					this.activitySN = reader.ReadInt32();
				}
			}
		}
	}
}
