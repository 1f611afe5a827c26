/*
 * Defines the league messages: a full league snapshot (2101), an update message (2102) wrapping a
 * change record, boss state, and a broadcast that wraps the same change record with target ids and
 * notice data. Each Encode writes its fields in field-number order as protobuf tags and nests
 * child messages through their own Encode. Each Decode clears every list it owns, then loops over
 * tags until ReadTag returns 0, handing each nested body to a fresh child instance and skipping
 * unknown tags. DLeagueInfo, DLeagueMember and DLeagueRequest are used here only through their
 * Encode and Decode.
 */
namespace HotMsg
{
  /// <summary>
  /// 联盟信息
  /// </summary>
  public class SCLeagueInit : MessageBase
  {
    public override int MessageID {
        get {
          return 2101;
        }
    }

    /// <summary>
    /// 是否有联盟
    /// </summary>    
    public bool hasLeague { get; set; }

    /// <summary>
    /// 联盟信息
    /// </summary>    
    public DLeagueInfo leagueInfo { get; set; }

    /// <summary>
    /// 成员
    /// </summary>
    public System.Collections.Generic.List<DLeagueMember> members { get; set; } = new System.Collections.Generic.List<DLeagueMember>();

    /// <summary>
    /// 邀请和加入列表
    /// </summary>
    public System.Collections.Generic.List<DLeagueRequest> requests { get; set; } = new System.Collections.Generic.List<DLeagueRequest>();

    /// <summary>
    /// boss信息
    /// </summary>    
    public DLeagueBoss bossInfo { get; set; }

    /// <summary>
    /// Tags follow tag = field &lt;&lt; 3 | wire type: 8 is field 1 varint, 18 is field 2
    /// length-delimited, and 26, 34 and 42 are fields 3 to 5 length-delimited.
    /// </summary>
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // hasLeague is always written, even when false. leagueInfo and bossInfo go out only when
      // non-null, so a receiver sees them absent rather than empty.
      writer.WriteTag(8);
      writer.WriteBool(this.hasLeague);
      if(this.leagueInfo != null)
      {
        writer.WriteTag(18);
        writer.WriteMessage(msrw => {
          if (this.leagueInfo != null)
          {
              this.leagueInfo.Encode(msrw);
          }
        });
      }
      // Members (tag 26) and requests (tag 34) each get one tag and nested body per element, in
      // list order.
      for(int i =0 ; i< this.members.Count ; i ++ )
      {
        writer.WriteTag(26);
        var itor = this.members[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      for(int i =0 ; i< this.requests.Count ; i ++ )
      {
        writer.WriteTag(34);
        var itor = this.requests[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      if(this.bossInfo != null)
      {
        writer.WriteTag(42);
        writer.WriteMessage(msrw => {
          if (this.bossInfo != null)
          {
              this.bossInfo.Encode(msrw);
          }
        });
      }
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // The lists are cleared and hasLeague is reset so repeated entries from this stream are
      // appended to empty lists in arrival order.
      this.hasLeague = false;
      this.members.Clear();
      this.requests.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 8:
          this.hasLeague = reader.ReadBool();
        break;
        // Each field-2 body builds a new DLeagueInfo, so a second occurrence replaces the first
        // instead of merging into it.
        case 18:
        reader.ReadMessage(msgr=>{
          this.leagueInfo = new  DLeagueInfo(); 
          this.leagueInfo.Decode(msgr); 
          });
        break;
        case 26:
        // The element is created inside the ReadMessage callback and appended after the call
        // returns.
        DLeagueMember membersur = null;
        reader.ReadMessage(msgr=>{
          membersur = new  DLeagueMember(); 
          membersur.Decode(msgr); 
          });
        this.members.Add(membersur);
        break;
        case 34:
        DLeagueRequest requestsur = null;
        reader.ReadMessage(msgr=>{
          requestsur = new  DLeagueRequest(); 
          requestsur.Decode(msgr); 
          });
        this.requests.Add(requestsur);
        break;
        case 42:
        reader.ReadMessage(msgr=>{
          this.bossInfo = new  DLeagueBoss(); 
          this.bossInfo.Decode(msgr); 
          });
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// sn, hp, status and nextTime are always written. Events go out as nested messages, and
  /// harpoonNumConfig as one packed block.
  /// </summary>
  public class DLeagueBoss : MessageBase
  {
    public int sn { get; set; }

    public int hp { get; set; }

    public int status { get; set; }

    public long nextTime { get; set; }

    public System.Collections.Generic.List<DLeagueBossEvent> events { get; set; } = new System.Collections.Generic.List<DLeagueBossEvent>();

    /// <summary>
    /// This uses the same specified-flag pattern: any assignment, including 0, sets the flag, while
    /// Encode still omits 0.
    /// </summary>
    public int harpoonAttackNum {
      get {
        return  __pbn__harpoonAttackNum;
      }
      set {
        has__pbn__harpoonAttackNum = true;
        __pbn__harpoonAttackNum = value;
      }
    }
    private bool has__pbn__harpoonAttackNum;
    private int __pbn__harpoonAttackNum;

    public bool harpoonAttackNumSpecified {
      get { return has__pbn__harpoonAttackNum; }
    }
    public void ResetharpoonAttackNum() {
      has__pbn__harpoonAttackNum = false;
    }

    public System.Collections.Generic.List<int> harpoonNumConfig { get; set; } = new System.Collections.Generic.List<int>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      writer.WriteTag(8);
      writer.WriteInt32(this.sn);
      writer.WriteTag(16);
      writer.WriteInt32(this.hp);
      writer.WriteTag(24);
      writer.WriteInt32(this.status);
      writer.WriteTag(32);
      writer.WriteInt64(this.nextTime);
      // Events are field 5, with one tag 42 and nested body each, so the count is given by how
      // many bodies arrive.
      for(int i =0 ; i< this.events.Count ; i ++ )
      {
        writer.WriteTag(42);
        var itor = this.events[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      // Field 6 (tag 48, varint) is written only when non-zero. The specified flag plays no part
      // here.
      if(this.harpoonAttackNum != 0)
      {
        writer.WriteTag(48);
        writer.WriteInt32(this.harpoonAttackNum);
      }
      // harpoonNumConfig goes out as packed field 7 (tag 58 = 7 << 3 | 2), with the callback
      // writing every int in list order inside one length-delimited block.
      writer.WriteTag(58);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.harpoonNumConfig.Count ; i++ )
        {
          var itor = this.harpoonNumConfig[i];
          listw.WriteInt32(itor);
        }
      });
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // All scalars start at 0 and the lists start empty, so missing fields decode as defaults.
      this.sn = 0;
      this.hp = 0;
      this.status = 0;
      this.nextTime = 0;
      this.events.Clear();
      this.harpoonNumConfig.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 8:
          this.sn = reader.ReadInt32();
        break;
        case 16:
          this.hp = reader.ReadInt32();
        break;
        case 24:
          this.status = reader.ReadInt32();
        break;
        case 32:
          this.nextTime = reader.ReadInt64();
        break;
        case 42:
        DLeagueBossEvent eventsur = null;
        reader.ReadMessage(msgr=>{
          eventsur = new  DLeagueBossEvent(); 
          eventsur.Decode(msgr); 
          });
        this.events.Add(eventsur);
        break;
        case 48:
          this.harpoonAttackNum = reader.ReadInt32();
        break;
        // Field 7 is accepted both unpacked (tag 56, varint) and packed (tag 58). Both paths
        // append to the same list, so values from mixed encodings keep their arrival order.
        case 56:{
          reader.ReadRepeatedUnPacked(56, listr =>
            {
              var val = listr.ReadInt32();
              this.harpoonNumConfig.Add(val);
            });
        }            
        break;
        case 58:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt32();
              this.harpoonNumConfig.Add(val);
            });
        }            
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// 更新联盟信息
  /// </summary>
  public class SCLeagueUpdate : MessageBase
  {
    public override int MessageID {
        get {
          return 2102;
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>    
    public DLeagueUpdateInfo updateInfo { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // Tag 10 is written even when updateInfo is null, in which case the callback writes no
      // fields into the body.
      writer.WriteTag(10);
      writer.WriteMessage(msrw => {
        if (this.updateInfo != null)
        {
            this.updateInfo.Encode(msrw);
        }
      });
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // Because updateInfo is cleared first, a message without field 1 leaves it null.
      this.updateInfo = null;
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 10:
        reader.ReadMessage(msgr=>{
          this.updateInfo = new  DLeagueUpdateInfo(); 
          this.updateInfo.Decode(msgr); 
          });
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// Holds a change record: memberAdd and memberMod as full DLeagueMember records, requestAdd as
  /// DLeagueRequest records, memberDel, requestDel and onlineMember as lists of long values, an
  /// optional boss snapshot and a tri-state flag.
  /// </summary>
  public class DLeagueUpdateInfo : MessageBase
  {
    public bool hasLeague { get; set; }

    public DLeagueInfo leagueInfo { get; set; }

    public System.Collections.Generic.List<DLeagueMember> memberAdd { get; set; } = new System.Collections.Generic.List<DLeagueMember>();

    public System.Collections.Generic.List<DLeagueMember> memberMod { get; set; } = new System.Collections.Generic.List<DLeagueMember>();

    public System.Collections.Generic.List<long> memberDel { get; set; } = new System.Collections.Generic.List<long>();

    public System.Collections.Generic.List<DLeagueRequest> requestAdd { get; set; } = new System.Collections.Generic.List<DLeagueRequest>();

    public System.Collections.Generic.List<long> requestDel { get; set; } = new System.Collections.Generic.List<long>();

    public DLeagueBoss bossInfo { get; set; }

    /// <summary>
    /// needUpdateOnline is packed into one int: -1 means unset, 0 false and 1 true. Setting false
    /// stores 0, so needUpdateOnlineSpecified becomes true while the getter returns false.
    /// ResetneedUpdateOnline restores -1.
    /// </summary>
    public bool needUpdateOnline {
      get {
        return  __pbn__needUpdateOnline == 1;
      }
      set {
        __pbn__needUpdateOnline = value ? 1 : 0;
      }
    }
    private int __pbn__needUpdateOnline = -1;

    public bool needUpdateOnlineSpecified {
      get { return __pbn__needUpdateOnline != -1; }
    }
    public void ResetneedUpdateOnline() {
      __pbn__needUpdateOnline = -1;
    }

    public System.Collections.Generic.List<long> onlineMember { get; set; } = new System.Collections.Generic.List<long>();

    /// <summary>
    /// leagueInfo (field 2) and bossInfo (field 8) are skipped when null. memberAdd, memberMod and
    /// requestAdd go out one body per element.
    /// </summary>
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      writer.WriteTag(8);
      writer.WriteBool(this.hasLeague);
      if(this.leagueInfo != null)
      {
        writer.WriteTag(18);
        writer.WriteMessage(msrw => {
          if (this.leagueInfo != null)
          {
              this.leagueInfo.Encode(msrw);
          }
        });
      }
      for(int i =0 ; i< this.memberAdd.Count ; i ++ )
      {
        writer.WriteTag(26);
        var itor = this.memberAdd[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      for(int i =0 ; i< this.memberMod.Count ; i ++ )
      {
        writer.WriteTag(34);
        var itor = this.memberMod[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      // memberDel (field 5), requestDel (field 7) and onlineMember (field 9) are written packed
      // under tags 42, 58 and 74. Each callback writes its longs in list order.
      writer.WriteTag(42);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.memberDel.Count ; i++ )
        {
          var itor = this.memberDel[i];
          listw.WriteInt64(itor);
        }
      });
      for(int i =0 ; i< this.requestAdd.Count ; i ++ )
      {
        writer.WriteTag(50);
        var itor = this.requestAdd[i];
        writer.WriteMessage(msrw => {
          if (itor != null)
          {
              itor.Encode(msrw);
          }
        });
      }
      writer.WriteTag(58);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.requestDel.Count ; i++ )
        {
          var itor = this.requestDel[i];
          listw.WriteInt64(itor);
        }
      });
      if(this.bossInfo != null)
      {
        writer.WriteTag(66);
        writer.WriteMessage(msrw => {
          if (this.bossInfo != null)
          {
              this.bossInfo.Encode(msrw);
          }
        });
      }
      writer.WriteTag(74);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.onlineMember.Count ; i++ )
        {
          var itor = this.onlineMember[i];
          listw.WriteInt64(itor);
        }
      });
      // Only true is written, as tag 80 (field 10, varint). False and unset both leave the field
      // off the wire.
      if(this.needUpdateOnline) 
      {
        writer.WriteTag(80);
        writer.WriteBool(this.needUpdateOnline);
      }
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      // Every list is cleared before reading, and repeated or packed entries then append in
      // arrival order.
      this.hasLeague = false;
      this.memberAdd.Clear();
      this.memberMod.Clear();
      this.memberDel.Clear();
      this.requestAdd.Clear();
      this.requestDel.Clear();
      this.onlineMember.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 8:
          this.hasLeague = reader.ReadBool();
        break;
        // A new DLeagueInfo is built per occurrence, so the last field-2 body wins.
        case 18:
        reader.ReadMessage(msgr=>{
          this.leagueInfo = new  DLeagueInfo(); 
          this.leagueInfo.Decode(msgr); 
          });
        break;
        case 26:
        DLeagueMember memberAddur = null;
        reader.ReadMessage(msgr=>{
          memberAddur = new  DLeagueMember(); 
          memberAddur.Decode(msgr); 
          });
        this.memberAdd.Add(memberAddur);
        break;
        case 34:
        DLeagueMember memberModur = null;
        reader.ReadMessage(msgr=>{
          memberModur = new  DLeagueMember(); 
          memberModur.Decode(msgr); 
          });
        this.memberMod.Add(memberModur);
        break;
        // Fields 5, 7 and 9 each have two cases: a varint tag (40, 56, 72) for unpacked values and
        // a length-delimited tag (42, 58, 74) for a packed block. Both cases feed the same list.
        case 40:{
          reader.ReadRepeatedUnPacked(40, listr =>
            {
              var val = listr.ReadInt64();
              this.memberDel.Add(val);
            });
        }            
        break;
        case 42:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt64();
              this.memberDel.Add(val);
            });
        }            
        break;
        case 50:
        DLeagueRequest requestAddur = null;
        reader.ReadMessage(msgr=>{
          requestAddur = new  DLeagueRequest(); 
          requestAddur.Decode(msgr); 
          });
        this.requestAdd.Add(requestAddur);
        break;
        case 56:{
          reader.ReadRepeatedUnPacked(56, listr =>
            {
              var val = listr.ReadInt64();
              this.requestDel.Add(val);
            });
        }            
        break;
        case 58:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt64();
              this.requestDel.Add(val);
            });
        }            
        break;
        // As with field 2, a fresh DLeagueBoss is built per occurrence and replaces any earlier
        // one.
        case 66:
        reader.ReadMessage(msgr=>{
          this.bossInfo = new  DLeagueBoss(); 
          this.bossInfo.Decode(msgr); 
          });
        break;
        case 72:{
          reader.ReadRepeatedUnPacked(72, listr =>
            {
              var val = listr.ReadInt64();
              this.onlineMember.Add(val);
            });
        }            
        break;
        case 74:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt64();
              this.onlineMember.Add(val);
            });
        }            
        break;
        // The value goes through the setter, so even a decoded false marks needUpdateOnline as
        // specified.
        case 80:
          this.needUpdateOnline = reader.ReadBool();
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  /// <summary>
  /// 联盟更新广播
  /// </summary>
  public class DLeagueUpdateBroadcast : MessageBase
  {
    public System.Collections.Generic.List<long> targetIds { get; set; } = new System.Collections.Generic.List<long>();

    public DLeagueUpdateInfo updateInfo { get; set; }

    public int noticeType {
      get {
        return  __pbn__noticeType;
      }
      set {
        has__pbn__noticeType = true;
        __pbn__noticeType = value;
      }
    }
    private bool has__pbn__noticeType;
    private int __pbn__noticeType;

    public bool noticeTypeSpecified {
      get { return has__pbn__noticeType; }
    }
    public void ResetnoticeType() {
      has__pbn__noticeType = false;
    }

    public System.Collections.Generic.List<string> noticeParams { get; set; } = new System.Collections.Generic.List<string>();

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // targetIds is written as packed field 1 (tag 10). Decode also accepts the ids unpacked
      // under tag 8.
      writer.WriteTag(10);
      writer.WriteRepeated(listw => {
        for(int i =0 ; i < this.targetIds.Count ; i++ )
        {
          var itor = this.targetIds[i];
          listw.WriteInt64(itor);
        }
      });
      // updateInfo is written only when non-null, as field 2 (tag 18).
      if(this.updateInfo != null)
      {
        writer.WriteTag(18);
        writer.WriteMessage(msrw => {
          if (this.updateInfo != null)
          {
              this.updateInfo.Encode(msrw);
          }
        });
      }
      // Like the other optional ints, noticeType is written only when non-zero, whatever its
      // specified flag says.
      if(this.noticeType != 0)
      {
        writer.WriteTag(24);
        writer.WriteInt32(this.noticeType);
      }
      // Strings cannot be packed, so each noticeParams entry gets its own tag 34. A null entry is
      // sent as an empty string and comes back as "" rather than null.
      for(int i =0 ; i < this.noticeParams.Count ; i++ )
      {
        var itor = this.noticeParams[i];
        writer.WriteTag(34);
        writer.WriteString(itor ?? "");
      }
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.targetIds.Clear();
      this.noticeParams.Clear();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 8:{
          reader.ReadRepeatedUnPacked(8, listr =>
            {
              var val = listr.ReadInt64();
              this.targetIds.Add(val);
            });
        }            
        break;
        case 10:{
          reader.ReadRepeated(listr =>
            {
              var val = listr.ReadInt64();
              this.targetIds.Add(val);
            });
        }            
        break;
        case 18:
        reader.ReadMessage(msgr=>{
          this.updateInfo = new  DLeagueUpdateInfo(); 
          this.updateInfo.Decode(msgr); 
          });
        break;
        case 24:
          this.noticeType = reader.ReadInt32();
        break;
        // Each field-4 string is appended, so noticeParams keeps the sender's order.
        case 34:
        {
          var val = reader.ReadString();
          this.noticeParams.Add(val);
        }
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
}
