/*
 * Holds one optional string, name, as protobuf field 1 (tag 10, length-delimited). The getter
 * turns a null store into an empty string.
 */
namespace HotMsg
{
	public class CSChangeName : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 120;
			}
		}

		public string name
		{
			get
			{
				return this.__pbn__name ?? "";
			}
			set
			{
				this.has__pbn__name = true;
				this.__pbn__name = value;
			}
		}

		public bool nameSpecified
		{
			get
			{
				return this.has__pbn__name;
			}
		}

		public void Resetname()
		{
			this.has__pbn__name = false;
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// The getter maps null to "", so this check skips both null and empty names, and an
			// empty name is never sent.
			if (this.name != "")
			{
				writer.WriteTag(10U);
				writer.WriteString(this.name ?? "");
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 10U)
				{
					reader.SkipLastField();
				}
				else
				{
					this.name = reader.ReadString();
				}
			}
		}

		private bool has__pbn__name;

		private string __pbn__name;
	}
}
