/*
 * Reply 5044 pairing a building id (field 1) with a success flag (field 2); both are written every
 * time and Decode defaults them to 0 and false before reading the stream.
 */
using DG.Tweening;

///MSGID: 5044
///TAG:0
///加速建造工人的结果

namespace HotMsg
{
    public class SCCompleteBuildingWorker:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5044; }}
        public int buildingId {get; set;}
        public bool success {get; set;}
         #region INotifyPropertyChanged

		public SCCompleteBuildingWorker()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt32(buildingId);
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
                    // ReadBool treats any nonzero varint as true, so only a 0 value yields false.
                    case 16:
                    {
						success = reader.ReadBool();
                        break;
					}
				 // Tags other than 8 and 16 are skipped.
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
