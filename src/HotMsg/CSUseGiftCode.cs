/*
 * Sends one string, giftcode, as field 1; Decode starts it at empty, so a message without that
 * field decodes to an empty code.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class CSUseGiftCode:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 194;}
		}
		
		public string giftcode {get;set;}
		
		public override void Encode(CodedOutputStream writer)
		{
		  // 10 = field 1 << 3 | wire type 2; null is written as empty.
		  writer.WriteTag(10);
		  writer.WriteString(giftcode ?? "");
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.giftcode = "";
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        this.giftcode = reader.ReadString();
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
