/*
 * Sends a task index and a task serial number under message ID 2757 as protobuf fields 1 and 2,
 * with the same layout as CSGveDeleteLeagueTask.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGveGetTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2757;
			}
		}
		
		public int taskIndex { get; set; }
		public int taskSn { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		// A negative taskIndex is sign-extended and written as a ten-byte varint, while values
		// from 0 to 127 take one byte. ReadInt32 restores either.
		writer.WriteInt32(this.taskIndex);
		writer.WriteTag(16);
		writer.WriteInt32(this.taskSn);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Reset so fields missing from the input come out as 0.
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
