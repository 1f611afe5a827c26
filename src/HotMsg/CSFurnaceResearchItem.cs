/*
 * Request 5052 with a building id and a furnaceSn as protobuf fields 1 and 2; Encode writes both
 * unconditionally and Decode resets both to 0 before reading, so each absent field decodes as 0.
 */
using DG.Tweening;

///MSGID: 5052
///TAG:0

//　请求参与熔炉科研

namespace HotMsg
{
    public class CSFurnaceResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5052; }}
        public int buildingId {get; set;}
        public int furnaceSn {get; set;}
         #region INotifyPropertyChanged

		public CSFurnaceResearchItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
			   // Tag 16 is field 2 as a varint; furnaceSn 5 is written as 0x10 0x05.
			   writer.WriteTag(16);
			   writer.WriteInt32(furnaceSn);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			buildingId = 0;
            furnaceSn = 0;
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
				 // Other tags are skipped.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
