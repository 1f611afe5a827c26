/*
 * Transfers a list of DHero records under identifier 1501, each written as one occurrence of field
 * 1 holding a nested message. Encode writes one tagged nested message per entry. Decode clears the
 * list and appends one new DHero per occurrence, in wire order.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCHeroInit : MessageBase
    {
        public override int MessageID { get { return 1501; } }

        public List<DHero> hero { get; set; } = new List<DHero>();



        public override void Encode(CodedOutputStream writer)
        {
            for (var i = 0; i < hero.Count; i++)
            {
                // Tag 10 is (1 << 3) | 2, written once per element, because nested messages cannot
                // be packed.
                writer.WriteTag(10);
                var itor = hero[i];
                writer.WriteMessage(msrw =>
                {
                    // A null entry still gets its tag; the lambda simply writes nothing for it.
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

        }

        public override void Decode(CodedInputStream reader)
        {
            hero.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 10:
                        // o is filled in by the callback and added after ReadMessage returns.
                        DHero o = null;
                        reader.ReadMessage(msgr =>
                        {
                            o = new DHero();
                            o.Decode(msgr);
                        });
                        hero.Add(o);
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
