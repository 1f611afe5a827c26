/*
 * Request 5049 sending one building id as protobuf varint field 1, with Decode resetting the id to
 * 0 first so a reused instance holds no stale value.
 */
using DG.Tweening;

///MSGID: 5049
///TAG:0

//请求领取工坊里的科研项目

namespace HotMsg
{
    public class CSCraftDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5049; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSCraftDrawResearchItem()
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
				 // Unrecognised tags, including field 1 sent with another wire type, are passed to
				 // SkipLastField.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
