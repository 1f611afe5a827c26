/*
 * Message 5011 with buildingId and currencyId as int32 fields 1 and 2 and amount and remain as
 * int64 fields 3 and 4 (tags 8, 16, 24, 32). Encode writes all four in field order, zeros
 * included. Decode zeroes every field first, so missing fields read as 0, then fills fields by tag
 * until ReadTag returns 0 and skips anything else.
 */
namespace HotMsg
{
  public class SCBuildingCurrencyChanged : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5011;
      }
    }

    public int buildingId { get; set; }

    public int currencyId { get; set; }

    public long amount { get; set; }

    public long remain { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.buildingId);
      writer.WriteTag(16);
      writer.WriteInt32(this.currencyId);
      writer.WriteTag(24);
      // amount and remain are written and read as int64, so values beyond the int32 range survive
      // the round trip.
      writer.WriteInt64(this.amount);
      writer.WriteTag(32);
      writer.WriteInt64(this.remain);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.buildingId = 0;
      this.currencyId = 0;
      this.amount = 0L;
      this.remain = 0L;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 8:
            {
              this.buildingId = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.currencyId = reader.ReadInt32();
              break;
            }

          case 24:
            {
              this.amount = reader.ReadInt64();
              break;
            }

          case 32:
            {
              this.remain = reader.ReadInt64();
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
