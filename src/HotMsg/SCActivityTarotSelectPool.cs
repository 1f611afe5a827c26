/*
 * Carries one int32, ret, as field 1 under MessageID 2707. Encode always writes tag 8 and the
 * value, zero included. Decode sets ret to 0 first, so input without field 1 decodes as 0, and it
 * skips every other tag.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCActivityTarotSelectPool : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2707;
            }
        }
        /// <summary>
        /// 原因
        /// </summary>
        public int ret { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(ret);
        }

        public override void Decode(CodedInputStream reader)
        {
            ret = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.ret = reader.ReadInt32();
                    }
                    break;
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
