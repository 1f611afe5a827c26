/*
 * Message 5017 pairs an embedded DCommonBuilding with a list of unlock ids and six scalar fields
 * holding ids, counts and int64 times. Encode writes every field in field-number order, with the
 * embedded building and the id list as length-delimited fields. Decode resets all state, then
 * reads tags in any order until the input ends. For the id list it accepts both the packed form
 * and the one-tag-per-element form, appending to the same list either way.
 */
using System.Collections.Generic;

namespace HotMsg
{
    public class SCBuildingCraft : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5017;
            }
        }
        /// <summary>
        /// Null after Decode when the input has no field 1.
        /// </summary>
        public DCommonBuilding building { get; set; }
        /// <summary>
        /// Initialized non-null. Decode clears this same List instance instead of replacing it, so
        /// any outside reference to it sees its contents replaced.
        /// </summary>
        public List<int> unlockIds { get; set; } = new List<int>();
        public int researchId { get; set; }
        public long researchLeftTime { get; set; }
        public int itemId { get; set; }
        public int itemCnt { get; set; }
        public long leftTime { get; set; }
        public int buildId { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 10 is field 1 with wire type 2 (length-delimited). A null building still writes
            // this tag, but with nothing encoded inside the message body.
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (building != null)
                {
                    building.Encode(msrw);
                }
            });
            // Tag 18 is field 2 with wire type 2: the ids are written packed under one tag, and an
            // empty list still emits the tag.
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
            // Fields 3 to 8 follow as varints. Tags 32 and 56 carry the int64 times and the others
            // carry int32 values.
            writer.WriteTag(24);
            writer.WriteInt32(researchId);
            writer.WriteTag(32);
            writer.WriteInt64(researchLeftTime);
            writer.WriteTag(40);
            writer.WriteInt32(itemId);
            writer.WriteTag(48);
            writer.WriteInt32(itemCnt);
            writer.WriteTag(56);
            writer.WriteInt64(leftTime);
            writer.WriteTag(64);
            writer.WriteInt32(buildId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            building = null;
            unlockIds.Clear();
            researchId = 0;
            researchLeftTime = 0;
            itemId = 0;
            itemCnt = 0;
            leftTime = 0;
            buildId = 0;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Each occurrence of field 1 builds a fresh DCommonBuilding, so a repeated
                    // field 1 replaces the earlier building rather than merging into it.
                    case 10:
                        reader.ReadMessage(msgr =>
                        {
                            building = new DCommonBuilding();
                            building.Decode(msgr);
                        });
                        break;
                    // Tag 16 is field 2 as a plain varint, the unpacked form, in which each
                    // element carries its own tag.
                    case 16:
                        reader.ReadRepeatedUnPacked(16u, listr =>
                        {
                            int item = listr.ReadInt32();
                            unlockIds.Add(item);
                        });
                        break;
                    // Tag 18 is the packed form. Both branches append, so several list chunks in
                    // one input accumulate in order.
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
                    case 40:
                        itemId = reader.ReadInt32();
                        break;
                    case 48:
                        itemCnt = reader.ReadInt32();
                        break;
                    case 56:
                        leftTime = reader.ReadInt64();
                        break;
                    case 64:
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
