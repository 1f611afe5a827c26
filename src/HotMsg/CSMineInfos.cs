/*
 * Request message that turns three int32 fields and an optional bool into protobuf wire format and
 * parses them back. Encode writes fields 1–3 every time and writes field 4 only when firstPage is
 * true. Decode resets the three ints, then reads tags until the reader returns 0 and skips any tag
 * it does not know.
 */
using Google.Protobuf;
namespace HotMsg
{
    public class CSMineInfos : MessageBase
    {
        public override int MessageID { get { return 6005; } }
        public int level { get; set; }
        public int page { get; set; }
        public int sortType { get; set; }
        /// <summary>
        /// Backing store with three states for firstPage: -1 means never set, 0 means false and 1
        /// means true, so firstPageSpecified is false only at -1.
        /// </summary>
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
            // Tag 8 is field 1 with wire type 0 (varint), computed as (1 << 3) | 0; the field is
            // written even when its value is 0.
            writer.WriteTag(8);
            writer.WriteInt32(this.level);
            writer.WriteTag(16);
            writer.WriteInt32(this.page);
            writer.WriteTag(24);
            writer.WriteInt32(this.sortType);
            // Only true is sent, so a firstPage set to false looks the same on the wire as one
            // that was never set.
            if (firstPage != false)
            {
                writer.WriteTag(32);
                writer.WriteBool(firstPage);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            this.level = 0;
            this.page = 0;
            // firstPage is not reset here, so a reused instance keeps its previous firstPage when
            // field 4 is absent from the input.
            this.sortType = 0;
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
                        this.sortType = reader.ReadInt32();
                        break;
                    case 32:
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
