/*
 * Message 6030 carries one 64-bit mineId as protobuf field 1. Encode always writes it, even when
 * it is zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSCallTeamBack : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6030;
			}
		}

		public long mineId
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			// Tag 8 is field 1 with the varint wire type (1 << 3 | 0 = 8).
			writer.WriteTag(8);
			writer.WriteInt64(this.mineId);
		}

		public override void Decode(CodedInputStream reader)
		{
			// mineId is zeroed first, so input without field 1 reads as 0 rather than keeping an
			// earlier value.
			this.mineId = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					reader.SkipLastField();
				}
				else
				{
					this.mineId = reader.ReadInt64();
				}
			}
		}
	}
}
