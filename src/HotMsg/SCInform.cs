/*
 * Message with an int channel, a string content and a long date as fields 1 to 3; all three are
 * always written and are reset to 0 or empty before decoding.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCInform:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1101;}
		}
		
		public int channel {get;set;}
		public string content {get;set;}
		public long date {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(channel);
		  writer.WriteTag(18);
		  writer.WriteString(content ?? "");
		  // 24 = field 3 << 3 | varint; the long is written with WriteInt64, so negative values
		  // still round-trip through ReadInt64.
		  writer.WriteTag(24);
		  writer.WriteInt64(date);
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.channel = 0;
		  this.content = "";
		  this.date = 0;
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.channel = reader.ReadInt32();
		        break;;
		      }
		      case 18:
		      {
		        this.content = reader.ReadString();
		        break;;
		      }
		      case 24:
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
