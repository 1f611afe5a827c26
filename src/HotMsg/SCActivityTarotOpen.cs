/*
 * Carries a result under MessageID 2711: int ret as field 1, an optional nested DDropInfo as field
 * 2, and two int32 values, openSn and pos, as fields 3 and 4, each with a Specified flag and a
 * Reset method. Encode always writes ret, writes dropInfo only when it is non-null, and writes
 * openSn and pos only when they are non-zero. Decode resets only ret; dropInfo, openSn and pos
 * change only when their tags 18, 24 and 32 are read.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCActivityTarotOpen : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2711;
            }
        }
        /// <summary>
        /// 原因
        /// </summary>
        public int ret { get; set; }
        /// <summary>
        /// 掉落信息
        /// </summary>
        public DDropInfo dropInfo { get; set; }
        /// <summary>
        /// Flag behind openSnSpecified. The setter raises it on every assignment, including
        /// Decode's, and only ResetopenSn lowers it.
        /// </summary>
        bool has__pbn__openSn;
        int __pbn__openSn;
        /// <summary>
        /// 打开序号
        /// </summary>
        public int openSn
        {
            get
            {
                return __pbn__openSn;
            }
            set
            {
                has__pbn__openSn = true;
                __pbn__openSn = value;
            }
        }
        public bool openSnSpecified
        {
            get
            {
                return this.has__pbn__openSn;
            }
        }
        public void ResetopenSn()
        {
            has__pbn__openSn = false;
        }

        /// <summary>
        /// Same pattern as openSn: assigning pos raises has__pbn__pos, and Resetpos lowers the flag
        /// without touching the stored value.
        /// </summary>
        bool has__pbn__pos;
        int __pbn__pos;
        public int pos
        {
            get
            {
                return __pbn__pos;
            }
            set
            {
                has__pbn__pos = true;
                __pbn__pos = value;
            }
        }
        public bool posSpecified
        {
            get
            {
                return this.has__pbn__pos;
            }
        }
        public void Resetpos()
        {
            has__pbn__pos = false;
        }    
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(ret);
            if (dropInfo != null)
            {
                writer.WriteTag(18);

                writer.WriteMessage(msrw =>
                {
                    if (dropInfo != null)
                    {
                        dropInfo.Encode(msrw);
                    }
                });
            }
            // Encode checks openSn != 0, not openSnSpecified. So assigning 0 marks the field
            // specified but leaves out tag 24, and a fresh object decoding the result would report
            // openSnSpecified as false.
            if (openSn != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(openSn);
            }
            if (pos != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(pos);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            ret = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.ret = reader.ReadInt32();
                    }
                    break;
                    case 18:
                    {
                        // dropInfo is rebuilt as a new DDropInfo each time tag 18 is read, then
                        // decoded from the nested reader.
                        reader.ReadMessage(msgr =>
                        {                            
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
                    }
                    break;
                    case 24:
                    {
                        this.openSn = reader.ReadInt32();
                    }
                    break;
                    case 32:
                    {
                        this.pos = reader.ReadInt32();
                    }
                    break;
                    default:
                    {
                        reader.SkipLastField();
                    }
                    break;
                }
            }
        }
    }
}
