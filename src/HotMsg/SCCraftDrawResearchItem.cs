/*
 * Reply 5050 with a success flag in field 1 and a craftSn in field 2. Encode always writes both;
 * Decode resets them to false and 0 and reads them back in any order.
 */
using DG.Tweening;

///MSGID: 5050
///TAG:0

//领取科研结果

namespace HotMsg
{
    public class SCCraftDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5050; }}
        public bool success {get; set;}
        public int craftSn {get; set;}
         #region INotifyPropertyChanged

		public SCCraftDrawResearchItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   // Tag 8 is field 1 as a varint; a true success is sent as 0x08 0x01.
			   writer.WriteTag(8);
			   writer.WriteBool(success);
			   writer.WriteTag(16);
			   writer.WriteInt32(craftSn);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			success = false;
            craftSn = 0;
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
						craftSn = reader.ReadInt32();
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
