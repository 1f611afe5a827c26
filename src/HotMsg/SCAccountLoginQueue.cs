/*
 * Reports login queue state as protobuf varint fields 1 to 3: num and sec as optional ints and
 * full as an optional flag. num and sec each track being set with a separate bool, while full uses
 * a three-state int (-1 unset, 0 false, 1 true). Encode sends each field only when it is nonzero
 * or true. Decode does not clear fields first, so a reused instance keeps any values the input
 * leaves out.
 */
namespace HotMsg
{
	public class SCAccountLoginQueue : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 117;
			}
		}

		public int num
		{
			get
			{
				return this.__pbn__num;
			}
			set
			{
				this.has__pbn__num = true;
				this.__pbn__num = value;
			}
		}

		public bool numSpecified
		{
			get
			{
				return this.has__pbn__num;
			}
		}

		public void Resetnum()
		{
			this.has__pbn__num = false;
		}

		public int sec
		{
			get
			{
				return this.__pbn__sec;
			}
			set
			{
				this.has__pbn__sec = true;
				this.__pbn__sec = value;
			}
		}

		public bool secSpecified
		{
			get
			{
				return this.has__pbn__sec;
			}
		}

		public void Resetsec()
		{
			this.has__pbn__sec = false;
		}

		public bool full
		{
			get
			{
				return this.__pbn__full == 1;
			}
			set
			{
				this.__pbn__full = (value ? 1 : 0);
			}
		}

		/// <summary>
		/// False on a fresh instance because __pbn__full starts at -1. Assigning full, even to
		/// false, makes this true.
		/// </summary>
		public bool fullSpecified
		{
			get
			{
				return this.__pbn__full != -1;
			}
		}

		/// <summary>
		/// Restores -1, so both full and fullSpecified read false.
		/// </summary>
		public void Resetfull()
		{
			this.__pbn__full = -1;
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			if (this.num != 0)
			{
				writer.WriteTag(8U);
				writer.WriteInt32(this.num);
			}
			if (this.sec != 0)
			{
				writer.WriteTag(16U);
				writer.WriteInt32(this.sec);
			}
			if (this.full)
			{
				writer.WriteTag(24U);
				writer.WriteBool(this.full);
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
						if (fieldTag != 24U)
						{
							reader.SkipLastField();
						}
						else
						{
							this.full = reader.ReadBool();
						}
					}
					else
					{
						this.sec = reader.ReadInt32();
					}
				}
				else
				{
					this.num = reader.ReadInt32();
				}
			}
		}

		private bool has__pbn__num;

		private int __pbn__num;

		private bool has__pbn__sec;

		private int __pbn__sec;

		private int __pbn__full = -1;
	}
}
