/*
 * Reply 5065 with a success flag and a furnaceSn as protobuf fields 1 and 2; both are always
 * written, and Decode resets them to false and 0 before reading so absent fields take those
 * values.
 */
using DG.Tweening;

///MSGID: 5065
///TAG:0
///领取科研结果

namespace HotMsg
{
    public class SCFurnaceDrawResearchItem:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5065; }}
        public bool success {get; set;}
        public int furnaceSn {get; set;}
         #region INotifyPropertyChanged

		public SCFurnaceDrawResearchItem()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteBool(success);
			   writer.WriteTag(16);
			   writer.WriteInt32(furnaceSn);
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			success = false;
            furnaceSn = 0;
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
						// If field 2 appears more than once, the last value read is kept.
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
