/*
 * Holds the tarot state carried inside SCActivityTarotInit and SCActivityTarotUpdate: two int64
 * values, five int32 values and two int lists, numbered as fields 1 to 9. Encode writes every
 * field in field order, zeros included, and writes each list as one packed length-delimited block.
 * Decode resets all nine fields, then reads tags in any order. Each list accepts both the packed
 * and the one-value-per-tag form and appends, so repeated blocks for the same list are joined.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class DActivityTarot : MessageBase
	{
        /// <summary>
        /// 当日结束时间戳
        /// </summary>
        public long dayEndTime { get; set; }
        /// <summary>
        /// 是否开始
        /// </summary>
        public int isStart { get; set; }
        /// <summary>
        /// 翻牌次数
        /// </summary>
        public int useFlopCount { get; set; }
        /// <summary>
        /// 当日消耗钥匙
        /// </summary>
        public int costKeys { get; set; }
        /// <summary>
        /// 当日获得钥匙
        /// </summary>
        public int gainKeys { get; set; }
        /// <summary>
        /// 当日获得钻石数量折合
        /// </summary>
        public long dayGainDiamond { get; set; }
        /// <summary>
        /// 已选择序号
        /// </summary>
        public List<int> selectSns { get; set; } = new List<int>();
        /// <summary>
        /// 打开的序号
        /// </summary>
        public List<int> openSns { get; set; } = new List<int>();
        /// <summary>
        /// 本轮广播的数量
        /// </summary>
        public int broadCount { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            // Tag 8 is field 1 with the varint wire type. That wire type serves both int32 and
            // int64, so the tag alone does not tell them apart; both sides must use the 64-bit
            // calls for dayEndTime and dayGainDiamond.
            writer.WriteInt64(dayEndTime);
            writer.WriteTag(16);
            writer.WriteInt32(isStart);
            writer.WriteTag(24);
            writer.WriteInt32(useFlopCount);
            writer.WriteTag(32);
            writer.WriteInt32(costKeys);
            writer.WriteTag(40);
            writer.WriteInt32(gainKeys);
            writer.WriteTag(48);
            writer.WriteInt64(dayGainDiamond);
            // Tag 58 is field 7 with wire type 2 (7*8 + 2 = 58). The selectSns block follows it
            // even when the list is empty.
            writer.WriteTag(58);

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
            // Tag 66 is field 8 packed (8*8 + 2), for openSns, written the same way as selectSns.
            writer.WriteTag(66);

            writer.WriteRepeated(listw =>
            {
                //  打包格式
                var length = this.openSns.Count;
                for (int i = 0; i < length; ++i)
                {
                    var mi__ = this.openSns[i];
                    listw.WriteInt32(mi__);
                }
            });
            // broadCount is field 9: 9*8 + 0 = 72.
            writer.WriteTag(72);
            writer.WriteInt32(broadCount);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Every field is reset before the loop, so a reused instance holds only what this
            // input carries. The lists are cleared rather than replaced, which keeps the same List
            // objects.
            dayEndTime = 0L;
            isStart = 0;
            useFlopCount = 0;
            costKeys = 0;
            gainKeys = 0;
            dayGainDiamond = 0L;
            selectSns.Clear();
            openSns.Clear();
            broadCount = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.dayEndTime = reader.ReadInt64();
                    }
                    break;
                    case 16:
                    {
                        this.isStart = reader.ReadInt32();
                    }
                    break;
                    case 24:
                    {
                        this.useFlopCount = reader.ReadInt32();
                    }
                    break;
                    case 32:
                    {
                        this.costKeys = reader.ReadInt32();
                    }
                    break;
                    case 40:
                    {
                        this.gainKeys = reader.ReadInt32();
                    }
                    break;
                    case 48:
                    {
                        this.dayGainDiamond = reader.ReadInt64();
                    }
                    break;
                    // Tag 56 is field 7 as a bare varint, the unpacked form of selectSns. Tag 58
                    // below is its packed form, and both append to the same list.
                    case 56:
                    {
                        reader.ReadRepeatedUnPacked(56, listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 58:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    // Tags 64 and 66 are the unpacked and packed forms of openSns, field 8,
                    // mirroring 56 and 58.
                    case 64:
                    {
                        reader.ReadRepeatedUnPacked(64, listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.openSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 66:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.openSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 72:
                    {
                        this.broadCount = reader.ReadInt32();
                    }
                    break;
                    // Unknown tags are skipped with SkipLastField, so the loop stays aligned on
                    // the next tag.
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
