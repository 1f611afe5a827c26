/*
 * Carries a league join request for protobuf transfer: six fields always written at fields 1 to 6,
 * then medals and avatarInfo. These last two are optional with has-flags and are written only when
 * nonzero. Decode resets the six required fields, then reads by tag until the input ends, skipping
 * unknown tags.
 */
namespace HotMsg
{	
	public class DLeagueRequest: MessageBase
	{	
		
		/// <summary>
		/// Filtered display form of name. The raw name is what goes on the wire.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public long humanId { get; set; }
		public long requestTime { get; set; }
		public string requestContent { get; set; }
		public string name { get; set; }
		public int imageId { get; set; }
		public int level { get; set; }
		private bool has__pbn__medals;
		private int __pbn__medals;
		public int medals
		{
			get{return __pbn__medals;}
			// Setting any value, even 0, marks medals specified.
			set{has__pbn__medals = true;__pbn__medals = value;}
		}
		
		public bool medalsSpecified
		{
			get{return has__pbn__medals;}
		}
		
		/// <summary>
		/// Clears only the flag. The value stays, and Encode still writes it if nonzero.
		/// </summary>
		public void Resetmedals()
		{
			has__pbn__medals = false;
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

		// Tag 16 is field 2 as a varint (2<<3|0).
		writer.WriteTag(16);
		writer.WriteInt64(this.requestTime);

		writer.WriteTag(26);
		writer.WriteString(this.requestContent ?? "");

		writer.WriteTag(34);
		writer.WriteString(this.name ?? "");

		writer.WriteTag(40);
		writer.WriteInt32(this.imageId);

		writer.WriteTag(48);
		writer.WriteInt32(this.level);

		// Omitted when 0 regardless of medalsSpecified, so an explicit 0 decodes as unspecified.
		if (medals != 0)
		{
		writer.WriteTag(56);
		writer.WriteInt32(this.medals);

		}
		if (avatarInfo != 0)
		{
		writer.WriteTag(64);
		writer.WriteInt64(this.avatarInfo);

		}
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// medals and avatarInfo are not reset here. On reuse they keep earlier values unless
			// tag 56 or 64 arrives.
			humanId = 0;
			requestTime = 0;
			requestContent = "";
			name = "";
			imageId = 0;
			level = 0;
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
					
					case 16:
					{
						requestTime = reader.ReadInt64();
						break;
					}
					
					case 26:
					{
						requestContent = reader.ReadString();
						break;
					}
					
					case 34:
					{
						name = reader.ReadString();
						break;
					}
					
					case 40:
					{
						imageId = reader.ReadInt32();
						break;
					}
					
					case 48:
					{
						level = reader.ReadInt32();
						break;
					}
					
					case 56:
					{
						medals = reader.ReadInt32();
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
