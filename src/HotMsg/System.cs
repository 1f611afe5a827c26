/*
 * Defines the mail messages, with MessageIDs 2301 to 2309: page requests and replies,
 * operator-mail requests and replies, a state-change pair, an award-claim pair and a new-mail
 * push. DMailMessageInfo nests one DMailContent, which nests a list of DIntList rewards, so
 * decoding a mail list walks three levels. At each level a fresh object decodes itself from the
 * nested reader. Plain scalar and string fields are written on every Encode, even when zero or
 * empty. DMailContent's updateUrl and sender are written only when non-empty and track whether
 * they were assigned. Each Decode resets its always-written fields and skips unmatched tags.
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
  public class DMailContent:MessageBase
  {
    public string title { get; set; }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public string content { get; set; }

    /// <summary>
    /// 奖励物品
    /// </summary>
    public  global::System.Collections.Generic.List<DIntList > reward { get; set; } = new  global::System.Collections.Generic.List<DIntList>();

    /// <summary>
    /// 跳转地址
    /// </summary>
    public string url { get; set; }

    /// <summary>
    /// Set by the updateUrl setter even for "" or null, and cleared only by ResetupdateUrl. The
    /// getter maps a null value to "".
    /// </summary>
    private bool has__pbn__updateUrl;
    private string __pbn__updateUrl;
    /// <summary>
    /// 升级跳转地址
    /// </summary>
    public string updateUrl
    {
      get { return __pbn__updateUrl ?? ""; }
      set {
        has__pbn__updateUrl = true;
        __pbn__updateUrl = value;
      }
    }
    /// <summary>Gets whether the "updateUrl" field is set</summary>
    public bool updateUrlSpecified
    {
      get { return has__pbn__updateUrl; }
    }

    /// <summary>Clears the value of the "updateUrl" field</summary>
    public void ResetupdateUrl()
    {
      // The flag and the stored string are both cleared, so updateUrl returns "" after a reset.
      has__pbn__updateUrl = false;
      __pbn__updateUrl = null;
    }
    /// <summary>
    /// Follows the same pattern as updateUrl: any assignment sets the flag, and only Resetsender
    /// clears it.
    /// </summary>
    private bool has__pbn__sender;
    private string __pbn__sender;
    /// <summary>
    /// 发件人
    /// </summary>
    public string sender
    {
      get { return __pbn__sender ?? ""; }
      set {
        has__pbn__sender = true;
        __pbn__sender = value;
      }
    }
    /// <summary>Gets whether the "sender" field is set</summary>
    public bool senderSpecified
    {
      get { return has__pbn__sender; }
    }

    /// <summary>Clears the value of the "sender" field</summary>
    public void Resetsender()
    {
      has__pbn__sender = false;
      __pbn__sender = null;
    }

    /// <summary>
    /// Writes title, content and url (fields 1 to 3) every time, with null sent as "". Then it
    /// writes one tag-34 entry (field 4, nested message) per reward in list order, followed by the
    /// two optional strings.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(10);
      writer.WriteString(this.title ?? "");
      writer.WriteTag(18);
      writer.WriteString(this.content ?? "");
      writer.WriteTag(26);
      writer.WriteString(this.url ?? "");
      for (int i = 0; i < reward.Count;i++)
      {
        writer.WriteTag(34);
        var itor = reward[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          {
            itor.Encode(msrw);
          }
        });
      }
      // updateUrl (field 5, tag 42) and sender (field 6, tag 50) are sent only when their getters
      // return non-empty text. A value assigned "" counts as specified on this object but is
      // absent from the output.
      if (updateUrl != "")
      {
        writer.WriteTag(42);
        writer.WriteString(this.updateUrl ?? "");
      }
      if (sender != "")
      {
        writer.WriteTag(50);
        writer.WriteString(this.sender ?? "");
      }
    }

    /// <summary>
    /// Resets fields 1 to 4 before reading. updateUrl and sender keep their values and flags unless
    /// tags 42 or 50 are read.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      title = "";
      content = "";
      url = "";
      reward.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            this.title = reader.ReadString();
            continue;
          }
          case 18: {
            this.content = reader.ReadString();
            continue;
          }
          case 26: {
            this.url = reader.ReadString();
            continue;
          }
          // Each tag-34 entry decodes into a new DIntList appended to reward, so the list keeps
          // wire order and any duplicates.
          case 34: {
            DIntList o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DIntList();
              o.Decode(msgr);
            });
            reward.Add(o);
            continue;
          }
          case 42: {
            this.updateUrl = reader.ReadString();
            continue;
          }
          case 50: {
            this.sender = reader.ReadString();
            continue;
          }
        }
      }
    }
  }
  
  public class DMailMessageInfo:MessageBase
  {
    /// <summary>
    /// 邮件ID
    /// </summary>
    public string mailId { get; set; }

    /// <summary>
    ///创建时间，或者发送时间
    /// </summary>
    public ulong createTime { get; set; }

    /// <summary>
    ///失效时间
    /// </summary>
    public ulong invalidTimer { get; set; }

    /// <summary>
    /// 状态
    //* @default: 0
    //*邮件状态，0：未读，1：已读
    /// </summary>
    public uint state { get; set; }

    /// <summary>
    /// 邮件类型 待定
    /// </summary>
    public uint mailType { get; set; }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public DMailContent content { get; set; }

    /// <summary>
    /// 奖励是否领取了，false是未领取  
    /// </summary>
    public bool reward { get; set; }

    /// <summary>
    /// 邮件子类型
    /// </summary>
    public uint mailSubType { get; set; }

    /// <summary>
    /// Writes all eight fields every time, even when they are zero or false. Tags 16, 24, 32, 40,
    /// 56 and 64 are the varint forms of fields 2, 3, 4, 5, 7 and 8. For example, 56 =
    /// (7&lt;&lt;3)|0 for reward.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(10);
      writer.WriteString(this.mailId ?? "");
      writer.WriteTag(16);
      writer.WriteUInt64(this.createTime);
      writer.WriteTag(24);
      writer.WriteUInt64(this.invalidTimer);
      writer.WriteTag(32);
      writer.WriteUInt32(this.state);
      writer.WriteTag(40);
      writer.WriteUInt32(this.mailType);
      // content is tagged as field 6 even when it is null. In that case the callback encodes
      // nothing inside the nested message.
      writer.WriteTag(50);
      writer.WriteMessage(msrw =>
      {
        if (this.content != null)
        {
          content.Encode(msrw);
        }
      });
      writer.WriteTag(56);
      writer.WriteBool(this.reward);
      writer.WriteTag(64);
      writer.WriteUInt32(this.mailSubType);
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      mailId = "";
      createTime = default(ulong);
      invalidTimer = default(ulong);
      state = default(uint);
      mailType = default(uint);
      // content starts as null, so it stays null when tag 50 is absent. The string field mailId
      // starts as "" instead.
      content = default(DMailContent);
      reward = default(bool);
      mailSubType = default(uint);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            this.mailId = reader.ReadString();
            continue;
          }
          case 16: {
            this.createTime = reader.ReadUInt64();
            continue;
          }
          case 24: {
            this.invalidTimer = reader.ReadUInt64();
            continue;
          }
          case 32: {
            this.state = reader.ReadUInt32();
            continue;
          }
          case 40: {
            this.mailType = reader.ReadUInt32();
            continue;
          }
          // Each tag 50 replaces content with a new DMailContent built from the nested reader. If
          // the tag repeats, only the last one is kept.
          case 50: {
            reader.ReadMessage(msgr =>
            {
              this.content = new DMailContent();
              this.content.Decode(msgr);
            });
            continue;
          }
          case 56: {
            this.reward = reader.ReadBool();
            continue;
          }
          case 64: {
            this.mailSubType = reader.ReadUInt32();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 按页获取，服务端会维护邮件偏移信息
  /// </summary>
  public class CSGainMailMessage:MessageBase
  {
    public override int MessageID { get { return 2301; } }

    /// <summary>
    /// 邮件页码
    /// </summary>
    public uint page { get; set; }

    /// <summary>
    /// page is always written as field 1, including page 0.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteUInt32(this.page);
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Zeroed first, so an input without tag 8 decodes as page 0.
      page = default(uint);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.page = reader.ReadUInt32();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 获取玩家邮件消息，
  /// </summary>
  public class SCGainMailMessage:MessageBase
  {
    public override int MessageID { get { return 2302; } }

    /// <summary>
    /// 邮件页码
    /// </summary>
    public uint page { get; set; }

    /// <summary>
    /// 邮件消息
    /// </summary>
    public  global::System.Collections.Generic.List<DMailMessageInfo > mailMessage { get; set; } = new  global::System.Collections.Generic.List<DMailMessageInfo>();

    /// <summary>
    /// Writes page first as field 1, then one tag-18 entry (field 2) per mail in list order. A null
    /// entry still gets its tag, with nothing encoded inside the callback.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteUInt32(this.page);
      for (int i = 0; i < mailMessage.Count;i++)
      {
        writer.WriteTag(18);
        var itor = mailMessage[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          {
            itor.Encode(msrw);
          }
        });
      }
    }

    /// <summary>
    /// Resets page and empties the list before reading. Each tag 18 then appends a freshly decoded
    /// DMailMessageInfo, so the result holds only this input's mails.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      page = default(uint);
      mailMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.page = reader.ReadUInt32();
            continue;
          }
          case 18: {
            DMailMessageInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DMailMessageInfo();
              o.Decode(msgr);
            });
            mailMessage.Add(o);
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 邮件状态操作协议,暂时不用
  /// </summary>
  public class CSModifyMailStateMessage:MessageBase
  {
    public override int MessageID { get { return 2303; } }

    /// <summary>
    /// 邮件类型 待定
    /// </summary>
    public int mailType { get; set; }

    /// <summary>
    /// 邮件ID
    /// </summary>
    public string mailId { get; set; }

    /// <summary>
    ///状态 0:未读 1:已读
    /// </summary>
    public int state { get; set; }

    /// <summary>
    /// Writes mailType as field 1 (varint), mailId as field 2 (tag 18, length-delimited) and state
    /// as field 3 (varint). All three are written even when 0 or empty, with a null mailId sent as
    /// "".
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.mailType);
      writer.WriteTag(18);
      writer.WriteString(this.mailId ?? "");
      writer.WriteTag(24);
      writer.WriteInt32(this.state);
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      mailType = default(int);
      mailId = "";
      state = default(int);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.mailType = reader.ReadInt32();
            continue;
          }
          case 18: {
            this.mailId = reader.ReadString();
            continue;
          }
          case 24: {
            this.state = reader.ReadInt32();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 邮件状态操作协议,暂时不用
  /// </summary>
  public class SCModifyMailStateMessage:MessageBase
  {
    public override int MessageID { get { return 2304; } }

    /// <summary>
    /// 返回码
    /// </summary>
    public int resultCode { get; set; }

    /// <summary>
    /// 邮件类型 待定
    /// </summary>
    public int mailType { get; set; }

    /// <summary>
    /// 邮件ID
    /// </summary>
    public string mailId { get; set; }

    /// <summary>
    ///状态 0:未读 1:已读
    /// </summary>
    public int state { get; set; }

    /// <summary>
    /// 是否领取了奖励 true领取了 false没有领取
    /// </summary>
    public bool reward { get; set; }

    /// <summary>
    /// Writes five fields every time: resultCode 1, mailType 2, mailId 3 (tag 26), state 4 and
    /// reward 5 as a bool varint. mailId is field 3 here but field 2 in CSModifyMailStateMessage,
    /// so the two classes assign different tags to it.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.resultCode);
      writer.WriteTag(16);
      writer.WriteInt32(this.mailType);
      writer.WriteTag(26);
      writer.WriteString(this.mailId ?? "");
      writer.WriteTag(32);
      writer.WriteInt32(this.state);
      writer.WriteTag(40);
      writer.WriteBool(this.reward);
    }

    /// <summary>
    /// Resets all five fields so an absent tag leaves its default: 0, "" or false.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      resultCode = default(int);
      mailType = default(int);
      mailId = "";
      state = default(int);
      reward = default(bool);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.resultCode = reader.ReadInt32();
            continue;
          }
          case 16: {
            this.mailType = reader.ReadInt32();
            continue;
          }
          case 26: {
            this.mailId = reader.ReadString();
            continue;
          }
          case 32: {
            this.state = reader.ReadInt32();
            continue;
          }
          case 40: {
            this.reward = reader.ReadBool();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 领取物品
  /// </summary>
  public class CSReceivingAwardsMessage:MessageBase
  {
    public override int MessageID { get { return 2305; } }

    /// <summary>
    /// 邮件类型 待定
    /// </summary>
    public int mailType { get; set; }

    /// <summary>
    /// 邮件ID
    /// </summary>
    public string mailId { get; set; }

    /// <summary>
    /// Writes mailType as field 1 varint and mailId as field 2 string (tag 18), always both, with
    /// null sent as "".
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.mailType);
      writer.WriteTag(18);
      writer.WriteString(this.mailId ?? "");
    }

    /// <summary>
    /// Both fields are reset first. A tag other than 8 or 18, such as a state field, is skipped.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      mailType = default(int);
      mailId = "";
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.mailType = reader.ReadInt32();
            continue;
          }
          case 18: {
            this.mailId = reader.ReadString();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 领取物品返回
  /// </summary>
  public class SCReceivingAwardsMessage:MessageBase
  {
    public override int MessageID { get { return 2306; } }

    /// <summary>
    /// 返回码
    /// </summary>
    public int resultCode { get; set; }

    /// <summary>
    /// 邮件类型 待定
    /// </summary>
    public int mailType { get; set; }

    /// <summary>
    /// 邮件ID
    /// </summary>
    public string mailId { get; set; }

    /// <summary>
    ///状态 0:未读 1:已读
    /// </summary>
    public int state { get; set; }

    /// <summary>
    /// 是否领取了奖励 true领取了 false没有领取
    /// </summary>
    public bool reward { get; set; }

    /// <summary>
    /// Uses the same five-field layout and tags as SCModifyMailStateMessage, with mailId as field 3
    /// (tag 26).
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.resultCode);
      writer.WriteTag(16);
      writer.WriteInt32(this.mailType);
      writer.WriteTag(26);
      writer.WriteString(this.mailId ?? "");
      writer.WriteTag(32);
      writer.WriteInt32(this.state);
      writer.WriteTag(40);
      writer.WriteBool(this.reward);
    }

    /// <summary>
    /// Resets every field first, so a reply without tag 40 decodes with reward false.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      resultCode = default(int);
      mailType = default(int);
      mailId = "";
      state = default(int);
      reward = default(bool);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.resultCode = reader.ReadInt32();
            continue;
          }
          case 16: {
            this.mailType = reader.ReadInt32();
            continue;
          }
          case 26: {
            this.mailId = reader.ReadString();
            continue;
          }
          case 32: {
            this.state = reader.ReadInt32();
            continue;
          }
          case 40: {
            this.reward = reader.ReadBool();
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 新邮件通知
  /// </summary>
  public class SCNewMailNotifyMessage:MessageBase
  {
    public override int MessageID { get { return 2307; } }

    /// <summary>
    /// 邮件消息
    /// </summary>
    public  global::System.Collections.Generic.List<DMailMessageInfo > mailMessage { get; set; } = new  global::System.Collections.Generic.List<DMailMessageInfo>();

    /// <summary>
    /// The mails go in field 1 (tag 10) here. SCGainMailMessage and SCGainOperatorMailMessage put
    /// them in field 2 instead.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      for (int i = 0; i < mailMessage.Count;i++)
      {
        writer.WriteTag(10);
        var itor = mailMessage[i];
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
      // Cleared before reading, so only this input's mails remain, in wire order.
      mailMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            DMailMessageInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DMailMessageInfo();
              o.Decode(msgr);
            });
            mailMessage.Add(o);
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 拉取运营邮件 不需要返回码
  /// </summary>
  public class CSGainOperatorMailMessage:MessageBase
  {
    public override int MessageID { get { return 2308; } }

    /// <summary>
    /// Writes nothing, because the request has no fields.
    /// </summary>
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
  
  /// <summary>
  /// 运营消息，因为大部分是全服邮件，所以统一协议
  /// </summary>
  public class SCGainOperatorMailMessage:MessageBase
  {
    public override int MessageID { get { return 2309; } }

    /// <summary>
    /// 邮件消息
    /// </summary>
    public  global::System.Collections.Generic.List<DMailMessageInfo > mailMessage { get; set; } = new  global::System.Collections.Generic.List<DMailMessageInfo>();

    /// <summary>
    /// Writes the mails as tag 18 (field 2) with no field 1. This matches SCGainMailMessage's
    /// layout without the page value.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      for (int i = 0; i < mailMessage.Count;i++)
      {
        writer.WriteTag(18);
        var itor = mailMessage[i];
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
      // Only tag 18 is matched. A tag-8 page field, if present, falls to default and is skipped.
      mailMessage.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 18: {
            DMailMessageInfo o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DMailMessageInfo();
              o.Decode(msgr);
            });
            mailMessage.Add(o);
            continue;
          }
        }
      }
    }
  }

  #endregion
} 
#endregion Designer generated code 
