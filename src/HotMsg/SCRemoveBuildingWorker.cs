/*
 * Message 5009 carrying a list of int32 ids as repeated field 1. Encode always writes the list in
 * packed form under tag 10, even when empty. Decode accepts both packed (tag 10) and unpacked (tag
 * 8) encodings and appends into a list it clears first.
 */
namespace HotMsg
{
  public class SCRemoveBuildingWorker : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5009;
      }
    }

    public global::System.Collections.Generic.List<int> ids { get; set; } = new global::System.Collections.Generic.List<int>();

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      // Tag 10 is field 1 with wire type 2; the delegate passed to WriteRepeated writes the ids in
      // list order.
      writer.WriteTag(10);
      writer.WriteRepeated(delegate (global::Google.Protobuf.CodedOutputStream listw)
        {
          for (var i = 0; i < this.ids.Count; i++)
          {
            var itor = this.ids[i];
            listw.WriteInt32(itor);
          }
        });
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      this.ids.Clear();
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          // Tag 8 is field 1 as a plain varint, the unpacked form; the delegate reads an int32 and
          // appends it.
          case 8:
            {
              reader.ReadRepeatedUnPacked(8, delegate (global::Google.Protobuf.CodedInputStream listr)
                {
                  var item = listr.ReadInt32();
                  this.ids.Add(item);
                });
              break;
            }

          // Tag 10 is the packed form; the delegate given to ReadRepeated reads an int32 and
          // appends it, so values keep their input order.
          case 10:
            {
              reader.ReadRepeated(delegate (global::Google.Protobuf.CodedInputStream listr)
                {
                  var item = listr.ReadInt32();
                  this.ids.Add(item);
                });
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
