/*
 * Message 3403 carrying gameActivitySn and boxId as int32 fields 1 and 2 (tags 8 and 16). Encode
 * writes both unconditionally, zeros included. Decode clears both first, so a field missing from
 * the input reads as 0, and skips any unknown tag.
 */
namespace HotMsg
{
  public class CSChampionshipScoreReward : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3403;
      }
    }

    public int gameActivitySn { get; set; }

    public int boxId { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.gameActivitySn);
      writer.WriteTag(16);
      writer.WriteInt32(this.boxId);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.gameActivitySn = 0;
      this.boxId = 0;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 8:
            {
              this.gameActivitySn = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.boxId = reader.ReadInt32();
              break;
            }

          default:
            {
              reader.SkipLastField();
              break;
            }

        }
    }
  }
}
