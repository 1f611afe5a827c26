/*
 * Carries repeated DBaninfo entries under field 1; Encode hands each entry's body to
 * DBaninfo.Encode inside a nested message, and Decode clears baninfos and adds one new DBaninfo
 * per tag 10 in arrival order.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCHumanBaninfoUpdate:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 190;}
		}
		
		public System.Collections.Generic.List<DBaninfo> baninfos{get;set;} = new System.Collections.Generic.List<DBaninfo>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  for(int i = 0; i < this.baninfos.Count; i++)
		  {
		    writer.WriteTag(10);
		    DBaninfo itor = this.baninfos[i];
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
		  // Without this clear, decoding into a reused message would append to the previous list;
		  // unknown tags fall through to SkipLastField.
		  this.baninfos.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        DBaninfo pbn__instance = null;
		        reader.ReadMessage(msgr =>
		        {
		          pbn__instance = new DBaninfo();
		          pbn__instance.Decode(msgr);
		        });
		        this.baninfos.Add(pbn__instance);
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
