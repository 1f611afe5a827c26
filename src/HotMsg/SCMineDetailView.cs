/*
 * Message 6019 has a bool result, an optional errorCode with a has-flag, and a nested DPlayerInfo
 * opponentInfo as field 3. Encode writes result always, errorCode only when it is non-zero, and
 * opponentInfo only when it is not null.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCMineDetailView : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6019;
			}
		}

		public bool result
		{
			get;
			set;
		}

		/// <summary>
		/// The setter raises the has-flag. ReseterrorCode lowers only the flag, and the stored
		/// value stays readable.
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
		/// opponentInfo stays null unless it is set or decoded. Encode treats null as meaning the
		/// field is absent.
		/// </summary>
		public DPlayerInfo opponentInfo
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
				// Tag 26 is field 3, length-delimited (3 << 3 | 2 = 26). The null check inside the
				// delegate repeats the outer one.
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
			// Only result is reset, so errorCode and opponentInfo keep earlier values when the
			// input lacks fields 2 or 3.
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
							// Each field-3 occurrence replaces opponentInfo with a fresh
							// DPlayerInfo, so a later copy in the input wins over an earlier one.
							reader.ReadMessage(delegate(CodedInputStream msgr)
							{
								this.opponentInfo = new DPlayerInfo();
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
