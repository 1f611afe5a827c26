/*
 * Holds a mission's serial number and progress as protobuf varint fields 1 and 2. Both are written
 * on every Encode even when zero, and Decode zeroes both before reading, so absent fields come
 * back as 0.
 */
using Google.Protobuf;
namespace HotMsg {
  
  public class DMission : MessageBase {
    public int missionSn { get; set; }
    public int progress { get; set; }
    public override void Encode(CodedOutputStream writer) {
      writer.WriteTag(8);
      writer.WriteInt32(missionSn);
      writer.WriteTag(16);
      writer.WriteInt32(progress);
    }
    public override void Decode(CodedInputStream reader) {
      this.missionSn = 0;
      this.progress = 0;
      uint tag;
      while ((tag = reader.ReadTag()) != 0) {
        switch (tag) {
          case 8:
            this.missionSn = reader.ReadInt32();
            break;
          case 16:
            this.progress = reader.ReadInt32();
            break;
          default:
            reader.SkipLastField();
            break;
        }
      }
    }
  }
  
}
