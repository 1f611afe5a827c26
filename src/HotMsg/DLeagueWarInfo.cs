/*
 * Holds one league's war state and converts it to and from protobuf wire format, with a nested
 * list of DWarGrid entries. Encode always writes leagueId and gridChange. It writes the other
 * scalars only when they differ from zero or the empty string, then writes one length-delimited
 * record per grid. Decode is the matching tag loop.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
	public class DLeagueWarInfo : MessageBase {
		public long leagueId { get ; set; }
		/// <summary>
		/// Each has__pbn__ flag is set by its property setter and cleared only by its Reset method,
		/// which leaves the stored value in place; Encode ignores these flags and decides by value
		/// alone.
		/// </summary>
		private bool has__pbn__name;
		private string __pbn__name;
		public string name { get { return __pbn__name ?? ""; } set { has__pbn__name = true; __pbn__name = value; } }
		public bool nameSpecified { get { return has__pbn__name; } }
		public void Resetname () { has__pbn__name = false; }
		public string Name { get { return CommonUtil.FilterFontSizeTag (name); } }
		private bool has__pbn__banner;
		private int __pbn__banner;
		public int banner { get { return __pbn__banner; } set { has__pbn__banner = true; __pbn__banner = value; } }
		public bool bannerSpecified { get { return has__pbn__banner; } }
		public void Resetbanner () { has__pbn__banner = false; }
		private bool has__pbn__bannerBackgroud;
		private int __pbn__bannerBackgroud;
		public int bannerBackgroud { get { return __pbn__bannerBackgroud; } set { has__pbn__bannerBackgroud = true; __pbn__bannerBackgroud = value; } }
		public bool bannerBackgroudSpecified { get { return has__pbn__bannerBackgroud; } }
		public void ResetbannerBackgroud () { has__pbn__bannerBackgroud = false; }
		private bool has__pbn__warPoint;
		private float __pbn__warPoint;
		public float warPoint { get { return __pbn__warPoint; } set { has__pbn__warPoint = true; __pbn__warPoint = value; } }
		public bool warPointSpecified { get { return has__pbn__warPoint; } }
		public void ResetwarPoint () { has__pbn__warPoint = false; }
		public bool gridChange { get ; set; }
		public List<DWarGrid> grids { get ; set; } = new List<DWarGrid>();
		public override void Encode (CodedOutputStream writer) {
			// Each tag is the field number times 8 plus the wire type: 8 is field 1 as a varint,
			// and 18 is field 2 as a length-delimited string.
			writer.WriteTag (8);
			writer.WriteInt64 (leagueId);
			if (name != "") {
				writer.WriteTag (18);
				writer.WriteString (name ?? "");
			}
			if (banner != 0) {
				writer.WriteTag (24);
				writer.WriteInt32 (banner);
			}
			if (bannerBackgroud != 0) {
				writer.WriteTag (32);
				writer.WriteInt32 (bannerBackgroud);
			}
			if (warPoint != 0f) {
				// 45 is field 5 with wire type 5, the 32-bit form; because -0f compares equal to
				// 0f, a negative zero is left out as well.
				writer.WriteTag (45);
				writer.WriteFloat (warPoint);
			}
			writer.WriteTag (48);
			writer.WriteBool (gridChange);
			for (int i = 0, len = grids.Count; i < len; i++) {
				writer.WriteTag (58);
				DWarGrid itor = grids[i];
				// A null entry in grids still gets its tag, and the callback then encodes nothing
				// for it.
				writer.WriteMessage((msrw) => {
					if (itor != null) {
						itor.Encode (msrw);
					}
				});
			}
		}
		public override void Decode (CodedInputStream reader) {
			// Only leagueId, gridChange and grids are reset here, so on a reused instance any
			// optional field missing from the new data keeps its earlier value and Specified flag.
			leagueId = 0L;
			gridChange = false;
			grids.Clear();
			uint tag;
			// The loop ends when ReadTag returns 0, and unknown tags are skipped so that fields
			// this class does not define don't stop decoding.
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
				default:
					reader.SkipLastField();
					break;
				case 8:
					leagueId = reader.ReadInt64();
					break;
				case 18:
					name = reader.ReadString();
					break;
				case 24:
					banner = reader.ReadInt32();
					break;
				case 32:
					bannerBackgroud = reader.ReadInt32();
					break;
				case 45:
					warPoint = reader.ReadFloat();
					break;
				case 48:
					gridChange = reader.ReadBool();
					break;
				case 58:
					DWarGrid item = null;
					reader.ReadMessage((msgr) => {
						item = new DWarGrid();
						item.Decode(msgr);
					});
					grids.Add(item);
					break;
				}
			}
		}
	}
}
