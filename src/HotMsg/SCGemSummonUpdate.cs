/*
 * Carries progress and the goodsRecord list under identifier 1319. These are the same two values
 * that SCGemSummonInit sends, but here they are fields 1 and 2. Encode writes the list packed, and
 * Decode accepts packed or unpacked entries.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCGemSummonUpdate : MessageBase
    {
        public override int MessageID { get { return 1319; } }

        /// <summary>
        /// 当前大奖的计数状态
        /// </summary>
        public int progress { get; set; }

        /// <summary>
        /// 已抽中的goodsSn,下标固定20位,0代表占位符
        /// </summary>
        public List<int> goodsRecord { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.progress);

            // Tag 18 is field 2, length-delimited. The list is written at its current length, with
            // no padding to the 20 slots its comment mentions.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in goodsRecord)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.progress = 0;
            // Cleared so that an update decoded into an existing instance replaces the record
            // rather than extending it.
            goodsRecord.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.progress = reader.ReadInt32();
                        break;
                    // Tag 16 is field 2 as unpacked varints.
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var key = listr.ReadInt32();
                            goodsRecord.Add(key);
                        });
                        break;
                    case 18:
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
