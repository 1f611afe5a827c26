/*
 * Carries one match opponent's data, including a hero list and resource rewards and losses, and
 * converts it to and from protobuf wire format. Fields 1 to 16 are written on every Encode, even
 * when zero or empty, with heros as repeated field 7 between imageId and foodReward. The four
 * trailing fields, globalRank, leagueId, leagueName and avatarInfo, carry Specified flags and are
 * written only when non-zero or non-empty. Decode resets the always-written fields, clears heros
 * and then applies each tag it reads.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
	public class DMatchInfo : MessageBase {
		public List<DMatchHero> heros { get ; set; } = new List<DMatchHero>();
		public bool isRobort { get ; set; }
		public long id { get ; set; }
		/// <summary>
		/// Unlike leagueName, name has no null guard on read, so it can be null until it is set or
		/// decoded; Encode writes a null name as an empty string.
		/// </summary>
		public string name { get ; set; }
		public string Name { get { return CommonUtil.FilterFontSizeTag (name); } }
		public int level { get ; set; }
		public int medal { get ; set; }
		public int imageId { get ; set; }
		public int foodReward { get ; set; }
		public int ironReward { get ; set; }
		public int winMedal { get ; set; }
		public int lossMedal { get ; set; }
		public long food { get ; set; }
		public long iron { get ; set; }
		public int towerSn { get ; set; }
		public int foodLoss { get ; set; }
		public int ironLoss { get ; set; }
		/// <summary>
		/// Setting any of the four optional properties marks it as specified; its Reset clears only
		/// that flag, and the getter keeps returning the stored value.
		/// </summary>
		private bool has__pbn__globalRank;
		private int __pbn__globalRank;
		public int globalRank { get { return __pbn__globalRank; } set { has__pbn__globalRank = true; __pbn__globalRank = value; } }
		public bool globalRankSpecified { get { return has__pbn__globalRank; } }
		public void ResetglobalRank () { has__pbn__globalRank = false; }
		private bool has__pbn__leagueId;
		private long __pbn__leagueId;
		public long leagueId { get { return __pbn__leagueId; } set { has__pbn__leagueId = true; __pbn__leagueId = value; } }
		public bool leagueIdSpecified { get { return has__pbn__leagueId; } }
		public void ResetleagueId () { has__pbn__leagueId = false; }
		private bool has__pbn__leagueName;
		private string __pbn__leagueName;
		public string leagueName { get { return __pbn__leagueName ?? ""; } set { has__pbn__leagueName = true; __pbn__leagueName = value; } }
		public bool leagueNameSpecified { get { return has__pbn__leagueName; } }
		public void ResetleagueName () { has__pbn__leagueName = false; }
		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long avatarInfo { get { return __pbn__avatarInfo; } set { has__pbn__avatarInfo = true; __pbn__avatarInfo = value; } }
		public bool avatarInfoSpecified { get { return has__pbn__avatarInfo; } }
		public void ResetavatarInfo () { has__pbn__avatarInfo = false; }
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8);
			writer.WriteBool (isRobort);
			writer.WriteTag (16);
			writer.WriteInt64 (id);
			writer.WriteTag (26);
			// Tag 26 is field 3 with wire type 2, the length-delimited form used for strings and
			// nested messages.
			writer.WriteString (name ?? "");
			writer.WriteTag (32);
			writer.WriteInt32 (level);
			writer.WriteTag (40);
			writer.WriteInt32 (medal);
			writer.WriteTag (48);
			writer.WriteInt32 (imageId);
			// Each hero becomes its own tag-58 record, field 7 length-delimited; a null entry
			// still gets the tag, but the callback writes no content.
			for (int i = 0, len = heros.Count; i < len; i++) {
				writer.WriteTag (58);
				DMatchHero itor = heros[i];
				writer.WriteMessage((msrw) => {
					if (itor != null) {
						itor.Encode (msrw);
					}
				});
			}
			writer.WriteTag (64);
			writer.WriteInt32 (foodReward);
			writer.WriteTag (72);
			writer.WriteInt32 (ironReward);
			writer.WriteTag (80);
			writer.WriteInt32 (winMedal);
			writer.WriteTag (88);
			writer.WriteInt32 (lossMedal);
			writer.WriteTag (96);
			writer.WriteInt64 (food);
			writer.WriteTag (104);
			writer.WriteInt64 (iron);
			writer.WriteTag (112);
			writer.WriteInt32 (towerSn);
			writer.WriteTag (120);
			writer.WriteInt32 (foodLoss);
			// From field 16 on, the tag value is 128 or more, so it takes two varint bytes on the
			// wire.
			writer.WriteTag (128);
			writer.WriteInt32 (ironLoss);
			if (globalRank != 0) {
				writer.WriteTag (136);
				writer.WriteInt32 (globalRank);
			}
			if (leagueId != 0L) {
				writer.WriteTag (144);
				writer.WriteInt64 (leagueId);
			}
			// leagueName returns an empty string when unset, so an unset name and an empty name
			// are both skipped.
			if (leagueName != "") {
				// 154 is field 19 with wire type 2, since 19 times 8 is 152.
				writer.WriteTag (154);
				writer.WriteString (leagueName ?? "");
			}
			if (avatarInfo != 0L) {
				writer.WriteTag (160);
				writer.WriteInt64 (avatarInfo);
			}
		}
		public override void Decode (CodedInputStream reader) {
			isRobort = false;
			id = 0L;
			name = "";
			level = 0;
			medal = 0;
			imageId = 0;
			heros.Clear();
			foodReward = 0;
			ironReward = 0;
			winMedal = 0;
			lossMedal = 0;
			food = 0L;
			iron = 0L;
			towerSn = 0;
			foodLoss = 0;
			ironLoss = 0;
			// globalRank, leagueId, leagueName and avatarInfo are not reset above, so they keep
			// their previous values when the input lacks them.
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
				default:
					// SkipLastField moves past a field this class does not know, so the loop can
					// go on to the next tag.
					reader.SkipLastField();
					break;
				case 8:
					isRobort = reader.ReadBool();
					break;
				case 16:
					id = reader.ReadInt64();
					break;
				case 26:
					name = reader.ReadString();
					break;
				case 32:
					level = reader.ReadInt32();
					break;
				case 40:
					medal = reader.ReadInt32();
					break;
				case 48:
					imageId = reader.ReadInt32();
					break;
				case 58:
					DMatchHero item = null;
					// item is set only inside the callback, and it is added to heros whether or
					// not the callback ran.
					reader.ReadMessage((msgr) => {
						item = new DMatchHero();
						item.Decode(msgr);
					});
					heros.Add(item);
					break;
				case 64:
					foodReward = reader.ReadInt32();
					break;
				case 72:
					ironReward = reader.ReadInt32();
					break;
				case 80:
					winMedal = reader.ReadInt32();
					break;
				case 88:
					lossMedal = reader.ReadInt32();
					break;
				case 96:
					food = reader.ReadInt64();
					break;
				case 104:
					iron = reader.ReadInt64();
					break;
				case 112:
					towerSn = reader.ReadInt32();
					break;
				case 120:
					foodLoss = reader.ReadInt32();
					break;
				case 128:
					ironLoss = reader.ReadInt32();
					break;
				case 136:
					globalRank = reader.ReadInt32();
					break;
				case 144:
					leagueId = reader.ReadInt64();
					break;
				case 154:
					leagueName = reader.ReadString();
					break;
				case 160:
					avatarInfo = reader.ReadInt64();
					break;
				}
			}
		}
	}
}
