/*
 * Sends a list of DAdinfo records as repeated field 1; each item is wrapped as a length-delimited
 * nested message, and decoding clears adinfo before appending one fresh DAdinfo per tag 10.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCHumanAdinfoUpdate:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 189;}
		}
		
		public System.Collections.Generic.List<DAdinfo> adinfo{get;set;} = new System.Collections.Generic.List<DAdinfo>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  for(int i = 0; i < this.adinfo.Count; i++)
		  {
		    writer.WriteTag(10);
		    DAdinfo itor = this.adinfo[i];
		    writer.WriteMessage(msrw=>
		    {
		      // A null entry writes no inner fields, though its tag 10 has already been emitted.
		      if(itor != null)
		      {
		        itor.Encode(msrw);
		      }
		    });
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.adinfo.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        DAdinfo pbn__instance = null;
		        reader.ReadMessage(msgr =>
		        {
		          pbn__instance = new DAdinfo();
		          pbn__instance.Decode(msgr);
		        });
		        // Entries are appended in stream order, so the list order matches the wire order.
		        this.adinfo.Add(pbn__instance);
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
