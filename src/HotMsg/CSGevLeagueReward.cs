/*
 * Serializes a list of DLeagueRewardInfo entries as repeated protobuf field 1 and rebuilds that
 * list on decode. Encode writes one tag 10 (field 1 << 3 | wire type 2, length-delimited) and one
 * embedded message for each element. Decode clears the list first, appends one decoded entry for
 * each tag 10 it meets, and skips any other field.
 */
namespace HotMsg
{
    public class CSGevLeagueReward : MessageBase
    {
        public override int MessageID => 2766;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            for (int i=0,_len = rewardInfos.Count;i<_len;i=i+1)
            {
                writer.WriteTag(10);
                {
                    // Copying the element into a loop-local gives each callback its own captured
                    // value. A null element still gets its tag, but the callback writes no fields
                    // for it.
                    var itor = rewardInfos[i];
                    writer.WriteMessage((msrw)=>{if (itor != null) { itor.Encode(msrw); }});
                }
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            rewardInfos.Clear();
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 10:
                    {
                        // The entry is built inside the callback and appended only after
                        // ReadMessage returns, so the list receives the decoded object.
                        DLeagueRewardInfo __pbn__value = null;
                        reader.ReadMessage((msgr)=>{__pbn__value = new DLeagueRewardInfo();__pbn__value.Decode(msgr);});
                        this.rewardInfos.Add(__pbn__value);
                    }
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }

        public System.Collections.Generic.List<DLeagueRewardInfo> rewardInfos { get; set; } = new System.Collections.Generic.List<DLeagueRewardInfo>();

    }
}
