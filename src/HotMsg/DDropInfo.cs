/*
 * Carries a drop result as protobuf fields 1 to 7: a repeated list of DBonus sub-messages, plus
 * six optional int counts for diamond, exp, food, iron, farmer and mine. Encode writes each bonus
 * as its own length-delimited nested message and each count only when non-zero. Decode clears the
 * list, rebuilds it from every field-1 entry, and assigns counts through their setters, which
 * raise the matching Specified flags.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
  
  public class DDropInfo : MessageBase {
    /// <summary>
    /// Starts as an empty list rather than null, so Encode can read Count and Decode can call Clear
    /// without a null check.
    /// </summary>
    public List<DBonus> bonus { get; set; } = new List<DBonus>();
    private bool has__pbn__diamond;
    private int __pbn__diamond;
    public int diamond {
      get { return __pbn__diamond; }
      set {
        has__pbn__diamond = true;
        __pbn__diamond = value;
      }
    }

    public bool diamondSpecified {
      get { return has__pbn__diamond; }
    }

    public void Resetdiamond() {
      has__pbn__diamond = false;
    }

    private bool has__pbn__exp;
    private int __pbn__exp;
    public int exp {
      get { return __pbn__exp; }
      set {
        has__pbn__exp = true;
        __pbn__exp = value;
      }
    }

    public bool expSpecified {
      get { return has__pbn__exp; }
    }

    public void Resetexp() {
      has__pbn__exp = false;
    }

    private bool has__pbn__food;
    private int __pbn__food;
    public int food {
      get { return __pbn__food; }
      set {
        has__pbn__food = true;
        __pbn__food = value;
      }
    }

    public bool foodSpecified {
      get { return has__pbn__food; }
    }

    public void Resetfood() {
      has__pbn__food = false;
    }

    private bool has__pbn__iron;
    private int __pbn__iron;
    public int iron {
      get { return __pbn__iron; }
      set {
        has__pbn__iron = true;
        __pbn__iron = value;
      }
    }

    public bool ironSpecified {
      get { return has__pbn__iron; }
    }

    public void Resetiron() {
      has__pbn__iron = false;
    }

    private bool has__pbn__farmer;
    private int __pbn__farmer;
    public int farmer {
      get { return __pbn__farmer; }
      set {
        has__pbn__farmer = true;
        __pbn__farmer = value;
      }
    }

    public bool farmerSpecified {
      get { return has__pbn__farmer; }
    }

    public void Resetfarmer() {
      has__pbn__farmer = false;
    }

    private bool has__pbn__mine;
    private int __pbn__mine;
    public int mine {
      get { return __pbn__mine; }
      set {
        has__pbn__mine = true;
        __pbn__mine = value;
      }
    }

    public bool mineSpecified {
      get { return has__pbn__mine; }
    }

    public void Resetmine() {
      has__pbn__mine = false;
    }

    public override void Encode(CodedOutputStream writer) {
      // Tag 10 is field 1 with wire type 2 (1 << 3 | 2), the length-delimited form for nested
      // messages; one tag is written per list entry, in list order. A null entry still gets its
      // tag, but Encode adds no body for it.
      for (int i = 0; i < this.bonus.Count; i++) {
        DBonus itor = this.bonus[i];
        writer.WriteTag(10);
        // The lambda captures itor, which is declared inside the loop body, so each callback sees
        // its own element and not the last one.
        writer.WriteMessage(msrw => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
      // Counts use fields 2 to 7 as varints; for example farmer is field 6, and 6 << 3 = 48.
      if (diamond != 0) {
        writer.WriteTag(16);
        writer.WriteInt32(diamond);
      }
      if (exp != 0) {
        writer.WriteTag(24);
        writer.WriteInt32(exp);
      }
      if (food != 0) {
        writer.WriteTag(32);
        writer.WriteInt32(food);
      }
      if (iron != 0) {
        writer.WriteTag(40);
        writer.WriteInt32(iron);
      }
      if (farmer != 0) {
        writer.WriteTag(48);
        writer.WriteInt32(farmer);
      }
      if (mine != 0) {
        writer.WriteTag(56);
        writer.WriteInt32(mine);
      }
    }
    public override void Decode(CodedInputStream reader) {
      // Clearing first stops a reused instance from appending to bonuses left by an earlier
      // decode; the six counts are not reset this way.
      this.bonus.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          case 10:
          // o starts as null and is replaced inside the ReadMessage callback; Add runs after
          // ReadMessage returns and stores whatever o holds then.
          DBonus o = default(DBonus);
            reader.ReadMessage(msgr => {
            o = new DBonus();
              o.Decode(msgr);
            });
            this.bonus.Add(o);
            break;
          case 16:
            this.diamond = reader.ReadInt32();
            break;
          case 24:
            this.exp = reader.ReadInt32();
            break;
          case 32:
            this.food = reader.ReadInt32();
            break;
          case 40:
            this.iron = reader.ReadInt32();
            break;
          case 48:
            this.farmer = reader.ReadInt32();
            break;
          case 56:
            this.mine = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }
  
}
