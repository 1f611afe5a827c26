/*
 * Reply 5046 with a success flag, a building id, an item id and a quantity as protobuf fields 1 to
 * 4, in that order. Encode writes all four unconditionally, and Decode resets them to false and 0
 * and then assigns each field as its tag appears, in any order.
 */
using DG.Tweening;

///MSGID: 5046
///TAG:0
///领取设备结果

namespace HotMsg
{
    public class SCCraftDrawItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5046; }}
        public bool success {get; set;}
        public int buildingId {get; set;}
        public int itemId {get; set;}
        public int num {get; set;}
         #region INotifyPropertyChanged

		public SCCraftDrawItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   // Here field 1 is the bool, unlike the request messages, where field 1 is the
			   // building id.
			   writer.WriteTag(8);
			   writer.WriteBool(success);
			   writer.WriteTag(16);
			   writer.WriteInt32(buildingId);
			   writer.WriteTag(24);
			   writer.WriteInt32(itemId);
			   writer.WriteTag(32);
			   writer.WriteInt32(num);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			success = false;
            buildingId = 0;
            itemId = 0;
            num = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 8:
                    {
						success = reader.ReadBool();
                        break;
					}
                    case 16:
                    {
						buildingId = reader.ReadInt32();
                        break;
					}
                    case 24:
                    {
						itemId = reader.ReadInt32();
                        break;
					}
                    // Tag 32 is field 4 as a varint; num 10 arrives as 0x20 0x0A.
                    case 32:
                    {
						num = reader.ReadInt32();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
