/*
 * Delivers a single sessionId string as field 1; it is always written, with null sent as empty,
 * and it is reset to empty before decoding.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCSessionId:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1105;}
		}
		
		public string sessionId {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  // 10 is field 1 with wire type 2, length-delimited.
		  writer.WriteTag(10);
		  writer.WriteString(sessionId ?? "");
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.sessionId = "";
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        this.sessionId = reader.ReadString();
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
