/*
 * Request 5058 with a single building id as protobuf field 1; Encode writes it unconditionally and
 * Decode reads it back, defaulting to 0 when absent.
 */
using DG.Tweening;

///MSGID: 5058
///TAG:0

//　快速生产

namespace HotMsg
{
    public class CSCompleteFurnaceFurnaceEquipment:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5058; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSCompleteFurnaceFurnaceEquipment()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   // Tag 8 is field 1 with varint wire type (1 << 3 | 0); for buildingId 7 the bytes
			   // are 0x08 0x07.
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
