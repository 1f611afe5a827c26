/*
 * Request 5057 carrying a building id, a furnaceSn and a count as protobuf fields 1, 2 and 3.
 * Encode always writes all three in field order; Decode zeroes them and then assigns each field it
 * meets, so missing fields stay 0.
 */
using DG.Tweening;

///MSGID: 5057
///TAG:0

//　添加未生产的设备

namespace HotMsg
{
    public class CSFurnaceFurnaceEquipment:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5057; }}
        public int buildingId {get; set;}
        public int furnaceSn {get; set;}
        public int count {get; set;}
         #region INotifyPropertyChanged

		public CSFurnaceFurnaceEquipment()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
			   writer.WriteTag(16);
			   writer.WriteInt32(furnaceSn);
			   // Tag 24 is field 3, varint (3 << 3 | 0); count 2 becomes 0x18 0x02.
			   writer.WriteTag(24);
			   writer.WriteInt32(count);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			buildingId = 0;
            furnaceSn = 0;
            count = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 8:
                    {
						buildingId = reader.ReadInt32();
                        break;
					}
                    case 16:
                    {
						furnaceSn = reader.ReadInt32();
                        break;
					}
                    case 24:
                    {
						count = reader.ReadInt32();
                        break;
					}
				 // Any other tag is skipped, leaving the values already read unchanged.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
