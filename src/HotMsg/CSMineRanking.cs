/*
 * Message 6021 has no fields. Encode writes nothing, and Decode steps past every field it reads
 * until the input ends.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSMineRanking : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6021;
			}
		}

		public override void Encode(CodedOutputStream writer)
		{
		}

		public override void Decode(CodedInputStream reader)
		{
			while (reader.ReadTag() != 0U)
			{
				reader.SkipLastField();
			}
		}
	}
}
