/*
 * Protobuf messages for ranking data. DHumanRankingInfo and DLeagueRankingInfo are entries with an
 * id, name, score, an optional ranking and other per-entry values; CSGainRanking carries only a
 * rankingType, and SCGainRanking carries that rankingType with three single entries and three
 * lists of entries. SCGainRanking.Decode hands each embedded payload to the entry class's own
 * Decode through ReadMessage, and its Encode calls the entry's Encode inside WriteMessage, so the
 * entries' tag layout is part of SCGainRanking's wire format. Optional scalars pair a backing
 * value with a has-flag that the property setter raises, a Specified property reads and a Reset
 * method lowers.
 */
namespace HotMsg
{
    using Google.Protobuf;
    using System.Collections.Generic;

    /// <summary>
    /// Entry for one player: fields 1 to 6 and 10 to 12 are read, and tags for field numbers 7 to 9
    /// fall through to SkipLastField.
    /// </summary>
    public class DHumanRankingInfo : MessageBase
    {
        public DHumanRankingInfo()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting before the loop gives id, name, level and score their defaults when the
            // input omits them; name resets to an empty string, not null.
            this.id = 0L;
            this.name = "";
            this.level = 0;
            this.score = 0;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                // The nested tag <= 0x30 and tag <= 0x18 tests only narrow comparisons; any tag
                // matching no case in its branch reaches SkipLastField.
                if (tag <= 0x30)
                {
                    if (tag <= 0x18)
                    {
                        if (tag == 8)
                        {
                            this.id = reader.ReadInt64();
                            continue;
                        }
                        if (tag == 0x12)
                        {
                            this.name = reader.ReadString();
                            continue;
                        }
                        if (tag == 0x18)
                        {
                            this.level = reader.ReadInt32();
                            continue;
                        }
                    }
                    else
                    {
                        if (tag == 0x20)
                        {
                            this.icon = reader.ReadInt32();
                            continue;
                        }
                        if (tag == 0x2a)
                        {
                            this.leagueName = reader.ReadString();
                            continue;
                        }
                        if (tag == 0x30)
                        {
                            this.leagueId = reader.ReadInt64();
                            continue;
                        }
                    }
                }
                else if (tag <= 0x60)
                {
                    // Tag 80 (0x50) is field 10 varint for score, 0x58 field 11 for ranking and
                    // 0x60 field 12 for avatarInfo, read as an int64.
                    if (tag == 80)
                    {
                        this.score = reader.ReadInt32();
                        continue;
                    }
                    if (tag == 0x58)
                    {
                        this.ranking = reader.ReadInt32();
                        continue;
                    }
                    if (tag == 0x60)
                    {
                        this.avatarInfo = reader.ReadInt64();
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Fields are written in ascending field-number order. id, name, level and score always go
        /// out, a null name as an empty string; icon, leagueName, leagueId, ranking and avatarInfo
        /// only when non-zero or non-empty.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(this.id);
            writer.WriteTag(0x12);
            writer.WriteString(this.name ?? "");
            writer.WriteTag(0x18);
            writer.WriteInt32(this.level);
            // The test reads the value, not iconSpecified: an icon explicitly set to 0 reports
            // iconSpecified true yet is not written, so a receiver decoding these bytes never sets
            // its icon.
            if (this.icon != 0)
            {
                writer.WriteTag(0x20);
                writer.WriteInt32(this.icon);
            }
            // The leagueName getter turns a stored null into "", so both a null and an empty
            // league name skip tag 0x2a.
            if (this.leagueName != "")
            {
                writer.WriteTag(0x2a);
                writer.WriteString(this.leagueName ?? "");
            }
            if (this.leagueId != 0L)
            {
                writer.WriteTag(0x30);
                writer.WriteInt64(this.leagueId);
            }
            writer.WriteTag(80);
            writer.WriteInt32(this.score);
            if (this.ranking != 0)
            {
                writer.WriteTag(0x58);
                writer.WriteInt32(this.ranking);
            }
            if (this.avatarInfo != 0L)
            {
                writer.WriteTag(0x60);
                writer.WriteInt64(this.avatarInfo);
            }
        }

        /// <summary>
        /// Optional properties share one pattern: the setter stores into the __pbn__ field and
        /// raises the matching has__pbn__ flag even for 0, and the getter returns the stored value
        /// whatever the flag says.
        /// </summary>
        public long avatarInfo
        {
            get
            {
                return this.__pbn__avatarInfo;
            }
            set
            {
                this.has__pbn__avatarInfo = true;
                this.__pbn__avatarInfo = value;
            }
        }

        public bool avatarInfoSpecified
        {
            get
            {
                return this.has__pbn__avatarInfo;
            }
        }

        public int icon
        {
            get
            {
                return this.__pbn__icon;
            }
            set
            {
                this.has__pbn__icon = true;
                this.__pbn__icon = value;
            }
        }

        public bool iconSpecified
        {
            get
            {
                return this.has__pbn__icon;
            }
        }

        public long id
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other optional properties, this getter returns "" instead of null when
        /// nothing, or null, has been stored.
        /// </summary>
        public string leagueName
        {
            get
            {
                return this.__pbn__leagueName ?? "";
            }
            set
            {
                this.has__pbn__leagueName = true;
                this.__pbn__leagueName = value;
            }
        }

        public bool leagueNameSpecified
        {
            get
            {
                return this.has__pbn__leagueName;
            }
        }

        public long leagueId
        {
            get
            {
                return this.__pbn__leagueId;
            }
            set
            {
                this.has__pbn__leagueId = true;
                this.__pbn__leagueId = value;
            }
        }

        public bool leagueIdSpecified
        {
            get
            {
                return this.has__pbn__leagueId;
            }
        }

        public int level
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int ranking
        {
            get
            {
                return this.__pbn__ranking;
            }
            set
            {
                this.has__pbn__ranking = true;
                this.__pbn__ranking = value;
            }
        }

        public bool rankingSpecified
        {
            get
            {
                return this.has__pbn__ranking;
            }
        }

        public int score
        {
            get;
            set;
        }

        /// <summary>
        /// Backing pairs for the five optional fields: a has-flag that only the setters and Reset
        /// methods change, and the stored value that the getters return.
        /// </summary>
        private bool has__pbn__icon;
        private int __pbn__icon;
        private bool has__pbn__leagueName;
        private string __pbn__leagueName;
        private bool has__pbn__leagueId;
        private long __pbn__leagueId;
        private bool has__pbn__ranking;
        private int __pbn__ranking;
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
        /// <summary>
        /// Each Reset method lowers only its has-flag; the stored value stays, so after Reseticon
        /// the icon getter still returns the last value set while iconSpecified reads false.
        /// </summary>
        public void ResetavatarInfo()
        {
            this.has__pbn__avatarInfo = false;
        }

        public void Reseticon()
        {
            this.has__pbn__icon = false;
        }

        public void ResetleagueName()
        {
            this.has__pbn__leagueName = false;
        }

        public void ResetleagueId()
        {
            this.has__pbn__leagueId = false;
        }

        public void Resetranking()
        {
            this.has__pbn__ranking = false;
        }
    }

    /// <summary>
    /// Entry for one league: id, name, leader, banner and bannerBackgroud are fields 1 to 5, score
    /// is field 10 and ranking field 11, the same numbers score and ranking use in
    /// DHumanRankingInfo.
    /// </summary>
    public class DLeagueRankingInfo : MessageBase
    {
        public DLeagueRankingInfo()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            this.id = 0L;
            this.name = "";
            this.leader = "";
            this.banner = 0;
            this.bannerBackgroud = 0;
            this.score = 0;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag <= 80)
                {
                    if (tag <= 0x20)
                    {
                        if (tag == 8)
                        {
                            this.id = reader.ReadInt64();
                            continue;
                        }
                        if (tag == 0x12)
                        {
                            this.name = reader.ReadString();
                            continue;
                        }
                        if (tag == 0x1a)
                        {
                            this.leader = reader.ReadString();
                            continue;
                        }
                        if (tag == 0x20)
                        {
                            this.banner = reader.ReadInt32();
                            continue;
                        }
                    }
                    else
                    {
                        // Tag 40 (0x28) is field 5 varint; tags for fields 6 to 9 arrive in this
                        // branch, match nothing and are skipped.
                        if (tag == 40)
                        {
                            this.bannerBackgroud = reader.ReadInt32();
                            continue;
                        }
                        if (tag == 80)
                        {
                            this.score = reader.ReadInt32();
                            continue;
                        }
                    }
                }
                else
                {
                    if (tag == 0x58)
                    {
                        this.ranking = reader.ReadInt32();
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Every field except ranking is written even when 0 or empty, with null strings sent as
        /// ""; ranking needs a non-zero value, whatever rankingSpecified says.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64(this.id);
            writer.WriteTag(0x12);
            writer.WriteString(this.name ?? "");
            writer.WriteTag(0x1a);
            writer.WriteString(this.leader ?? "");
            writer.WriteTag(0x20);
            writer.WriteInt32(this.banner);
            writer.WriteTag(40);
            writer.WriteInt32(this.bannerBackgroud);
            writer.WriteTag(80);
            writer.WriteInt32(this.score);
            // As in DHumanRankingInfo, the value decides: a ranking set to 0 is not sent.
            if (this.ranking != 0)
            {
                writer.WriteTag(0x58);
                writer.WriteInt32(this.ranking);
            }
        }

        public int banner
        {
            get;
            set;
        }

        public int bannerBackgroud
        {
            get;
            set;
        }

        public long id
        {
            get;
            set;
        }

        public string leader
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int ranking
        {
            get
            {
                return this.__pbn__ranking;
            }
            set
            {
                this.has__pbn__ranking = true;
                this.__pbn__ranking = value;
            }
        }

        public bool rankingSpecified
        {
            get
            {
                return this.has__pbn__ranking;
            }
        }

        public int score
        {
            get;
            set;
        }

        private bool has__pbn__ranking;
        private int __pbn__ranking;
        public void Resetranking()
        {
            this.has__pbn__ranking = false;
        }
    }

    // 获取排名
    public class CSGainRanking : MessageBase
    {
        public CSGainRanking()
        {
        }

        /// <summary>
        /// Only field 1 (tag 8, varint) is read and every other tag is skipped; rankingType is
        /// reset first, so an empty input decodes to 0.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.rankingType = 0;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.rankingType = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.rankingType);
        }

        public override int MessageID
        {
            get
            {
                // 0x76d is 1901, one less than SCGainRanking's 0x76e.
                return 0x76d;
            }
        }

        public int rankingType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Fields 2, 4 and 6 are single embedded entries (rankings1, leagueRankings1, rankings3) and
    /// fields 3, 5 and 7 repeated ones (rankings2, leagueRankings2, rankings4). The constructor
    /// creates only the three lists, so the single entries stay null until decoded or assigned.
    /// </summary>
    public class SCGainRanking : MessageBase
    {
        public SCGainRanking()
        {
            this.rankings2 = new List<DHumanRankingInfo>();
            this.leagueRankings2 = new List<DLeagueRankingInfo>();
            this.rankings4 = new List<DHumanRankingInfo>();
        }

        public override void Decode(CodedInputStream reader)
        {
            this.rankingType = 0;
            // Emptying the lists before the loop keeps a reused instance from appending to entries
            // left by an earlier decode.
            this.rankings2.Clear();
            this.leagueRankings2.Clear();
            this.rankings4.Clear();
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag <= 0x12)
                {
                    if (tag == 8)
                    {
                        this.rankingType = reader.ReadInt32();
                        continue;
                    }
                    // Tag 0x12 is field 2 length-delimited; each occurrence builds a new
                    // DHumanRankingInfo and replaces rankings1, so if the field appears twice only
                    // the last entry remains.
                    if (tag == 0x12)
                    {
                        reader.ReadMessage<CodedInputStream>(msgr => {
                            this.rankings1 = new DHumanRankingInfo();
                            this.rankings1.Decode(msgr);
                        });
                        continue;
                    }
                }
                else
                {
                    // For repeated fields the delegate fills a local with a freshly decoded entry,
                    // and the entry is appended after ReadMessage returns, one list item per
                    // occurrence of the tag.
                    if (tag == 0x1a)
                    {
                        DHumanRankingInfo value = null;
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            value = new DHumanRankingInfo();
                            value.Decode(msgr);
                        });
                        this.rankings2.Add(value);
                        continue;
                    }
                    if (tag == 0x22)
                    {
                        reader.ReadMessage<CodedInputStream>(msgr => {
                            this.leagueRankings1 = new DLeagueRankingInfo();
                            this.leagueRankings1.Decode(msgr);
                        });
                        continue;
                    }
                    if (tag == 0x2a)
                    {
                        DLeagueRankingInfo leagueRanking = null;
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            leagueRanking = new DLeagueRankingInfo();
                            leagueRanking.Decode(msgr);
                        });
                        this.leagueRankings2.Add(leagueRanking);
                        continue;
                    }
                    // Tag 50 (0x32) is field 6 and fills rankings3 the same way rankings1 is
                    // filled; tag 0x3a is field 7 and appends to rankings4.
                    if (tag == 50)
                    {
                        reader.ReadMessage<CodedInputStream>(msgr => {
                            this.rankings3 = new DHumanRankingInfo();
                            this.rankings3.Decode(msgr);
                        });
                        continue;
                    }
                    if (tag == 0x3a)
                    {
                        DHumanRankingInfo humanRanking = null;
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            humanRanking = new DHumanRankingInfo();
                            humanRanking.Decode(msgr);
                        });
                        this.rankings4.Add(humanRanking);
                        continue;
                    }
                }
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Output follows field numbers 1 to 7. rankingType is always written, each single entry
        /// only when non-null, and each list item under its own tag, so an empty list writes
        /// nothing for its field.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.rankingType);
            if (this.rankings1 != null)
            {
                writer.WriteTag(0x12);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.rankings1 != null)
                    {
                        this.rankings1.Encode(msrw);
                    }
                });
            }
            // itor is declared inside the loop body, so each delegate sees the entry of its own
            // iteration; a null item still gets tag 0x1a and a WriteMessage call whose delegate
            // writes nothing.
            for (int i = 0; i < this.rankings2.Count; i++)
            {
                writer.WriteTag(0x1a);
                DHumanRankingInfo itor = this.rankings2[i];
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            if (this.leagueRankings1 != null)
            {
                writer.WriteTag(0x22);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.leagueRankings1 != null)
                    {
                        this.leagueRankings1.Encode(msrw);
                    }
                });
            }
            for (int j = 0; j < this.leagueRankings2.Count; j++)
            {
                writer.WriteTag(0x2a);
                DLeagueRankingInfo itor = this.leagueRankings2[j];
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            if (this.rankings3 != null)
            {
                writer.WriteTag(50);
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (this.rankings3 != null)
                    {
                        this.rankings3.Encode(msrw);
                    }
                });
            }
            for (int k = 0; k < this.rankings4.Count; k++)
            {
                writer.WriteTag(0x3a);
                DHumanRankingInfo itor = this.rankings4[k];
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        public override int MessageID
        {
            get
            {
                // 0x76e is 1902.
                return 0x76e;
            }
        }

        public DHumanRankingInfo rankings1
        {
            get;
            set;
        }

        public List<DHumanRankingInfo> rankings2
        {
            get;
            set;
        }

        public DLeagueRankingInfo leagueRankings1
        {
            get;
            set;
        }

        public List<DLeagueRankingInfo> leagueRankings2
        {
            get;
            set;
        }

        public DHumanRankingInfo rankings3
        {
            get;
            set;
        }

        public List<DHumanRankingInfo> rankings4
        {
            get;
            set;
        }

        public int rankingType
        {
            get;
            set;
        }
    }
}
