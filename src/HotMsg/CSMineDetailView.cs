/*
 * Message 6018 sends an int pvpBattleType as field 1 and a long battleParam as field 2. Both are
 * varints, and Encode writes both every time, even when they are zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSMineDetailView : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6018;
			}
		}

		public int pvpBattleType
		{
			get;
			set;
		}

		public long battleParam
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.pvpBattleType);
			writer.WriteTag(16);
			writer.WriteInt64(this.battleParam);
		}

		public override void Decode(CodedInputStream reader)
		{
			// Both fields are zeroed before reading, so a field missing from the input reads as 0.
			// A repeated tag keeps the last value read, and unknown tags are skipped.
			this.pvpBattleType = 0;
			this.battleParam = 0L;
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
						this.battleParam = reader.ReadInt64();
					}
				}
				else
				{
					this.pvpBattleType = reader.ReadInt32();
				}
			}
		}
	}
}
