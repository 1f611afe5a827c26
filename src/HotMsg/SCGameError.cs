/*
 * Carries an int errorCode and an optional errorMsg string that tracks whether it was ever set;
 * Encode always writes the code and writes the message only when it is non-empty.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCGameError:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1108;}
		}
		
		public int errorCode {get;set;}
		/// <summary>
		/// Set by the errorMsg setter and cleared only by ReseterrorMsg; it backs
		/// errorMsgSpecified.
		/// </summary>
		private bool has__pbn__errorMsg;
		private string __pbn__errorMsg;
		public string errorMsg
		{
		  get{return __pbn__errorMsg ?? "";}
		  set{has__pbn__errorMsg = true;__pbn__errorMsg = value;}
		}
		public bool errorMsgSpecified
		{
		  get{return has__pbn__errorMsg;}
		}
		public void ReseterrorMsg()
		{
		  has__pbn__errorMsg = false;
		}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(errorCode);
		  // The test is on the value, not the flag, so an assigned empty string is not sent.
		  if(this.errorMsg != "")
		  {
		    writer.WriteTag(18);
		    writer.WriteString(this.errorMsg ?? "");
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.errorCode = 0;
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
