/*
 * Message 5002 holding one int64, humanId, as field 1 (tag 8). Encode always writes it; Decode
 * resets it to 0 first and skips any other tag.
 */
namespace HotMsg
{
  public class SCBuildingInfoEnd : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5002;
      }
    }

    public long humanId { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt64(this.humanId);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.humanId = 0L;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        if (tag == 8u)
        {
          this.humanId = reader.ReadInt64();
        }
        else
        {
          reader.SkipLastField();
        }
    }
  }
}
