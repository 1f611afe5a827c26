/*
 * Plain data record with three int fields and two long fields and no MessageID override. Encode
 * writes all five in field order 1 to 5, and Decode zeros them first, so missing ones read as 0.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class DHumanBuff:MessageBase
	{
		public int id {get;set;}
		public int type {get;set;}
		public int sn {get;set;}
		public long expireTime {get;set;}
		public long createTime {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  // Tags step by 8 because each is the field number times 8 plus wire type 0: 8, 16 and 24
		  // for the ints, 32 and 40 for the longs.
		  writer.WriteTag(8);
		  writer.WriteInt32(id);
		  writer.WriteTag(16);
		  writer.WriteInt32(type);
		  writer.WriteTag(24);
		  writer.WriteInt32(sn);
		  writer.WriteTag(32);
		  writer.WriteInt64(expireTime);
		  writer.WriteTag(40);
		  writer.WriteInt64(createTime);
		}
		
		public override void Decode(CodedInputStream reader)
		{
		  this.id = 0;
		  this.type = 0;
		  this.sn = 0;
		  this.expireTime = 0;
		  this.createTime = 0;
		  uint pbn__Tag;
		  while((pbn__Tag = reader.ReadTag()) != 0)
		  {
		    switch(pbn__Tag)
		    {
		      case 8:
		      {
		        this.id = reader.ReadInt32();
		        break;;
		      }
		      case 16:
		      {
		        this.type = reader.ReadInt32();
		        break;;
		      }
		      case 24:
		      {
		        this.sn = reader.ReadInt32();
		        break;;
		      }
		      case 32:
		      {
		        this.expireTime = reader.ReadInt64();
		        break;;
		      }
		      case 40:
		      {
		        this.createTime = reader.ReadInt64();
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
