/*
 * Carries a summon result under MessageID 1310 with three fields. They are a repeated DBonus list
 * result (field 1, tag 10), a long freeSummonTime (field 2) and a bool specWeight (field 3). The
 * layout matches the first three fields of SCSummonHero. Tags 32, 34 and 42 from that message
 * would fall into this Decode's default branch and be skipped.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    public class SCSummonHeroNew : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1310;
            }
        }
        /// <summary>
        /// Starts empty, and Encode and Decode use it without a null check.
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
        public override void Encode(CodedOutputStream writer)
        {
            // One tag 10 entry per element. An empty list writes nothing for field 1, and a null
            // element writes the tag with no inner fields.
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
            // Fields 2 and 3 are written every time, even as 0 and false.
            writer.WriteTag(16);
            writer.WriteInt64(this.freeSummonTime);
            writer.WriteTag(24);
            writer.WriteBool(this.specWeight);
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Clear keeps the same list instance. The scalars are reset so that absent tags decode
            // to their defaults rather than to earlier values.
            this.result.Clear();
            this.freeSummonTime = 0L;
            this.specWeight = false;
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
                                // The delegate fills item, which is appended after ReadMessage
                                // returns, so results keep their wire order.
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
                }
            }
        }
    }
}
