/*
 * Holds the global league ranking for message ID 2754. It consists of a repeated list of
 * DGveGlobalRankInfo entries (field 1), one entry for the caller's own league (field 2) and that
 * league's rank as a 64-bit value (field 3). CSGveGlobalRankInfo uses ID 2753. Decode resets all
 * three fields first, then appends list entries in arrival order.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGveGlobalRankInfo : MessageBase
	{
		public override int MessageID {
			get {
				return 2754;
			}
		}
		
		public List<DGveGlobalRankInfo> rankInfos { get; set; } = new List<DGveGlobalRankInfo>();
		public DGveGlobalRankInfo myLeagueRankInfo { get; set; }
		public long myLeagueRank { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		// Each entry is written under its own tag 10, so an empty list writes no field 1
        		// at all.
        		for(int __i_ = 0; __i_ < this.rankInfos.Count; ++__i_)
		{
			var  itor = this.rankInfos[__i_];
			writer.WriteTag(10);
			writer.WriteMessage(msrw =>
			{
    				if (itor != null)
    				{
        				itor.Encode(msrw);
    				}
			});
		}
		// Unlike the list entries, field 2 is written even when myLeagueRankInfo is null. In that
		// case Encode is not called and nothing is placed inside the frame.
		writer.WriteTag(18);
		writer.WriteMessage(msrw =>
    		{
        		if (this.myLeagueRankInfo != null)
        		{
            			this.myLeagueRankInfo.Encode(msrw);
        		}
		});
		// Tag 24 is (3 << 3) | 0, field 3 as a varint holding a 64-bit rank.
		writer.WriteTag(24);
		writer.WriteInt64(this.myLeagueRank);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.rankInfos.Clear();
			// Reset to null, so it stays null unless field 2 occurs in the input.
			this.myLeagueRankInfo = null;
			this.myLeagueRank = default(long);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 10:
						reader.ReadMessage(msgr =>
						{
							var vlist = new DGveGlobalRankInfo();
        						vlist.Decode(msgr);
							this.rankInfos.Add(vlist);
						});
						break;
					case 18:
						reader.ReadMessage(msgr =>
						{
							// A new instance is created for each field-2 frame, so a later
							// occurrence replaces an earlier one.
							this.myLeagueRankInfo = new DGveGlobalRankInfo();
        						this.myLeagueRankInfo.Decode(msgr);
						});
						break;
					case 24:
						this.myLeagueRank = reader.ReadInt64();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
