/*
 * Defines the league search and create requests and the search result. CSLeagueSearch carries an
 * optional name, and SCLeagueSearch returns a list of DLeagueInfo entries decoded through their
 * own Decode. CSCreateLeague carries the settings for a new league with every scalar always on the
 * wire. Each Decode loops over tags until ReadTag returns 0 and skips unknown fields.
 */
namespace HotMsg
{
  /// <summary>
  /// 搜索联盟
  /// </summary>
  public class CSLeagueSearch : MessageBase
  {
    public override int MessageID {
      get {
        return 2103;
      }
    }

    /// <summary>
    /// 联盟名
    /// </summary>
    public string name {
      // The getter maps a null backing string to "", so assigning null marks the name specified
      // yet reads back as empty.
      get {
        return  __pbn__name ?? "";
      }
      set {
        has__pbn__name = true;
        __pbn__name = value;
      }
    }
    private bool has__pbn__name;
    private string __pbn__name;

    public bool nameSpecified {
      get { return has__pbn__name; }
    }
    public void Resetname() {
      has__pbn__name = false;
    }

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // The check goes through the getter, so both null and empty names leave field 1 unwritten.
      if(this.name != "")
      {
        writer.WriteTag(10);
        writer.WriteString(this.name);
      }
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 10:
          this.name = reader.ReadString();
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// 搜索联盟结果
  /// </summary>
  public class SCLeagueSearch : MessageBase
  {
    public override int MessageID {
      get {
        return 2104;
      }
    }

    /// <summary>
    /// 联盟结果列表
    /// </summary>
    public System.Collections.Generic.List<DLeagueInfo> leagueInfo { get; set; } = new System.Collections.Generic.List<DLeagueInfo>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // One tag 10 and nested body is written per result, in list order. A null entry gets a body
      // with no fields.
      for(int i =0 ; i< this.leagueInfo.Count ; i ++ )
      {
        writer.WriteTag(10);
        var itor = this.leagueInfo[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // The list is cleared first so results from an earlier decode are not mixed in.
      this.leagueInfo.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 10:
        DLeagueInfo leagueInfoitor = null;
        reader.ReadMessage(msgr=>{
          leagueInfoitor = new  DLeagueInfo(); 
          leagueInfoitor.Decode(msgr); 
          });
        this.leagueInfo.Add(leagueInfoitor);
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// 创建联盟
  /// </summary>
  public class CSCreateLeague : MessageBase
  {
    public override int MessageID {
      get {
        return 2105;
      }
    }

    /// <summary>
    /// 联盟名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 宣言
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public int banner { get; set; }

    /// <summary>
    /// 是否需要申请
    /// </summary>
    public bool needRequest { get; set; }

    /// <summary>
    /// 入盟奖杯限制
    /// </summary>
    public int requiredTrophies { get; set; }

    public int language { get; set; }

    /// <summary>
    /// 图标背景
    /// </summary>
    public int bannerBackgroud { get; set; }

    public System.Collections.Generic.List<int> labels { get; set; } = new System.Collections.Generic.List<int>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // Every field is written even at its default. Null strings become "", so name and
      // description always decode as non-null.
      writer.WriteTag(10);
      writer.WriteString(this.name ?? "");
      writer.WriteTag(18);
      writer.WriteString(this.description ?? "");
      writer.WriteTag(24);
      writer.WriteInt32(this.banner);
      writer.WriteTag(32);
      writer.WriteBool(this.needRequest);
      writer.WriteTag(40);
      writer.WriteInt32(this.requiredTrophies);
      writer.WriteTag(48);
      writer.WriteInt32(this.language);
      writer.WriteTag(56);
      writer.WriteInt32(this.bannerBackgroud);
      // labels goes out packed as field 8 (tag 66 = 8 << 3 | 2), with the callback writing each
      // int in list order.
      writer.WriteTag(66);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.labels.Count ; i++ )
        {
          var itor = this.labels[i];
          listw.WriteInt32(itor);
        }
      });
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // Starting from defaults means a field absent from the stream reads as "", 0 or false rather
      // than a value left from earlier use.
      this.name = "";
      this.description = "";
      this.banner = 0;
      this.needRequest = false;
      this.requiredTrophies = 0;
      this.language = 0;
      this.bannerBackgroud = 0;
      this.labels.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 10:
          this.name = reader.ReadString();
        break;
        case 18:
          this.description = reader.ReadString();
        break;
        case 24:
          this.banner = reader.ReadInt32();
        break;
        case 32:
          this.needRequest = reader.ReadBool();
        break;
        case 40:
          this.requiredTrophies = reader.ReadInt32();
        break;
        case 48:
          this.language = reader.ReadInt32();
        break;
        case 56:
          this.bannerBackgroud = reader.ReadInt32();
        break;
        // labels is accepted both unpacked (tag 64, one varint per value) and packed (tag 66).
        // Both paths append to the same list in arrival order.
        case 64:{
          reader.ReadRepeatedUnPacked(64, listr =>
            {
              var val = listr.ReadInt32();
              this.labels.Add(val);
            });
        }            
        break;
        case 66:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt32();
              this.labels.Add(val);
            });
        }            
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
}
