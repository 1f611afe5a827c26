/*
 * Defines the notice messages. Each class writes its fields as protobuf tag/value pairs in Encode
 * and rebuilds them in Decode by reading tags until ReadTag returns 0. DNoticeContent holds one
 * notice and has no MessageID. Here it travels only nested inside SCGetNotices, whose Decode
 * builds a fresh DNoticeContent for each tag-10 entry and runs its Decode on the nested reader.
 * SCNoticeIdList and SCNoticeIdNew share one layout: a list of 64-bit ids in field 1. CSGetNotices
 * carries no fields. Every Decode skips tags it does not match, so unknown fields, or known ones
 * sent with another wire type, are passed over.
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
  public class DNoticeContent:MessageBase
  {
    public long id { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 内容
    /// </summary>
    public string content { get; set; }

    /// <summary>
    /// 图片Url
    /// </summary>
    public string imageUrl { get; set; }

    public long publishTime { get; set; }

    public long finishTime { get; set; }

    /// <summary>
    /// Set by the infoUrl setter even when the value is "" or null, and cleared only by
    /// ResetinfoUrl. The getter maps null to "", so only this flag tells never-assigned apart from
    /// assigned-empty.
    /// </summary>
    private bool has__pbn__infoUrl;
    private string __pbn__infoUrl;
    public string infoUrl
    {
      get { return __pbn__infoUrl ?? ""; }
      set {
        has__pbn__infoUrl = true;
        __pbn__infoUrl = value;
      }
    }
    /// <summary>Gets whether the "infoUrl" field is set</summary>
    public bool infoUrlSpecified
    {
      get { return has__pbn__infoUrl; }
    }

    /// <summary>Clears the value of the "infoUrl" field</summary>
    public void ResetinfoUrl()
    {
      has__pbn__infoUrl = false;
      __pbn__infoUrl = null;
    }

    /// <summary>
    /// Writes fields 1 to 6 on every call, even when they are zero or empty, and sends null strings
    /// as "". Each tag byte is the field number shifted left 3 plus the wire type. For example, 18
    /// = (2&lt;&lt;3)|2 for the length-delimited title and 40 = (5&lt;&lt;3)|0 for the varint
    /// publishTime.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt64(this.id);
      writer.WriteTag(18);
      writer.WriteString(this.title ?? "");
      writer.WriteTag(26);
      writer.WriteString(this.content ?? "");
      writer.WriteTag(34);
      writer.WriteString(this.imageUrl ?? "");
      writer.WriteTag(40);
      writer.WriteInt64(this.publishTime);
      writer.WriteTag(48);
      writer.WriteInt64(this.finishTime);
      // Field 7 (tag 58 = (7<<3)|2) is written only when the getter returns non-empty text. An
      // infoUrl assigned "" therefore reports infoUrlSpecified as true but adds nothing to the
      // output.
      if (infoUrl != "")
      {
        writer.WriteTag(58);
        writer.WriteString(this.infoUrl ?? "");
      }
    }

    /// <summary>
    /// Resets the six always-written fields first, so a reused instance starts from defaults for
    /// them. infoUrl and its flag are left as they are and change only when tag 58 is read.
    /// </summary>
    public override void Decode(pb::CodedInputStream reader)
    {
      id = default(long);
      title = "";
      content = "";
      imageUrl = "";
      publishTime = default(long);
      finishTime = default(long);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          // Any tag without a case below is skipped, including a known field number sent with
          // another wire type. The break leaves only the switch, so the while loop keeps reading.
          default:
            reader.SkipLastField();
            break;
          case 8: {
            this.id = reader.ReadInt64();
            continue;
          }
          case 18: {
            this.title = reader.ReadString();
            continue;
          }
          case 26: {
            this.content = reader.ReadString();
            continue;
          }
          case 34: {
            this.imageUrl = reader.ReadString();
            continue;
          }
          case 40: {
            this.publishTime = reader.ReadInt64();
            continue;
          }
          case 48: {
            this.finishTime = reader.ReadInt64();
            continue;
          }
          case 58: {
            this.infoUrl = reader.ReadString();
            continue;
          }
        }
      }
    }
  }
  
  public class SCNoticeIdList:MessageBase
  {
    public override int MessageID { get { return 2311; } }

    /// <summary>
    /// 推送id列表
    /// </summary>
    public  global::System.Collections.Generic.List<long > ids { get; set; } = new  global::System.Collections.Generic.List<long>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      // Tag 10 is field 1 with the length-delimited wire type. All ids go out as one packed block,
      // which the callback fills in list order.
      writer.WriteTag(10);
      writer.WriteRepeated(listw =>
      {
        for (int i = 0; i < ids.Count;i++)
        {
          long temp = ids[i];
          listw.WriteInt64(temp);
        }
      });
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Clears the list first so ids from an earlier decode do not remain. Incoming ids are
      // appended in wire order, and duplicates are kept.
      ids.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          // Tag 8 is field 1 as a plain varint, the unpacked form. It is read alongside the packed
          // tag 10 below, so either encoding fills the same ids list.
          case 8: {
            reader.ReadRepeatedUnPacked(8, listr =>
            {
              long item = listr.ReadInt64();
              ids.Add(item);
            });
            continue;
          }
          case 10: {
            reader.ReadRepeated(listr =>
            {
              long item = listr.ReadInt64();
              ids.Add(item);
            });
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  ///  推送 主要用于推送一些未知的通知 并不会影响原有流程
  /// </summary>
  public class SCNoticeIdNew:MessageBase
  {
    /// <summary>
    /// Same field layout, Encode and Decode as SCNoticeIdList; only this MessageID differs.
    /// </summary>
    public override int MessageID { get { return 2312; } }

    public  global::System.Collections.Generic.List<long > ids { get; set; } = new  global::System.Collections.Generic.List<long>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(10);
      writer.WriteRepeated(listw =>
      {
        for (int i = 0; i < ids.Count;i++)
        {
          long temp = ids[i];
          listw.WriteInt64(temp);
        }
      });
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      ids.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 8: {
            reader.ReadRepeatedUnPacked(8, listr =>
            {
              long item = listr.ReadInt64();
              ids.Add(item);
            });
            continue;
          }
          case 10: {
            reader.ReadRepeated(listr =>
            {
              long item = listr.ReadInt64();
              ids.Add(item);
            });
            continue;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// 请求当前公告数据
  /// </summary>
  public class CSGetNotices:MessageBase
  {
    public override int MessageID { get { return 2313; } }

    /// <summary>
    /// Writes nothing, because the request has no fields.
    /// </summary>
    public override void Encode(pb::CodedOutputStream writer)
    {
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      // Reads and discards every field until ReadTag returns 0.
      while (reader.ReadTag() != 0) {
        reader.SkipLastField();
      }
    }
  }
  
  /// <summary>
  /// 请求返回
  /// </summary>
  public class SCGetNotices:MessageBase
  {
    public override int MessageID { get { return 2314; } }

    /// <summary>
    /// 公告数据
    /// </summary>
    public  global::System.Collections.Generic.List<DNoticeContent > notices { get; set; } = new  global::System.Collections.Generic.List<DNoticeContent>();

    public override void Encode(pb::CodedOutputStream writer)
    {
      // Each notice becomes its own tag-10 entry (field 1, nested message) in list order. A null
      // entry still writes its tag, with nothing encoded inside the callback.
      for (int i = 0; i < notices.Count;i++)
      {
        writer.WriteTag(10);
        var itor = notices[i];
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
      notices.Clear();

      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          case 10: {
            // o is assigned inside the ReadMessage callback, which decodes the nested
            // DNoticeContent from its own reader before the object is appended.
            DNoticeContent o = null;
            reader.ReadMessage(msgr =>
            {
              o = new DNoticeContent();
              o.Decode(msgr);
            });
            notices.Add(o);
            continue;
          }
        }
      }
    }
  }

  #endregion
} 
#endregion Designer generated code 
