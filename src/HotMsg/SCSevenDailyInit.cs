/*
 * Message 6101 carries a list of DSevenDailyInfo as repeated field 1 (tag 10, length-delimited).
 * Encode writes one tagged nested message per element in list order, and writes nothing for an
 * empty list.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCSevenDailyInit : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6101;
			}
		}

		/// <summary>
		/// The list starts empty and is cleared in place by Decode, not replaced.
		/// </summary>
		public List<DSevenDailyInfo> infos { get; set; } = new List<DSevenDailyInfo>();

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.infos.Count; i++)
			{
				writer.WriteTag(10);
				DSevenDailyInfo itor = this.infos[i];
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
			// The list is cleared before reading, so a decode replaces earlier contents. Each
			// field-1 entry becomes a new DSevenDailyInfo, appended in arrival order.
			this.infos.Clear();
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
					this.infos.Add(o);
				}
			}
		}
	}
}
