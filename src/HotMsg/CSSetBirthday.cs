/*
 * Carries a year integer and a birthday string; both are always written, and Decode resets them to
 * 0 and empty before reading, so absent fields keep those defaults.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class CSSetBirthday:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 203;}
		}
		
		public int year {get;set;}
		public string birthday {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(year);
		  // Tag 18 is field 2 with the length-delimited wire type; a null birthday is sent as an
		  // empty string.
		  writer.WriteTag(18);
		  writer.WriteString(birthday ?? "");
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.year = 0;
		  this.birthday = "";
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.year = reader.ReadInt32();
		        break;;
		      }
		      case 18:
		      {
		        this.birthday = reader.ReadString();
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
