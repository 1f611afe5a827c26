/*
 * Carries three values under identifier 1314: sn as field 1, heroSn as field 2 and success as
 * field 3. Encode writes each one unconditionally, and Decode reads them back by tag. Decoding
 * starts from 0, 0 and false, so absent fields take those values.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class SCExchangeHeroData : MessageBase
    {
        public override int MessageID { get { return 1314; } }

        /// <summary>
        /// 兑换英雄编号
        /// </summary>
        public int sn { get; set; }

        /// <summary>
        /// 兑换英雄sn
        /// </summary>
        public int heroSn { get; set; }

        /// <summary>
        /// 成功
        /// </summary>
        public bool success { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Tags 8 and 16 below are fields 1 and 2, both varints.
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);

            writer.WriteTag(16);
            writer.WriteInt32(this.heroSn);

            // Tag 24 is field 3 with varint wire type, which protobuf also uses for bool.
            writer.WriteTag(24);
            writer.WriteBool(this.success);

        }

        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.heroSn = 0;
            this.success = false;
            uint tag;
            // Tags not listed below are passed to SkipLastField, so unknown fields do not stop
            // decoding.
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 8:
                        this.sn = reader.ReadInt32();
                        break;
                    case 16:
                        this.heroSn = reader.ReadInt32();
                        break;
                    case 24:
                        this.success = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
