/*
 * Carries errorCode, two optional ints adType and changeEnergy that track whether they were set,
 * and an optional nested DDropInfo dropInfo. Encode always writes errorCode but skips adType and
 * changeEnergy when they are 0 and skips dropInfo when it is null; Decode fills whichever fields
 * arrive, routing the ints through their setters so their Specified flags turn on.
 */
using Google.Protobuf;
namespace HotMsg 
{
	public class SCWatchAdverReward:MessageBase
	{
		
		public override int MessageID
		{
		  get{return 188;}
		}
		
		public int errorCode {get;set;}
		private bool has__pbn__adType;
		private int __pbn__adType;
		public int adType
		{
		  get{return __pbn__adType;}
		  set{has__pbn__adType = true;__pbn__adType = value;}
		}
		public bool adTypeSpecified
		{
		  get{return has__pbn__adType;}
		}
		public void ResetadType()
		{
		  has__pbn__adType = false;
		}
		/// <summary>
		/// Same pattern as adType: the setter raises the flag, and ResetchangeEnergy lowers it
		/// without touching the value.
		/// </summary>
		private bool has__pbn__changeEnergy;
		private int __pbn__changeEnergy;
		public int changeEnergy
		{
		  get{return __pbn__changeEnergy;}
		  set{has__pbn__changeEnergy = true;__pbn__changeEnergy = value;}
		}
		public bool changeEnergySpecified
		{
		  get{return has__pbn__changeEnergy;}
		}
		public void ResetchangeEnergy()
		{
		  has__pbn__changeEnergy = false;
		}
		public DDropInfo dropInfo {get;set;}
		public override void Encode(CodedOutputStream writer)
		{
		  writer.WriteTag(8);
		  writer.WriteInt32(errorCode);
		  // Zero means omitted, so a set 0 is not sent; the field tags run 16 for adType, 24 for
		  // changeEnergy and 34 for dropInfo.
		  if(this.adType != 0)
		  {
		    writer.WriteTag(16);
		    writer.WriteInt32(this.adType);
		  }
		  if(this.changeEnergy != 0)
		  {
		    writer.WriteTag(24);
		    writer.WriteInt32(this.changeEnergy);
		  }
		  if(this.dropInfo != null)
		  {
		    writer.WriteTag(34);
		    writer.WriteMessage(msrw=>
		    {
		      if(this.dropInfo != null)
		      {
		        this.dropInfo.Encode(msrw);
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
		      case 16:
		      {
		        this.adType = reader.ReadInt32();
		        break;;
		      }
		      case 24:
		      {
		        this.changeEnergy = reader.ReadInt32();
		        break;;
		      }
		      case 34:
		      {
		        // A fresh DDropInfo is built inside the callback and decoded from the nested
		        // reader, replacing any earlier one.
		        reader.ReadMessage(msgr=>
		        {
		          this.dropInfo = new DDropInfo();
		          this.dropInfo.Decode(msgr);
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
