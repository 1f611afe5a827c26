/*
 * Message 3408 with no fields. Encode writes nothing, and Decode skips every field until ReadTag
 * returns 0, so any input yields the same empty message.
 */
namespace HotMsg
{
  public class CSChampionshipRanking : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 3408;
      }
    }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {

    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
      {
        reader.SkipLastField();
      }
    }
  }
}
