/*
 * Message with one long, date, sent as field 1 on every encode; Decode sets it to 0 first, so a
 * body without it yields 0.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCPing:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1110;}
		}
		
		public long date {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  // Tag 8 marks field 1 as a varint.
		  writer.WriteTag(8);
		  writer.WriteInt64(date);
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.date = 0;
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.date = reader.ReadInt64();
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
