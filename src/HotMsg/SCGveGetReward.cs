/*
 * Returns a single int, currentLevel, under message ID 2756 as protobuf field 1 (tag 8).
 * CSGveGetReward uses ID 2755 and carries no fields.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGveGetReward : MessageBase
	{
		public override int MessageID {
			get {
				return 2756;
			}
		}
		
		public int currentLevel { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		// Written unconditionally, so a level of 0 is still sent as tag 8 followed by a
        		// zero byte.
        		writer.WriteTag(8);
		writer.WriteInt32(this.currentLevel);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Reset so an input without field 1 gives 0.
            	this.currentLevel = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.currentLevel = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
