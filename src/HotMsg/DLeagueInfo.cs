/*
 * Describes a league for protobuf transfer: thirteen scalar fields that are always written, the
 * repeated int field labels, and five optional fields at fields 15 to 19 that are written only
 * when non-default. Decode resets everything, including clearing labels, then fills fields by tag
 * until the input ends, skipping unknown tags. Optional values keep a specified flag raised by
 * their setters. The two optional bools instead use a single int holding -1, 0 or 1.
 */
using System.Collections.Generic;

namespace HotMsg
{	
	public class DLeagueInfo: MessageBase
	{	
		/// <summary>
		/// Field 13. Decode clears this list rather than replacing it, so references held elsewhere
		/// see the new contents.
		/// </summary>
		public List<int> labels { get; set; } = new List<int>();
		
		/// <summary>
		/// These four properties return the filtered display form via CommonUtil.FilterFontSizeTag.
		/// The lower-case properties hold the raw text that is encoded.
		/// </summary>
		public string Name { get { return CommonUtil.FilterFontSizeTag(this.name, false); } }
		public string Description { get { return CommonUtil.FilterFontSizeTag(this.description, false); } }
		public string LeagueNotice { get { return CommonUtil.FilterFontSizeTag(this.leagueNotice, false); } }
		public string LeaderName { get { return CommonUtil.FilterFontSizeTag(this.leaderName, false); } }
		public long leagueId { get; set; }
		public string name { get; set; }
		public string description { get; set; }
		public int banner { get; set; }
		public bool needRequest { get; set; }
		public int requiredTrophies { get; set; }
		public int language { get; set; }
		public long createTime { get; set; }
		public int memberAmount { get; set; }
		public string leaderName { get; set; }
		public long totalMedals { get; set; }
		public long titanScore { get; set; }
		public int bannerBackgroud { get; set; }
		private bool has__pbn__leagueNotice;
		private string __pbn__leagueNotice;
		public string leagueNotice
		{
			// Null reads as empty, so this getter never returns null.
			get{return __pbn__leagueNotice ?? "";}
			set{has__pbn__leagueNotice = true;__pbn__leagueNotice = value;}
		}
		
		public bool leagueNoticeSpecified
		{
			get{return has__pbn__leagueNotice;}
		}
		
		public void ResetleagueNotice()
		{
			has__pbn__leagueNotice = false;
		}

		 
		/// <summary>
		/// Tri-state store: -1 means unspecified, 0 means false and 1 means true. It starts at -1.
		/// </summary>
		private int __pbn__leagueNoticeForbid = -1;
		public bool leagueNoticeForbid
		{
			get{return  __pbn__leagueNoticeForbid == 1; }
			// Setting false stores 0, so the field becomes specified even though it reads false.
			set{ __pbn__leagueNoticeForbid = value ? 1:0; }
		}
		
		public bool leagueNoticeForbidSpecified
		{
			// Both 0 and 1 count as specified; only -1 does not.
			get{return __pbn__leagueNoticeForbid >= 0;}
		}
		
		public void ResetleagueNoticeForbid()
		{
			__pbn__leagueNoticeForbid = -1;
		}

		 
		private int __pbn__warOpen = -1;
		public bool warOpen
		{
			get{return  __pbn__warOpen == 1; }
			set{ __pbn__warOpen = value ? 1:0; }
		}
		
		public bool warOpenSpecified
		{
			get{return __pbn__warOpen >= 0;}
		}
		
		public void ResetwarOpen()
		{
			__pbn__warOpen = -1;
		}

		private bool has__pbn__warScore;
		private long __pbn__warScore;
		public long warScore
		{
			get{return __pbn__warScore;}
			set{has__pbn__warScore = true;__pbn__warScore = value;}
		}
		
		public bool warScoreSpecified
		{
			get{return has__pbn__warScore;}
		}
		
		public void ResetwarScore()
		{
			has__pbn__warScore = false;
		}

		private bool has__pbn__gveLevel;
		private int __pbn__gveLevel;
		public int gveLevel
		{
			get{return __pbn__gveLevel;}
			set{has__pbn__gveLevel = true;__pbn__gveLevel = value;}
		}
		
		public bool gveLevelSpecified
		{
			get{return has__pbn__gveLevel;}
		}
		
		public void ResetgveLevel()
		{
			has__pbn__gveLevel = false;
		}

		
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
		writer.WriteTag(8);
		writer.WriteInt64(this.leagueId);

		writer.WriteTag(18);
		writer.WriteString(this.name ?? "");

		// Tag 26 is field 3 as a string (3<<3|2). Every tag here is the field number times 8 plus
		// the wire type.
		writer.WriteTag(26);
		writer.WriteString(this.description ?? "");

		writer.WriteTag(32);
		writer.WriteInt32(this.banner);

		writer.WriteTag(40);
		writer.WriteBool(this.needRequest);

		writer.WriteTag(48);
		writer.WriteInt32(this.requiredTrophies);

		writer.WriteTag(56);
		writer.WriteInt32(this.language);

		writer.WriteTag(64);
		writer.WriteInt64(this.createTime);

		writer.WriteTag(72);
		writer.WriteInt32(this.memberAmount);

		writer.WriteTag(82);
		writer.WriteString(this.leaderName ?? "");

		writer.WriteTag(88);
		writer.WriteInt64(this.totalMedals);

		writer.WriteTag(96);
		writer.WriteInt64(this.titanScore);

			// Tag 106 is field 13 packed (13<<3|2 = 106). It is written even when labels is empty.
			writer.WriteTag(106);
			writer.WriteRepeated((listw)=> 
			{
				for(int i = 0; i < this.labels.Count; i++)
				{
					var _item = this.labels[i];
					listw.WriteInt32(_item);
				}
			}) ;



		writer.WriteTag(112);
		writer.WriteInt32(this.bannerBackgroud);

		// The comparison goes through the getter, so both a null and an empty notice are left off
		// the wire.
		if (leagueNotice != "")
		{
		writer.WriteTag(122);
		writer.WriteString(this.leagueNotice ?? "");

		}
		// Only true is written. False is stored as 0 and counts as specified, but it is omitted,
		// so it reads back as unspecified.
		if (leagueNoticeForbid != false)
		{
		// Tag 128 is field 16 as a varint (16<<3). From field 16 on, the tag itself takes two
		// varint bytes.
		writer.WriteTag(128);
		writer.WriteBool(this.leagueNoticeForbid);

		}
		if (warOpen != false)
		{
		writer.WriteTag(136);
		writer.WriteBool(this.warOpen);

		}
		if (warScore != 0)
		{
		writer.WriteTag(144);
		writer.WriteInt64(this.warScore);

		}
		if (gveLevel != 0)
		{
		writer.WriteTag(152);
		writer.WriteInt32(this.gveLevel);

		}
		}
		
		
		 
		 
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			leagueId = 0;
			name = "";
			description = "";
			banner = 0;
			needRequest = false;
			requiredTrophies = 0;
			language = 0;
			createTime = 0;
			memberAmount = 0;
			leaderName = "";
			totalMedals = 0;
			titanScore = 0;
			labels.Clear();
			bannerBackgroud = 0;
			// Clearing the backing string and the flag together makes leagueNotice read as empty
			// and unspecified until tag 122 arrives.
			__pbn__leagueNotice = null; ResetleagueNotice();
			// Both bools go back to -1, meaning unspecified.
			ResetleagueNoticeForbid(); ResetwarOpen();
			__pbn__warScore = 0; ResetwarScore();
			__pbn__gveLevel = 0; ResetgveLevel();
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
					
					case 26:
					{
						description = reader.ReadString();
						break;
					}
					
					case 32:
					{
						banner = reader.ReadInt32();
						break;
					}
					
					case 40:
					{
						needRequest = reader.ReadBool();
						break;
					}
					
					case 48:
					{
						requiredTrophies = reader.ReadInt32();
						break;
					}
					
					case 56:
					{
						language = reader.ReadInt32();
						break;
					}
					
					case 64:
					{
						createTime = reader.ReadInt64();
						break;
					}
					
					case 72:
					{
						memberAmount = reader.ReadInt32();
						break;
					}
					
					case 82:
					{
						leaderName = reader.ReadString();
						break;
					}
					
					case 88:
					{
						totalMedals = reader.ReadInt64();
						break;
					}
					
					case 96:
					{
						titanScore = reader.ReadInt64();
						break;
					}
					
					// Tag 104 is field 13 as a varint, the unpacked form. Both this case and the
					// packed case 106 append to labels.
					case 104:
					{
						reader.ReadRepeatedUnPacked(104, (listr)=> 
						{
							int _item = listr.ReadInt32();
							labels.Add(_item);
						}) ;

						break;
					}

					case 106:
						{
							reader.ReadRepeated((listr) =>
							{
								int _item = listr.ReadInt32();
								labels.Add(_item);
							});
							break;
						}



					case 112:
					{
						bannerBackgroud = reader.ReadInt32();
						break;
					}
					
					case 122:
					{
						leagueNotice = reader.ReadString();
						break;
					}
					
					case 128:
					{
						leagueNoticeForbid = reader.ReadBool();
						break;
					}
					
					case 136:
					{
						warOpen = reader.ReadBool();
						break;
					}
					
					case 144:
					{
						warScore = reader.ReadInt64();
						break;
					}
					
					case 152:
					{
						gveLevel = reader.ReadInt32();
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
