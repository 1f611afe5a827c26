/*
 * Carries one nested DDropInfo as field 1 under MessageID 1306. Tag 10 marks it as
 * length-delimited, and its bytes are handled by DDropInfo's own Encode and Decode.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCSummonOpenSignBox : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1306;
            }
        }
        /// <summary>
        /// Null until Decode reads a tag 10 field. Encode accepts null.
        /// </summary>
        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Written even when dropInfo is null. In that case the delegate adds no inner fields.
            writer.WriteTag(10);
            writer.WriteMessage(delegate (CodedOutputStream msrw)
            {
                if (this.dropInfo != null)
                    this.dropInfo.Encode(msrw);
            });
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Starts at null. Each tag 10 creates a new DDropInfo, so a second occurrence replaces
            // the first rather than merging into it.
            this.dropInfo = null;
            while ((tag = reader.ReadTag()) != 0)
            {
                if (tag == 10)
                {
                    reader.ReadMessage(delegate (CodedInputStream msgr)
                    {
                        this.dropInfo = new DDropInfo();
                        this.dropInfo.Decode(msgr);
                    });
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
