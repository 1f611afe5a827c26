/*
 * Carries the full tarot state under MessageID 2704: a nested DActivityTarot, a nested
 * DActivityTarotConf, a packed int list selectSns and an optional int64 adCdTime, as fields 1 to
 * 4. Encode writes each nested message only when it is non-null and adCdTime only when it is
 * non-zero, while the selectSns tag is always written. Decode clears only selectSns before
 * reading. tarot and tarotConf are replaced with fresh objects when their tags arrive, and
 * adCdTime is set through its property, which marks it specified.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCActivityTarotInit : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2704;
            }
        }
        /// <summary>
        /// 塔罗牌信息
        /// </summary>
        public DActivityTarot tarot { get; set; }
        /// <summary>
        /// 活动配置
        /// </summary>
        public DActivityTarotConf tarotConf { get; set; }
        /// <summary>
        /// 已选择序号
        /// </summary>
        public List<int> selectSns { get; set; } = new List<int>();
        /// <summary>
        /// Backing flag for adCdTimeSpecified. Any write to adCdTime raises it, including one from
        /// Decode, and only ResetadCdTime clears it.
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
        /// <summary>
        /// Clears only the flag; the stored value is kept and is still what the getter returns.
        /// </summary>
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
            if (tarotConf != null)
            {
                writer.WriteTag(18);

                writer.WriteMessage(msrw =>
                {
                    if (tarotConf != null)
                    {
                        tarotConf.Encode(msrw);
                    }
                });
            }
            // Tag 26 is field 3 packed (3*8 + 2); Decode also accepts the unpacked form, tag 24.
            writer.WriteTag(26);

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
            // The test is on the value, not on adCdTimeSpecified, so a specified 0 is left out and
            // a non-zero value is still written after a reset.
            if (adCdTime != 0L)
            {
                writer.WriteTag(32);
                writer.WriteInt64(adCdTime);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // selectSns is the only member reset here; tarot, tarotConf and adCdTime keep what
            // they held unless the input carries tag 10, 18 or 32.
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
                            // A new DActivityTarot is made for each tag 10, so a second occurrence
                            // replaces the first rather than merging into it.
                            tarot = new DActivityTarot();
                            tarot.Decode(msgr);
                        });
                    }
                    break;
                    case 18:
                    {
                        reader.ReadMessage(msgr =>
                        {                            
                            tarotConf = new DActivityTarotConf();
                            tarotConf.Decode(msgr);
                        });
                    }
                    break;
                    case 24:
                    {
                        reader.ReadRepeatedUnPacked(24, listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 26:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 32:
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
