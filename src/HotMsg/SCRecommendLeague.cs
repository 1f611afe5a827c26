/*
 * Reply holding a list of league descriptions, each sent as a separate nested message in field 1
 * (tag 10 = 1 << 3 | 2). Encode writes one tag and body per entry, so an empty list writes
 * nothing. Decode clears the list first, so such input decodes to an empty list.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRecommendLeague : MessageBase
    {
        public override int MessageID { get { return 2134; } }

        public List<DLeagueInfo> leagueInfos { get; set; } = new List<DLeagueInfo>();
        public override void Encode(CodedOutputStream writer)
        {
            for (int i = 0; i < this.leagueInfos.Count; i++)
            {
                writer.WriteTag(10);
                DLeagueInfo itor;
                itor = this.leagueInfos[i];
                // A null entry still produces tag 10 with an empty body, because the null check
                // sits inside the callback.
                writer.WriteMessage((msrw) =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            leagueInfos.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        {
                            // The object is created inside the callback, and whatever o holds once
                            // ReadMessage returns is appended, keeping wire order.
                            DLeagueInfo o = null;
                            reader.ReadMessage((msgr) =>
                            {
                                o = new DLeagueInfo();
                                o.Decode(msgr);
                            });
                            leagueInfos.Add(o);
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
}
