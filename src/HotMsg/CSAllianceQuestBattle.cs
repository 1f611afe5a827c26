/*
 * Carries activitySN, levelSN and an optional ident under message ID 2684. The two required ints
 * are always encoded. ident records whether it was ever set, but Encode looks only at its value
 * and leaves it out when it is zero.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSAllianceQuestBattle : MessageBase
	{
		public override int MessageID => 2684;
		public int activitySN { get; set; }
		public int levelSN { get; set; }
		public int ident
		{
			get
			{
				return __pbn__ident;
			}
			set
			{
				has__pbn__ident = true;
				__pbn__ident = value;
			}
		}

		/// <summary>
		/// Set by the ident setter and cleared only by Resetident; clearing it keeps the stored
		/// number, so ident still returns it.
		/// </summary>
		private bool has__pbn__ident;

		private int __pbn__ident;

		public bool identSpecified => has__pbn__ident;

		public void Resetident()
		{
			has__pbn__ident = false;
		}

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt32(activitySN);
			writer.WriteTag(16u);
			writer.WriteInt32(levelSN);
			if (ident != 0)
			{
				writer.WriteTag(24u);
				writer.WriteInt32(ident);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			activitySN = 0;
			levelSN = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch(tag)
				{
					case 8u:
						activitySN = reader.ReadInt32();
						break;
					case 16u:
						levelSN = reader.ReadInt32();
						break;
					case 24u:
						ident = reader.ReadInt32();
						break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
