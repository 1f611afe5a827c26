/*
 * Message 2682 has no fields: Encode writes nothing, and Decode skips every field it meets until
 * the end tag 0.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSObtainAllianceQuestReward : MessageBase
	{
		public override int MessageID => 2682;
		public override void Encode(CodedOutputStream writer)
		{
		}
		public override void Decode(CodedInputStream reader)
		{
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				reader.SkipLastField();
			}
		}
	}
}
