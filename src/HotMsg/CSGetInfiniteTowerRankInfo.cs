/*
 * Message 6227 has no fields: Encode writes nothing, and Decode reads tags until ReadTag returns
 * 0, skipping each field it finds so that any data present is consumed.
 */
using Google.Protobuf;
using UnityEngine;
namespace HotMsg
{
    public class CSGetInfiniteTowerRankInfo : MessageBase
    {

        public override int MessageID
        {
            get
            {
                return  6227;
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
