/*
 * Message 6023 holds a single optional long collectAmount as field 1, with a has-flag. Encode
 * writes it only when it is non-zero, so a zero amount produces an empty message.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCMyMineRankingCollect : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6023;
			}
		}

		/// <summary>
		/// The setter raises the has-flag. ResetcollectAmount lowers it but keeps the stored value.
		/// </summary>
		public long collectAmount
		{
			get
			{
				return this.__pbn__collectAmount;
			}
			set
			{
				this.has__pbn__collectAmount = true;
				this.__pbn__collectAmount = value;
			}
		}

		public bool collectAmountSpecified
		{
			get
			{
				return this.has__pbn__collectAmount;
			}
		}

		public void ResetcollectAmount()
		{
			this.has__pbn__collectAmount = false;
		}

		private bool has__pbn__collectAmount;

		private long __pbn__collectAmount;

		public override void Encode(CodedOutputStream writer)
		{
			if (this.collectAmount != 0L)
			{
				writer.WriteTag(8);
				writer.WriteInt64(this.collectAmount);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Nothing is reset before reading. Without field 1 in the input, collectAmount and its
			// flag keep their earlier values.
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					reader.SkipLastField();
				}
				else
				{
					// The value is set through the property, which raises collectAmountSpecified.
					this.collectAmount = reader.ReadInt64();
				}
			}
		}
	}
}
