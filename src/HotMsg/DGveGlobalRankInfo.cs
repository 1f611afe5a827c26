/*
 * Holds one league's ranking entry: id, two names, score and two banner ints as protobuf fields 1
 * to 6. It is used for each entry of SCGveGlobalRankInfo.rankInfos and for its myLeagueRankInfo.
 * Every field is written on each Encode, including zeros and empty strings.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class DGveGlobalRankInfo : MessageBase
	{
		public long leagueId { get; set; }
		public string leagueName { get; set; }
		public string masterName { get; set; }
		public long score { get; set; }
		public int banner { get; set; }
		public int bannerBackgroud { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt64(this.leagueId);
		writer.WriteTag(18);
		// Tag 18 is (2 << 3) | 2, a length-delimited field. A null name is written as an empty
		// string, so Decode gives "" rather than null.
		writer.WriteString(this.leagueName ?? "");
		writer.WriteTag(26);
		writer.WriteString(this.masterName ?? "");
		writer.WriteTag(32);
		writer.WriteInt64(this.score);
		writer.WriteTag(40);
		writer.WriteInt32(this.banner);
		writer.WriteTag(48);
		writer.WriteInt32(this.bannerBackgroud);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.leagueId = default(long);
			// The strings are reset to "" rather than null, so after Decode they are not null even
			// when fields 2 or 3 are absent.
			this.leagueName = "";
			this.masterName = "";
			this.score = default(long);
			this.banner = default(int);
			this.bannerBackgroud = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.leagueId = reader.ReadInt64();
						break;
					case 18:
						this.leagueName = reader.ReadString();
						break;
					case 26:
						this.masterName = reader.ReadString();
						break;
					case 32:
						this.score = reader.ReadInt64();
						break;
					case 40:
						this.banner = reader.ReadInt32();
						break;
					case 48:
						// The property keeps the spelling bannerBackgroud; renaming it changes the
						// public API, but the wire format depends only on tag 48.
						this.bannerBackgroud = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
