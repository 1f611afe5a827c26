/*
 * Message without fields; Encode is empty, and Decode consumes the input by skipping each field
 * until ReadTag returns 0.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCPushClientReload:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 198;}
		}
		
		public override void Encode(CodedOutputStream writer)
		{
		  
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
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
