/*
 * Message 5010 holding one int32, buildingId, as field 1 (tag 8). Encode always writes it; Decode
 * resets it to 0 first and skips any other tag.
 */
namespace HotMsg
{
  public class CSCollectBuilding : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5010;
      }
    }

    public int buildingId { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.buildingId);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.buildingId = 0;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        if (tag == 8u)
        {
          this.buildingId = reader.ReadInt32();
        }
        else
        {
          reader.SkipLastField();
        }
    }
  }
}
