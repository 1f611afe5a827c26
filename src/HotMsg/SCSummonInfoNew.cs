/*
 * Lists DSummonClassInfo entries as repeated field 1, with two optional ints, monthHeroSn (field
 * 2) and yearHeroSn (field 3), under MessageID 1308. Each entry's bytes are produced and parsed by
 * DSummonClassInfo's own Encode and Decode. The optional ints follow the has-flag pattern: setters
 * mark them, Reset clears only the flag, and Encode tests the value, not the flag. The wire layout
 * matches SCSummonInfo except for the element type.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    public class SCSummonInfoNew : MessageBase
    {
        /// <summary>
        /// Set by the monthHeroSn setter, also when Decode assigns it. Read by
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
                return 1308;
            }
        }
        /// <summary>
        /// Starts empty, and Encode and Decode use it without a null check, so it must stay
        /// non-null.
        /// </summary>
        public List<DSummonClassInfo> summons { get; set; } = new List<DSummonClassInfo>();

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
        /// Clears only the flag. The value stays in place and is still encoded when nonzero.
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
            // Each DSummonClassInfo becomes one tag 10 nested message. An empty list writes
            // nothing for field 1.
            for (int i = 0; i < this.summons.Count; ++i)
            {
                writer.WriteTag(10);
                DSummonClassInfo itor = this.summons[i];
                writer.WriteMessage(delegate (CodedOutputStream msrw)
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }
            // Written only when nonzero, with tag 16 = 2 << 3 | 0. yearHeroSn below uses tag 24 on
            // the same rule.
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
            // Only the list is cleared. The two ints are assigned, and flagged, only when their
            // tags arrive.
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
                                // A fresh DSummonClassInfo is created per tag 10, filled by its
                                // Decode inside the delegate, and then appended.
                                DSummonClassInfo item = null;
                                reader.ReadMessage(delegate (CodedInputStream msgr)
                                {
                                    item = new DSummonClassInfo();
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
