/*
 * Message 3402 carrying an optional errorCode (field 1), gameActivitySn (field 2), one nested
 * DChampionshipPlayerInfo (field 3, tag 26) and a repeated list of DChampionshipRoomInfo entries
 * (field 4, tag 34). Nested values are encoded by passing WriteMessage a delegate that calls the
 * value's own Encode. They are decoded by a ReadMessage delegate that creates a new instance and
 * calls its Decode. The players list is created with the object and is cleared, not replaced, by
 * Decode.
 */
namespace HotMsg
{
  public class SCChampionshipInfo : MessageBase
  {
    /// <summary>
    /// Raised by the errorCode setter, including when Decode reads tag 8, and lowered only by
    /// ReseterrorCode.
    /// </summary>
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;

    public override int MessageID
    {
      get
      {
        return 3402;
      }
    }

    public int errorCode
    {
      get
      {
        return this.__pbn__errorCode;
      }

      set
      {
        this.has__pbn__errorCode = true;
        this.__pbn__errorCode = value;
      }
    }

    public bool errorCodeSpecified
    {
      get
      {
        return this.has__pbn__errorCode;
      }
    }

    public void ReseterrorCode()
    {
      this.has__pbn__errorCode = false;
    }

    public int gameActivitySn { get; set; }

    public DChampionshipPlayerInfo player { get; set; }

    public global::System.Collections.Generic.List<DChampionshipRoomInfo> players { get; set; } = new global::System.Collections.Generic.List<DChampionshipRoomInfo>();

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      // errorCode is sent only when nonzero; gameActivitySn is always sent.
      if (this.errorCode != 0)
      {
        writer.WriteTag(8);
        writer.WriteInt32(this.errorCode);
      }

      writer.WriteTag(16);
      writer.WriteInt32(this.gameActivitySn);

      // A null player writes nothing for field 3; the delegate repeats the null check on its own.
      if (this.player != null)
      {
        writer.WriteTag(26);
        writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
          {
            if (this.player != null)
            {
              this.player.Encode(msrw);
            }
          });
      }

      for (var i = 0; i < this.players.Count; i++)
      {
        writer.WriteTag(34);
        // Each entry is copied to a local so its delegate encodes that entry; a null entry still
        // produces tag 34 with an empty body.
        var itor = this.players[i];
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
      // gameActivitySn and players are reset, but errorCode and player keep any earlier value when
      // the input lacks fields 1 or 3.
      this.gameActivitySn = 0;
      this.players.Clear();
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 8:
            {
              this.errorCode = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.gameActivitySn = reader.ReadInt32();
              break;
            }

          // Each tag 26 replaces player with a new instance, so if field 3 appears twice the last
          // one wins.
          case 26:
            {
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  this.player = new DChampionshipPlayerInfo();
                  this.player.Decode(msgr);
                });
              break;
            }

          case 34:
            {
              // o stays null until the delegate assigns the decoded entry; it is then appended,
              // keeping input order.
              var o = default(DChampionshipRoomInfo);
              reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
                {
                  o = new DChampionshipRoomInfo();
                  o.Decode(msgr);
                });
              this.players.Add(o);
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
