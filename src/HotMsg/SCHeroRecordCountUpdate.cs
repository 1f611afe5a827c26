/*
 * Message 2675 holding an optional activitySN (field 1) and a repeated list of DHeroRecord entries
 * (field 2, one length-delimited entry each). Encode omits activitySN when it is zero. Decode
 * clears the list but leaves activitySN and its flag untouched unless field 1 arrives.
 */
using Google.Protobuf;
using System.Collections.Generic;
namespace HotMsg
{
	public class SCHeroRecordCountUpdate : MessageBase
	{
		private bool has__pbn__activitySN;
		private int __pbn__activitySN;
		public override int MessageID
		{
			get
			{
				return 2675;
			}
		}
		public int activitySN
		{
			get
			{
				return this.__pbn__activitySN;
			}
			set
			{
				this.has__pbn__activitySN = true;
				this.__pbn__activitySN = value;
			}
		}
		public bool activitySNSpecified
		{
			get
			{
				return this.has__pbn__activitySN;
			}
		}
		public void ResetactivitySN()
		{
			this.has__pbn__activitySN = false;
		}
		public List<DHeroRecord> heroRecordCount
		{
			get;
			set;
		} = new List<DHeroRecord>();
		public override void Encode(CodedOutputStream writer)
		{
			if (this.activitySN != 0)
			{
				writer.WriteTag(8u);
				writer.WriteInt32(this.activitySN);
			}
			for (int i = 0; i < this.heroRecordCount.Count; i++)
			{
				writer.WriteTag(18u);
				// The loop-local lets each callback encode its own element. A null entry still
				// gets tag 18, but the callback adds no fields for it.
				DHeroRecord itor = this.heroRecordCount[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			this.heroRecordCount.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				if (tag != 8u)
				{
					if (tag != 18u)
					{
						reader.SkipLastField();
					}
					else
					{
						// Each field-2 occurrence yields a new DHeroRecord, appended in wire
						// order.
						DHeroRecord self = null;
						reader.ReadMessage(delegate(CodedInputStream msgr)
						{
							self = new DHeroRecord();
							self.Decode(msgr);
						});
						this.heroRecordCount.Add(self);
					}
				}
				else
				{
					this.activitySN = reader.ReadInt32();
				}
			}
		}
	}
}
