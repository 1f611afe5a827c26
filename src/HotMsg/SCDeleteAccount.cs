/*
 * Carries a single errorCode integer, always encoded as field 1 and reset to 0 before decoding, so
 * a missing field reads as 0.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCDeleteAccount:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 200;}
		}
		
		public int errorCode {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  // Tag 8 is field 1 as a varint; a zero code is still written.
		  writer.WriteTag(8);
		  writer.WriteInt32(errorCode);
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.errorCode = 0;
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.errorCode = reader.ReadInt32();
		        break;;
		      }
		      default:
		      {
		        reader.SkipLastField();
		        break;;
		      }
		    }
		  }
		}
	}
}
