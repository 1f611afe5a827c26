/*
 * A message with no fields, sent under MessageID 2708: Encode writes nothing, so the body is
 * empty, and Decode reads tags until ReadTag returns 0 and skips every field it finds.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class CSActivityTarotStart : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2708;
            }
        }
        public override void Encode(CodedOutputStream writer)
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    default:
                    {
                        reader.SkipLastField();
                    }
                    break;
                }
            }
        }
    }
}
