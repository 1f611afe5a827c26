namespace HotMsg
{
	/// <summary>
	/// Key activation reply, message 155. The code reads none of its fields,
	/// so Encode writes nothing.
	/// </summary>
	public class SCKeyActivate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 155;
			}
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// No field is read here; each one that arrives is skipped.
			while (reader.ReadTag() != 0U)
			{
				reader.SkipLastField();
			}
		}
	}
}
