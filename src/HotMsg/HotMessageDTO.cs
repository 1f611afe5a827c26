/*
 * Turns game records (troops, player and ranking summaries, shop packages, switches, avatars, ad
 * and ban info, reward records, summon choices and item uses) into protobuf wire format and back,
 * each class through an Encode and a Decode override of MessageBase. Encode writes each field as a
 * tag and then its value, where the tag is the field number shifted left three bits and OR'd with
 * the wire type: 0 for varints, 2 for strings, nested messages and packed lists. Scalar and string
 * auto-properties are written on every call. Fields backed by a private has-flag and value pair
 * are written only when their value is nonzero or nonempty. Decode resets the plain properties,
 * reads tags until ReadTag returns 0 at the end of the input, sends each tag to its field and
 * skips tags it does not handle.
 */
using System.Collections.Generic;
using Google.Protobuf;
using UnityEngine;

namespace HotMsg
{
    /// <summary>
    /// Carries a troop record. Fields 1 to 5 (id, confId, level, exp, locked) are written on every
    /// Encode. Two optional fields, isNew (6) and grade (7), are written only when they hold a
    /// non-default value.
    /// </summary>
    public class DTroop : MessageBase
    {
        public int id { get; set; }

        public int confId { get; set; }

        public int level { get; set; }

        public int exp { get; set; }

        public bool locked { get; set; }

        /// <summary>
        /// Backed by __pbn__isNew, which holds three states in an int: -1 for never set, 0 for
        /// false and 1 for true. The getter compares with 1, so both -1 and 0 read as false.
        /// </summary>
        public bool isNew
        {
          get
          {
            return this.__pbn__isNew == 1;
          }
          set
          {
            this.__pbn__isNew = value ? 1 : 0;
          }
        }

        /// <summary>Gets whether the "isNew" field is set</summary>
        public bool isNewSpecified
        {
          get
          {
            // Becomes true after any assignment, including isNew = false, because the setter
            // stores 0 or 1. Only the starting value and ResetisNew leave -1.
            return this.__pbn__isNew != -1;
          }
        }

        /// <summary>Clears the value of the "isNew" field</summary>
        public void ResetisNew()
        {
          // Back to -1, so isNewSpecified turns false and isNew reads false again.
          this.__pbn__isNew = -1;
        }
        
        /// <summary>Gets or sets the value of the "grade"</summary>
        public int grade
        {
          get
          {
            return this.__pbn__grade;
          }
          set
          {
              // The flag is set on every assignment, including 0, so gradeSpecified reports
              // whether grade was assigned, whatever its value.
              this.has__pbn__grade = true;
              this.__pbn__grade = value;
          }
        }

        /// <summary>Gets whether the "grade" field is set</summary>
        public bool gradeSpecified
        {
          get
          {
            return this.has__pbn__grade;
          }
        }

        /// <summary>Clears the value of the "grade" field</summary>
        public void Resetgrade()
        {
            this.has__pbn__grade = false;
        }



        /// <summary>
        /// Each field is a tag followed by its value. For example, 40 = (5 &lt;&lt; 3) | 0 is field
        /// 5 as a varint, and 56 = (7 &lt;&lt; 3) | 0 is grade. The first five fields are written
        /// unconditionally, so a default troop still produces five tag/value pairs.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.id));

            writer.WriteTag(16);
            writer.WriteInt32((this.confId));

            writer.WriteTag(24);
            writer.WriteInt32((this.level));

            writer.WriteTag(32);
            writer.WriteInt32((this.exp));

            writer.WriteTag(40);
            // A false locked is still written (tag 40, then a zero byte), unlike isNew below.
            writer.WriteBool((this.locked));

            // Only a true isNew is written. False and never-set both leave tag 48 out, so a reader
            // cannot tell them apart.
            if (this.isNew)
            {
                writer.WriteTag(48);
                writer.WriteBool((this.isNew));
            }
            
            // Encode tests the value, not gradeSpecified. A grade explicitly set to 0 is omitted
            // like an unset one, and a fresh receiver reads it back as 0 with gradeSpecified
            // false.
            if (this.grade != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt32((this.grade));
            }
        }

        /// <summary>
        /// Resets the five always-written fields so that a missing tag leaves its default. It then
        /// reads tags until ReadTag returns 0, which marks the end of the input. If a tag repeats,
        /// the later value overwrites the earlier one.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {

            this.id = 0;
            this.confId = 0;
            this.level = 0;
            this.exp = 0;
            this.locked = false;

            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.id = reader.ReadInt32();
                        }
                        break;

                    case 16:
                        {
                            this.confId = reader.ReadInt32();
                        }
                        break;
                    case 24:
                        {
                            this.level = reader.ReadInt32();
                        }
                        break;
                    case 32:
                        {
                            this.exp = reader.ReadInt32();
                        }
                        break;
                    case 40:
                        {
                            this.locked = reader.ReadBool();
                        }
                        break;
                     case 48:
                         {
                             // Going through the setter stores 1 or 0, so isNewSpecified becomes
                             // true whenever tag 48 is present, even when its value is false.
                             this.isNew = reader.ReadBool();
                         }
                         break;
                     
                    case 56:
                        {
                            // Assigning through the property sets has__pbn__grade, so
                            // gradeSpecified reports true after tag 56 is decoded.
                            this.grade = reader.ReadInt32();
                        }
                        break;
                    // Skips any other tag. That covers an unknown field number, or a known number
                    // sent with a different wire type, such as tag 10 (field 1 as
                    // length-delimited). Newer senders therefore do not break this reader.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// The -1 starting value is the "not set" marker that isNewSpecified checks. It must stay
        /// distinct from the 0 and 1 the setter stores.
        /// </summary>
        private int __pbn__isNew = -1;
        
        /// <summary>
        /// Set by the grade setter, cleared by Resetgrade and read by gradeSpecified. It is a
        /// separate flag because 0 is both the default and a valid grade.
        /// </summary>
        private bool has__pbn__grade;
        private int __pbn__grade;
    }

    /// <summary>
    /// Player summary. id through imageId (fields 2 to 6) are always written, heros is a repeated
    /// nested message (field 7), and fields 8 to 16 are optional, written only when nonzero or
    /// nonempty. Field number 1 is not used, so a tag 8 arriving from a sender falls to the default
    /// case and is skipped.
    /// </summary>
    public class DPlayerInfo : MessageBase
    {
        public long id { get; set; }

        public string name { get; set; }

        public int level { get; set; }

        public int medal { get; set; }

        public int imageId { get; set; }

        /// <summary>
        /// Starts as an empty list so that Encode can read Count and Decode can Clear and Add
        /// without checks. Assigning null here would make both throw.
        /// </summary>
        public List<DMatchHero> heros { get; set; } = new List<DMatchHero>();

        /// <summary>Gets or sets the value of the "globalRank"</summary>
        public int globalRank
        {
            get
            {
                return this.__pbn__globalRank;
            }
            set
            {
                // Every optional field below follows the same pattern. The setter marks the
                // has-flag and stores the value, the Specified property returns the flag, and the
                // Reset method clears the flag.
                this.has__pbn__globalRank = true;
                this.__pbn__globalRank = value;
            }
        }

        /// <summary>Gets whether the "globalRank" field is set</summary>
        public bool globalRankSpecified
        {
            get
            {
                return this.has__pbn__globalRank;
            }
        }

        /// <summary>Clears the value of the "globalRank" field</summary>
        public void ResetglobalRank()
        {
            this.has__pbn__globalRank = false;
        }

        /// <summary>
        /// 社团ID
        /// </summary>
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

        /// <summary>Gets whether the "leagueId" field is set</summary>
        public bool leagueIdSpecified
        {
            get
            {
                return this.has__pbn__leagueId;
            }
        }

        /// <summary>Clears the value of the "leagueId" field</summary>
        public void ResetleagueId()
        {
            this.has__pbn__leagueId = false;
        }

        /// <summary>
        /// 社团名
        /// </summary>
        public string leagueName
        {
            get
            {
                // A null backing value reads as an empty string. Encode relies on this: its single
                // != "" test skips both a null and an empty league name.
                return this.__pbn__leagueName ?? "";
            }
            set
            {
                this.has__pbn__leagueName = true;
                this.__pbn__leagueName = value;
            }
        }

        /// <summary>Gets whether the "leagueName" field is set</summary>
        public bool leagueNameSpecified
        {
            get
            {
                return this.has__pbn__leagueName;
            }
        }

        /// <summary>Clears the value of the "leagueName" field</summary>
        public void ResetleagueName()
        {
            this.has__pbn__leagueName = false;
        }

        /// <summary>
        /// 社团战旗
        /// </summary>
        public int banner
        {
            get
            {
                return this.__pbn__banner;
            }
            set
            {
                this.has__pbn__banner = true;
                this.__pbn__banner = value;
            }
        }

        /// <summary>Gets whether the "banner" field is set</summary>
        public bool bannerSpecified
        {
            get
            {
                return this.has__pbn__banner;
            }
        }

        /// <summary>Clears the value of the "banner" field</summary>
        public void Resetbanner()
        {
            this.has__pbn__banner = false;
        }

        public int bannerBack
        {
            get
            {
                return this.__pbn__bannerBack;
            }
            set
            {
                this.has__pbn__bannerBack = true;
                this.__pbn__bannerBack = value;
            }
        }
        /// <summary>Gets whether the "bannerBack" field is set</summary>
        public bool bannerBackSpecified
        {
            get
            {
                return this.has__pbn__bannerBack;
            }
        }

        /// <summary>Clears the value of the "bannerBack" field</summary>
        public void ResetbannerBack()
        {
            this.has__pbn__bannerBack = false;
        }

        /// <summary>
        /// 社团mVip等级
        /// </summary>
        public int rank
        {
            get
            {
                return this.__pbn__rank;
            }
            set
            {
                this.has__pbn__rank = true;
                this.__pbn__rank = value;
            }
        }

        /// <summary>Gets whether the "rank" field is set</summary>
        public bool rankSpecified
        {
            get
            {
                return this.has__pbn__rank;
            }
        }

        /// <summary>Clears the value of the "rank" field</summary>
        public void Resetrank()
        {
            this.has__pbn__rank = false;
        }

        /// <summary>
        /// 社团中玩家加入社团的时间
        /// </summary>
        public long joinTime
        {
            get
            {
                return this.__pbn__joinTime;
            }
            set
            {
                this.has__pbn__joinTime = true;
                this.__pbn__joinTime = value;
            }
        }

        /// <summary>Gets whether the "joinTime" field is set</summary>
        public bool joinTimeSpecified
        {
            get
            {
                return this.has__pbn__joinTime;
            }
        }

        /// <summary>Clears the value of the "joinTime" field</summary>
        public void ResetjoinTime()
        {
            this.has__pbn__joinTime = false;
        }

        /// <summary>
        /// 玩家的最近活跃时间
        /// </summary>
        public long lastActiveTime
        {
            get
            {
                return this.__pbn__lastActiveTime;
            }
            set
            {
                this.has__pbn__lastActiveTime = true;
                this.__pbn__lastActiveTime = value;
            }
        }

        /// <summary>Gets whether the "lastActiveTime" field is set</summary>
        public bool lastActiveTimeSpecified
        {
            get
            {
                return this.has__pbn__lastActiveTime;
            }
        }

        /// <summary>Clears the value of the "lastActiveTime" field</summary>
        public void ResetlastActiveTime()
        {
            this.has__pbn__lastActiveTime = false;
        }
        
        /// <summary>
        /// 玩家头像Info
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

        /// <summary>Gets whether the "avatarInfo" field is set</summary>
        public bool avatarInfoSpecified
        {
            get
            {
                return this.has__pbn__avatarInfo;
            }
        }

        /// <summary>Clears the value of the "avatarInfo" field</summary>
        public void ResetavatarInfo()
        {
            this.has__pbn__avatarInfo = false;
        }


        public override void Encode(CodedOutputStream writer)
        {
            // Tag 16 = (2 << 3) | 0, so id is field 2 as a varint, written as a 64-bit integer.
            writer.WriteTag(16);
            writer.WriteInt64((this.id));

            // Tag 26 = (3 << 3) | 2, a length-delimited string. A null name is sent as an empty
            // string, so a receiver sees "" either way.
            writer.WriteTag(26);
            writer.WriteString((this.name ?? ""));

            writer.WriteTag(32);
            writer.WriteInt32((this.level));

            writer.WriteTag(40);
            writer.WriteInt32((this.medal));

            writer.WriteTag(48);
            writer.WriteInt32((this.imageId));

            // Each hero gets its own tag 58 (field 7, wire type 2) followed by a nested message,
            // one per list entry in list order. An empty list writes nothing for this field. The
            // callback encodes the entry with its own Encode, and does nothing when the entry is
            // null.
            for (int i = 0; i < this.heros.Count; ++i)
            {
                writer.WriteTag(58);
                var itor = this.heros[i];
                writer.WriteMessage((msrw) =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }

            // From here on, optional fields are written only when nonzero. The Specified flags are
            // not consulted, so an assigned 0 is left out too, and the receiver reads it back as 0
            // with the flag false.
            if (this.globalRank != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32((this.globalRank));
            }

            if (this.leagueId != 0)
            {
                writer.WriteTag(72);
                writer.WriteInt64(this.leagueId);
            }

            // Because leagueName's getter turns null into "", this comparison skips both null and
            // empty names.
            if (this.leagueName != "")
            {
                writer.WriteTag(82);
                writer.WriteString((this.leagueName ?? ""));
            }

            if (this.banner != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt32((this.banner));
            }

            if (this.bannerBack != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32((this.bannerBack));
            }

            if (this.rank != 0)
            {
                writer.WriteTag(104);
                writer.WriteInt32((this.rank));
            }

            if (this.joinTime != 0)
            {
                writer.WriteTag(112);
                writer.WriteInt64(this.joinTime);
            }

            if (this.lastActiveTime != 0)
            {
                writer.WriteTag(120);
                writer.WriteInt64(this.lastActiveTime);
            }
            
            // Tag 128 = (16 << 3) | 0, field 16. It is the first tag in this message past 127, so
            // as a varint it takes two bytes, 0x80 0x01, instead of one.
            if (this.avatarInfo != 0)
            {
                writer.WriteTag(128);
                writer.WriteInt64(this.avatarInfo);
            }
        }

        /// <summary>
        /// Resets the always-written fields and empties heros before reading. Decoding into a
        /// reused instance therefore does not append to heroes from an earlier message.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.id = 0;
            this.name = "";
            this.level = 0;
            this.medal = 0;
            this.imageId = 0;
            this.heros.Clear();

            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 16:
                        {
                            this.id = reader.ReadInt64();
                        }
                        break;
                    case 26:
                        {
                            this.name = reader.ReadString();
                        }
                        break;
                    case 32:
                        {
                            this.level = reader.ReadInt32();
                        }
                        break;
                    case 40:
                        {
                            this.medal = reader.ReadInt32();
                        }
                        break;
                    case 48:
                        {
                            this.imageId = reader.ReadInt32();
                        }
                        break;
                    case 58:
                        {
                            // msg is assigned inside the callback that ReadMessage runs over the
                            // nested bytes, and added to heros after that call returns. Each tag
                            // 58 adds one entry, in the order received.
                            DMatchHero msg = null;

                            reader.ReadMessage((msgr) =>
                                    {
                                        msg = new DMatchHero();
                                        msg.Decode(msgr);
                                    });
                            this.heros.Add(msg);
                        }
                        break;
                    case 64:
                        {
                            // Optional fields are assigned through their setters, so each tag that
                            // arrives also turns on its Specified flag.
                            this.globalRank = reader.ReadInt32();
                        }
                        break;
                    case 72:
                        {
                            this.leagueId = reader.ReadInt64();
                        }
                        break;
                    case 82:
                        {
                            this.leagueName = reader.ReadString();
                        }
                        break;
                    case 88:
                        {
                            this.banner = reader.ReadInt32();
                        }
                        break;
                    case 96:
                        {
                            this.bannerBack = reader.ReadInt32();
                        }
                        break;
                    case 104:
                        {
                            this.rank = reader.ReadInt32();
                        }
                        break;
                    case 112:
                        {
                            this.joinTime = reader.ReadInt64();
                        }
                        break;
                    case 120:
                        {
                            this.lastActiveTime = reader.ReadInt64();
                        }
                        break;
                    // ReadTag returns the full two-byte tag as 128, which matches the constant
                    // that Encode writes for avatarInfo.
                    case 128:
                        {
                            this.avatarInfo = reader.ReadInt64();
                        }
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Each optional field pairs a has-flag with its value. The flag is set by the setter,
        /// cleared by the Reset method and reported by the Specified property.
        /// </summary>
        private bool has__pbn__globalRank;
        private int __pbn__globalRank;

        private bool has__pbn__leagueId;
        private long __pbn__leagueId;

        private bool has__pbn__leagueName;
        private string __pbn__leagueName;

        private bool has__pbn__banner;
        private int __pbn__banner;
        
        private bool has__pbn__bannerBack;
        private int __pbn__bannerBack;

        private bool has__pbn__rank;
        private int __pbn__rank;

        private bool has__pbn__joinTime;
        private long __pbn__joinTime;

        private bool has__pbn__lastActiveTime;
        private long __pbn__lastActiveTime;
        
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
    }

    /// <summary>
    /// Shop package description. Sixteen fields (numbers 1 to 16) are written on every Encode, and
    /// the nine strings among them are sent as empty when null. Four optional ints, dropId,
    /// allianceGift, sellType and voucherNum (fields 17 to 20), are written only when nonzero.
    /// </summary>
    public class DRechargePackage : MessageBase
    {
        public int sn { get; set; }

        public int type { get; set; }

        public string name { get; set; }

        public string desc { get; set; }

        public string rechargeImage { get; set; }
        
        public string bgImage { get; set; }

        public string layout { get; set; }
        
        public int priority { get; set; }
        
        public string priceId { get; set; }

        public string showPrice { get; set; }

        public int coinNumber { get; set; }

        public string labelDesc { get; set; }

        public string labelColor { get; set; }

        public int discount { get; set; }

        public int limitType { get; set; }

        public int limitNum { get; set; }

        /// <summary>Gets or sets the value of the "dropId"</summary>
        public int dropId
        {
            get
            {
                return this.__pbn__dropId;
            }
            set
            {
                // Like the other optional properties here, the setter marks the value as specified
                // even when it is 0, but Encode decides on the value alone.
                this.has__pbn__dropId = true;
                this.__pbn__dropId = value;
            }
        }

        /// <summary>Gets whether the "dropId" field is set</summary>
        public bool dropIdSpecified
        {
            get
            {
                return this.has__pbn__dropId;
            }
        }

        /// <summary>Clears the value of the "dropId" field</summary>
        public void ResetdropId()
        {
            this.has__pbn__dropId = false;
        }

        /// <summary>Gets or sets the value of the "allianceGift"</summary>
        public int allianceGift
        {
            get
            {
                return this.__pbn__allianceGift;
            }
            set
            {
                this.has__pbn__allianceGift = true;
                this.__pbn__allianceGift = value;
            }
        }

        /// <summary>Gets whether the "allianceGift" field is set</summary>
        public bool allianceGiftSpecified
        {
            get
            {
                return this.has__pbn__allianceGift;
            }
        }

        /// <summary>Clears the value of the "allianceGift" field</summary>
        public void ResetallianceGift()
        {
            this.has__pbn__allianceGift = false;
        }

        public int sellType
        {
            get
            {
                return this.__pbn__sellType;
            }
            set
            {
                this.has__pbn__sellType = true;
                this.__pbn__sellType = value;
            }
        }

        /// <summary>Gets whether the "sellType" field is set</summary>
        public bool sellTypeSpecified
        {
            get
            {
                return this.has__pbn__sellType;
            }
        }

        /// <summary>Clears the value of the "sellType" field</summary>
        public void ResetsellType()
        {
            this.has__pbn__sellType = false;
        }

        public int voucherNum
        {
            get
            {
                return this.__pbn__voucherNum;
            }
            set
            {
                this.has__pbn__voucherNum = true;
                this.__pbn__voucherNum = value;
            }
        }

        /// <summary>Gets whether the "voucherNum" field is set</summary>
        public bool voucherNumSpecified
        {
            get
            {
                return this.has__pbn__voucherNum;
            }
        }

        /// <summary>Clears the value of the "voucherNum" field</summary>
        public void ResetvoucherNum()
        {
            this.has__pbn__voucherNum = false;
        }

        /// <summary>
        /// Tags run through the field numbers in order. For example, 34 = (4 &lt;&lt; 3) | 2 is
        /// desc as a string and 112 = (14 &lt;&lt; 3) | 0 is discount as a varint. Strings use wire
        /// type 2 and ints wire type 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.sn));

            writer.WriteTag(16);
            writer.WriteInt32((this.type));

            writer.WriteTag(26);
            // Every string here goes through ?? "", so a null property is written as a zero-length
            // string rather than omitted.
            writer.WriteString((this.name ?? ""));
            
            writer.WriteTag(34);
            writer.WriteString((this.desc ?? ""));

            writer.WriteTag(42);
            writer.WriteString((this.rechargeImage ?? ""));

            writer.WriteTag(50);
            writer.WriteString((this.bgImage ?? ""));

            writer.WriteTag(58);
            writer.WriteString((this.layout ?? ""));

            writer.WriteTag(64);
            writer.WriteInt32((this.priority));

            writer.WriteTag(74);
            writer.WriteString((this.priceId ?? ""));

            writer.WriteTag(82);
            writer.WriteString((this.showPrice ?? ""));

            writer.WriteTag(88);
            writer.WriteInt32((this.coinNumber));

            writer.WriteTag(98);
            writer.WriteString((this.labelDesc ?? ""));

            writer.WriteTag(106);
            writer.WriteString((this.labelColor ?? ""));

            writer.WriteTag(112);
            writer.WriteInt32((this.discount));

            writer.WriteTag(120);
            writer.WriteInt32((this.limitType));

            // Tag 128 (field 16) and every later tag in this message need two varint bytes.
            writer.WriteTag(128);
            writer.WriteInt32((this.limitNum));

            // The four optional fields are written only when nonzero, whatever their Specified
            // flags say.
            if (this.dropId != 0)
            {
                writer.WriteTag(136);
                writer.WriteInt32((this.dropId));
            }

            if (this.allianceGift != 0)
            {
                writer.WriteTag(144);
                writer.WriteInt32((this.allianceGift));
            }

            if (this.sellType != 0)
            {
                writer.WriteTag(152);
                writer.WriteInt32((this.sellType));
            }

            if (this.voucherNum != 0)
            {
                // Tag 160 = (20 << 3) | 0, field 20, the highest number this message uses.
                writer.WriteTag(160);
                writer.WriteInt32((this.voucherNum));
            }
        }

        /// <summary>
        /// Resets all sixteen always-written fields. Strings go to "" so that a package with a
        /// missing string reads back as empty rather than null.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.type = 0;
            this.name = "";
            this.desc = "";
            this.rechargeImage = "";
            this.bgImage = "";
            this.layout = "";
            this.priority = 0;
            this.priceId = "";
            this.showPrice = "";
            this.coinNumber = 0;
            this.labelDesc = "";
            this.labelColor = "";
            this.discount = 0;
            this.limitType = 0;
            this.limitNum = 0;

            uint num;

            while ((num = reader.ReadTag()) != 0U)
            {
                switch (num)
                {
                    case 8:
                        {
                            this.sn = reader.ReadInt32();
                        }
                        break;

                    case 16:
                        {
                            this.type = reader.ReadInt32();
                        }
                        break;
                    case 26:
                        {
                            this.name = reader.ReadString();
                        }
                        break;
                    case 34:
                        {
                            this.desc = reader.ReadString();
                        }
                        break;
                    case 42:
                        {
                            this.rechargeImage = reader.ReadString();
                        }
                        break;
                    case 50:
                        {
                            this.bgImage = reader.ReadString();
                        }
                        break;
                    case 58:
                        {
                            this.layout = reader.ReadString();
                        }
                        break;
                    case 64:
                        {
                            this.priority = reader.ReadInt32();
                        }
                        break;
                    case 74:
                        {
                            this.priceId = reader.ReadString();
                        }
                        break;
                    case 82:
                        {
                            this.showPrice = reader.ReadString();
                        }
                        break;
                    case 88:
                        {
                            this.coinNumber = reader.ReadInt32();
                        }
                        break;
                    case 98:
                        {
                            this.labelDesc = reader.ReadString();
                        }
                        break;
                    case 106:
                        {
                            this.labelColor = reader.ReadString();
                        }
                        break;
                    case 112:
                        {
                            this.discount = reader.ReadInt32();
                        }
                        break;
                    case 120:
                        {
                            this.limitType = reader.ReadInt32();
                        }
                        break;
                    case 128:
                        {
                            this.limitNum = reader.ReadInt32();
                        }
                        break;
                    // From tag 136 (field 17) on, values are assigned through the optional
                    // setters, which also mark them as specified.
                    case 136:
                        {
                            this.dropId = reader.ReadInt32();
                        }
                        break;
                    case 144:
                        {
                            this.allianceGift = reader.ReadInt32();
                        }
                        break;
                    case 152:
                        {
                            this.sellType = reader.ReadInt32();
                        }
                        break;

                    case 160:
                        {
                            this.voucherNum = reader.ReadInt32();
                        }
                        break;
                    // Unknown tags, including any field numbers above 20, are skipped so that the
                    // rest of the package still decodes.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Has-flag and value pairs that back the four optional properties and their Specified and
        /// Reset members.
        /// </summary>
        private bool has__pbn__dropId;
        private int __pbn__dropId;

        private bool has__pbn__allianceGift;
        private int __pbn__allianceGift;

        private bool has__pbn__sellType;
        private int __pbn__sellType;
        
        private bool has__pbn__voucherNum;
        private int __pbn__voucherNum;
    }

    /// <summary>
    /// Three always-written fields: sn and buyNum as int32 and leftTime as int64 (fields 1 to 3).
    /// </summary>
    public class DShopGiftBag : MessageBase
    {
        public int sn { get; set; }

        public int buyNum { get; set; }

        public long leftTime { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.sn));

            writer.WriteTag(16);
            writer.WriteInt32((this.buyNum));

            writer.WriteTag(24);
            // Written even when 0, so a receiver always sees tag 24 = (3 << 3) | 0.
            writer.WriteInt64(this.leftTime);
        }

        /// <summary>
        /// Absent tags leave the values at 0 after the reset, and a repeated tag keeps its last
        /// value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.buyNum = 0;
            this.leftTime = 0;

            uint num;

            while ((num = reader.ReadTag()) != 0U)
            {
                switch (num)
                {
                    case 8:
                        {
                            this.sn = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.buyNum = reader.ReadInt32();
                        }
                        break;
                    case 24:
                        {
                            this.leftTime = reader.ReadInt64();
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
    /// A key/value pair of strings, fields 1 and 2, both length-delimited: tag 10 = (1 &lt;&lt; 3)
    /// | 2 and tag 18 = (2 &lt;&lt; 3) | 2.
    /// </summary>
    public class DGameSwitch:MessageBase
    {
        public string switchKey { get; set; }

        public string switchValue { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // A null key or value is sent as an empty string, so after a round trip null and ""
            // cannot be told apart.
            writer.WriteTag(10);
            writer.WriteString((this.switchKey ?? ""));

            writer.WriteTag(18);
            writer.WriteString((this.switchValue ?? ""));
        }

        /// <summary>
        /// Both strings start as "", so an absent tag reads back as empty, never null.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.switchKey = "";
            this.switchValue = "";
            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 10:
                        {
                            this.switchKey = reader.ReadString();
                        }
                        break;
                    case 18:
                        {
                            this.switchValue = reader.ReadString();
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
    /// Pairs an avatar sn (int32, field 1) with an ownTime (int64, field 2). Both are always
    /// written.
    /// </summary>
    public class DBuyAvatar : MessageBase
    {
        public int avatarSn { get; set; } // 购买的头像sn
        public long ownTime { get; set; } //拥有时间 -1表示永久
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.avatarSn));

            writer.WriteTag(16);
            // A negative value such as -1 is encoded as a ten-byte varint, and Decode's ReadInt64
            // restores it exactly.
            writer.WriteInt64((this.ownTime));
        }
        
        /// <summary>
        /// Both fields start at 0, so a message without tag 16 reads back with ownTime 0, which
        /// differs from -1.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.avatarSn = 0;
            this.ownTime = 0;
            
            uint num;
            while ((num = reader.ReadTag()) != 0U)
            {
                switch (num)
                {
                    case 8:
                        {
                            this.avatarSn = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.ownTime = reader.ReadInt64();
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
    /// Carries a headSn and a list of effect sns. It writes the list packed but accepts it either
    /// packed or unpacked when decoding.
    /// </summary>
    public class DAvatarEffect : MessageBase 
    {
        public int headSn { get; set; } //对应哪个英雄的
        /// <summary>
        /// Starts empty and must stay non-null: Encode reads Count inside the writer callback, and
        /// Decode calls Clear.
        /// </summary>
        public List<int> effectSns { get; set; } = new List<int>();//特效

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.headSn));
            
            // Tag 18 = (2 << 3) | 2 sends the whole list as one length-delimited block of int32
            // varints. The tag is written even when the list is empty.
            writer.WriteTag(18);
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < this.effectSns.Count; ++i)
                {
                    var itor = this.effectSns[i];
                    listw.WriteInt32((itor));
                }
            });
        }
        
        /// <summary>
        /// Clears effectSns first so that decoding into a reused instance starts from an empty
        /// list. Entries from several tags are appended in arrival order.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.headSn = 0;
            this.effectSns.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.headSn = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            // Tag 16 = (2 << 3) | 0 is field 2 sent as unpacked varints.
                            // ReadRepeatedUnPacked receives that tag, and each int its callback
                            // reads is appended.
                            reader.ReadRepeatedUnPacked(16, (listr) =>
                            {
                                var msg = listr.ReadInt32();
                                this.effectSns.Add(msg);
                            });
                            break;
                        }
                    case 18:
                        {
                            // Tag 18 is the packed form that Encode writes. Every int the callback
                            // reads from the block is appended, so both encodings can feed the
                            // same list.
                            reader.ReadRepeated((listr) =>
                            {
                                var msg = listr.ReadInt32();
                                this.effectSns.Add(msg);
                            });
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
    /// Two always-written int32 fields, adType and useNum, as tags 8 and 16 (fields 1 and 2).
    /// </summary>
    public class DAdinfo : MessageBase 
    {
        public int adType { get; set; }
        public int useNum { get; set; }
        
         public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.adType));

            writer.WriteTag(16);
            writer.WriteInt32((this.useNum));
        }

        /// <summary>
        /// Both fields reset to 0, then each tag overwrites its field. Unknown tags are skipped.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.adType = 0;
            this.useNum = 0;
            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.adType = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.useNum = reader.ReadInt32();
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
    /// Ban record: a type (int32, field 1), an expiry time (int64, field 2) and a reason (string,
    /// field 3). All three are written on every Encode.
    /// </summary>
    public class DBaninfo : MessageBase 
    {
        public int banType { get; set; }//封号类型
        public long banTime { get; set; }//封号到期时间  //-1--永久
        public string banReason { get; set; }//封号原因
        

         public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.banType));

            writer.WriteTag(16);
            // Written through WriteInt64 so that negative markers keep their full 64-bit value, at
            // ten bytes on the wire.
            writer.WriteInt64(this.banTime);

            writer.WriteTag(26);
            // Tag 26 = (3 << 3) | 2. A null reason is sent as an empty string.
            writer.WriteString((this.banReason ?? ""));
        }

        /// <summary>
        /// Resets all three fields. banReason starts as "", so an absent reason reads back empty
        /// rather than null.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.banType = 0;
            this.banTime = 0;
            this.banReason = "";
            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.banType = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.banTime = reader.ReadInt64();
                        }
                        break;
                    case 26:
                        {
                            this.banReason = reader.ReadString();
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
    /// Ranking row. id, name and level (fields 1 to 3) and score (field 10) are always written.
    /// icon, leagueName and leagueId (4 to 6) and ranking, medal and avatarInfo (11 to 13) are
    /// optional, written only when nonzero or nonempty. Field numbers 7 to 9 are not used, so tags
    /// for them are skipped on decode.
    /// </summary>
    public class DRankingInfo : MessageBase
    {
        public long id { get; set; }

        public string name { get; set; }

        public int level { get; set; }
        
        /// <summary>Gets or sets the value of the "icon"</summary>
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

        /// <summary>Gets whether the "icon" field is set</summary>
        public bool iconSpecified
        {
            get
            {
                return this.has__pbn__icon;
            }
        }

        /// <summary>Clears the value of the "icon" field</summary>
        public void Reseticon()
        {
            this.has__pbn__icon = false;
        }

        /// <summary>
        /// 社团名
        /// </summary>
        public string leagueName
        {
            get
            {
                // A null backing value reads as "", which Encode's != "" test relies on to omit
                // the name.
                return this.__pbn__leagueName ?? "";
            }
            set
            {
                this.has__pbn__leagueName = true;
                this.__pbn__leagueName = value;
            }
        }

        /// <summary>Gets whether the "leagueName" field is set</summary>
        public bool leagueNameSpecified
        {
            get
            {
                return this.has__pbn__leagueName;
            }
        }

        /// <summary>Clears the value of the "leagueName" field</summary>
        public void ResetleagueName()
        {
            this.has__pbn__leagueName = false;
        }

        /// <summary>
        /// 社团ID
        /// </summary>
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

        /// <summary>Gets whether the "leagueId" field is set</summary>
        public bool leagueIdSpecified
        {
            get
            {
                return this.has__pbn__leagueId;
            }
        }

        /// <summary>Clears the value of the "leagueId" field</summary>
        public void ResetleagueId()
        {
            this.has__pbn__leagueId = false;
        }

        public int score { get; set; }
        
        /// <summary>Gets or sets the value of the "ranking"</summary>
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

        /// <summary>Gets whether the "ranking" field is set</summary>
        public bool rankingSpecified
        {
            get
            {
                return this.has__pbn__ranking;
            }
        }

        /// <summary>Clears the value of the "ranking" field</summary>
        public void Resetranking()
        {
            this.has__pbn__ranking = false;
        }
        
        /// <summary>Gets or sets the value of the "medal"</summary>
        public int medal
        {
            get
            {
                return this.__pbn__medal;
            }
            set
            {
                this.has__pbn__medal = true;
                this.__pbn__medal = value;
            }
        }

        /// <summary>Gets whether the "medal" field is set</summary>
        public bool medalSpecified
        {
            get
            {
                return this.has__pbn__medal;
            }
        }

        /// <summary>Clears the value of the "medal" field</summary>
        public void Resetmedal()
        {
            this.has__pbn__medal = false;
        }
        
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

        /// <summary>Gets whether the "avatarInfo" field is set</summary>
        public bool avatarInfoSpecified
        {
            get
            {
                return this.has__pbn__avatarInfo;
            }
        }

        /// <summary>Clears the value of the "avatarInfo" field</summary>
        public void ResetavatarInfo()
        {
            this.has__pbn__avatarInfo = false;
        }
        
        /// <summary>
        /// Tags follow field numbers, so the sequence jumps from 48 for leagueId (field 6) to 80 =
        /// (10 &lt;&lt; 3) | 0 for score. Any change to a number here must be matched in Decode's
        /// case labels.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt64((this.id));

            writer.WriteTag(18);
            writer.WriteString((this.name ?? ""));

            writer.WriteTag(24);
            writer.WriteInt32((this.level));

            // Written only when nonzero. Encode checks the value, not iconSpecified.
            if (this.icon != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32((this.icon));
            }
            
            // The getter's null-to-"" conversion lets this one test skip both null and empty
            // league names.
            if (this.leagueName != "")
            {
                writer.WriteTag(42);
                writer.WriteString((this.leagueName ?? ""));
            }

            if (this.leagueId != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt64(this.leagueId);
            }

            // score is always written, even when 0, unlike the optional fields around it.
            writer.WriteTag(80);
            writer.WriteInt32((this.score));

            if (this.ranking != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt32((this.ranking));
            }
            
            if (this.medal != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32((this.medal));
            }

            if (this.avatarInfo != 0)
            {
                writer.WriteTag(104);
                // Tag 104 = (13 << 3) | 0, the highest field in this message. It still fits in a
                // single varint byte.
                writer.WriteInt64(this.avatarInfo);
            }
        }

        /// <summary>
        /// Only id, name, level and score are reset before the loop. The optional fields are set
        /// through their setters when their tags appear, which also marks them as specified.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.id = 0;
            this.name = "";
            this.level = 0;
            this.score = 0;

            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.id = reader.ReadInt64();
                        }
                        break;
                    case 18:
                        {
                            this.name = reader.ReadString();
                        }
                        break;
                    case 24:
                        {
                            this.level = reader.ReadInt32();
                        }
                        break;

                    case 32:
                        {
                            this.icon = reader.ReadInt32();
                        }
                        break;
                    case 42:
                        {
                            this.leagueName = reader.ReadString();
                        }
                        break;
                    case 48:
                        {
                            this.leagueId = reader.ReadInt64();
                        }
                        break;
                    case 80:
                        {
                            this.score = reader.ReadInt32();
                        }
                        break;
                    case 88:
                        {
                            this.ranking = reader.ReadInt32();
                        }
                        break;
                    case 96:
                        {
                            this.medal = reader.ReadInt32();
                        }
                        break;
                    case 104:
                        {
                            this.avatarInfo = reader.ReadInt64();
                        }
                        break;
                    // Skips unused numbers such as 7 to 9, and any newer fields, without stopping
                    // the loop.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

        /// <summary>
        /// Has-flag and value pairs behind the six optional properties. Each flag is set by its
        /// setter and cleared by its Reset method.
        /// </summary>
        private bool has__pbn__icon;
        private int __pbn__icon;

        private bool has__pbn__leagueName;
        private string __pbn__leagueName;

        private bool has__pbn__leagueId;
        private long __pbn__leagueId;

        private bool has__pbn__ranking;
        private int __pbn__ranking;
        
        private bool has__pbn__medal;
        private int __pbn__medal;

        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
    }

    /// <summary>
    /// Reward record with a type (field 1), a time (field 2) and two lists of DBonus messages:
    /// rewards as field 3 and consumes as field 4.
    /// </summary>
    public class DRewardRecord : MessageBase
    {
        public int rewardType { get; set; }
        public long rewardTime { get; set; }
        /// <summary>
        /// Both lists start empty and must not be set to null, since Encode reads Count and Decode
        /// calls Clear on them.
        /// </summary>
        public List<DBonus> rewards { get; set; } = new List<DBonus>();
        public List<DBonus> consumes { get; set; } = new List<DBonus>();
        
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.rewardType));

            writer.WriteTag(16);
            writer.WriteInt64(this.rewardTime);

            // One tag 26 = (3 << 3) | 2 plus a nested message per reward, in list order. An empty
            // list writes nothing.
            for (int i = 0; i < this.rewards.Count; ++i)
            {
                writer.WriteTag(26);
                var itor = this.rewards[i];
                writer.WriteMessage((msrw) => {
                        if (itor != null)
                        {
                            itor.Encode(msrw);
                        }
                    });
            }

            // Consumes use tag 34 = (4 << 3) | 2, so the two lists stay separate on the wire even
            // though both hold DBonus.
            for (int i = 0; i < this.consumes.Count; ++i)
            {
                writer.WriteTag(34);
                var itor = this.consumes[i];
                writer.WriteMessage((msrw) => {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        /// <summary>
        /// Clears both lists first. Each tag 26 or 34 then appends one decoded DBonus to the
        /// matching list, keeping arrival order.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.rewardType = 0;
            this.rewardTime = 0;
            this.rewards.Clear();
            this.consumes.Clear();

            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.rewardType = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.rewardTime = reader.ReadInt64();
                        }
                        break;
                    case 26:
                        {
                            DBonus msg = null;

                            // msg is created and decoded inside the callback that ReadMessage runs
                            // over the nested bytes, then added after that call returns.
                            reader.ReadMessage((msgr) => {
                                msg = new DBonus();
                                msg.Decode(msgr);
                            });
                            this.rewards.Add(msg);
                        }
                        break;
                    case 34:
                        {
                            DBonus msg = null;

                            reader.ReadMessage((msgr) => {
                                msg = new DBonus();
                                msg.Decode(msgr);
                            });
                            this.consumes.Add(msg);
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
    /// Four always-written int32 fields, index, typeId, heroId and summonSn, as fields 1 to 4 with
    /// tags 8, 16, 24 and 32.
    /// </summary>
    public class DSummonOptionalInfo : MessageBase
    {
        public int index { get; set; }
        public int typeId { get; set; }
        public int heroId { get; set; }
        public int summonSn { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.index));

            writer.WriteTag(16);
            writer.WriteInt32((this.typeId));

            writer.WriteTag(24);
            writer.WriteInt32((this.heroId));

            writer.WriteTag(32);
            writer.WriteInt32((this.summonSn));
        }

        /// <summary>
        /// All four fields reset to 0, so a missing tag reads back as 0. A repeated tag keeps its
        /// last value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.index = 0;
            this.typeId = 0;
            this.heroId = 0;
            this.summonSn = 0;
            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.index = reader.ReadInt32();
                        }
                        break;

                    case 16:
                        {
                            this.typeId = reader.ReadInt32();
                        }
                        break;
                    case 24:
                        {
                            this.heroId = reader.ReadInt32();
                        }
                        break;
                    case 32:
                        {
                            this.summonSn = reader.ReadInt32();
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
    /// An item sn and a count, fields 1 and 2 as int32 varints, both always written.
    /// </summary>
    public class DItemUse : MessageBase
    {
        public int sn { get; set; }

        public int count { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32((this.sn));

            writer.WriteTag(16);
            writer.WriteInt32((this.count));
        }

        /// <summary>
        /// Resets both fields to 0, then reads tags until the input ends. Unknown tags are skipped.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.count = 0;
            uint tag;

            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.sn = reader.ReadInt32();
                        }
                        break;
                    case 16:
                        {
                            this.count = reader.ReadInt32();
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
