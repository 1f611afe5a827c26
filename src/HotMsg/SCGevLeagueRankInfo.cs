/*
 * Holds the member rows for message ID 2752 as repeated protobuf field 1. Each DGveLeagueRankInfo
 * is encoded under its own tag 10 and decoded back into rankInfos in the order received.
 * CSGveLeagueRankInfo uses ID 2751.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGevLeagueRankInfo : MessageBase
	{
		public override int MessageID {
			get {
				return 2752;
			}
		}
		
		/// <summary>
		/// Initialized to an empty list, so Encode and Decode can use it without a null check
		/// unless a caller assigns null.
		/// </summary>
		public List<DGveLeagueRankInfo> rankInfos { get; set; } = new List<DGveLeagueRankInfo>();
		public override void Encode(CodedOutputStream writer)
        	{
        		for(int __i_ = 0; __i_ < this.rankInfos.Count; ++__i_)
		{
			var  itor = this.rankInfos[__i_];
			// Tag 10 is (1 << 3) | 2. It is written once per element, so three rows produce three
			// tag-10 frames.
			writer.WriteTag(10);
			writer.WriteMessage(msrw =>
			{
    				// A null entry still gets tag 10, but Encode is not called for it.
    				if (itor != null)
    				{
        				itor.Encode(msrw);
    				}
			});
		}
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Cleared first, so decoding into a reused instance doesn't append to rows from an
            	// earlier Decode.
            	this.rankInfos.Clear();
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 10:
						reader.ReadMessage(msgr =>
						{
							var vlist = new DGveLeagueRankInfo();
        						vlist.Decode(msgr);
							this.rankInfos.Add(vlist);
						});
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
