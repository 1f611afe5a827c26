/*
 * Defines world boss ranking and reward messages, a league member ranking request and reply, and
 * PVE box-claim and battle-start messages, each hand-serialised in protobuf wire format through
 * Google.Protobuf coded streams. Every class overrides Encode and Decode from MessageBase, and the
 * classes that also override MessageID return a fixed number that is separate from the field
 * numbers inside the body. Nested values are written as a length-delimited tag followed by a
 * WriteMessage callback that encodes the child. They are read back through a ReadMessage callback
 * that constructs and decodes a fresh child. Each Decode loops on ReadTag, switches on the full
 * tag value (field number shifted left three bits, OR'd with the wire type) and skips any tag it
 * does not list. Optional fields pair a backing value with a has-flag that the property setter
 * sets, the Specified property reports and the Reset method clears, while Encode decides by value
 * alone.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    /// <summary>
    /// Carries the caller's own rank and score on fields 1 and 2, plus a repeated list of
    /// per-player ranking entries on field 3. The self fields count as optional: their setters mark
    /// them specified, but Encode tests only the value, so a zero rank or score is never written
    /// even when it is marked specified.
    /// </summary>
    public class DWordBossRank : MessageBase
    {
        /// <summary>
        /// Set by the selfRank setter and cleared only by ResetselfRank; neither Encode nor Decode
        /// reads this flag.
        /// </summary>
        private bool has__pbn__selfRank;
        private int __pbn__selfRank;

        private bool has__pbn__selfScore;
        private long __pbn__selfScore;

        public int selfRank
        {
            get { return __pbn__selfRank; }
            set
            {
                has__pbn__selfRank = true;
                __pbn__selfRank = value;
            }
        }

        public bool selfRankSpecified
        {
            get { return has__pbn__selfRank; }
        }

        /// <summary>
        /// Clears only the flag; the stored number is left in place, so selfRank keeps returning
        /// the old value after a reset and Encode still writes it if it is non-zero.
        /// </summary>
        public void ResetselfRank()
        {
            has__pbn__selfRank = false;
        }

        public long selfScore
        {
            get { return __pbn__selfScore; }
            set
            {
                has__pbn__selfScore = true;
                __pbn__selfScore = value;
            }
        }

        public bool selfScoreSpecified
        {
            get { return has__pbn__selfScore; }
        }

        public void ResetselfScore()
        {
            has__pbn__selfScore = false;
        }

        /// <summary>
        /// Writes fields in ascending field-number order. Every ranking entry gets its own tag 3
        /// and nested body; a null entry still gets the tag, with a callback that writes nothing
        /// into the nested body.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Zero is treated as absent: a rank of 0 produces no bytes, and a decoder that never
            // sees field 1 leaves its own selfRank untouched.
            if (selfRank != 0)
            {
                writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
                // A negative rank would go out as a ten-byte varint, because protobuf sign-extends
                // int32 values to 64 bits on the wire.
                writer.WriteInt32(selfRank);
            }

            if (selfScore != 0)
            {
                writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt64(selfScore);
            }

            for (int i = 0; i < rankings.Count; i++)
            {
                writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
                DWorldBossHumanRankingInfo itor = rankings[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (null != itor)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the message from the stream. rankings is cleared first so that decoding into a
        /// reused instance replaces the list rather than appending to it. selfRank and selfScore
        /// are not reset, so when the stream omits them the earlier values and flags remain.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            rankings.Clear();
            uint tag;
            // ReadTag returns 0 once the input is exhausted, which is the only way this loop ends.
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
                    case 8:
                    {
                        selfRank = reader.ReadInt32();
                        break;
                    }

                    // Tag 16 is field 2 as a varint: 2 << 3 | 0, read as a 64-bit value.
                    case 16:
                    {
                        selfScore = reader.ReadInt64();
                        break;
                    }

                    // Tag 26 is field 3, length-delimited: 3 << 3 | 2. Each occurrence appends one
                    // entry, so the order on the wire becomes the list order.
                    case 26:
                    {
                        // o stays null until the callback runs; the callback creates and decodes
                        // the entry from the nested reader, and the entry is appended only after
                        // ReadMessage returns.
                        DWorldBossHumanRankingInfo o = null;
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            o = new DWorldBossHumanRankingInfo();
                            o.Decode(msgr);
                        });
                        rankings.Add(o);
                        break;
                    }

                    // Unlisted tags are skipped rather than rejected, including a listed field
                    // number that arrives with another wire type. For example, tag 9 (field 1,
                    // wire type 1) does not match case 8 and is skipped.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Initialised to an empty list so Encode and Decode can call Count and Clear directly;
        /// setting it to null would make both of them throw.
        /// </summary>
        public List<DWorldBossHumanRankingInfo> rankings { get; set; } = new List<DWorldBossHumanRankingInfo>();
    }

    /// <summary>
    /// Same layout as DWordBossRank but for a league: optional selfLeagueRank and selfLeagueScore
    /// on fields 1 and 2, and repeated DWorldBossLeagueRankingInfo entries on field 3. The
    /// zero-omission and clear-before-decode behaviour is the same.
    /// </summary>
    public class DWordBossLeagueRank : MessageBase
    {
        private bool has__pbn__selfLeagueRank;
        private int __pbn__selfLeagueRank;

        private bool has__pbn__selfLeagueScore;
        private long __pbn__selfLeagueScore;

        public int selfLeagueRank
        {
            get { return __pbn__selfLeagueRank; }
            set
            {
                has__pbn__selfLeagueRank = true;
                __pbn__selfLeagueRank = value;
            }
        }

        public bool selfLeagueRankSpecified
        {
            get { return has__pbn__selfLeagueRank; }
        }

        /// <summary>
        /// Resets only the flag; selfLeagueRank still returns the last assigned number.
        /// </summary>
        public void ResetselfLeagueRank()
        {
            has__pbn__selfLeagueRank = false;
        }

        public long selfLeagueScore
        {
            get { return __pbn__selfLeagueScore; }
            set
            {
                has__pbn__selfLeagueScore = true;
                __pbn__selfLeagueScore = value;
            }
        }

        public bool selfLeagueScoreSpecified
        {
            get { return has__pbn__selfLeagueScore; }
        }

        public void ResetselfLeagueScore()
        {
            has__pbn__selfLeagueScore = false;
        }

        /// <summary>
        /// Field 1 and field 2 are written only when non-zero, then one tag 3 and nested body
        /// follow for every list element, null or not.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            if (selfLeagueRank != 0)
            {
                writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(selfLeagueRank);
            }

            if (selfLeagueScore != 0)
            {
                writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt64(selfLeagueScore);
            }

            for (int i = 0; i < rankings.Count; i++)
            {
                writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
                DWorldBossLeagueRankingInfo itor = rankings[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (null != itor)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        /// <summary>
        /// Clears rankings before reading, but leaves selfLeagueRank, selfLeagueScore and their
        /// flags as they were if the stream does not carry them.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            rankings.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        selfLeagueRank = reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        selfLeagueScore = reader.ReadInt64();
                        break;
                    }

                    // Tag 26 again selects field 3; each nested body becomes one new
                    // DWorldBossLeagueRankingInfo appended to rankings.
                    case 26:
                    {
                        DWorldBossLeagueRankingInfo o = null;
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            o = new DWorldBossLeagueRankingInfo();
                            o.Decode(msgr);
                        });
                        rankings.Add(o);
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Must stay non-null, since Encode reads Count and Decode calls Clear on it with no null
        /// check.
        /// </summary>
        public List<DWorldBossLeagueRankingInfo> rankings { get; set; } =
            new List<DWorldBossLeagueRankingInfo>();
    }

    /// <summary>
    /// One league's row in a league ranking: id, name, leader, banner and bannerBackgroud on fields
    /// 1 to 5, score on field 10, and an optional ranking on field 11. Field numbers 6 to 9 are not
    /// read or written here.
    /// </summary>
    public class DWorldBossLeagueRankingInfo : MessageBase
    {
        public long id { get; set; }
        public string name { get; set; }
        public string leader { get; set; }
        public int banner { get; set; }
        public int bannerBackgroud { get; set; }
        public int score { get; set; }

        /// <summary>
        /// Set by the ranking setter, including during Decode, and cleared only by Resetranking;
        /// Encode does not consult it.
        /// </summary>
        private bool has__pbn__ranking;
        private int __pbn__ranking;

        public int ranking
        {
            get { return __pbn__ranking; }
            set
            {
                has__pbn__ranking = true;
                __pbn__ranking = value;
            }
        }

        public bool rankingSpecified
        {
            get { return has__pbn__ranking; }
        }

        public void Resetranking()
        {
            has__pbn__ranking = false;
        }

        /// <summary>
        /// Fields 1 to 5 and 10 are written unconditionally, even when zero or empty, so they are
        /// always present on the wire; only ranking is skipped when it is zero. Null strings are
        /// sent as empty strings.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt64(id);
            writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteString((name ?? ""));
            writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteString((leader ?? ""));
            writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(banner);
            writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(bannerBackgroud);
            writer.WriteTag(10, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(score);
            if (ranking != 0)
            {
                writer.WriteTag(11, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(ranking);
            }
        }

        /// <summary>
        /// Resets the six plain fields before reading so that fields missing from this stream do
        /// not keep values from an earlier decode; ranking and its flag are left as they were.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            id = 0;
            name = "";
            leader = "";
            banner = 0;
            bannerBackgroud = 0;
            score = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        id = reader.ReadInt64();
                        break;
                    }

                    // Tag 18 is field 2, length-delimited (2 << 3 | 2), holding a UTF-8 string.
                    case 18:
                    {
                        name = reader.ReadString();
                        break;
                    }

                    case 26:
                    {
                        leader = reader.ReadString();
                        break;
                    }

                    case 32:
                    {
                        banner = reader.ReadInt32();
                        break;
                    }

                    case 40:
                    {
                        bannerBackgroud = reader.ReadInt32();
                        break;
                    }

                    // Tag 80 is field 10 as a varint: 10 << 3 | 0.
                    case 80:
                    {
                        score = reader.ReadInt32();
                        break;
                    }

                    // Tag 88 is field 11 as a varint: 11 << 3 | 0. Reading it also sets the
                    // ranking has-flag through the setter.
                    case 88:
                    {
                        ranking = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// One player's row in a ranking. id, name, level and score are always written; icon,
    /// leagueName, leagueId, ranking, medal and avatarInfo are written only when non-zero or
    /// non-empty, on fields 4 to 6 and 11 to 13.
    /// </summary>
    public class DWorldBossHumanRankingInfo : MessageBase
    {
        public long id { get; set; }
        public string name { get; set; }
        public int level { get; set; }

        private bool has__pbn__icon;
        private int __pbn__icon;

        private bool has__pbn__leagueName;
        private string __pbn__leagueName;

        private bool has__pbn__leagueId;
        private long __pbn__leagueId;
        /// <summary>
        /// Plain property with no has-flag, always written as field 10 with int64 width, unlike the
        /// int32 score of the league row.
        /// </summary>
        public long score { get; set; }

        private bool has__pbn__ranking;
        private int __pbn__ranking;

        private bool has__pbn__medal;
        private int __pbn__medal;

        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;

        public int icon
        {
            get { return __pbn__icon; }
            set
            {
                has__pbn__icon = true;
                __pbn__icon = value;
            }
        }

        public bool iconSpecified
        {
            get { return has__pbn__icon; }
        }

        public void Reseticon()
        {
            has__pbn__icon = false;
        }

        /// <summary>
        /// Returns "" in place of a null backing value, so readers never see null; assigning null
        /// still sets the has-flag.
        /// </summary>
        public string leagueName
        {
            get { return (__pbn__leagueName ?? ""); }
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

        public int ranking
        {
            get { return __pbn__ranking; }
            set
            {
                has__pbn__ranking = true;
                __pbn__ranking = value;
            }
        }

        public bool rankingSpecified
        {
            get { return has__pbn__ranking; }
        }

        public void Resetranking()
        {
            has__pbn__ranking = false;
        }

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

        public long avatarInfo
        {
            get { return __pbn__avatarInfo; }
            set
            {
                has__pbn__avatarInfo = true;
                __pbn__avatarInfo = value;
            }
        }

        public bool avatarInfoSpecified
        {
            get { return has__pbn__avatarInfo; }
        }

        public void ResetavatarInfo()
        {
            has__pbn__avatarInfo = false;
        }

        /// <summary>
        /// Writes fields in ascending number order: 1 to 3, then the optional 4 to 6, then 10, then
        /// the optional 11 to 13.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt64(id);
            writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteString((name ?? ""));
            writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(level);
            if (icon != 0)
            {
                writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(icon);
            }

            // Because the getter turns null into "", this one test skips both a null name and an
            // empty name.
            if (leagueName != "")
            {
                writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.LengthDelimited);
                writer.WriteString((leagueName ?? ""));
            }

            if (leagueId != 0)
            {
                writer.WriteTag(6, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt64(leagueId);
            }

            writer.WriteTag(10, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt64(score);
            if (ranking != 0)
            {
                writer.WriteTag(11, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(ranking);
            }

            if (medal != 0)
            {
                writer.WriteTag(12, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(medal);
            }

            if (avatarInfo != 0)
            {
                writer.WriteTag(13, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt64(avatarInfo);
            }
        }

        /// <summary>
        /// Resets only id, name, level and score. The six optional fields keep their prior values
        /// and flags whenever the stream omits them, so a reused instance can carry over, say, an
        /// old medal.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            id = 0;
            name = "";
            level = 0;
            score = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        id = reader.ReadInt64();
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
                        icon = reader.ReadInt32();
                        break;
                    }

                    // Tag 42 is field 5, length-delimited: 5 << 3 | 2.
                    case 42:
                    {
                        leagueName = reader.ReadString();
                        break;
                    }

                    // Tag 48 is field 6 as a varint, read as int64.
                    case 48:
                    {
                        leagueId = reader.ReadInt64();
                        break;
                    }

                    case 80:
                    {
                        score = reader.ReadInt64();
                        break;
                    }

                    case 88:
                    {
                        ranking = reader.ReadInt32();
                        break;
                    }

                    // Tag 96 is field 12 as a varint: 12 << 3 | 0.
                    case 96:
                    {
                        medal = reader.ReadInt32();
                        break;
                    }

                    // Tag 104 is field 13 as a varint, read as int64.
                    case 104:
                    {
                        avatarInfo = reader.ReadInt64();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2661: three DWorldBossReward blocks named selfRank, totalRank and allianceRank, a
    /// questId, and two optional ints, activeType and normalActiveId.
    /// </summary>
    public class SCSendWorldBossCountReward : MessageBase
    {
        /// <summary>
        /// Fixed id returned through the MessageBase override; it plays no part in the field tags
        /// of the body.
        /// </summary>
        public override int MessageID
        {
            get { return 2661; }
        }

        private bool has__pbn__activeType;
        private int __pbn__activeType;

        private bool has__pbn__normalActiveId;
        private int __pbn__normalActiveId;
        public DWorldBossReward selfRank { get; set; }
        public DWorldBossReward totalRank { get; set; }
        public DWorldBossReward allianceRank { get; set; }
        public int questId { get; set; }

        public int activeType
        {
            get { return __pbn__activeType; }
            set
            {
                has__pbn__activeType = true;
                __pbn__activeType = value;
            }
        }

        public bool activeTypeSpecified
        {
            get { return has__pbn__activeType; }
        }

        public void ResetactiveType()
        {
            has__pbn__activeType = false;
        }

        public int normalActiveId
        {
            get { return __pbn__normalActiveId; }
            set
            {
                has__pbn__normalActiveId = true;
                __pbn__normalActiveId = value;
            }
        }

        public bool normalActiveIdSpecified
        {
            get { return has__pbn__normalActiveId; }
        }

        public void ResetnormalActiveId()
        {
            has__pbn__normalActiveId = false;
        }

        /// <summary>
        /// selfRank and totalRank are always written: when either is null, its tag is still emitted
        /// and the callback writes nothing, so the field is present on the wire without a reward
        /// body. allianceRank, by contrast, is omitted entirely when null.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (null != selfRank)
                {
                    selfRank.Encode(msrw);
                }
            });
            writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (null != totalRank)
                {
                    totalRank.Encode(msrw);
                }
            });
            // Only this outer test keeps field 3 off the wire when there is no alliance reward.
            if (allianceRank != null)
            {
                writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.LengthDelimited);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (null != allianceRank)
                    {
                        allianceRank.Encode(msrw);
                    }
                });
            }

            // questId is always written, even when zero; the two fields after it are written only
            // when non-zero.
            writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(questId);
            if (activeType != 0)
            {
                writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(activeType);
            }

            if (normalActiveId != 0)
            {
                writer.WriteTag(6, Google.Protobuf.WireFormat.WireType.Varint);
                writer.WriteInt32(normalActiveId);
            }
        }

        /// <summary>
        /// Clears selfRank, totalRank and questId first, but not allianceRank, activeType or
        /// normalActiveId, so those three keep earlier values when a later stream leaves them out.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            selfRank = null;
            totalRank = null;
            questId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Tag 10 is field 1, length-delimited: 1 << 3 | 2. A new DWorldBossReward is
                    // created inside the callback and replaces any earlier one.
                    case 10:
                    {
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            selfRank = new DWorldBossReward();
                            selfRank.Decode(msgr);
                        });
                        break;
                    }

                    case 18:
                    {
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            totalRank = new DWorldBossReward();
                            totalRank.Decode(msgr);
                        });
                        break;
                    }

                    // Tag 26 is field 3; when this case runs, allianceRank is replaced, otherwise
                    // it keeps whatever it held before this Decode.
                    case 26:
                    {
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            allianceRank = new DWorldBossReward();
                            allianceRank.Decode(msgr);
                        });
                        break;
                    }

                    case 32:
                    {
                        questId = reader.ReadInt32();
                        break;
                    }

                    case 40:
                    {
                        activeType = reader.ReadInt32();
                        break;
                    }

                    case 48:
                    {
                        normalActiveId = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reward entry nested in SCSendWorldBossCountReward: a nested DDropInfo on field 1 and the
    /// ints ranking, tier and score on fields 2 to 4, all always written.
    /// </summary>
    public class DWorldBossReward : MessageBase
    {
        public DDropInfo dropInfo { get; set; }
        public int ranking { get; set; }
        public int tier { get; set; }
        public int score { get; set; }
        /// <summary>
        /// dropInfo is written even when null, as tag 1 with a callback that adds nothing to the
        /// nested body.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.LengthDelimited);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (null != dropInfo)
                {
                    dropInfo.Encode(msrw);
                }
            });
            writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(ranking);
            writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(tier);
            writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(score);
        }

        /// <summary>
        /// All four fields are reset first, so an absent field 1 leaves dropInfo null and absent
        /// ints read as 0.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            dropInfo = null;
            ranking = 0;
            tier = 0;
            score = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                    {
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
                        break;
                    }

                    case 16:
                    {
                        ranking = reader.ReadInt32();
                        break;
                    }

                    case 24:
                    {
                        tier = reader.ReadInt32();
                        break;
                    }

                    case 32:
                    {
                        score = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2662 with no fields: Encode writes nothing, so the body is empty, and Decode only
    /// reads and skips whatever tags arrive.
    /// </summary>
    public class CSCollectWorldBossReward : MessageBase
    {
        public override int MessageID
        {
            get { return 2662; }
        }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2663 carrying one bool, result, on field 1.
    /// </summary>
    public class SCCollectWorldBossReward : MessageBase
    {
        public override int MessageID
        {
            get { return 2663; }
        }

        public bool result { get; set; }

        /// <summary>
        /// result is written even when false, so the body is always two bytes: tag 8, then 0 or 1.
        /// </summary>
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteBool(result);
        }

        /// <summary>
        /// Defaults result to false before reading, so a body without tag 8 decodes as false.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                    {
                        result = reader.ReadBool();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Message 2664 with a single int, currEnergy, on field 2 (tag 16 = 2 &lt;&lt; 3 | 0); field 1
    /// is not used.
    /// </summary>
    public class SCWorldBossEnergyUpdate : MessageBase
    {
        public override int MessageID
        {
            get { return 2664; }
        }

        public int currEnergy { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
            writer.WriteInt32(currEnergy);
        }

        /// <summary>
        /// A tag 8 arriving here is skipped by the default case, which leaves currEnergy at 0.
        /// </summary>
        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            currEnergy = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 16:
                    {
                        currEnergy = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    
    	/// <summary>
    	/// Message 2665 sending leagueId (int64, field 1) and activityId (int32, field 2), both
    	/// always written, even when zero.
    	/// </summary>
    	public class CSWorldBossLeagueRankInfo : MessageBase
	{
		public override int MessageID
		{
			get { return 2665;}
		}
		public long leagueId{ get; set; }	 

		public int activityId{ get; set; }	 	

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt64(leagueId);
			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(activityId);
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			leagueId = 0;
			activityId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					// The break sits after the closing brace of the block but still belongs to
					// this case, so control never falls into case 16.
					case 8:
					{
						leagueId = reader.ReadInt64();
					}
					break;
					case 16:
					{
						activityId = reader.ReadInt32();
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}

	}

	/// <summary>
	/// Message 2666: a repeated list of DWordBossLeagueMemberInfo on field 1 and nothing else.
	/// </summary>
	public class SCWorldBossLeagueRankInfo : MessageBase
	{
		public override int MessageID
		{
			get { return 2666;}
		}
		public List<DWordBossLeagueMemberInfo> dWordBossLeagueMemberInfo { get; set; } = new List<DWordBossLeagueMemberInfo>();

		/// <summary>
		/// One tag 1 plus one nested body for each list entry, in list order; an empty list
		/// produces an empty body, and a null entry produces a tag with an empty body.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			for (int i = 0; i < dWordBossLeagueMemberInfo.Count; i++)
			{
				writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.LengthDelimited);
				DWordBossLeagueMemberInfo itor = dWordBossLeagueMemberInfo[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw) { if (null!=itor) { itor.Encode(msrw);}});
			}
		}

		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			// Cleared first so that a reused instance holds only the members decoded from this
			// stream.
			dWordBossLeagueMemberInfo.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 10:
					{
						DWordBossLeagueMemberInfo o = null;
						// The callback builds a new member from the nested reader; the member is
						// appended after ReadMessage returns, with o null until the callback has
						// run.
						reader.ReadMessage(delegate(CodedInputStream msgr) { 
							o = new DWordBossLeagueMemberInfo(); 
							o.Decode(msgr);});
						dWordBossLeagueMemberInfo.Add(o);
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}

	}

	/// <summary>
	/// A league member's entry: id and name are always sent, and five optional numbers (image,
	/// avatarInfo, medal, attackCount, attackTotal) on fields 3 to 7 are sent only when non-zero.
	/// </summary>
	public class DWordBossLeagueMemberInfo : MessageBase
	{
		/// <summary>
		/// Each has-flag below is set by its property setter and cleared by its Reset method;
		/// Encode ignores these flags and tests the values instead.
		/// </summary>
		private bool has__pbn__image; 
		private int __pbn__image; 

		private bool has__pbn__avatarInfo; 
		private long __pbn__avatarInfo; 

		private bool has__pbn__medal; 
		private int __pbn__medal; 

		private bool has__pbn__attackCount; 
		private int __pbn__attackCount; 

		private bool has__pbn__attackTotal; 
		private long __pbn__attackTotal; 

		 
		public long id{ get; set; }	 

		 
		public string name{ get; set; }	 

		public int image 
		{ 
			get { return __pbn__image;}
			set {has__pbn__image = true; __pbn__image = value;}
		}
 
		public bool imageSpecified
		{
			get{ return has__pbn__image; }
		}
		/// <summary>
		/// Clears only the flag; image still returns the stored number, and Encode still writes it
		/// when non-zero.
		/// </summary>
		public void Resetimage()
		{
			has__pbn__image = false;
		}

		public long avatarInfo 
		{ 
			get { return __pbn__avatarInfo;}
			set {has__pbn__avatarInfo = true; __pbn__avatarInfo = value;}
		}
 
		public bool avatarInfoSpecified
		{
			get{ return has__pbn__avatarInfo; }
		}
		public void ResetavatarInfo()
		{
			has__pbn__avatarInfo = false;
		}

		public int medal 
		{ 
			get { return __pbn__medal;}
			set {has__pbn__medal = true; __pbn__medal = value;}
		}
 
		public bool medalSpecified
		{
			get{ return has__pbn__medal; }
		}
		public void Resetmedal()
		{
			has__pbn__medal = false;
		}

		public int attackCount 
		{ 
			get { return __pbn__attackCount;}
			set {has__pbn__attackCount = true; __pbn__attackCount = value;}
		}
 
		public bool attackCountSpecified
		{
			get{ return has__pbn__attackCount; }
		}
		public void ResetattackCount()
		{
			has__pbn__attackCount = false;
		}

		public long attackTotal 
		{ 
			get { return __pbn__attackTotal;}
			set {has__pbn__attackTotal = true; __pbn__attackTotal = value;}
		}
 
		public bool attackTotalSpecified
		{
			get{ return has__pbn__attackTotal; }
		}
		public void ResetattackTotal()
		{
			has__pbn__attackTotal = false;
		}
 	

		/// <summary>
		/// id and name go out unconditionally, with null name sent as an empty string; fields 3 to
		/// 7 follow in order, each skipped when zero.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt64(id);
			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.LengthDelimited);
			writer.WriteString((name??""));
			if(image != 0)
			{
				writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt32(image);
			}
			if(avatarInfo != 0)
			{
				writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt64(avatarInfo);
			}
			if(medal != 0)
			{
				writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt32(medal);
			}
			if(attackCount != 0)
			{
				writer.WriteTag(6, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt32(attackCount);
			}
			if(attackTotal != 0)
			{
				writer.WriteTag(7, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt64(attackTotal);
			}
		}

		/// <summary>
		/// Resets only id and name. The five optional values and their flags persist from earlier
		/// decodes if the stream leaves them out.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			id = 0;
			name = "";
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
					{
						id = reader.ReadInt64();
					}
					break;
					case 18:
					{
						name = reader.ReadString();
					}
					break;
					// Tag 24 is field 3 as a varint: 3 << 3 | 0.
					case 24:
					{
						image = reader.ReadInt32();
					}
					break;
					case 32:
					{
						avatarInfo = reader.ReadInt64();
					}
					break;
					case 40:
					{
						medal = reader.ReadInt32();
					}
					break;
					case 48:
					{
						attackCount = reader.ReadInt32();
					}
					break;
					// Tag 56 is field 7 as a varint: 7 << 3 | 0, read as int64 for attackTotal.
					case 56:
					{
						attackTotal = reader.ReadInt64();
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// Message 2670 sending activitySN and boxId on fields 1 and 2, both always written, even when
	/// zero.
	/// </summary>
	public class CSNewPveTakeBox : MessageBase
	{
		public override int MessageID
		{
			get { return 2670;}
		}
		public int activitySN{ get; set; }	 

		public int boxId{ get; set; }	 	

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(boxId);
		}

		/// <summary>
		/// Both fields are reset before reading, so a missing field decodes as 0 rather than
		/// keeping an earlier value.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			activitySN = 0;
			boxId = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
					{
						activitySN = reader.ReadInt32();
					}
					break;
					case 16:
					{
						boxId = reader.ReadInt32();
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}

	}

	/// <summary>
	/// Message 2671, which repeats the activitySN and boxId fields of CSNewPveTakeBox and adds
	/// result, code and an optional nested DDropInfo.
	/// </summary>
	public class SCNewPveTakeBox : MessageBase
	{
		public override int MessageID
		{
			get { return 2671;}
		}
		public int activitySN{ get; set; }	 

		public int boxId{ get; set; }	 

		public bool result{ get; set; }	 

		public int code{ get; set; }	 	

		public DDropInfo dropInfo{ get; set; }	 	

		/// <summary>
		/// Fields 1 to 4 are always written; dropInfo on field 5 is written only when it is
		/// non-null, unlike DWorldBossReward, which always emits its drop info tag.
		/// </summary>
		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(boxId);
			writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteBool(result);
			writer.WriteTag(4, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(code);
			if (dropInfo != null)
			{
				writer.WriteTag(5, Google.Protobuf.WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(delegate(CodedOutputStream msrw) { if (null!=dropInfo) { dropInfo.Encode(msrw);}});
			}
		}

		/// <summary>
		/// Resets the four scalar fields but not dropInfo, so a stream without tag 42 leaves any
		/// earlier dropInfo in place.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			activitySN = 0;
			boxId = 0;
			result = false;
			code = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
					{
						activitySN = reader.ReadInt32();
					}
					break;
					case 16:
					{
						boxId = reader.ReadInt32();
					}
					break;
					case 24:
					{
						result = reader.ReadBool();
					}
					break;
					case 32:
					{
						code = reader.ReadInt32();
					}
					break;
					// Tag 42 is field 5, length-delimited: 5 << 3 | 2. dropInfo is replaced by a
					// freshly decoded DDropInfo.
					case 42:
					{
						reader.ReadMessage(delegate(CodedInputStream msgr) { 
							dropInfo = new DDropInfo(); 
							dropInfo.Decode(msgr);});
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}

	}

	/// <summary>
	/// Message 2672 sending activitySN and difficulty on fields 1 and 2, always written, plus an
	/// optional ident on field 3 that is written only when non-zero.
	/// </summary>
	public class CSNewPveBattleStart : MessageBase
	{
		private bool has__pbn__ident; 
		private int __pbn__ident; 

		public override int MessageID
		{
			get { return 2672;}
		}
		public int activitySN{ get; set; }	 

		public int difficulty{ get; set; }	 

		public int ident 
		{ 
			get { return __pbn__ident;}
			set {has__pbn__ident = true; __pbn__ident = value;}
		}
 
		public bool identSpecified
		{
			get{ return has__pbn__ident; }
		}
		/// <summary>
		/// Clears only the flag; ident keeps its number, so Encode still sends it if it is
		/// non-zero.
		/// </summary>
		public void Resetident()
		{
			has__pbn__ident = false;
		}
 	

		public override void Encode(Google.Protobuf.CodedOutputStream writer)
		{
			writer.WriteTag(1, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(activitySN);
			writer.WriteTag(2, Google.Protobuf.WireFormat.WireType.Varint);
			writer.WriteInt32(difficulty);
			if(ident != 0)
			{
				writer.WriteTag(3, Google.Protobuf.WireFormat.WireType.Varint);
				writer.WriteInt32(ident);
			}
		}

		/// <summary>
		/// Resets activitySN and difficulty only; ident and its flag keep their earlier values when
		/// the stream carries no tag 24.
		/// </summary>
		public override void Decode(Google.Protobuf.CodedInputStream reader)
		{
			activitySN = 0;
			difficulty = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
					case 8:
					{
						activitySN = reader.ReadInt32();
					}
					break;
					case 16:
					{
						difficulty = reader.ReadInt32();
					}
					break;
					case 24:
					{
						ident = reader.ReadInt32();
					}
					break;
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
}
