/*
 * Holds one participant slot in a league war, with identity, standing, timers and a nested hero
 * list, and converts it to and from protobuf wire format. Only humanId and heroChange are always
 * encoded. Every other scalar goes out only when it is non-zero or non-empty, or, for the three
 * tri-state flags, true. heros is written as repeated field 11. Decode rebuilds heros from scratch
 * and overwrites only the fields whose tags appear. Instances are the entries of
 * DLeagueWarInfo.grids.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
	public class DWarGrid : MessageBase {
		public long humanId { get ; set; }
		/// <summary>
		/// Each has__pbn__ flag becomes true in its setter and false only in the matching Reset;
		/// the stored value survives a Reset, so the getter still returns it.
		/// </summary>
		private bool has__pbn__name;
		private string __pbn__name;
		public string name { get { return __pbn__name ?? ""; } set { has__pbn__name = true; __pbn__name = value; } }
		public bool nameSpecified { get { return has__pbn__name; } }
		public void Resetname () { has__pbn__name = false; }
		/// <summary>
		/// Name is the form of name returned by CommonUtil.FilterFontSizeTag; encoding and decoding
		/// use name itself.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag (name); } }
		private bool has__pbn__imageId;
		private int __pbn__imageId;
		public int imageId { get { return __pbn__imageId; } set { has__pbn__imageId = true; __pbn__imageId = value; } }
		public bool imageIdSpecified { get { return has__pbn__imageId; } }
		public void ResetimageId () { has__pbn__imageId = false; }
		private bool has__pbn__medal;
		private int __pbn__medal;
		public int medal { get { return __pbn__medal; } set { has__pbn__medal = true; __pbn__medal = value; } }
		public bool medalSpecified { get { return has__pbn__medal; } }
		public void Resetmedal () { has__pbn__medal = false; }
		private bool has__pbn__rank;
		private int __pbn__rank;
		public int rank { get { return __pbn__rank; } set { has__pbn__rank = true; __pbn__rank = value; } }
		public bool rankSpecified { get { return has__pbn__rank; } }
		public void Resetrank () { has__pbn__rank = false; }
		private bool has__pbn__level;
		private int __pbn__level;
		public int level { get { return __pbn__level; } set { has__pbn__level = true; __pbn__level = value; } }
		public bool levelSpecified { get { return has__pbn__level; } }
		public void Resetlevel () { has__pbn__level = false; }
		private bool has__pbn__joinTime;
		private long __pbn__joinTime;
		public long joinTime { get { return __pbn__joinTime; } set { has__pbn__joinTime = true; __pbn__joinTime = value; } }
		public bool joinTimeSpecified { get { return has__pbn__joinTime; } }
		public void ResetjoinTime () { has__pbn__joinTime = false; }
		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long avatarInfo { get { return __pbn__avatarInfo; } set { has__pbn__avatarInfo = true; __pbn__avatarInfo = value; } }
		public bool avatarInfoSpecified { get { return has__pbn__avatarInfo; } }
		public void ResetavatarInfo () { has__pbn__avatarInfo = false; }
		/// <summary>
		/// online, leaveLeague and resurgenceMovie keep their state in an int, where -1 means not
		/// specified, 0 means false and 1 means true. For example, decoding online as false stores
		/// 0, so onlineSpecified becomes true while online reads false; Resetonline returns it to
		/// -1.
		/// </summary>
		private int __pbn__online = -1;
		/// <summary>
		/// The setter maps any bool to 0 or 1, so any assignment makes the field specified.
		/// </summary>
		public bool online { get { return __pbn__online == 1; } set { __pbn__online = value ? 1 : 0; } }
		public bool onlineSpecified { get { return __pbn__online != -1; } }
		public void Resetonline () { __pbn__online = -1; }
		public bool heroChange { get ; set; }
		public List<DWarGridHero> heros { get ; set; } = new List<DWarGridHero>();
		private bool has__pbn__currentPoint;
		private float __pbn__currentPoint;
		public float currentPoint { get { return __pbn__currentPoint; } set { has__pbn__currentPoint = true; __pbn__currentPoint = value; } }
		public bool currentPointSpecified { get { return has__pbn__currentPoint; } }
		public void ResetcurrentPoint () { has__pbn__currentPoint = false; }
		private bool has__pbn__bonusPoint;
		private float __pbn__bonusPoint;
		public float bonusPoint { get { return __pbn__bonusPoint; } set { has__pbn__bonusPoint = true; __pbn__bonusPoint = value; } }
		public bool bonusPointSpecified { get { return has__pbn__bonusPoint; } }
		public void ResetbonusPoint () { has__pbn__bonusPoint = false; }
		private bool has__pbn__status;
		private int __pbn__status;
		public int status { get { return __pbn__status; } set { has__pbn__status = true; __pbn__status = value; } }
		public bool statusSpecified { get { return has__pbn__status; } }
		public void Resetstatus () { has__pbn__status = false; }
		private bool has__pbn__resurgenceTime;
		private long __pbn__resurgenceTime;
		public long resurgenceTime { get { return __pbn__resurgenceTime; } set { has__pbn__resurgenceTime = true; __pbn__resurgenceTime = value; } }
		public bool resurgenceTimeSpecified { get { return has__pbn__resurgenceTime; } }
		public void ResetresurgenceTime () { has__pbn__resurgenceTime = false; }
		private bool has__pbn__targetId;
		private long __pbn__targetId;
		public long targetId { get { return __pbn__targetId; } set { has__pbn__targetId = true; __pbn__targetId = value; } }
		public bool targetIdSpecified { get { return has__pbn__targetId; } }
		public void ResettargetId () { has__pbn__targetId = false; }
		private bool has__pbn__energy;
		private int __pbn__energy;
		public int energy { get { return __pbn__energy; } set { has__pbn__energy = true; __pbn__energy = value; } }
		public bool energySpecified { get { return has__pbn__energy; } }
		public void Resetenergy () { has__pbn__energy = false; }
		private int __pbn__leaveLeague = -1;
		public bool leaveLeague { get { return __pbn__leaveLeague == 1; } set { __pbn__leaveLeague = value ? 1 : 0; } }
		public bool leaveLeagueSpecified { get { return __pbn__leaveLeague != -1; } }
		public void ResetleaveLeague () { __pbn__leaveLeague = -1; }
		private int __pbn__resurgenceMovie = -1;
		public bool resurgenceMovie { get { return __pbn__resurgenceMovie == 1; } set { __pbn__resurgenceMovie = value ? 1 : 0; } }
		public bool resurgenceMovieSpecified { get { return __pbn__resurgenceMovie != -1; } }
		public void ResetresurgenceMovie () { __pbn__resurgenceMovie = -1; }
		public override void Encode (CodedOutputStream writer) {
			writer.WriteTag (8);
			writer.WriteInt64 (humanId);
			if (name != "") {
				writer.WriteTag (18);
				writer.WriteString (name ?? "");
			}
			if (imageId != 0) {
				writer.WriteTag (24);
				writer.WriteInt32 (imageId);
			}
			if (medal != 0) {
				writer.WriteTag (32);
				writer.WriteInt32 (medal);
			}
			if (rank != 0) {
				writer.WriteTag (40);
				writer.WriteInt32 (rank);
			}
			if (level != 0) {
				writer.WriteTag (48);
				writer.WriteInt32 (level);
			}
			if (joinTime != 0L) {
				writer.WriteTag (56);
				writer.WriteInt64 (joinTime);
			}
			if (avatarInfo != 0L) {
				writer.WriteTag (64);
				writer.WriteInt64 (avatarInfo);
			}
			// A false value is never written, so a false online sent through Encode and then
			// Decode into a fresh instance arrives unspecified, with __pbn__online still -1.
			if (online) {
				writer.WriteTag (72);
				writer.WriteBool (online);
			}
			// heroChange is written as field 10 on every Encode, even when it is false.
			writer.WriteTag (80);
			writer.WriteBool (heroChange);
			for (int i = 0, len = heros.Count; i < len; i++) {
				// 90 is field 11 length-delimited. Each hero is its own record, and a null entry
				// still gets its tag while the callback writes nothing.
				writer.WriteTag (90);
				DWarGridHero itor = heros[i];
				writer.WriteMessage((msrw) => {
					if (itor != null) {
						itor.Encode (msrw);
					}
				});
			}
			if (currentPoint != 0f) {
				// Tags 101 and 109 are fields 12 and 13 with wire type 5, the 32-bit form
				// WriteFloat uses: 96 plus 5 and 104 plus 5.
				writer.WriteTag (101);
				writer.WriteFloat (currentPoint);
			}
			if (bonusPoint != 0f) {
				writer.WriteTag (109);
				writer.WriteFloat (bonusPoint);
			}
			if (status != 0) {
				writer.WriteTag (112);
				writer.WriteInt32 (status);
			}
			if (resurgenceTime != 0L) {
				writer.WriteTag (120);
				writer.WriteInt64 (resurgenceTime);
			}
			if (targetId != 0L) {
				// 128 is field 16 as a varint, the first tag here that needs two varint bytes.
				writer.WriteTag (128);
				writer.WriteInt64 (targetId);
			}
			if (energy != 0) {
				writer.WriteTag (136);
				writer.WriteInt32 (energy);
			}
			if (leaveLeague) {
				// 144 and 152 are fields 18 and 19 as varints, written only for a true value like
				// online.
				writer.WriteTag (144);
				writer.WriteBool (leaveLeague);
			}
			if (resurgenceMovie) {
				writer.WriteTag (152);
				writer.WriteBool (resurgenceMovie);
			}
		}
		public override void Decode (CodedInputStream reader) {
			// Only humanId, heroChange and heros are reset. On a reused instance, every optional
			// field missing from the new data keeps its earlier value and Specified state, and so
			// do the tri-state flags.
			humanId = 0L;
			heroChange = false;
			heros.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0) {
				switch (tag) {
				default:
					// Skipping unknown tags lets the loop read past fields this class does not
					// define.
					reader.SkipLastField();
					break;
				case 8:
					humanId = reader.ReadInt64();
					break;
				case 18:
					name = reader.ReadString();
					break;
				case 24:
					imageId = reader.ReadInt32();
					break;
				case 32:
					medal = reader.ReadInt32();
					break;
				case 40:
					rank = reader.ReadInt32();
					break;
				case 48:
					level = reader.ReadInt32();
					break;
				case 56:
					joinTime = reader.ReadInt64();
					break;
				case 64:
					avatarInfo = reader.ReadInt64();
					break;
				case 72:
					// Any decoded value, true or false, marks online as specified.
					online = reader.ReadBool();
					break;
				case 80:
					heroChange = reader.ReadBool();
					break;
				case 90:
					DWarGridHero item = null;
					// item is set only inside the callback, so if the callback does not run, a
					// null is added to heros.
					reader.ReadMessage((msgr) => {
						item = new DWarGridHero();
						item.Decode(msgr);
					});
					heros.Add(item);
					break;
				case 101:
					currentPoint = reader.ReadFloat();
					break;
				case 109:
					bonusPoint = reader.ReadFloat();
					break;
				case 112:
					status = reader.ReadInt32();
					break;
				case 120:
					resurgenceTime = reader.ReadInt64();
					break;
				case 128:
					targetId = reader.ReadInt64();
					break;
				case 136:
					energy = reader.ReadInt32();
					break;
				case 144:
					leaveLeague = reader.ReadBool();
					break;
				case 152:
					resurgenceMovie = reader.ReadBool();
					break;
				}
			}
		}
	}
}
