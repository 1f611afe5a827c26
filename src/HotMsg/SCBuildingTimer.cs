/*
 * Message 5041 carrying a long id and leftTime as protobuf fields 1 and 2, plus two optional ints,
 * type and buildId, as fields 3 and 4. Each optional int keeps a backing value and a presence
 * flag: the setter raises the flag, the Specified property reports it and the Reset method lowers
 * it. Encode writes the two longs always and each optional value only when it is nonzero.
 */
using DG.Tweening;

///MSGID: 5041
///TAG:0

//timer到

namespace HotMsg
{
    public class SCBuildingTimer:MessageBase
    {
        //消息ID
        public override int MessageID { get { return 5041; }}
        public long id {get; set;}
        public long leftTime {get; set;}
        bool has__pbn__type;
        int __pbn__type;
        ///<summary>
        ///1队列 3资源田队列
        ///</summary>
        public int type
        {
            get{return __pbn__type;}
            set{has__pbn__type = true;__pbn__type = value;}
        }
        public bool typeSpecified
        {
            get{return has__pbn__type;}
        }
        /// <summary>
        /// Lowers the flag only; type still returns the last stored value.
        /// </summary>
        public void Resettype( ){ has__pbn__type = false;}
        
        bool has__pbn__buildId;
        int __pbn__buildId;
        ///<summary>
        ///建筑ID
        ///</summary>
        public int buildId
        {
            get{return __pbn__buildId;}
            set{has__pbn__buildId = true;__pbn__buildId = value;}
        }
        public bool buildIdSpecified
        {
            get{return has__pbn__buildId;}
        }
        public void ResetbuildId( ){ has__pbn__buildId = false;}
         #region INotifyPropertyChanged

		public SCBuildingTimer()
		{
		}
        #endregion
        #region Method

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			   writer.WriteTag(8);
			   writer.WriteInt64(id);
			   writer.WriteTag(16);
			   writer.WriteInt64(leftTime);
			// Tested by value, not by typeSpecified, so a type set to 0 is left off the wire.
			if(type != 0)
			{
			   writer.WriteTag(24);
			  writer.WriteInt32(type);
			}
			if(buildId != 0)
			{
			   writer.WriteTag(32);
			  writer.WriteInt32(buildId);
			}
		}
		//解析
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			id = 0L;
            leftTime = 0L;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
                    case 8:
                    {
						id = reader.ReadInt64();
                        break;
					}
                    case 16:
                    {
						leftTime = reader.ReadInt64();
                        break;
					}
                    case 24:
                    {
						// Going through the setter marks type as specified whenever field 3 is
						// present in the input.
						type = reader.ReadInt32();
                        break;
					}
                    case 32:
                    {
						buildId = reader.ReadInt32();
                        break;
					}
				 default: reader.SkipLastField(); break;
				
            	}
			}
		}
		#endregion
	}
}
