/*
 * Message 3405 with gameActivitySn, boxId and code as int32 fields 1, 2 and 4, result as bool
 * field 3, and an optional nested DDropInfo as field 5 (tag 42 = 5 << 3 | 2). The four scalar
 * fields are always written, zeros and false included. dropInfo is written only when not null.
 * Decode resets the scalars, reads by tag and skips unknown fields.
 */
namespace HotMsg
{
  public class SCChampionshipScoreReward : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3405;
      }
    }

    public int gameActivitySn { get; set; }

    public int boxId { get; set; }

    public bool result { get; set; }

    public int code { get; set; }

    public DDropInfo dropInfo { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.gameActivitySn);
      writer.WriteTag(16);
      writer.WriteInt32(this.boxId);
      writer.WriteTag(24);
      writer.WriteBool(this.result);
      writer.WriteTag(32);
      writer.WriteInt32(this.code);

      // With a null dropInfo no tag 42 is written, so field 5 is simply absent.
      if (this.dropInfo != null)
      {
        writer.WriteTag(42);
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (this.dropInfo != null)
            {
              this.dropInfo.Encode(msrw);
            }
          });
      }
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // dropInfo is not reset here; it changes only when tag 42 is read.
      this.gameActivitySn = 0;
      this.boxId = 0;
      this.result = false;
      this.code = 0;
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

          case 24:
            {
              this.result = reader.ReadBool();
              break;
            }

          case 32:
            {
              this.code = reader.ReadInt32();
              break;
            }

          case 42:
            {
              // Each tag 42 builds a new DDropInfo and decodes it from the nested reader,
              // replacing any previous one.
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  this.dropInfo = new DDropInfo();
                  this.dropInfo.Decode(msgr);
                });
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
