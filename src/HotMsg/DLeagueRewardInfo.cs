/*
 * Holds a pair of ints, a reward level serial and a reward serial, as protobuf fields 1 and 2. It
 * has no MessageID override. Both fields are always written and are reset to 0 before Decode
 * reads.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class DLeagueRewardInfo : MessageBase
        {
		public int rewardLevelSn { get; set; }
		public int rewardSn { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.rewardLevelSn);
		writer.WriteTag(16);
		// Tag 16 is (2 << 3) | 0, field 2 as a varint.
		writer.WriteInt32(this.rewardSn);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Reset so that a missing field reads as 0 and not as a leftover value.
            	this.rewardLevelSn = default(int);
			this.rewardSn = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.rewardLevelSn = reader.ReadInt32();
						break;
					case 16:
						this.rewardSn = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
