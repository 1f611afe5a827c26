/*
 * Message 6017 carries a long mineId as field 1 and an int mineSn as field 2. Encode writes both
 * varints every time.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCNewMineApear : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6017;
			}
		}

		public long mineId
		{
			get;
			set;
		}

		public int mineSn
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt64(this.mineId);
			writer.WriteTag(16);
			writer.WriteInt32(this.mineSn);
		}

		public override void Decode(CodedInputStream reader)
		{
			// Both fields are zeroed before reading, so missing fields read as 0. Any other tag is
			// skipped.
			this.mineId = 0L;
			this.mineSn = 0;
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
						this.mineSn = reader.ReadInt32();
					}
				}
				else
				{
					this.mineId = reader.ReadInt64();
				}
			}
		}
	}
}
