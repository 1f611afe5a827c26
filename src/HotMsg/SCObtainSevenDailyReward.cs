/*
 * Message 6104 carries a bool result, an optional errorCode with a has-flag, and a nested
 * DDropInfo dropInfo as field 3. Encode writes result unconditionally, errorCode only when it is
 * non-zero, and dropInfo only when it is present.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCObtainSevenDailyReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6104;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// The setter raises the has-flag. ReseterrorCode lowers only the flag, so the getter still
		/// returns the last number stored.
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

		/// <summary>
		/// dropInfo is null until it is assigned or decoded, and null tells Encode to skip field 3.
		/// </summary>
		public DDropInfo dropInfo
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteBool(this.result);
			if (this.errorCode != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.errorCode);
			}
			if (this.dropInfo != null)
			{
				// Tag 26 is field 3, length-delimited (3 << 3 | 2). The second null check inside
				// the delegate repeats the first.
				writer.WriteTag(26);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (this.dropInfo != null)
					{
						this.dropInfo.Encode(msrw);
						return;
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// result is the only field reset. errorCode and dropInfo survive from before this call
			// if the input lacks them.
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 16U)
					{
						if (tag != 26U)
						{
							reader.SkipLastField();
						}
						else
						{
							// A new DDropInfo is built for each field-3 occurrence and replaces
							// the previous one, so the last one wins.
							reader.ReadMessage(delegate(CodedInputStream msgr)
							{
								this.dropInfo = new DDropInfo();
								this.dropInfo.Decode(msgr);
							});
						}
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
