/*
 * Request 5054 holding one building id, sent as protobuf field 1. Encode always writes the field,
 * even when it is 0, and Decode first resets it to 0, so a stream without field 1 decodes to 0.
 */
using DG.Tweening;

///MSGID: 5054
///TAG:0

//取消科研聚集

namespace HotMsg
{
    public class CSCancelFurnaceResearch:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5054; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSCancelFurnaceResearch()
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
				 // Any tag other than 8 is skipped, so extra fields are ignored.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
