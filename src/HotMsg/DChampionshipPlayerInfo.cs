/*
 * Holds a nested protobuf record with three optional integers (score, rank and raidScore as fields
 * 1, 2 and 5), a repeated integer list as field 3, and a tri-state bool rankAward as field 4.
 * Setters mark Specified flags, but Encode ignores those flags and writes a scalar only when it is
 * non-zero or true. Decode accepts the list in both packed and unpacked form.
 */
namespace HotMsg
{
    using System.Collections.Generic;
    using Google.Protobuf;

    public class DChampionshipPlayerInfo : MessageBase
    {
        private bool has__pbn__score;
        private int __pbn__score;
        public int score
        {
            get { return __pbn__score; }
            set { has__pbn__score = true; __pbn__score = value; }
        }
        public bool scoreSpecified { get { return has__pbn__score; } }
        /// <summary>
        /// Resetscore clears only the flag, so score still returns the old value and Encode still
        /// writes it if it is non-zero; Resetrank and ResetraidScore work the same way.
        /// </summary>
        public void Resetscore() { has__pbn__score = false; }
        private bool has__pbn__rank;
        private int __pbn__rank;
        public int rank
        {
            get { return __pbn__rank; }
            set { has__pbn__rank = true; __pbn__rank = value; }
        }
        public bool rankSpecified { get { return has__pbn__rank; } }
        public void Resetrank() { has__pbn__rank = false; }
        public List<int> scoreRewards { get; set; } = new List<int>();
        /// <summary>
        /// -1 means unset, 0 false and 1 true; the getter reports false for both -1 and 0.
        /// </summary>
        private int __pbn__rankAward = -1;
        public bool rankAward
        {
            get { return __pbn__rankAward == 1; }
            set { __pbn__rankAward = value ? 1 : 0; }
        }
        public bool rankAwardSpecified { get { return __pbn__rankAward != -1; } }
        public void ResetrankAward() { __pbn__rankAward = -1; }
        private bool has__pbn__raidScore;
        private int __pbn__raidScore;
        public int raidScore
        {
            get { return __pbn__raidScore; }
            set { has__pbn__raidScore = true; __pbn__raidScore = value; }
        }
        public bool raidScoreSpecified { get { return has__pbn__raidScore; } }
        public void ResetraidScore() { has__pbn__raidScore = false; }
        public override void Encode(CodedOutputStream writer)
        {
            if(this.score != default(int))
            {
                writer.WriteTag(8);
                writer.WriteInt32(this.score);
            }
            if(this.rank != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.rank);
            }
            // Field 3 is written packed under tag 26 (wire type 2) whatever scoreRewards.Count is,
            // and the callback writes each element as a varint in list order.
            writer.WriteTag(26);
            writer.WriteRepeated((listw) =>
            {
                for(int i = 0; i < this.scoreRewards.Count; i++)
                {
                    var itor = this.scoreRewards[i];
                    listw.WriteInt32(itor);
                }
            });
            // A false rankAward writes nothing, so on decode it looks the same as unset.
            if(this.rankAward)
            {
                writer.WriteTag(32);
                writer.WriteBool(this.rankAward);
            }
            if(this.raidScore != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.raidScore);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only the list is cleared; the four scalars and their flags keep their earlier values
            // when the input omits them.
            this.scoreRewards.Clear();
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.score = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            this.rank = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            // Tag 24 is field 3 sent as one varint per tag, and tag 26 is the
                            // packed form; both append, so an input that mixes the forms yields
                            // all the values in arrival order.
                            reader.ReadRepeatedUnPacked(24, (listr) => { var scoreReward = listr.ReadInt32(); this.scoreRewards.Add(scoreReward); });
                            break;
                        }
                    case 26:
                        {
                            reader.ReadRepeated((listr) => { var scoreReward = listr.ReadInt32(); this.scoreRewards.Add(scoreReward); });
                            break;
                        }
                    case 32:
                        {
                            this.rankAward = reader.ReadBool();
                            break;
                        }
                    case 40:
                        {
                            this.raidScore = reader.ReadInt32();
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
