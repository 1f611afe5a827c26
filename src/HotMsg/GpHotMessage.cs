/*
 * Defines message classes that write themselves to and read themselves from the Protocol Buffers
 * wire format through Google.Protobuf's coded streams, each overriding Encode and Decode from
 * MessageBase. Encode writes each field as a tag followed by its value. Each tag is a precomputed
 * constant equal to field number times eight plus wire type. Decode first resets fields to their
 * defaults, then loops on ReadTag until it returns 0, switches on the same tag constants, and
 * hands any other tag to SkipLastField. Nested and repeated message fields go through WriteMessage
 * and ReadMessage callbacks into the inner class's own Encode and Decode, so an outer class
 * depends on its inner classes keeping their tags matched.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    /// <summary>
    /// Flat record of twelve scalar fields, all written on every Encode, so a zero or empty value
    /// still costs a tag and a value on the wire. Strings use wire type 2 (icon's tag 18 = 2
    /// &lt;&lt; 3 | 2) and integers wire type 0 (sn's tag 8 = 1 &lt;&lt; 3 | 0).
    /// </summary>
    public class DActivityBattlepassQuestConf : MessageBase
    {
        public int sn { get; set; }
        public string icon { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int uiFlag { get; set; }
        public int type { get; set; }
        public int nextQuestId { get; set; }
        public int objectiveType { get; set; }
        public string objectiveParam1 { get; set; }
        public string objectiveParam2 { get; set; }
        public int objectiveValue { get; set; }
        public int rewardExpCount { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            writer.WriteTag(18);
            // A null string is written as an empty one, and Decode also starts strings at an empty
            // value, so null never survives a round trip.
            writer.WriteString(this.icon ?? "");
            writer.WriteTag(26);
            writer.WriteString(this.name ?? "");
            writer.WriteTag(34);
            writer.WriteString(this.description ?? "");
            writer.WriteTag(40);
            writer.WriteInt32(this.uiFlag);
            writer.WriteTag(48);
            writer.WriteInt32(this.type);
            writer.WriteTag(56);
            writer.WriteInt32(this.nextQuestId);
            writer.WriteTag(64);
            writer.WriteInt32(this.objectiveType);
            writer.WriteTag(74);
            writer.WriteString(this.objectiveParam1 ?? "");
            writer.WriteTag(82);
            writer.WriteString(this.objectiveParam2 ?? "");
            // Tag 96 is field 12 (96 >> 3 = 12, 96 & 7 = 0). Field number 11 is not written by
            // this class, and a field 11 that does arrive goes to SkipLastField in Decode.
            writer.WriteTag(96);
            writer.WriteInt32(this.objectiveValue);
            writer.WriteTag(104);
            writer.WriteInt32(this.rewardExpCount);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Every field is reset before reading. Without this, an instance reused for a second
            // Decode would keep the previous message's value for any field the new input leaves
            // out.
            this.sn = 0;
            this.icon = "";
            this.name = "";
            this.description = "";
            this.uiFlag = 0;
            this.type = 0;
            this.nextQuestId = 0;
            this.objectiveType = 0;
            this.objectiveParam1 = "";
            this.objectiveParam2 = "";
            this.objectiveValue = 0;
            this.rewardExpCount = 0;
            uint tag;
            // ReadTag returns 0 at the end of the current input or nested-message limit, which
            // ends the loop. Tags are matched exactly, so a known field number sent with a
            // different wire type falls to default and is skipped.
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 18:
                        this.icon = reader.ReadString();
                        break;
                    case 26:
                        this.name = reader.ReadString();
                        break;
                    case 34:
                        this.description = reader.ReadString();
                        break;
                    case 40:
                        this.uiFlag = reader.ReadInt32();
                        break;
                    case 48:
                        this.type = reader.ReadInt32();
                        break;
                    case 56:
                        this.nextQuestId = reader.ReadInt32();
                        break;
                    case 64:
                        this.objectiveType = reader.ReadInt32();
                        break;
                    case 74:
                        this.objectiveParam1 = reader.ReadString();
                        break;
                    case 82:
                        this.objectiveParam2 = reader.ReadString();
                        break;
                    case 96:
                        this.objectiveValue = reader.ReadInt32();
                        break;
                    case 104:
                        this.rewardExpCount = reader.ReadInt32();
                        break;
                    // Unknown tags are skipped rather than rejected, so a sender may add fields
                    // without breaking this reader. The skipped values are discarded and are not
                    // kept for a later Encode.
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Level record of eleven int32 fields and one float. Encode writes all of them in field order
    /// 1 to 12, and Decode accepts them by tag in any order.
    /// </summary>
    public class DActivityBattlepassLevelConf : MessageBase
    {
        public int level { get; set; }
        public int reqExp { get; set; }
        public int freePassRewardType { get; set; }
        public int freePassRewardId { get; set; }
        public int freePassRewardCount { get; set; }
        public int battlePassRewardType { get; set; }
        public int battlePassRewardId { get; set; }
        public int battlePassRewardCount { get; set; }
        public int reviewLevel { get; set; }
        public float reqGemsPerExp { get; set; }
        public int freePassUIFlag { get; set; }
        public int battlePassUIFlag { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.level);
            writer.WriteTag(16);
            writer.WriteInt32(this.reqExp);
            writer.WriteTag(24);
            writer.WriteInt32(this.freePassRewardType);
            writer.WriteTag(32);
            writer.WriteInt32(this.freePassRewardId);
            writer.WriteTag(40);
            writer.WriteInt32(this.freePassRewardCount);
            writer.WriteTag(48);
            writer.WriteInt32(this.battlePassRewardType);
            writer.WriteTag(56);
            writer.WriteInt32(this.battlePassRewardId);
            writer.WriteTag(64);
            writer.WriteInt32(this.battlePassRewardCount);
            writer.WriteTag(72);
            writer.WriteInt32(this.reviewLevel);
            // Tag 85 is field 10 with wire type 5 (10 << 3 | 5 = 85), the fixed 32-bit form. The
            // float therefore always takes four bytes after the tag instead of a varint.
            writer.WriteTag(85);
            writer.WriteFloat(this.reqGemsPerExp);
            writer.WriteTag(88);
            writer.WriteInt32(this.freePassUIFlag);
            writer.WriteTag(96);
            writer.WriteInt32(this.battlePassUIFlag);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.level = 0;
            this.reqExp = 0;
            this.freePassRewardType = 0;
            this.freePassRewardId = 0;
            this.freePassRewardCount = 0;
            this.battlePassRewardType = 0;
            this.battlePassRewardId = 0;
            this.battlePassRewardCount = 0;
            this.reviewLevel = 0;
            this.reqGemsPerExp = 0.0f;
            this.freePassUIFlag = 0;
            this.battlePassUIFlag = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.level = reader.ReadInt32();
                        break;
                    case 16:
                        this.reqExp = reader.ReadInt32();
                        break;
                    case 24:
                        this.freePassRewardType = reader.ReadInt32();
                        break;
                    case 32:
                        this.freePassRewardId = reader.ReadInt32();
                        break;
                    case 40:
                        this.freePassRewardCount = reader.ReadInt32();
                        break;
                    case 48:
                        this.battlePassRewardType = reader.ReadInt32();
                        break;
                    case 56:
                        this.battlePassRewardId = reader.ReadInt32();
                        break;
                    case 64:
                        this.battlePassRewardCount = reader.ReadInt32();
                        break;
                    case 72:
                        this.reviewLevel = reader.ReadInt32();
                        break;
                    // Must stay 85 to match the WriteFloat tag above. A float arriving under
                    // another wire type hits default and is skipped, leaving reqGemsPerExp at
                    // 0.0f.
                    case 85:
                        this.reqGemsPerExp = reader.ReadFloat();
                        break;
                    case 88:
                        this.freePassUIFlag = reader.ReadInt32();
                        break;
                    case 96:
                        this.battlePassUIFlag = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries a chapter id, an award flag, a list of DChapterTaskInfo entries and an optional
    /// DDropInfo. Encode writes fields 1 and 2 before the repeated field 3; Decode is tag-driven
    /// and does not rely on that order.
    /// </summary>
    public class SCSyncChapterInfo : MessageBase
    {
        /// <summary>
        /// A fixed constant per class; Encode does not put it into the encoded body.
        /// </summary>
        public override int MessageID => 2725;
        public int chapterId { get; set; }
        /// <summary>
        /// Initialized here so Encode can loop over it without a null check. Decode clears this
        /// same list instead of replacing it, so anyone holding the reference sees the new
        /// contents.
        /// </summary>
        public List<DChapterTaskInfo> chapterTaskInfos { get; set; } = new List<DChapterTaskInfo>();
        public bool isAward { get; set; }
        public DDropInfo reward { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.chapterId);
            writer.WriteTag(16);
            writer.WriteBool(this.isAward);
            // One tag 26 (field 3, wire type 2) is written per entry. An empty list writes nothing
            // at all for field 3.
            for (int i = 0; i < this.chapterTaskInfos.Count; ++i)
            {
                writer.WriteTag(26);
                // The callback captures this loop-local entry, so each invocation reads the
                // element of its own iteration.
                DChapterTaskInfo __item = this.chapterTaskInfos[i];
                // A null entry still gets its tag 26, but the callback writes no fields for it, so
                // the entry is not dropped from the encoded sequence.
                writer.WriteMessage((msgw) => { if (__item != null) { __item.Encode(msgw); } });
            }
            // Field 4 is left out entirely when reward is null. Because Decode starts reward at
            // null, an absent tag 34 reads back as null.
            if (this.reward != null)
            {
                writer.WriteTag(34);
                writer.WriteMessage((msgw) => { if (reward != null) { reward.Encode(msgw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.chapterId = 0;
            this.isAward = false;
            this.reward = null;
            // The list is cleared alongside the scalar resets, so entries from an earlier Decode
            // are not mixed with new ones.
            this.chapterTaskInfos.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.chapterId = reader.ReadInt32();
                        break;
                    case 16:
                        this.isAward = reader.ReadBool();
                        break;
                    case 26:
                        {
                            // Starts null and is assigned inside the callback, which builds a new
                            // DChapterTaskInfo and decodes the nested bytes into it. The result is
                            // appended, so entries keep their wire order.
                            DChapterTaskInfo __item = null;
                            reader.ReadMessage((msgr) => { __item = new DChapterTaskInfo(); __item.Decode(msgr); });
                            this.chapterTaskInfos.Add(__item);
                            break;
                        }
                    case 34:
                        // A second tag 34 replaces reward with a new instance, so the last
                        // occurrence wins; nothing is merged.
                        reader.ReadMessage((msgr) => { reward = new DDropInfo(); reward.Decode(msgr); });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Single-field message with taskSn as field 1. A taskSn of 0 is still written as tag 8
    /// followed by 0.
    /// </summary>
    public class CSChapterTaskAward : MessageBase
    {
        public override int MessageID => 2726;
        public int taskSn { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.taskSn);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.taskSn = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.taskSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same shape as CSChapterTaskAward, with chapterSn as field 1. For equal values the two encode
    /// to identical bytes; only their MessageID values differ.
    /// </summary>
    public class CSChapterAward : MessageBase
    {
        public override int MessageID => 2727;
        public int chapterSn { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.chapterSn);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.chapterSn = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.chapterSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Has no fields. Encode writes zero bytes, and Decode consumes and discards whatever fields
    /// arrive, so the class carries nothing beyond its MessageID.
    /// </summary>
    public class CSSelectHeroTalent : MessageBase
    {
        public override int MessageID => 2728;
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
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
    /// Per-task entry used as the element type of SCSyncChapterInfo.chapterTaskInfos. sn is 32-bit
    /// and currentValue is 64-bit, and both flags are booleans written as varint 0 or 1.
    /// </summary>
    public class DChapterTaskInfo : MessageBase
    {
        public int sn { get; set; }
        public long currentValue { get; set; }
        public bool isAward { get; set; }
        public bool canAward { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            writer.WriteTag(16);
            // WriteInt64 writes a varint, so a negative currentValue takes ten bytes. A count up
            // to 127 takes one byte and one up to 16383 takes two.
            writer.WriteInt64(this.currentValue);
            writer.WriteTag(24);
            writer.WriteBool(this.isAward);
            writer.WriteTag(32);
            writer.WriteBool(this.canAward);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.currentValue = 0L;
            this.isAward = false;
            this.canAward = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.currentValue = reader.ReadInt64();
                        break;
                    case 24:
                        this.isAward = reader.ReadBool();
                        break;
                    case 32:
                        this.canAward = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sends sn, a list of DCustomPackageInfo entries and endTime. Encode places the repeated field
    /// 2 between fields 1 and 3, each entry as its own tag 18 record.
    /// </summary>
    public class SCCustomPackageInit : MessageBase
    {
        public override int MessageID => 2730;
        public int sn { get; set; }
        public List<DCustomPackageInfo> infos { get; set; } = new List<DCustomPackageInfo>();
        public long endTime { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            for (int i = 0; i < this.infos.Count; ++i)
            {
                writer.WriteTag(18);
                DCustomPackageInfo __item = this.infos[i];
                // As in SCSyncChapterInfo, a null entry still gets its tag, and the callback
                // writes nothing for it.
                writer.WriteMessage((msgw) => { if (__item != null) { __item.Encode(msgw); } });
            }
            writer.WriteTag(24);
            writer.WriteInt64(this.endTime);
        }
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            // Cleared rather than reassigned, so the instance created by the property initializer
            // is reused across Decode calls.
            this.infos.Clear();
            this.endTime = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 18:
                        {
                            DCustomPackageInfo __item = null;
                            reader.ReadMessage((msgr) => { __item = new DCustomPackageInfo(); __item.Decode(msgr); });
                            this.infos.Add(__item);
                            break;
                        }
                    case 24:
                        this.endTime = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Package entry with two always-written ints and three optional sellSn ints. Each optional
    /// value lives in a private backing field paired with a has flag; the setter raises the flag
    /// and the matching Reset method lowers it.
    /// </summary>
    public class DCustomPackageInfo : MessageBase
    {
        public int sn { get; set; }
        public int buyAmount { get; set; }
        /// <summary>
        /// Set to true by every assignment to sellSn1, including an assignment of 0 and the one
        /// Decode makes. sellSn1Specified reads it back.
        /// </summary>
        private bool has__pbn__sellSn1;
        private int __pbn__sellSn1;
        public int sellSn1
        {
            get
            {
                return this.__pbn__sellSn1;
            }
            set
            {
                this.has__pbn__sellSn1 = true;
                this.__pbn__sellSn1 = value;
            }
        }
        public bool sellSn1Specified
        {
            get
            {
                return this.has__pbn__sellSn1;
            }
        }
        /// <summary>
        /// Lowers only the flag. The getter still returns the old value, and Encode tests the value
        /// rather than the flag, so it still writes a nonzero value after a reset.
        /// </summary>
        public void ResetsellSn1()
        {
            this.has__pbn__sellSn1 = false;
        }
        private bool has__pbn__sellSn2;
        private int __pbn__sellSn2;
        public int sellSn2
        {
            get
            {
                return this.__pbn__sellSn2;
            }
            set
            {
                this.has__pbn__sellSn2 = true;
                this.__pbn__sellSn2 = value;
            }
        }
        public bool sellSn2Specified
        {
            get
            {
                return this.has__pbn__sellSn2;
            }
        }
        /// <summary>
        /// Same rule as ResetsellSn1: the stored value is kept, and only sellSn2Specified changes.
        /// </summary>
        public void ResetsellSn2()
        {
            this.has__pbn__sellSn2 = false;
        }
        private bool has__pbn__sellSn3;
        private int __pbn__sellSn3;
        public int sellSn3
        {
            get
            {
                return this.__pbn__sellSn3;
            }
            set
            {
                this.has__pbn__sellSn3 = true;
                this.__pbn__sellSn3 = value;
            }
        }
        public bool sellSn3Specified
        {
            get
            {
                return this.has__pbn__sellSn3;
            }
        }
        public void ResetsellSn3()
        {
            this.has__pbn__sellSn3 = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            writer.WriteTag(16);
            writer.WriteInt32(this.buyAmount);
            // Whether the field is written depends on the value, not on sellSn1Specified. If
            // sellSn1 is set to 0, the flag here is true but no tag 24 is written, so a freshly
            // decoded copy reports sellSn1Specified as false. A value of 7 writes tag 24 followed
            // by 7.
            if (this.sellSn1 != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.sellSn1);
            }
            if (this.sellSn2 != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.sellSn2);
            }
            if (this.sellSn3 != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.sellSn3);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only sn and buyAmount are reset. The three sellSn values and their flags are left as
            // they were unless tags 24, 32 or 40 appear in this input. Decoding into a new
            // instance therefore gives flags that reflect exactly which tags were sent.
            this.sn = 0;
            this.buyAmount = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.buyAmount = reader.ReadInt32();
                        break;
                    case 24:
                        // Assigned through the setter, so receiving tag 24 also raises
                        // sellSn1Specified.
                        this.sellSn1 = reader.ReadInt32();
                        break;
                    case 32:
                        this.sellSn2 = reader.ReadInt32();
                        break;
                    case 40:
                        this.sellSn3 = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries only a repeated DCustomPackageInfo list as field 1 (tag 10 = 1 &lt;&lt; 3 | 2). An
    /// empty list encodes to zero bytes, the same body as a field-less message.
    /// </summary>
    public class SCCustomPackageUpdate : MessageBase
    {
        public override int MessageID => 2731;
        public List<DCustomPackageInfo> mod { get; set; } = new List<DCustomPackageInfo>();
        public override void Encode(CodedOutputStream writer)
        {
            for (int i = 0; i < this.mod.Count; ++i)
            {
                writer.WriteTag(10);
                DCustomPackageInfo __item = this.mod[i];
                writer.WriteMessage((msgw) => { if (__item != null) { __item.Encode(msgw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Clearing first means each Decode yields only the entries of the current input, in
            // wire order.
            this.mod.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            DCustomPackageInfo __item = null;
                            reader.ReadMessage((msgr) => { __item = new DCustomPackageInfo(); __item.Decode(msgr); });
                            this.mod.Add(__item);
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
    /// Request with activitySn and packageSn as fields 1 and 2, plus three optional sellSn fields
    /// as fields 3 to 5. The sellSn fields use the same has-flag, reset and zero-omission rules as
    /// DCustomPackageInfo.
    /// </summary>
    public class CSChoosePackage : MessageBase
    {
        public override int MessageID => 2732;
        public int activitySn { get; set; }
        public int packageSn { get; set; }
        private bool has__pbn__sellSn1;
        private int __pbn__sellSn1;
        public int sellSn1
        {
            get
            {
                return this.__pbn__sellSn1;
            }
            set
            {
                this.has__pbn__sellSn1 = true;
                this.__pbn__sellSn1 = value;
            }
        }
        public bool sellSn1Specified
        {
            get
            {
                return this.has__pbn__sellSn1;
            }
        }
        public void ResetsellSn1()
        {
            this.has__pbn__sellSn1 = false;
        }
        private bool has__pbn__sellSn2;
        private int __pbn__sellSn2;
        public int sellSn2
        {
            get
            {
                return this.__pbn__sellSn2;
            }
            set
            {
                this.has__pbn__sellSn2 = true;
                this.__pbn__sellSn2 = value;
            }
        }
        public bool sellSn2Specified
        {
            get
            {
                return this.has__pbn__sellSn2;
            }
        }
        public void ResetsellSn2()
        {
            this.has__pbn__sellSn2 = false;
        }
        private bool has__pbn__sellSn3;
        private int __pbn__sellSn3;
        public int sellSn3
        {
            get
            {
                return this.__pbn__sellSn3;
            }
            set
            {
                this.has__pbn__sellSn3 = true;
                this.__pbn__sellSn3 = value;
            }
        }
        public bool sellSn3Specified
        {
            get
            {
                return this.has__pbn__sellSn3;
            }
        }
        public void ResetsellSn3()
        {
            this.has__pbn__sellSn3 = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.activitySn);
            writer.WriteTag(16);
            writer.WriteInt32(this.packageSn);
            // Left out when zero, whatever sellSn1Specified says, so the receiver cannot tell an
            // explicit 0 from a value that was never set.
            if (this.sellSn1 != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.sellSn1);
            }
            if (this.sellSn2 != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.sellSn2);
            }
            if (this.sellSn3 != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.sellSn3);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only the two plain ints are reset. The sellSn values and flags persist across Decode
            // calls on the same instance unless their tags are resent.
            this.activitySn = 0;
            this.packageSn = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.activitySn = reader.ReadInt32();
                        break;
                    case 16:
                        this.packageSn = reader.ReadInt32();
                        break;
                    case 24:
                        this.sellSn1 = reader.ReadInt32();
                        break;
                    case 32:
                        this.sellSn2 = reader.ReadInt32();
                        break;
                    case 40:
                        this.sellSn3 = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reply with a boolean result as field 1 and an optional errorCode as field 2. errorCode
    /// follows the same has-flag pattern as the sellSn fields.
    /// </summary>
    public class SCChoosePackage : MessageBase
    {
        public override int MessageID => 2733;
        public bool result { get; set; }
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public int errorCode
        {
            get
            {
                return this.__pbn__errorCode;
            }
            set
            {
                this.has__pbn__errorCode = true;
                this.__pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // An errorCode of 0 is not written. On decode, errorCode and errorCodeSpecified then
            // keep whatever the instance held before. A code of 3 writes tag 16 followed by 3.
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset here. errorCode changes only when tag 16 arrives.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.result = reader.ReadBool();
                        break;
                    case 16:
                        this.errorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds two ints and a list of int puzzles. It overrides MessageID and also appears embedded
    /// as field 5 of SCValhallaBoonInfo.
    /// </summary>
    public class DValhallaBoonInfo : MessageBase
    {
        public override int MessageID => 2734;
        public int puzzleReward { get; set; }
        public int rewardChapter { get; set; }
        public List<int> puzzles { get; set; } = new List<int>();
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.puzzleReward);
            writer.WriteTag(16);
            writer.WriteInt32(this.rewardChapter);
            // Tag 26 marks field 3 as length-delimited, so all the callback's ints share this
            // single tag. It is written even when puzzles is empty.
            writer.WriteTag(26);
            // Writes each element in list order as an int32 varint. For puzzles [3, 5] the
            // callback emits the varints 3 and 5, one byte each.
            writer.WriteRepeated((listw) => { for (int i = 0; i < puzzles.Count; ++i) { int __item = puzzles[i]; listw.WriteInt32(__item); } });
        }
        public override void Decode(CodedInputStream reader)
        {
            this.puzzleReward = 0;
            this.rewardChapter = 0;
            this.puzzles.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.puzzleReward = reader.ReadInt32();
                        break;
                    case 16:
                        this.rewardChapter = reader.ReadInt32();
                        break;
                    // Tag 24 is field 3 as a plain varint, the one-tag-per-element form. Accepting
                    // it as well as 26 lets Decode read either encoding of a repeated int field
                    // into the same list.
                    case 24:
                        {
                            reader.ReadRepeatedUnPacked(24, (listr) => { int __q = listr.ReadInt32(); puzzles.Add(__q); });
                            break;
                        }
                    case 26:
                        {
                            // Both cases append, so runs of either form in one message are
                            // concatenated in arrival order.
                            reader.ReadRepeated((listr) => { int __q = listr.ReadInt32(); puzzles.Add(__q); });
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
    /// Carries sn, formal, a start and end time as int64 varints, and a nested DValhallaBoonInfo as
    /// field 5.
    /// </summary>
    public class SCValhallaBoonInfo : MessageBase
    {
        public override int MessageID => 2735;
        public int sn { get; set; }
        public int formal { get; set; }
        public long startTime { get; set; }
        public long endTime { get; set; }
        public DValhallaBoonInfo info { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            writer.WriteTag(16);
            writer.WriteInt32(this.formal);
            writer.WriteTag(24);
            writer.WriteInt64(this.startTime);
            writer.WriteTag(32);
            writer.WriteInt64(this.endTime);
            // Unlike reward in SCSyncChapterInfo, tag 42 is written even when info is null; the
            // callback then encodes nothing. On the reading side, the tag 42 callback creates a
            // new DValhallaBoonInfo.
            writer.WriteTag(42);
            writer.WriteMessage((msgw) => { if (info != null) { info.Encode(msgw); } });
        }
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.formal = 0;
            this.startTime = 0L;
            this.endTime = 0L;
            // Reset to null so that, when tag 42 is absent from the input, no earlier nested
            // object survives.
            this.info = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.formal = reader.ReadInt32();
                        break;
                    case 24:
                        this.startTime = reader.ReadInt64();
                        break;
                    case 32:
                        this.endTime = reader.ReadInt64();
                        break;
                    case 42:
                        reader.ReadMessage((msgr) => { info = new DValhallaBoonInfo(); info.Decode(msgr); });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Update carrying puzzle and puzzleReward as always-written fields 1 and 3, with rewardChapter
    /// as an optional field 2 tracked by a has flag.
    /// </summary>
    public class SCValhallaBoonUpdate : MessageBase
    {
        public override int MessageID => 2736;
        public int puzzle { get; set; }
        private bool has__pbn__rewardChapter;
        private int __pbn__rewardChapter;
        public int rewardChapter
        {
            get
            {
                return this.__pbn__rewardChapter;
            }
            set
            {
                this.has__pbn__rewardChapter = true;
                this.__pbn__rewardChapter = value;
            }
        }
        public bool rewardChapterSpecified
        {
            get
            {
                return this.has__pbn__rewardChapter;
            }
        }
        public void ResetrewardChapter()
        {
            this.has__pbn__rewardChapter = false;
        }
        public int puzzleReward { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.puzzle);
            // Left out when zero, so a rewardChapter of 0 and an unset one look the same on the
            // wire.
            if (this.rewardChapter != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.rewardChapter);
            }
            writer.WriteTag(24);
            writer.WriteInt32(this.puzzleReward);
        }
        public override void Decode(CodedInputStream reader)
        {
            // rewardChapter is not reset here and keeps its earlier value and flag unless tag 16
            // arrives.
            this.puzzle = 0;
            this.puzzleReward = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.puzzle = reader.ReadInt32();
                        break;
                    case 16:
                        this.rewardChapter = reader.ReadInt32();
                        break;
                    case 24:
                        this.puzzleReward = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Has no fields. Encode writes nothing and Decode skips everything it reads, leaving MessageID
    /// as the class's only content.
    /// </summary>
    public class CSValhallaPuzzleReward : MessageBase
    {
        public override int MessageID => 2737;
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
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
    /// Result carrying puzzleReward and an optional DDropInfo written as field 2 only when it is
    /// non-null. Decode resets dropInfo to null, so a missing tag 18 reads back as null.
    /// </summary>
    public class SCValhallaPuzzleReward : MessageBase
    {
        public override int MessageID => 2738;
        public int puzzleReward { get; set; }
        public DDropInfo dropInfo { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.puzzleReward);
            if (this.dropInfo != null)
            {
                writer.WriteTag(18);
                writer.WriteMessage((msgw) => { if (dropInfo != null) { dropInfo.Encode(msgw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.puzzleReward = 0;
            this.dropInfo = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.puzzleReward = reader.ReadInt32();
                        break;
                    case 18:
                        // Each tag 18 replaces dropInfo with a newly decoded instance, so the last
                        // occurrence in the input wins.
                        reader.ReadMessage((msgr) => { dropInfo = new DDropInfo(); dropInfo.Decode(msgr); });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
} // namespace HotMsg
