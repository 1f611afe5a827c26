/*
 * Has no fields, so the only data is its MessageID; Decode ignores any body by skipping each tag
 * it reads.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCKick:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1103;}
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
