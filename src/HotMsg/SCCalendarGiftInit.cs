/*
 * Message 2701 describes a calendar gift activity: sn, start and end times as 64-bit values, a
 * list of DDailyGrid and an optional activityType. Encode writes the three scalars
 * unconditionally, then one tag 34 per grid with its nested body, then activityType. Decode resets
 * every field before reading, so the result depends only on the bytes given.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCCalendarGiftInit : MessageBase
	{
		public override int MessageID => 2701;
		public int sn { get; set; }
		public long startTime { get; set; }
		public long endTime { get; set; }
		public System.Collections.Generic.List<DDailyGrid> grids { get; set; } = new System.Collections.Generic.List<DDailyGrid>();
		public int activityType
		{
			get
			{
				return __pbn__activityType;
			}
			set
			{
				has__pbn__activityType = true;
				__pbn__activityType = value;
			}
		}

		private bool has__pbn__activityType;

		private int __pbn__activityType;

		public bool activityTypeSpecified => has__pbn__activityType;

		public void ResetactivityType()
		{
			has__pbn__activityType = false;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(sn);
			writer.WriteTag(16u);
			// Times go out as int64 varints, so a negative value takes ten bytes.
			writer.WriteInt64(startTime);
			writer.WriteTag(24u);
			writer.WriteInt64(endTime);
			for(int it = 0; it < grids.Count; it++)
			{
				writer.WriteTag(34u);
				DDailyGrid itor = grids[it];
				writer.WriteMessage(list =>
				{
				    if (itor != null)
				    {
				        itor.Encode(list);
				    }
				});
			}
			// A zero activityType is left off the wire and is reset on decode.
			if (activityType != 0)
			{
				writer.WriteTag(40u);
				writer.WriteInt32(activityType);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			sn = 0;
			startTime = 0L;
			endTime = 0L;
			// Zeroing the backing field and then clearing the flag makes a message without field 5
			// read as activityType 0 with activityTypeSpecified false.
			__pbn__activityType = 0;
			ResetactivityType();
			grids.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						sn = reader.ReadInt32();
						break;
					case 16u:
						startTime = reader.ReadInt64();
						break;
					case 24u:
						endTime = reader.ReadInt64();
						break;
					// Grids are appended in wire order; tag 34 is field 4, length-delimited.
					case 34u:
						DDailyGrid val = null;
						reader.ReadMessage((msgr) =>
						{
						    val = new DDailyGrid();
						    ((DDailyGrid)val).Decode(msgr);
						});
						this.grids.Add(val);
						break;
					case 40u:
						activityType = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
