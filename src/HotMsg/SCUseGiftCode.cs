/*
 * Message with an int errorCode, an optional string param with a was-set flag, and an optional
 * nested DDropInfo rewards; Encode always writes field 1, adds field 2 only for a non-empty param,
 * and adds field 3 only when rewards is not null.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCUseGiftCode:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 195;}
		}
		
		public int errorCode {get;set;}
		private bool has__pbn__param;
		private string __pbn__param;
		public string param
		{
		  get{return __pbn__param ?? "";}
		  set{has__pbn__param = true;__pbn__param = value;}
		}
		public bool paramSpecified
		{
		  get{return has__pbn__param;}
		}
		public void Resetparam()
		{
		  has__pbn__param = false;
		}
		public DDropInfo rewards {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(errorCode);
		  if(this.param != "")
		  {
		    writer.WriteTag(18);
		    writer.WriteString(this.param ?? "");
		  }
		  if(this.rewards != null)
		  {
		    // Tag 26 is field 3 with wire type 2, holding rewards as a nested message written by
		    // DDropInfo.Encode.
		    writer.WriteTag(26);
		    writer.WriteMessage(msrw=>
		    {
		      if(this.rewards != null)
		      {
		        this.rewards.Encode(msrw);
		      }
		    });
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
		        this.param = reader.ReadString();
		        break;;
		      }
		      case 26:
		      {
		        // Each tag 26 replaces rewards with a newly decoded DDropInfo, so if the field
		        // appears twice the last one wins.
		        reader.ReadMessage(msgr=>
		        {
		          this.rewards = new DDropInfo();
		          this.rewards.Decode(msgr);
		        });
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
