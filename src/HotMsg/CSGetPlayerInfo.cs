/*
 * Requests a player's info by humanId, with an optional isRobot flag and an optional teamId.
 * humanId is always written, even when zero, while isRobot and teamId are sent only when true or
 * nonzero. isRobot is kept as a three-state int: -1 means unset, 0 false and 1 true.
 */
namespace HotMsg
{
	public class CSGetPlayerInfo : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 123;
			}
		}

		public long humanId { get; set; }

		public bool isRobot
		{
			get
			{
				return this.__pbn__isRobot == 1;
			}
			set
			{
				this.__pbn__isRobot = (value ? 1 : 0);
			}
		}

		/// <summary>
		/// Stays false until isRobot is assigned, even if it is assigned false, because the backing
		/// int starts at -1.
		/// </summary>
		public bool isRobotSpecified
		{
			get
			{
				return this.__pbn__isRobot != -1;
			}
		}

		public void ResetisRobot()
		{
			this.__pbn__isRobot = -1;
		}

		public int teamId
		{
			get
			{
				return this.__pbn__teamId;
			}
			set
			{
				this.has__pbn__teamId = true;
				this.__pbn__teamId = value;
			}
		}

		public bool teamIdSpecified
		{
			get
			{
				return this.has__pbn__teamId;
			}
		}

		public void ResetteamId()
		{
			this.has__pbn__teamId = false;
		}

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(8U);
			writer.WriteInt64(this.humanId);
			if (this.isRobot)
			{
				writer.WriteTag(16U);
				writer.WriteBool(this.isRobot);
			}
			if (this.teamId != 0)
			{
				writer.WriteTag(24U);
				writer.WriteInt32(this.teamId);
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Only humanId is reset before reading. isRobot and teamId keep whatever they held if
			// the input omits them.
			this.humanId = 0L;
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
							this.teamId = reader.ReadInt32();
						}
					}
					else
					{
						this.isRobot = reader.ReadBool();
					}
				}
				else
				{
					this.humanId = reader.ReadInt64();
				}
			}
		}

		private int __pbn__isRobot = -1;

		private bool has__pbn__teamId;

		private int __pbn__teamId;
	}
}
