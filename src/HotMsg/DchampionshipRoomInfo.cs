/*
 * Player entry with seven protobuf fields: playerId and name as strings (fields 1 and 2), imageId
 * and score as int32 (fields 3 and 5), avatarInfo as an optional int64 (field 4), and rank and
 * raidScore as optional int32s (fields 6 and 7). The optional fields pair a backing value with a
 * presence flag that their setters raise. Unlike the message classes beside it, it declares no
 * MessageID. SCChampionshipInfo and SCChampionshipRanking call its Encode and Decode from inside
 * their WriteMessage and ReadMessage delegates, so it travels as a nested message.
 */
namespace HotMsg
{
  public class DChampionshipRoomInfo : MessageBase
  {
    /// <summary>
    /// Each has__pbn__ flag is raised by its property setter and lowered by its Reset method or by
    /// Decode; Encode decides presence from the value alone.
    /// </summary>
    private bool has__pbn__avatarInfo;
    private long __pbn__avatarInfo;

    private bool has__pbn__rank;
    private int __pbn__rank;

    private bool has__pbn__raidScore;
    private int __pbn__raidScore;

    /// <summary>
    /// Written under tag 10 (field 1, length-delimited wire type); a null value is sent as an empty
    /// string.
    /// </summary>
    public string playerId { get; set; }

    public string name { get; set; }

    public int imageId { get; set; }

    public long avatarInfo
    {
      get
      {
        return this.__pbn__avatarInfo;
      }

      set
      {
        this.has__pbn__avatarInfo = true;
        this.__pbn__avatarInfo = value;
      }
    }

    public bool avatarInfoSpecified
    {
      get
      {
        return this.has__pbn__avatarInfo;
      }
    }

    public void ResetavatarInfo()
    {
      this.has__pbn__avatarInfo = false;
    }

    public int score { get; set; }

    public int rank
    {
      get
      {
        return this.__pbn__rank;
      }

      set
      {
        this.has__pbn__rank = true;
        this.__pbn__rank = value;
      }
    }

    public bool rankSpecified
    {
      get
      {
        return this.has__pbn__rank;
      }
    }

    public void Resetrank()
    {
      this.has__pbn__rank = false;
    }

    public int raidScore
    {
      get
      {
        return this.__pbn__raidScore;
      }

      set
      {
        this.has__pbn__raidScore = true;
        this.__pbn__raidScore = value;
      }
    }

    public bool raidScoreSpecified
    {
      get
      {
        return this.has__pbn__raidScore;
      }
    }

    public void ResetraidScore()
    {
      this.has__pbn__raidScore = false;
    }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      // The ?? "" means WriteString is given an empty string instead of null, so playerId and name
      // are always present on the wire.
      writer.WriteTag(10);
      writer.WriteString(this.playerId ?? "");

      writer.WriteTag(18);
      writer.WriteString(this.name ?? "");
      writer.WriteTag(24);
      writer.WriteInt32(this.imageId);

      // avatarInfo, rank and raidScore are written only when nonzero, whatever their Specified
      // flags say; imageId and score are always written.
      if (this.avatarInfo != 0L)
      {
        writer.WriteTag(32);
        writer.WriteInt64(this.avatarInfo);
      }

      writer.WriteTag(40);
      writer.WriteInt32(this.score);

      if (this.rank != 0)
      {
        writer.WriteTag(48);
        writer.WriteInt32(this.rank);
      }

      if (this.raidScore != 0)
      {
        writer.WriteTag(56);
        writer.WriteInt32(this.raidScore);
      }
    }

    /// <summary>
    /// All fields are reset here, including avatarInfo, rank and raidScore and their Specified
    /// flags, so a reused message does not keep values that the new data omits.
    /// </summary>
    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.playerId = "";
      this.name = "";
      this.imageId = 0;
      this.score = 0;
      // The backing fields are assigned directly because going through the property setters would
      // set the Specified flags back to true.
      this.__pbn__avatarInfo = 0L;
      this.has__pbn__avatarInfo = false;
      this.__pbn__rank = 0;
      this.has__pbn__rank = false;
      this.__pbn__raidScore = 0;
      this.has__pbn__raidScore = false;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 10:
            {
              this.playerId = reader.ReadString();
              break;
            }

          case 18:
            {
              this.name = reader.ReadString();
              break;
            }

          case 24:
            {
              this.imageId = reader.ReadInt32();
              break;
            }

          // Tag 32 is field 4 as a varint; assigning through the property marks
          // avatarInfoSpecified true.
          case 32:
            {
              this.avatarInfo = reader.ReadInt64();
              break;
            }

          case 40:
            {
              this.score = reader.ReadInt32();
              break;
            }

          // Tags 48 and 56 are fields 6 and 7; reading either sets its Specified flag through the
          // setter.
          case 48:
            {
              this.rank = reader.ReadInt32();
              break;
            }

          case 56:
            {
              this.raidScore = reader.ReadInt32();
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
