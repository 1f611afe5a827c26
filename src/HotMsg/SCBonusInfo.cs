/*
 * Carries a list of DBonus records as repeated field 1; Encode writes each item as a nested
 * length-delimited message, and Decode appends one new DBonus per tag 10 after clearing the list.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCBonusInfo:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1102;}
		}
		
		public System.Collections.Generic.List<DBonus> infos{get;set;} = new System.Collections.Generic.List<DBonus>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  for(int i = 0; i < this.infos.Count; i++)
		  {
		    writer.WriteTag(10);
		    DBonus itor = this.infos[i];
		    // A null item still gets its tag; the callback then writes nothing for it.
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
		  // Clearing first keeps a reused instance from mixing old entries with decoded ones.
		  this.infos.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        DBonus pbn__instance = null;
		        reader.ReadMessage(msgr =>
		        {
		          pbn__instance = new DBonus();
		          pbn__instance.Decode(msgr);
		        });
		        this.infos.Add(pbn__instance);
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
