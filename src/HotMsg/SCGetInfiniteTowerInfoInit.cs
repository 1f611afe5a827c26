/*
 * Message 6215 carries stageSn, rank and energe as varint fields 1, 2 and 5, a list of reward ids
 * as field 3, and a list of DAssistHero entries as field 4. Encode writes every field
 * unconditionally, putting rewardIds under tag 26 and writing one tag 34 per hero entry. Decode
 * resets all scalars and lists first, then accepts both the packed and the unpacked form of the
 * reward list.
 */
using Google.Protobuf;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg
{
    public class SCGetInfiniteTowerInfoInit : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6215;
            }
        }

        public int stageSn  { get; set; }
        public int rank  { get; set; }
        /// <summary>
        /// Decode clears these lists in place rather than creating new ones, so a reference taken
        /// before Decode sees the new contents.
        /// </summary>
        public List<int> rewardIds  { get; set; } = new List<int>();
        public List<DAssistHero> assistHeros  { get; set; } = new List<DAssistHero>();
        public int energe  { get; set; }

        public override void Encode(CodedOutputStream writer)
            {
                writer.WriteTag(8);
                writer.WriteInt32(stageSn);
                writer.WriteTag(16);
                writer.WriteInt32(rank);
                // Tag 26 is field 3 with the length-delimited wire type. It is written even when
                // rewardIds is empty, and the callback writes each id to listw in list order.
                writer.WriteTag(26);
                    writer.WriteRepeated(listw =>
                    {
                        for (int i = 0;i<rewardIds.Count;i++)
                        {
                            var item = rewardIds[i];
                            listw.WriteInt32 (item);
                        }
                    });
                // Each entry gets its own tag 34 and nested body. For a null entry the tag is
                // still written and the callback encodes nothing.
                for(int i = 0;i<assistHeros.Count;i++)
                {
                    var itor = assistHeros[i];
                    writer.WriteTag(34);
                    writer.WriteMessage(msrw =>
                    {

                        if(itor != null)
                        {
                            itor.Encode(msrw);
                        }
                    });
                }
                writer.WriteTag(40);
                writer.WriteInt32(energe);
        }

        public override void Decode(CodedInputStream reader)
        {
            stageSn = default(int);
            rank = default(int);
            rewardIds.Clear();
            assistHeros.Clear();
            energe = default(int);
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                    {
                        stageSn = reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        rank = reader.ReadInt32();
                        break;
                    }

                    // Tag 24 is field 3 in the unpacked varint form, while tag 26 below is the
                    // packed form. Both append to rewardIds, so a body that mixes them yields the
                    // ids in arrival order.
                    case 24:
                    {
                        reader.ReadRepeatedUnPacked(24,listr =>
                        {
                            int __item = listr.ReadInt32();
                            rewardIds.Add(__item);
                        });
                        break;
                    }

                    case 26:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int __item = listr.ReadInt32();
                            rewardIds.Add(__item);
                        });
                        break;
                    }

                    case 34:
                    {
                        DAssistHero __item = null;
                        reader.ReadMessage(msgr =>
                        {
                            __item = new DAssistHero();
                            __item.Decode(msgr);
                        });
                        assistHeros.Add(__item);
                        break;
                    }

                    case 40:
                    {
                        energe = reader.ReadInt32();
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
