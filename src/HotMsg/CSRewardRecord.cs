/*
 * Field-less message; decoding loops over tags, discarding each through SkipLastField, and stops
 * when ReadTag returns 0, so a non-empty body is accepted but ignored.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class CSRewardRecord:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 191;}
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
