/*
 * Defines two stage-progress messages, a single level id and a chapter's two int lists, with
 * protobuf Encode and Decode overrides of MessageBase. The lists are always written packed and are
 * read in packed or unpacked form. They are appended to after Decode clears them, and unknown tags
 * are skipped until ReadTag returns 0.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class DStageLevel : MessageBase
    {
        public int levelId { get; set; }
        /// <summary>
        /// levelId is field 1 as a varint (tag 8) and is written even when it is 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(levelId);
        }
        public override void Decode(CodedInputStream reader)
        {
            // Zeroing first means an empty stream decodes to levelId 0.
            levelId = (int)default;
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            levelId = reader.ReadInt32();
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

    public class DChapterBoxReward : MessageBase
    {
        public int chapterId { get; set; }
        /// <summary>
        /// level1 and level2 start empty and must stay non-null, since Encode reads Count and
        /// Decode calls Clear.
        /// </summary>
        public List<int> level1 { get; set; } = new List<int>();
        public List<int> level2 { get; set; } = new List<int>();
        /// <summary>
        /// chapterId is always written as tag 8. level1 and level2 go out as packed fields 2 and 3
        /// under tags 18 and 26, and each tag is written even when its list is empty.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(chapterId);
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < level1.Count; m++)
                {
                    var itor = level1[m];
                    listw.WriteInt32(itor);
                }
            });
            writer.WriteTag(26);
            writer.WriteRepeated(listw =>
            {
                for (int m = 0; m < level2.Count; m++)
                {
                    var itor = level2[m];
                    listw.WriteInt32(itor);
                }
            });
        }
        /// <summary>
        /// Both lists are cleared before reading because every matching tag appends rather than
        /// replaces.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            chapterId = (int)default;
            level1.Clear();
            level2.Clear();
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            chapterId = reader.ReadInt32();
                            break;
                        }
                    // 16 and 18 are the unpacked and packed forms of field 2, both feeding level1,
                    // so a sender may use either.
                    case 16:
                        {
                            reader.ReadRepeatedUnPacked(16, listr =>
                            {
                                var itor = listr.ReadInt32();
                                level1.Add(itor);
                            });
                            break;
                        }
                    case 18:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                level1.Add(itor);
                            });
                            break;
                        }
                    // 24 and 26 are the same two forms for field 3, feeding level2. For example,
                    // unpacked tag-24 values 5 then 7 yield level2 = [5, 7].
                    case 24:
                        {
                            reader.ReadRepeatedUnPacked(24, listr =>
                            {
                                var itor = listr.ReadInt32();
                                level2.Add(itor);
                            });
                            break;
                        }
                    case 26:
                        {
                            reader.ReadRepeated(listr =>
                            {
                                var itor = listr.ReadInt32();
                                level2.Add(itor);
                            });
                            break;
                        }
                    // Skipping unknown tags keeps later fields readable when the stream carries
                    // field numbers this class does not define.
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
