/*
 * Message 6225 carries no fields: Encode emits an empty body, and Decode skips every field until
 * ReadTag returns 0, discarding any data present.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSGetMyInfiniteTowerRank : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6225;
            }
        }

        public override void Encode(CodedOutputStream writer)
            {
    }

        public override void Decode(CodedInputStream reader)
        {
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                reader.SkipLastField();
            }
        }

    }
}
