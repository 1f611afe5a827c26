/*
 * Message ID 2753 has no fields. Encode writes nothing, and Decode skips every field.
 * SCGveGlobalRankInfo uses ID 2754.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGveGlobalRankInfo : MessageBase
	{
		public override int MessageID {
			get {
				return 2753;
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
                       			// Only the default branch exists, so every tag is skipped until
                       			// ReadTag returns 0.
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
