/*
 * Holds an optional int resultCode with a was-set flag; Encode omits field 1 when the value is 0,
 * and Decode assigns through the setter, which also marks it specified.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCReconnectResult:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1106;}
		}
		
		private bool has__pbn__resultCode;
		private int __pbn__resultCode;
		public int resultCode
		{
		  get{return __pbn__resultCode;}
		  set{has__pbn__resultCode = true;__pbn__resultCode = value;}
		}
		public bool resultCodeSpecified
		{
		  get{return has__pbn__resultCode;}
		}
		public void ResetresultCode()
		{
		  has__pbn__resultCode = false;
		}
		public override void Encode(CodedOutputStream writer)
		{
		  // A code of 0 produces an empty body even if resultCodeSpecified is true, so decoding it
		  // into a fresh instance leaves the code unset.
		  if(this.resultCode != 0)
		  {
		    writer.WriteTag(8);
		    writer.WriteInt32(this.resultCode);
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.resultCode = reader.ReadInt32();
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
