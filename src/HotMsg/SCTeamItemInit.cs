/*
 * Carries a list of DTeamItemInfo records under identifier 1405 as repeated field 1. Encode writes
 * one tagged nested message per entry. Decode clears infos and appends a new, decoded
 * DTeamItemInfo for each occurrence, in wire order.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCTeamItemInit : MessageBase
    {
        public override int MessageID { get { return 1405; } }

        public List<DTeamItemInfo> infos { get; set; } = new List<DTeamItemInfo>();



        public override void Encode(CodedOutputStream writer)
        {
            for (var i = 0; i < infos.Count; i++)
            {
                writer.WriteTag(10);
                var itor = infos[i];
                // A null entry still gets tag 10, and the lambda writes nothing for it.
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

        }

        public override void Decode(CodedInputStream reader)
        {
            infos.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 10:
                        // o is assigned inside the callback and added only after ReadMessage
                        // returns.
                        DTeamItemInfo o = null;
                        reader.ReadMessage(msgr =>
                        {
                            o = new DTeamItemInfo();
                            o.Decode(msgr);
                        });
                        infos.Add(o);
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
