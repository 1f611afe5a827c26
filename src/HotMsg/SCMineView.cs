/*
 * Message 6014 has a bool result, an optional errorCode guarded by a has-flag, and a nested
 * DMineMatchInfo opponentInfo as field 3. Encode writes result on every call, errorCode only when
 * it is non-zero, and opponentInfo only when it is non-null.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCMineView : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6014;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// Setting errorCode raises its has-flag. ReseterrorCode clears only that flag and leaves
		/// the number in place.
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
		/// A null opponentInfo is how Encode knows to leave field 3 out entirely.
		/// </summary>
		public DMineMatchInfo opponentInfo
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
			if (this.opponentInfo != null)
			{
				// Tag 26 is field 3 with the length-delimited wire type. The inner null check
				// duplicates the one just above.
				writer.WriteTag(26);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (this.opponentInfo != null)
					{
						this.opponentInfo.Encode(msrw);
						return;
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Only result is reset before the loop, so errorCode and opponentInfo are left from
			// before this call when the input omits them.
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
							// Every field-3 entry builds a new DMineMatchInfo and overwrites
							// opponentInfo, so the last one in the input is kept.
							reader.ReadMessage(delegate(CodedInputStream msgr)
							{
								this.opponentInfo = new DMineMatchInfo();
								this.opponentInfo.Decode(msgr);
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
