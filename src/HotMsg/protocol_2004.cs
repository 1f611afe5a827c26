/*
 * Carries message 2004, a list of resource entries (each a type and an amount) plus an optional
 * funcType. Encode walks the list and writes each entry as a nested message body. Decode rebuilds
 * the list by creating one DResourceInfo per body and letting it decode its own fields.
 */
namespace HotMsg
{
  /// <summary>
  /// 可获资源信息
  /// </summary>
  public class SCFuncNeedResource : MessageBase
  {
    public override int MessageID {
      get {
        return 2004;
      }
    }

    /// <summary>
    /// 资源信息
    /// </summary>
    public System.Collections.Generic.List<DResourceInfo> infos { get; set; } = new System.Collections.Generic.List<DResourceInfo>();

    /// <summary>
    /// Any assignment, including 0, sets the specified flag. The getter returns the stored value
    /// whether or not the flag is set.
    /// </summary>
    public int funcType {
      get {
        return  __pbn__funcType;
      }
      set {
        has__pbn__funcType = true;
        __pbn__funcType = value;
      }
    }
    private bool has__pbn__funcType;
    private int __pbn__funcType;

    public bool funcTypeSpecified {
      get { return has__pbn__funcType; }
    }
    public void ResetfuncType() {
      has__pbn__funcType = false;
    }

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // Tag 10 is field 1, length-delimited, and one tag and nested body is written per element in
      // list order. For a null element the callback writes no fields.
      for(int i =0 ; i< this.infos.Count ; i ++ )
      {
        writer.WriteTag(10);
        var info = this.infos[i];
        writer.WriteMessage(msrw => {
          if (info != null)
          {
              info.Encode(msrw);
          }
        });
      }
      // Only the value is tested, not the specified flag, so an explicit 0 is left off the wire.
      if(this.funcType != 0)
      {
        writer.WriteTag(16);
        writer.WriteInt32(this.funcType);
      }
    }
    
    /// <summary>
    /// funcType is reset first, so a reused instance reports 0 and unset when field 2 is absent.
    /// </summary>
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.infos.Clear();
      this.__pbn__funcType = 0;
      this.ResetfuncType();
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 10:
        DResourceInfo infosur = null;
        reader.ReadMessage(msgr=>{
          infosur = new  DResourceInfo(); 
          infosur.Decode(msgr); 
          });
        this.infos.Add(infosur);
        break;
        case 16:
          this.funcType = reader.ReadInt32();
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
  public class DResourceInfo : MessageBase
  {
    public int type { get; set; }

    public long amount { get; set; }

    public override void Encode(Google.Protobuf.CodedOutputStream writer)
      
          {
      // Both fields are written even when zero. Tag 8 is field 1 and tag 16 is field 2, both
      // varints.
      writer.WriteTag(8);
      writer.WriteInt32(this.type);
      writer.WriteTag(16);
      writer.WriteInt64(this.amount);
    }
    
    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.type = 0;
      this.amount = 0;
      uint tag;
      while((tag = reader.ReadTag()) != 0)
      switch(tag)
      {
        case 8:
          this.type = reader.ReadInt32();
        break;
        case 16:
          this.amount = reader.ReadInt64();
        break;
        default:
          reader.SkipLastField();
        break;
      }
    }
    
    
    
          }
}
