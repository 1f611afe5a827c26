/*
 * Lists DSummonInfo entries as repeated field 1, with two optional ints, monthHeroSn (field 2) and
 * yearHeroSn (field 3), under MessageID 1302. The optional ints follow the has-flag pattern. Their
 * setters mark them specified, Reset clears only the flag, and Encode skips them when the value is
 * 0 regardless of the flag. SCSummonInfoNew in this document has the same layout with
 * DSummonClassInfo elements.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    public class SCSummonInfo : MessageBase
    {
        /// <summary>
        /// Set by the monthHeroSn setter, including when Decode assigns it. Read by
        /// monthHeroSnSpecified.
        /// </summary>
        bool has__pbn__monthHeroSn;
        int __pbn__monthHeroSn;
        bool has__pbn__yearHeroSn;
        int __pbn__yearHeroSn;
        public override int MessageID
        {
            get
            {
                return 1302;
            }
        }
        /// <summary>
        /// Starts empty, and Encode and Decode use it without a null check.
        /// </summary>
        public List<DSummonInfo> summons { get; set; } = new List<DSummonInfo>();

        public int monthHeroSn
        {
            get
            {
                return __pbn__monthHeroSn;
            }
            set
            {
                has__pbn__monthHeroSn = true;
                __pbn__monthHeroSn = value;
            }
        }
        public bool monthHeroSnSpecified
        {
            get
            {
                return this.has__pbn__monthHeroSn;
            }
        }
        /// <summary>
        /// Clears only the flag. monthHeroSn still returns the stored value, and Encode still
        /// writes it when nonzero.
        /// </summary>
        public void ResetmonthHeroSn()
        {
            this.has__pbn__monthHeroSn = false;
        }
        public int yearHeroSn
        {
            get
            {
                return __pbn__yearHeroSn;
            }
            set
            {
                has__pbn__yearHeroSn = true;
                __pbn__yearHeroSn = value;
            }
        }
        public bool yearHeroSnSpecified
        {
            get
            {
                return this.has__pbn__yearHeroSn;
            }
        }
        public void ResetyearHeroSn()
        {
            this.has__pbn__yearHeroSn = false;
        }
        public override void Encode(CodedOutputStream writer)
        {
            // Each entry gets its own tag 10 and nested message. A null entry still writes the
            // tag, with no inner fields.
            for (int i = 0; i < this.summons.Count; ++i)
            {
                writer.WriteTag(10);
                DSummonInfo itor = this.summons[i];
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }
            // Zero is not written, so an explicitly set 0 looks the same on the wire as a value
            // that was never set.
            if (this.monthHeroSn != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(this.monthHeroSn);
            }
            if (this.yearHeroSn != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.yearHeroSn);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Only the list is cleared here. monthHeroSn and yearHeroSn are assigned, and marked
            // specified, only when tags 16 and 24 appear.
            this.summons.Clear();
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
                                // returns, keeping the entries in wire order.
                                DSummonInfo item = null;
                                reader.ReadMessage(delegate (CodedInputStream msgr)
                                {
                                    item = new DSummonInfo();
                                    item.Decode(msgr);
                                });
                                this.summons.Add(item);
                                break;
                            }
                        }
                    case 16:
                        {
                            this.monthHeroSn = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            this.yearHeroSn = reader.ReadInt32();
                            break;
                        }
                }
            }
        }
    }
}
