/*
 * Nested PvP battle record: a repeated list of enemy heroes plus three optional integers (two
 * seeds and a skill id) with presence flags. Encode emits one length-delimited tag 10 entry per
 * list item, then each integer only when it is nonzero, under tags 16, 24 and 32. Decode clears
 * the list, appends a new DMatchHero for each tag 10 in stream order and skips unknown tags.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{    
    //pvp
    public class DBattlePvpInfo : MessageBase
    {
        /// <summary>
        /// 怪物
        /// </summary>
        public List<DMatchHero> enermyHeros { get; set; } = new List<DMatchHero>();
        private bool has__pbn__seed;
        private int __pbn__seed;
        public int seed
        {
          get => __pbn__seed;
          set
          {
              has__pbn__seed = true;
              __pbn__seed = value;
          }
        }
        public bool seedSpecified => has__pbn__seed;

        public void Resetseed()
        {
            has__pbn__seed = false;
        }

        private bool has__pbn__serverSeed;
        private int __pbn__serverSeed;
        public int serverSeed
        {
          get => __pbn__serverSeed;
          set
          {
              has__pbn__serverSeed = true;
              __pbn__serverSeed = value;
          }
        }
        public bool serverSeedSpecified => has__pbn__serverSeed;

        public void ResetserverSeed()
        {
            has__pbn__serverSeed = false;
        }

        /// <summary>
        /// As with the seed flags, any assignment sets this flag. Only ResetskillId clears it, and
        /// that leaves the stored id in place.
        /// </summary>
        private bool has__pbn__skillId;
        private int __pbn__skillId;
        public int skillId
        {
          get => __pbn__skillId;
          set
          {
              has__pbn__skillId = true;
              __pbn__skillId = value;
          }
        }
        public bool skillIdSpecified => has__pbn__skillId;

        public void ResetskillId()
        {
            has__pbn__skillId = false;
        }


        public override void Encode(CodedOutputStream writer)
        {
            // List order is kept on the wire, and Decode appends in the same order. A null element
            // still emits its tag, and the callback writes nothing for it.
            for (int i = 0; i < enermyHeros.Count; ++i)
            {
                writer.WriteTag(10);
                DMatchHero itor = enermyHeros[i];
                writer.WriteMessage(msrw => { itor?.Encode(msrw); });
            }
            if (seed != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(seed);
            }
            if (serverSeed != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(serverSeed);
            }
            if (skillId != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(skillId);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Clearing first keeps a reused instance from piling up heroes across decodes. The
            // integer fields are not reset, so they keep earlier values when the stream leaves
            // them out.
            enermyHeros.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 10:
                    {
                        // itor starts as null and is set inside the callback. Whatever it holds
                        // after ReadMessage returns is appended to the list.
                        DMatchHero itor = null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DMatchHero();
                            itor.Decode(msgr);
                        });
                        enermyHeros.Add(itor);
                        break;
                    }
                    case 16:
                        seed = reader.ReadInt32();
                        break;
                    case 24:
                        serverSeed = reader.ReadInt32();
                        break;
                    case 32:
                        skillId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
