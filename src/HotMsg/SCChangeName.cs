/*
 * Answers a name change with the same layout: result as field 1 (tag 8) and errorCode as field 2
 * (tag 16), both varints. result is backed by an int where -1 is unset and 1 is true, and
 * errorCode by a value plus a set flag. For example, a failed change with errorCode 5 encodes only
 * tag 16 and the value 5. On a fresh instance it decodes back to result false with resultSpecified
 * false.
 */
namespace HotMsg
{
	public class SCChangeName : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 121;
			}
		}

		public bool result
		{
			get
			{
				return this.__pbn__result == 1;
			}
			set
			{
				this.__pbn__result = (value ? 1 : 0);
			}
		}

		public bool resultSpecified
		{
			get
			{
				return this.__pbn__result != -1;
			}
		}

		/// <summary>
		/// Puts back -1, the same state a new instance starts in.
		/// </summary>
		public void Resetresult()
		{
			this.__pbn__result = -1;
		}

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

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			if (this.result)
			{
				writer.WriteTag(8U);
				writer.WriteBool(this.result);
			}
			if (this.errorCode != 0)
			{
				writer.WriteTag(16U);
				writer.WriteInt32(this.errorCode);
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				uint fieldTag = tag;
				if (fieldTag != 8U)
				{
					if (fieldTag != 16U)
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

		private int __pbn__result = -1;

		private bool has__pbn__errorCode;

		private int __pbn__errorCode;
	}
}
