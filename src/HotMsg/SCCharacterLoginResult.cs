/*
 * Returns a character login outcome with two fields. resultCode is field 1 and is always written,
 * even when zero. A nested DHuman is field 2 (tag 18, length-delimited) and is written only when
 * present.
 */
namespace HotMsg
{
	public class SCCharacterLoginResult : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 114;
			}
		}

		public int resultCode { get; set; }

		public DHuman human { get; set; }

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt32(this.resultCode);
			if (this.human != null)
			{
				writer.WriteTag(18U);
				writer.WriteMessage(delegate(Google.Protobuf.CodedOutputStream msrw)
				{
					if (this.human != null)
					{
						this.human.Encode(msrw);
					}
				});
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			this.resultCode = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				uint fieldTag = tag;
				if (fieldTag != 8U)
				{
					if (fieldTag != 18U)
					{
						reader.SkipLastField();
					}
					else
					{
						reader.ReadMessage(delegate(Google.Protobuf.CodedInputStream msgr)
						{
							// A fresh DHuman is built each time field 2 appears, so if the input
							// repeats it, the last occurrence replaces earlier ones.
							this.human = new DHuman();
							this.human.Decode(msgr);
						});
					}
				}
				else
				{
					this.resultCode = reader.ReadInt32();
				}
			}
		}
	}
}
