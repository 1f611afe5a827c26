/*
 * Wraps one nested DSummonOptionalInfo as protobuf field 1 under MessageID 1311. Tag 10 is field 1
 * with wire type 2, which is length-delimited. The inner bytes are handled by that type's own
 * Encode and Decode.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class CSSummonOptionalHero : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 1311;
            }
        }
        public DSummonOptionalInfo optionalInfo { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // The tag is written even when optionalInfo is null. In that case the delegate writes
            // no inner fields.
            writer.WriteTag(10);
            writer.WriteMessage(delegate (CodedOutputStream msrw)
            {
                if (this.optionalInfo != null)
                    this.optionalInfo.Encode(msrw);
            });
        }
        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            // Starts at null, so optionalInfo stays null unless a tag 10 field is read. Each such
            // field replaces it with a new instance rather than merging into the old one.
            this.optionalInfo = null;
            while ((tag = reader.ReadTag()) != 0)
            {
                if (tag == 10)
                {
                    reader.ReadMessage(delegate (CodedInputStream msgr)
                    {
                        this.optionalInfo = new DSummonOptionalInfo();
                        this.optionalInfo.Decode(msgr);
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
