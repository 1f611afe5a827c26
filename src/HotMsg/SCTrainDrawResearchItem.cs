/*
 * Reply 5048 with a success flag in field 1 and a trainSn in field 2. Encode always writes both,
 * and Decode resets them to false and 0, then reads them in any order.
 */
using DG.Tweening;

///MSGID: 5048
///TAG:0
///领取科研结果

namespace HotMsg
{
    public class SCTrainDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5048; }}
        public bool success {get; set;}
        public int trainSn {get; set;}
         #region INotifyPropertyChanged

		public SCTrainDrawResearchItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteBool(success);
			   // Tag 16 is field 2 as a varint; trainSn 9 is sent as 0x10 0x09.
			   writer.WriteTag(16);
			   writer.WriteInt32(trainSn);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			success = false;
            trainSn = 0;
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
						trainSn = reader.ReadInt32();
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
