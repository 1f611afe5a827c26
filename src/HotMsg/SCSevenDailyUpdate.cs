/*
 * Message 6102 carries a list named mods of DSevenDailyInfo as repeated field 1, tag 10 with the
 * length-delimited type. Encode emits one tagged nested message per element, and an empty list
 * encodes to nothing.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCSevenDailyUpdate : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6102;
			}
		}

		/// <summary>
		/// The list begins empty. Decode clears this same instance and appends to it.
		/// </summary>
		public List<DSevenDailyInfo> mods { get; set; } = new List<DSevenDailyInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.mods.Count; i++)
			{
				writer.WriteTag(10);
				DSevenDailyInfo itor = this.mods[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
						return;
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Clearing first means each decode yields only the entries present in this input. Each
			// one is decoded into a fresh DSevenDailyInfo and appended in order.
			this.mods.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 10U)
				{
					reader.SkipLastField();
				}
				else
				{
					DSevenDailyInfo o = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						o = new DSevenDailyInfo();
						o.Decode(msgr);
					});
					this.mods.Add(o);
				}
			}
		}
	}
}
