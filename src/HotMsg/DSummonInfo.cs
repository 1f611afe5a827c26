/*
 * Carries summon state: a summonSn and a canFree flag, optional timers and remaining-box counters,
 * a repeated list of DSummonOptionalInfo sub-messages, and an optional version string. Encode
 * always writes the first two fields, each optional number only when non-zero, the version only
 * when non-empty, and one length-delimited entry per list element. Field numbers run from 1 to 20.
 * Decode clears summonSn, canFree and the list, then assigns fields through their setters, so each
 * optional field present in the input raises its Specified flag.
 */
using System.Collections.Generic;
using Google.Protobuf;
namespace HotMsg {
  /// <summary>
  /// Every optional member has the same shape: a private has-flag and backing field, a setter that
  /// raises the flag, a Specified getter, and a Reset method that lowers only the flag.
  /// </summary>
  public class DSummonInfo : MessageBase {
    public int summonSn { get; set; }
    /// <summary>
    /// A bool is a varint on the wire, and Encode writes it under tag 16 even when false, as a zero
    /// value.
    /// </summary>
    public bool canFree { get; set; }
    /// <summary>
    /// nextFreeSummonTime, leftTime and epicBoxCdTime are the only 64-bit fields, and Encode and
    /// Decode pair them with WriteInt64 and ReadInt64; this one is field 3, tag 24.
    /// </summary>
    private bool has__pbn__nextFreeSummonTime;
    private long __pbn__nextFreeSummonTime;
    public long nextFreeSummonTime {
      get { return __pbn__nextFreeSummonTime; }
      set {
        has__pbn__nextFreeSummonTime = true;
        __pbn__nextFreeSummonTime = value;
      }
    }

    public bool nextFreeSummonTimeSpecified {
      get { return has__pbn__nextFreeSummonTime; }
    }

    public void ResetnextFreeSummonTime() {
      has__pbn__nextFreeSummonTime = false;
    }

    private bool has__pbn__leftFreeTimes;
    private int __pbn__leftFreeTimes;
    public int leftFreeTimes {
      get { return __pbn__leftFreeTimes; }
      set {
        has__pbn__leftFreeTimes = true;
        __pbn__leftFreeTimes = value;
      }
    }

    public bool leftFreeTimesSpecified {
      get { return has__pbn__leftFreeTimes; }
    }

    public void ResetleftFreeTimes() {
      has__pbn__leftFreeTimes = false;
    }

    private bool has__pbn__leftTime;
    private long __pbn__leftTime;
    public long leftTime {
      get { return __pbn__leftTime; }
      set {
        has__pbn__leftTime = true;
        __pbn__leftTime = value;
      }
    }

    public bool leftTimeSpecified {
      get { return has__pbn__leftTime; }
    }

    public void ResetleftTime() {
      has__pbn__leftTime = false;
    }

    private bool has__pbn__signBoxTimes;
    private int __pbn__signBoxTimes;
    public int signBoxTimes {
      get { return __pbn__signBoxTimes; }
      set {
        has__pbn__signBoxTimes = true;
        __pbn__signBoxTimes = value;
      }
    }

    public bool signBoxTimesSpecified {
      get { return has__pbn__signBoxTimes; }
    }

    public void ResetsignBoxTimes() {
      has__pbn__signBoxTimes = false;
    }

    private bool has__pbn__epicBoxCdTime;
    private long __pbn__epicBoxCdTime;
    public long epicBoxCdTime {
      get { return __pbn__epicBoxCdTime; }
      set {
        has__pbn__epicBoxCdTime = true;
        __pbn__epicBoxCdTime = value;
      }
    }

    public bool epicBoxCdTimeSpecified {
      get { return has__pbn__epicBoxCdTime; }
    }

    public void ResetepicBoxCdTime() {
      has__pbn__epicBoxCdTime = false;
    }

    private bool has__pbn__leftAtlasBoxs;
    private int __pbn__leftAtlasBoxs;
    public int leftAtlasBoxs {
      get { return __pbn__leftAtlasBoxs; }
      set {
        has__pbn__leftAtlasBoxs = true;
        __pbn__leftAtlasBoxs = value;
      }
    }

    public bool leftAtlasBoxsSpecified {
      get { return has__pbn__leftAtlasBoxs; }
    }

    public void ResetleftAtlasBoxs() {
      has__pbn__leftAtlasBoxs = false;
    }

    private bool has__pbn__leftLemuriaBoxs;
    private int __pbn__leftLemuriaBoxs;
    public int leftLemuriaBoxs {
      get { return __pbn__leftLemuriaBoxs; }
      set {
        has__pbn__leftLemuriaBoxs = true;
        __pbn__leftLemuriaBoxs = value;
      }
    }

    public bool leftLemuriaBoxsSpecified {
      get { return has__pbn__leftLemuriaBoxs; }
    }

    public void ResetleftLemuriaBoxs() {
      has__pbn__leftLemuriaBoxs = false;
    }

    /// <summary>
    /// Field 10 in wire order, placed between the box counters; it starts empty so Decode can Clear
    /// it and append without a null check.
    /// </summary>
    public List<DSummonOptionalInfo> optionInfoList { get; set; } = new List<DSummonOptionalInfo>();
    private bool has__pbn__leftDragoniaBoxs;
    private int __pbn__leftDragoniaBoxs;
    public int leftDragoniaBoxs {
      get { return __pbn__leftDragoniaBoxs; }
      set {
        has__pbn__leftDragoniaBoxs = true;
        __pbn__leftDragoniaBoxs = value;
      }
    }

    public bool leftDragoniaBoxsSpecified {
      get { return has__pbn__leftDragoniaBoxs; }
    }

    public void ResetleftDragoniaBoxs() {
      has__pbn__leftDragoniaBoxs = false;
    }

    private bool has__pbn__version;
    /// <summary>
    /// Can hold null if null is assigned, but the getter maps that to an empty string, so readers
    /// of version, Encode included, never get null.
    /// </summary>
    private string __pbn__version;
    public string version {
      get { return __pbn__version ?? ""; }
      set {
        has__pbn__version = true;
        __pbn__version = value;
      }
    }

    public bool versionSpecified {
      get { return has__pbn__version; }
    }

    public void Resetversion() {
      has__pbn__version = false;
    }

    private bool has__pbn__leftDreamBoxs;
    private int __pbn__leftDreamBoxs;
    public int leftDreamBoxs {
      get { return __pbn__leftDreamBoxs; }
      set {
        has__pbn__leftDreamBoxs = true;
        __pbn__leftDreamBoxs = value;
      }
    }

    public bool leftDreamBoxsSpecified {
      get { return has__pbn__leftDreamBoxs; }
    }

    public void ResetleftDreamBoxs() {
      has__pbn__leftDreamBoxs = false;
    }

    private bool has__pbn__leftSuperElementBoxs;
    private int __pbn__leftSuperElementBoxs;
    public int leftSuperElementBoxs {
      get { return __pbn__leftSuperElementBoxs; }
      set {
        has__pbn__leftSuperElementBoxs = true;
        __pbn__leftSuperElementBoxs = value;
      }
    }

    public bool leftSuperElementBoxsSpecified {
      get { return has__pbn__leftSuperElementBoxs; }
    }

    public void ResetleftSuperElementBoxs() {
      has__pbn__leftSuperElementBoxs = false;
    }

    private bool has__pbn__leftGemBoxs;
    private int __pbn__leftGemBoxs;
    public int leftGemBoxs {
      get { return __pbn__leftGemBoxs; }
      set {
        has__pbn__leftGemBoxs = true;
        __pbn__leftGemBoxs = value;
      }
    }

    public bool leftGemBoxsSpecified {
      get { return has__pbn__leftGemBoxs; }
    }

    public void ResetleftGemBoxs() {
      has__pbn__leftGemBoxs = false;
    }

    private bool has__pbn__leftFridayBoxs;
    private int __pbn__leftFridayBoxs;
    public int leftFridayBoxs {
      get { return __pbn__leftFridayBoxs; }
      set {
        has__pbn__leftFridayBoxs = true;
        __pbn__leftFridayBoxs = value;
      }
    }

    public bool leftFridayBoxsSpecified {
      get { return has__pbn__leftFridayBoxs; }
    }

    public void ResetleftFridayBoxs() {
      has__pbn__leftFridayBoxs = false;
    }

    private bool has__pbn__leftSlotMachineBoxs;
    private int __pbn__leftSlotMachineBoxs;
    public int leftSlotMachineBoxs {
      get { return __pbn__leftSlotMachineBoxs; }
      set {
        has__pbn__leftSlotMachineBoxs = true;
        __pbn__leftSlotMachineBoxs = value;
      }
    }

    public bool leftSlotMachineBoxsSpecified {
      get { return has__pbn__leftSlotMachineBoxs; }
    }

    public void ResetleftSlotMachineBoxs() {
      has__pbn__leftSlotMachineBoxs = false;
    }

    private bool has__pbn__leftFiveStarTroopBoxs;
    private int __pbn__leftFiveStarTroopBoxs;
    public int leftFiveStarTroopBoxs {
      get { return __pbn__leftFiveStarTroopBoxs; }
      set {
        has__pbn__leftFiveStarTroopBoxs = true;
        __pbn__leftFiveStarTroopBoxs = value;
      }
    }

    public bool leftFiveStarTroopBoxsSpecified {
      get { return has__pbn__leftFiveStarTroopBoxs; }
    }

    public void ResetleftFiveStarTroopBoxs() {
      has__pbn__leftFiveStarTroopBoxs = false;
    }

    private bool has__pbn__leftWildernessBoxs;
    private int __pbn__leftWildernessBoxs;
    public int leftWildernessBoxs {
      get { return __pbn__leftWildernessBoxs; }
      set {
        has__pbn__leftWildernessBoxs = true;
        __pbn__leftWildernessBoxs = value;
      }
    }

    public bool leftWildernessBoxsSpecified {
      get { return has__pbn__leftWildernessBoxs; }
    }

    public void ResetleftWildernessBoxs() {
      has__pbn__leftWildernessBoxs = false;
    }

    private bool has__pbn__leftAnniversaryBoxs;
    private int __pbn__leftAnniversaryBoxs;
    public int leftAnniversaryBoxs {
      get { return __pbn__leftAnniversaryBoxs; }
      set {
        has__pbn__leftAnniversaryBoxs = true;
        __pbn__leftAnniversaryBoxs = value;
      }
    }

    public bool leftAnniversaryBoxsSpecified {
      get { return has__pbn__leftAnniversaryBoxs; }
    }

    public void ResetleftAnniversaryBoxs() {
      has__pbn__leftAnniversaryBoxs = false;
    }

    /// <summary>
    /// Fields are written in ascending field-number order, 1 through 20, the same order as the
    /// cases in Decode; the switch in Decode does not depend on this order.
    /// </summary>
    public override void Encode(CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(summonSn);
      writer.WriteTag(16);
      writer.WriteBool(canFree);
      // Optional numbers are guarded by value, not by their Specified flags. A field set to 0 is
      // left out and reads back unset, while a Reset field that still holds a non-zero value is
      // written.
      if (nextFreeSummonTime != 0) {
        writer.WriteTag(24);
        writer.WriteInt64(nextFreeSummonTime);
      }
      if (leftFreeTimes != 0) {
        writer.WriteTag(32);
        writer.WriteInt32(leftFreeTimes);
      }
      if (leftTime != 0) {
        writer.WriteTag(40);
        writer.WriteInt64(leftTime);
      }
      if (signBoxTimes != 0) {
        writer.WriteTag(48);
        writer.WriteInt32(signBoxTimes);
      }
      if (epicBoxCdTime != 0) {
        writer.WriteTag(56);
        writer.WriteInt64(epicBoxCdTime);
      }
      if (leftAtlasBoxs != 0) {
        writer.WriteTag(64);
        writer.WriteInt32(leftAtlasBoxs);
      }
      if (leftLemuriaBoxs != 0) {
        writer.WriteTag(72);
        writer.WriteInt32(leftLemuriaBoxs);
      }
      // Tag 82 is field 10, wire type 2 (10 << 3 | 2); each element gets its own tag and nested
      // body, in list order, and a null element gets the tag with no body from Encode.
      for (int i = 0; i < this.optionInfoList.Count; i++) {
        DSummonOptionalInfo itor = this.optionInfoList[i];
        writer.WriteTag(82);
        writer.WriteMessage(msrw => {
          if (itor != null) {
            itor.Encode(msrw);
          }
        });
      }
      if (leftDragoniaBoxs != 0) {
        writer.WriteTag(88);
        writer.WriteInt32(leftDragoniaBoxs);
      }
      // Compares the getter's result, which turns null into an empty string, so a null or empty
      // version is skipped. Tag 98 is field 12 as a length-delimited string (12 << 3 | 2).
      if (version != "") {
        writer.WriteTag(98);
        writer.WriteString(version ?? "");
      }
      if (leftDreamBoxs != 0) {
        writer.WriteTag(104);
        writer.WriteInt32(leftDreamBoxs);
      }
      if (leftSuperElementBoxs != 0) {
        writer.WriteTag(112);
        writer.WriteInt32(leftSuperElementBoxs);
      }
      if (leftGemBoxs != 0) {
        writer.WriteTag(120);
        writer.WriteInt32(leftGemBoxs);
      }
      if (leftFridayBoxs != 0) {
        // From field 16 on, tags are larger than 127: 128 is 16 << 3 | 0, which as a varint takes
        // two bytes, and ReadTag returns the same number for the case below.
        writer.WriteTag(128);
        writer.WriteInt32(leftFridayBoxs);
      }
      if (leftSlotMachineBoxs != 0) {
        writer.WriteTag(136);
        writer.WriteInt32(leftSlotMachineBoxs);
      }
      if (leftFiveStarTroopBoxs != 0) {
        writer.WriteTag(144);
        writer.WriteInt32(leftFiveStarTroopBoxs);
      }
      if (leftWildernessBoxs != 0) {
        writer.WriteTag(152);
        writer.WriteInt32(leftWildernessBoxs);
      }
      if (leftAnniversaryBoxs != 0) {
        writer.WriteTag(160);
        writer.WriteInt32(leftAnniversaryBoxs);
      }
    }
    public override void Decode(CodedInputStream reader) {
      // Only summonSn, canFree and the list are cleared; optional timers, counters and version
      // keep their earlier values and flags when absent from the input.
      this.summonSn = 0;
      this.canFree = false;
      this.optionInfoList.Clear();
      uint tag;
      // Runs until ReadTag returns 0 at the end of input; the cases cover tags 8 through 160, one
      // per field.
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          case 8:
            this.summonSn = reader.ReadInt32();
            break;
          case 16:
            this.canFree = reader.ReadBool();
            break;
          case 24:
            this.nextFreeSummonTime = reader.ReadInt64();
            break;
          case 32:
            this.leftFreeTimes = reader.ReadInt32();
            break;
          case 40:
            this.leftTime = reader.ReadInt64();
            break;
          case 48:
            this.signBoxTimes = reader.ReadInt32();
            break;
          case 56:
            this.epicBoxCdTime = reader.ReadInt64();
            break;
          case 64:
            this.leftAtlasBoxs = reader.ReadInt32();
            break;
          case 72:
            this.leftLemuriaBoxs = reader.ReadInt32();
            break;
          case 82:
          // o starts as null and is replaced inside the ReadMessage callback; Add runs once the
          // nested read returns and stores whatever o holds then.
          DSummonOptionalInfo o = default(DSummonOptionalInfo);
            reader.ReadMessage(msgr => {
            o = new DSummonOptionalInfo();
              o.Decode(msgr);
            });
            this.optionInfoList.Add(o);
            break;
          case 88:
            this.leftDragoniaBoxs = reader.ReadInt32();
            break;
          case 98:
            // Assigning through the property raises versionSpecified even when the decoded string
            // is empty.
            this.version = reader.ReadString();
            break;
          case 104:
            this.leftDreamBoxs = reader.ReadInt32();
            break;
          // Here 112 is field 14 as a single varint. In this message that field holds one value,
          // so a later occurrence overwrites an earlier one.
          case 112:
            this.leftSuperElementBoxs = reader.ReadInt32();
            break;
          case 120:
            this.leftGemBoxs = reader.ReadInt32();
            break;
          case 128:
            this.leftFridayBoxs = reader.ReadInt32();
            break;
          case 136:
            this.leftSlotMachineBoxs = reader.ReadInt32();
            break;
          case 144:
            this.leftFiveStarTroopBoxs = reader.ReadInt32();
            break;
          case 152:
            this.leftWildernessBoxs = reader.ReadInt32();
            break;
          case 160:
            this.leftAnniversaryBoxs = reader.ReadInt32();
            break;
          // Unknown tags are skipped rather than failing, including a known field number that
          // arrives with a different wire type, such as 10 for field 1.
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }
  
}
