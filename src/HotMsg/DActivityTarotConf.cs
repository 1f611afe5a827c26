/*
 * Holds the tarot activity configuration nested in SCActivityTarotInit. It has six scalar fields
 * (sn, tarotSn, two int64 times, flopCount, totalGear) as fields 1 to 6, then three lists of
 * nested messages as fields 7, 8 and 9. Encode writes the scalars every time, zeros included. It
 * then writes each list element as its own tagged, length-delimited sub-message, encoded by that
 * element's own Encode. Decode clears everything and builds a new sub-object for each element tag,
 * handing the nested reader to that type's Decode.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class DActivityTarotConf : MessageBase
	{
        /// <summary>
        /// 活动序号
        /// </summary>
        public int sn { get; set; }
        /// <summary>
        /// 塔罗牌玩法具体序号
        /// </summary>
        public int tarotSn { get; set; }
        /// <summary>
        /// 开始时间戳
        /// </summary>
        public long startTime { get; set; }
        /// <summary>
        /// 结束时间戳
        /// </summary>
        public long endTime { get; set; }
        /// <summary>
        /// 每日翻牌次数
        /// </summary>
        public int flopCount { get; set; }
        /// <summary>
        /// 当日总档位
        /// </summary>
        public int totalGear { get; set; }
        /// <summary>
        /// Field 7 of the encoding. Each element is written with its own tag 58, not as one packed
        /// block, since messages cannot be packed.
        /// </summary>
        public List<DActivityTarotRewardPoolConf> poolConfs { get; set; } = new List<DActivityTarotRewardPoolConf>();
        /// <summary>
        /// Field 8, tag 66, with one tag per element.
        /// </summary>
        public List<DActiveFlopConf> flopConf { get; set; } = new List<DActiveFlopConf>();
        /// <summary>
        /// Field 9, tag 74 (9*8 + 2).
        /// </summary>
        public List<DActiveDiamondTaskConf> diamondTaskConf { get; set; } = new List<DActiveDiamondTaskConf>();
        public override void Encode(CodedOutputStream writer)
        {
            // Tags 8 to 48 step by 8 because each scalar is field n with the varint wire type:
            // n*8.
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            writer.WriteTag(16);
            writer.WriteInt32(tarotSn);
            writer.WriteTag(24);
            writer.WriteInt64(startTime);
            writer.WriteTag(32);
            writer.WriteInt64(endTime);
            writer.WriteTag(40);
            writer.WriteInt32(flopCount);
            writer.WriteTag(48);
            writer.WriteInt32(totalGear);
            // One tag per element: a list of three pool configs produces three separate tag-58
            // records, and an empty list writes nothing, unlike the packed int lists of
            // DActivityTarot.
            for (int i = 0; i < poolConfs.Count; ++i)
            {
                writer.WriteTag(58);
                
                var mi__ = poolConfs[i];
                writer.WriteMessage(msrw =>
                {
                    // For a null element, tag 58 has already been written, so the record is still
                    // emitted with nothing encoded inside it.
                    if (mi__ != null)
                    {
                        mi__.Encode(msrw);
                    }
                });
            }
            for (int i = 0; i < flopConf.Count; ++i)
            {
                writer.WriteTag(66);
                
                var mi__ = flopConf[i];
                writer.WriteMessage(msrw =>
                {
                    if (mi__ != null)
                    {
                        mi__.Encode(msrw);
                    }
                });
            }
            for (int i = 0; i < diamondTaskConf.Count; ++i)
            {
                writer.WriteTag(74);
                
                var mi__ = diamondTaskConf[i];
                writer.WriteMessage(msrw =>
                {
                    if (mi__ != null)
                    {
                        mi__.Encode(msrw);
                    }
                });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // All scalars and lists are reset first, so nested elements from an earlier Decode are
            // dropped along with the list contents.
            sn = 0;
            tarotSn = 0;
            startTime = 0L;
            endTime = 0L;
            flopCount = 0;
            totalGear = 0;
            poolConfs.Clear();
            flopConf.Clear();
            diamondTaskConf.Clear();
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.sn = reader.ReadInt32();
                    }
                    break;
                    case 16:
                    {
                        this.tarotSn = reader.ReadInt32();
                    }
                    break;
                    case 24:
                    {
                        this.startTime = reader.ReadInt64();
                    }
                    break;
                    case 32:
                    {
                        this.endTime = reader.ReadInt64();
                    }
                    break;
                    case 40:
                    {
                        this.flopCount = reader.ReadInt32();
                    }
                    break;
                    case 48:
                    {
                        this.totalGear = reader.ReadInt32();
                    }
                    break;
                    case 58:
                    {
                        // mo__ is assigned inside the ReadMessage callback, whose reader argument
                        // drives the nested Decode, and is added to the list after the callback
                        // returns. Tags 66 and 74 use the same pattern.
                        DActivityTarotRewardPoolConf mo__ = null;                        
                        reader.ReadMessage(msgr =>
                        {                            
                            mo__ = new DActivityTarotRewardPoolConf();
                            mo__.Decode(msgr);
                        });
                        this.poolConfs.Add(mo__);
                    }
                    break;
                    case 66:
                    {
                        DActiveFlopConf mo__ = null;                        
                        reader.ReadMessage(msgr =>
                        {                            
                            mo__ = new DActiveFlopConf();
                            mo__.Decode(msgr);
                        });
                        this.flopConf.Add(mo__);
                    }
                    break;
                    case 74:
                    {
                        DActiveDiamondTaskConf mo__ = null;                        
                        reader.ReadMessage(msgr =>
                        {                            
                            mo__ = new DActiveDiamondTaskConf();
                            mo__.Decode(msgr);
                        });
                        this.diamondTaskConf.Add(mo__);
                    }
                    break;
                    // Any tag other than the nine listed is skipped.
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
