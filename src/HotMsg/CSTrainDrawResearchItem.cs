/*
 * Request 5047 holding one building id as protobuf field 1, always written by Encode and read by
 * Decode with 0 when the field is missing.
 */
using DG.Tweening;

///MSGID: 5047
///TAG:0

//请求领取指挥所里的科研项目

namespace HotMsg
{
    public class CSTrainDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5047; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSTrainDrawResearchItem()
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
			// The loop runs until ReadTag returns 0 at end of input; a repeated field 1 overwrites
			// the earlier value.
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
