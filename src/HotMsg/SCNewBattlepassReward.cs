/*
 * Replies with errorCode (field 1), one nested DNewBattlepassInfo (field 2) and an optional
 * DDropInfo (field 3). Field 2's tag is written on every encode, while field 3 is written only
 * when dDropInfo is non-null. Decode zeroes errorCode and sets dNewBattlepassInfo to null before
 * reading, so when field 2 is absent from the input, it comes back as null.
 */
namespace HotMsg
{
    public class SCNewBattlepassReward : MessageBase
    {
        public override int MessageID => 2780;

        public int errorCode { get; set; }

        public DNewBattlepassInfo dNewBattlepassInfo { get; set; }

        public DDropInfo dDropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(errorCode);
            // Unlike field 3, tag 18 is written even when dNewBattlepassInfo is null; the callback
            // then encodes no fields.
            writer.WriteTag(18);
            writer.WriteMessage((msrw)=>{if (dNewBattlepassInfo != null) { dNewBattlepassInfo.Encode(msrw); }});
            if (dDropInfo != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage((msrw)=>{if (dDropInfo != null) { dDropInfo.Encode(msrw); }});
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            errorCode= 0;
            dNewBattlepassInfo= null;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    errorCode=reader.ReadInt32();
                    break;
                    case 18:
                    reader.ReadMessage((msgr)=>{dNewBattlepassInfo = new DNewBattlepassInfo();dNewBattlepassInfo.Decode(msgr);});
                    break;
                    case 26:
                    // Each tag 26 builds a new DDropInfo, so only the last occurrence is kept.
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
