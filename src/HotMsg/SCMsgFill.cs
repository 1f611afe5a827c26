/*
 * Has no fields. Encode writes nothing, and Decode skips every field until ReadTag returns 0 at
 * the end of the input.
 */
namespace HotMsg
{
	public class SCMsgFill : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 101;
			}
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			while (reader.ReadTag() != 0U)
			{
				reader.SkipLastField();
			}
		}
	}
}
