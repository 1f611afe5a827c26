/*
 * Carries one league member for protobuf transfer: seven fields always written in field order 1 to
 * 7, plus avatarInfo at field 8. avatarInfo is optional with a has-flag and is written only when
 * nonzero. Decode resets the seven required fields, then assigns fields by tag until the input
 * ends, skipping unknown tags.
 */
namespace HotMsg
{	
	public class DLeagueMember: MessageBase
	{	
		
		/// <summary>
		/// Display form of name through CommonUtil.FilterFontSizeTag. The name itself is encoded
		/// raw, with null sent as empty.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public long humanId { get; set; }
		public string name { get; set; }
		public int imageId { get; set; }
		public int medal { get; set; }
		public int rank { get; set; }
		public int level { get; set; }
		public long joinTime { get; set; }
		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long avatarInfo
		{
			get{return __pbn__avatarInfo;}
			// Any assignment, zero included, marks avatarInfo specified.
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
		writer.WriteString(this.name ?? "");

		writer.WriteTag(24);
		writer.WriteInt32(this.imageId);

		writer.WriteTag(32);
		writer.WriteInt32(this.medal);

		writer.WriteTag(40);
		writer.WriteInt32(this.rank);

		writer.WriteTag(48);
		writer.WriteInt32(this.level);

		writer.WriteTag(56);
		writer.WriteInt64(this.joinTime);

		// Presence follows the value, not the flag, so an avatarInfo set to 0 is left out.
		if (avatarInfo != 0)
		{
		writer.WriteTag(64);
		writer.WriteInt64(this.avatarInfo);

		}
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// avatarInfo is not reset here. On a reused instance it keeps its earlier value and
			// flag unless tag 64 is read.
			humanId = 0;
			name = "";
			imageId = 0;
			medal = 0;
			rank = 0;
			level = 0;
			joinTime = 0;
			uint __ptag__;
			while((__ptag__ = reader.ReadTag()) != 0)
			{
				switch(__ptag__)
				{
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
						imageId = reader.ReadInt32();
						break;
					}
					
					case 32:
					{
						medal = reader.ReadInt32();
						break;
					}
					
					case 40:
					{
						rank = reader.ReadInt32();
						break;
					}
					
					case 48:
					{
						level = reader.ReadInt32();
						break;
					}
					
					case 56:
					{
						joinTime = reader.ReadInt64();
						break;
					}
					
					case 64:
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
