/*
 * Defines protobuf-style messages for a floor-based activity: starting a battle, choosing buffs,
 * rank lists, rank rewards, settlement results and tower buffs, plus record types nested inside
 * them. The classes that override MessageID return a fixed number each; the three record types
 * without one appear here only as length-delimited sub-messages, written through WriteMessage and
 * read through ReadMessage. Encode writes each field as a tag followed by its value, where the tag
 * is the field number shifted left by three ORed with the wire type, so 8 is field 1 varint and 34
 * is field 4 length-delimited. Decode loops on ReadTag until it returns 0 at the end of input,
 * routes known tags to their fields, and hands any other tag to SkipLastField. Most optional
 * scalars keep a has-flag beside their value; the setter raises it, and a Reset method lowers it
 * without clearing the stored value.
 */
using System.Collections.Generic;

namespace HotMsg
{
  /// <summary>
  /// Request naming the activity and floor to fight on, with an optional ident; fields 1, 2 and 3,
  /// all varint int32.
  /// </summary>
  public class CSBabelBattleStart : MessageBase
  {
    public override int MessageID { get => 2628; }

    /// <summary>
    /// Raised by the ident setter, which Decode also calls when tag 24 arrives; only identSpecified
    /// and Resetident read or lower it, and Encode never consults it.
    /// </summary>
    private bool          has__pbn__ident;
    private int          __pbn__ident;
    public  int          activitySN { get; set; }
    public  int          floor { get; set; }
    /// <summary>
    /// Any assignment, 0 included, marks ident as specified.
    /// </summary>
    public  int          ident { get => __pbn__ident; set { this.has__pbn__ident = true; this.__pbn__ident = value; } }
    public  bool         identSpecified { get => this.has__pbn__ident; }
    public  void         Resetident() => this.has__pbn__ident = false;

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.activitySN);
      writer.WriteTag(16);
      writer.WriteInt32(this.floor);
      // Encode tests the value rather than identSpecified, so an ident of 0 stays off the wire
      // even when it was set, and the receiver then sees no ident at all.
      if (this.ident != 0)
      {
        // Tag 24 is (3 << 3) | 0, field 3 with the varint wire type.
        writer.WriteTag(24);
        writer.WriteInt32(this.ident);
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // The two required fields start at 0, so a message missing tag 8 or 16 decodes that field as
      // 0.
      this.activitySN = 0;
      this.floor = 0;
      uint tag;
      // Fields may arrive in any order, and if a tag repeats, the later value overwrites the
      // earlier one.
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.activitySN = reader.ReadInt32();
            break;
          case 16:
            this.floor = reader.ReadInt32();
            break;
          case 24:
            this.ident = reader.ReadInt32();
            break;
          default:
            // SkipLastField steps over the unknown field using the wire type in its tag, so extra
            // fields from a sender do not stop decoding.
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Request naming the buff picked for an activity floor; all three int32 fields are written on
  /// every Encode, even when 0.
  /// </summary>
  public class CSBabelSelectBuff : MessageBase
  {
    public override int MessageID { get => 2629; }

    public int buffId { get; set; }
    public int activitySN { get; set; }
    public int floorId { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.buffId);
      writer.WriteTag(16);
      writer.WriteInt32(this.activitySN);
      writer.WriteTag(24);
      writer.WriteInt32(this.floorId);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.buffId = 0;
      this.activitySN = 0;
      this.floorId = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.buffId = reader.ReadInt32();
            break;
          case 16:
            this.activitySN = reader.ReadInt32();
            break;
          case 24:
            this.floorId = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Reply carrying the buff ids as a repeated field 1, a success flag and the floor.
  /// </summary>
  public class SCBabelSelectBuff : MessageBase
  {
    public override int MessageID { get => 2630; }

    public List<int> buffId { get; set; } = new List<int>();
    public bool      result { get; set; }
    public int       floorId { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      // Field 1 goes out in packed form: tag 10 is (1 << 3) | 2, length-delimited, and
      // WriteRepeated gets the element writer as a callback. The tag is emitted even when buffId
      // is empty.
      writer.WriteTag(10);
      writer.WriteRepeated((listw) => {
        // Elements are written in list order, and Decode appends in stream order, so indexes match
        // on both sides.
        for(var itor = 0; itor < this.buffId.Count; ++itor)
        {
          var itorValue = this.buffId[itor];
          listw.WriteInt32(itorValue);
        }
      });

      writer.WriteTag(16);
      writer.WriteBool(this.result);
      writer.WriteTag(24);
      writer.WriteInt32(this.floorId);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // Decode clears the existing list instead of replacing it; without this, decoding into a
      // reused instance would append to the old ids.
      this.buffId.Clear();
      this.result = false;
      this.floorId = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          // Tag 8 is field 1 with the varint wire type, the unpacked form where every element
          // carries its own tag. Accepting both 8 and 10 lets either encoding of field 1 fill the
          // same list.
          case 8:
            reader.ReadRepeatedUnPacked(8, (listr) => {
              var itorValue = listr.ReadInt32();
              this.buffId.Add(itorValue);
            });
            break;
          case 10:
            // Tag 10 is the packed, length-delimited form of field 1; the callback appends one
            // int32 for each element read.
            reader.ReadRepeated((listr) => {
              var itorValue = listr.ReadInt32();
              this.buffId.Add(itorValue);
            });
            break;
          case 16:
            this.result = reader.ReadBool();
            break;
          case 24:
            this.floorId = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Request holding only the activity SN. With a single known field, Decode uses an if/else
  /// instead of a switch.
  /// </summary>
  public class CSBabelRankInfo : MessageBase
  {
    public override int MessageID { get => 2631; }

    public int activitySN { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.activitySN);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.activitySN = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        if(tag == 8U)
        {
          this.activitySN = reader.ReadInt32();
        }
        else
        {
          reader.SkipLastField();
        }
      }
    }
  }

  /// <summary>
  /// Reply with the activity SN, an optional rank for the requesting player (field 3) and the
  /// ranking rows (field 4).
  /// </summary>
  public class SCBabelRankInfo : MessageBase
  {
    public override int MessageID { get => 2632; }

    private bool has__pbn__selfRank;
    private int __pbn__selfRank;
    public  int activitySN { get; set; }
    public  List<DHumanBabelRankingInfo> rankings { get; set; } = new List<DHumanBabelRankingInfo>();
    /// <summary>
    /// Setting any value, 0 included, marks selfRank as specified.
    /// </summary>
    public  int selfRank { get => __pbn__selfRank; set { this.has__pbn__selfRank = true; this.__pbn__selfRank = value; } }
    public  bool selfRankSpecified { get => this.has__pbn__selfRank; }
    public  void ResetselfRank() => this.has__pbn__selfRank = false;

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.activitySN);
      // A selfRank of 0 is not written, so the receiver cannot tell it apart from an unset rank.
      if (this.selfRank != 0)
      {
        writer.WriteTag(24);
        writer.WriteInt32(this.selfRank);
      }
      // Each row is written as its own field 4 record with tag 34, which is (4 << 3) | 2. With
      // three rows, the stream carries tag 34 three times, and Decode appends them in that order.
      for(var j = 0; j < this.rankings.Count; ++j)
      {
            writer.WriteTag(34);
            // Copying the element into a local declared inside the loop gives each callback its
            // own capture, so the callback does not depend on j if it runs later.
            DHumanBabelRankingInfo itor = this.rankings[j];
            // A null row still emits tag 34; the callback simply writes nothing for it.
            writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.activitySN = 0;
      // Cleared before reading, so rows from a previous decode of this instance are not kept.
      this.rankings.Clear();
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.activitySN = reader.ReadInt32();
            break;
          case 24:
            this.selfRank = reader.ReadInt32();
            break;
          case 34:
            {
                // o stays null unless ReadMessage runs the callback; otherwise it holds a freshly
                // decoded row that is appended in stream order.
                DHumanBabelRankingInfo o = null;
                reader.ReadMessage((msgr) => {
                    o = new DHumanBabelRankingInfo();
                    o.Decode(msgr);
                });
                this.rankings.Add(o);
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
  /// One ranking row. id, name, level and score are written on every Encode; every other field is
  /// written only when non-zero or non-empty. Field numbers run 1 to 6, then 10 to 14.
  /// </summary>
  public class DHumanBabelRankingInfo : MessageBase
  {
    /// <summary>
    /// Each has-flag pairs with the backing field below it. Resetting a flag leaves the stored
    /// value in place, so the getter still returns the old value afterwards.
    /// </summary>
    private bool    has__pbn__icon;
    private int    __pbn__icon;
    private bool    has__pbn__leagueName;
    private string __pbn__leagueName;
    private bool    has__pbn__leagueId;
    private long   __pbn__leagueId;
    private bool    has__pbn__ranking;
    private int    __pbn__ranking;
    private bool    has__pbn__medal;
    private int    __pbn__medal;
    private bool    has__pbn__avatarInfo;
    private long   __pbn__avatarInfo;
    private bool    has__pbn__floor;
    private int    __pbn__floor;
    public long    id { get; set; }
    public string  name { get; set; }
    public int     level { get; set; }
    public int     icon { get => __pbn__icon; set { this.has__pbn__icon = true; this.__pbn__icon = value; } }
    public bool    iconSpecified { get => this.has__pbn__icon; }
    public void    Reseticon() => this.has__pbn__icon = false;
    /// <summary>
    /// The getter turns a null backing string into "", so reading leagueName never returns null.
    /// </summary>
    public string  leagueName { get => this.__pbn__leagueName ?? ""; set { this.has__pbn__leagueName = true; this.__pbn__leagueName = value; } }
    public bool    leagueNameSpecified { get => this.has__pbn__leagueName; }
    public void    ResetleagueName() => this.has__pbn__leagueName = false;
    public long    leagueId { get => __pbn__leagueId; set { this.has__pbn__leagueId = true; this.__pbn__leagueId = value; } }
    public bool    leagueIdSpecified { get => this.has__pbn__leagueId; }
    public void    ResetleagueId() => this.has__pbn__leagueId = false;
    public int     score { get; set; }
    public int     ranking { get => __pbn__ranking; set { this.has__pbn__ranking = true; this.__pbn__ranking = value; } }
    public bool    rankingSpecified { get => this.has__pbn__ranking; }
    public void    Resetranking() => this.has__pbn__ranking = false;
    public int     medal { get => __pbn__medal; set { this.has__pbn__medal = true; this.__pbn__medal = value; } }
    public bool    medalSpecified { get => this.has__pbn__medal; }
    public void    Resetmedal() => this.has__pbn__medal = false;
    public long    avatarInfo { get => __pbn__avatarInfo; set { this.has__pbn__avatarInfo = true; this.__pbn__avatarInfo = value; } }
    public bool    avatarInfoSpecified { get => this.has__pbn__avatarInfo; }
    public void    ResetavatarInfo() => this.has__pbn__avatarInfo = false;
    public int     floor { get => __pbn__floor; set { this.has__pbn__floor = true; this.__pbn__floor = value; } }
    public bool    floorSpecified { get => this.has__pbn__floor; }
    public void    Resetfloor() => this.has__pbn__floor = false;

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt64(this.id);
      writer.WriteTag(18);
      // A null name goes out as an empty string; tag 18 is (2 << 3) | 2, the length-delimited wire
      // type.
      writer.WriteString(this.name ?? "");
      writer.WriteTag(24);
      writer.WriteInt32(this.level);
      if (this.icon != 0)
      {
        writer.WriteTag(32);
        writer.WriteInt32(this.icon);
      }
      // Because the getter maps null to "", this test leaves out both null and empty league names.
      if (this.leagueName != "")
      {
        writer.WriteTag(42);
        writer.WriteString(this.leagueName ?? "");
      }
      if (this.leagueId != 0L)
      {
        writer.WriteTag(48);
        writer.WriteInt64(this.leagueId);
      }
      // Tag 80 is (10 << 3) | 0, field 10 varint. Score is written even when it is 0.
      writer.WriteTag(80);
      writer.WriteInt32(this.score);
      if (this.ranking != 0)
      {
        writer.WriteTag(88);
        writer.WriteInt32(this.ranking);
      }
      if (this.medal != 0)
      {
        writer.WriteTag(96);
        writer.WriteInt32(this.medal);
      }
      if (this.avatarInfo != 0L)
      {
        // Tag 104 is (13 << 3) | 0; avatarInfo is an int64 varint in field 13.
        writer.WriteTag(104);
        writer.WriteInt64(this.avatarInfo);
      }
      if (this.floor != 0)
      {
        writer.WriteTag(112);
        writer.WriteInt32(this.floor);
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.id = 0L;
      // name resets to "", not null, which matches what Encode sends for a null name.
      this.name = "";
      this.level = 0;
      this.score = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.id = reader.ReadInt64();
            break;
          case 18:
            this.name = reader.ReadString();
            break;
          case 24:
            this.level = reader.ReadInt32();
            break;
          case 32:
            this.icon = reader.ReadInt32();
            break;
          case 42:
            this.leagueName = reader.ReadString();
            break;
          case 48:
            this.leagueId = reader.ReadInt64();
            break;
          case 80:
            this.score = reader.ReadInt32();
            break;
          case 88:
            this.ranking = reader.ReadInt32();
            break;
          case 96:
            this.medal = reader.ReadInt32();
            break;
          case 104:
            this.avatarInfo = reader.ReadInt64();
            break;
          case 112:
            this.floor = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Settlement result for a floor: score, ranking, a reward sub-message and the activity SN.
  /// </summary>
  public class SCSendSettlementUI : MessageBase
  {
    public override int MessageID { get => 2634; }

    public int       floor { get; set; }
    public int       score { get; set; }
    public int       ranking { get; set; }
    public DDropInfo reward { get; set; }
    public int       activitySN { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.floor);
      writer.WriteTag(16);
      writer.WriteInt32(this.score);
      writer.WriteTag(24);
      writer.WriteInt32(this.ranking);
      // The reward field is written every time: tag 34, then a sub-message whose body is filled
      // only when reward is non-null.
      writer.WriteTag(34);
      writer.WriteMessage((msrw) => { if(this.reward != null) { this.reward.Encode(msrw); } });
      writer.WriteTag(40);
      writer.WriteInt32(this.activitySN);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.floor = 0;
      this.score = 0;
      this.ranking = 0;
      // reward starts as null. Each tag 34 replaces it with a fresh DDropInfo, so a second
      // occurrence replaces the first rather than merging into it.
      this.reward = null;
      this.activitySN = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.floor = reader.ReadInt32();
            break;
          case 16:
            this.score = reader.ReadInt32();
            break;
          case 24:
            this.ranking = reader.ReadInt32();
            break;
          case 34:
            reader.ReadMessage((msgr) => {
              this.reward = new DDropInfo();
              this.reward.Decode(msgr);
            });
            break;
          case 40:
            this.activitySN = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Request for the rank reward table of one activity, carried as field 1.
  /// </summary>
  public class CSRankReward : MessageBase
  {
    public override int MessageID { get => 2635; }

    public int activitySN { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.activitySN);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.activitySN = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        if(tag == 8U)
        {
          this.activitySN = reader.ReadInt32();
        }
        else
        {
          reader.SkipLastField();
        }
      }
    }
  }

  /// <summary>
  /// Reply listing rank reward bands, each a field 1 sub-message.
  /// </summary>
  public class SCRankReward : MessageBase
  {
    public override int MessageID { get => 2636; }

    public List<DRankRewardInfo> rankInfo { get; set; } = new List<DRankRewardInfo>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      for(var j = 0; j < this.rankInfo.Count; ++j)
      {
            // Tag 10 is (1 << 3) | 2; every band gets its own tag and length-delimited body.
            writer.WriteTag(10);
            DRankRewardInfo itor = this.rankInfo[j];
            writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // Cleared first so bands from an earlier decode are not kept.
      this.rankInfo.Clear();
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        if(tag == 10U)
        {
          // Stays null unless ReadMessage invokes the callback; each band is appended in stream
          // order.
          DRankRewardInfo o = null;
          reader.ReadMessage((msgr) => {
              o = new DRankRewardInfo();
              o.Decode(msgr);
          });
          this.rankInfo.Add(o);
        }
        else
        {
          reader.SkipLastField();
        }
      }
    }
  }

  /// <summary>
  /// Pairs a rank range, rankBegin and rankEnd, with its reward; all three fields are written on
  /// every Encode.
  /// </summary>
  public class DRankRewardInfo : MessageBase
  {
    public int       rankBegin { get; set; }
    public int       rankEnd { get; set; }
    public DDropInfo reward { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.rankBegin);
      writer.WriteTag(16);
      writer.WriteInt32(this.rankEnd);
      // Tag 26 is (3 << 3) | 2. The tag is emitted even when reward is null, and the callback then
      // writes nothing.
      writer.WriteTag(26);
      writer.WriteMessage((msrw) => { if(this.reward != null) { this.reward.Encode(msrw); } });
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.rankBegin = 0;
      this.rankEnd = 0;
      this.reward = null;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.rankBegin = reader.ReadInt32();
            break;
          case 16:
            this.rankEnd = reader.ReadInt32();
            break;
          case 26:
            reader.ReadMessage((msgr) => {
              this.reward = new DDropInfo();
              this.reward.Decode(msgr);
            });
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Message with no fields. Encode writes nothing, so the body is empty.
  /// </summary>
  public class CSCollectBabelReward : MessageBase
  {
    public override int MessageID { get => 2637; }
    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // Every tag is skipped, which still consumes any fields a sender includes, so the stream is
      // read to its end.
      while(reader.ReadTag() > 0U)
      {
        reader.SkipLastField();
      }
    }
  }

  /// <summary>
  /// Reply to a battle start. result is written on every Encode; every other field is written only
  /// when it holds a non-default value.
  /// </summary>
  public class SCBabelBattleStart : MessageBase
  {
    public override int MessageID { get => 2638; }

    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    private bool has__pbn__battleToken;
    private string __pbn__battleToken;
    private bool has__pbn__seed;
    private int __pbn__seed;
    private bool has__pbn__serverSeed;
    private int __pbn__serverSeed;
    private bool has__pbn__teamId;
    private int __pbn__teamId;
    /// <summary>
    /// The two booleans use a tri-state int instead of a flag pair: -1 means unset, 0 false, 1
    /// true. For example, after hasFamily = false the backing value is 0, so hasFamilySpecified is
    /// true while hasFamily reads false; ResethasFamily puts it back to -1.
    /// </summary>
    private int __pbn__battleLogPush = -1;
    private int __pbn__hasFamily = -1;
    private bool has__pbn__enemySkillRate;
    private double __pbn__enemySkillRate;
    private bool has__pbn__ident;
    private int __pbn__ident;
    public  bool result { get; set; }
    public  int errorCode { get => __pbn__errorCode; set { this.has__pbn__errorCode = true; this.__pbn__errorCode = value; } }
    public  bool errorCodeSpecified { get => this.has__pbn__errorCode; }
    public  void ReseterrorCode() => this.has__pbn__errorCode = false;
    public  string battleToken { get => this.__pbn__battleToken ?? ""; set { this.has__pbn__battleToken = true; this.__pbn__battleToken = value; } }
    public  bool battleTokenSpecified { get => this.has__pbn__battleToken; }
    public  void ResetbattleToken() => this.has__pbn__battleToken = false;
    public  DStageLevelActivityBattle info { get; set; }
    public  int seed { get => __pbn__seed; set { this.has__pbn__seed = true; this.__pbn__seed = value; } }
    public  bool seedSpecified { get => this.has__pbn__seed; }
    public  void Resetseed() => this.has__pbn__seed = false;
    public  int serverSeed { get => __pbn__serverSeed; set { this.has__pbn__serverSeed = true; this.__pbn__serverSeed = value; } }
    public  bool serverSeedSpecified { get => this.has__pbn__serverSeed; }
    public  void ResetserverSeed() => this.has__pbn__serverSeed = false;
    public  int teamId { get => __pbn__teamId; set { this.has__pbn__teamId = true; this.__pbn__teamId = value; } }
    public  bool teamIdSpecified { get => this.has__pbn__teamId; }
    public  void ResetteamId() => this.has__pbn__teamId = false;
    public  DBattleTeam battleTeam { get; set; }
    /// <summary>
    /// The getter is true only for 1, so unset (-1) and false (0) both read as false.
    /// </summary>
    public  bool battleLogPush { get => this.__pbn__battleLogPush == 1; set { this.__pbn__battleLogPush = value ? 1 : 0; } }
    public  bool battleLogPushSpecified { get => this.__pbn__battleLogPush != -1; }
    public  void ResetbattleLogPush() => this.__pbn__battleLogPush = -1;
    public  bool hasFamily { get => this.__pbn__hasFamily == 1; set { this.__pbn__hasFamily = value ? 1 : 0; } }
    public  bool hasFamilySpecified { get => this.__pbn__hasFamily != -1; }
    public  void ResethasFamily() => this.__pbn__hasFamily = -1;
    public  double enemySkillRate { get => __pbn__enemySkillRate; set { this.has__pbn__enemySkillRate = true; this.__pbn__enemySkillRate = value; } }
    public  bool enemySkillRateSpecified { get => this.has__pbn__enemySkillRate; }
    public  void ResetenemySkillRate() => this.has__pbn__enemySkillRate = false;
    public  int ident { get => __pbn__ident; set { this.has__pbn__ident = true; this.__pbn__ident = value; } }
    public  bool identSpecified { get => this.has__pbn__ident; }
    public  void Resetident() => this.has__pbn__ident = false;

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteBool(this.result);
      if (this.errorCode != 0)
      {
        writer.WriteTag(16);
        writer.WriteInt32(this.errorCode);
      }
      // The getter maps null to "", so null and empty tokens are both left off the wire.
      if (this.battleToken != "")
      {
        writer.WriteTag(26);
        writer.WriteString(this.battleToken ?? "");
      }
      // Sub-messages here are written only when present, unlike reward in SCSendSettlementUI,
      // which always emits its tag.
      if (this.info != null)
      {
        writer.WriteTag(42);
        writer.WriteMessage((msrw) => { if(this.info != null) { this.info.Encode(msrw); } });
      }
      if (this.seed != 0)
      {
        writer.WriteTag(48);
        writer.WriteInt32(this.seed);
      }
      if (this.serverSeed != 0)
      {
        writer.WriteTag(56);
        writer.WriteInt32(this.serverSeed);
      }
      if (this.teamId != 0)
      {
        writer.WriteTag(64);
        writer.WriteInt32(this.teamId);
      }
      if (this.battleTeam != null)
      {
        writer.WriteTag(74);
        writer.WriteMessage((msrw) => { if(this.battleTeam != null) { this.battleTeam.Encode(msrw); } });
      }
      // Only true is written, so on the receiving side battleLogPushSpecified becomes true only
      // when true was sent.
      if (this.battleLogPush)
      {
        writer.WriteTag(80);
        writer.WriteBool(this.battleLogPush);
      }
      if (this.hasFamily)
      {
        writer.WriteTag(88);
        writer.WriteBool(this.hasFamily);
      }
      if (this.enemySkillRate != 0.0)
      {
        // Tag 97 is (12 << 3) | 1, field 12 with the 64-bit wire type, which matches the 8-byte
        // fixed encoding of WriteDouble.
        writer.WriteTag(97);
        writer.WriteDouble(this.enemySkillRate);
      }
      if (this.ident != 0)
      {
        writer.WriteTag(104);
        writer.WriteInt32(this.ident);
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // result is the only field zeroed before the read loop.
      this.result = false;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.result = reader.ReadBool();
            break;
          case 16:
            this.errorCode = reader.ReadInt32();
            break;
          case 26:
            this.battleToken = reader.ReadString();
            break;
          case 42:
            // Each tag 42 builds a new DStageLevelActivityBattle, and a later one replaces the
            // earlier one.
            reader.ReadMessage((msgr) => {
              this.info = new DStageLevelActivityBattle();
              this.info.Decode(msgr);
            });
            break;
          case 48:
            this.seed = reader.ReadInt32();
            break;
          case 56:
            this.serverSeed = reader.ReadInt32();
            break;
          case 64:
            this.teamId = reader.ReadInt32();
            break;
          case 74:
            reader.ReadMessage((msgr) => {
              this.battleTeam = new DBattleTeam();
              this.battleTeam.Decode(msgr);
            });
            break;
          case 80:
            this.battleLogPush = reader.ReadBool();
            break;
          case 88:
            this.hasFamily = reader.ReadBool();
            break;
          // Field 12 is accepted only with the 64-bit wire type; any other wire type for that
          // field falls to default and is skipped.
          case 97:
            this.enemySkillRate = reader.ReadDouble();
            break;
          case 104:
            this.ident = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Reply listing tower buffs, each a field 1 sub-message.
  /// </summary>
  public class SCTowerBuff : MessageBase
  {
    public override int MessageID { get => 2639; }

    public List<DTowerBuff> towerBuff { get; set; } = new List<DTowerBuff>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      for(var j = 0; j < this.towerBuff.Count; ++j)
      {
            // Tag 10 per buff; a null entry still emits the tag, and the callback writes nothing
            // for it.
            writer.WriteTag(10);
            DTowerBuff itor = this.towerBuff[j];
            writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // Cleared first, so buffs from an earlier decode of this instance are not kept.
      this.towerBuff.Clear();
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        if(tag == 10U)
        {
          DTowerBuff o = null;
          reader.ReadMessage((msgr) => {
              o = new DTowerBuff();
              o.Decode(msgr);
          });
          this.towerBuff.Add(o);
        }
        else
        {
          reader.SkipLastField();
        }
      }
    }
  }

  /// <summary>
  /// A buff sn and its times count, both written on every Encode, even when 0.
  /// </summary>
  public class DTowerBuff : MessageBase
  {
    public int sn { get; set; }
    public int times { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.sn);
      writer.WriteTag(16);
      writer.WriteInt32(this.times);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.sn = 0;
      this.times = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.sn = reader.ReadInt32();
            break;
          case 16:
            this.times = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }

  /// <summary>
  /// Request holding one player id as an int64 varint in field 1 (tag 8).
  /// </summary>
  public class CSGetBabelRankHumanInfo : MessageBase
  {
    public override int MessageID { get => 2640; }

    public long humanId { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt64(this.humanId);
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      this.humanId = 0L;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        if(tag == 8U)
        {
          this.humanId = reader.ReadInt64();
        }
        else
        {
          reader.SkipLastField();
        }
      }
    }
  }

  /// <summary>
  /// Request with a team id, an sn and an optional ident, laid out as fields 1, 2 and 3 like
  /// CSBabelBattleStart.
  /// </summary>
  public class CSBeginnerQuestBattle : MessageBase
  {
    public override int MessageID { get => 2650; }

    public int teamId { get; set; }
    public int sn { get; set; }
    private bool has__pbn__ident;
    private int __pbn__ident;
    public  int ident { get => __pbn__ident; set { this.has__pbn__ident = true; this.__pbn__ident = value; } }
    public  bool identSpecified { get => this.has__pbn__ident; }
    public  void Resetident() => this.has__pbn__ident = false;

    public override void Encode(Google.Protobuf.CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(this.teamId);
      writer.WriteTag(16);
      writer.WriteInt32(this.sn);
      // As in CSBabelBattleStart, an ident of 0 is not written even if it was set explicitly.
      if (this.ident != 0)
      {
        writer.WriteTag(24);
        writer.WriteInt32(this.ident);
      }
    }

    public override void Decode(Google.Protobuf.CodedInputStream reader) {
      // The two required fields start at 0, so missing tags decode as 0.
      this.teamId = 0;
      this.sn = 0;
      uint tag;
      while((tag = reader.ReadTag()) > 0U)
      {
        switch(tag)
        {
          case 8:
            this.teamId = reader.ReadInt32();
            break;
          case 16:
            this.sn = reader.ReadInt32();
            break;
          case 24:
            this.ident = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }
}
