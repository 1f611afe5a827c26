/*
 * Holds one reward pool entry as six int32 fields, sn, bonusType, bonusSn, bonusAmount, blink and
 * weight, numbered 1 to 6. It is nested in DActivityTarotRewardPoolConf's items list. Encode
 * writes all six in field order every time, zeros included, so an encoded record always has six
 * tags. Decode zeroes each field first, then sets those whose tags appear, in any order, and skips
 * the others.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DActivityTarotRewardPoolItemConf : MessageBase
	{
        /// <summary>
        /// 序号
        /// </summary>
        public int sn { get; set; }
        /// <summary>
        /// 奖励类型
        /// </summary>
        public int bonusType { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int bonusSn { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int bonusAmount { get; set; }
        /// <summary>
        /// 闪烁值
        /// </summary>
        public int blink { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public int weight { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            // Tags run 8, 16, 24, 32, 40, 48: field n with the varint wire type is n*8, so weight,
            // field 6, is 48.
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            writer.WriteTag(16);
            writer.WriteInt32(bonusType);
            writer.WriteTag(24);
            writer.WriteInt32(bonusSn);
            writer.WriteTag(32);
            writer.WriteInt32(bonusAmount);
            writer.WriteTag(40);
            writer.WriteInt32(blink);
            writer.WriteTag(48);
            writer.WriteInt32(weight);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting all six first means a field absent from the input decodes as 0, rather
            // than keeping a value from earlier use of the object.
            sn = 0;
            bonusType = 0;
            bonusSn = 0;
            bonusAmount = 0;
            blink = 0;
            weight = 0;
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
                    case 16:
                    {
                        this.bonusType = reader.ReadInt32();
                    }
                    break;
                    case 24:
                    {
                        this.bonusSn = reader.ReadInt32();
                    }
                    break;
                    case 32:
                    {
                        this.bonusAmount = reader.ReadInt32();
                    }
                    break;
                    case 40:
                    {
                        this.blink = reader.ReadInt32();
                    }
                    break;
                    case 48:
                    {
                        this.weight = reader.ReadInt32();
                    }
                    break;
                    // A tag seen twice is simply read again, so the last value wins; unknown tags
                    // are skipped.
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
