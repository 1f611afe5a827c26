/*
 * Carries a list of ints, selectSns, under MessageID 2706. Encode writes the list as one packed,
 * length-delimited field 1. Decode rebuilds the list and accepts field 1 either packed or as one
 * varint per tag, so both encodings read back as the same list.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class CSActivityTarotSelectPool : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2706;
            }
        }
        /// <summary>
        /// 已选择序号
        /// </summary>
        public List<int> selectSns { get; set; } = new List<int>();
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 10 is field 1 with wire type 2 (1*8 + 2). It is written even when selectSns is
            // empty.
            writer.WriteTag(10);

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
        }

        public override void Decode(CodedInputStream reader)
        {
            // Clearing first lets the instance be reused; without it, a second Decode would append
            // to the old values.
            selectSns.Clear();
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    // Tag 8 is field 1 as a plain varint (1*8 + 0), the unpacked form of the same
                    // list.
                    case 8:
                    {
                        reader.ReadRepeatedUnPacked(8, listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
                    }
                    break;
                    case 10:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int ri__ = listr.ReadInt32();
                            this.selectSns.Add(ri__);
                        });                        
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
