/*
 * Carries a battle reply: a result flag that is always written, followed by fifteen optional
 * fields, among them a token string, a nested DBattleTeam, a repeated DMatchHero list and a
 * double. Scalar setters mark has flags and two bools use tri-state storage, but Encode ignores
 * all those flags and writes a field only when its value differs from 0, "", false or null. Decode
 * resets only result and the hero list, so every other field keeps its previous value when the
 * input leaves it out.
 */
namespace HotMsg
{
    using System.Collections.Generic;
    using Google.Protobuf;

    public class SCRaceBalanceBattle : MessageBase
    {
        public override int MessageID { get { return 3341; } }
        /// <summary>
        /// result has no has flag, which matches Encode always writing it as field 1.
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
        /// ReseterrorCode, like every Reset method here, clears only the flag; the getter still
        /// returns the stored value, and Encode still writes it if it is non-zero.
        /// </summary>
        public void ReseterrorCode() { has__pbn__errorCode = false; }
        private bool has__pbn__battleToken;
        private string __pbn__battleToken;
        public string battleToken
        {
            // The getter turns a null backing value into "", so callers and Encode never see null,
            // while setting null still marks the field as specified.
            get { return __pbn__battleToken ?? ""; }
            set { has__pbn__battleToken = true; __pbn__battleToken = value; }
        }
        public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
        public void ResetbattleToken() { has__pbn__battleToken = false; }
        private bool has__pbn__teamId;
        private int __pbn__teamId;
        public int teamId
        {
            get { return __pbn__teamId; }
            set { has__pbn__teamId = true; __pbn__teamId = value; }
        }
        public bool teamIdSpecified { get { return has__pbn__teamId; } }
        public void ResetteamId() { has__pbn__teamId = false; }
        private bool has__pbn__seed;
        private int __pbn__seed;
        public int seed
        {
            get { return __pbn__seed; }
            set { has__pbn__seed = true; __pbn__seed = value; }
        }
        public bool seedSpecified { get { return has__pbn__seed; } }
        public void Resetseed() { has__pbn__seed = false; }
        private bool has__pbn__rebattleAmount;
        private int __pbn__rebattleAmount;
        public int rebattleAmount
        {
            get { return __pbn__rebattleAmount; }
            set { has__pbn__rebattleAmount = true; __pbn__rebattleAmount = value; }
        }
        public bool rebattleAmountSpecified { get { return has__pbn__rebattleAmount; } }
        public void ResetrebattleAmount() { has__pbn__rebattleAmount = false; }
        /// <summary>
        /// battleTeam has no has flag, so null is its only absent state; Decode doesn't reset it,
        /// so a reused instance keeps the previous team when field 7 is missing.
        /// </summary>
        public DBattleTeam battleTeam { get; set; }
        /// <summary>
        /// Tri-state storage: -1 means unset, 0 false and 1 true; the getter reports false for both
        /// -1 and 0, and only battleLogPushSpecified can tell them apart.
        /// </summary>
        private int __pbn__battleLogPush = -1;
        public bool battleLogPush
        {
            get { return __pbn__battleLogPush == 1; }
            set { __pbn__battleLogPush = value ? 1 : 0; }
        }
        public bool battleLogPushSpecified { get { return __pbn__battleLogPush != -1; } }
        public void ResetbattleLogPush() { __pbn__battleLogPush = -1; }
        private int __pbn__hasFamily = -1;
        public bool hasFamily
        {
            get { return __pbn__hasFamily == 1; }
            set { __pbn__hasFamily = value ? 1 : 0; }
        }
        public bool hasFamilySpecified { get { return __pbn__hasFamily != -1; } }
        public void ResethasFamily() { __pbn__hasFamily = -1; }
        /// <summary>
        /// Must not be set to null, because Encode reads Count on it and Decode calls Clear on it.
        /// </summary>
        public List<DMatchHero> enermyHeros { get; set; } = new List<DMatchHero>();
        private bool has__pbn__skillId;
        private int __pbn__skillId;
        public int skillId
        {
            get { return __pbn__skillId; }
            set { has__pbn__skillId = true; __pbn__skillId = value; }
        }
        public bool skillIdSpecified { get { return has__pbn__skillId; } }
        public void ResetskillId() { has__pbn__skillId = false; }
        private bool has__pbn__enemySkillRate;
        /// <summary>
        /// A double, sent as a fixed eight-byte field rather than as a varint.
        /// </summary>
        private double __pbn__enemySkillRate;
        public double enemySkillRate
        {
            get { return __pbn__enemySkillRate; }
            set { has__pbn__enemySkillRate = true; __pbn__enemySkillRate = value; }
        }
        public bool enemySkillRateSpecified { get { return has__pbn__enemySkillRate; } }
        public void ResetenemySkillRate() { has__pbn__enemySkillRate = false; }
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
        private bool has__pbn__model;
        private int __pbn__model;
        public int model
        {
            get { return __pbn__model; }
            set { has__pbn__model = true; __pbn__model = value; }
        }
        public bool modelSpecified { get { return has__pbn__model; } }
        public void Resetmodel() { has__pbn__model = false; }
        private bool has__pbn__ident;
        private int __pbn__ident;
        public int ident
        {
            get { return __pbn__ident; }
            set { has__pbn__ident = true; __pbn__ident = value; }
        }
        public bool identSpecified { get { return has__pbn__ident; } }
        public void Resetident() { has__pbn__ident = false; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if(this.errorCode != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // Because the getter maps null to "", this single comparison skips both a null token
            // and an empty one.
            if(this.battleToken != "")
            {
                writer.WriteTag(26);
                writer.WriteString(this.battleToken ?? "");
            }
            if(this.teamId != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.teamId);
            }
            if(this.seed != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.seed);
            }
            if(this.rebattleAmount != default(int))
            {
                writer.WriteTag(48);
                writer.WriteInt32(this.rebattleAmount);
            }
            if(this.battleTeam != null)
            {
                // Tag 58 is field 7 with wire type 2; the nested team's bytes come from
                // DBattleTeam.Encode inside the callback.
                writer.WriteTag(58);
                writer.WriteMessage((msrw) => { if(this.battleTeam != null) { this.battleTeam.Encode(msrw); } });
            }
            // A false battleLogPush or hasFamily writes nothing, so the receiver cannot tell false
            // from unset; only true appears on the wire as field 8 or 9.
            if(this.battleLogPush)
            {
                writer.WriteTag(64);
                writer.WriteBool(this.battleLogPush);
            }
            if(this.hasFamily)
            {
                writer.WriteTag(72);
                writer.WriteBool(this.hasFamily);
            }
            // Each hero becomes its own field-10 entry under tag 82, in list order; a null element
            // still gets the tag, but its callback encodes nothing.
            for(int i = 0; i < this.enermyHeros.Count; i++)
            {
                writer.WriteTag(82);
                var itor = this.enermyHeros[i];
                writer.WriteMessage((msrw) => { if(itor != null) { itor.Encode(msrw); } });
            }
            if(this.skillId != default(int))
            {
                writer.WriteTag(88);
                writer.WriteInt32(this.skillId);
            }
            // Comparing with 0.0 also skips -0.0, since -0.0 == 0.0 in C#, while NaN is written
            // because NaN != 0.0 is true.
            if(this.enemySkillRate != default(double))
            {
                // Tag 97 is field 12 with wire type 1, the fixed 64-bit form used for a double.
                writer.WriteTag(97);
                writer.WriteDouble(this.enemySkillRate);
            }
            if(this.battleCount != default(int))
            {
                writer.WriteTag(104);
                writer.WriteInt32(this.battleCount);
            }
            if(this.winCount != default(int))
            {
                writer.WriteTag(112);
                writer.WriteInt32(this.winCount);
            }
            if(this.model != default(int))
            {
                writer.WriteTag(120);
                writer.WriteInt32(this.model);
            }
            if(this.ident != default(int))
            {
                // Field 16 needs a two-byte tag: 16 << 3 = 128, which as a varint is 80 01.
                writer.WriteTag(128);
                writer.WriteInt32(this.ident);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // The fields read below go through their setters, so each one present in the input
            // also sets its Specified flag, or for the bools moves the backing int off -1.
            this.result = default(bool);
            this.enermyHeros.Clear();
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
                    case 26:
                        {
                            this.battleToken = reader.ReadString();
                            break;
                        }
                    case 32:
                        {
                            this.teamId = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            this.seed = reader.ReadInt32();
                            break;
                        }
                    case 48:
                        {
                            this.rebattleAmount = reader.ReadInt32();
                            break;
                        }
                    case 58:
                        {
                            // A new DBattleTeam is made for each tag 58, so if field 7 repeats,
                            // only the last occurrence is kept.
                            reader.ReadMessage((msgr) => { this.battleTeam = new DBattleTeam(); this.battleTeam.Decode(msgr); });
                            break;
                        }
                    case 64:
                        {
                            this.battleLogPush = reader.ReadBool();
                            break;
                        }
                    case 72:
                        {
                            this.hasFamily = reader.ReadBool();
                            break;
                        }
                    case 82:
                        {
                            // temp starts as null and is filled inside the callback, then
                            // appended, so the order of enermyHeros matches the order of the
                            // input.
                            DMatchHero temp = null;
                            reader.ReadMessage((msgr) => { temp = new DMatchHero(); temp.Decode(msgr); });
                            this.enermyHeros.Add(temp);
                            break;
                        }
                    case 88:
                        {
                            this.skillId = reader.ReadInt32();
                            break;
                        }
                    case 97:
                        {
                            // Tag 97 has to be read with ReadDouble's eight-byte form; reading it
                            // as a varint would misalign every field after it.
                            this.enemySkillRate = reader.ReadDouble();
                            break;
                        }
                    case 104:
                        {
                            this.battleCount = reader.ReadInt32();
                            break;
                        }
                    case 112:
                        {
                            this.winCount = reader.ReadInt32();
                            break;
                        }
                    case 120:
                        {
                            this.model = reader.ReadInt32();
                            break;
                        }
                    case 128:
                        {
                            // ReadTag returns tag 128 as a single uint even though it spans two
                            // bytes on the wire.
                            this.ident = reader.ReadInt32();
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
