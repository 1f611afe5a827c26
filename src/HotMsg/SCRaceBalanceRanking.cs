/*
 * Carries one DHumanRankingInfo in myRank, a list of them in rankings, and an optional integer
 * rankRatio, as fields 1, 2 and 3. Encode writes myRank when it is non-null, one tag-18 entry per
 * list element, and rankRatio when it is non-zero. Decode clears only the list, so myRank and
 * rankRatio survive from an earlier decode when the input leaves them out.
 */
namespace HotMsg
{
    using System.Collections.Generic;
    using Google.Protobuf;

    public class SCRaceBalanceRanking : MessageBase
    {
        public override int MessageID { get { return 3347; } }
        public DHumanRankingInfo myRank { get; set; }
        private bool has__pbn__rankRatio;
        private int __pbn__rankRatio;
        public int rankRatio
        {
            get { return __pbn__rankRatio; }
            set { has__pbn__rankRatio = true; __pbn__rankRatio = value; }
        }
        public bool rankRatioSpecified { get { return has__pbn__rankRatio; } }
        public void ResetrankRatio() { has__pbn__rankRatio = false; }
        public List<DHumanRankingInfo> rankings { get; set; } = new List<DHumanRankingInfo>();
        public override void Encode(CodedOutputStream writer)
        {
            if(this.myRank != null)
            {
                writer.WriteTag(10);
                writer.WriteMessage((msrw) => { if(this.myRank != null) { this.myRank.Encode(msrw); } });
            }
            for(int i = 0; i < this.rankings.Count; i++)
            {
                // Each element becomes its own field-2 entry in list order; a null element still
                // gets tag 18, but its callback encodes nothing.
                writer.WriteTag(18);
                var itor = this.rankings[i];
                writer.WriteMessage((msrw) => { if(itor != null) { itor.Encode(msrw); } });
            }
            if(this.rankRatio != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.rankRatio);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.rankings.Clear();
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 10:
                        {
                            // A new DHumanRankingInfo is made for each tag 10, so a second field 1
                            // replaces the first.
                            reader.ReadMessage((msgr) => { this.myRank = new DHumanRankingInfo(); this.myRank.Decode(msgr); });
                            break;
                        }
                    case 18:
                        {
                            // temp is filled inside the callback and then appended, so rankings
                            // keeps the input order.
                            DHumanRankingInfo temp = null;
                            reader.ReadMessage((msgr) => { temp = new DHumanRankingInfo(); temp.Decode(msgr); });
                            this.rankings.Add(temp);
                            break;
                        }
                    case 24:
                        {
                            this.rankRatio = reader.ReadInt32();
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
