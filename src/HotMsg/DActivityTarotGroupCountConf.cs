/*
 * Holds one record of an int sn, two strings name and icon, and an int count, as fields 1 to 4.
 * Encode always writes all four and turns a null string into an empty one. Decode sets the strings
 * to empty rather than null before reading, so right after decoding they are not null.
 */
using Google.Protobuf;

namespace HotMsg
{
	public class DActivityTarotGroupCountConf : MessageBase
	{
        /// <summary>
        /// 序号
        /// </summary>
        public int sn { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        /// 个数
        /// </summary>
        public int count { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(sn);
            // Tag 18 is field 2 with wire type 2, the length-delimited form that strings need;
            // icon uses 26, field 3.
            writer.WriteTag(18);
            // The ?? "" hands WriteString an empty string in place of null.
            writer.WriteString(name ?? "");
            writer.WriteTag(26);
            writer.WriteString(icon ?? "");
            writer.WriteTag(32);
            writer.WriteInt32(count);
        }

        public override void Decode(CodedInputStream reader)
        {
            sn = 0;
            name = "";
            icon = "";
            count = 0;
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
                    case 18:
                    {
                        this.name = reader.ReadString();
                    }
                    break;
                    case 26:
                    {
                        this.icon = reader.ReadString();
                    }
                    break;
                    case 32:
                    {
                        this.count = reader.ReadInt32();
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
