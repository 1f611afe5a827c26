/*
 * Encodes and decodes a reconnect request made of two strings and an int. Encode writes all three
 * fields every time, sending null strings as empty. Decode resets them first, so fields missing
 * from the input read as empty or zero.
 */
namespace HotMsg
{
	public class CSAccountReconnect : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 115;
			}
		}

		public string oldSessionId { get; set; }

		public string token { get; set; }

		public int num { get; set; }

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// Each tag is the field number shifted left three bits plus the wire type: 10 is field
			// 1 as a string, 18 is field 2 as a string, and 24 is field 3 as a varint.
			writer.WriteTag(10U);
			writer.WriteString(this.oldSessionId ?? "");
			writer.WriteTag(18U);
			writer.WriteString(this.token ?? "");
			writer.WriteTag(24U);
			writer.WriteInt32(this.num);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			this.oldSessionId = "";
			this.token = "";
			this.num = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				uint fieldTag = tag;
				if (fieldTag != 10U)
				{
					if (fieldTag != 18U)
					{
						if (fieldTag != 24U)
						{
							reader.SkipLastField();
						}
						else
						{
							this.num = reader.ReadInt32();
						}
					}
					else
					{
						this.token = reader.ReadString();
					}
				}
				else
				{
					this.oldSessionId = reader.ReadString();
				}
			}
		}
	}
}
