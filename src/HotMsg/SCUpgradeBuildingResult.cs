/*
 * Message 5006 carrying buildingId as int32 field 1 and success as bool field 2 (tags 8 and 16).
 * Encode writes both unconditionally. Decode resets them to 0 and false, so absent fields read
 * that way, then fills them by tag and skips unknown ones.
 */
namespace HotMsg
{
  public class SCUpgradeBuildingResult : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5006;
      }
    }

    public int buildingId { get; set; }

    public bool success { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.buildingId);
      writer.WriteTag(16);
      writer.WriteBool(this.success);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.buildingId = 0;
      this.success = false;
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
              this.success = reader.ReadBool();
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
