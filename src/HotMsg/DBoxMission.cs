/*
 * Holds one box-mission record and converts it to and from protobuf wire format through the Encode
 * and Decode overrides of MessageBase. type is always written as field 1. missionSn, progress,
 * triggerTime and CDTime are optional: each has a private has-flag that its setter raises, a
 * Specified getter and a Reset method. Encode decides by value, writing an optional field only
 * when it is non-zero, so the flags do not change the output.
 */
using Google.Protobuf;
namespace HotMsg {
  
  public class DBoxMission : MessageBase {
    public int type { get; set; }
    /// <summary>
    /// Raised by the missionSn setter, including when Decode assigns the field; ResetmissionSn
    /// lowers only this flag and leaves the stored number in place.
    /// </summary>
    private bool has__pbn__missionSn;
    private int __pbn__missionSn;
    public int missionSn {
      get { return __pbn__missionSn; }
      set {
        has__pbn__missionSn = true;
        __pbn__missionSn = value;
      }
    }

    public bool missionSnSpecified {
      get { return has__pbn__missionSn; }
    }

    public void ResetmissionSn() {
      has__pbn__missionSn = false;
    }

    private bool has__pbn__progress;
    private int __pbn__progress;
    public int progress {
      get { return __pbn__progress; }
      set {
        has__pbn__progress = true;
        __pbn__progress = value;
      }
    }

    public bool progressSpecified {
      get { return has__pbn__progress; }
    }

    public void Resetprogress() {
      has__pbn__progress = false;
    }

    private bool has__pbn__triggerTime;
    private long __pbn__triggerTime;
    public long triggerTime {
      get { return __pbn__triggerTime; }
      set {
        has__pbn__triggerTime = true;
        __pbn__triggerTime = value;
      }
    }

    public bool triggerTimeSpecified {
      get { return has__pbn__triggerTime; }
    }

    public void ResettriggerTime() {
      has__pbn__triggerTime = false;
    }

    private bool has__pbn__CDTime;
    private long __pbn__CDTime;
    public long CDTime {
      get { return __pbn__CDTime; }
      set {
        has__pbn__CDTime = true;
        __pbn__CDTime = value;
      }
    }

    public bool CDTimeSpecified {
      get { return has__pbn__CDTime; }
    }

    public void ResetCDTime() {
      has__pbn__CDTime = false;
    }

    /// <summary>
    /// Each tag is the field number shifted left three bits, with the wire type in the low bits;
    /// for example 16 is field 2 as a varint (2 &lt;&lt; 3 | 0). An optional value of 0 is skipped,
    /// so it reads back as unset.
    /// </summary>
    public override void Encode(CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(type);
      if (missionSn != 0) {
        writer.WriteTag(16);
        writer.WriteInt32(missionSn);
      }
      if (progress != 0) {
        writer.WriteTag(24);
        writer.WriteInt32(progress);
      }
      if (triggerTime != 0) {
        writer.WriteTag(32);
        writer.WriteInt64(triggerTime);
      }
      if (CDTime != 0) {
        writer.WriteTag(40);
        writer.WriteInt64(CDTime);
      }
    }
    public override void Decode(CodedInputStream reader) {
      // Only type is cleared first; optional fields absent from the input keep the value and flag
      // they held before this call.
      this.type = 0;
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; unknown tags go to
      // SkipLastField, so input with extra fields still decodes.
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          case 8:
            this.type = reader.ReadInt32();
            break;
          case 16:
            this.missionSn = reader.ReadInt32();
            break;
          case 24:
            this.progress = reader.ReadInt32();
            break;
          case 32:
            this.triggerTime = reader.ReadInt64();
            break;
          case 40:
            this.CDTime = reader.ReadInt64();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }
  
}
