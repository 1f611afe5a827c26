/*
 * Returns one optional int, resultCode, as protobuf field 1 (tag 8, varint), plus a flag that
 * records whether it was set.
 */
namespace HotMsg
{
	public class SCAccountReconnectResult : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 116;
			}
		}

		public int resultCode
		{
			get
			{
				return this.__pbn__resultCode;
			}
			set
			{
				this.has__pbn__resultCode = true;
				this.__pbn__resultCode = value;
			}
		}

		public bool resultCodeSpecified
		{
			get
			{
				return this.has__pbn__resultCode;
			}
		}

		public void ResetresultCode()
		{
			this.has__pbn__resultCode = false;
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// A zero resultCode is left out. On a fresh receiving instance, resultCode then stays
			// 0 and resultCodeSpecified stays false, the same as if no code were sent.
			if (this.resultCode != 0)
			{
				writer.WriteTag(8U);
				writer.WriteInt32(this.resultCode);
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					reader.SkipLastField();
				}
				else
				{
					this.resultCode = reader.ReadInt32();
				}
			}
		}

		private bool has__pbn__resultCode;

		private int __pbn__resultCode;
	}
}
