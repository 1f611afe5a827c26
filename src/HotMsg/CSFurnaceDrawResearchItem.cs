/*
 * Request 5064 that encodes a building id as protobuf varint field 1 and decodes it back, skipping
 * any other field.
 */
using DG.Tweening;

///MSGID: 5064
///TAG:0

//领取科研到工匠

namespace HotMsg
{
    public class CSFurnaceDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5064; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSFurnaceDrawResearchItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   // Written even for 0, so the field is always present; a negative id is sent by
			   // WriteInt32 as a ten-byte varint.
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
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
