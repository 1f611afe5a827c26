/*
 * Carries a tarot state change under MessageID 2705: a nested DActivityTarot as field 1, a packed
 * int list selectSns as field 2, and an optional int64 adCdTime as field 3 with a Specified flag.
 * Its layout matches SCActivityTarotInit without tarotConf, so the later field numbers shift down
 * by one: selectSns uses tags 18 and 16 here, and adCdTime uses tag 24. Encode omits tarot when it
 * is null and adCdTime when it is zero, but always writes the selectSns tag. Decode clears only
 * selectSns.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCActivityTarotUpdate : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2705;
            }
        }
        /// <summary>
        /// 塔罗牌信息
        /// </summary>
        public DActivityTarot tarot { get; set; }
        /// <summary>
        /// 已选择序号
        /// </summary>
        public List<int> selectSns { get; set; } = new List<int>();
        /// <summary>
        /// Raised by every assignment to adCdTime, including Decode's, and lowered only by
        /// ResetadCdTime, which keeps the stored value.
        /// </summary>
        bool has__pbn__adCdTime;
        long __pbn__adCdTime;
        /// <summary>
        /// 看广告 cd 时间戳 小于当前戳则可以看广告       
        /// </summary>
        public long adCdTime
        {
            get
            {
                return __pbn__adCdTime;
            }
            set
            {
                has__pbn__adCdTime = true;
                __pbn__adCdTime = value;
            }
        }
        public bool adCdTimeSpecified
        {
            get
            {
                return this.has__pbn__adCdTime;
            }
        }
        public void ResetadCdTime()
        {
            has__pbn__adCdTime = false;
        }    
        public override void Encode(CodedOutputStream writer)
        {
            if (tarot != null)
            {
                writer.WriteTag(10);

                writer.WriteMessage(msrw =>
                {
                    if (tarot != null)
                    {
                        tarot.Encode(msrw);
                    }
                });
            }
            // Tag 18 is field 2 packed (2*8 + 2), written even when selectSns is empty.
            writer.WriteTag(18);

            writer.WriteRepeated(listw =>
            {
                //  打包格式
                var length = this.selectSns.Count;
                for (int i = 0; i < length; ++i)
                {
                    var mi__ = this.selectSns[i];
                    listw.WriteInt32(mi__);
                }
            });
            // Whether the field is left out depends on the value alone: a non-zero adCdTime is
            // written even after ResetadCdTime.
            if (adCdTime != 0L)
            {
                writer.WriteTag(24);
                writer.WriteInt64(adCdTime);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            selectSns.Clear();
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 10:
                    {
                        reader.ReadMessage(msgr =>
                        {                            
                            // Each tag 10 creates a new DActivityTarot, whose own Decode resets
                            // all of its fields before reading.
                            tarot = new DActivityTarot();
                            tarot.Decode(msgr);
                        });
                    }
                    break;
                    // Tag 16 is field 2 as plain varints, the unpacked form of selectSns; values
                    // from both 16 and 18 append to the same list.
                    case 16:
                    {
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 18:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 24:
                    {
                        this.adCdTime = reader.ReadInt64();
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
