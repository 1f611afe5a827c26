/*
 * Request 5053 that carries only a building id, encoded as protobuf field 1 and decoded back with
 * 0 as the default.
 */
using DG.Tweening;

///MSGID: 5053
///TAG:0

//加速完成熔炉

namespace HotMsg
{
    public class CSCompleteFurnaceResearch:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5053; }}
        public int buildingId {get; set;}
         #region INotifyPropertyChanged

		public CSCompleteFurnaceResearch()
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
			// ReadTag returns 0 at the end of input, which ends the loop; if field 1 repeats, the
			// last value read is kept.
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
