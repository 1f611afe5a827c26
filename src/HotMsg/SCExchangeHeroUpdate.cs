/*
 * Sends currProgress and the list of hero sn values under identifier 1316. These are the same two
 * values as in SCExchangeHeroInitData, but numbered as fields 1 and 2 here, so the two classes'
 * tags differ. Encode writes the list packed, and Decode takes packed or unpacked entries.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCExchangeHeroUpdate : MessageBase
    {
        public override int MessageID { get { return 1316; } }

        /// <summary>
        /// 进度
        /// </summary>
        public int currProgress { get; set; }

        /// <summary>
        /// 已兑换英雄sn
        /// </summary>
        public List<int> exchangedHeroSnList { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.currProgress);

            // Tag 18 is (2 << 3) | 2, field 2 length-delimited, and it is written even for an
            // empty list.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in exchangedHeroSnList)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.currProgress = 0;
            // Reset before reading, so a reused instance does not build up entries from an earlier
            // message.
            exchangedHeroSnList.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.currProgress = reader.ReadInt32();
                        break;
                    // Tag 16 is the unpacked varint form of field 2.
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var key = listr.ReadInt32();
                            exchangedHeroSnList.Add(key);
                        });
                        break;
                    case 18:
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
