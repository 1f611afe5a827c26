/*
 * Carries a summon result under MessageID 1304. The fields are a repeated DBonus list result
 * (field 1), a long freeSummonTime (field 2), a bool specWeight (field 3), a repeated int
 * additionalSummonCnt (field 4) and a second DBonus list additionalSummonResult (field 5). Encode
 * writes fields 2 and 3 unconditionally and packs field 4 into one block. Decode clears every
 * field first and accepts field 4 either packed or as single varints. SCSummonHeroNew in this
 * document uses the same first three fields.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    public class SCSummonHero : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1304;
            }
        }
        /// <summary>
        /// Both lists are created empty and used without null checks in Encode and Decode, so they
        /// must stay non-null.
        /// </summary>
        public List<DBonus> result { get; set; } = new List<DBonus>();
        public long freeSummonTime
        {
            get;
            set;
        }
        public bool specWeight
        {
            get;
            set;
        }
        public List<int> additionalSummonCnt { get; set; } = new List<int>();
        public List<DBonus> additionalSummonResult { get; set; } = new List<DBonus>();
        public override void Encode(CodedOutputStream writer)
        {
            // Each DBonus becomes its own tag 10 entry. A null entry writes the tag, and the
            // delegate adds no inner fields.
            for (int i = 0; i < this.result.Count; ++i)
            {
                writer.WriteTag(10);
                DBonus itor = this.result[i];
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }
            // Fields 2 and 3 are written every time, as 0 and false when unset.
            writer.WriteTag(16);
            writer.WriteInt64(this.freeSummonTime);
            writer.WriteTag(24);
            writer.WriteBool(this.specWeight);
            // Tag 34 is field 4 with wire type 2, so all the ints share one length-delimited
            // block. The tag is written even for an empty list, and the delegate then writes no
            // values.
            writer.WriteTag(34);
            writer.WriteRepeated(delegate (CodedOutputStream listw)
            {
                for (int i = 0; i < this.additionalSummonCnt.Count; ++i)
                {
                    int itor = this.additionalSummonCnt[i];
                    listw.WriteInt32(itor);
                }
            });
            // Field 5 uses the same per-element pattern as field 1, with tag 42 = 5 << 3 | 2.
            for (int i = 0; i < this.additionalSummonResult.Count; ++i)
            {
                writer.WriteTag(42);
                DBonus itor = this.additionalSummonResult[i];
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Every field is reset, so a reused instance reflects only the bytes just read.
            this.result.Clear();
            this.freeSummonTime = 0L;
            this.specWeight = false;
            this.additionalSummonCnt.Clear();
            this.additionalSummonResult.Clear();
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 10:
                        {
                            {
                                DBonus item = null;
                                reader.ReadMessage(delegate (CodedInputStream msgr)
                                {
                                    item = new DBonus();
                                    item.Decode(msgr);
                                });
                                this.result.Add(item);
                                break;
                            }
                        }
                    case 16:
                        {
                            this.freeSummonTime = reader.ReadInt64();
                            break;
                        }
                    case 24:
                        {
                            this.specWeight = reader.ReadBool();
                            break;
                        }
                    // Tag 32 is field 4 with wire type 0, the unpacked form. It is accepted
                    // alongside the packed tag 34 that Encode produces.
                    case 32:
                        reader.ReadRepeatedUnPacked(32,
                            listr =>
                            {
                                var elem = listr.ReadInt32();
                                this.additionalSummonCnt.Add(elem);
                            });
                        break;
                    // The packed form written by Encode. Both cases append to the same list, so
                    // values from mixed forms accumulate in wire order.
                    case 34:
                        reader.ReadRepeated(listr =>
                            {
                                var elem = listr.ReadInt32();
                                this.additionalSummonCnt.Add(elem);
                            });
                        break;
                    case 42:
                        {
                            {
                                // Same pattern as tag 10, but each decoded DBonus is appended to
                                // additionalSummonResult.
                                DBonus item = null;
                                reader.ReadMessage(delegate (CodedInputStream msgr)
                                {
                                    item = new DBonus();
                                    item.Decode(msgr);
                                });
                                this.additionalSummonResult.Add(item);
                                break;
                            }
                        }
                }
            }
        }
    }
}
