/*
 * Message 6015 sends two ints, sn as field 1 and teamId as field 2. Encode always writes both, so
 * a zero still goes on the wire.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSUseRecoverItem : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6015;
			}
		}

		public int sn
		{
			get;
			set;
		}

		public int teamId
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.sn);
			// Tag 16 is field 2 with the varint wire type (2 << 3 | 0 = 16).
			writer.WriteTag(16);
			writer.WriteInt32(this.teamId);
		}

		public override void Decode(CodedInputStream reader)
		{
			// Decode resets both fields to 0 before reading, so a missing field reads as 0. When a
			// tag repeats, the last value read wins.
			this.sn = 0;
			this.teamId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 16U)
					{
						reader.SkipLastField();
					}
					else
					{
						this.teamId = reader.ReadInt32();
					}
				}
				else
				{
					this.sn = reader.ReadInt32();
				}
			}
		}
	}
}
