/*
 * Message 5029 pairs an embedded DCommonBuilding with two int lists, unlock ids and hero ids, plus
 * research and timing scalars. Encode emits every field in field-number order, using
 * length-delimited form for the building and both lists. Decode clears all state and then reads
 * tags in any order. For each list it accepts the packed form and the one-tag-per-element form,
 * and appends either way. The field numbers here differ from those used by message 5017.
 */
using System.Collections.Generic;

namespace HotMsg
{
    public class SCBuildingTrain : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5029;
            }
        }
        /// <summary>
        /// Left null by Decode when field 1 is absent.
        /// </summary>
        public DCommonBuilding building { get; set; }
        /// <summary>
        /// Both lists start non-null, and Decode clears the existing instances rather than
        /// allocating new ones.
        /// </summary>
        public List<int> unlockIds { get; set; } = new List<int>();
        public int researchId { get; set; }
        public long researchLeftTime { get; set; }
        public List<int> heroIds { get; set; } = new List<int>();
        public long leftTime { get; set; }
        public int buildId { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 10 marks field 1 as length-delimited. When building is null, the tag is still
            // written with an empty body.
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (building != null)
                {
                    building.Encode(msrw);
                }
            });
            // Tag 18 is field 2 packed. The tag is written even when the list is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                int i = 0;
                while (i < unlockIds.Count)
                {
                    int item = unlockIds[i];
                    listw.WriteInt32(item);
                    i++;
                }
            });
            // Fields 3 and 4 follow: tag 24 carries an int32 and tag 32 carries an int64.
            writer.WriteTag(24);
            writer.WriteInt32(researchId);
            writer.WriteTag(32);
            writer.WriteInt64(researchLeftTime);
            // Tag 42 is (5 << 3) | 2, which is field 5 packed, used for the hero ids.
            writer.WriteTag(42);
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
            // Tag 48 (field 6) carries an int64 time and tag 56 (field 7) carries an int32.
            writer.WriteTag(48);
            writer.WriteInt64(leftTime);
            writer.WriteTag(56);
            writer.WriteInt32(buildId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            building = null;
            unlockIds.Clear();
            researchId = 0;
            researchLeftTime = 0;
            heroIds.Clear();
            leftTime = 0;
            buildId = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        // A fresh DCommonBuilding is made for each occurrence, so a later field 1
                        // replaces an earlier one.
                        reader.ReadMessage(msgr =>
                        {
                            building = new DCommonBuilding();
                            building.Decode(msgr);
                        });
                        break;
                    // Tag 16 is the unpacked encoding of field 2, one varint per tag, and tag 18
                    // is the packed encoding. Both append to unlockIds.
                    case 16:
                        reader.ReadRepeatedUnPacked(16u, listr =>
                        {
                            int item = listr.ReadInt32();
                            unlockIds.Add(item);
                        });
                        break;
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            int item = listr.ReadInt32();
                            unlockIds.Add(item);
                        });
                        break;
                    case 24:
                        researchId = reader.ReadInt32();
                        break;
                    case 32:
                        researchLeftTime = reader.ReadInt64();
                        break;
                    // Tags 40 and 42 are the unpacked and packed encodings of field 5. Chunks in
                    // either form accumulate into heroIds in arrival order.
                    case 40:
                        reader.ReadRepeatedUnPacked(40u, listr =>
                        {
                            int item = listr.ReadInt32();
                            heroIds.Add(item);
                        });
                        break;
                    case 42:
                        reader.ReadRepeated(listr =>
                        {
                            int item = listr.ReadInt32();
                            heroIds.Add(item);
                        });
                        break;
                    case 48:
                        leftTime = reader.ReadInt64();
                        break;
                    case 56:
                        buildId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
