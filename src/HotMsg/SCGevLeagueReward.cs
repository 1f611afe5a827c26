/*
 * Returns a result flag (field 1) and resultCode (field 2), both always written, and an optional
 * nested DDropInfo (field 3, tag 26) that is written only when it is non-null. Decode resets
 * result and resultCode, and it assigns dropInfo only when tag 26 arrives, each time as a new
 * DDropInfo.
 */
namespace HotMsg
{
    public class SCGevLeagueReward : MessageBase
    {
        public override int MessageID => 2767;

        public bool result { get; set; }

        public int resultCode { get; set; }

        public DDropInfo dropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(result);
            writer.WriteTag(16);
            writer.WriteInt32(resultCode);
            // Leaving dropInfo null omits field 3 entirely, tag included.
            if (dropInfo != null)
            {
                writer.WriteTag(26);
                writer.WriteMessage((msrw)=>{if (dropInfo != null) { dropInfo.Encode(msrw); }});
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            result= false;
            resultCode= 0;
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    result=reader.ReadBool();
                    break;
                    case 16:
                    resultCode=reader.ReadInt32();
                    break;
                    case 26:
                    // Each tag 26 decodes into a fresh DDropInfo, so if the tag repeats, only the
                    // last one is kept.
                    reader.ReadMessage((msgr)=>{dropInfo = new DDropInfo();dropInfo.Decode(msgr);});
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
