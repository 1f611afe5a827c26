/*
 * Carries one task serial number under message ID 2760 as protobuf field 1 (tag 8).
 * SCGevDeleteHumanTask uses ID 2761.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGevDeleteHumanTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2760;
			}
		}
		
		public int taskSn { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.taskSn);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Reset before reading, so a missing field 1 yields 0.
            	this.taskSn = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.taskSn = reader.ReadInt32();
						break;
                       			// Any tag other than 8 is skipped instead of ending the loop, so
                       			// fields this type doesn't know are ignored.
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
