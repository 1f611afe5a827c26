/*
 * Holds the outcome for message ID 2761: a bool result (field 1) and an int resultCode (field 2).
 * CSGevDeleteHumanTask uses ID 2760. Both fields are always written.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGevDeleteHumanTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2761;
			}
		}
		
		public bool result { get; set; }
		public int resultCode { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteBool(this.result);
		writer.WriteTag(16);
		writer.WriteInt32(this.resultCode);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// Reset so that missing fields read as false and 0.
            	this.result = default(bool);
			this.resultCode = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.result = reader.ReadBool();
						break;
					case 16:
						this.resultCode = reader.ReadInt32();
						break;
                       			// Unknown tags are skipped, so extra fields in the input don't
                       			// stop decoding.
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
