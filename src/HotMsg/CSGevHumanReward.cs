/*
 * Carries one int, humanTask, under message ID 2764 as protobuf field 1 (tag 8). SCGevHumanReward
 * uses ID 2765.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class CSGevHumanReward : MessageBase
	{
		public override int MessageID {
			get {
				return 2764;
			}
		}
		
		public int humanTask { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.humanTask);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.humanTask = default(int);
			uint t;
			// ReadTag returns 0 at the end of the input, which ends the loop. Fields may come in
			// any order, and a repeated tag 8 overwrites the earlier value.
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.humanTask = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
