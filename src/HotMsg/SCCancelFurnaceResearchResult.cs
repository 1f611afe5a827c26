/*
 * Reply 5055 with a building id and a success flag as protobuf fields 1 and 2. Encode always
 * writes both; Decode resets them to 0 and false, so a missing field reads as 0 or false.
 */
using DG.Tweening;

///MSGID: 5055
///TAG:0

//取消科研结果

namespace HotMsg
{
    public class SCCancelFurnaceResearchResult:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5055; }}
        public int buildingId {get; set;}
        public bool success {get; set;}
         #region INotifyPropertyChanged

		public SCCancelFurnaceResearchResult()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
			   // Tag 16 is field 2 as a varint; WriteBool sends true as 0x10 0x01 and false as
			   // 0x10 0x00.
			   writer.WriteTag(16);
			   writer.WriteBool(success);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			buildingId = 0;
            success = false;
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
						success = reader.ReadBool();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
