/*
 * Describes one hero placed in a match. It holds a nested DHero, the ints position, troopSn and
 * troopLevel, nine optional ints for hp, equipment, team, troop grade and assist stats, and a
 * repeated int list, assistSkills. Encode always writes the hero and the three plain ints. It
 * writes each optional int only when non-zero, and sends assistSkills as one packed field 14.
 * Decode resets the plain members and the list, then accepts assistSkills in both packed and
 * unpacked form, appending both to the same list.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
  
  public class DMatchHero : MessageBase {
    /// <summary>
    /// May be null: Encode still writes tag 10 for it but adds no hero body, and Decode sets it
    /// back to null when the input has no field 1.
    /// </summary>
    public DHero hero { get; set; }
    public int position { get; set; }
    public int troopSn { get; set; }
    public int troopLevel { get; set; }
    /// <summary>
    /// Each optional field below follows the same pattern: the setter raises the flag, Specified
    /// reports it, and Reset lowers only the flag, leaving the value that Encode checks.
    /// </summary>
    private bool has__pbn__hp;
    private int __pbn__hp;
    public int hp {
      get { return __pbn__hp; }
      set {
        has__pbn__hp = true;
        __pbn__hp = value;
      }
    }

    public bool hpSpecified {
      get { return has__pbn__hp; }
    }

    public void Resethp() {
      has__pbn__hp = false;
    }

    private bool has__pbn__equipmentSn;
    private int __pbn__equipmentSn;
    public int equipmentSn {
      get { return __pbn__equipmentSn; }
      set {
        has__pbn__equipmentSn = true;
        __pbn__equipmentSn = value;
      }
    }

    public bool equipmentSnSpecified {
      get { return has__pbn__equipmentSn; }
    }

    public void ResetequipmentSn() {
      has__pbn__equipmentSn = false;
    }

    private bool has__pbn__equipmentLevel;
    private int __pbn__equipmentLevel;
    public int equipmentLevel {
      get { return __pbn__equipmentLevel; }
      set {
        has__pbn__equipmentLevel = true;
        __pbn__equipmentLevel = value;
      }
    }

    public bool equipmentLevelSpecified {
      get { return has__pbn__equipmentLevel; }
    }

    public void ResetequipmentLevel() {
      has__pbn__equipmentLevel = false;
    }

    private bool has__pbn__equipmentRank;
    private int __pbn__equipmentRank;
    public int equipmentRank {
      get { return __pbn__equipmentRank; }
      set {
        has__pbn__equipmentRank = true;
        __pbn__equipmentRank = value;
      }
    }

    public bool equipmentRankSpecified {
      get { return has__pbn__equipmentRank; }
    }

    public void ResetequipmentRank() {
      has__pbn__equipmentRank = false;
    }

    private bool has__pbn__teamId;
    private int __pbn__teamId;
    public int teamId {
      get { return __pbn__teamId; }
      set {
        has__pbn__teamId = true;
        __pbn__teamId = value;
      }
    }

    public bool teamIdSpecified {
      get { return has__pbn__teamId; }
    }

    public void ResetteamId() {
      has__pbn__teamId = false;
    }

    private bool has__pbn__troopGrade;
    private int __pbn__troopGrade;
    public int troopGrade {
      get { return __pbn__troopGrade; }
      set {
        has__pbn__troopGrade = true;
        __pbn__troopGrade = value;
      }
    }

    public bool troopGradeSpecified {
      get { return has__pbn__troopGrade; }
    }

    public void ResettroopGrade() {
      has__pbn__troopGrade = false;
    }

    private bool has__pbn__assistAtk;
    private int __pbn__assistAtk;
    public int assistAtk {
      get { return __pbn__assistAtk; }
      set {
        has__pbn__assistAtk = true;
        __pbn__assistAtk = value;
      }
    }

    public bool assistAtkSpecified {
      get { return has__pbn__assistAtk; }
    }

    public void ResetassistAtk() {
      has__pbn__assistAtk = false;
    }

    private bool has__pbn__assistDef;
    private int __pbn__assistDef;
    public int assistDef {
      get { return __pbn__assistDef; }
      set {
        has__pbn__assistDef = true;
        __pbn__assistDef = value;
      }
    }

    public bool assistDefSpecified {
      get { return has__pbn__assistDef; }
    }

    public void ResetassistDef() {
      has__pbn__assistDef = false;
    }

    private bool has__pbn__assistHp;
    private int __pbn__assistHp;
    public int assistHp {
      get { return __pbn__assistHp; }
      set {
        has__pbn__assistHp = true;
        __pbn__assistHp = value;
      }
    }

    public bool assistHpSpecified {
      get { return has__pbn__assistHp; }
    }

    public void ResetassistHp() {
      has__pbn__assistHp = false;
    }

    /// <summary>
    /// Initialized to an empty list so Encode can iterate it and Decode can Clear it and append
    /// without a null check.
    /// </summary>
    public List<int> assistSkills { get; set; } = new List<int>();
    public override void Encode(CodedOutputStream writer) {
      // Tag 10 is field 1, wire type 2; the hero goes first, as a nested message.
      writer.WriteTag(10);
      writer.WriteMessage(msrw => {
        if (hero != null) {
          hero.Encode(msrw);
        }
      });
      // Tags 16, 24 and 32 are fields 2 to 4 as varints; these three are written even when zero,
      // unlike the guarded fields after them.
      writer.WriteTag(16);
      writer.WriteInt32(position);
      writer.WriteTag(24);
      writer.WriteInt32(troopSn);
      writer.WriteTag(32);
      writer.WriteInt32(troopLevel);
      // hp and the eight fields after it use tags 40 to 104, which are fields 5 to 13; each is
      // skipped when its value is 0.
      if (hp != 0) {
        writer.WriteTag(40);
        writer.WriteInt32(hp);
      }
      if (equipmentSn != 0) {
        writer.WriteTag(48);
        writer.WriteInt32(equipmentSn);
      }
      if (equipmentLevel != 0) {
        writer.WriteTag(56);
        writer.WriteInt32(equipmentLevel);
      }
      if (equipmentRank != 0) {
        writer.WriteTag(64);
        writer.WriteInt32(equipmentRank);
      }
      if (teamId != 0) {
        writer.WriteTag(72);
        writer.WriteInt32(teamId);
      }
      if (troopGrade != 0) {
        writer.WriteTag(80);
        writer.WriteInt32(troopGrade);
      }
      if (assistAtk != 0) {
        writer.WriteTag(88);
        writer.WriteInt32(assistAtk);
      }
      if (assistDef != 0) {
        writer.WriteTag(96);
        writer.WriteInt32(assistDef);
      }
      if (assistHp != 0) {
        writer.WriteTag(104);
        writer.WriteInt32(assistHp);
      }
      // Tag 114 is field 14 with wire type 2 (14 << 3 | 2), so all skills go into one packed
      // block. The tag is written even when the list is empty.
      writer.WriteTag(114);
      writer.WriteRepeated(listw => {
        for (int i = 0; i < this.assistSkills.Count; i++) {
          var itor = this.assistSkills[i];
          listw.WriteInt32(itor);
        }
      });
    }
    public override void Decode(CodedInputStream reader) {
      // The plain members and the list are reset before reading; the nine optional ints are not,
      // so any that are absent keep their earlier values.
      this.hero = null;
      this.position = 0;
      this.troopSn = 0;
      this.troopLevel = 0;
      this.assistSkills.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          case 10:
            // A new DHero is created for each field-1 entry, so if the field repeats, the last one
            // decoded is kept.
            reader.ReadMessage(msgr => {
              hero = new DHero();
              hero.Decode(msgr);
            });
            break;
          case 16:
            this.position = reader.ReadInt32();
            break;
          case 24:
            this.troopSn = reader.ReadInt32();
            break;
          case 32:
            this.troopLevel = reader.ReadInt32();
            break;
          case 40:
            this.hp = reader.ReadInt32();
            break;
          case 48:
            this.equipmentSn = reader.ReadInt32();
            break;
          case 56:
            this.equipmentLevel = reader.ReadInt32();
            break;
          case 64:
            this.equipmentRank = reader.ReadInt32();
            break;
          case 72:
            this.teamId = reader.ReadInt32();
            break;
          case 80:
            this.troopGrade = reader.ReadInt32();
            break;
          case 88:
            this.assistAtk = reader.ReadInt32();
            break;
          case 96:
            this.assistDef = reader.ReadInt32();
            break;
          case 104:
            this.assistHp = reader.ReadInt32();
            break;
          // 112 is field 14 sent unpacked (14 << 3 | 0), one varint per tag, while 114 below is
          // the packed form Encode produces. Both paths append to assistSkills, so values from
          // mixed input are merged in the order they arrive.
          case 112: {
              reader.ReadRepeatedUnPacked(112, listr => {
                var itor = listr.ReadInt32();
                this.assistSkills.Add(itor);
              });
            }
            break;
          // In the packed form one length-delimited block holds all the varints; each decoded
          // value is appended, so several blocks are joined together.
          case 114: {
              reader.ReadRepeated(listr => {
                var itor = listr.ReadInt32();
                this.assistSkills.Add(itor);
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
  
}
