namespace HotMsg
{
	/// <summary>
	/// Login reply, message 112. The code reads none of its fields,
	/// so Encode writes nothing.
	/// </summary>
	public class SCLoginResult : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 112;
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
