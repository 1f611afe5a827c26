/*
 * Holds one optional int, imageId, as protobuf field 1 (tag 8, varint), plus a flag that records
 * whether it was ever set.
 */
namespace HotMsg
{
	public class CSChangeHumanImage : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 118;
			}
		}

		public int imageId
		{
			get
			{
				return this.__pbn__imageId;
			}
			set
			{
				this.has__pbn__imageId = true;
				this.__pbn__imageId = value;
			}
		}

		public bool imageIdSpecified
		{
			get
			{
				return this.has__pbn__imageId;
			}
		}

		/// <summary>
		/// Clears only the flag. imageId still returns the stored value, and Encode still writes it
		/// when it is nonzero.
		/// </summary>
		public void ResetimageId()
		{
			this.has__pbn__imageId = false;
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// Zero is the protobuf default, so it is left out and a decoder reads 0 either way.
			if (this.imageId != 0)
			{
				writer.WriteTag(8U);
				writer.WriteInt32(this.imageId);
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					reader.SkipLastField();
				}
				else
				{
					this.imageId = reader.ReadInt32();
				}
			}
		}

		private bool has__pbn__imageId;

		private int __pbn__imageId;
	}
}
