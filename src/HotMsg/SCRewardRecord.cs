/*
 * Sends a list of DRewardRecord items as repeated field 1, each encoded as a nested
 * length-delimited message by its own Encode; Decode clears the list and appends one decoded item
 * per tag 10.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCRewardRecord:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 192;}
		}
		
		/// <summary>
		/// The property has the same name as its element type; C# picks the type in declarations
		/// and new expressions and picks the property after this.
		/// </summary>
		public System.Collections.Generic.List<DRewardRecord> DRewardRecord{get;set;} = new System.Collections.Generic.List<DRewardRecord>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  for(int i = 0; i < this.DRewardRecord.Count; i++)
		  {
		    writer.WriteTag(10);
		    DRewardRecord itor = this.DRewardRecord[i];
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
		  this.DRewardRecord.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 10:
		      {
		        DRewardRecord pbn__instance = null;
		        reader.ReadMessage(msgr =>
		        {
		          pbn__instance = new DRewardRecord();
		          pbn__instance.Decode(msgr);
		        });
		        this.DRewardRecord.Add(pbn__instance);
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
