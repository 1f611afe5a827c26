/*
 * Carries one int32, sn, as field 1 under MessageID 2703. Encode always writes tag 8 and the
 * value, even 0. Decode resets sn to 0 before reading, so a missing field decodes as 0; other tags
 * are skipped.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class SCActivityClose : MessageBase
	{
        public override int MessageID
        {
            get
            {
                return 2703;
            }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public int sn { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(sn);
        }

        public override void Decode(CodedInputStream reader)
        {
            sn = 0;
            uint tableKey;
            while ((tableKey = reader.ReadTag()) != 0)
            {
                switch (tableKey)
                {
                    case 8:
                    {
                        this.sn = reader.ReadInt32();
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
