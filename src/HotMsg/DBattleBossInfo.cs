/*
 * Nested battle record with five optional numeric fields, each paired with a presence flag that
 * the setter raises and a Reset method clears. Encode writes a field only when its value is
 * nonzero, as a varint under tags 8 through 40 (fields 1 to 5, with bossTime as a 64-bit integer).
 * Decode assigns whatever known tags appear and skips the rest.
 */
using Google.Protobuf;

namespace HotMsg
{    
    //讨伐boss战斗
    public class DBattleBossInfo : MessageBase
    {
        /// <summary>
        /// Any assignment sets this to true, zero included, so bossIdSpecified can be true while
        /// Encode still omits the field.
        /// </summary>
        private bool has__pbn__bossId;
        private int __pbn__bossId;
        public int bossId
        {
          get => __pbn__bossId;
          set
          {
              has__pbn__bossId = true;
              __pbn__bossId = value;
          }
        }
        public bool bossIdSpecified => has__pbn__bossId;

        /// <summary>
        /// Lowers only the flag. __pbn__bossId keeps its value, and Encode still writes it if it is
        /// nonzero.
        /// </summary>
        public void ResetbossId()
        {
            has__pbn__bossId = false;
        }

        private bool has__pbn__bossHp;
        private int __pbn__bossHp;
        public int bossHp
        {
          get => __pbn__bossHp;
          set
          {
              has__pbn__bossHp = true;
              __pbn__bossHp = value;
          }
        }
        public bool bossHpSpecified => has__pbn__bossHp;

        public void ResetbossHp()
        {
            has__pbn__bossHp = false;
        }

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

        private bool has__pbn__bossTime;
        private long __pbn__bossTime;
        public long bossTime
        {
          get => __pbn__bossTime;
          set
          {
              has__pbn__bossTime = true;
              __pbn__bossTime = value;
          }
        }
        public bool bossTimeSpecified => has__pbn__bossTime;

        public void ResetbossTime()
        {
            has__pbn__bossTime = false;
        }


        /// <summary>
        /// Presence flags play no part here. A field assigned 0 is dropped, and a field whose flag
        /// was reset but whose value is nonzero is still sent.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            if (bossId != 0)
            {
                writer.WriteTag(8);
                writer.WriteInt32(bossId);
            }
            if (bossHp != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(bossHp);
            }
            if (seed != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(seed);
            }
            if (serverSeed != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(serverSeed);
            }
            // Tag 40 is field 5 as a varint. bossTime is written with WriteInt64 so that its full
            // long range goes through.
            if (bossTime != 0L)
            {
                writer.WriteTag(40);
                writer.WriteInt64(bossTime);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // No field is reset before reading. On a reused instance, any field absent from the
            // stream keeps its previous value and flag, and a repeated tag overwrites the earlier
            // value.
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    // Each case label is a full tag: the field number shifted left by three, plus
                    // wire type 0. For example, seed is field 3, so its tag is (3 << 3) | 0 = 24.
                    case 8:
                        bossId = reader.ReadInt32();
                        break;
                    case 16:
                        bossHp = reader.ReadInt32();
                        break;
                    case 24:
                        seed = reader.ReadInt32();
                        break;
                    case 32:
                        serverSeed = reader.ReadInt32();
                        break;
                    case 40:
                        bossTime = reader.ReadInt64();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
