/*
 * Sends a list of DItemInfo records under identifier 1401 as repeated field 1, one nested message
 * per entry. Decode clears items and appends a newly decoded DItemInfo for each occurrence,
 * keeping wire order.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCItemInit : MessageBase
    {
        public override int MessageID { get { return 1401; } }

        public List<DItemInfo> items { get; set; } = new List<DItemInfo>();



        public override void Encode(CodedOutputStream writer)
        {
            for (var i = 0; i < items.Count; i++)
            {
                // Tag 10 is written once per element, because protobuf packs only scalar numeric
                // fields, not nested messages.
                writer.WriteTag(10);
                var itor = items[i];
                writer.WriteMessage(msrw =>
                {
                    // A null entry still writes its tag, and the lambda writes nothing for it.
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

        }

        public override void Decode(CodedInputStream reader)
        {
            items.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 10:
                        // o is assigned inside the callback and added only after ReadMessage
                        // returns.
                        DItemInfo o = null;
                        reader.ReadMessage(msgr =>
                        {
                            o = new DItemInfo();
                            o.Decode(msgr);
                        });
                        items.Add(o);
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
