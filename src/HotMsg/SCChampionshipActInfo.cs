/*
 * Message 3407 with gameActivitySn and championShipSn as int32 fields 1 and 2 and beginTime and
 * endTime as int64 fields 3 and 4. Encode always writes all four in field order. Decode zeroes
 * them first, so missing fields read as 0, and skips unknown tags.
 */
namespace HotMsg
{
  public class SCChampionshipActInfo : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3407;
      }
    }

    public int gameActivitySn { get; set; }

    public int championShipSn { get; set; }

    public long beginTime { get; set; }

    public long endTime { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.gameActivitySn);
      writer.WriteTag(16);
      writer.WriteInt32(this.championShipSn);
      writer.WriteTag(24);
      writer.WriteInt64(this.beginTime);
      writer.WriteTag(32);
      writer.WriteInt64(this.endTime);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.gameActivitySn = 0;
      this.championShipSn = 0;
      // beginTime and endTime are int64, reset with 0L and read with ReadInt64 to match the
      // writer.
      this.beginTime = 0L;
      this.endTime = 0L;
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
              this.championShipSn = reader.ReadInt32();
              break;
            }

          case 24:
            {
              this.beginTime = reader.ReadInt64();
              break;
            }

          case 32:
            {
              this.endTime = reader.ReadInt64();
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
