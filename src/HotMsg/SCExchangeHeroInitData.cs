/*
 * Carries three integer counters and a list of hero sn values under identifier 1315. Encode writes
 * currProgress, currActive and stateCode as fields 1 to 3, and writes the list as packed field 4.
 * Decode resets everything, then fills fields by tag, and the list accepts both packed and
 * unpacked encodings. Per its comment stateCode is 0 or 1, but nothing here checks that range.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCExchangeHeroInitData : MessageBase
    {
        public override int MessageID { get { return 1315; } }

        /// <summary>
        /// 进度
        /// </summary>
        public int currProgress { get; set; }

        /// <summary>
        /// 活动值
        /// </summary>
        public int currActive { get; set; }

        /// <summary>
        /// 当前累充兑换状态0正常，1已完成
        /// </summary>
        public int stateCode { get; set; }

        /// <summary>
        /// 已兑换英雄sn
        /// </summary>
        public List<int> exchangedHeroSnList { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.currProgress);

            writer.WriteTag(16);
            writer.WriteInt32(this.currActive);

            // stateCode is written as a plain int32, so a value other than 0 or 1 passes through
            // unchanged.
            writer.WriteTag(24);
            writer.WriteInt32(this.stateCode);

            // Tag 34 is field 4, length-delimited: (4 << 3) | 2 = 34. The tag is written even when
            // the list is empty.
            writer.WriteTag(34);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in exchangedHeroSnList)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.currProgress = 0;
            this.currActive = 0;
            this.stateCode = 0;
            // Cleared in place, so the list created at construction stays the one callers hold.
            exchangedHeroSnList.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.currProgress = reader.ReadInt32();
                        break;
                    case 16:
                        this.currActive = reader.ReadInt32();
                        break;
                    case 24:
                        this.stateCode = reader.ReadInt32();
                        break;
                    // Tag 32 is field 4 as an unpacked varint, (4 << 3) | 0, and each such entry
                    // is appended.
                    case 32:
                        reader.ReadRepeatedUnPacked(32, listr =>
                        {
                            var key = listr.ReadInt32();
                            exchangedHeroSnList.Add(key);
                        });
                        break;
                    // Packed entries go into the same list, so an unpacked 5 followed by a packed
                    // [6, 7] gives [5, 6, 7].
                    case 34:
                        reader.ReadRepeated(listr =>
                        {
                            var key = listr.ReadInt32();
                            exchangedHeroSnList.Add(key);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
