/*
 * Message 5043 with a nested DCommonBuilding, iron and food collect amounts and a lastCollectTime
 * as protobuf fields 1 to 4, plus an optional lastPlayerCollectTime in field 5 that keeps a
 * presence flag. Encode writes the first four fields always and field 5 only when its value is
 * nonzero. Decode resets every value and the flag, then reads tags until the input ends, skipping
 * unknown ones.
 */
using DG.Tweening;

///MSGID: 5043
///TAG:0
//瞭望塔建筑生产数据
//tagTowerProduceSnap

namespace HotMsg
{
    public class SCBuildingWatchTower:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5043; }}
        public DCommonBuilding building {get; set;}
        public int collectIron {get; set;}
        public int collectFood {get; set;}
        public long lastCollectTime {get; set;}
        bool has__pbn__lastPlayerCollectTime;
        long __pbn__lastPlayerCollectTime;
        ///<summary>
        ///玩家领取资源时间。主要通知客户端，此刻有资源领取动画
        ///</summary>
        public long lastPlayerCollectTime
        {
            get{return __pbn__lastPlayerCollectTime;}
            set{has__pbn__lastPlayerCollectTime = true;__pbn__lastPlayerCollectTime = value;}
        }
        public bool lastPlayerCollectTimeSpecified
        {
            get{return has__pbn__lastPlayerCollectTime;}
        }
        public void ResetlastPlayerCollectTime( ){ has__pbn__lastPlayerCollectTime = false;}
         #region INotifyPropertyChanged

		public SCBuildingWatchTower()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
              // Tag 10 is field 1, length-delimited; when building is null the callback writes
              // nothing into the nested message.
              writer.WriteTag(10);
              writer.WriteMessage(msrw=> 
			  {
				  if (building != null) 
				  {
					  building.Encode(msrw);
				  }
			  });
              writer.WriteTag(16);
              writer.WriteInt32(collectIron);
              writer.WriteTag(24);
              writer.WriteInt32(collectFood);
              writer.WriteTag(32);
              writer.WriteInt64(lastCollectTime);
			// Tested by value, so a lastPlayerCollectTime of 0 is not written even when it was
			// set.
			if(lastPlayerCollectTime != 0)
			{
			   writer.WriteTag(40);
			  writer.WriteInt64(lastPlayerCollectTime);
			}
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// lastPlayerCollectTime is cleared here, so a reused instance reports it as specified
			// only when the current message carries it.
			building = null;
			// The backing field is assigned directly so this reset does not raise the presence
			// flag.
			__pbn__lastPlayerCollectTime = 0L;
			ResetlastPlayerCollectTime();
            collectIron = 0;
            collectFood = 0;
            lastCollectTime = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 10:
                    {
						   reader.ReadMessage(msgr=>
							{
								// Each field 1 occurrence builds a fresh DCommonBuilding, so the
								// last one read is kept.
								building = new DCommonBuilding();
								building.Decode(msgr);
							});
                        break;
					}
                    case 16:
                    {
						collectIron = reader.ReadInt32();
                        break;
					}
                    case 24:
                    {
						collectFood = reader.ReadInt32();
                        break;
					}
                    case 32:
                    {
						lastCollectTime = reader.ReadInt64();
                        break;
					}
                    case 40:
                    {
						// The setter raises the flag, which is how lastPlayerCollectTimeSpecified
						// becomes true for this decode.
						lastPlayerCollectTime = reader.ReadInt64();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
