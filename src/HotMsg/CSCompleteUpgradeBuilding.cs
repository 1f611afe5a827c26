/*
 * Message 5007 carrying buildingId as int32 field 1 and an optional mode as int32 field 2. Encode
 * always writes buildingId and writes mode only when nonzero. Decode reads by tag until ReadTag
 * returns 0 and skips unknown fields.
 */
namespace HotMsg
{
  public class CSCompleteUpgradeBuilding : MessageBase
  {
    /// <summary>
    /// Set to true by the mode setter, including when Decode reads tag 16, and cleared only by
    /// Resetmode; Encode does not look at it.
    /// </summary>
    private bool has__pbn__mode;
    private int __pbn__mode;

    public override int MessageID
    {
      get
      {
        return 5007;
      }
    }

    public int buildingId { get; set; }

    public int mode
    {
      get
      {
        return this.__pbn__mode;
      }

      set
      {
        this.has__pbn__mode = true;
        this.__pbn__mode = value;
      }
    }

    public bool modeSpecified
    {
      get
      {
        return this.has__pbn__mode;
      }
    }

    public void Resetmode()
    {
      this.has__pbn__mode = false;
    }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.buildingId);

      // Presence on the wire follows the value, not modeSpecified: a mode of 0 is omitted even if
      // it was set.
      if (this.mode != 0)
      {
        writer.WriteTag(16);
        writer.WriteInt32(this.mode);
      }
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // Only buildingId is cleared; mode and its flag carry over unless field 2 is read.
      this.buildingId = 0;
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
              this.mode = reader.ReadInt32();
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
