/*
 * Carries a hero's task state as protobuf varint fields 1 to 3: heroId, taskId and a complete
 * flag.
 */
namespace HotMsg
{
	public class DHeroBreakTaskInfo : MessageBase
	{
		public int heroId { get; set; }

		public int taskId { get; set; }

		public bool complete { get; set; }

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			// All three fields are written every time, even when they are zero or false.
			writer.WriteTag(8U);
			writer.WriteInt32(this.heroId);
			writer.WriteTag(16U);
			writer.WriteInt32(this.taskId);
			writer.WriteTag(24U);
			writer.WriteBool(this.complete);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Resetting first means a field missing from the input reads as 0 or false instead of
			// a value left over from earlier use.
			this.heroId = 0;
			this.taskId = 0;
			this.complete = false;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				uint fieldTag = tag;
				if (fieldTag != 8U)
				{
					if (fieldTag != 16U)
					{
						if (fieldTag != 24U)
						{
							reader.SkipLastField();
						}
						else
						{
							this.complete = reader.ReadBool();
						}
					}
					else
					{
						this.taskId = reader.ReadInt32();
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
