/*
 * Message 3406 holding gameActivitySn as field 1 and two reward pairs: dropInfo with rank (fields
 * 2 and 3) and dropInfoGlobal with rankGlobal (fields 4 and 5). The two DDropInfo values are
 * nested messages under tags 18 and 34. They are encoded through delegates that call
 * DDropInfo.Encode and decoded into fresh DDropInfo instances. The int32 fields are always
 * written; the nested ones only when not null.
 */
namespace HotMsg
{
  public class SCChampionshipRankReward : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3406;
      }
    }

    public int gameActivitySn { get; set; }

    public DDropInfo dropInfo { get; set; }

    public int rank { get; set; }

    public DDropInfo dropInfoGlobal { get; set; }

    public int rankGlobal { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.gameActivitySn);

      // Skipping the tag for a null dropInfo leaves field 2 absent; the inner check repeats the
      // guard inside the delegate.
      if (this.dropInfo != null)
      {
        writer.WriteTag(18);
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (this.dropInfo != null)
            {
              this.dropInfo.Encode(msrw);
            }
          });
      }

      // rank is written even when dropInfo is null, so the two halves of a pair travel
      // independently.
      writer.WriteTag(24);
      writer.WriteInt32(this.rank);

      if (this.dropInfoGlobal != null)
      {
        writer.WriteTag(34);
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (this.dropInfoGlobal != null)
            {
              this.dropInfoGlobal.Encode(msrw);
            }
          });
      }

      writer.WriteTag(40);
      writer.WriteInt32(this.rankGlobal);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // Only the three int32 fields are reset; dropInfo and dropInfoGlobal change only when tags
      // 18 or 34 appear, otherwise they keep earlier values.
      this.gameActivitySn = 0;
      this.rank = 0;
      this.rankGlobal = 0;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 8:
            {
              this.gameActivitySn = reader.ReadInt32();
              break;
            }

          case 18:
            {
              // A new DDropInfo is made for each tag 18, so if field 2 repeats only the last copy
              // is kept.
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  this.dropInfo = new DDropInfo();
                  this.dropInfo.Decode(msgr);
                });
              break;
            }

          case 24:
            {
              this.rank = reader.ReadInt32();
              break;
            }

          case 34:
            {
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  this.dropInfoGlobal = new DDropInfo();
                  this.dropInfoGlobal.Decode(msgr);
                });
              break;
            }

          case 40:
            {
              this.rankGlobal = reader.ReadInt32();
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
