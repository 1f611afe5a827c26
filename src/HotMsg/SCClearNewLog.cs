/*
 * Message 6035 has a bool result as field 1 and an optional int errorCode as field 2 with its own
 * has-flag. Encode writes result every time and errorCode only when it is not zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCClearNewLog : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6035;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// Assigning errorCode sets the has-flag. ReseterrorCode clears only the flag, so the
		/// getter keeps returning the stored number.
		/// </summary>
		public int errorCode
		{
			get
			{
				return this.__pbn__errorCode;
			}
			set
			{
				this.has__pbn__errorCode = true;
				this.__pbn__errorCode = value;
			}
		}

		public bool errorCodeSpecified
		{
			get
			{
				return this.has__pbn__errorCode;
			}
		}

		public void ReseterrorCode()
		{
			this.has__pbn__errorCode = false;
		}

		private bool has__pbn__errorCode;

		private int __pbn__errorCode;

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteBool(this.result);
			// The decision rests on the value, not the flag, so a set-but-zero errorCode is
			// omitted.
			if (this.errorCode != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// result is the only field reset, so errorCode and errorCodeSpecified carry over from
			// any earlier decode when field 2 is absent.
			this.result = false;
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
						this.errorCode = reader.ReadInt32();
					}
				}
				else
				{
					this.result = reader.ReadBool();
				}
			}
		}
	}
}
