/*
 * Message 3404 holding one int32, gameActivitySn, as field 1 (tag 8). Encode always writes it,
 * zero included; Decode resets it to 0 so a missing field reads as 0, and skips any other tag.
 */
namespace HotMsg
{
  public class CSChampionshipRankReward : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3404;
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
