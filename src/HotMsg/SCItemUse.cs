/*
 * Returns a single bool, result, as field 1 under identifier 1404. Decode resets it to false, so a
 * missing field reads as false.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCItemUse : MessageBase
    {
        public override int MessageID { get { return 1404; } }

        public bool result { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Tag 8 is field 1 as a varint, and false is still written.
            writer.WriteTag(8);
            writer.WriteBool(this.result);

        }

        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.result = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
