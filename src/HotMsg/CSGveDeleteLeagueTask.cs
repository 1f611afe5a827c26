/*
 * Sends a task index and a task serial number under message ID 2758 as protobuf fields 1 and 2.
 * SCGveDeleteLeagueTask uses ID 2759.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGveDeleteLeagueTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2758;
			}
		}
		
		public int taskIndex { get; set; }
		public int taskSn { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.taskIndex);
		// Tag 16 is (2 << 3) | 0, field 2 as a varint. Both fields are always written, so a 0
		// still goes on the wire.
		writer.WriteTag(16);
		writer.WriteInt32(this.taskSn);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Both fields are reset, so any field absent from the input reads as 0.
            	this.taskIndex = default(int);
			this.taskSn = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.taskIndex = reader.ReadInt32();
						break;
					case 16:
						this.taskSn = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
