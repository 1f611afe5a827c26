/*
 * Message 6111 sends a list of DBeginnerQuestInfo entries as repeated field 1 and a long
 * finishTime as field 2. Encode writes every entry first, then finishTime. Decode clears the list
 * and accepts the two fields in any order or interleaving.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCBeginnerQuestInit : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6111;
			}
		}

		public List<DBeginnerQuestInfo> infos { get; set; } = new List<DBeginnerQuestInfo>();

		public long finishTime
		{
			get;
			set;
		}

		public override void Encode(CodedOutputStream writer)
		{
			for (int i = 0; i < this.infos.Count; i++)
			{
				// Tag 10 is field 1, length-delimited (1 << 3 | 2 = 10). Each element gets its own
				// tag and nested message, and a null element leaves the delegate writing nothing.
				writer.WriteTag(10);
				DBeginnerQuestInfo itor = this.infos[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
						return;
					}
				});
			}
			writer.WriteTag(16);
			writer.WriteInt64(this.finishTime);
		}

		public override void Decode(CodedInputStream reader)
		{
			// The list is cleared in place and finishTime zeroed, so a decode replaces earlier
			// contents and does not extend them.
			this.infos.Clear();
			this.finishTime = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 10U)
				{
					if (tag != 16U)
					{
						reader.SkipLastField();
					}
					else
					{
						this.finishTime = reader.ReadInt64();
					}
				}
				else
				{
					// A new DBeginnerQuestInfo is built per entry and appended, so two field-1
					// entries in the input yield a list of two.
					DBeginnerQuestInfo o = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						o = new DBeginnerQuestInfo();
						o.Decode(msgr);
					});
					this.infos.Add(o);
				}
			}
		}
	}
}
