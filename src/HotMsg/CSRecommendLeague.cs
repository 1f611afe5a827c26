/*
 * Carries a list of signed 64-bit league ids as repeated protobuf field 1. Encode always uses the
 * packed form: tag 10 (1 << 3 | length-delimited type 2), with WriteRepeated emitting the elements
 * after it. Decode accepts both the packed form and the unpacked form, in which every element
 * carries its own tag 8. Both forms append to the same list.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class CSRecommendLeague : MessageBase
    {
        public override int MessageID { get { return 2135; } }

        public List<long> leagueIds { get; set; } = new List<long>();
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(10);
            // The tag is written even when leagueIds is empty, so an empty list still puts field 1
            // on the wire.
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < leagueIds.Count; i++)
                {
                    long itor = leagueIds[i];
                    listw.WriteInt64(itor);
                }
            });
        }
        public override void Decode(CodedInputStream reader)
        {
            // Clearing first keeps ids from an earlier decode out of the result. Several packed or
            // unpacked chunks of field 1 all append in the order they arrive.
            leagueIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            reader.ReadRepeatedUnPacked(8, (listr) =>
                            {
                                long o = listr.ReadInt64();
                                leagueIds.Add(o);
                            });
                            break;
                        }
                    case 10:
                        {
                            reader.ReadRepeated((listr) =>
                            {
                                long itor;
                                itor = listr.ReadInt64();
                                leagueIds.Add(itor);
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
}
