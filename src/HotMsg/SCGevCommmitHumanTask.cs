/*
 * Holds the outcome for message ID 2763: a bool result, an int resultCode and two scores, as
 * protobuf fields 1 to 4. CSGevCommmitHumanTask uses ID 2762. All four fields are written on every
 * Encode and reset to defaults before each Decode.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGevCommmitHumanTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2763;
			}
		}
		
		public bool result { get; set; }
		public int resultCode { get; set; }
		public int humanScore { get; set; }
		public int leagueScore { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		// WriteBool writes a one-byte varint, 1 for true and 0 for false, and false is still sent.
		writer.WriteBool(this.result);
		writer.WriteTag(16);
		writer.WriteInt32(this.resultCode);
		writer.WriteTag(24);
		writer.WriteInt32(this.humanScore);
		writer.WriteTag(32);
		writer.WriteInt32(this.leagueScore);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	// All fields are reset first, so a missing field 1 reads as false and missing ints
            	// as 0.
            	this.result = default(bool);
			this.resultCode = default(int);
			this.humanScore = default(int);
			this.leagueScore = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						// ReadBool treats any nonzero varint as true.
						this.result = reader.ReadBool();
						break;
					case 16:
						this.resultCode = reader.ReadInt32();
						break;
					case 24:
						this.humanScore = reader.ReadInt32();
						break;
					case 32:
						this.leagueScore = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
