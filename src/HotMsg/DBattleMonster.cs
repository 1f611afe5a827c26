/*
 * Battle unit data holding sn (field 1) and roundRemain (field 2) as varint int32 values; Encode
 * always writes both fields, and Decode zeroes both first so absent fields come back as 0.
 */
namespace HotMsg
{
    using Google.Protobuf;

    /* 战斗单位数据 */
    public class DBattleMonster : MessageBase
    {
        public int sn { get; set; }

        public int roundRemain { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            // Tags 8 and 16 come from field number << 3 with wire type 0 (varint).
            writer.WriteTag(1 << 3 | 0);
            writer.WriteInt32(this.sn);
            writer.WriteTag(2 << 3 | 0);
            writer.WriteInt32(this.roundRemain);
        }

        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.roundRemain = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                // Matched cases continue past SkipLastField; any other tag is skipped without
                // changing either field.
                switch (tag)
                {
                    case 8:
                        {
                            this.sn = reader.ReadInt32();
                            continue;
                        }
                    case 16:
                        {
                            this.roundRemain = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
