/*
 * Describes one battle pass entry, which SCNewBattlepassInfos and SCNewBattlepassReward embed as a
 * nested message; unlike those, it does not override MessageID. Its scalars use varint fields 1 to
 * 3 and 7 to 10, and score (field 2) is optional and written only when nonzero. The three reward
 * lists are fields 4 to 6; Encode writes them packed, while Decode accepts both the packed and
 * unpacked form of each. Decode clears every list and zeroes every plain field first, so a reused
 * instance keeps nothing from an earlier decode.
 */
namespace HotMsg
{
    public class DNewBattlepassInfo : MessageBase
    {
        public int taskSn { get; set; }

        /// <summary>
        /// Set by the score setter, so it becomes true when Decode reads tag 16, and it stays true
        /// until Resetscore is called.
        /// </summary>
        private bool has__pbn__score; 
        private int __pbn__score;

        public int score
        {
            get { return __pbn__score; }
            set{ has__pbn__score = true; __pbn__score= value; }
        }

        public bool scoreSpecified { get { return has__pbn__score; } }

        public void Resetscore() { has__pbn__score = false; }

        public int payStatus { get; set; }

        public long startTime { get; set; }

        public long endTime { get; set; }

        public bool show { get; set; }

        public int activitySn { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(taskSn);
            if (score !=0 )
            {
                writer.WriteTag(16);
                writer.WriteInt32(score);
            }
            writer.WriteTag(24);
            writer.WriteInt32(payStatus);
            // Tag 34 is field 4 with wire type 2, so freeReward goes out as one length-delimited
            // packed block. The same rule gives tags 42 and 50 for fields 5 and 6.
            writer.WriteTag(34);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.freeReward.Count;itor<_len;itor=itor+1){var item = freeReward[itor];listw.WriteInt32(item);}});
            writer.WriteTag(42);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.reward1.Count;itor<_len;itor=itor+1){var item = reward1[itor];listw.WriteInt32(item);}});
            writer.WriteTag(50);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.reward2.Count;itor<_len;itor=itor+1){var item = reward2[itor];listw.WriteInt32(item);}});
            writer.WriteTag(56);
            writer.WriteInt64(startTime);
            writer.WriteTag(64);
            writer.WriteInt64(endTime);
            writer.WriteTag(72);
            writer.WriteBool(show);
            writer.WriteTag(80);
            writer.WriteInt32(activitySn);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            taskSn= 0;
            payStatus= 0;
            // The lists are cleared rather than replaced, so references that callers hold to these
            // lists stay valid and see the new contents.
            freeReward.Clear();
            reward1.Clear();
            reward2.Clear();
            startTime= 0;
            endTime= 0;
            show= false;
            activitySn= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    taskSn=reader.ReadInt32();
                    break;
                    case 16:
                    score=reader.ReadInt32();
                    break;
                    case 24:
                    payStatus=reader.ReadInt32();
                    break;
                    // Each reward list has two cases. The varint tag (32, 40, 48) takes values
                    // sent one per tag, and the length-delimited tag (34, 42, 50) takes a packed
                    // block. Both append to the same list, so mixed input is joined in arrival
                    // order.
                    case 32:
                    reader.ReadRepeatedUnPacked(32,(listr)=>{int __pbn__value = listr.ReadInt32();this.freeReward.Add(__pbn__value);});
                    break;
                    case 34:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.freeReward.Add(__pbn__value);});
                    break;
                    case 40:
                    reader.ReadRepeatedUnPacked(40,(listr)=>{int __pbn__value = listr.ReadInt32();this.reward1.Add(__pbn__value);});
                    break;
                    case 42:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.reward1.Add(__pbn__value);});
                    break;
                    case 48:
                    reader.ReadRepeatedUnPacked(48,(listr)=>{int __pbn__value = listr.ReadInt32();this.reward2.Add(__pbn__value);});
                    break;
                    case 50:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.reward2.Add(__pbn__value);});
                    break;
                    case 56:
                    startTime=reader.ReadInt64();
                    break;
                    case 64:
                    endTime=reader.ReadInt64();
                    break;
                    case 72:
                    show=reader.ReadBool();
                    break;
                    case 80:
                    activitySn=reader.ReadInt32();
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }

        /// <summary>
        /// The lists are created with the instance, so Encode and Decode can call Count and Clear
        /// on them directly.
        /// </summary>
        public System.Collections.Generic.List<int> freeReward { get; set; } = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<int> reward1 { get; set; } = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<int> reward2 { get; set; } = new System.Collections.Generic.List<int>();

    }
}
