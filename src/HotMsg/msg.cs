/*
 * Turns hero-related requests and replies into protobuf wire bytes and back, using Google.Protobuf
 * coded streams. Each class derives from MessageBase, returns a fixed MessageID, and implements
 * Encode and Decode by hand. Every reply class here has its request's ID plus one. Encode writes
 * each field as a tag, which is the field number shifted left three bits ORed with the wire type,
 * followed by the value, in field-number order. Decode reads tags until ReadTag returns 0,
 * dispatches on the whole tag and skips anything else. Nested DHero and DDropInfo values are
 * written and read through their own Encode and Decode inside length-delimited sub-messages.
 */
using System;
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    /*
    武将编队协议
    */
    public class CSSaveHeroTeam : MessageBase
    {
        /// <summary>
        /// The ID is a constant, the same for every instance; the reply type SCSaveHeroTeam answers
        /// with 1504, one higher.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1503;
            }
        }
    
        /// <summary>
        /// Starts as an empty list, so Encode can read Count without a null check. Decode clears
        /// this same list object rather than replacing it, so a caller holding the reference sees
        /// the decoded entries.
        /// </summary>
        public List<DHero> hero {get;set;} = new List<DHero>();
        
        /// <summary>
        /// Backing value and presence flag. The setter raises the flag on any assignment, including
        /// 0. ResetteamId lowers only the flag, so teamId keeps returning the last value, and
        /// Encode still writes it when it is non-zero.
        /// </summary>
        bool has__pbn__teamId; Int32 __pbn__teamId;
        public Int32 teamId
        {
            get{return __pbn__teamId;}
            set
            {
                has__pbn__teamId = true;
                __pbn__teamId = value;
            }
        }
        /// <summary>
        /// Reports whether teamId was assigned since construction or since the last ResetteamId;
        /// Encode does not consult it.
        /// </summary>
        public bool teamIdSpecified{get{return has__pbn__teamId;}}
        public void ResetteamId(){has__pbn__teamId = false;}
    
        /// <summary>
        /// Repeated message fields cannot be packed, so each hero gets its own tag 10, which is (1
        /// &lt;&lt; 3) | 2: field 1, length-delimited. Entries are written in list order and teamId
        /// follows as field 2.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            for (int i=0, count=this.hero.Count; i<count; ++i)
            {
                // DHero field: hero
                writer.WriteTag(10);
                // The element is copied into a local declared inside the loop, so each callback
                // captures its own variable and not the shared index. A null entry still produces
                // tag 10, and its callback writes no fields.
                DHero itor = this.hero[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // Int32 field: teamId
            if (this.teamId != default(Int32))
            {
                // Tag 16 is (2 << 3) | 0, which is field 2 as a varint. It is written only when
                // teamId is non-zero, so 0 and "not set" look the same on the wire, and a decoding
                // peer's teamIdSpecified stays false.
                writer.WriteTag(16);
                writer.WriteInt32(this.teamId);
            }
        }
        /// <summary>
        /// Loops until ReadTag returns 0 at the end of input. hero is cleared first, so decoding
        /// again into the same instance does not append to old entries. teamId and its flag are not
        /// reset, so they survive when the new stream has no field 2.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.hero.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // DHero field: hero
                    case 10:
                    {
                        // Starts as null and is assigned inside the ReadMessage callback. It is
                        // appended after ReadMessage returns, so the list keeps wire order.
                        DHero __hero = null;
                        reader.ReadMessage(msgr =>
                        {
                            __hero = new global::HotMsg.DHero();
                            __hero.Decode(msgr);
                        });
                        this.hero.Add(__hero);
                        break;
                    }
                    // Int32 field: teamId
                    case 16:
                    {
                        // Assigning through the property raises teamIdSpecified, so after decoding
                        // the flag says whether field 2 appeared, even when the sender wrote an
                        // explicit 0.
                        this.teamId = reader.ReadInt32();
                        break;
                    }
                    default:
                    {
                        // The switch matches the whole tag, so both unknown fields and known
                        // fields with an unexpected wire type land here. For example, field 1 sent
                        // as a varint (tag 8) is skipped. SkipLastField consumes the value
                        // belonging to the tag just read.
                        reader.SkipLastField();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reply with ID 1504. It carries a success flag and an optional error code.
    /// </summary>
    public class SCSaveHeroTeam : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1504;
            }
        }
    
        /// <summary>
        /// Has no presence flag and is written every time, including when false.
        /// </summary>
        public Boolean result {get;set;}
        
        /// <summary>
        /// Same presence pattern as the other optional ints: any assignment raises the flag, and
        /// only ReseterrorCode lowers it, leaving the value in place.
        /// </summary>
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        /// <summary>
        /// result goes first as field 1 (tag 8, which is (1 &lt;&lt; 3) | 0). errorCode follows as
        /// field 2 only when non-zero. A success reply with errorCode 0 is therefore two bytes: tag
        /// 8 then 1.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // result is reset because field 1 may be missing from other encoders' output.
            // errorCode and its flag are not reset, so a reused instance can keep a previous error
            // code.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        // Also raises errorCodeSpecified as a side effect of the property setter.
                        this.errorCode = reader.ReadInt32();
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


    /*
    保存防守英雄队伍
    */
    public class CSSaveDefendHeroTeam : MessageBase
    {
        /// <summary>
        /// Request ID 1505; the matching reply is 1506.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1505;
            }
        }
    
        /// <summary>
        /// Plain property with no presence flag, so it is written even when it is 0.
        /// </summary>
        public Int32 teamId {get;set;}
        
    
        /// <summary>
        /// Writes field 1 unconditionally. A teamId of 0 encodes as the two bytes 8 and 0, and 5
        /// encodes as 8 and 5.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: teamId
            writer.WriteTag(8);
            writer.WriteInt32(this.teamId);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Resets to 0 first, so a stream without field 1 decodes as 0 and not as a stale
            // value.
            this.teamId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: teamId
                    case 8:
                    {
                        this.teamId = reader.ReadInt32();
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

    /// <summary>
    /// Reply with ID 1506. It adds teamId as field 3 to the result and errorCode pair.
    /// </summary>
    public class SCSaveDefendHeroTeam : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1506;
            }
        }
    
        public Boolean result {get;set;}
        
        /// <summary>
        /// Both optional ints in this class have their own flag, and each Reset method clears only
        /// its flag.
        /// </summary>
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
        
        bool has__pbn__teamId; Int32 __pbn__teamId;
        public Int32 teamId
        {
            get{return __pbn__teamId;}
            set
            {
                has__pbn__teamId = true;
                __pbn__teamId = value;
            }
        }
        public bool teamIdSpecified{get{return has__pbn__teamId;}}
        public void ResetteamId(){has__pbn__teamId = false;}
    
        /// <summary>
        /// Fields go out in order 1, 2, 3 with tags 8, 16 and 24. Both ints are dropped when they
        /// are 0. A reply with result false, errorCode 0 and teamId 0 is just tag 8 followed by 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // Int32 field: teamId
            if (this.teamId != default(Int32))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.teamId);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. errorCode and teamId keep their earlier values and flags when
            // their fields are absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: teamId
                    case 24:
                    {
                        // Assigning through the property raises teamIdSpecified, so the flag
                        // reflects whether field 3 arrived.
                        this.teamId = reader.ReadInt32();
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

    /// <summary>
    /// 英雄升级
    /// </summary>
    public class CSHeroUpgrade : MessageBase
    {
        /// <summary>
        /// Request ID 1507; the matching reply is 1508.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1507;
            }
        }
    
        /// <summary>
        /// Has no presence flag and is always written as field 1, even when it is 0.
        /// </summary>
        public Int32 targetId {get;set;}
        
        /// <summary>
        /// Sent in packed form: the whole list travels as one length-delimited field 2. Decode
        /// clears this same list before filling it.
        /// </summary>
        public List<Int32> useIds {get;set;} = new List<Int32>();
        
        /// <summary>
        /// Optional field 3. In this class, type is field 3 and itemSn is field 4; in
        /// CSHeroUpgradeRank the same names are fields 2 and 3.
        /// </summary>
        bool has__pbn__type; Int32 __pbn__type;
        public Int32 type
        {
            get{return __pbn__type;}
            set
            {
                has__pbn__type = true;
                __pbn__type = value;
            }
        }
        public bool typeSpecified{get{return has__pbn__type;}}
        public void Resettype(){has__pbn__type = false;}
        
        bool has__pbn__itemSn; Int32 __pbn__itemSn;
        public Int32 itemSn
        {
            get{return __pbn__itemSn;}
            set
            {
                has__pbn__itemSn = true;
                __pbn__itemSn = value;
            }
        }
        public bool itemSnSpecified{get{return has__pbn__itemSn;}}
        public void ResetitemSn(){has__pbn__itemSn = false;}
    
        /// <summary>
        /// targetId is written first and unconditionally, then the packed useIds, then type and
        /// itemSn only when they are non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: targetId
            writer.WriteTag(8);
            writer.WriteInt32(this.targetId);
            {
                // The list is captured through a local. The callback writes each element as a
                // varint into the packed body, in list order.
                var __vp_listw = this.useIds;
                // Tag 18 is (2 << 3) | 2, marking the packed, length-delimited form of field 2. It
                // is written even when useIds is empty.
                writer.WriteTag(18);
                writer.WriteRepeated(listw =>
                {
                    for (int i=0, count=__vp_listw.Count; i<count; ++i)
                    {
                        Int32 item = __vp_listw[i];
                        listw.WriteInt32(item);
                    }
                });
            }
            // Int32 field: type
            if (this.type != default(Int32))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.type);
            }
            // Int32 field: itemSn
            if (this.itemSn != default(Int32))
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.itemSn);
            }
        }
        /// <summary>
        /// targetId and useIds are reset. type and itemSn are not, so they keep earlier values and
        /// flags when the stream leaves them out.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.targetId = 0;
            this.useIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: targetId
                    case 8:
                    {
                        this.targetId = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: useIds
                    case 16:
                    {
                        // Handles field 2 arriving unpacked, with one varint per tag 16. Together
                        // with the case for 18, field 2 decodes whether or not the sender packed
                        // it.
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            Int32 item = listr.ReadInt32();
                            this.useIds.Add(item);
                        });
                        break;
                    }
                    case 18:
                    {
                        // Packed form: one length prefix followed by back-to-back varints, each
                        // appended in order. For example, [3, 7] arrives as 18, 2, 3, 7. Both
                        // cases append, so a stream that mixes packed and unpacked chunks is
                        // concatenated.
                        reader.ReadRepeated(listr =>
                        {
                            Int32 item = listr.ReadInt32();
                            this.useIds.Add(item);
                        });
                        break;
                    }
                    // Int32 field: type
                    case 24:
                    {
                        this.type = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: itemSn
                    case 32:
                    {
                        this.itemSn = reader.ReadInt32();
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

    /// <summary>
    /// 英雄升级返回
    /// </summary>
    public class SCHeroUpgrade : MessageBase
    {
        /// <summary>
        /// Reply ID 1508, for request 1507.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1508;
            }
        }
        
        /// <summary>
        /// errorCode is declared before result here but is still written second. Wire order follows
        /// field numbers, not declaration order.
        /// </summary>
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        public Boolean result {get;set;}
        
        /// <summary>
        /// Null when the reply carries no hero. Encode writes field 3 only when it is non-null.
        /// </summary>
        public DHero upgradeHero {get;set;}
        
    
        /// <summary>
        /// Tag 26 is (3 &lt;&lt; 3) | 2, which is field 3 as a length-delimited sub-message; the
        /// nested DHero writes its own fields inside it.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // DHero field: upgradeHero
            if (this.upgradeHero != null)
            {
                writer.WriteTag(26);
                // Captured in a local, so the callback encodes the same instance that the outer
                // null check examined.
                var __vp_upgradeHero = this.upgradeHero;
                writer.WriteMessage(msrw =>
                {
                    if (__vp_upgradeHero != null)
                    {
                        __vp_upgradeHero.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. upgradeHero is not cleared, so a reused instance keeps a
            // previous hero when field 3 is missing.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
                        break;
                    }
                    // DHero field: upgradeHero
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            // A new DHero is created for each occurrence of field 3. If the field
                            // appears twice, the later one replaces the earlier instead of being
                            // merged into it.
                            this.upgradeHero = new global::HotMsg.DHero();
                            this.upgradeHero.Decode(msgr);
                        });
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

    /// <summary>
    /// 好感度升级
    /// </summary>
    public class CSHeroUpgradeRank : MessageBase
    {
        /// <summary>
        /// Request ID 1509; the matching reply is 1510.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1509;
            }
        }
    
        /// <summary>
        /// Always written as field 1, even when it is 0.
        /// </summary>
        public Int32 targetId {get;set;}
        
        /// <summary>
        /// Here type is field 2 (tag 16) and itemSn is field 3 (tag 24), one lower than the same
        /// names in CSHeroUpgrade, which has useIds in slot 2.
        /// </summary>
        bool has__pbn__type; Int32 __pbn__type;
        public Int32 type
        {
            get{return __pbn__type;}
            set
            {
                has__pbn__type = true;
                __pbn__type = value;
            }
        }
        public bool typeSpecified{get{return has__pbn__type;}}
        public void Resettype(){has__pbn__type = false;}
        
        bool has__pbn__itemSn; Int32 __pbn__itemSn;
        public Int32 itemSn
        {
            get{return __pbn__itemSn;}
            set
            {
                has__pbn__itemSn = true;
                __pbn__itemSn = value;
            }
        }
        public bool itemSnSpecified{get{return has__pbn__itemSn;}}
        public void ResetitemSn(){has__pbn__itemSn = false;}
    
        /// <summary>
        /// targetId is written unconditionally. type and itemSn are written only when non-zero, so
        /// an explicit 0 is not sent.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: targetId
            writer.WriteTag(8);
            writer.WriteInt32(this.targetId);
            // Int32 field: type
            if (this.type != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.type);
            }
            // Int32 field: itemSn
            if (this.itemSn != default(Int32))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.itemSn);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only targetId is reset. type and itemSn keep prior values and flags across reuse.
            this.targetId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: targetId
                    case 8:
                    {
                        this.targetId = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: type
                    case 16:
                    {
                        this.type = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: itemSn
                    case 24:
                    {
                        this.itemSn = reader.ReadInt32();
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

    /// <summary>
    /// 好感度升级返回
    /// </summary>
    public class SCHeroUpgradeRank : MessageBase
    {
        /// <summary>
        /// Reply ID 1510. Its layout is the same as SCHeroUpgrade: result as field 1, errorCode as
        /// field 2 and an optional DHero as field 3.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1510;
            }
        }
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        public Boolean result {get;set;}
        
        public DHero upgradeHero {get;set;}
        
    
        /// <summary>
        /// result is always written. errorCode is written when non-zero and upgradeHero when
        /// non-null, in field order.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // DHero field: upgradeHero
            if (this.upgradeHero != null)
            {
                writer.WriteTag(26);
                var __vp_upgradeHero = this.upgradeHero;
                writer.WriteMessage(msrw =>
                {
                    if (__vp_upgradeHero != null)
                    {
                        __vp_upgradeHero.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. A reused instance keeps its old errorCode and upgradeHero when
            // those fields are absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
                        break;
                    }
                    // DHero field: upgradeHero
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            // Each occurrence builds a new DHero, so the last one in the stream
                            // wins.
                            this.upgradeHero = new global::HotMsg.DHero();
                            this.upgradeHero.Decode(msgr);
                        });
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

    /// <summary>
    /// 英雄上锁
    /// </summary>
    public class CSHeroLock : MessageBase
    {
        /// <summary>
        /// Request ID 1511; the matching reply is 1512.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1511;
            }
        }
    
        public Int32 targetId {get;set;}
        
        /// <summary>
        /// Written unconditionally, so an unlock travels explicitly as tag 16 followed by 0.
        /// </summary>
        public Boolean locked {get;set;}
        
    
        /// <summary>
        /// Both fields are always present on the wire. Locking target 42 encodes as 8, 42, 16, 1.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: targetId
            writer.WriteTag(8);
            writer.WriteInt32(this.targetId);
            // Boolean field: locked
            writer.WriteTag(16);
            writer.WriteBool(this.locked);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Both fields are reset, so an absent field decodes as 0 or false rather than as a
            // value from an earlier decode.
            this.targetId = 0;
            this.locked = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: targetId
                    case 8:
                    {
                        this.targetId = reader.ReadInt32();
                        break;
                    }
                    // Boolean field: locked
                    case 16:
                    {
                        this.locked = reader.ReadBool();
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

    /// <summary>
    /// 英雄上锁返回
    /// </summary>
    public class SCHeroLock : MessageBase
    {
        /// <summary>
        /// Reply ID 1512. Its field 3 holds a DHero named hero, with the same encoding as
        /// upgradeHero in the upgrade replies.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1512;
            }
        }
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        public Boolean result {get;set;}
        
        public DHero hero {get;set;}
        
    
        /// <summary>
        /// result is always written, errorCode only when non-zero, and hero only when non-null.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // DHero field: hero
            if (this.hero != null)
            {
                writer.WriteTag(26);
                var __vp_hero = this.hero;
                writer.WriteMessage(msrw =>
                {
                    if (__vp_hero != null)
                    {
                        __vp_hero.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset; hero is not cleared before reading.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
                        break;
                    }
                    // DHero field: hero
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            // A new DHero is created for each field-3 occurrence, replacing any
                            // earlier one.
                            this.hero = new global::HotMsg.DHero();
                            this.hero.Decode(msgr);
                        });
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

    /// <summary>
    /// 购买英雄背包
    /// </summary>
    public class CSBuyHeroBag : MessageBase
    {
        /// <summary>
        /// Request ID 1513; the matching reply is 1514.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1513;
            }
        }
    
    
        /// <summary>
        /// There are no fields, so the encoded body is empty and the message is told apart only by
        /// its MessageID.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            // Every tag is skipped, so a body that contains fields still decodes without error and
            // changes nothing.
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                reader.SkipLastField();
            }
        }
    }

    /// <summary>
    /// 购买英雄背包返回
    /// </summary>
    public class SCBuyHeroBag : MessageBase
    {
        /// <summary>
        /// Reply ID 1514, carrying only result and an optional errorCode.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1514;
            }
        }
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}

        public Boolean result {get;set;}
        
    
        /// <summary>
        /// result is always written; errorCode is written only when non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // result is reset; errorCode and its flag carry over from any earlier decode.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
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


    /*
    保存英雄队伍新版
    */
    public class CSSaveHeroTeamNew : MessageBase
    {
        /// <summary>
        /// Request ID 1515; the matching reply is 1516. Its fields and wire layout match
        /// CSSaveHeroTeam, and only the ID differs.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1515;
            }
        }
    
        /// <summary>
        /// Starts empty, and Decode clears it in place, the same way as in CSSaveHeroTeam.
        /// </summary>
        public List<DHero> hero {get;set;} = new List<DHero>();
        
        bool has__pbn__teamId; Int32 __pbn__teamId;
        public Int32 teamId
        {
            get{return __pbn__teamId;}
            set
            {
                has__pbn__teamId = true;
                __pbn__teamId = value;
            }
        }
        public bool teamIdSpecified{get{return has__pbn__teamId;}}
        public void ResetteamId(){has__pbn__teamId = false;}
    
        /// <summary>
        /// One tag 10 sub-message per hero in list order, then teamId as tag 16 when it is
        /// non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            for (int i=0, count=this.hero.Count; i<count; ++i)
            {
                // DHero field: hero
                writer.WriteTag(10);
                // This per-iteration local gives each callback its own captured element. A null
                // element still emits tag 10 with no inner fields.
                DHero itor = this.hero[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // Int32 field: teamId
            if (this.teamId != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.teamId);
            }
        }
        /// <summary>
        /// hero is cleared first; teamId is not reset and persists when field 2 is missing.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.hero.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // DHero field: hero
                    case 10:
                    {
                        DHero __hero = null;
                        reader.ReadMessage(msgr =>
                        {
                            __hero = new global::HotMsg.DHero();
                            __hero.Decode(msgr);
                        });
                        // Appended after ReadMessage returns, so entries keep wire order.
                        this.hero.Add(__hero);
                        break;
                    }
                    // Int32 field: teamId
                    case 16:
                    {
                        this.teamId = reader.ReadInt32();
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

    /// <summary>
    /// Reply ID 1516, carrying result and an optional errorCode.
    /// </summary>
    public class SCSaveHeroTeamNew : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1516;
            }
        }
    
        public Boolean result {get;set;}
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        /// <summary>
        /// result is always written; errorCode only when non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset before the tag loop.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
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


    /// <summary>
    /// Request ID 1517, with no fields; the matching reply is 1518.
    /// </summary>
    public class CSSaveHeroTeamCancel : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1517;
            }
        }
    
    
        /// <summary>
        /// Writes nothing, so the body is empty.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
        }
        public override void Decode(CodedInputStream reader)
        {
            // Skips every field it meets, so any body decodes to the same empty state.
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                reader.SkipLastField();
            }
        }
    }

    /// <summary>
    /// Reply ID 1518, carrying result and an optional errorCode.
    /// </summary>
    public class SCSaveHeroTeamCancel : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1518;
            }
        }
    
        public Boolean result {get;set;}
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        /// <summary>
        /// result is always written; errorCode only when non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset; errorCode survives reuse when it is absent.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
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

    /*
    学习天赋
    */
    public class CSLearnTalent : MessageBase
    {
        /// <summary>
        /// Request ID 1519; the matching reply is 1520.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1519;
            }
        }
    
        /// <summary>
        /// heroId and talentSN have no presence flag and are always written as fields 1 and 2, even
        /// when they are 0.
        /// </summary>
        public Int32 heroId {get;set;}
        
        public Int32 talentSN {get;set;}
        
        /// <summary>
        /// Optional field 3, written only when it is non-zero.
        /// </summary>
        bool has__pbn__type; Int32 __pbn__type;
        public Int32 type
        {
            get{return __pbn__type;}
            set
            {
                has__pbn__type = true;
                __pbn__type = value;
            }
        }
        public bool typeSpecified{get{return has__pbn__type;}}
        public void Resettype(){has__pbn__type = false;}
    
        /// <summary>
        /// Fields 1 and 2 are unconditional and field 3 is conditional. heroId 5, talentSN 9 and
        /// type 0 encode as 8, 5, 16, 9.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: heroId
            writer.WriteTag(8);
            writer.WriteInt32(this.heroId);
            // Int32 field: talentSN
            writer.WriteTag(16);
            writer.WriteInt32(this.talentSN);
            // Int32 field: type
            if (this.type != default(Int32))
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.type);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // heroId and talentSN are reset; type and its flag are not.
            this.heroId = 0;
            this.talentSN = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: heroId
                    case 8:
                    {
                        this.heroId = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: talentSN
                    case 16:
                    {
                        this.talentSN = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: type
                    case 24:
                    {
                        this.type = reader.ReadInt32();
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

    /// <summary>
    /// Reply ID 1520, carrying result and an optional errorCode.
    /// </summary>
    public class SCLearnTalent : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1520;
            }
        }
    
        public Boolean result {get;set;}
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
    
        /// <summary>
        /// result is always written; errorCode only when non-zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset before reading.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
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

    /*
    分解英雄
    */
    public class CSResolveHero : MessageBase
    {
        /// <summary>
        /// Request ID 1521; the matching reply is 1522.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1521;
            }
        }
    
        /// <summary>
        /// Despite the singular name, this is a list of ids sent as packed field 1. Decode clears
        /// it in place.
        /// </summary>
        public List<Int32> heroId {get;set;} = new List<Int32>();
    
        /// <summary>
        /// Writes tag 10, which is (1 &lt;&lt; 3) | 2, then the packed varints, even when the list
        /// is empty.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: heroId
            {
                var __vp_listw = this.heroId;
                writer.WriteTag(10);
                writer.WriteRepeated(listw =>
                {
                    for (int i=0, count=__vp_listw.Count; i<count; ++i)
                    {
                        Int32 item = __vp_listw[i];
                        listw.WriteInt32(item);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.heroId.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: heroId
                    case 8:
                    {
                        // Tag 8 is field 1 sent unpacked, with one varint per tag; each value is
                        // appended.
                        reader.ReadRepeatedUnPacked(8, listr =>
                        {
                            Int32 item = listr.ReadInt32();
                            this.heroId.Add(item);
                        });
                        break;
                    }
                    case 10:
                    {
                        // Packed form of field 1. For example, ids [4, 5] arrive as 10, 2, 4, 5.
                        // Both forms append to the same list.
                        reader.ReadRepeated(listr =>
                        {
                            Int32 item = listr.ReadInt32();
                            this.heroId.Add(item);
                        });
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

    /// <summary>
    /// Reply ID 1522. Besides result and errorCode, it carries a DDropInfo as field 3.
    /// </summary>
    public class SCResolveHero : MessageBase
    {
        public override Int32 MessageID
        {
            get
            {
                return 1522;
            }
        }
    
        public Boolean result {get;set;}
        
        bool has__pbn__errorCode; Int32 __pbn__errorCode;
        public Int32 errorCode
        {
            get{return __pbn__errorCode;}
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }
        public bool errorCodeSpecified{get{return has__pbn__errorCode;}}
        public void ReseterrorCode(){has__pbn__errorCode = false;}
        
        /// <summary>
        /// Null when no drop data is sent. Encode writes field 3 only when it is non-null.
        /// </summary>
        public DDropInfo dropInfo {get;set;}
        
    
        /// <summary>
        /// result is always written, errorCode when non-zero, and dropInfo as a length-delimited
        /// sub-message with tag 26.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Boolean field: result
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            // Int32 field: errorCode
            if (this.errorCode != default(Int32))
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.errorCode);
            }
            // DDropInfo field: dropInfo
            if (this.dropInfo != null)
            {
                writer.WriteTag(26);
                var __vp_dropInfo = this.dropInfo;
                writer.WriteMessage(msrw =>
                {
                    if (__vp_dropInfo != null)
                    {
                        __vp_dropInfo.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset; dropInfo is not cleared, so a reused instance keeps the old
            // value when field 3 is missing.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Boolean field: result
                    case 8:
                    {
                        this.result = reader.ReadBool();
                        break;
                    }
                    // Int32 field: errorCode
                    case 16:
                    {
                        this.errorCode = reader.ReadInt32();
                        break;
                    }
                    // DDropInfo field: dropInfo
                    case 26:
                    {
                        reader.ReadMessage(msgr =>
                        {
                            // A new DDropInfo is created per occurrence and filled by its own
                            // Decode; a later occurrence replaces an earlier one.
                            this.dropInfo = new global::HotMsg.DDropInfo();
                            this.dropInfo.Decode(msgr);
                        });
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

    /*
    英雄一键重置天赋
    */
    public class CSResetHeroTalent : MessageBase
    {
        /// <summary>
        /// Request ID 1523. It carries two plain ints with no presence flags.
        /// </summary>
        public override Int32 MessageID
        {
            get
            {
                return 1523;
            }
        }
    
        public Int32 heroId {get;set;}
        
        public Int32 resetType {get;set;}
        
    
        /// <summary>
        /// Both fields are written unconditionally. heroId 7 with resetType 0 encodes as 8, 7, 16,
        /// 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // Int32 field: heroId
            writer.WriteTag(8);
            writer.WriteInt32(this.heroId);
            // Int32 field: resetType
            writer.WriteTag(16);
            writer.WriteInt32(this.resetType);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Both fields are reset, so any field missing from the stream decodes as 0.
            this.heroId = 0;
            this.resetType = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    // Int32 field: heroId
                    case 8:
                    {
                        this.heroId = reader.ReadInt32();
                        break;
                    }
                    // Int32 field: resetType
                    case 16:
                    {
                        this.resetType = reader.ReadInt32();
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
