/*
 * Message with an int errorCode and a string errorMsg as fields 1 and 2; unlike SCGameError, both
 * are always written here, even when the code is 0 or the message is empty.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCSetBirthday:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 204;}
		}
		
		public int errorCode {get;set;}
		public string errorMsg {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(errorCode);
		  writer.WriteTag(18);
		  writer.WriteString(errorMsg ?? "");
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  // Both are reset to defaults, so fields missing from the stream read as 0 and empty.
		  this.errorCode = 0;
		  this.errorMsg = "";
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
		      case 18:
		      {
		        this.errorMsg = reader.ReadString();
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
