/*
 * Encodes and decodes the mining-area messages by hand in protobuf wire format, using
 * Google.Protobuf's CodedOutputStream and CodedInputStream. Each Encode writes fields in ascending
 * field-number order. Each Decode loops on ReadTag until it returns 0 at end of input, switches on
 * the full tag value (field number shifted left three bits, plus wire type) and skips unmatched
 * tags. Plain auto-properties are written even when zero, while properties backed by a presence
 * flag are written only when non-default. Nested data goes through the element's own Encode and
 * Decode: DMineInfo inside DMinePageInfo and SCMineInfoUpdate, DMineMatchInfo inside SCMineMatch,
 * and DMatchHero and DBattleTeam inside SCMineBattle.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    /// <summary> 矿区页面的信息 </summary>
    [Serializable]
    public class DMinePageInfo : MessageBase
    {
        /// <summary>
        /// Field 1, a varint under tag 8; Encode writes it and page (field 2, tag 16) on every
        /// call, so a level or page of 0 is still sent.
        /// </summary>
        public int level { get; set; }
        public int page { get; set; }
          /// <summary> 矿脉列表 </summary>
        public List<DMineInfo> mines { get; set; } = new List<DMineInfo>();
 
        /// <summary>
        /// Writes level and page unconditionally, then one tag-26 entry per list element. 26 is
        /// field 3 shifted left three bits (24) plus wire type 2 for length-delimited data. A
        /// repeated message field is written by repeating its tag, so an empty list adds nothing
        /// for field 3.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt32(level);
                writer.WriteTag(16);
                writer.WriteInt32(page);
                
                for (int i = 0; i < mines.Count; i++)
                {
                    writer.WriteTag(26);
                    // The element goes into a fresh local before the lambda captures it, so the
                    // callback never reads the loop counter i, whose single variable is shared by
                    // every iteration. A null element still gets its tag, but its callback writes
                    // no fields.
                    DMineInfo itor = mines[i];
                    writer.WriteMessage(msrw=> { if (itor != null) {itor.Encode(msrw);} });    
                }
        }

        /// <summary>
        /// Scalars return to zero first, so a reused instance keeps no stale level or page when the
        /// input lacks those tags.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                level = 0;
                page = 0;
                // Decode only appends to mines, so without this clear a second decode into the
                // same object would return the old mines followed by the new ones.
                mines.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        level = reader.ReadInt32();
                        break;
                    case 16:
                        page = reader.ReadInt32();
                        break;
                    case 26:
                        DMineInfo msgarray = null;
                        // Each tag-26 occurrence creates a fresh DMineInfo and decodes it from the
                        // nested stream that ReadMessage supplies. Three occurrences therefore
                        // give a three-item list in wire order.
                        reader.ReadMessage(msgr=> { msgarray = new DMineInfo(); msgarray.Decode(msgr); });
                        mines.Add(msgarray);
                    break;
                    default:
                        // Tags with no case here are consumed by SkipLastField, so decoding
                        // resumes at the next tag instead of misreading their bytes as known
                        // fields.
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 当前玩家的矿脉信息 </summary>
    [Serializable]
    public class DMineInfo : MessageBase
    {
          /// <summary> 矿脉id </summary>
        public long mineId { get; set; }
          /// <summary> 配置id </summary>
        public int mineSn { get; set; }
          /// <summary>是否是npc</summary>
        public bool isNpc { get; set; }
          /// <summary>占领玩家id</summary>
        public long targetId { get; set; }
          /// <summary>战力</summary>
        public int power { get { return __pbn__power; } set { has__pbn__power = true; __pbn__power = value; } }
             /// <summary>
             /// Set by the power setter and cleared by Resetpower. Encode decides by value alone,
             /// so a power explicitly set to 0 is still omitted from the output.
             /// </summary>
             public bool powerSpecified { get { return has__pbn__power; } }
                 public void Resetpower() { has__pbn__power = false; }
                 private bool has__pbn__power;
                 private int __pbn__power;
          /// <summary>占领玩家名字 </summary>
        public string targetName { get { return __pbn__targetName ?? ""; } set { has__pbn__targetName = true; __pbn__targetName = value; } }
             /// <summary>
             /// The getter maps a null backing field to the empty string, so callers never see
             /// null, and Encode's check against "" omits null and empty names alike.
             /// </summary>
             public bool targetNameSpecified { get { return has__pbn__targetName; } }
                 public void ResettargetName() { has__pbn__targetName = false; }
                 private bool has__pbn__targetName;
                 private string __pbn__targetName;
          /// <summary>开始时间</summary>
        public long startTime { get { return __pbn__startTime; } set { has__pbn__startTime = true; __pbn__startTime = value; } }
             public bool startTimeSpecified { get { return has__pbn__startTime; } }
                 public void ResetstartTime() { has__pbn__startTime = false; }
                 private bool has__pbn__startTime;
                 private long __pbn__startTime;
          /// <summary>结束时间</summary>
        public long endTime { get { return __pbn__endTime; } set { has__pbn__endTime = true; __pbn__endTime = value; } }
             public bool endTimeSpecified { get { return has__pbn__endTime; } }
                 public void ResetendTime() { has__pbn__endTime = false; }
                 private bool has__pbn__endTime;
                 private long __pbn__endTime;
          /// <summary> 是否锁地 </summary>
        public bool isLock { get { return __pbn__isLock == 1; } set { __pbn__isLock = value ? 1 : 0; } }
             public bool isLockSpecified { get { return __pbn__isLock != -1; } }
                 public void ResetisLock() { __pbn__isLock = -1; }
                 /// <summary>
                 /// One int holds three states for isLock: -1 means unset (the initial value,
                 /// restored by ResetisLock), 0 means false and 1 means true. isLockSpecified is
                 /// true for both 0 and 1.
                 /// </summary>
                 private int __pbn__isLock = -1;
            
        /// <summary>
        /// mineId, mineSn, isNpc and targetId are written on every call, even at zero. power,
        /// targetName, startTime, endTime and isLock follow, for fields 5 to 9 under tags 40, 50,
        /// 56, 64 and 72, only when non-default. targetName's tag is 48 plus wire type 2 because
        /// strings are length-delimited.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt64(mineId);
                writer.WriteTag(16);
                writer.WriteInt32(mineSn);
                writer.WriteTag(24);
                writer.WriteBool(isNpc);
                writer.WriteTag(32);
                writer.WriteInt64(targetId);
                if (power != 0)
                {
                    writer.WriteTag(40);
                    writer.WriteInt32(power);
                }
                if (targetName != "")
                {
                    writer.WriteTag(50);
                    writer.WriteString(targetName);
                }
                // startTime and endTime are signed 64-bit varints. A value of 0 is omitted, and a
                // negative value takes ten bytes on the wire because WriteInt64 encodes it in
                // two's complement.
                if (startTime != 0L)
                {
                    writer.WriteTag(56);
                    writer.WriteInt64(startTime);
                }
                if (endTime != 0L)
                {
                    writer.WriteTag(64);
                    writer.WriteInt64(endTime);
                }
                // Only true is written, so false and unset look the same on the wire. A fresh
                // instance that receives no tag 72 leaves isLock at -1, unspecified, rather than
                // false.
                if (isLock != false)
                {
                    writer.WriteTag(72);
                    writer.WriteBool(isLock);
                }        
        }

        /// <summary>
        /// Only the four always-written fields are reset here; the optional fields and their
        /// presence flags stay as they were. On a fresh instance an absent optional field stays
        /// unspecified, and on a reused instance it keeps its previous value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                mineId = 0L;
                mineSn = 0;
                isNpc = false;
                targetId = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        mineId = reader.ReadInt64();
                        break;
                    case 16:
                        mineSn = reader.ReadInt32();
                        break;
                    case 24:
                        isNpc = reader.ReadBool();
                        break;
                    case 32:
                        targetId = reader.ReadInt64();
                        break;
                    case 40:
                        // Assigning through the property setter also sets has__pbn__power, so
                        // powerSpecified turns true even when the decoded value is 0.
                        power = reader.ReadInt32();
                        break;
                    case 50:
                        targetName = reader.ReadString();
                        break;
                    case 56:
                        startTime = reader.ReadInt64();
                        break;
                    case 64:
                        endTime = reader.ReadInt64();
                        break;
                    case 72:
                        // The bool goes through the isLock setter, which turns the -1 unset marker
                        // into 0 or 1.
                        isLock = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉对战匹配 </summary>
    [Serializable]
    public class CSMineMatch : MessageBase
    {
        public override int MessageID { get { return 6007;} }            
           /// <summary>  对战类型，比赛场对战还是挖矿对战 mineMatchPvpType 矿战类型 mineMatchPvpType</summary>
        public int pvpBattleType { get; set; }
           /// <summary> 矿脉期间匹配指定玩家id 1秒超时 </summary>
        public long targetId { get; set; }
            
        /// <summary>
        /// Both fields are always written as varints: pvpBattleType as field 1 (tag 8) and targetId
        /// as field 2 (tag 16). A targetId of 0 is still sent.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt32(pvpBattleType);
                writer.WriteTag(16);
                writer.WriteInt64(targetId);        
        }

        /// <summary>
        /// Resets both fields, then overwrites each with the last occurrence read. An input with
        /// neither tag leaves both at zero.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                pvpBattleType = 0;
                targetId = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        pvpBattleType = reader.ReadInt32();
                        break;
                    case 16:
                        targetId = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉对战匹配结果 </summary>
    [Serializable]
    public class SCMineMatch : MessageBase
    {
        public override int MessageID { get { return 6008;} }            
        /// <summary>
        /// Field 1 is the only field written on every call, and Decode resets it to false before
        /// reading.
        /// </summary>
        public bool result { get; set; }
           /// <summary> 错误码 </summary>
        public int errorCode { get { return __pbn__errorCode; } set { has__pbn__errorCode = true; __pbn__errorCode = value; } }
             public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
                 public void ReseterrorCode() { has__pbn__errorCode = false; }
                 private bool has__pbn__errorCode;
                 private int __pbn__errorCode;
          /// <summary> 对手信息 </summary>
        public DMineMatchInfo opponentInfo { get; set; }
          /// <summary> 奖励串，格式c|100|15;w|200;i|1001|1;星，威望，存储  </summary>
        public string rewards { get { return __pbn__rewards ?? ""; } set { has__pbn__rewards = true; __pbn__rewards = value; } }
             public bool rewardsSpecified { get { return has__pbn__rewards; } }
                 public void Resetrewards() { has__pbn__rewards = false; }
                 private bool has__pbn__rewards;
                 private string __pbn__rewards;
          /// <summary>  矿战类型</summary>
        public int pvpBattleType { get { return __pbn__pvpBattleType; } set { has__pbn__pvpBattleType = true; __pbn__pvpBattleType = value; } }
             public bool pvpBattleTypeSpecified { get { return has__pbn__pvpBattleType; } }
                 public void ResetpvpBattleType() { has__pbn__pvpBattleType = false; }
                 private bool has__pbn__pvpBattleType;
                 private int __pbn__pvpBattleType;
          /// <summary>  指定玩家的id</summary>
        public long targetId { get { return __pbn__targetId; } set { has__pbn__targetId = true; __pbn__targetId = value; } }
             public bool targetIdSpecified { get { return has__pbn__targetId; } }
                 public void ResettargetId() { has__pbn__targetId = false; }
                 private bool has__pbn__targetId;
                 private long __pbn__targetId;
            
        /// <summary>
        /// Only result is written every time. errorCode, opponentInfo, rewards, pvpBattleType and
        /// targetId are written only when non-zero, non-null or non-empty. For example, a reply
        /// with result true and everything else at default encodes to tag 8 followed by the single
        /// bool.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteBool(result);
                // An errorCode of 0 is never written, so a fresh receiving instance leaves
                // errorCodeSpecified false for that reply.
                if (errorCode != 0)
                {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
                }
                if (opponentInfo != null)
                {
                writer.WriteTag(26);
                // Field 3 is written as a nested message under tag 26 (3*8+2), and DMineMatchInfo
                // writes its own fields inside it.
                writer.WriteMessage(msrw=> { if (opponentInfo != null) {opponentInfo.Encode(msrw);} });
                }
                if (rewards != "")
                {
                writer.WriteTag(34);
                writer.WriteString(rewards);
                }
                if (pvpBattleType != 0)
                {
                writer.WriteTag(40);
                writer.WriteInt32(pvpBattleType);
                }
                if (targetId != 0L)
                {
                writer.WriteTag(48);
                writer.WriteInt64(targetId);
                }        
        }

        /// <summary>
        /// Only result is reset. errorCode, opponentInfo, rewards, pvpBattleType and targetId keep
        /// any earlier value when their tags are absent from this input.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        result = reader.ReadBool();
                        break;
                    case 16:
                        errorCode = reader.ReadInt32();
                        break;
                    case 26:
                        // Each tag-26 occurrence replaces opponentInfo with a newly built
                        // DMineMatchInfo. If the field appears twice, the later occurrence wins
                        // and the earlier data is dropped, not merged.
                        reader.ReadMessage(msgr=>{ opponentInfo = new DMineMatchInfo(); opponentInfo.Decode(msgr);});
                    break;
                    case 34:
                        rewards = reader.ReadString();
                        break;
                    case 40:
                        pvpBattleType = reader.ReadInt32();
                        break;
                    case 48:
                        targetId = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉对手 </summary>
    [Serializable]
    public class DMineMatchInfo : MessageBase
    {
          /// <summary>  机器人</summary>
        public bool isRobort { get; set; }
          /// <summary>  玩家id</summary>
        public long id { get; set; }
          /// <summary> 名字 </summary>
        public string name { get { return __pbn__name ?? ""; } set { has__pbn__name = true; __pbn__name = value; } }
             public bool nameSpecified { get { return has__pbn__name; } }
                 public void Resetname() { has__pbn__name = false; }
                 private bool has__pbn__name;
                 private string __pbn__name;
          /// <summary> 等级 </summary>
        public int level { get { return __pbn__level; } set { has__pbn__level = true; __pbn__level = value; } }
             public bool levelSpecified { get { return has__pbn__level; } }
                 public void Resetlevel() { has__pbn__level = false; }
                 private bool has__pbn__level;
                 private int __pbn__level;
          /// <summary> 当前军衔 </summary>
        public int medal { get { return __pbn__medal; } set { has__pbn__medal = true; __pbn__medal = value; } }
             public bool medalSpecified { get { return has__pbn__medal; } }
                 public void Resetmedal() { has__pbn__medal = false; }
                 private bool has__pbn__medal;
                 private int __pbn__medal;
          /// <summary> 阵容 </summary>
        public List<DMatchHero> heros { get; set; } = new List<DMatchHero>();
          /// <summary> 头像信息 </summary>
        public int imageId { get { return __pbn__imageId; } set { has__pbn__imageId = true; __pbn__imageId = value; } }
             public bool imageIdSpecified { get { return has__pbn__imageId; } }
                 public void ResetimageId() { has__pbn__imageId = false; }
                 private bool has__pbn__imageId;
                 private int __pbn__imageId;
          /// <summary> 军团id </summary>
        public long leagueId { get { return __pbn__leagueId; } set { has__pbn__leagueId = true; __pbn__leagueId = value; } }
             public bool leagueIdSpecified { get { return has__pbn__leagueId; } }
                 public void ResetleagueId() { has__pbn__leagueId = false; }
                 private bool has__pbn__leagueId;
                 private long __pbn__leagueId;
          /// <summary> 军团名字 </summary>
        public string leagueName { get { return __pbn__leagueName ?? ""; } set { has__pbn__leagueName = true; __pbn__leagueName = value; } }
             public bool leagueNameSpecified { get { return has__pbn__leagueName; } }
                 public void ResetleagueName() { has__pbn__leagueName = false; }
                 private bool has__pbn__leagueName;
                 private string __pbn__leagueName;
          /// <summary> 头像框 </summary>
        public long avatarInfo { get { return __pbn__avatarInfo; } set { has__pbn__avatarInfo = true; __pbn__avatarInfo = value; } }
             public bool avatarInfoSpecified { get { return has__pbn__avatarInfo; } }
                 public void ResetavatarInfo() { has__pbn__avatarInfo = false; }
                 private bool has__pbn__avatarInfo;
                 private long __pbn__avatarInfo;
            
        /// <summary>
        /// isRobort and id are always written; the rest appear only when non-default. heros sits
        /// between medal and imageId because fields go out in field-number order: heros is field 6
        /// (tag 50) and imageId is field 7 (tag 56).
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteBool(isRobort);
                writer.WriteTag(16);
                writer.WriteInt64(id);
                if (name != "")
                {
                    writer.WriteTag(26);
                    writer.WriteString(name);
                }
                if (level != 0)
                {
                    writer.WriteTag(32);
                    writer.WriteInt32(level);
                }
                if (medal != 0)
                {
                    writer.WriteTag(40);
                    writer.WriteInt32(medal);
                }
                // Each hero gets its own tag-50 entry, so an empty list adds no bytes.
                for (int i = 0; i < heros.Count; i++)
                {
                    writer.WriteTag(50);
                    DMatchHero itor = heros[i];
                    writer.WriteMessage(msrw=> { if (itor != null) {itor.Encode(msrw);} });    
                }
                if (imageId != 0)
                {
                    writer.WriteTag(56);
                    writer.WriteInt32(imageId);
                }
                if (leagueId != 0L)
                {
                    writer.WriteTag(64);
                    writer.WriteInt64(leagueId);
                }
                // leagueName is field 9 and a length-delimited string, so its tag is 9*8+2 = 74.
                if (leagueName != "")
                {
                    writer.WriteTag(74);
                    writer.WriteString(leagueName);
                }
                if (avatarInfo != 0L)
                {
                    writer.WriteTag(80);
                    writer.WriteInt64(avatarInfo);
                }        
        }

        /// <summary>
        /// Resets isRobort and id and clears heros. The optional name, level, medal, imageId,
        /// leagueId, leagueName and avatarInfo are not reset here.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                isRobort = false;
                id = 0L;
                heros.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        isRobort = reader.ReadBool();
                        break;
                    case 16:
                        id = reader.ReadInt64();
                        break;
                    case 26:
                        name = reader.ReadString();
                        break;
                    case 32:
                        level = reader.ReadInt32();
                        break;
                    case 40:
                        medal = reader.ReadInt32();
                        break;
                    case 50:
                        DMatchHero msgarray = null;
                        reader.ReadMessage(msgr=> { msgarray = new DMatchHero(); msgarray.Decode(msgr); });
                        // Heroes are appended in wire order. The clear above keeps repeated
                        // decodes from piling heroes onto earlier ones.
                        heros.Add(msgarray);
                    break;
                    case 56:
                        imageId = reader.ReadInt32();
                        break;
                    case 64:
                        leagueId = reader.ReadInt64();
                        break;
                    case 74:
                        leagueName = reader.ReadString();
                        break;
                    case 80:
                        avatarInfo = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉对战 </summary>
    [Serializable]
    public class CSMineBattle : MessageBase
    {
        public override int MessageID { get { return 6009;} }            
           /// <summary> 队伍id </summary>
        public int teamId { get; set; }
           /// <summary> 玩法类型 pvpType </summary>
        public int pvpBattleType { get; set; }
           /// <summary> 矿战参数 </summary>
        public long battleParam { get; set; }
           /// <summary> 是否是NPC </summary>
        public bool isNpc { get; set; }
           /// <summary> 占领的玩家id </summary>
        public long targetId { get; set; }
           /// <summary> 索引 </summary>
        public int ident { get { return __pbn__ident; } set { has__pbn__ident = true; __pbn__ident = value; } }
             public bool identSpecified { get { return has__pbn__ident; } }
                 public void Resetident() { has__pbn__ident = false; }
                 private bool has__pbn__ident;
                 private int __pbn__ident;
            
        /// <summary>
        /// The first five fields are always sent as varints under tags 8 to 40, zeros included.
        /// ident follows as field 6 (tag 48) only when non-zero, so an ident of 0 never reaches the
        /// wire.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt32(teamId);
                writer.WriteTag(16);
                writer.WriteInt32(pvpBattleType);
                writer.WriteTag(24);
                writer.WriteInt64(battleParam);
                writer.WriteTag(32);
                writer.WriteBool(isNpc);
                writer.WriteTag(40);
                writer.WriteInt64(targetId);
                if (ident != 0)
                {
                writer.WriteTag(48);
                writer.WriteInt32(ident);
                }        
        }

        /// <summary>
        /// The five always-written fields are reset before reading. ident is not reset, and its
        /// presence flag is set only when tag 48 is actually read.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                teamId = 0;
                pvpBattleType = 0;
                battleParam = 0L;
                isNpc = false;
                targetId = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        teamId = reader.ReadInt32();
                        break;
                    case 16:
                        pvpBattleType = reader.ReadInt32();
                        break;
                    case 24:
                        battleParam = reader.ReadInt64();
                        break;
                    case 32:
                        isNpc = reader.ReadBool();
                        break;
                    case 40:
                        targetId = reader.ReadInt64();
                        break;
                    case 48:
                        ident = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉战斗 </summary>
    [Serializable]
    public class SCMineBattle : MessageBase
    {
        public override int MessageID { get { return 6010;} }            
           /// <summary>  战斗是否开始</summary>
        public bool result { get; set; }
           /// <summary> 错误码 </summary>
        public int errorCode { get { return __pbn__errorCode; } set { has__pbn__errorCode = true; __pbn__errorCode = value; } }
             /// <summary>
             /// Set by the errorCode setter, including during Decode. Encode never consults it and
             /// checks the value instead.
             /// </summary>
             public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
                 public void ReseterrorCode() { has__pbn__errorCode = false; }
                 private bool has__pbn__errorCode;
                 private int __pbn__errorCode;
          /// <summary>  战斗令牌</summary>
        public string battleToken { get { return __pbn__battleToken ?? ""; } set { has__pbn__battleToken = true; __pbn__battleToken = value; } }
             public bool battleTokenSpecified { get { return has__pbn__battleToken; } }
                 public void ResetbattleToken() { has__pbn__battleToken = false; }
                 private bool has__pbn__battleToken;
                 private string __pbn__battleToken;
          /// <summary>  队伍id</summary>
        public int teamId { get { return __pbn__teamId; } set { has__pbn__teamId = true; __pbn__teamId = value; } }
             public bool teamIdSpecified { get { return has__pbn__teamId; } }
                 public void ResetteamId() { has__pbn__teamId = false; }
                 private bool has__pbn__teamId;
                 private int __pbn__teamId;
          /// <summary>  种子</summary>
        public int seed { get { return __pbn__seed; } set { has__pbn__seed = true; __pbn__seed = value; } }
             public bool seedSpecified { get { return has__pbn__seed; } }
                 public void Resetseed() { has__pbn__seed = false; }
                 private bool has__pbn__seed;
                 private int __pbn__seed;
          /// <summary>  拉取总共复播个数</summary>
        public int rebattleAmount { get { return __pbn__rebattleAmount; } set { has__pbn__rebattleAmount = true; __pbn__rebattleAmount = value; } }
             public bool rebattleAmountSpecified { get { return has__pbn__rebattleAmount; } }
                 public void ResetrebattleAmount() { has__pbn__rebattleAmount = false; }
                 private bool has__pbn__rebattleAmount;
                 private int __pbn__rebattleAmount;
          /// <summary>  我方战队信息</summary>
        public DBattleTeam battleTeam { get; set; }
          /// <summary>  是否推送战报</summary>
        public bool battleLogPush { get { return __pbn__battleLogPush == 1; } set { __pbn__battleLogPush = value ? 1 : 0; } }
             public bool battleLogPushSpecified { get { return __pbn__battleLogPush != -1; } }
                 public void ResetbattleLogPush() { __pbn__battleLogPush = -1; }
                 /// <summary>
                 /// Same three-state scheme as isLock: -1 is unset, 0 is false and 1 is true.
                 /// Encode emits tag 64 only when the value is true.
                 /// </summary>
                 private int __pbn__battleLogPush = -1;
          /// <summary>  敌方是否带了家丁</summary>
        public bool hasFamily { get { return __pbn__hasFamily == 1; } set { __pbn__hasFamily = value ? 1 : 0; } }
             public bool hasFamilySpecified { get { return __pbn__hasFamily != -1; } }
                 public void ResethasFamily() { __pbn__hasFamily = -1; }
                 /// <summary>
                 /// Starts at -1, so hasFamilySpecified stays false until the setter runs or Decode
                 /// reads tag 72.
                 /// </summary>
                 private int __pbn__hasFamily = -1;
          /// <summary>  敌方英雄信息</summary>
        public List<DMatchHero> enermyHeros { get; set; } = new List<DMatchHero>();
          /// <summary>  敌方产生的技能</summary>
        public int skillId { get { return __pbn__skillId; } set { has__pbn__skillId = true; __pbn__skillId = value; } }
             public bool skillIdSpecified { get { return has__pbn__skillId; } }
                 public void ResetskillId() { has__pbn__skillId = false; }
                 private bool has__pbn__skillId;
                 private int __pbn__skillId;
          /// <summary>  概率</summary>
        public double enemySkillRate { get { return __pbn__enemySkillRate; } set { has__pbn__enemySkillRate = true; __pbn__enemySkillRate = value; } }
             public bool enemySkillRateSpecified { get { return has__pbn__enemySkillRate; } }
                 public void ResetenemySkillRate() { has__pbn__enemySkillRate = false; }
                 private bool has__pbn__enemySkillRate;
                 private double __pbn__enemySkillRate;
          /// <summary> 索引 </summary>
        public int ident { get { return __pbn__ident; } set { has__pbn__ident = true; __pbn__ident = value; } }
             public bool identSpecified { get { return has__pbn__ident; } }
                 public void Resetident() { has__pbn__ident = false; }
                 private bool has__pbn__ident;
                 private int __pbn__ident;
            
        /// <summary>
        /// result is always written. The other twelve fields follow in field-number order 2 to 13,
        /// each only when non-default; a list is written once per element.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteBool(result);
                if (errorCode != 0)
                {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
                }
                if (battleToken != "")
                {
                writer.WriteTag(26);
                writer.WriteString(battleToken);
                }
                if (teamId != 0)
                {
                writer.WriteTag(32);
                writer.WriteInt32(teamId);
                }
                if (seed != 0)
                {
                writer.WriteTag(40);
                writer.WriteInt32(seed);
                }
                if (rebattleAmount != 0)
                {
                writer.WriteTag(48);
                writer.WriteInt32(rebattleAmount);
                }
                if (battleTeam != null)
                {
                writer.WriteTag(58);
                // battleTeam is field 7, nested under tag 58 (7*8+2) and encoded by DBattleTeam's
                // own Encode.
                writer.WriteMessage(msrw=> { if (battleTeam != null) {battleTeam.Encode(msrw);} });
                }
                if (battleLogPush != false)
                {
                    writer.WriteTag(64);
                    writer.WriteBool(battleLogPush);
                }
                if (hasFamily != false)
                {
                    writer.WriteTag(72);
                    writer.WriteBool(hasFamily);
                }
                // Field 10 is repeated: one tag 82 (10*8+2) per enemy hero, with each element
                // copied to a local before capture, as in the other list loops.
                for (int i = 0; i < enermyHeros.Count; i++)
                {
                    writer.WriteTag(82);
                    DMatchHero itor = enermyHeros[i];
                    writer.WriteMessage(msrw=> { if (itor != null) {itor.Encode(msrw);} });    
                }
                if (skillId != 0)
                {
                writer.WriteTag(88);
                writer.WriteInt32(skillId);
                }
                // A double uses wire type 1, a fixed 64 bits, so the tag is 12*8+1 = 97 and
                // WriteDouble writes eight bytes rather than a varint. Any value equal to 0D,
                // including -0.0, is omitted.
                if (enemySkillRate != 0D)
                {
                writer.WriteTag(97);
                writer.WriteDouble(enemySkillRate);
                }
                if (ident != 0)
                {
                writer.WriteTag(104);
                writer.WriteInt32(ident);
                }        
        }

        /// <summary>
        /// Resets result and clears enermyHeros. The other fields, battleTeam included, keep their
        /// earlier values when absent from the input.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                result = false;
                enermyHeros.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        result = reader.ReadBool();
                        break;
                    case 16:
                        errorCode = reader.ReadInt32();
                        break;
                    case 26:
                        battleToken = reader.ReadString();
                        break;
                    case 32:
                        teamId = reader.ReadInt32();
                        break;
                    case 40:
                        seed = reader.ReadInt32();
                        break;
                    case 48:
                        rebattleAmount = reader.ReadInt32();
                        break;
                    case 58:
                        // Each tag 58 replaces battleTeam with a new instance, so a later
                        // occurrence overrides an earlier one.
                        reader.ReadMessage(msgr=>{ battleTeam = new DBattleTeam(); battleTeam.Decode(msgr);});
                    break;
                    case 64:
                        battleLogPush = reader.ReadBool();
                        break;
                    case 72:
                        hasFamily = reader.ReadBool();
                        break;
                    case 82:
                        DMatchHero msgarray = null;
                        reader.ReadMessage(msgr=> { msgarray = new DMatchHero(); msgarray.Decode(msgr); });
                        enermyHeros.Add(msgarray);
                    break;
                    case 88:
                        skillId = reader.ReadInt32();
                        break;
                    case 97:
                        // Tag 97 has to be read with ReadDouble to match the fixed 64-bit wire
                        // type. Reading it as a varint would leave the stream misaligned and
                        // corrupt every tag after it.
                        enemySkillRate = reader.ReadDouble();
                        break;
                    case 104:
                        ident = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 矿脉数据刷新 </summary>
    [Serializable]
    public class SCMineInfoUpdate : MessageBase
    {
        public override int MessageID { get { return 6011;} }            
           /// <summary>  版本刷新</summary>
        public List<DMineVersionInfo> refresh { get; set; } = new List<DMineVersionInfo>();
          /// <summary>  具体变更</summary>
        public List<DMineInfo> change { get; set; } = new List<DMineInfo>();
            
        /// <summary>
        /// All refresh entries (field 1, tag 10) are written before all change entries (field 2,
        /// tag 18). With two refresh items and one change item, the output is tag 10, tag 10, tag
        /// 18, each followed by its nested message.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                for (int i = 0; i < refresh.Count; i++)
                {
                    writer.WriteTag(10);
                    DMineVersionInfo itor = refresh[i];
                    writer.WriteMessage(msrw=> { if (itor != null) {itor.Encode(msrw);} });    
                }
                for (int i = 0; i < change.Count; i++)
                {
                    writer.WriteTag(18);
                    DMineInfo itor = change[i];
                    writer.WriteMessage(msrw=> { if (itor != null) {itor.Encode(msrw);} });    
                }        
        }

        /// <summary>
        /// Both lists are cleared first, so the result reflects only this input. Entries of the two
        /// repeated fields may arrive interleaved and are still sorted into their lists by tag.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                refresh.Clear();
                change.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        DMineVersionInfo msgarray = null;
                        reader.ReadMessage(msgr=> { msgarray = new DMineVersionInfo(); msgarray.Decode(msgr); });
                        refresh.Add(msgarray);
                    break;
                    case 18:
                        // The local needs a name different from msgarray above because every case
                        // section shares the one scope of the switch block in C#, so a second
                        // msgarray declaration would not compile.
                        DMineInfo mineInfo = null;
                        reader.ReadMessage(msgr=> { mineInfo = new DMineInfo(); mineInfo.Decode(msgr); });
                        change.Add(mineInfo);
                    break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 离开矿脉系统 </summary>
    [Serializable]
    public class CSLeaveMineSystem : MessageBase
    {
        public override int MessageID { get { return 6012;} }            
        /// <summary>
        /// The message has no fields, so encoding writes nothing and the body is empty.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {        
        }

        /// <summary>
        /// Reads and discards every field until end of input, so any data in the body is consumed
        /// and ignored rather than left unread.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            while (reader.ReadTag() != 0)
                reader.SkipLastField();
        }
    }
    /// <summary> 矿脉刷新版本数据 </summary>
    [Serializable]
    public class DMineVersionInfo : MessageBase
    {
          /// <summary>  矿脉所在的等级，比如100-120 </summary>
        public int level { get; set; }
          /// <summary>  我的版本承载  服务器下发的Version: data </summary>
        public long version { get; set; }
            
        /// <summary>
        /// Both fields are always written as varints, level as field 1 (tag 8) and version as field
        /// 2 (tag 16), even when zero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt32(level);
                writer.WriteTag(16);
                writer.WriteInt64(version);        
        }

        /// <summary>
        /// Resets both fields, so an input lacking either tag yields zero for it.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                level = 0;
                version = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        level = reader.ReadInt32();
                        break;
                    case 16:
                        version = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
    /// <summary> 查看概率 </summary>
    [Serializable]
    public class CSMineView : MessageBase
    {
        public override int MessageID { get { return 6013;} }            
           /// <summary>  矿脉id</summary>
        public long mineId { get; set; }
            
        /// <summary>
        /// Sends the single mineId field as a varint under tag 8, including when it is 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
                writer.WriteTag(8);
                writer.WriteInt64(mineId);        
        }

        /// <summary>
        /// Resets mineId to 0. If tag 8 appears more than once, the last value read is kept.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
                mineId = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        mineId = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }

        }
    }
}
