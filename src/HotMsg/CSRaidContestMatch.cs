/*
 * A message with no fields under ID 3306: Encode writes nothing, and Decode reads tags until
 * ReadTag returns 0 and drops each field with SkipLastField.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class CSRaidContestMatch : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3306;
            }
        }
        public override void Encode(CodedOutputStream writer)
        { 
        }
        public override void Decode(CodedInputStream reader)
        { 
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }
}
