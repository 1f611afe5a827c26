/*
 * Message 5056 with a building id and a furnaceSn as protobuf fields 1 and 2, both written
 * unconditionally by Encode and read back by Decode, which defaults each to 0 when it is missing.
 */
using DG.Tweening;

///MSGID: 5056
///TAG:0

//熔炉科研完成

namespace HotMsg
{
    public class SCFurnaceResearchComplete:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5056; }}
        public int buildingId {get; set;}
        public int furnaceSn {get; set;}
         #region INotifyPropertyChanged

		public SCFurnaceResearchComplete()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   // Tag 8 is field 1 as a varint (1 << 3 | 0); buildingId 300 becomes 0x08 0xAC 0x02.
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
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
				 // Unknown tags are skipped.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
