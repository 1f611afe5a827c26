/*
 * Message 3312, returning a result code (field 1), an optional DDropInfo (field 2), and optional
 * score and rankRatio values (fields 3 and 4). Encode writes ret always, dropInfo only when it is
 * not null, and the two ints only when they are nonzero. Decode resets only ret, so dropInfo,
 * score and rankRatio keep their earlier values when their tags are absent.
 */
using Google.Protobuf;

namespace HotMsg
{
    //积分赛获取排行奖励返回
    public class SCRaidContestGainRankReward : MessageBase
    {
        public override int MessageID => 3312;

        /// <summary>
        /// Each has-flag is set by its property's setter and cleared by its Reset method. Encode
        /// does not consult these flags; it tests whether the value is nonzero.
        /// </summary>
        private bool has__pbn__score;
        private int __pbn__score;
        private bool has__pbn__rankRatio;
        private int __pbn__rankRatio;

        public int ret
        {
            get;
            set;
        }

        public DDropInfo dropInfo
        {
            get;
            set;
        }

        public int score
        {
            get
            {
                return __pbn__score;
            }
            set
            {
                has__pbn__score = true;
                __pbn__score = value;
            }
        }

        public bool scoreSpecified => has__pbn__score;

        public void Resetscore()
        {
            has__pbn__score = false;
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
            writer.WriteTag(8u);
            writer.WriteInt32(ret);
            if (dropInfo != null)
            {
                // Tag 18 is field 2, length-delimited, and holds the embedded drop message.
                writer.WriteTag(18u);
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (dropInfo != null)
                    {
                        dropInfo.Encode(msrw);
                    }
                });
            }
            // A score of 0 is not sent, so the receiver cannot tell it from an absent score.
            if (score != 0)
            {
                writer.WriteTag(24u);
                writer.WriteInt32(score);
            }
            if (rankRatio != 0)
            {
                // Tag 32 is field 4 with varint wire type.
                writer.WriteTag(32u);
                writer.WriteInt32(rankRatio);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            ret = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            ret = reader.ReadInt32();
                            continue;
                        }
                    case 18u:
                        {
                            // A new DDropInfo replaces any earlier one on each tag 18.
                            reader.ReadMessage(delegate (CodedInputStream msgr)
                            {
                                dropInfo = new DDropInfo();
                                dropInfo.Decode(msgr);
                            });
                            continue;
                        }
                    case 24u:
                        {
                            // Setting through the property marks score specified, even when the
                            // decoded value is 0.
                            score = reader.ReadInt32();
                            continue;
                        }
                    case 32u:
                        {
                            rankRatio = reader.ReadInt32();
                            continue;
                        }
                }
                // Unknown tags are skipped.
                reader.SkipLastField();
            }
        }
    }
}
