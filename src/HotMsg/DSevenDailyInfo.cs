/*
 * A nested record with no MessageID holds one entry: ints sn, droppId and status as fields 1 to 3,
 * and a long param as field 4, all varints. Encode writes all four every time. SCSevenDailyInit
 * and SCSevenDailyUpdate carry lists of these records.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DSevenDailyInfo : MessageBase
	{
		public int sn
		{
			get;
			set;
		}

		public int droppId
		{
			get;
			set;
		}

		public int status
		{
			get;
			set;
		}

		public long param
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.sn);
			writer.WriteTag(16);
			writer.WriteInt32(this.droppId);
			writer.WriteTag(24);
			writer.WriteInt32(this.status);
			// Tag 32 is field 4 with the varint wire type (4 << 3 | 0 = 32).
			writer.WriteTag(32);
			writer.WriteInt64(this.param);
		}

		public override void Decode(CodedInputStream reader)
		{
			// All four fields are zeroed before reading, so missing fields read as 0. Tags outside
			// 8, 16, 24 and 32 are skipped and not stored.
			this.sn = 0;
			this.droppId = 0;
			this.status = 0;
			this.param = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 16U)
					{
						if (tag != 24U)
						{
							if (tag != 32U)
							{
								reader.SkipLastField();
							}
							else
							{
								this.param = reader.ReadInt64();
							}
						}
						else
						{
							this.status = reader.ReadInt32();
						}
					}
					else
					{
						this.droppId = reader.ReadInt32();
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
