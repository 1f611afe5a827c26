/*
 * Message 5003 carrying confId and id as int32 fields 1 and 2, and an optional mode as int32 field
 * 3. Encode writes the fields in field order. Decode reads tags until ReadTag returns 0 and skips
 * any tag it does not know.
 */
namespace HotMsg
{
  public class CSBuyBuilding : MessageBase
  {
    /// <summary>
    /// Set to true by the mode setter and cleared only by Resetmode; Encode does not read it.
    /// </summary>
    private bool has__pbn__mode;
    private int __pbn__mode;

    public override int MessageID
    {
      get
      {
        return 5003;
      }
    }

    public int confId { get; set; }

    public int id { get; set; }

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
      writer.WriteInt32(this.confId);
      writer.WriteTag(16);
      writer.WriteInt32(this.id);

      // Field 3 is written only for a nonzero mode, so a mode explicitly set to 0 is not sent even
      // though modeSpecified is true.
      if (this.mode != 0)
      {
        writer.WriteTag(24);
        writer.WriteInt32(this.mode);
      }
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // Only confId and id are cleared before reading; mode and its flag keep any earlier value
      // unless tag 24 is read.
      this.confId = 0;
      this.id = 0;
      uint num;

      // A tag is (field << 3) | wire type, so 8, 16 and 24 are fields 1, 2 and 3 encoded as
      // varints.
      while ((num = reader.ReadTag()) != 0u)
        switch (num)
        {
          case 8:
            {
              this.confId = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.id = reader.ReadInt32();
              break;
            }

          case 24:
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
