/*
 * Message ID 2755 has no fields. Encode writes nothing, and Decode skips whatever it finds.
 * SCGveGetReward uses ID 2756.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGveGetReward : MessageBase
	{
		public override int MessageID {
			get {
				return 2755;
			}
		}
		
		public override void Encode(CodedOutputStream writer)
        	{
        		
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       			// Every tag lands here, so any content in the input is consumed
                       			// and discarded.
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
