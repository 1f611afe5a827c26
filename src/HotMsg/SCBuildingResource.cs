/*
 * Message 5042 with a nested DCommonBuilding, a collect count and an optional lastCollectTime, as
 * protobuf fields 1, 2 and 4. The optional value uses a backing field plus a presence flag, which
 * the setter raises and ResetlastCollectTime lowers. Encode writes building and collect always and
 * lastCollectTime only when it is nonzero.
 */
using DG.Tweening;

///MSGID: 5042
///TAG:0

namespace HotMsg
{
    public class SCBuildingResource:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5042; }}
        public DCommonBuilding building {get; set;}
        public int collect {get; set;}
        bool has__pbn__lastCollectTime;
        long __pbn__lastCollectTime;
        public long lastCollectTime
        {
            get{return __pbn__lastCollectTime;}
            set{has__pbn__lastCollectTime = true;__pbn__lastCollectTime = value;}
        }
        public bool lastCollectTimeSpecified
        {
            get{return has__pbn__lastCollectTime;}
        }
        /// <summary>
        /// Clears only the flag; the stored value stays readable through lastCollectTime.
        /// </summary>
        public void ResetlastCollectTime( ){ has__pbn__lastCollectTime = false;}
         #region INotifyPropertyChanged

		public SCBuildingResource()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
              writer.WriteTag(10);
              writer.WriteMessage(msrw=> 
			  {
				  if (building != null) 
				  {
					  building.Encode(msrw);
				  }
			  });
              writer.WriteTag(16);
              writer.WriteInt32(collect);
			// Tag 32 is field 4 as a varint; Decode has no case for field 3, so a tag 24 would be
			// skipped.
			if(lastCollectTime != 0)
			{
			   writer.WriteTag(32);
			  writer.WriteInt64(lastCollectTime);
			}
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			building = null;
            collect = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 10:
                    {
						   reader.ReadMessage(msgr=>
							{
								building = new DCommonBuilding();
								building.Decode(msgr);
							});
                        break;
					}
                    case 16:
                    {
						collect = reader.ReadInt32();
                        break;
					}
                    case 32:
                    {
						// Assigning through the property sets the presence flag, so
						// lastCollectTimeSpecified becomes true once field 4 is read.
						lastCollectTime = reader.ReadInt64();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
