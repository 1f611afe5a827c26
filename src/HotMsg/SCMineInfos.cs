/*
 * Paged response with four int fields, a repeated list of nested DMinePageInfo entries, an int64
 * version and an optional firstPage flag, encoded as fields 1–7. Encode writes the ints, each list
 * element and the version every time, and writes firstPage only when it is true. Decode clears the
 * list and resets the ints and the version, then appends one DMinePageInfo for each field-5 entry
 * it reads.
 */
using Google.Protobuf;
using System.Collections.Generic;
namespace HotMsg
{
    public class SCMineInfos : MessageBase
    {
        public override int MessageID { get { return 6006; } }
        public int level { get; set; }
        public int page { get; set; }
        public int maxPage { get; set; }
        public int sortType { get; set; }

        /// <summary>
        /// Starts as an empty list so that Encode can read Count and Decode can call Clear without
        /// a null check; setting it to null would make both throw.
        /// </summary>
        public List<DMinePageInfo> pages { get; set; } = new List<DMinePageInfo>();
        public long version { get; set; }
        private int __pbn__firstPage = -1;
        public bool firstPage
        {
            get { return __pbn__firstPage == 1; }
            set { __pbn__firstPage = value ? 1 : 0; }
        }
        public bool firstPageSpecified { get { return __pbn__firstPage != -1; } }
        public void ResetfirstPage()
        {
            __pbn__firstPage = -1;
        }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.level);
            writer.WriteTag(16);
            writer.WriteInt32(this.page);
            writer.WriteTag(24);
            writer.WriteInt32(this.maxPage);
            writer.WriteTag(32);
            writer.WriteInt32(this.sortType);
            for (int i = 0; i < this.pages.Count; i++)
            {
                // Each element is its own field-5 entry under tag 42 (wire type 2,
                // length-delimited); a null element is still written, as a nested block with
                // nothing inside.
                writer.WriteTag(42);
                // Copied into a local so that the callback captures this element.
                var itor = this.pages[i];
                writer.WriteMessage((msrw) => { if (itor != null) { itor.Encode(msrw); } });
            }
            writer.WriteTag(48);
            writer.WriteInt64(this.version);
            if (firstPage != false)
            {
                writer.WriteTag(56);
                writer.WriteBool(firstPage);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.level = 0;
            this.page = 0;
            this.maxPage = 0;
            this.sortType = 0;
            this.pages.Clear();
            // firstPage is not reset, so it keeps its earlier value when field 7 is absent.
            this.version = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        this.level = reader.ReadInt32();
                        break;
                    case 16:
                        this.page = reader.ReadInt32();
                        break;
                    case 24:
                        this.maxPage = reader.ReadInt32();
                        break;
                    case 32:
                        this.sortType = reader.ReadInt32();
                        break;
                    case 42:
                        DMinePageInfo itor = null;
                        // A fresh DMinePageInfo is created for each entry, so a null element sent
                        // by Encode comes back as a new, non-null instance.
                        reader.ReadMessage((msgr) => { itor = new DMinePageInfo(); itor.Decode(msgr); });
                        this.pages.Add(itor);
                        break;
                    case 48:
                        this.version = reader.ReadInt64();
                        break;
                    case 56:
                        firstPage = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
