/*
 * Message 6016 has a bool result as field 1 and an optional int errorCode as field 2 with a
 * has-flag. Encode writes result on every call and writes errorCode only when its value is
 * non-zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCUseRecoverItem : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6016;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// Assigning errorCode raises the has-flag. ReseterrorCode drops the flag without clearing
		/// the stored value.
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
			// This is a value check, not a flag check, so an errorCode explicitly set to 0 does
			// not go on the wire.
			if (this.errorCode != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only result is reset. errorCode and errorCodeSpecified stay as they were before this
			// call unless field 2 arrives.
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
