/*
 * Message 5013 carrying a list of DBuildingWorker entries as repeated nested field 1 (tag 10).
 * Encode emits one tag per list entry and passes WriteMessage a delegate that encodes that entry.
 * Decode clears the list and appends one new worker for each tag 10 it reads, in input order.
 */
namespace HotMsg
{
  public class SCBuildingQueue : MessageBase
  {
    public override int MessageID
    {
      get
      {
        return 5013;
      }
    }

    public global::System.Collections.Generic.List<DBuildingWorker> workers { get; set; } = new global::System.Collections.Generic.List<DBuildingWorker>();

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      for (var i = 0; i < this.workers.Count; i++)
      {
        writer.WriteTag(10);
        // Copying the entry into a local gives each delegate its own item. A null entry still gets
        // a tag, with a delegate that writes nothing.
        var itor = this.workers[i];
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
      this.workers.Clear();
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        if (tag == 10u)
        {
          // item starts null and is replaced inside the ReadMessage delegate, which builds a fresh
          // DBuildingWorker and decodes it from the nested reader.
          var item = default(DBuildingWorker);
          reader.ReadMessage(delegate (global::Google.Protobuf.CodedInputStream msgr)
            {
              item = new DBuildingWorker();
              item.Decode(msgr);
            });
          this.workers.Add(item);
        }
        else
        {
          reader.SkipLastField();
        }
    }
  }
}
