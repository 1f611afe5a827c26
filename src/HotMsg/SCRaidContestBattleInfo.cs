/*
 * Carries a battle-info reply as fields 1 to 9: a result flag that is always written, six optional
 * integers and two tri-state bools. Setters mark Specified flags, but Encode ignores those flags
 * and writes a field only when it is non-zero or true. Decode resets only result, so the eight
 * optional fields and their flags keep their earlier values when a later input leaves them out.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class SCRaidContestBattleInfo : MessageBase
    {
        public override int MessageID { get { return 3351; } }
        /// <summary>
        /// result has no has flag, which matches Encode writing field 1 even when it is false.
        /// </summary>
        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public int errorCode
        {
            get { return __pbn__errorCode; }
            set { has__pbn__errorCode = true; __pbn__errorCode = value; }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        /// <summary>
        /// ReseterrorCode, like each Reset method here, clears only the flag; the getter still
        /// returns the stored value, and Encode still writes it if it is non-zero.
        /// </summary>
        public void ReseterrorCode() { has__pbn__errorCode = false; }
        private bool has__pbn__battleCount;
        private int __pbn__battleCount;
        public int battleCount
        {
            get { return __pbn__battleCount; }
            set { has__pbn__battleCount = true; __pbn__battleCount = value; }
        }
        public bool battleCountSpecified { get { return has__pbn__battleCount; } }
        public void ResetbattleCount() { has__pbn__battleCount = false; }
        private bool has__pbn__winCount;
        private int __pbn__winCount;
        public int winCount
        {
            get { return __pbn__winCount; }
            set { has__pbn__winCount = true; __pbn__winCount = value; }
        }
        public bool winCountSpecified { get { return has__pbn__winCount; } }
        public void ResetwinCount() { has__pbn__winCount = false; }
        /// <summary>
        /// -1 means unset, 0 false and 1 true; nextBattleSpecified tells unset from false, while
        /// the getter returns false for both.
        /// </summary>
        private int __pbn__nextBattle = -1;
        public bool nextBattle
        {
            get { return __pbn__nextBattle == 1; }
            set { __pbn__nextBattle = value ? 1 : 0; }
        }
        public bool nextBattleSpecified { get { return __pbn__nextBattle != -1; } }
        public void ResetnextBattle() { __pbn__nextBattle = -1; }
        private bool has__pbn__heroScore;
        private int __pbn__heroScore;
        public int heroScore
        {
            get { return __pbn__heroScore; }
            set { has__pbn__heroScore = true; __pbn__heroScore = value; }
        }
        public bool heroScoreSpecified { get { return has__pbn__heroScore; } }
        public void ResetheroScore() { has__pbn__heroScore = false; }
        private bool has__pbn__difficultyScore;
        private int __pbn__difficultyScore;
        public int difficultyScore
        {
            get { return __pbn__difficultyScore; }
            set { has__pbn__difficultyScore = true; __pbn__difficultyScore = value; }
        }
        public bool difficultyScoreSpecified { get { return has__pbn__difficultyScore; } }
        public void ResetdifficultyScore() { has__pbn__difficultyScore = false; }
        private bool has__pbn__failureNum;
        private int __pbn__failureNum;
        public int failureNum
        {
            get { return __pbn__failureNum; }
            set { has__pbn__failureNum = true; __pbn__failureNum = value; }
        }
        public bool failureNumSpecified { get { return has__pbn__failureNum; } }
        public void ResetfailureNum() { has__pbn__failureNum = false; }
        /// <summary>
        /// win uses the same tri-state storage as nextBattle, with -1 marking unset.
        /// </summary>
        private int __pbn__win = -1;
        public bool win
        {
            get { return __pbn__win == 1; }
            set { __pbn__win = value ? 1 : 0; }
        }
        public bool winSpecified { get { return __pbn__win != -1; } }
        public void Resetwin() { __pbn__win = -1; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tag 8 is field 1 as a varint, so even a false result costs two bytes, 08 00.
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // A zero errorCode is not written even when errorCodeSpecified is true, so a fresh
            // receiving instance sees the field as absent and keeps its own flag false.
            if(this.errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            if(this.battleCount != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.battleCount);
            }
            if(this.winCount != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.winCount);
            }
            // Field 5 is written only when true; false and unset both produce no bytes and decode
            // the same way.
            if(this.nextBattle)
            {
                writer.WriteTag(40);
                writer.WriteBool(this.nextBattle);
            }
            if(this.heroScore != default(int))
            {
                writer.WriteTag(48);
                writer.WriteInt32(this.heroScore);
            }
            if(this.difficultyScore != default(int))
            {
                writer.WriteTag(56);
                writer.WriteInt32(this.difficultyScore);
            }
            if(this.failureNum != default(int))
            {
                writer.WriteTag(64);
                writer.WriteInt32(this.failureNum);
            }
            // Field 9 follows the same rule as field 5, so only a true win is written.
            if(this.win)
            {
                writer.WriteTag(72);
                writer.WriteBool(this.win);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Fields below are assigned through their setters, so each one present in the input
            // sets its Specified flag, or for the bools moves the backing int off -1.
            this.result = default(bool);
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.result = reader.ReadBool();
                            break;
                        }
                    case 16:
                        {
                            this.errorCode = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            this.battleCount = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            this.winCount = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            // ReadBool turns any non-zero varint into true, which the setter
                            // stores as 1.
                            this.nextBattle = reader.ReadBool();
                            break;
                        }
                    case 48:
                        {
                            this.heroScore = reader.ReadInt32();
                            break;
                        }
                    case 56:
                        {
                            this.difficultyScore = reader.ReadInt32();
                            break;
                        }
                    case 64:
                        {
                            this.failureNum = reader.ReadInt32();
                            break;
                        }
                    case 72:
                        {
                            this.win = reader.ReadBool();
                            break;
                        }
                    default:
                        {
                            // Unknown tags are skipped by their wire type, so decoding continues
                            // past fields that this class does not list.
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
