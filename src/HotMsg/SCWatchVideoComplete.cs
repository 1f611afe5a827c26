/*
 * Message 6033 carries a bool result as field 1 and an optional int errorCode as field 2, tracked
 * by a has-flag. Encode always writes result and includes errorCode only when it is non-zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCWatchVideoComplete : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6033;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// The setter raises the has-flag. ReseterrorCode lowers only the flag, so the getter keeps
		/// returning the previous number.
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
			// The test is on the value, so an explicitly assigned 0 is omitted just like an unset
			// errorCode.
			if (this.errorCode != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// result alone is reset before reading. errorCode and its flag carry over from before
			// this call when field 2 is missing.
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
