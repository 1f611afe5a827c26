/*
 * Describes one summon state under identifier 1318: sn, status, startTime, endTime, progress and a
 * goodsRecord list. The five scalars are fields 1 to 5, with the two times written as 64-bit
 * varints, and the list is packed field 6. Decode clears every field first, then accepts the list
 * in packed or unpacked form.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCGemSummonInit : MessageBase
    {
        public override int MessageID { get { return 1318; } }

        /// <summary>
        /// sn
        /// </summary>
        public int sn { get; set; }

        /// <summary>
        /// 0:进行中,1:已结束
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public long startTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public long endTime { get; set; }

        /// <summary>
        /// 当前大奖的计数状态
        /// </summary>
        public int progress { get; set; }

        /// <summary>
        /// 已抽中的goodsSn,下标固定20位,0代表占位符（如果是付费钻石抽取，下标位0）
        /// </summary>
        public List<int> goodsRecord { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);

            writer.WriteTag(16);
            writer.WriteInt32(this.status);

            writer.WriteTag(24);
            // Tags 24 and 32 are fields 3 and 4, and WriteInt64 keeps the full 64-bit range for
            // the times.
            writer.WriteInt64(this.startTime);

            writer.WriteTag(32);
            writer.WriteInt64(this.endTime);

            // Tag 40 is (5 << 3) | 0, which is field 5 as a varint.
            writer.WriteTag(40);
            writer.WriteInt32(this.progress);

            // Tag 50 is (6 << 3) | 2. The comment on goodsRecord describes 20 slots, but Encode
            // neither pads nor truncates, so the number of entries written is exactly
            // goodsRecord.Count.
            writer.WriteTag(50);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in goodsRecord)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.status = 0;
            this.startTime = 0;
            this.endTime = 0;
            this.progress = 0;
            // Cleared in place, so entries never build up across decodes into one instance.
            goodsRecord.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.status = reader.ReadInt32();
                        break;
                    case 24:
                        this.startTime = reader.ReadInt64();
                        break;
                    case 32:
                        this.endTime = reader.ReadInt64();
                        break;
                    case 40:
                        this.progress = reader.ReadInt32();
                        break;
                    // Tag 48 is (6 << 3) | 0, the unpacked form of field 6, and entries from both
                    // forms are appended in arrival order.
                    case 48:
                        reader.ReadRepeatedUnPacked(48, listr =>
                        {
                            var key = listr.ReadInt32();
                            goodsRecord.Add(key);
                        });
                        break;
                    case 50:
                        reader.ReadRepeated(listr =>
                        {
                            var key = listr.ReadInt32();
                            goodsRecord.Add(key);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
