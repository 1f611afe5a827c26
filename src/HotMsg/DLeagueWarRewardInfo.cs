/*
 * Carries a league war reward entry for protobuf transfer: five league fields (fields 1 to 5) that
 * are always written, then eight optional per-player fields (fields 6 to 13). Each optional field
 * has a specified flag raised by its setter. Encode writes an optional field only when it is
 * nonzero, or non-empty for humanName, in ascending tag order. Decode resets only the five
 * required fields, then assigns fields by tag until the input ends, skipping unknown tags.
 */
namespace HotMsg
{	
	public class DLeagueWarRewardInfo: MessageBase
	{	
		
		/// <summary>
		/// Filtered display form of name via CommonUtil.FilterFontSizeTag. The name is encoded raw,
		/// with null sent as empty.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public long leagueId { get; set; }
		public string name { get; set; }
		public int banner { get; set; }
		public int bannerBackgroud { get; set; }
		public int point { get; set; }
		private bool has__pbn__humanId;
		private long __pbn__humanId;
		public long humanId
		{
			get{return __pbn__humanId;}
			// Each optional setter below raises its flag on any assignment, 0 included.
			set{has__pbn__humanId = true;__pbn__humanId = value;}
		}
		
		public bool humanIdSpecified
		{
			get{return has__pbn__humanId;}
		}
		
		/// <summary>
		/// Each Reset method here clears only the flag and leaves the stored value, which Encode
		/// still writes when nonzero.
		/// </summary>
		public void ResethumanId()
		{
			has__pbn__humanId = false;
		}

		private bool has__pbn__humanName;
		private string __pbn__humanName;
		public string humanName
		{
			// Null reads as empty, so humanName never returns null.
			get{return __pbn__humanName ?? "";}
			set{has__pbn__humanName = true;__pbn__humanName = value;}
		}
		
		public bool humanNameSpecified
		{
			get{return has__pbn__humanName;}
		}
		
		public void ResethumanName()
		{
			has__pbn__humanName = false;
		}

		private bool has__pbn__imageId;
		private int __pbn__imageId;
		public int imageId
		{
			get{return __pbn__imageId;}
			set{has__pbn__imageId = true;__pbn__imageId = value;}
		}
		
		public bool imageIdSpecified
		{
			get{return has__pbn__imageId;}
		}
		
		public void ResetimageId()
		{
			has__pbn__imageId = false;
		}

		private bool has__pbn__medal;
		private int __pbn__medal;
		public int medal
		{
			get{return __pbn__medal;}
			set{has__pbn__medal = true;__pbn__medal = value;}
		}
		
		public bool medalSpecified
		{
			get{return has__pbn__medal;}
		}
		
		public void Resetmedal()
		{
			has__pbn__medal = false;
		}

		private bool has__pbn__level;
		private int __pbn__level;
		public int level
		{
			get{return __pbn__level;}
			set{has__pbn__level = true;__pbn__level = value;}
		}
		
		public bool levelSpecified
		{
			get{return has__pbn__level;}
		}
		
		public void Resetlevel()
		{
			has__pbn__level = false;
		}

		private bool has__pbn__humanPoint;
		private int __pbn__humanPoint;
		public int humanPoint
		{
			get{return __pbn__humanPoint;}
			set{has__pbn__humanPoint = true;__pbn__humanPoint = value;}
		}
		
		public bool humanPointSpecified
		{
			get{return has__pbn__humanPoint;}
		}
		
		public void ResethumanPoint()
		{
			has__pbn__humanPoint = false;
		}

		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long avatarInfo
		{
			get{return __pbn__avatarInfo;}
			set{has__pbn__avatarInfo = true;__pbn__avatarInfo = value;}
		}
		
		public bool avatarInfoSpecified
		{
			get{return has__pbn__avatarInfo;}
		}
		
		public void ResetavatarInfo()
		{
			has__pbn__avatarInfo = false;
		}

		private bool has__pbn__energy;
		private int __pbn__energy;
		public int energy
		{
			get{return __pbn__energy;}
			set{has__pbn__energy = true;__pbn__energy = value;}
		}
		
		public bool energySpecified
		{
			get{return has__pbn__energy;}
		}
		
		public void Resetenergy()
		{
			has__pbn__energy = false;
		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		// Tag 8 is field 1 as a varint. Every tag in this method is the field number times 8 plus
		// the wire type, with 2 for strings and 0 for integers.
		writer.WriteTag(8);
		writer.WriteInt64(this.leagueId);

		writer.WriteTag(18);
		writer.WriteString(this.name ?? "");

		writer.WriteTag(24);
		writer.WriteInt32(this.banner);

		writer.WriteTag(32);
		writer.WriteInt32(this.bannerBackgroud);

		writer.WriteTag(40);
		writer.WriteInt32(this.point);

		// Presence follows the value, not humanIdSpecified. A humanId of 0 is omitted and decodes
		// as unspecified.
		if (humanId != 0)
		{
		writer.WriteTag(48);
		writer.WriteInt64(this.humanId);

		}
		// Through the getter, null and empty both count as absent and are not written.
		if (humanName != "")
		{
		writer.WriteTag(58);
		// Tag 58 is field 7 as a string (7<<3|2 = 58).
		writer.WriteString(this.humanName ?? "");

		}
		if (imageId != 0)
		{
		writer.WriteTag(64);
		writer.WriteInt32(this.imageId);

		}
		if (medal != 0)
		{
		writer.WriteTag(72);
		writer.WriteInt32(this.medal);

		}
		if (level != 0)
		{
		writer.WriteTag(80);
		writer.WriteInt32(this.level);

		}
		if (humanPoint != 0)
		{
		writer.WriteTag(88);
		writer.WriteInt32(this.humanPoint);

		}
		if (avatarInfo != 0)
		{
		writer.WriteTag(96);
		writer.WriteInt64(this.avatarInfo);

		}
		if (energy != 0)
		{
		writer.WriteTag(104);
		// Tag 104 is field 13 as a varint (13<<3|0).
		writer.WriteInt32(this.energy);

		}
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// The eight optional fields are not reset here. On a reused instance each keeps its
			// earlier value and flag unless its tag is read.
			leagueId = 0;
			name = "";
			banner = 0;
			bannerBackgroud = 0;
			point = 0;
			uint __ptag__;
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
					case 8:
					{
						leagueId = reader.ReadInt64();
						break;
					}
					
					case 18:
					{
						name = reader.ReadString();
						break;
					}
					
					case 24:
					{
						banner = reader.ReadInt32();
						break;
					}
					
					case 32:
					{
						bannerBackgroud = reader.ReadInt32();
						break;
					}
					
					case 40:
					{
						point = reader.ReadInt32();
						break;
					}
					
					case 48:
					{
						humanId = reader.ReadInt64();
						break;
					}
					
					case 58:
					{
						// Assigning through the setter marks humanName specified even when the
						// string read is empty.
						humanName = reader.ReadString();
						break;
					}
					
					case 64:
					{
						imageId = reader.ReadInt32();
						break;
					}
					
					case 72:
					{
						medal = reader.ReadInt32();
						break;
					}
					
					case 80:
					{
						level = reader.ReadInt32();
						break;
					}
					
					case 88:
					{
						humanPoint = reader.ReadInt32();
						break;
					}
					
					case 96:
					{
						avatarInfo = reader.ReadInt64();
						break;
					}
					
					case 104:
					{
						energy = reader.ReadInt32();
						break;
					}
					
					default:
						reader.SkipLastField();
						break;
				}
			}
			
		}
	}

}
