/*
 * Serializes an integer operateType plus a repeated list of strings; Encode always writes field 1,
 * then one field 2 entry per list item, and Decode rebuilds both from the stream after resetting
 * them.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class CSGmCmd:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 1107;}
		}
		
		public int operateType {get;set;}
		public System.Collections.Generic.List<string> @params{get;set;} = new System.Collections.Generic.List<string>();
		
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(operateType);
		  // Each element gets its own tag 18 (field 2, length-delimited), so an empty list writes
		  // nothing and null items go out as empty strings.
		  for(int i = 0; i < this.@params.Count; i++)
		  {
		    writer.WriteTag(18);
		    string val__pbn = this.@params[i];
		    writer.WriteString(val__pbn ?? "");
		  }
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.operateType = 0;
		  this.@params.Clear();
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.operateType = reader.ReadInt32();
		        break;;
		      }
		      case 18:
		      {
		        string pbn__instance;
		        pbn__instance = reader.ReadString();
		        this.@params.Add(pbn__instance);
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
