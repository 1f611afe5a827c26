/*
 * Message 3401 holding one int32, gameActivitySn, as field 1 (tag 8 = 1 << 3 | varint). Encode
 * always writes it, even when 0; Decode resets it to 0, then reads until ReadTag returns 0 and
 * skips every other tag.
 */
namespace HotMsg
{
  public class CSChampionshipInfo : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3401;
      }
    }

    public int gameActivitySn { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.gameActivitySn);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.gameActivitySn = 0;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        if (tag == 8u)
        {
          this.gameActivitySn = reader.ReadInt32();
        }
        else
        {
          reader.SkipLastField();
        }
    }
  }
}
