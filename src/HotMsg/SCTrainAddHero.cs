/*
 * Message 5037 carries a building id (varint field 1) and a list of hero ids (field 2). Encode
 * writes the ids packed under a single tag. Decode clears the existing list and then accepts
 * either the packed form or one tag per element, so the ids of any chunks add up in arrival order.
 */
using System.Collections.Generic;

namespace HotMsg
{
    public class SCTrainAddHero : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5037;
            }
        }
        public int buildingId { get; set; }
        /// <summary>
        /// Initialized non-null, and Decode clears this same instance instead of replacing it.
        /// </summary>
        public List<int> heroIds { get; set; } = new List<int>();
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            // Tag 18 is field 2 with wire type 2. All ids go into one length-delimited chunk, and
            // the tag is written even for an empty list.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                int i = 0;
                while (i < heroIds.Count)
                {
                    int item = heroIds[i];
                    listw.WriteInt32(item);
                    i++;
                }
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            heroIds.Clear();
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    // Tag 16 is the unpacked form of field 2, with each id as its own varint under
                    // its own tag.
                    case 16:
                        reader.ReadRepeatedUnPacked(16u, listr =>
                        {
                            int item = listr.ReadInt32();
                            heroIds.Add(item);
                        });
                        break;
                    // Packed form. Like the unpacked branch, it appends, so for example a packed
                    // chunk [3, 4] followed by a lone tag-16 value 5 gives [3, 4, 5].
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            int item = listr.ReadInt32();
                            heroIds.Add(item);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
