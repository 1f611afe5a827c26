/*
 * A nested record with no MessageID of its own holds one quest entry: int sn (field 1), long
 * activeTime (field 2) and bool pass (field 3). SCBeginnerQuestInit encodes and decodes a list of
 * these records.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DBeginnerQuestInfo : MessageBase
	{
		public int sn
		{
			get;
			set;
		}

		public long activeTime
		{
			get;
			set;
		}

		public bool pass
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.sn);
			writer.WriteTag(16);
			writer.WriteInt64(this.activeTime);
			// Tag 24 is field 3 with the varint wire type, and the bool goes out as 0 or 1.
			writer.WriteTag(24);
			writer.WriteBool(this.pass);
		}

		public override void Decode(CodedInputStream reader)
		{
			// All three fields are reset first, so fields absent from the nested bytes decode as 0
			// or false.
			this.sn = 0;
			this.activeTime = 0L;
			this.pass = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 16U)
					{
						if (tag != 24U)
						{
							reader.SkipLastField();
						}
						else
						{
							this.pass = reader.ReadBool();
						}
					}
					else
					{
						this.activeTime = reader.ReadInt64();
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
