/*
 * Pair of varints, heroId as field 1 and count as field 2, used as the element type of
 * SCHeroRecordCountUpdate's heroRecordCount list. Both are always encoded and reset to 0 before
 * decoding, and unknown tags are skipped.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class DHeroRecord : MessageBase
	{
		public int heroId
		{
			get;
			set;
		}
		public int count
		{
			get;
			set;
		}
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(this.heroId);
			writer.WriteTag(16u);
			writer.WriteInt32(this.count);
		}
		public override void Decode(CodedInputStream reader)
		{
			this.heroId = 0;
			this.count = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				if (tag != 8u)
				{
					if (tag != 16u)
					{
						reader.SkipLastField();
					}
					else
					{
						this.count = reader.ReadInt32();
					}
				}
				else
				{
					this.heroId = reader.ReadInt32();
				}
			}
		}
	}
}
