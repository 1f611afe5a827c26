/*
 * Message 2674 where result is always written and errorCode, activitySN, difficultType and
 * specialLevel are flagged optional varints (fields 2 to 5), sent only when nonzero. An optional
 * nested DDropInfo goes out as length-delimited field 6, written only when non-null. Decode resets
 * only result, so on a reused instance other fields and their flags carry over when absent.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class SCPassSpecialLevelReward : MessageBase
	{
		/// <summary>
		/// Each pair is a value and a has-flag; the property setter sets the flag and the Reset
		/// method clears it. Encode tests the value, not the flag.
		/// </summary>
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		private bool has__pbn__activitySN;
		private int __pbn__activitySN;
		private bool has__pbn__difficultType;
		private int __pbn__difficultType;
		private bool has__pbn__specialLevel;
		private int __pbn__specialLevel;
		public override int MessageID
		{
			get
			{
				return 2674;
			}
		}
		/// <summary>
		/// Always written under tag 8, and the only field Decode resets.
		/// </summary>
		public bool result
		{
			get;
			set;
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
		public int activitySN
		{
			get
			{
				return this.__pbn__activitySN;
			}
			set
			{
				this.has__pbn__activitySN = true;
				this.__pbn__activitySN = value;
			}
		}
		public bool activitySNSpecified
		{
			get
			{
				return this.has__pbn__activitySN;
			}
		}
		public void ResetactivitySN()
		{
			this.has__pbn__activitySN = false;
		}
		public int difficultType
		{
			get
			{
				return this.__pbn__difficultType;
			}
			set
			{
				this.has__pbn__difficultType = true;
				this.__pbn__difficultType = value;
			}
		}
		public bool difficultTypeSpecified
		{
			get
			{
				return this.has__pbn__difficultType;
			}
		}
		public void ResetdifficultType()
		{
			this.has__pbn__difficultType = false;
		}
		public int specialLevel
		{
			get
			{
				return this.__pbn__specialLevel;
			}
			set
			{
				this.has__pbn__specialLevel = true;
				this.__pbn__specialLevel = value;
			}
		}
		public bool specialLevelSpecified
		{
			get
			{
				return this.has__pbn__specialLevel;
			}
		}
		public void ResetspecialLevel()
		{
			this.has__pbn__specialLevel = false;
		}
		public DDropInfo dropInfo
		{
			get;
			set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteBool(this.result);
			if (this.errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(this.errorCode);
			}
			if (this.activitySN != 0)
			{
				writer.WriteTag(24u);
				writer.WriteInt32(this.activitySN);
			}
			if (this.difficultType != 0)
			{
				writer.WriteTag(32u);
				writer.WriteInt32(this.difficultType);
			}
			if (this.specialLevel != 0)
			{
				writer.WriteTag(40u);
				writer.WriteInt32(this.specialLevel);
			}
			if (this.dropInfo != null)
			{
				// Tag 50 is field 6 with wire type 2 (6 << 3 | 2 = 50). The callback encodes
				// dropInfo into the length-delimited body.
				writer.WriteTag(50u);
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (this.dropInfo != null)
					{
						this.dropInfo.Encode(msrw);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// Tags up to 24 are fields 1 to 3, tags 25 to 40 are fields 4 and 5, and above 40
				// only tag 50 is known. For example, tag 40 fails <= 24, passes <= 40 and sets
				// specialLevel.
				if (tag <= 24u)
				{
					if (tag != 8u)
					{
						if (tag == 16u)
						{
							this.errorCode = reader.ReadInt32();
							continue;
						}
						if (tag == 24u)
						{
							this.activitySN = reader.ReadInt32();
							continue;
						}
					}
					else
					{
						this.result = reader.ReadBool();
						continue;
					}
				}
				else if (tag <= 40u)
				{
					if (tag == 32u)
					{
						this.difficultType = reader.ReadInt32();
						continue;
					}
					if (tag == 40u)
					{
						this.specialLevel = reader.ReadInt32();
						continue;
					}
				}
				else
				{
					if (tag == 50u)
					{
						// A new DDropInfo is built for each field-6 occurrence, replacing any
						// earlier one.
						reader.ReadMessage(delegate(CodedInputStream msgr)
						{
							this.dropInfo = new DDropInfo();
							this.dropInfo.Decode(msgr);
						});
						continue;
					}
				}
				// Unknown field numbers, and known ones sent with a different wire type, are
				// skipped.
				reader.SkipLastField();
			}
		}
	}
}
