namespace HotMsg
{
	/// <summary>
	/// Player data nested in messages 114 and 122. The code reads none of its fields,
	/// so Encode writes nothing.
	/// </summary>
	public class DHuman : MessageBase
	{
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
