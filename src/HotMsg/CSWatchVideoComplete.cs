/*
 * Message 6032 sends an int teamId as field 1 and an int videoSource as field 2. Encode writes
 * both as varints on every call, whatever their values.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSWatchVideoComplete : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6032;
			}
		}

		public int teamId
		{
			get;
			set;
		}

		public int videoSource
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.teamId);
			writer.WriteTag(16);
			writer.WriteInt32(this.videoSource);
		}

		public override void Decode(CodedInputStream reader)
		{
			// Both fields are cleared to 0 before the loop, so absent fields decode as 0. Tags
			// other than 8 and 16 are skipped.
			this.teamId = 0;
			this.videoSource = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 16U)
					{
						reader.SkipLastField();
					}
					else
					{
						this.videoSource = reader.ReadInt32();
					}
				}
				else
				{
					this.teamId = reader.ReadInt32();
				}
			}
		}
	}
}
