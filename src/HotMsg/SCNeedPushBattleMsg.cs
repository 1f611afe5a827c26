/*
 * Carries one optional battleToken string as field 1, with a flag recording whether the setter was
 * ever called; Encode writes the token only when it is not empty.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCNeedPushBattleMsg:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1112;}
		}
		
		private bool has__pbn__battleToken;
		private string __pbn__battleToken;
		public string battleToken
		{
		  // Reads never return null: an unset or null token comes back as empty.
		  get{return __pbn__battleToken ?? "";}
		  set{has__pbn__battleToken = true;__pbn__battleToken = value;}
		}
		public bool battleTokenSpecified
		{
		  get{return has__pbn__battleToken;}
		}
		/// <summary>
		/// Clears only the flag; the stored string is left in place and is still returned by the
		/// getter.
		/// </summary>
		public void ResetbattleToken()
		{
		  has__pbn__battleToken = false;
		}
		public override void Encode(CodedOutputStream writer)
		{
		  if(this.battleToken != "")
		  {
		    writer.WriteTag(10);
		    writer.WriteString(this.battleToken ?? "");
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        this.battleToken = reader.ReadString();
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
