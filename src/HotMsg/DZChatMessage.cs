/*
 * Defines tagged binary message classes for a chat protocol: a user record, a room record,
 * room-plus-messages bundles, and numbered top-level messages that each override MessageID with a
 * value from 3201 to 3213. Each class writes its fields in protobuf wire format in Encode and
 * reads them back in Decode by looping over tags until ReadTag returns 0, skipping any tag it does
 * not recognise. Nested records and lists go out through WriteMessage callbacks that call the
 * child's Encode, and come back through ReadMessage callbacks that build a fresh child and call
 * its Decode. Optional fields keep a has-flag that their setter raises, but Encode leaves out zero
 * or empty values whatever the flag says. Decode clears lists and resets some fields but not
 * others, so a reused instance can keep values from an earlier decode.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace HotMsg {
  /// <summary>
  /// 各种消息 [s->c类消息尽量精简]
  /// --s->c类消息---
  /// </summary>
  public class DZChatUserInfo : MessageBase  {
    /// <summary>
    /// uid has no has-flag. Encode always writes it as field 1 (tag 8 = 1 &lt;&lt; 3 | wire type 0,
    /// varint), even when it is 0, and Decode resets it to 0 before reading.
    /// </summary>
    public ulong uid { get; set; }

    /// <summary>
    /// Raised by the name setter even when the value is null or "", and lowered only by Resetname;
    /// nameSpecified reports it.
    /// </summary>
    private bool has__pbn__name;
    private string __pbn__name;
    public string name {
      // A stored null reads back as "", so callers never see null, and Encode's comparison with ""
      // treats null and empty the same way.
      get { return __pbn__name ?? ""; }
      set {
        has__pbn__name = true;
        __pbn__name    = value;
      }
    }

    public bool nameSpecified {
      get {
        return has__pbn__name;
      }
    }

    /// <summary>
    /// Only the flag is cleared. The stored string stays, so name still returns it and Encode still
    /// writes it if it is non-empty.
    /// </summary>
    public void Resetname() {
      has__pbn__name = false;
    }

    /// <summary>
    /// level, medal, imageId, leagueRank and avatarInfo repeat the has-flag pattern used for name.
    /// Each getter returns 0 until its setter runs.
    /// </summary>
    private bool has__pbn__level;
    private int  __pbn__level;
    public int   level {
      get { return __pbn__level; }
      set {
        has__pbn__level = true;
        __pbn__level    = value;
      }
    }

    public bool levelSpecified {
      get {
        return has__pbn__level;
      }
    }

    public void Resetlevel() {
      has__pbn__level = false;
    }

    private bool has__pbn__medal;
    private int  __pbn__medal;
    public int   medal {
      get { return __pbn__medal; }
      set {
        has__pbn__medal = true;
        __pbn__medal    = value;
      }
    }

    public bool medalSpecified {
      get {
        return has__pbn__medal;
      }
    }

    public void Resetmedal() {
      has__pbn__medal = false;
    }

    private bool has__pbn__imageId;
    private int  __pbn__imageId;
    public int   imageId {
      get { return __pbn__imageId; }
      set {
        has__pbn__imageId = true;
        __pbn__imageId    = value;
      }
    }

    public bool imageIdSpecified {
      get {
        return has__pbn__imageId;
      }
    }

    public void ResetimageId() {
      has__pbn__imageId = false;
    }

    /// <summary>
    /// leagueId is a signed 64-bit field written with WriteInt64 as field 6 (tag 48 = 6 &lt;&lt; 3
    /// | 0).
    /// </summary>
    private bool has__pbn__leagueId;
    private long __pbn__leagueId;
    public long   leagueId {
      get { return __pbn__leagueId; }
      set {
        has__pbn__leagueId = true;
        __pbn__leagueId    = value;
      }
    }

    public bool leagueIdSpecified {
      get {
        return has__pbn__leagueId;
      }
    }

    public void ResetleagueId() {
      has__pbn__leagueId = false;
    }

    private bool has__pbn__leagueName;
    private string __pbn__leagueName;
    public string leagueName {
      get { return __pbn__leagueName ?? ""; }
      set {
        has__pbn__leagueName = true;
        __pbn__leagueName    = value;
      }
    }

    public bool leagueNameSpecified {
      get {
        return has__pbn__leagueName;
      }
    }

    public void ResetleagueName() {
      has__pbn__leagueName = false;
    }

    private bool has__pbn__leagueRank;
    private int  __pbn__leagueRank;
    public int   leagueRank {
      get { return __pbn__leagueRank; }
      set {
        has__pbn__leagueRank = true;
        __pbn__leagueRank    = value;
      }
    }

    public bool leagueRankSpecified {
      get {
        return has__pbn__leagueRank;
      }
    }

    public void ResetleagueRank() {
      has__pbn__leagueRank = false;
    }

    /// <summary>
    /// avatarInfo is also a long and is sent as field 9: 9 &lt;&lt; 3 | 0 = 72.
    /// </summary>
    private bool has__pbn__avatarInfo;
    private long __pbn__avatarInfo;
    public long   avatarInfo {
      get { return __pbn__avatarInfo; }
      set {
        has__pbn__avatarInfo = true;
        __pbn__avatarInfo    = value;
      }
    }

    public bool avatarInfoSpecified {
      get {
        return has__pbn__avatarInfo;
      }
    }

    public void ResetavatarInfo() {
      has__pbn__avatarInfo = false;
    }

    /// <summary>
    /// Fields are written in field-number order, 1 to 9. Presence on the wire depends on the value,
    /// not on the Specified flags. A field explicitly set to 0 or "" is omitted, so a receiver
    /// cannot tell it from an unset one.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteUInt64(this.uid);
      // Tag 18 is field 2 with wire type 2: 2 << 3 | 2 = 18. Type 2 is the length-delimited type
      // used for strings.
      if (this.name != "") {
        writer.WriteTag(18);
        writer.WriteString(this.name ?? "");
      }
      if (this.level != 0) {
        writer.WriteTag(24);
        writer.WriteInt32(this.level);
      }
      if (this.medal != 0) {
        writer.WriteTag(32);
        writer.WriteInt32(this.medal);
      }
      if (this.imageId != 0) {
        writer.WriteTag(40);
        writer.WriteInt32(this.imageId);
      }
      if (this.leagueId != 0) {
        writer.WriteTag(48);
        writer.WriteInt64(this.leagueId);
      }
      if (this.leagueName != "") {
        // leagueName is field 7 and length-delimited: 7 << 3 | 2 = 58.
        writer.WriteTag(58);
        writer.WriteString(this.leagueName ?? "");
      }
      if (this.leagueRank != 0) {
        writer.WriteTag(64);
        writer.WriteInt32(this.leagueRank);
      }
      if (this.avatarInfo != 0) {
        writer.WriteTag(72);
        writer.WriteInt64(this.avatarInfo);
      }
    }

    /// <summary>
    /// Only uid is reset. Optional fields missing from the input keep whatever an earlier decode or
    /// setter left in them. Fields that do arrive pass through the setters, so their Specified
    /// flags become true.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader) {
      uid = 0;
      uint tag;
      // ReadTag returns 0 at the end of the input being read (the nested message's bytes when
      // called from ReadMessage), which ends the loop.
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 8: {
            this.uid = reader.ReadUInt64();
            break;
          }
          case 18: {
            this.name = reader.ReadString();
            break;
          }
          case 24: {
            this.level = reader.ReadInt32();
            break;
          }
          case 32: {
            this.medal = reader.ReadInt32();
            break;
          }
          case 40: {
            this.imageId = reader.ReadInt32();
            break;
          }
          case 48: {
            this.leagueId = reader.ReadInt64();
            break;
          }
          case 58: {
            this.leagueName = reader.ReadString();
            break;
          }
          case 64: {
            this.leagueRank = reader.ReadInt32();
            break;
          }
          case 72: {
            this.avatarInfo = reader.ReadInt64();
            break;
          }
          // Unrecognised tags are skipped, so extra fields from the sender do not stop decoding.
          // This includes a known field number sent with a different wire type.
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Every field here is written, even when empty or 0, and Decode resets all three first. A reused
  /// instance therefore never keeps stale room data.
  /// </summary>
  public class DZChatRoomInfo : MessageBase  {
    public string roomId { get; set; }

    public uint roomType { get; set; }

    public uint roomSubType { get; set; }

    public override void Encode(pb::CodedOutputStream writer) {
      writer.WriteTag(10);
      // A null roomId goes out as an empty string, and after a decode it reads back as "", not
      // null.
      writer.WriteString(this.roomId ?? "");
      writer.WriteTag(16);
      writer.WriteUInt32(this.roomType);
      writer.WriteTag(24);
      writer.WriteUInt32(this.roomSubType);
    }

    public override void Decode(pb::CodedInputStream reader) {
      roomId     = "";
      roomType   = 0;
      roomSubType = 0;
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            this.roomId = reader.ReadString();
            break;
          }
          case 16: {
            this.roomType = reader.ReadUInt32();
            break;
          }
          case 24: {
            this.roomSubType = reader.ReadUInt32();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Field 1 holds one nested DZChatRoomInfo. Field 2 appears once per DZChatMessageInfo in
  /// chatMessage.
  /// </summary>
  public class DZChatRoomMessageInfo : MessageBase  {
    public DZChatRoomInfo    chatRoom    { get; set; }
    /// <summary>
    /// The list is created at construction so Encode and Decode can use it directly. It must not be
    /// set to null, because both methods read Count or call Clear on it.
    /// </summary>
    public scg::List<DZChatMessageInfo> chatMessage { get; set; } = new scg::List<DZChatMessageInfo>();

    public override void Encode(pb::CodedOutputStream writer) {
      // The room is written only when present. An absent room produces no field 1 at all rather
      // than an empty nested message.
      if (this.chatRoom != null) {
        writer.WriteTag(10);
        // Tag 10 marks field 1 as length-delimited. The callback encodes the room into the stream
        // that WriteMessage passes to it.
        writer.WriteMessage((msrw) => {
          if (this.chatRoom != null) {
            this.chatRoom.Encode(msrw);
          }
        });
      }

      // Each element becomes its own field-2 entry, so list order is kept on the wire. An empty
      // list writes nothing.
      for (var i = 0; i < this.chatMessage.Count; ++i) {
        writer.WriteTag(18);
        // Holding the element in a variable declared inside the loop ties each callback to that
        // element, not to the shared counter i.
        var itor = this.chatMessage[i];
        writer.WriteMessage((msrw) => {
          // A null element still gets tag 18 and an empty nested message. Decode turns that into a
          // DZChatMessageInfo with default values, not null.
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader) {
      // Clearing first stops a second decode into the same instance from appending to old entries.
      // chatRoom is not cleared, so it keeps its earlier value if field 1 is absent.
      chatMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            reader.ReadMessage((msgr) => {
              // A new room is built for each occurrence, so if field 1 appears twice, the later
              // one replaces the earlier.
              this.chatRoom = new DZChatRoomInfo();
              this.chatRoom.Decode(msgr);
            });
            break;
          }
          case 18: {
            // o is filled in by the callback and appended after ReadMessage returns, keeping the
            // list in wire order.
            DZChatMessageInfo o = null;
            reader.ReadMessage((msgr) => {
              o = new DZChatMessageInfo();
              o.Decode(msgr);
            });
            this.chatMessage.Add(o);
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// The only field is an optional roomType. A roomType of 0 encodes to an empty body.
  /// </summary>
  public class CSZChatGainMessage : MessageBase  {
    /// <summary>
    /// A fixed number returned for every instance of this class. The other top-level classes
    /// override it with their own numbers, 3202 to 3213.
    /// </summary>
    public override int MessageID {
      get {
        return 3201;
      }
    }

    private bool has__pbn__roomType;
    private uint __pbn__roomType;
    public uint   roomType {
      get { return __pbn__roomType; }
      set {
        has__pbn__roomType = true;
        __pbn__roomType    = value;
      }
    }

    public bool roomTypeSpecified {
      get {
        return has__pbn__roomType;
      }
    }

    public void ResetroomType() {
      has__pbn__roomType = false;
    }

    public override void Encode(pb::CodedOutputStream writer) {
      if (this.roomType != 0) {
        writer.WriteTag(8);
        writer.WriteUInt32(this.roomType);
      }
    }

    /// <summary>
    /// There is no reset before the loop, so roomType keeps its previous value and flag when field
    /// 1 is missing.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader) {
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 8: {
            this.roomType = reader.ReadUInt32();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Same field 1 and field 2 layout and encoding as DZChatRoomMessageInfo, plus an optional uint
  /// ret in field 3.
  /// </summary>
  public class SCZChatGainMessage : MessageBase  {
    public override int MessageID {
      get {
        return 3202;
      }
    }

    public DZChatRoomInfo       chatRoom    { get; set; }
    public scg::List<DZChatMessageInfo> chatMessage { get; set; } = new scg::List<DZChatMessageInfo>();

    private bool has__pbn__ret;
    private uint __pbn__ret;
    public uint   ret {
      get { return __pbn__ret; }
      set {
        has__pbn__ret = true;
        __pbn__ret    = value;
      }
    }

    public bool retSpecified {
      get {
        return has__pbn__ret;
      }
    }

    public void Resetret() {
      has__pbn__ret = false;
    }

    public override void Encode(pb::CodedOutputStream writer) {
      if (this.chatRoom != null) {
        writer.WriteTag(10);
        writer.WriteMessage((msrw) => {
          if (this.chatRoom != null) {
            this.chatRoom.Encode(msrw);
          }
        });
      }

      for (var i = 0; i < this.chatMessage.Count; ++i) {
        writer.WriteTag(18);
        var itor = this.chatMessage[i];
        writer.WriteMessage((msrw) => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }

      // ret is written last and only when non-zero (tag 24 = 3 << 3 | 0).
      if (this.ret != 0) {
        writer.WriteTag(24);
        writer.WriteUInt32(this.ret);
      }
    }

    public override void Decode(pb::CodedInputStream reader) {
      // The list is cleared, but chatRoom and ret are not reset. Either one absent from the input
      // keeps its earlier value.
      chatMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            reader.ReadMessage((msgr) => {
              this.chatRoom = new DZChatRoomInfo();
              this.chatRoom.Decode(msgr);
            });
            break;
          }
          case 18: {
            DZChatMessageInfo o = null;
            reader.ReadMessage((msgr) => {
              o = new DZChatMessageInfo();
              o.Decode(msgr);
            });
            this.chatMessage.Add(o);
            break;
          }
          case 24: {
            this.ret = reader.ReadUInt32();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Fields, tags and encoding match DZChatRoomMessageInfo exactly. The class differs only in
  /// having a MessageID.
  /// </summary>
  public class SCZChatSendMessage : MessageBase  {
    public override int MessageID {
      get {
        return 3204;
      }
    }

    public DZChatRoomInfo       chatRoom    { get; set; }
    public scg::List<DZChatMessageInfo> chatMessage { get; set; } = new scg::List<DZChatMessageInfo>();

    public override void Encode(pb::CodedOutputStream writer) {
      if (this.chatRoom != null) {
        writer.WriteTag(10);
        writer.WriteMessage((msrw) => {
          if (this.chatRoom != null) {
            this.chatRoom.Encode(msrw);
          }
        });
      }

      for (var i = 0; i < this.chatMessage.Count; ++i) {
        writer.WriteTag(18);
        var itor = this.chatMessage[i];
        writer.WriteMessage((msrw) => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader) {
      chatMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            reader.ReadMessage((msgr) => {
              this.chatRoom = new DZChatRoomInfo();
              this.chatRoom.Decode(msgr);
            });
            break;
          }
          case 18: {
            DZChatMessageInfo o = null;
            reader.ReadMessage((msgr) => {
              o = new DZChatMessageInfo();
              o.Decode(msgr);
            });
            this.chatMessage.Add(o);
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Carries no fields. Encode writes nothing, and Decode reads and discards every field until the
  /// input ends.
  /// </summary>
  public class CSZChatGainBlackList : MessageBase  {
    public override int MessageID {
      get {
        return 3205;
      }
    }

    public override void Encode(pb::CodedOutputStream writer) {}

    public override void Decode(pb::CodedInputStream reader) {
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        reader.SkipLastField();
      }
    }
  }

  /// <summary>
  /// Both fields are always written, including 0, and Decode resets both before reading.
  /// </summary>
  public class CSZChatModifyBlackList : MessageBase  {
    public override int MessageID {
      get {
        return 3206;
      }
    }

    public int   modifyType { get; set; }

    public ulong uid        { get; set; }

    public override void Encode(pb::CodedOutputStream writer) {
      writer.WriteTag(8);
      // modifyType is int32 sent as a varint. Under protobuf varint rules a negative value takes
      // ten bytes.
      writer.WriteInt32(this.modifyType);
      writer.WriteTag(16);
      writer.WriteUInt64(this.uid);
    }

    public override void Decode(pb::CodedInputStream reader) {
      modifyType = 0;
      uid        = 0;
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 8: {
            this.modifyType = reader.ReadInt32();
            break;
          }
          case 16: {
            this.uid = reader.ReadUInt64();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// blackList is a repeated field 1 of nested DZChatUserInfo records, each framed like the chat
  /// message entries above.
  /// </summary>
  public class SCZChatBlackList : MessageBase  {
    public override int MessageID {
      get {
        return 3207;
      }
    }

    public scg::List<DZChatUserInfo> blackList { get; set; } = new scg::List<DZChatUserInfo>();

    public override void Encode(pb::CodedOutputStream writer) {
      for (var i = 0; i < this.blackList.Count; ++i) {
        writer.WriteTag(10);
        var itor = this.blackList[i];
        writer.WriteMessage((msrw) => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader) {
      // Cleared before reading so repeated decodes do not accumulate users. A null element written
      // by Encode comes back as a DZChatUserInfo with default values.
      blackList.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            DZChatUserInfo o = null;
            reader.ReadMessage((msgr) => {
              o = new DZChatUserInfo();
              o.Decode(msgr);
            });
            this.blackList.Add(o);
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// roomId is always written as field 1, with null sent as "". Decode resets it to "" before
  /// reading.
  /// </summary>
  public class CSZChatChangeChatRoom : MessageBase  {
    public override int MessageID {
      get {
        return 3208;
      }
    }

    public string roomId { get; set; }

    public override void Encode(pb::CodedOutputStream writer) {
      writer.WriteTag(10);
      writer.WriteString(this.roomId ?? "");
    }

    public override void Decode(pb::CodedInputStream reader) {
      roomId = "";
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            this.roomId = reader.ReadString();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Another empty body: only the MessageID distinguishes it on the receiving side.
  /// </summary>
  public class CSZChatGainRoomListMessage : MessageBase  {
    public override int MessageID {
      get {
        return 3209;
      }
    }

    public override void Encode(pb::CodedOutputStream writer) {}

    public override void Decode(pb::CodedInputStream reader) {
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        reader.SkipLastField();
      }
    }
  }

  /// <summary>
  /// roomInfos is a repeated field 1 of DZChatRoomInfo. Because each room always writes all three
  /// of its fields, every entry carries roomId, roomType and roomSubType.
  /// </summary>
  public class SCZChatGainRoomListMessage : MessageBase  {
    public override int MessageID {
      get {
        return 3210;
      }
    }

    public scg::List<DZChatRoomInfo> roomInfos { get; set; } = new scg::List<DZChatRoomInfo>();

    public override void Encode(pb::CodedOutputStream writer) {
      for (var i = 0; i < this.roomInfos.Count; ++i) {
        writer.WriteTag(10);
        var itor = this.roomInfos[i];
        writer.WriteMessage((msrw) => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader) {
      // Cleared so a reused instance holds only the rooms from the latest input, in wire order.
      roomInfos.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            DZChatRoomInfo o = null;
            reader.ReadMessage((msgr) => {
              o = new DZChatRoomInfo();
              o.Decode(msgr);
            });
            this.roomInfos.Add(o);
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Fields 1 to 4 are always written, whatever their value, and extraInfo in field 5 only when
  /// non-empty.
  /// </summary>
  public class CSZChatLogin : MessageBase  {
    public override int MessageID {
      get {
        return 3211;
      }
    }

    public string token         { get; set; }

    public long humanId       { get; set; }

    public string locale        { get; set; }

    public string clientVersion { get; set; }

    private bool has__pbn__extraInfo;
    private string __pbn__extraInfo;
    public string extraInfo {
      get { return __pbn__extraInfo ?? ""; }
      set {
        has__pbn__extraInfo = true;
        __pbn__extraInfo    = value;
      }
    }

    public bool extraInfoSpecified {
      get {
        return has__pbn__extraInfo;
      }
    }

    public void ResetextraInfo() {
      has__pbn__extraInfo = false;
    }

    public override void Encode(pb::CodedOutputStream writer) {
      writer.WriteTag(10);
      writer.WriteString(this.token ?? "");
      writer.WriteTag(16);
      // humanId is a signed 64-bit varint in field 2 (tag 16 = 2 << 3 | 0).
      writer.WriteInt64(this.humanId);
      // Tag 26 is field 3 and tag 34 is field 4, both length-delimited: 3 << 3 | 2 = 26 and 4 << 3
      // | 2 = 34.
      writer.WriteTag(26);
      writer.WriteString(this.locale ?? "");
      writer.WriteTag(34);
      writer.WriteString(this.clientVersion ?? "");
      if (this.extraInfo != "") {
        writer.WriteTag(42);
        writer.WriteString(this.extraInfo ?? "");
      }
    }

    /// <summary>
    /// The four always-written fields are reset here but extraInfo is not. When field 5 is absent,
    /// extraInfo and its Specified flag survive from earlier use of the instance.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader) {
      token         = "";
      humanId       = 0;
      locale        = "";
      clientVersion = "";
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 10: {
            this.token = reader.ReadString();
            break;
          }
          case 16: {
            this.humanId = reader.ReadInt64();
            break;
          }
          case 26: {
            this.locale = reader.ReadString();
            break;
          }
          case 34: {
            this.clientVersion = reader.ReadString();
            break;
          }
          case 42: {
            this.extraInfo = reader.ReadString();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Both fields are optional, skipped by Encode when 0 or empty, and not reset by Decode.
  /// </summary>
  public class SCZChatLoginResult : MessageBase  {
    public override int MessageID {
      get {
        return 3212;
      }
    }

    private bool has__pbn__resultCode;
    private int  __pbn__resultCode;
    public int   resultCode {
      get { return __pbn__resultCode; }
      set {
        has__pbn__resultCode = true;
        __pbn__resultCode    = value;
      }
    }

    public bool resultCodeSpecified {
      get {
        return has__pbn__resultCode;
      }
    }

    public void ResetresultCode() {
      has__pbn__resultCode = false;
    }

    private bool has__pbn__resultReason;
    private string __pbn__resultReason;
    public string resultReason {
      get { return __pbn__resultReason ?? ""; }
      set {
        has__pbn__resultReason = true;
        __pbn__resultReason    = value;
      }
    }

    public bool resultReasonSpecified {
      get {
        return has__pbn__resultReason;
      }
    }

    public void ResetresultReason() {
      has__pbn__resultReason = false;
    }

    public override void Encode(pb::CodedOutputStream writer) {
      // A resultCode of 0 is not written, so the receiver reads 0 whether the sender set 0 or
      // never set it.
      if (this.resultCode != 0) {
        writer.WriteTag(8);
        writer.WriteInt32(this.resultCode);
      }
      if (this.resultReason != "") {
        writer.WriteTag(18);
        writer.WriteString(this.resultReason ?? "");
      }
    }

    /// <summary>
    /// Without resets, decoding into a reused instance leaves the previous resultReason in place if
    /// only field 1 arrives.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader) {
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 8: {
            this.resultCode = reader.ReadInt32();
            break;
          }
          case 18: {
            this.resultReason = reader.ReadString();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }

  /// <summary>
  /// Holds a single optional int32 resultCode in field 1, omitted from the output when 0.
  /// </summary>
  public class SCZChatChangeChatRoom : MessageBase  {
    public override int MessageID {
      get {
        return 3213;
      }
    }

    private bool has__pbn__resultCode;
    private int  __pbn__resultCode;
    public int   resultCode {
      get { return __pbn__resultCode; }
      set {
        has__pbn__resultCode = true;
        __pbn__resultCode    = value;
      }
    }

    public bool resultCodeSpecified {
      get {
        return has__pbn__resultCode;
      }
    }

    public void ResetresultCode() {
      has__pbn__resultCode = false;
    }

    public override void Encode(pb::CodedOutputStream writer) {
      if (this.resultCode != 0) {
        writer.WriteTag(8);
        writer.WriteInt32(this.resultCode);
      }
    }

    /// <summary>
    /// resultCode is not reset first, so an empty input leaves its earlier value and flag
    /// unchanged.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader) {
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
        switch (tag) {
          case 8: {
            this.resultCode = reader.ReadInt32();
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }
    }
  }
}
#endregion
