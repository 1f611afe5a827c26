/*
 * Carries an integer ret, an optional nested DDropInfo and two optional integers, score and
 * rankRatio, as fields 1 to 4. Encode always writes ret and writes the others only when they are
 * non-null or non-zero. Decode resets ret and dropInfo but leaves score, rankRatio and their
 * Specified flags as an earlier decode left them.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class SCRaceBalanceGainRankReward : MessageBase
    {
        public override int MessageID { get { return 3344; } }
        public int ret { get; set; }
        /// <summary>
        /// Null means there is no drop, and Encode then omits field 2. Decode resets this
        /// property, so a reused instance has no drop when field 2 is absent.
        /// </summary>
        public DDropInfo dropInfo { get; set; }
        private bool has__pbn__score;
        private int __pbn__score;
        public int score
        {
            get { return __pbn__score; }
            set { has__pbn__score = true; __pbn__score = value; }
        }
        public bool scoreSpecified { get { return has__pbn__score; } }
        /// <summary>
        /// Resetscore clears only the flag, so score keeps returning the stored value and Encode
        /// keeps writing it if it is non-zero; ResetrankRatio works the same way.
        /// </summary>
        public void Resetscore() { has__pbn__score = false; }
        private bool has__pbn__rankRatio;
        private int __pbn__rankRatio;
        public int rankRatio
        {
            get { return __pbn__rankRatio; }
            set { has__pbn__rankRatio = true; __pbn__rankRatio = value; }
        }
        public bool rankRatioSpecified { get { return has__pbn__rankRatio; } }
        public void ResetrankRatio() { has__pbn__rankRatio = false; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.ret);
            if(this.dropInfo != null)
            {
                // Tag 18 is field 2 with wire type 2, a length-delimited nested message that
                // dropInfo.Encode fills.
                writer.WriteTag(18);
                writer.WriteMessage((msrw) => { if(this.dropInfo != null) { this.dropInfo.Encode(msrw); } });
            }
            if(this.score != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.score);
            }
            if(this.rankRatio != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.rankRatio);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.ret = default(int);
            this.dropInfo = null;
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.ret = reader.ReadInt32();
                            break;
                        }
                    case 18:
                        {
                            // Each tag 18 builds a new DDropInfo, so a second field 2 replaces the
                            // first.
                            reader.ReadMessage((msgr) => { this.dropInfo = new DDropInfo(); this.dropInfo.Decode(msgr); });
                            break;
                        }
                    case 24:
                        {
                            // Assigning through the setter marks scoreSpecified, so after Decode
                            // it is true if field 3 was in this input or if the flag was already
                            // set.
                            this.score = reader.ReadInt32();
                            break;
                        }
                    case 32:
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
