/*
 * Carries a list of DGameSwitch entries, each sent under tag 10 as a nested message written by the
 * entry's own Encode; Decode empties the list, then builds and appends one DGameSwitch per tag 10.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCGameSwitchList:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1114;}
		}
		
		public System.Collections.Generic.List<DGameSwitch> switchs{get;set;} = new System.Collections.Generic.List<DGameSwitch>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  for(int i = 0; i < this.switchs.Count; i++)
		  {
		    writer.WriteTag(10);
		    DGameSwitch itor = this.switchs[i];
		    writer.WriteMessage(msrw=>
		    {
		      if(itor != null)
		      {
		        itor.Encode(msrw);
		      }
		    });
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.switchs.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        // Stays null until the ReadMessage callback runs, where a fresh DGameSwitch is
		        // created and filled from the nested reader.
		        DGameSwitch pbn__instance = null;
		        reader.ReadMessage(msgr =>
		        {
		          pbn__instance = new DGameSwitch();
		          pbn__instance.Decode(msgr);
		        });
		        this.switchs.Add(pbn__instance);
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
