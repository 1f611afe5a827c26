/*
 * Message 6103 has no fields. Encode writes nothing, and Decode discards each field it reads until
 * ReadTag returns 0.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSObtainSevenDailyReward : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6103;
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
