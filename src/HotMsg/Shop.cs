/*
 * Defines the chat messages, with MessageIDs 2204 to 2210, covering room lists, room changes, sent
 * chat messages and a block list. Nested records (DChatRoomInfo, DChatMessageInfo, DChatUserInfo)
 * are written through WriteMessage callbacks. Decode rebuilds them by creating a fresh object for
 * each entry and running its Decode on the nested reader. Requests with no fields write nothing
 * and discard whatever they read. Every Decode loops until ReadTag returns 0 and skips unmatched
 * tags.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using Google.Protobuf.Collections; 
using System; using System.Collections; using System.Collections.Generic;  
namespace HotMsg { 
  #region Messages
  public class SCSendChatMessage:MessageBase
  {
    public override int MessageID { get { return 2204; } }

    /// <summary>
    /// 聊天室
    /// </summary>
    public DChatRoomInfo chatRoom { get; set; }

    /// <summary>
    /// 收到消息，单发型消息的时候此字段为空  
    /// </summary>
    public  global::System.Collections.Generic.List<DChatMessageInfo > chatMessage { get; set; } = new  global::System.Collections.Generic.List<DChatMessageInfo>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      // chatRoom (field 1, tag 10) is left out entirely when it is null, so a missing room
      // produces no bytes for field 1.
      if (this.chatRoom != null)//聊天室
      {
        writer.WriteTag(10);
        writer.WriteMessage(msrw =>
        {
          if (this.chatRoom != null)
          {
            chatRoom.Encode(msrw);
          }
        });
      }
      // Each message becomes a separate tag-18 entry (field 2, length-delimited) in list order. A
      // null entry still gets its tag, with nothing encoded inside the callback.
      for (int i = 0; i < chatMessage.Count;i++)//收到消息，单发型消息的时候此字段为空  
      {
        writer.WriteTag(18);
        var itor = chatMessage[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Only chatMessage is cleared before reading. chatRoom keeps its current value unless tag 10
      // arrives, and each tag 10 replaces it with a newly decoded room.
      chatMessage.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            reader.ReadMessage(msgr =>
            {
              this.chatRoom = new DChatRoomInfo();
              this.chatRoom.Decode(msgr);
            });
            continue;
          }
          case 18: {
            DChatMessageInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DChatMessageInfo();
              o.Decode(msgr);
            });
            chatMessage.Add(o);
            continue;
          }
        }
      }
    }
  }
  
  public class CSGainBlackList:MessageBase
  {
    public override int MessageID { get { return 2205; } }

    public override void Encode(pb::CodedOutputStream writer)
    {
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      while (reader.ReadTag() != 0) {
        reader.SkipLastField();
      }
    }
  }
  
  public class CSModifyBlackList:MessageBase
  {
    public override int MessageID { get { return 2206; } }

    /// <summary>
    /// 1：增加，2：移除  
    /// </summary>
    public int modifyType { get; set; }

    /// <summary>
    /// 被操作的玩家  
    /// </summary>
    public ulong uid { get; set; }

    /// <summary>
    /// modifyType is written as field 1 (signed varint) and uid as field 2 (unsigned varint). Both
    /// are written even when 0.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.modifyType);
      writer.WriteTag(16);
      writer.WriteUInt64(this.uid);
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Both fields are zeroed first, so an input without tag 8 or 16 leaves that field at 0.
      modifyType = default(int);
      uid = default(ulong);

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.modifyType = reader.ReadInt32();
            continue;
          }
          case 16: {
            this.uid = reader.ReadUInt64();
            continue;
          }
        }
      }
    }
  }
  
  public class SCBlackList:MessageBase
  {
    public override int MessageID { get { return 2207; } }

    public  global::System.Collections.Generic.List<DChatUserInfo > blackList { get; set; } = new  global::System.Collections.Generic.List<DChatUserInfo>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      // Each user becomes its own tag-10 entry (field 1, nested message). An empty list writes
      // nothing at all.
      for (int i = 0; i < blackList.Count;i++)
      {
        writer.WriteTag(10);
        var itor = blackList[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Cleared first, so the decoded list holds exactly the tag-10 entries of this input, in
      // order.
      blackList.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            DChatUserInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DChatUserInfo();
              o.Decode(msgr);
            });
            blackList.Add(o);
            continue;
          }
        }
      }
    }
  }
  
  public class CSChangeChatRoom:MessageBase
  {
    public override int MessageID { get { return 2208; } }

    /// <summary>
    /// 聊天室标识  
    /// </summary>
    public string roomId { get; set; }

    public override void Encode(pb::CodedOutputStream writer)
    {
      // roomId is always written as field 1, with null sent as "". A receiver's Decode therefore
      // sees "" whether the value was null or empty.
      writer.WriteTag(10);
      writer.WriteString(this.roomId ?? "");
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Starts as "", so an input without tag 10 yields "" rather than null.
      roomId = "";

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            this.roomId = reader.ReadString();
            continue;
          }
        }
      }
    }
  }
  
  public class CSGainRoomListMessage:MessageBase
  {
    public override int MessageID { get { return 2209; } }

    public override void Encode(pb::CodedOutputStream writer)
    {
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      while (reader.ReadTag() != 0) {
        reader.SkipLastField();
      }
    }
  }
  
  public class SCGainRoomListMessage:MessageBase
  {
    public override int MessageID { get { return 2210; } }

    /// <summary>
    /// 房间列表  
    /// </summary>
    public  global::System.Collections.Generic.List<DChatRoomInfo > roomInfos { get; set; } = new  global::System.Collections.Generic.List<DChatRoomInfo>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      // Each room becomes its own tag-10 entry in list order. A null entry still writes its tag,
      // with nothing encoded inside the callback.
      for (int i = 0; i < roomInfos.Count;i++)
      {
        writer.WriteTag(10);
        var itor = roomInfos[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          {
            itor.Encode(msrw);
          }
        });
      }
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Cleared before reading, so rooms from an earlier decode are not kept. Each tag 10 appends
      // a freshly decoded DChatRoomInfo.
      roomInfos.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            DChatRoomInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DChatRoomInfo();
              o.Decode(msgr);
            });
            roomInfos.Add(o);
            continue;
          }
        }
      }
    }
  }

  #endregion
} 
#endregion Designer generated code 
