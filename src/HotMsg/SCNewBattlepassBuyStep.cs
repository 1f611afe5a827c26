/*
 * Replies with errorCode, activitySn and payStatus as always-written varint fields 1 to 3, and
 * with an optional DDropInfo as field 4 (tag 34) that is written only when non-null. Decode zeroes
 * the three ints before reading, assigns a new DDropInfo whenever tag 34 arrives, and skips
 * unknown tags.
 */
namespace HotMsg
{
    public class SCNewBattlepassBuyStep : MessageBase
    {
        public override int MessageID => 2778;

        public int errorCode { get; set; }

        public int activitySn { get; set; }

        public int payStatus { get; set; }

        public DDropInfo dDropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(errorCode);
            writer.WriteTag(16);
            writer.WriteInt32(activitySn);
            writer.WriteTag(24);
            writer.WriteInt32(payStatus);
            // A null dDropInfo omits field 4 entirely, tag included; the null test inside the
            // callback repeats the outer one.
            if (dDropInfo != null)
            {
                writer.WriteTag(34);
                writer.WriteMessage((msrw)=>{if (dDropInfo != null) { dDropInfo.Encode(msrw); }});
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            errorCode= 0;
            activitySn= 0;
            payStatus= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    errorCode=reader.ReadInt32();
                    break;
                    case 16:
                    activitySn=reader.ReadInt32();
                    break;
                    case 24:
                    payStatus=reader.ReadInt32();
                    break;
                    case 34:
                    // Each tag 34 replaces dDropInfo with a new instance, so if the field repeats,
                    // only the last one is kept.
                    reader.ReadMessage((msgr)=>{dDropInfo = new DDropInfo();dDropInfo.Decode(msgr);});
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
