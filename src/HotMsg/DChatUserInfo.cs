/*
 * Describes a chat participant: an unsigned user id plus an optional name, level, medal, image id,
 * league id, league name and league rank. Each optional field has a private presence flag that its
 * setter turns on and its Reset method turns off, and a matching Specified property reports that
 * flag. Encode ignores the flags and decides from the values alone: uid is always sent, and the
 * others are sent only when they are not 0 or "". Decode assigns through the public setters, so
 * every field read from the stream is also marked as specified.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DChatUserInfo : MessageBase
    {
        /// <summary>
        /// Field 1 is a plain property with no presence flag, and Encode always writes it, even
        /// when it is 0.
        /// </summary>
        public ulong uid { get; set; }
        private bool has__pbn__name;
        private string __pbn__name;
        /// <summary>
        /// The getter turns a null backing string into "", so callers never see null here, even
        /// when nothing was set.
        /// </summary>
        public string name
        {
            get { return __pbn__name ?? ""; }
            set
            {
                has__pbn__name = true;
                __pbn__name = value;
            }
        }
        public bool nameSpecified
        {
            get { return has__pbn__name; }
        }
        /// <summary>
        /// Like every Reset method in this class, this clears only the presence flag. The stored
        /// name stays, and Encode still writes it when it is non-empty.
        /// </summary>
        public void Resetname()
        {
            has__pbn__name = false;
        }
        private bool has__pbn__level;
        private int __pbn__level;
        /// <summary>
        /// Any nonzero level is encoded, including negatives. WriteInt32 sign-extends a negative
        /// value to a ten-byte varint.
        /// </summary>
        public int level
        {
            get { return __pbn__level; }
            set
            {
                has__pbn__level = true;
                __pbn__level = value;
            }
        }
        public bool levelSpecified
        {
            get { return has__pbn__level; }
        }
        public void Resetlevel()
        {
            has__pbn__level = false;
        }
        private bool has__pbn__medal;
        private int __pbn__medal;
        public int medal
        {
            get { return __pbn__medal; }
            set
            {
                has__pbn__medal = true;
                __pbn__medal = value;
            }
        }
        public bool medalSpecified
        {
            get { return has__pbn__medal; }
        }
        public void Resetmedal()
        {
            has__pbn__medal = false;
        }
        private bool has__pbn__imageId;
        private int __pbn__imageId;
        public int imageId
        {
            get { return __pbn__imageId; }
            set
            {
                has__pbn__imageId = true;
                __pbn__imageId = value;
            }
        }
        public bool imageIdSpecified
        {
            get { return has__pbn__imageId; }
        }
        public void ResetimageId()
        {
            has__pbn__imageId = false;
        }
        private bool has__pbn__leagueId;
        private long __pbn__leagueId;
        /// <summary>
        /// Field 6, varint: 6 &lt;&lt; 3 | 0 gives tag 48.
        /// </summary>
        public long leagueId
        {
            get { return __pbn__leagueId; }
            set
            {
                has__pbn__leagueId = true;
                __pbn__leagueId = value;
            }
        }
        public bool leagueIdSpecified
        {
            get { return has__pbn__leagueId; }
        }
        public void ResetleagueId()
        {
            has__pbn__leagueId = false;
        }
        private bool has__pbn__leagueName;
        private string __pbn__leagueName;
        /// <summary>
        /// Uses the same null-to-"" getter as name. It is field 7, length-delimited: 7 &lt;&lt; 3 |
        /// 2 gives tag 58.
        /// </summary>
        public string leagueName
        {
            get { return __pbn__leagueName ?? ""; }
            set
            {
                has__pbn__leagueName = true;
                __pbn__leagueName = value;
            }
        }
        public bool leagueNameSpecified
        {
            get { return has__pbn__leagueName; }
        }
        public void ResetleagueName()
        {
            has__pbn__leagueName = false;
        }
        private bool has__pbn__leagueRank;
        private int __pbn__leagueRank;
        public int leagueRank
        {
            get { return __pbn__leagueRank; }
            set
            {
                has__pbn__leagueRank = true;
                __pbn__leagueRank = value;
            }
        }
        public bool leagueRankSpecified
        {
            get { return has__pbn__leagueRank; }
        }
        public void ResetleagueRank()
        {
            has__pbn__leagueRank = false;
        }
        /// <summary>
        /// A field that equals 0 or "" is left out even when its flag is set. A receiver therefore
        /// cannot tell an explicit 0 from an unset field, except for uid, which is always written.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteUInt64(uid);
            // The getter already maps null to "", so this test skips a null name as well as an
            // empty one.
            if (name != "")
            {
                writer.WriteTag(18);
                writer.WriteString((name == null) ? "" : name);
            }
            if (level != default(int))
            {
                writer.WriteTag(24);
                writer.WriteInt32(level);
            }
            if (medal != default(int))
            {
                writer.WriteTag(32);
                writer.WriteInt32(medal);
            }
            if (imageId != default(int))
            {
                writer.WriteTag(40);
                writer.WriteInt32(imageId);
            }
            if (leagueId != default(long))
            {
                writer.WriteTag(48);
                writer.WriteInt64(leagueId);
            }
            if (leagueName != "")
            {
                writer.WriteTag(58);
                writer.WriteString((leagueName == null) ? "" : leagueName);
            }
            if (leagueRank != default(int))
            {
                writer.WriteTag(64);
                writer.WriteInt32(leagueRank);
            }
        }
        /// <summary>
        /// Only uid is reset before reading. The optional fields and their flags keep their earlier
        /// contents when their tags are absent, so decoding into a reused instance can carry old
        /// values over.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            uid = default(ulong);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            uid = reader.ReadUInt64();
                            break;
                        }
                    case 18:
                        {
                            name = reader.ReadString();
                            break;
                        }
                    case 24:
                        {
                            level = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            medal = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            imageId = reader.ReadInt32();
                            break;
                        }
                    case 48:
                        {
                            leagueId = reader.ReadInt64();
                            break;
                        }
                    case 58:
                        {
                            leagueName = reader.ReadString();
                            break;
                        }
                    case 64:
                        {
                            leagueRank = reader.ReadInt32();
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
