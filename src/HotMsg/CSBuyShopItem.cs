/*
 * Carries a request with two 32-bit integers, sn as field 1 and count as field 2. Encode writes
 * both as varints every time, even when they are zero. Decode zeroes both, fills whichever of tags
 * 8 and 16 appear, and skips any other tag.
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
  public class CSBuyShopItem:MessageBase
  {
    public override int MessageID { get { return 2401; } }

    public int sn { get; set; }

    public int count { get; set; }

    public override void Encode(pb::CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.sn);
      writer.WriteTag(16);
      writer.WriteInt32(this.count);
    }

    public override void Decode(pb::CodedInputStream reader)
    {
      sn = default(int);
      count = default(int);
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          default:
            reader.SkipLastField();
            break;
          // If a field appears more than once, the last value read wins, because each case simply
          // overwrites it.
          case 8: {
            this.sn = reader.ReadInt32();
            continue;
          }
          case 16: {
            this.count = reader.ReadInt32();
            continue;
          }
        }
      }
    }
  }

  #endregion
} 
#endregion Designer generated code 
