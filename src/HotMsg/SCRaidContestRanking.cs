/*
 * Message 3332. It returns a single myRank entry (field 1) and a list of ranking entries (repeated
 * field 2), both as embedded DHumanRankingInfo, plus an optional rankRatio (field 3). Encode
 * writes myRank only when it is not null, one tag 18 per list element in list order, and rankRatio
 * only when it is nonzero. Decode clears rankings and appends one entry per tag 18. myRank and
 * rankRatio are not reset, so they keep earlier values when their tags are absent.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    //积分赛排行返回
    public class SCRaidContestRanking : MessageBase
    {
        public override int MessageID => 3332;
        public List<DHumanRankingInfo> rankings { get; set; } = new List<DHumanRankingInfo>();

        /// <summary>
        /// Set by the rankRatio setter and cleared by ResetrankRatio; Encode looks at the value,
        /// not this flag.
        /// </summary>
        private bool has__pbn__rankRatio;
        private int __pbn__rankRatio;

        public DHumanRankingInfo myRank
        {
            get;
            set;
        }

        public int rankRatio
        {
            get
            {
                return __pbn__rankRatio;
            }
            set
            {
                has__pbn__rankRatio = true;
                __pbn__rankRatio = value;
            }
        }

        public bool rankRatioSpecified => has__pbn__rankRatio;

        public void ResetrankRatio()
        {
            has__pbn__rankRatio = false;
        }

        public override void Encode(CodedOutputStream writer)
        {
            if (myRank != null)
            {
                writer.WriteTag(10u);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (myRank != null)
                    {
                        myRank.Encode(msrw);
                    }
                });
            }
            // An empty rankings list writes nothing for field 2. A null element still gets its tag
            // 18, with no fields encoded into its body.
            for (int i = 0; i < rankings.Count; i++)
            {
                writer.WriteTag(18u);
                DHumanRankingInfo itor = rankings[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            if (rankRatio != 0)
            {
                writer.WriteTag(24u);
                writer.WriteInt32(rankRatio);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            rankings.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                case 10u:
                    {
                        // Each tag 10 replaces myRank with a newly decoded entry.
                        reader.ReadMessage(delegate (CodedInputStream msgr)
                        {
                            myRank = new DHumanRankingInfo();
                            myRank.Decode(msgr);
                        });
                        continue;
                    }
                case 18u:
                    {
                        // The callback assigns the decoded entry, which is appended once
                        // ReadMessage returns, keeping wire order.
                        DHumanRankingInfo oPtmp = null;
                        reader.ReadMessage(delegate (CodedInputStream msgr)
                        {
                            oPtmp = new DHumanRankingInfo();
                            oPtmp.Decode(msgr);
                        });
                        rankings.Add(oPtmp);
                        continue;
                    }
                case 24u:
                    {
                        rankRatio = reader.ReadInt32();
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

    }
}
