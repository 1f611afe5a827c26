/*
 * Message 3409 carrying myRank as nested field 1 (tag 10) and the rankings list as repeated nested
 * field 2 (tag 18), both of type DChampionshipRoomInfo. Encode writes myRank only when set, then
 * each list entry in list order. Decode clears rankings and rebuilds it in input order, building
 * each entry through DChampionshipRoomInfo.Decode.
 */
namespace HotMsg
{
  public class SCChampionshipRanking : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3409;
      }
    }

    public DChampionshipRoomInfo myRank { get; set; }

    public global::System.Collections.Generic.List<DChampionshipRoomInfo> rankings { get; set; } = new global::System.Collections.Generic.List<DChampionshipRoomInfo>();

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      // A null myRank leaves field 1 out entirely; the delegate's own null check repeats the
      // guard.
      if (this.myRank != null)
      {
        writer.WriteTag(10);
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (this.myRank != null)
            {
              this.myRank.Encode(msrw);
            }
          });
      }

      for (var i = 0; i < this.rankings.Count; i++)
      {
        writer.WriteTag(18);
        // The local copy gives each delegate its own entry; a null entry still writes tag 18 with
        // an empty body.
        var itor = this.rankings[i];
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (itor != null)
            {
              itor.Encode(msrw);
            }
          });
      }
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // rankings is cleared but myRank is not, so an input without tag 10 leaves a previous myRank
      // in place.
      this.rankings.Clear();
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 10:
            {
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  this.myRank = new DChampionshipRoomInfo();
                  this.myRank.Decode(msgr);
                });
              break;
            }

          case 18:
            {
              // o is null until the ReadMessage delegate assigns the decoded entry, after which it
              // is appended.
              var o = default(DChampionshipRoomInfo);
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  o = new DChampionshipRoomInfo();
                  o.Decode(msgr);
                });
              this.rankings.Add(o);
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
