/*
 * Message 2677 carrying result, an optional errorCode, a tri-state join flag, an optional 64-bit
 * score and activitySN, a field name it shares with CSGetAllianceScore (ID 2676). result and
 * activitySN are always written; the rest only when nonzero or true. Decode resets only those two
 * before reading.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class SCGetAllianceScore : MessageBase
	{
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		/// <summary>
		/// -1 means unset, 0 false and 1 true. The join getter reports true only for 1, so unset
		/// reads as false.
		/// </summary>
		private int __pbn__join = -1;
		private bool has__pbn__score;
		private long __pbn__score;
		public override int MessageID
		{
			get
			{
				return 2677;
			}
		}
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
		public bool join
		{
			get
			{
				return this.__pbn__join == 1;
			}
			set
			{
				this.__pbn__join = (value ? 1 : 0);
			}
		}
		public bool joinSpecified
		{
			get
			{
				return this.__pbn__join != -1;
			}
		}
		public void Resetjoin()
		{
			this.__pbn__join = -1;
		}
		public long score
		{
			get
			{
				return this.__pbn__score;
			}
			set
			{
				this.has__pbn__score = true;
				this.__pbn__score = value;
			}
		}
		public bool scoreSpecified
		{
			get
			{
				return this.has__pbn__score;
			}
		}
		public void Resetscore()
		{
			this.has__pbn__score = false;
		}
		public int activitySN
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
			if (this.join)
			{
				writer.WriteTag(24u);
				writer.WriteBool(this.join);
			}
			// score is a long written with WriteInt64 under tag 32 (field 4, varint). A score of 0
			// is omitted.
			if (this.score != 0L)
			{
				writer.WriteTag(32u);
				writer.WriteInt64(this.score);
			}
			writer.WriteTag(40u);
			writer.WriteInt32(this.activitySN);
		}
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			this.activitySN = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// Tags up to 24 are fields 1 to 3, tag 32 is score and tag 40 is activitySN. For
				// example, tag 40 fails <= 24 and is not 32, so it reaches the activitySN test.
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
							this.join = reader.ReadBool();
							continue;
						}
					}
					else
					{
						this.result = reader.ReadBool();
						continue;
					}
				}
				else if (tag != 32u)
				{
					if (tag == 40u)
					{
						this.activitySN = reader.ReadInt32();
						continue;
					}
				}
				else
				{
					this.score = reader.ReadInt64();
					continue;
				}
				reader.SkipLastField();
			}
		}
	}
}
