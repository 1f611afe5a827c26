/*
 * Holds one reward pool: the ints group and selectCount as fields 1 and 2, and a list of
 * DActivityTarotRewardPoolItemConf as field 3; DActivityTarotConf nests a list of these. Encode
 * writes both ints, then each item as its own tag-26 sub-message using the item's Encode. Decode
 * clears the list and, for each tag 26, builds a new item and decodes it from the nested reader.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class DActivityTarotRewardPoolConf : MessageBase
	{
        /// <summary>
        /// 奖励库群组
        /// </summary>
        public int group { get; set; }
        /// <summary>
        /// 选择个数
        /// </summary>
        public int selectCount { get; set; }
        public List<DActivityTarotRewardPoolItemConf> items { get; set; } = new List<DActivityTarotRewardPoolItemConf>();
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(group);
            writer.WriteTag(16);
            writer.WriteInt32(selectCount);
            for (int i = 0; i < items.Count; ++i)
            {
                // Tag 26 is field 3, length-delimited (3*8 + 2). It is written before the null
                // check, so a null item still yields a record with nothing inside, and an empty
                // list writes no tag at all.
                writer.WriteTag(26);
                
                var mi__ = items[i];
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
            group = 0;
            selectCount = 0;
            // Clearing items matters because each tag 26 appends; without it, a reused object
            // would keep its old items.
            items.Clear();
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.group = reader.ReadInt32();
                    }
                    break;
                    case 16:
                    {
                        this.selectCount = reader.ReadInt32();
                    }
                    break;
                    case 26:
                    {
                        DActivityTarotRewardPoolItemConf mo__ = null;                        
                        reader.ReadMessage(msgr =>
                        {                            
                            mo__ = new DActivityTarotRewardPoolItemConf();
                            mo__.Decode(msgr);
                        });
                        this.items.Add(mo__);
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
