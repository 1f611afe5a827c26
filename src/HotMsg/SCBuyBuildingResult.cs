/*
 * Message 5004 carrying id and buildingId as int32 fields 1 and 2 and success as bool field 3
 * (tags 8, 16, 24). Encode writes all three, including 0 and false. Decode resets every field
 * first, so an absent success reads as false, then fills fields by tag and skips unknown ones.
 */
namespace HotMsg
{
  public class SCBuyBuildingResult : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5004;
      }
    }

    public int id { get; set; }

    public int buildingId { get; set; }

    public bool success { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.id);
      writer.WriteTag(16);
      writer.WriteInt32(this.buildingId);
      writer.WriteTag(24);
      writer.WriteBool(this.success);
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.id = 0;
      this.buildingId = 0;
      this.success = false;
      uint num;

      while ((num = reader.ReadTag()) != 0u)
        switch (num)
        {
          case 8:
            {
              this.id = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.buildingId = reader.ReadInt32();
              break;
            }

          case 24:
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
