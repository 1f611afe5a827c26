/*
 * Pairs a teamId with a list of item ids under identifier 1406. Encode always writes the list in
 * packed form. Decode accepts both packed and unpacked entries for field 2 and appends either kind
 * to the same list.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class CSTeamItemEdit : MessageBase
    {
        public override int MessageID { get { return 1406; } }

        public int teamId { get; set; }

        public List<int> itemIds { get; set; } = new List<int>();


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.teamId);

            // Tag 18 is field 2 with length-delimited wire type, (2 << 3) | 2, which is the packed
            // layout; the tag is written even when itemIds is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in itemIds)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            this.teamId = 0;
            // The list is cleared rather than replaced, so the object a caller already holds is
            // the one that gets refilled.
            itemIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.teamId = reader.ReadInt32();
                        break;
                    // Tag 16 is field 2 as a plain varint, the unpacked form in which each entry
                    // carries its own tag.
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var key = listr.ReadInt32();
                            itemIds.Add(key);
                        });
                        break;
                    // Packed entries are appended after any entries already read, so input that
                    // mixes both forms keeps its arrival order.
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            var key = listr.ReadInt32();
                            itemIds.Add(key);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
