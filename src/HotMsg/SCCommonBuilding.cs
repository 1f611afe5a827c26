/*
 * Message 5012 wrapping a single DCommonBuilding as nested field 1 (tag 10). Encode always emits
 * the field. Decode clears building first and replaces it with a fresh instance for each tag 10
 * read.
 */
namespace HotMsg
{
  public class SCCommonBuilding : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5012;
      }
    }

    public DCommonBuilding building { get; set; }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      // Tag 10 is written even when building is null; the delegate then writes nothing, giving an
      // empty nested field 1.
      writer.WriteTag(10);
      writer.WriteMessage(delegate (global::Google.Protobuf.CodedOutputStream msrw)
        {
          if (this.building != null)
          {
            this.building.Encode(msrw);
          }
        });
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // building is cleared to null first, so it stays null when the input has no tag 10.
      this.building = null;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        if (tag == 10u)
        {
          reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
            {
              this.building = new DCommonBuilding();
              this.building.Decode(msgr);
            });
        }
        else
        {
          reader.SkipLastField();
        }
    }
  }
}
