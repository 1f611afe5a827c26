/*
 * Message 6034 has no fields. Encode writes nothing, and Decode skips every field it meets until
 * ReadTag returns 0.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSClearNewLog : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6034;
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
