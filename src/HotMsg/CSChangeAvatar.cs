/*
 * Request message with ID 126 that carries an int avatarSn as protobuf field 1 and a long
 * avatarInfo as field 2. Encode writes field 1 every time but writes field 2 only when avatarInfo
 * is nonzero. Decode reads tags until ReadTag returns 0 and skips any field it does not recognize.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class CSChangeAvatar : MessageBase
	{

		public override int MessageID {get{return 126;}}

		public int avatarSn {
			get;set;
		}
        /// <summary>
        /// avatarInfoSpecified reports whether avatarInfo was ever assigned, including by Decode;
        /// Encode ignores the flag and tests the value instead.
        /// </summary>
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
		public long avatarInfo {
			get{return __pbn__avatarInfo;}
			set{has__pbn__avatarInfo = true;
                __pbn__avatarInfo = value;}
		}
		public bool avatarInfoSpecified {
			get{return has__pbn__avatarInfo;}
		}
		public void ResetavatarInfo()
		{
			has__pbn__avatarInfo = false;
		}
		public override void Encode(CodedOutputStream writer)
		{          
                writer.WriteTag(8);
                writer.WriteInt32(avatarSn);
                if (avatarInfo != (long)0)
                {
                    writer.WriteTag(16);
                    writer.WriteInt64(avatarInfo);
                }
            
		}
		public override void Decode(CodedInputStream reader)
		{
    avatarSn = 0;
            uint tag;
		    while((tag = reader.ReadTag()) != 0)
			{

				switch(tag)
				{
                case 8:
                {
                avatarSn = reader.ReadInt32();
                continue;
                }
                case 16:
                {
                avatarInfo = reader.ReadInt64();
                continue;
                }
				}

			reader.SkipLastField();
			}
		}
	}
}
