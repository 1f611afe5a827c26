/*
 * Protocol-buffer message classes, each a MessageBase subclass with its own fixed MessageID, an
 * Encode that writes its fields to a CodedOutputStream and a Decode that reads them back from a
 * CodedInputStream. Encode writes fields in ascending field number. Decode loops over tags until
 * ReadTag returns 0, switches on the full tag value (field number shifted left three bits, or'd
 * with the wire type) and skips any tag it does not recognise. Nested types such as DHero,
 * DMatchHero, DBattleTeam and DMatchInfo are written and read through delegates that call that
 * type's own Encode or Decode. Optional scalars keep a has-flag beside their value, but Encode
 * decides whether to write them from the value alone.
 */
using System.Collections.Generic;
using Google.Protobuf;


namespace HotMsg
{
    /// <summary>
    /// Message with MessageID 1536 holding a result flag, an optional error code, an optional
    /// nested DHero as field 3 and two optional integers as fields 4 and 5.
    /// </summary>
    public class SCHeroInherit : MessageBase
    {
        /// <summary>
        /// Each has__pbn__ flag turns true when its value is assigned through the setter, including
        /// the assignments Decode makes. It is what the matching Specified property reports.
        /// </summary>
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;
        private	bool has__pbn__headPhotoSn;
        private	int __pbn__headPhotoSn;
        private	bool has__pbn__headEffectSn;
        private	int __pbn__headEffectSn;

        /// <summary>
        /// Every class here returns a different constant: 1536 to 1544 for the first nine and 1601
        /// to 1607 for the seven after them.
        /// </summary>
        public	override int MessageID
        {
            get
            {
                return 1536;
            }
        }

        /// <summary>
        /// result has no presence flag. Encode writes it every time, even when false, and Decode
        /// resets it to false before reading.
        /// </summary>
        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
        {
            get
            {
                return this.__pbn__errorCode;
            }
            // Any assignment marks the field as specified, including an assignment of 0.
            set
            {
                this.has__pbn__errorCode = true;
                this.__pbn__errorCode = value;
            }
        }
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        /// <summary>
        /// Only the flag is cleared and the stored value stays. Encode tests the value, not the
        /// flag, so a non-zero errorCode is still written after a reset.
        /// </summary>
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        public	DHero hero
        {
            get;
            set;
        }
        public	int headPhotoSn
        {
            get
            {
                return this.__pbn__headPhotoSn;
            }
            set
            {
                this.has__pbn__headPhotoSn = true;
                this.__pbn__headPhotoSn = value;
            }
        }
        public	bool headPhotoSnSpecified
        {
            get
            {
                return this.has__pbn__headPhotoSn;
            }
        }
        public	void ResetheadPhotoSn()
        {
            this.has__pbn__headPhotoSn = false;
        }
        public	int headEffectSn
        {
            get
            {
                return this.__pbn__headEffectSn;
            }
            set
            {
                this.has__pbn__headEffectSn = true;
                this.__pbn__headEffectSn = value;
            }
        }
        public	bool headEffectSnSpecified
        {
            get
            {
                return this.has__pbn__headEffectSn;
            }
        }
        public	void ResetheadEffectSn()
        {
            this.has__pbn__headEffectSn = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0. Because result is written
            // unconditionally, a false result still costs two bytes, the tag 8 and the value 0.
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Zero counts as absent and is not written. Negative codes are still written, and
            // WriteInt32 sign-extends them, so errorCode = -1 takes the tag byte plus ten varint
            // bytes.
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            if (this.hero != null)
            {
                // Tag 26 is field 3 with wire type 2 (3 << 3 | 2), the length-delimited type that
                // a nested message uses.
                writer.WriteTag(26);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (this.hero != null)
                    {
                        this.hero.Encode(msrw);
                    }
                }
                );
            }
            // Fields 4 and 5 use tags 32 and 40 (4 << 3 and 5 << 3, varint). Like errorCode, each
            // is left out when its value is 0.
            if (this.headPhotoSn != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.headPhotoSn);
            }
            if (this.headEffectSn != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.headEffectSn);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only result is reset before reading. errorCode, hero and the two head fields keep
            // whatever this instance held when the stream omits them.
            this.result = false;
            uint tag;
            // ReadTag returns 0 when no input is left, which ends the loop. A duplicated scalar
            // field simply overwrites the earlier value, so the last one wins.
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        // The value goes through the property setter, so a received 0 still makes
                        // errorCodeSpecified true.
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 26u:
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            // Each occurrence of tag 26 replaces hero with a fresh DHero, so a
                            // repeated field 3 keeps only the last copy instead of merging the
                            // copies.
                            this.hero = new DHero();
                            this.hero.Decode(msgr);
                        }
                        );
                        break;
                    case 32u:
                        this.headPhotoSn = reader.ReadInt32();
                        break;
                    case 40u:
                        this.headEffectSn = reader.ReadInt32();
                        break;
                    default:
                        // Unrecognised tags are skipped, including a known field number sent with
                        // another wire type. For example, field 1 as tag 10 lands here rather than
                        // in case 8.
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1537 holding a single integer heroId as field 1 (tag 8, varint).
    /// </summary>
    public class CSHeroBreak : MessageBase
    {

        public	override int MessageID
        {
            get
            {
                return 1537;
            }
        }

        public	int heroId
        {
            get;
            set;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // heroId is written even when it is 0, so the encoded body always has at least two
            // bytes.
            writer.WriteTag(8);
            writer.WriteInt32(this.heroId);
        }

        public	override void Decode(CodedInputStream reader)
        {
            // heroId returns to 0 first, so an absent field 1 decodes as 0 instead of a value left
            // from an earlier decode.
            this.heroId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 8u)
                {
                    this.heroId = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1538 holding result, an optional errorCode and an optional nested
    /// DHero, under the same field numbers and tags as SCHeroInherit's first three fields.
    /// </summary>
    public class SCHeroBreak : MessageBase
    {
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;

        public	override int MessageID
        {
            get
            {
                return 1538;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        public	DHero hero
        {
            get;
            set;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // errorCode is left out when 0, so a receiver sees errorCodeSpecified false for a zero
            // code.
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // Field 3 is written only when hero is non-null. A null hero leaves nothing on the
            // wire, and the receiver's hero keeps its prior value.
            if (this.hero != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (this.hero != null)
                    {
                        this.hero.Encode(msrw);
                    }
                }
                );
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only result is reset here. errorCode and hero carry over from a previous decode when
            // absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 26u:
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            // A later tag 26 replaces the DHero built by an earlier one.
                            this.hero = new DHero();
                            this.hero.Decode(msgr);
                        }
                        );
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1539 holding a list of DHeroBreakTaskInfo entries as repeated field
    /// 1.
    /// </summary>
    public class SCHeroBreakTask : MessageBase
    {
        /// <summary>
        /// Starts as an empty list. Encode reads Count and Decode calls Clear without a null check,
        /// so the property must not be set to null before either runs.
        /// </summary>
        public	List<DHeroBreakTaskInfo> breakTasks
        {
            get;
            set;
        } = new List<DHeroBreakTaskInfo>();

        public	override int MessageID
        {
            get
            {
                return 1539;
            }
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // Each element gets its own tag 10 (field 1, wire type 2) followed by its own
            // length-delimited body. An empty list writes nothing at all.
            for (int i = 0; i < this.breakTasks.Count; i++)
            {
                writer.WriteTag(10);
                // The element is copied into a variable declared inside the loop, so each delegate
                // captures its own element rather than the shared index i.
                DHeroBreakTaskInfo itor = this.breakTasks[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // The list is cleared first, so entries from an earlier decode do not pile up with the
            // new ones.
            this.breakTasks.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 10u)
                {
                    // item is assigned inside the delegate and appended after ReadMessage returns.
                    // Each tag 10 therefore adds exactly one entry, in the order the entries
                    // appear on the wire.
                    DHeroBreakTaskInfo item = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        item = new DHeroBreakTaskInfo();
                        item.Decode(msgr);
                    }
                    );
                    this.breakTasks.Add(item);
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1540 holding a targetId as field 1 and a list of integer useIds as
    /// repeated field 2.
    /// </summary>
    public class CSHeroBreakUpgrade : MessageBase
    {
        /// <summary>
        /// Starts as an empty list. Encode and Decode use it without a null check.
        /// </summary>
        public	List<int> useIds
        {
            get;
            set;
        } = new List<int>();

        public	override int MessageID
        {
            get
            {
                return 1540;
            }
        }

        public	int targetId
        {
            get;
            set;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // targetId is written unconditionally, even when 0.
            writer.WriteTag(8);
            writer.WriteInt32(this.targetId);
            // Tag 18 is field 2 with wire type 2, so useIds is sent packed, with all values in one
            // length-delimited block. The tag is written even when useIds is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.useIds.Count; i++)
                {
                    int itor = this.useIds[i];
                    listw.WriteInt32(itor);
                }
            }
            );
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Both fields are reset before reading, so the decoded instance reflects only this
            // stream.
            this.targetId = 0;
            this.useIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.targetId = reader.ReadInt32();
                        break;
                    // Tag 16 is field 2 as plain varints with one tag per value, the unpacked
                    // form. Tag 18 is the packed form that Encode writes. Both branches append to
                    // useIds, so a stream that mixes the two forms still yields every value in
                    // wire order.
                    case 16u:
                        reader.ReadRepeatedUnPacked(16u, delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.useIds.Add(item);
                        }
                        );
                        break;
                    case 18u:
                        reader.ReadRepeated(delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.useIds.Add(item);
                        }
                        );
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1541 holding result, an optional errorCode and an optional nested
    /// DHero as upgradeHero in field 3 (tag 26).
    /// </summary>
    public class SCHeroBreakUpgrade : MessageBase
    {
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;

        public	override int MessageID
        {
            get
            {
                return 1541;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        public	DHero upgradeHero
        {
            get;
            set;
        }
        /// <summary>
        /// Same layout as SCHeroBreak's Encode: result always, errorCode when non-zero, and
        /// upgradeHero when non-null.
        /// </summary>
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            if (this.upgradeHero != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (this.upgradeHero != null)
                    {
                        this.upgradeHero.Encode(msrw);
                    }
                }
                );
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only result is reset. errorCode and upgradeHero keep earlier values when their tags
            // are absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 26u:
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            // A repeated field 3 keeps only the last DHero read.
                            this.upgradeHero = new DHero();
                            this.upgradeHero.Decode(msgr);
                        }
                        );
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1542 holding a list of integer heroSns as repeated field 1.
    /// </summary>
    public class SCHeroBreakFuncNotice : MessageBase
    {
        public	List<int> heroSns
        {
            get;
            set;
        } = new List<int>();

        public	override int MessageID
        {
            get
            {
                return 1542;
            }
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // The list is always sent packed under tag 10 (field 1, wire type 2), and the tag is
            // written even when the list is empty.
            writer.WriteTag(10);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.heroSns.Count; i++)
                {
                    int itor = this.heroSns[i];
                    listw.WriteInt32(itor);
                }
            }
            );
        }

        public	override void Decode(CodedInputStream reader)
        {
            // The list is cleared first, so only values from this stream remain.
            this.heroSns.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    // Tag 8 is the unpacked varint form of field 1 and tag 10 is the packed form.
                    // Both append, so [3, 7] sent as two tag-8 entries or as one tag-10 block
                    // decodes to the same list.
                    case 8u:
                        reader.ReadRepeatedUnPacked(8u, delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.heroSns.Add(item);
                        }
                        );
                        break;
                    case 10u:
                        reader.ReadRepeated(delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.heroSns.Add(item);
                        }
                        );
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1543 that carries no fields.
    /// </summary>
    public class CSTakeAllDispatchReward : MessageBase
    {

        public	override int MessageID
        {
            get
            {
                return 1543;
            }
        }
        /// <summary>
        /// There is nothing to write, so the encoded body is zero bytes long.
        /// </summary>
        public	override void Encode(CodedOutputStream writer)
        {
        }

        /// <summary>
        /// Every tag is skipped. The loop only consumes whatever the stream holds so that nothing
        /// is left unread.
        /// </summary>
        public	override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1544 holding a list of integer taskIds as repeated field 2. No field
    /// 1 is read or written.
    /// </summary>
    public class SCTakeAllDispatchReward : MessageBase
    {
        public	List<int> taskIds
        {
            get;
            set;
        } = new List<int>();

        public	override int MessageID
        {
            get
            {
                return 1544;
            }
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // Tag 18 is field 2 with wire type 2, the packed form. It is written even for an empty
            // list.
            writer.WriteTag(18);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.taskIds.Count; i++)
                {
                    int itor = this.taskIds[i];
                    listw.WriteInt32(itor);
                }
            }
            );
        }

        public	override void Decode(CodedInputStream reader)
        {
            // The list is cleared before reading, so ids from an earlier decode are dropped.
            this.taskIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    // Tag 16 carries one unpacked varint per tag and tag 18 a packed block. Both
                    // add to taskIds in the order they arrive.
                    case 16u:
                        reader.ReadRepeatedUnPacked(16u, delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.taskIds.Add(item);
                        }
                        );
                        break;
                    case 18u:
                        reader.ReadRepeated(delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.taskIds.Add(item);
                        }
                        );
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1601 holding teamId (field 1), pvpBattleType (field 2) and an
    /// optional ident (field 3).
    /// </summary>
    public class CSPvpBattle : MessageBase
    {
        private	bool has__pbn__ident;
        private	int __pbn__ident;

        public	override int MessageID
        {
            get
            {
                return 1601;
            }
        }

        public	int teamId
        {
            get;
            set;
        }
        public	int pvpBattleType
        {
            get;
            set;
        }
        public	int ident
        {
            get
            {
                return this.__pbn__ident;
            }
            set
            {
                this.has__pbn__ident = true;
                this.__pbn__ident = value;
            }
        }
        public	bool identSpecified
        {
            get
            {
                return this.has__pbn__ident;
            }
        }
        public	void Resetident()
        {
            this.has__pbn__ident = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // teamId and pvpBattleType are always written. ident is written only when non-zero,
            // under tag 24 (3 << 3, varint).
            writer.WriteTag(8);
            writer.WriteInt32(this.teamId);
            writer.WriteTag(16);
            writer.WriteInt32(this.pvpBattleType);
            if (this.ident != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.ident);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only the two always-written fields are reset. ident and its has-flag keep any
            // earlier state when tag 24 is absent.
            this.teamId = 0;
            this.pvpBattleType = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.teamId = reader.ReadInt32();
                        break;
                    case 16u:
                        this.pvpBattleType = reader.ReadInt32();
                        break;
                    case 24u:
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
    /// Message with MessageID 1602 holding a result, an optional error code, a token string,
    /// several optional integers, a nested DBattleTeam, a list of DMatchHero entries, two optional
    /// booleans and a double, as fields 1 to 12.
    /// </summary>
    public class SCPvpBattle : MessageBase
    {
        /// <summary>
        /// battleLogPush and hasFamily keep presence and value in one int: -1 means unset, 0 false
        /// and 1 true. That is why these two have no separate has-flag.
        /// </summary>
        private	int __pbn__battleLogPush = -1;
        private	int __pbn__hasFamily = -1;
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;
        private	bool has__pbn__battleToken;
        /// <summary>
        /// This field may stay null. The battleToken getter turns null into an empty string.
        /// </summary>
        private	string __pbn__battleToken;
        private	bool has__pbn__teamId;
        private	int __pbn__teamId;
        private	bool has__pbn__seed;
        private	int __pbn__seed;
        private	bool has__pbn__rebattleAmount;
        private	int __pbn__rebattleAmount;
        private	bool has__pbn__enemySkillRate;
        private	double __pbn__enemySkillRate;
        private	bool has__pbn__ident;
        private	int __pbn__ident;

        public	override int MessageID
        {
            get
            {
                return 1602;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
        public	string battleToken
        {
            get
            {
                // The getter returns "" when nothing was assigned, so callers never receive null.
                // battleTokenSpecified still tells an explicit assignment apart from an unset
                // token, even an assignment of "" or null.
                return this.__pbn__battleToken ?? "";
            }
            set
            {
                this.has__pbn__battleToken = true;
                this.__pbn__battleToken = value;
            }
        }
        public	bool battleTokenSpecified
        {
            get
            {
                return this.has__pbn__battleToken;
            }
        }
        public	void ResetbattleToken()
        {
            this.has__pbn__battleToken = false;
        }
        public	int teamId
        {
            get
            {
                return this.__pbn__teamId;
            }
            set
            {
                this.has__pbn__teamId = true;
                this.__pbn__teamId = value;
            }
        }
        public	bool teamIdSpecified
        {
            get
            {
                return this.has__pbn__teamId;
            }
        }
        public	void ResetteamId()
        {
            this.has__pbn__teamId = false;
        }
        public	int seed
        {
            get
            {
                return this.__pbn__seed;
            }
            set
            {
                this.has__pbn__seed = true;
                this.__pbn__seed = value;
            }
        }
        public	bool seedSpecified
        {
            get
            {
                return this.has__pbn__seed;
            }
        }
        public	void Resetseed()
        {
            this.has__pbn__seed = false;
        }
        public	int rebattleAmount
        {
            get
            {
                return this.__pbn__rebattleAmount;
            }
            set
            {
                this.has__pbn__rebattleAmount = true;
                this.__pbn__rebattleAmount = value;
            }
        }
        public	bool rebattleAmountSpecified
        {
            get
            {
                return this.has__pbn__rebattleAmount;
            }
        }
        public	void ResetrebattleAmount()
        {
            this.has__pbn__rebattleAmount = false;
        }
        /// <summary>
        /// Starts as an empty list. Encode reads Count and Decode calls Clear with no null check.
        /// </summary>
        public	List<DMatchHero> enermyHeros
        {
            get;
            set;
        } = new List<DMatchHero>();

        public	DBattleTeam battleTeam
        {
            get;
            set;
        }
        public	bool battleLogPush
        {
            get
            {
                // Only the stored 1 reads as true. Both -1 (unset) and 0 read false, so
                // battleLogPushSpecified is needed to tell the two apart.
                return this.__pbn__battleLogPush == 1;
            }
            set
            {
                // Either value moves the field out of the unset state. Only ResetbattleLogPush
                // brings back -1.
                this.__pbn__battleLogPush = (value ? 1 : 0);
            }
        }
        public	bool battleLogPushSpecified
        {
            get
            {
                return this.__pbn__battleLogPush != -1;
            }
        }
        public	void ResetbattleLogPush()
        {
            this.__pbn__battleLogPush = -1;
        }
        public	bool hasFamily
        {
            get
            {
                return this.__pbn__hasFamily == 1;
            }
            set
            {
                // Same tri-state as battleLogPush: a set value becomes 0 or 1, and ResethasFamily
                // restores -1.
                this.__pbn__hasFamily = (value ? 1 : 0);
            }
        }
        public	bool hasFamilySpecified
        {
            get
            {
                return this.__pbn__hasFamily != -1;
            }
        }
        public	void ResethasFamily()
        {
            this.__pbn__hasFamily = -1;
        }
        public	double enemySkillRate
        {
            get
            {
                return this.__pbn__enemySkillRate;
            }
            set
            {
                this.has__pbn__enemySkillRate = true;
                this.__pbn__enemySkillRate = value;
            }
        }
        public	bool enemySkillRateSpecified
        {
            get
            {
                return this.has__pbn__enemySkillRate;
            }
        }
        public	void ResetenemySkillRate()
        {
            this.has__pbn__enemySkillRate = false;
        }
        public	int ident
        {
            get
            {
                return this.__pbn__ident;
            }
            set
            {
                this.has__pbn__ident = true;
                this.__pbn__ident = value;
            }
        }
        public	bool identSpecified
        {
            get
            {
                return this.has__pbn__ident;
            }
        }
        public	void Resetident()
        {
            this.has__pbn__ident = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Fields 1 and 2 follow the same rules as the other replies: result is always written
            // and errorCode only when non-zero.
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // An unset or null token reads as "" and is skipped. Tag 26 is field 3 with wire type
            // 2, and WriteString writes the string's UTF-8 bytes behind a length prefix.
            if (this.battleToken != "")
            {
                writer.WriteTag(26);
                writer.WriteString(this.battleToken ?? "");
            }
            // teamId, seed and rebattleAmount use tags 32, 40 and 48 (fields 4 to 6, varint), and
            // each is left out when 0.
            if (this.teamId != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.teamId);
            }
            if (this.seed != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.seed);
            }
            if (this.rebattleAmount != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt32(this.rebattleAmount);
            }
            if (this.battleTeam != null)
            {
                // Tag 58 is 7 << 3 | 2, so field 7 carries the nested DBattleTeam as a
                // length-delimited body.
                writer.WriteTag(58);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (this.battleTeam != null)
                    {
                        this.battleTeam.Encode(msrw);
                    }
                }
                );
            }
            // Only true is written, under tag 64 (field 8). False and unset produce the same
            // bytes, so after decoding, a false sent by the other side shows as unspecified.
            if (this.battleLogPush)
            {
                writer.WriteTag(64);
                writer.WriteBool(this.battleLogPush);
            }
            // Same rule as battleLogPush: tag 72 (field 9) appears only when hasFamily is true.
            if (this.hasFamily)
            {
                writer.WriteTag(72);
                writer.WriteBool(this.hasFamily);
            }
            // Each enemy hero takes its own tag 82 (10 << 3 | 2) and its own body, in list order.
            // An empty list writes nothing.
            for (int i = 0; i < this.enermyHeros.Count; i++)
            {
                writer.WriteTag(82);
                DMatchHero itor = this.enermyHeros[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                }
                );
            }
            // Tag 89 is 11 << 3 | 1. Wire type 1 is the fixed eight-byte form that WriteDouble
            // produces. The test uses !=, so -0.0 is skipped just like 0.0, while NaN, which never
            // equals 0.0, is written.
            if (this.enemySkillRate != 0.0)
            {
                writer.WriteTag(89);
                writer.WriteDouble(this.enemySkillRate);
            }
            if (this.ident != 0)
            {
                // Tag 96 is field 12 as a varint, left out when ident is 0.
                writer.WriteTag(96);
                writer.WriteInt32(this.ident);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only result and enermyHeros are reset. The optional scalars, battleToken, battleTeam
            // and the two tri-state flags keep their earlier values when their tags are absent.
            this.result = false;
            this.enermyHeros.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 26u:
                        // ReadString decodes the length-prefixed UTF-8 payload. The setter marks
                        // the token specified even when the received string is empty.
                        this.battleToken = reader.ReadString();
                        break;
                    case 32u:
                        this.teamId = reader.ReadInt32();
                        break;
                    case 40u:
                        this.seed = reader.ReadInt32();
                        break;
                    case 48u:
                        this.rebattleAmount = reader.ReadInt32();
                        break;
                    case 58u:
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            // Each tag 58 replaces battleTeam with a newly decoded DBattleTeam.
                            this.battleTeam = new DBattleTeam();
                            this.battleTeam.Decode(msgr);
                        }
                        );
                        break;
                    case 64u:
                        // The value passes through the setter, which turns the tri-state into 0 or
                        // 1. A received tag 64 therefore always makes battleLogPushSpecified true.
                        this.battleLogPush = reader.ReadBool();
                        break;
                    case 72u:
                        this.hasFamily = reader.ReadBool();
                        break;
                    case 82u:
                        {
                            // The braces give item its own scope inside this case. Each tag 82
                            // appends one DMatchHero in wire order.
                            DMatchHero item = null;
                            reader.ReadMessage(delegate(CodedInputStream msgr)
                            {
                                item = new DMatchHero();
                                item.Decode(msgr);
                            }
                            );
                            this.enermyHeros.Add(item);
                            break;
                        }
                    case 89u:
                        // ReadDouble reads the eight little-endian bytes that wire type 1 carries.
                        // The setter then flags the value as specified.
                        this.enemySkillRate = reader.ReadDouble();
                        break;
                    case 96u:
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
    /// Message with MessageID 1603 holding pvpBattleType as field 1 and an optional 64-bit
    /// pvpBattleParam as field 2.
    /// </summary>
    public class CSPvpMatch : MessageBase
    {
        private	bool has__pbn__pvpBattleParam;
        private	long __pbn__pvpBattleParam;

        public	override int MessageID
        {
            get
            {
                return 1603;
            }
        }

        public	int pvpBattleType
        {
            get;
            set;
        }
        /// <summary>
        /// WriteInt64 sends this long as a varint. A value of 127 or less takes one byte, and any
        /// negative value takes ten.
        /// </summary>
        public	long pvpBattleParam
        {
            get
            {
                return this.__pbn__pvpBattleParam;
            }
            set
            {
                this.has__pbn__pvpBattleParam = true;
                this.__pbn__pvpBattleParam = value;
            }
        }
        public	bool pvpBattleParamSpecified
        {
            get
            {
                return this.has__pbn__pvpBattleParam;
            }
        }
        public	void ResetpvpBattleParam()
        {
            this.has__pbn__pvpBattleParam = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.pvpBattleType);
            // A zero pvpBattleParam is not written, so the receiver cannot tell it apart from an
            // unset one.
            if (this.pvpBattleParam != 0L)
            {
                writer.WriteTag(16);
                writer.WriteInt64(this.pvpBattleParam);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only pvpBattleType is reset. pvpBattleParam and its has-flag carry over when tag 16
            // is missing.
            this.pvpBattleType = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.pvpBattleType = reader.ReadInt32();
                        break;
                    case 16u:
                        this.pvpBattleParam = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    //1604
    public class SCPvpMatch : MessageBase
    {
        /// <summary>
        /// Message holding only result (field 1, always written) and an optional errorCode (field
        /// 2, written when non-zero).
        /// </summary>
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;

        public	override int MessageID
        {
            get
            {
                return 1604;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // result is reset to false, so a stream without tag 8 decodes as false. errorCode
            // keeps any earlier value.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    //1605
    public class SCPvpMatchResult : MessageBase
    {
        /// <summary>
        /// Message holding result, an optional errorCode, an optional nested DMatchInfo in field 3,
        /// and pvpBattleType and pvpBattleParam as fields 4 and 5.
        /// </summary>
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;
        private	bool has__pbn__pvpBattleType;
        private	int __pbn__pvpBattleType;
        private	bool has__pbn__pvpBattleParam;
        private	long __pbn__pvpBattleParam;

        public	override int MessageID
        {
            get
            {
                return 1605;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        /// <summary>
        /// The nested DMatchInfo stays null unless it is assigned or decoded. Encode writes field 3
        /// only when it is non-null.
        /// </summary>
        public	DMatchInfo opponentInfo
        {
            get;
            set;
        }
        public	int pvpBattleType
        {
            get
            {
                return this.__pbn__pvpBattleType;
            }
            set
            {
                this.has__pbn__pvpBattleType = true;
                this.__pbn__pvpBattleType = value;
            }
        }
        public	bool pvpBattleTypeSpecified
        {
            get
            {
                return this.has__pbn__pvpBattleType;
            }
        }
        public	void ResetpvpBattleType()
        {
            this.has__pbn__pvpBattleType = false;
        }
        public	long pvpBattleParam
        {
            get
            {
                return this.__pbn__pvpBattleParam;
            }
            set
            {
                this.has__pbn__pvpBattleParam = true;
                this.__pbn__pvpBattleParam = value;
            }
        }
        public	bool pvpBattleParamSpecified
        {
            get
            {
                return this.has__pbn__pvpBattleParam;
            }
        }
        public	void ResetpvpBattleParam()
        {
            this.has__pbn__pvpBattleParam = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            if (this.opponentInfo != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (this.opponentInfo != null)
                    {
                        this.opponentInfo.Encode(msrw);
                    }
                }
                );
            }
            // Here pvpBattleType and pvpBattleParam are fields 4 and 5 (tags 32 and 40), not
            // fields 1 and 2 as in CSPvpMatch and CSPvpRematch. Each class numbers its own fields.
            if (this.pvpBattleType != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.pvpBattleType);
            }
            if (this.pvpBattleParam != 0L)
            {
                writer.WriteTag(40);
                writer.WriteInt64(this.pvpBattleParam);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Only result is reset. opponentInfo and the optional scalars keep earlier values when
            // their tags are absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    case 26u:
                        reader.ReadMessage(delegate(CodedInputStream msgr)
                        {
                            // A repeated tag 26 replaces opponentInfo with the last DMatchInfo
                            // read.
                            this.opponentInfo = new DMatchInfo();
                            this.opponentInfo.Decode(msgr);
                        }
                        );
                        break;
                    case 32u:
                        this.pvpBattleType = reader.ReadInt32();
                        break;
                    case 40u:
                        this.pvpBattleParam = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1606 holding pvpBattleType and pvpBattleParam as plain properties,
    /// with no has-flags.
    /// </summary>
    public class CSPvpRematch : MessageBase
    {

        public	override int MessageID
        {
            get
            {
                return 1606;
            }
        }

        public	int pvpBattleType
        {
            get;
            set;
        }
        public	long pvpBattleParam
        {
            get;
            set;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // Both fields are always written, even when 0. CSPvpMatch, by contrast, leaves out a
            // zero pvpBattleParam.
            writer.WriteTag(8);
            writer.WriteInt32(this.pvpBattleType);
            writer.WriteTag(16);
            writer.WriteInt64(this.pvpBattleParam);
        }

        public	override void Decode(CodedInputStream reader)
        {
            // Both fields are reset before reading, so any field absent from the stream decodes as
            // 0.
            this.pvpBattleType = 0;
            this.pvpBattleParam = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.pvpBattleType = reader.ReadInt32();
                        break;
                    case 16u:
                        this.pvpBattleParam = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Message with MessageID 1607 holding result and an optional errorCode, in the same layout as
    /// SCPvpMatch.
    /// </summary>
    public class SCPvpRematch : MessageBase
    {
        private	bool has__pbn__errorCode;
        private	int __pbn__errorCode;

        public	override int MessageID
        {
            get
            {
                return 1607;
            }
        }

        public	bool result
        {
            get;
            set;
        }
        public	int errorCode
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
        public	bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        public	void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }
        public	override void Encode(CodedOutputStream writer)
        {
            // result goes under tag 8 every time. errorCode follows under tag 16 only when
            // non-zero.
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            if (this.errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }

        public	override void Decode(CodedInputStream reader)
        {
            // result is reset to false before reading. errorCode and its has-flag carry over when
            // tag 16 is absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.result = reader.ReadBool();
                        break;
                    case 16u:
                        this.errorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
