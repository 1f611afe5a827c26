/*
 * Wraps one nested DSummonOptionalInfo as field 1 under identifier 1312, leaving the body to that
 * type's own Encode and Decode.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCSummonOptionalHero : MessageBase
    {
        public override int MessageID { get { return 1312; } }

        public DSummonOptionalInfo optionalInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Tag 10 is field 1, length-delimited. It is written even when optionalInfo is null,
            // and the lambda then writes nothing.
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (optionalInfo != null)
                    optionalInfo.Encode(msrw);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            // Reset to null, so input without field 1 leaves optionalInfo null. A repeated field 1
            // replaces the earlier object with a new one.
            optionalInfo = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 10:
                        reader.ReadMessage(msgr =>
                        {
                            optionalInfo = new DSummonOptionalInfo();
                            optionalInfo.Decode(msgr);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
