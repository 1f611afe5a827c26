/*
 * Request 5060 holding one building id in protobuf field 1; Encode always emits the field and
 * Decode restores 0 when it is missing.
 */
using DG.Tweening;

///MSGID: 5060
///TAG:0

//　一键领取

namespace HotMsg
{
    public class CSFurnaceDrawEquipment:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5060; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSFurnaceDrawEquipment()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Reset before the loop so the property never keeps a value from an earlier decode of
			// this instance.
			buildingId = 0;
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
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
