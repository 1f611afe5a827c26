/*
 * Nested PvE battle record holding an optional stage-level message plus two optional integer seeds
 * with presence flags. Encode writes info as field 1 (tag 10, length-delimited) only when it is
 * non-null, and writes each seed only when it is nonzero. Decode rebuilds info from the nested
 * bytes, reads the seeds and skips unknown tags.
 */
using Google.Protobuf;

namespace HotMsg
{    
    //pve
    public class DBattlePveInfo : MessageBase
    {
        /// <summary>
        /// 关卡信息
        /// </summary>
        public DStageLevelBattle info { get; set; }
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


        public override void Encode(CodedOutputStream writer)
        {
            // This null check keeps an absent info off the wire entirely. The null-conditional
            // inside the callback alone would still emit tag 10.
            if (info != null)
            {
                writer.WriteTag(10);
                writer.WriteMessage(msrw => { info?.Encode(msrw); });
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
        }

        /// <summary>
        /// Nothing is cleared first, so on a reused instance any field missing from the input keeps
        /// its prior value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 10:
                        // Each tag 10 replaces info with a newly created DStageLevelBattle filled
                        // from the nested bytes. If the tag repeats, the last one wins.
                        reader.ReadMessage(msgr =>
                        {
                            info = new DStageLevelBattle();
                            info.Decode(msgr);
                        });
                        break;
                    case 16:
                        seed = reader.ReadInt32();
                        break;
                    case 24:
                        serverSeed = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
