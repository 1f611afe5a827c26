/*
 * Holds one boss event entry for protobuf transfer: four fields that are always written, and three
 * optional ints, each paired with a has-flag. Encode writes fields in ascending tag order and
 * skips an optional field whose value is 0. Decode resets every field, then assigns fields by tag
 * until ReadTag returns 0 at end of input, skipping unknown tags.
 */
namespace HotMsg
{	
	public class DLeagueBossEvent: MessageBase
	{	
		
		/// <summary>
		/// Display form of name, passed through CommonUtil.FilterFontSizeTag. The raw name is what
		/// gets encoded.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public long humanId { get; set; }
		public string name { get; set; }
		public int damage { get; set; }
		public long logTime { get; set; }
		private bool has__pbn__imageId;
		private int __pbn__imageId;
		public int imageId
		{
			get{return __pbn__imageId;}
			// Setting any value, 0 included, marks the field specified.
			set{has__pbn__imageId = true;__pbn__imageId = value;}
		}
		
		public bool imageIdSpecified
		{
			get{return has__pbn__imageId;}
		}
		
		/// <summary>
		/// Clears only the flag. The stored value remains, so the getter still returns it and
		/// Encode still writes it when nonzero.
		/// </summary>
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

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		writer.WriteTag(8);
		writer.WriteInt64(this.humanId);

		writer.WriteTag(18);
		// A null name is sent as an empty string.
		writer.WriteString(this.name ?? "");

		writer.WriteTag(24);
		writer.WriteInt32(this.damage);

		writer.WriteTag(32);
		writer.WriteInt64(this.logTime);

		// Presence on the wire follows the value, not imageIdSpecified. An imageId set to 0 is
		// omitted, so the receiver reads it as unspecified.
		if (imageId != 0)
		{
		writer.WriteTag(40);
		writer.WriteInt32(this.imageId);

		}
		if (medal != 0)
		{
		writer.WriteTag(48);
		writer.WriteInt32(this.medal);

		}
		if (avatarInfo != 0)
		{
		writer.WriteTag(56);
		writer.WriteInt64(this.avatarInfo);

		}
		}
		
		
		 
		 
		/// <summary>
		/// All fields are reset; the three optional fields read as zero and unspecified when they
		/// are absent from the input.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			humanId = 0;
			name = "";
			damage = 0;
			logTime = 0;
			__pbn__imageId = 0; has__pbn__imageId = false;
			__pbn__medal = 0; has__pbn__medal = false;
			__pbn__avatarInfo = 0; has__pbn__avatarInfo = false;
			uint __ptag__;
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
					// Tag 8 is field 1 as a varint (1<<3|0). Each case label is the field number
					// times 8 plus the wire type, for example 18 = 2<<3|2 for the name string.
					case 8:
					{
						humanId = reader.ReadInt64();
						break;
					}
					
					case 18:
					{
						name = reader.ReadString();
						break;
					}
					
					case 24:
					{
						damage = reader.ReadInt32();
						break;
					}
					
					case 32:
					{
						logTime = reader.ReadInt64();
						break;
					}
					
					case 40:
					{
						imageId = reader.ReadInt32();
						break;
					}
					
					case 48:
					{
						medal = reader.ReadInt32();
						break;
					}
					
					case 56:
					{
						avatarInfo = reader.ReadInt64();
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
