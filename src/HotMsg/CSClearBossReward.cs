/*
 * A field-less message with ID 1117; the empty Encode yields an empty body, and Decode discards
 * any field it meets, so extra data is tolerated.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class CSClearBossReward:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1117;}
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
