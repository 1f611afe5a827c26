/*
 * Request 5061 with a building id and a count as protobuf fields 1 and 2. Encode writes both in
 * field order, and Decode resets both to 0 and then fills whichever fields appear, in any order.
 */
using DG.Tweening;

///MSGID: 5061
///TAG:0

//　修改可同时生产的数量

namespace HotMsg
{
    public class CSFurnaceChangeCount:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5061; }}
        public int buildingId {get; set;}
        public int count {get; set;}
         #region INotifyPropertyChanged

		public CSFurnaceChangeCount()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
			   // Tag 16 is field 2, varint (2 << 3 | 0); a count of 3 is sent as 0x10 0x03.
			   writer.WriteTag(16);
			   writer.WriteInt32(count);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			buildingId = 0;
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
						count = reader.ReadInt32();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
