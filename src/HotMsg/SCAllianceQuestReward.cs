/*
 * Message 2688 holds an optional activitySN and a list of DAllianceQuestReward entries. Encode
 * sends activitySN only when it is nonzero, then each reward as its own field 2 with a nested
 * body. Decode clears the list first and appends one entry per tag 18, in wire order.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCAllianceQuestReward : MessageBase
	{
		public override int MessageID => 2688;
		public int activitySN
		{
			get
			{
				return __pbn__activitySN;
			}
			set
			{
				has__pbn__activitySN = true;
				__pbn__activitySN = value;
			}
		}

		private bool has__pbn__activitySN;

		private int __pbn__activitySN;

		public bool activitySNSpecified => has__pbn__activitySN;

		public void ResetactivitySN()
		{
			has__pbn__activitySN = false;
		}

		public System.Collections.Generic.List<DAllianceQuestReward> rewards { get; set; } = new System.Collections.Generic.List<DAllianceQuestReward>();
		public override void Encode(CodedOutputStream writer)
		{
			if (activitySN != 0)
			{
				writer.WriteTag(8u);
				writer.WriteInt32(activitySN);
			}
			// A null list element still gets tag 18, with nothing written inside its body.
			for(int it = 0; it < rewards.Count; it++)
			{
				writer.WriteTag(18u);
				DAllianceQuestReward itor = rewards[it];
				writer.WriteMessage(list =>
				{
				    if (itor != null)
				    {
				        itor.Encode(list);
				    }
				});
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// activitySN is not reset here, so an absent field 1 leaves the previous value and
			// flag in place.
			rewards.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						activitySN = reader.ReadInt32();
						break;
					case 18u:
						DAllianceQuestReward val = null;
						reader.ReadMessage((msgr) =>
						{
						    val = new DAllianceQuestReward();
						    ((DAllianceQuestReward)val).Decode(msgr);
						});
						rewards.Add(val);
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
